/*
 * Reads a PST store through Redemption and turns it into the shared mail model. Scan opens the
 * store once and reports it as a mailbox. It then walks every folder below the IPM root depth
 * first, raising eGetFolder and caching each folder and its path by entry id. GetFolderItems looks
 * a folder up in that cache, rebuilding the cache without events when the id is unknown. It
 * filters each item by the chosen kinds and the mail date filter, converts it with ReadItem and
 * raises the event for its model type. Conversion copies same-named properties by reflection
 * through a static per-type-pair map, then fills ids, MAPI fields, recipients, attachments and
 * recurrence. StopProcess sets a volatile flag that the folder and item loops check, and Reset
 * logs off and clears the caches so the next call reopens the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Logger;
using Redemption;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Reads a PST file through Redemption: Scan reports the store as a mailbox and each folder under its IPM root;
    /// GetFolderItems reports the items of one folder as the model items (mails, appointments, contacts, lists,
    /// journal entries, notes, tasks), honouring the chosen item kinds and the mail date filter.
    /// Folder paths are "\" + store name + "\" + the folder names below the IPM root.
    /// </summary>
    internal class OSTReader : IReader2
    {
        #region Variables
        /// <summary>
        /// Source name passed to the logger together with the method name in every catch block of
        /// this class.
        /// </summary>
        private const string ClassName = "OSTReader";
        /// <summary>
        /// Raw MAPI property tags read through get_Fields; callers treat a null result as not set
        /// and test the type before using the value.
        /// </summary>
        private const int PR_MESSAGE_FLAGS = 0x0E070003;
        private const int PR_ATTACH_CONTENT_ID = 0x3712001E;
        private const int PR_ATTACHMENT_CONTACTPHOTO = 0x7FFF000B;
        private const int PR_ATTACHMENT_LINKID = 0x7FFA0003;
        private const int PR_HTML = 0x10130102;
        private const int PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001F;
        private const int PR_INTERNET_MESSAGE_ID = 0x1035001F;
        /// <summary>
        /// Named-property tags addressed by their string form and read the same way through
        /// get_Fields.
        /// </summary>
        private const string ContactsTag = "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F";
        private const string CreationDateTag = "DAV:creationdate";
        private const string RecurrenceStateTag = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102";
        private const string RecurrenceTypeTag = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003";
        private const string RecurrenceStringTag = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8232001F";
        // Redemption reports a date that is not set as 1/1/4501.
        private static readonly DateTime s_dtNoDate = new DateTime(4501, 1, 1);
        // Property pairs (Redemption member, model member) per pair of types.
        private static readonly Dictionary<string, List<KeyValuePair<PropertyInfo, PropertyInfo>>> s_dicPropertyMaps =
            new Dictionary<string, List<KeyValuePair<PropertyInfo, PropertyInfo>>>();

        /// <summary>
        /// The public methods that catch exceptions log them here and then return false or null
        /// rather than throwing.
        /// </summary>
        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// The session and the store are created together by OpenStore and cleared together by
        /// Reset; a null store means the PST is not open.
        /// </summary>
        private RDOSession m_objSession;
        private RDOPstStore m_objStore;
        /// <summary>
        /// Built from the reader guid and the store's display name; its mailbox id string becomes
        /// part of every folder id and item id produced here.
        /// </summary>
        private MailboxID m_objMailboxID;
        // Folders reported by Scan, by entry id.
        private readonly Dictionary<string, RDOFolder> m_dicFolders = new Dictionary<string, RDOFolder>();
        /// <summary>
        /// Backslash-joined path per entry id, filled at the same time as m_dicFolders; PathOf
        /// indexes it directly, so it only works for folders already recorded.
        /// </summary>
        private readonly Dictionary<string, string> m_dicFolderPaths = new Dictionary<string, string>();
        // Item kinds chosen for the scan (used when GetFolderItems gets none).
        private CheckItemType m_objScanItemTypes;
        /// <summary>
        /// Volatile so that a StopProcess call from another thread is seen by the loops in
        /// ReportFolders and GetFolderItems; Scan and Reset clear it.
        /// </summary>
        private volatile bool m_blnStop;
        #endregion

        #region Events
        /// <summary>
        /// These events are raised synchronously on the thread that calls Scan or GetFolderItems;
        /// an event with no handler is simply skipped.
        /// </summary>
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event MailboxFound eGetMailbox;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        /// <summary>
        /// Raised once per GetFolderItems call that gets past the folder lookup, even after a stop,
        /// with the number of items actually raised.
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event DistributionListFound eventDistListFound;
        public event JournalFound eventJournalFound;
        public event NoteFound eventNoteFound;
        public event TaskFound eventTaskFound;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the reader of a PST file.
        /// </summary>
        /// <param name="p_strPstPath">Path of the PST file.</param>
        /// <param name="p_strDestTempDir">Folder for temporary files.</param>
        internal OSTReader(string p_strPstPath, string p_strDestTempDir)
        {
            // The constructor only stores values; the PST is not opened until OpenStore is reached
            // through Scan, GetFolderItems or FindFolder.
            m_strSrcFilePath = p_strPstPath;
            m_strDestFolderPath = p_strDestTempDir;
            m_ReaderGuid = Guid.NewGuid();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reader id that is embedded in the mailbox, folder and item ids produced here; Serialize
        /// saves it and DeSerialize replaces it.
        /// </summary>
        public Guid m_ReaderGuid { get; set; }
        public string m_strDestFolderPath { get; set; }
        public string m_strSrcFilePath { get; set; }
        #endregion

        #region IReader
        /// <summary>
        /// Opens the PST and raises eGetMailbox for the store and eGetFolder for every folder under the IPM root,
        /// during the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Scan(ScanParams p_objScanParams)
        {
            try
            {
                // Clears a stop left over from an earlier run so that this scan can proceed.
                m_blnStop = false;
                // Item kinds come from the scan object list first, then from the get-params
                // filter; null means every kind. They are kept for later GetFolderItems calls that
                // bring no kinds of their own.
                m_objScanItemTypes = p_objScanParams == null ? null
                    : (p_objScanParams.m_ObjScanObjectList ??
                       (p_objScanParams.m_objGetParams != null && p_objScanParams.m_objGetParams.ObjectFilter != null
                           ? p_objScanParams.m_objGetParams.ObjectFilter.ObjChkItemType : null));
                // Reuses an already open store, so a second Scan without Reset works on the same
                // session.
                OpenStore();
                // The caches are rebuilt from scratch so that folders from a previous scan do not
                // linger.
                m_dicFolders.Clear();
                m_dicFolderPaths.Clear();
                if (eGetMailbox != null)
                    eGetMailbox(new Mailbox(m_objMailboxID, m_objStore.DisplayName));
                // The root path is a backslash plus the store name. For example, a store named
                // Mail with a child Inbox gives \Mail\Inbox. The IPM root itself is never reported
                // as a folder.
                ReportFolders(m_objStore.IPMRootFolder, "\\" + m_objStore.DisplayName, true);
                // Returns false when a stop cut the walk short, so the caller can tell a partial
                // folder list from a complete one.
                return !m_blnStop;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(ClassName, "Scan", ex);
                return false;
            }
        }

        /// <summary>
        /// Stops a running GetFolderItems or Scan (called from another thread).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopProcess()
        {
            // Only sets the flag; the running loop notices it at its next folder or item and ends
            // early.
            m_blnStop = true;
            return true;
        }

        /// <summary>
        /// Closes the PST and forgets the folders found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Logging off closes the PST, and nulling the store makes the next OpenStore create a
            // fresh session.
            if (m_objSession != null)
                m_objSession.Logoff();
            m_objSession = null;
            m_objStore = null;
            m_dicFolders.Clear();
            m_dicFolderPaths.Clear();
            // Also drops any pending stop request.
            m_blnStop = false;
        }

        /// <summary>
        /// Saves the reader's state (PST path, temporary folder, reader id) to a file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Serialize(string p_strPath)
        {
            try
            {
                // Writes three lines in a fixed order: source path, temp folder (an empty line
                // when it is null) and guid. DeSerialize reads them back by index.
                File.WriteAllLines(p_strPath, new[] { m_strSrcFilePath, m_strDestFolderPath ?? "", m_ReaderGuid.ToString() });
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(ClassName, "Serialize", ex);
                return false;
            }
        }

        /// <summary>
        /// Loads the state saved by Serialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeSerialize(string p_strPath)
        {
            try
            {
                string[] l_arrLines = File.ReadAllLines(p_strPath);
                // Reset runs only after the file has been read, so an unreadable file leaves the
                // open store untouched. A file with fewer than three lines, or a bad guid, throws
                // after Reset and after the earlier lines are assigned; that is logged and false
                // is returned.
                Reset();
                m_strSrcFilePath = l_arrLines[0];
                m_strDestFolderPath = l_arrLines[1];
                m_ReaderGuid = new Guid(l_arrLines[2]);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(ClassName, "DeSerialize", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Reads one attachment: the item is found by its folder and entry id, the attachment by its 1-based index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Attachment GetAttachment(AttachmentID p_objAttachmentID)
        {
            try
            {
                // FindFolder throws for an unknown folder id; the exception is logged and null is
                // returned.
                RDOFolder l_objFolder = FindFolder(p_objAttachmentID.m_objItemID.m_objFolderID.m_strFolderID);
                // Linear search of the folder for the item's entry id; when no item matches, the
                // loop ends and null is returned.
                foreach (RDOMail l_objItem in l_objFolder.Items)
                {
                    // The attachment id string is parsed as the 1-based index into the item's
                    // attachments, so "2" selects the second one. A string that does not parse
                    // throws and is logged.
                    if (l_objItem.EntryID == p_objAttachmentID.m_objItemID.m_strGenericID)
                        return ReadAttachment(l_objItem.Attachments[int.Parse(p_objAttachmentID.m_strAttachmentID)], p_objAttachmentID.m_objItemID.m_objFolderID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(ClassName, "GetAttachment", ex);
            }
            return null;
        }
        #endregion

        #region IReader2
        /// <summary>
        /// Raises, during the call, the event of each item of the folder whose kind is chosen (the GetParams' item kinds,
        /// else those of the scan, else all). With the mail date filter, only mails received in its range are reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID)
        {
            // Counts only items that were raised; items rejected by the filters, or that threw
            // while being read, are not counted.
            uint l_uiCount = 0;
            try
            {
                // The store may not be open yet when GetFolderItems is called without a prior
                // Scan, for example after DeSerialize.
                OpenStore();
                RDOFolder l_objFolder = FindFolder(p_objFolderID.m_strFolderID);
                FilterOption l_objFilter = p_objGetParams == null ? null : p_objGetParams.ObjectFilter;
                // Kinds from this call's filter win, then those remembered by Scan; a null result
                // lets IsChosen accept every kind.
                CheckItemType l_objKinds = (l_objFilter != null ? l_objFilter.ObjChkItemType : null) ?? m_objScanItemTypes;
                // The id is rebuilt from the folder itself, so items get this reader's guid and
                // the folder's own type. The caller's id is still the one sent in the completion
                // event.
                FolderID l_objFolderID = new FolderID(m_ReaderGuid.ToString(), m_objMailboxID.m_strMailboxID, l_objFolder.EntryID, FolderTypeOf(l_objFolder));
                // The path always exists here because FindFolder recorded the folder before
                // returning it.
                string l_strFolderPath = PathOf(l_objFolder);
                foreach (RDOMail l_objItem in l_objFolder.Items)
                {
                    // The stop is checked before each item; items already raised stay raised.
                    if (m_blnStop)
                        break;
                    // Per-item try block: one unreadable item is logged and skipped without ending
                    // the folder.
                    try
                    {
                        if (!IsChosen(l_objItem, l_objKinds) || !PassesDateFilter(l_objItem, l_objFilter))
                            continue;
                        GenericOutlookItem l_objModel = ReadItem(l_objItem, l_objFolderID, l_strFolderPath);
                        RaiseItem(l_objModel);
                        l_uiCount++;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(ClassName, "GetFolderItems", ex);
                    }
                }
                if (eFolderItemsCompletion != null)
                    eFolderItemsCompletion(new ClsFolderCompletion { m_objFolderID = p_objFolderID, m_uiFolderItemsCnt = l_uiCount });
                // Returns false when a stop ended the loop early.
                return !m_blnStop;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(ClassName, "GetFolderItems", ex);
                return false;
            }
        }
        #endregion

        #region Folders
        // Opens the PST once.
        private void OpenStore()
        {
            // The guard makes repeated calls cheap; only Reset clears the store so that the PST is
            // opened again.
            if (m_objStore != null)
                return;
            m_objSession = new RDOSession();
            // Opens the PST file named by m_strSrcFilePath through the new session.
            m_objStore = m_objSession.LogonPstStore(m_strSrcFilePath, 2, null, null, null);
            // Uses the store's display name, the same name that starts every folder path.
            m_objMailboxID = new MailboxID(m_ReaderGuid.ToString(), m_objStore.DisplayName);
        }

        // Records each sub-folder of p_objParent, depth first, and raises eGetFolder for it when p_blnRaise is set.
        private void ReportFolders(RDOFolder p_objParent, string p_strParentPath, bool p_blnRaise)
        {
            foreach (RDOFolder l_objSub in p_objParent.Folders)
            {
                // A stop ends only this level; each caller level then sees the flag on its next
                // pass and returns too.
                if (m_blnStop)
                    return;
                // The child path is the parent path plus a backslash and the folder name.
                string l_strPath = p_strParentPath + "\\" + l_objSub.Name;
                FolderType l_objType = FolderTypeOf(l_objSub);
                // Indexer assignment overwrites existing entries, so walking the tree again
                // (FindFolder's rescan) refreshes them without duplicate-key errors.
                m_dicFolders[l_objSub.EntryID] = l_objSub;
                m_dicFolderPaths[l_objSub.EntryID] = l_strPath;
                if (p_blnRaise && eGetFolder != null)
                {
                    // The parent id is the parent's entry id; for top-level folders that is the
                    // IPM root, which is never reported itself.
                    Folder l_objFolder = new Folder(new FolderID(m_ReaderGuid.ToString(), m_objMailboxID.m_strMailboxID, l_objSub.EntryID, l_objType),
                        m_objStore.DisplayName, p_objParent.EntryID, l_objSub.Name);
                    l_objFolder.m_folderPath = l_strPath;
                    l_objFolder.m_FolderType = l_objType;
                    eGetFolder(l_objFolder);
                }
                // Recurses after raising the event, so a parent is always reported before its
                // children.
                ReportFolders(l_objSub, l_strPath, p_blnRaise);
            }
        }

        // The folder with that entry id (found by Scan, or searched in the store).
        private RDOFolder FindFolder(string p_strEntryID)
        {
            RDOFolder l_objFolder;
            // On a cache miss, which happens after Reset or when Scan was never run, the tree is
            // walked again before giving up.
            if (!m_dicFolders.TryGetValue(p_strEntryID, out l_objFolder))
            {
                OpenStore();
                // The rescan passes false, so the cache is rebuilt without raising eGetFolder
                // again.
                ReportFolders(m_objStore.IPMRootFolder, "\\" + m_objStore.DisplayName, false);
                if (!m_dicFolders.TryGetValue(p_strEntryID, out l_objFolder))
                    throw new ArgumentException("No folder with the id " + p_strEntryID + " in " + m_strSrcFilePath);
            }
            return l_objFolder;
        }

        private string PathOf(RDOFolder p_objFolder)
        {
            return m_dicFolderPaths[p_objFolder.EntryID];
        }

        // The model's folder type of the folder's kind of items.
        private static FolderType FolderTypeOf(RDOFolder p_objFolder)
        {
            // Any default item kind not listed here maps to MAILBOX.
            switch ((rdoItemType)p_objFolder.DefaultItemType)
            {
                case rdoItemType.olAppointmentItem: return FolderType.CALENDAR;
                case rdoItemType.olContactItem: return FolderType.CONTACTS;
                case rdoItemType.olTaskItem: return FolderType.TASKS;
                case rdoItemType.olJournalItem: return FolderType.JOURNAL;
                case rdoItemType.olNoteItem: return FolderType.STICKYNOTES;
                default: return FolderType.MAILBOX;
            }
        }
        #endregion

        #region Items
        // Whether the kind of the item is chosen (no choice: every kind).
        private static bool IsChosen(RDOMail p_objItem, CheckItemType p_objKinds)
        {
            // A null choice, or a choice with the all flag set, accepts everything.
            if (p_objKinds == null || p_objKinds.bChkAll)
                return true;
            // Types are tested in this order, and anything that is not one of these six kinds
            // counts as mail.
            if (p_objItem is RDOAppointmentItem) return p_objKinds.bCkhCalendar;
            if (p_objItem is RDOContactItem) return p_objKinds.bCkhContact;
            if (p_objItem is RDODistListItem) return p_objKinds.bCkhDistList;
            if (p_objItem is RDOJournalItem) return p_objKinds.bCkhJournal;
            if (p_objItem is RDONoteItem) return p_objKinds.bCkhNote;
            if (p_objItem is RDOTaskItem) return p_objKinds.bCkhTask;
            return p_objKinds.bCkhMail;
        }

        // With the mail date filter, a mail passes when it was received (else sent) within the range.
        private static bool PassesDateFilter(RDOMail p_objItem, FilterOption p_objFilter)
        {
            // Only mail-like items are filtered; the other six kinds, a null filter, or a filter
            // not marked as a mail filter always pass.
            if (p_objFilter == null || !p_objFilter.bIsEmailFilter || p_objItem is RDOAppointmentItem || p_objItem is RDOContactItem ||
                p_objItem is RDODistListItem || p_objItem is RDOJournalItem || p_objItem is RDONoteItem || p_objItem is RDOTaskItem)
                return true;
            // Uses the received time unless it equals or exceeds the unset sentinel, in which case
            // the sent time is used instead.
            DateTime l_dtDate = p_objItem.ReceivedTime >= s_dtNoDate ? p_objItem.SentOn : p_objItem.ReceivedTime;
            // A mail with neither date set fails, because the chosen date is then the sentinel
            // itself; both ends of the range are inclusive.
            return l_dtDate < s_dtNoDate && l_dtDate >= p_objFilter.ObjDateMailFrom && l_dtDate <= p_objFilter.ObjDateMailTo;
        }

        private void RaiseItem(GenericOutlookItem p_objItem)
        {
            // Dispatches by model type, and mail falls through to eGetMail. When the matching
            // event has no handler the item is dropped here, but GetFolderItems still counts it.
            if (p_objItem is AppointmentItem) { if (eventCalendarFound != null) eventCalendarFound((AppointmentItem)p_objItem); }
            else if (p_objItem is ContactItem) { if (eventContactFound != null) eventContactFound((ContactItem)p_objItem); }
            else if (p_objItem is DistListItem) { if (eventDistListFound != null) eventDistListFound((DistListItem)p_objItem); }
            else if (p_objItem is JournalItem) { if (eventJournalFound != null) eventJournalFound((JournalItem)p_objItem); }
            else if (p_objItem is NoteItem) { if (eventNoteFound != null) eventNoteFound((NoteItem)p_objItem); }
            else if (p_objItem is TaskItem) { if (eventTaskFound != null) eventTaskFound((TaskItem)p_objItem); }
            else if (eGetMail != null) eGetMail(p_objItem);
        }

        /// <summary>
        /// The model item of a Redemption item: its properties, ids, folder path, recipients, attachments (embedded
        /// items too), list members and recurrence.
        /// </summary>
        private GenericOutlookItem ReadItem(RDOMail p_objItem, FolderID p_objFolderID, string p_strFolderPath)
        {
            // These parts of the folder id are copied into each typed id, so every item id carries
            // the reader, mailbox, folder, entry id and folder type.
            string l_strReader = p_objFolderID.m_objMailboxId.m_strReaderID;
            string l_strMailbox = p_objFolderID.m_objMailboxId.m_strMailboxID;
            string l_strFolder = p_objFolderID.m_strFolderID;
            FolderType l_objType = (FolderType)p_objFolderID.m_FolderType;
            GenericOutlookItem l_objModel;
            if (p_objItem is RDOAppointmentItem)
            {
                AppointmentItem l_objAppointment = new AppointmentItem();
                l_objAppointment.Appointment_ID = new AppointmentID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                // a recurrence kept as Outlook's recurrence state (binary, as hex) and as a pattern
                object l_objRecurrenceState = p_objItem.get_Fields(RecurrenceStateTag);
                // Bytes are stored as uppercase hex with the dashes removed, so bytes 0A and 1B
                // become "0A1B". A string value is kept as it is, and any other type gives null.
                l_objAppointment.RecurrenceState = l_objRecurrenceState is byte[] ? BitConverter.ToString((byte[])l_objRecurrenceState).Replace("-", "") : l_objRecurrenceState as string;
                l_objAppointment.RecurrenceString = p_objItem.get_Fields(RecurrenceStringTag) as string;
                object l_objRecurrenceType = p_objItem.get_Fields(RecurrenceTypeTag);
                // The recurrence type is set only when the property is present.
                if (l_objRecurrenceType != null)
                    l_objAppointment.RecurrenceType = Convert.ToInt32(l_objRecurrenceType);
                // Only recurring appointments get a parsed pattern object.
                if (((RDOAppointmentItem)p_objItem).IsRecurring)
                    l_objAppointment.RecurrenceObject = ReadRecurrence(((RDOAppointmentItem)p_objItem).GetRecurrencePattern());
                l_objModel = l_objAppointment;
            }
            else if (p_objItem is RDOContactItem)
            {
                ContactItem l_objContact = new ContactItem();
                l_objContact.Contact_ID = new ContactID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                l_objModel = l_objContact;
            }
            else if (p_objItem is RDODistListItem)
            {
                RDODistListItem l_objRdoList = (RDODistListItem)p_objItem;
                DistListItem l_objList = new DistListItem();
                l_objList.DistList_ID = new DistributionListID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                l_objList.Members = new ArrayList();
                // Members are read by 1-based index up to MemberCount, and each entry gets flags
                // "0".
                for (int i = 1; i <= l_objRdoList.MemberCount; i++)
                {
                    RDOAddressEntry l_objMember = l_objRdoList.GetMember(i);
                    l_objList.Members.Add(new DistListEntry { Name = l_objMember.Name, EmailID = l_objMember.Address, Type = l_objMember.Type, flags = "0" });
                }
                l_objModel = l_objList;
            }
            else if (p_objItem is RDOJournalItem)
            {
                JournalItem l_objJournal = new JournalItem();
                l_objJournal.Journal_ID = new JournalID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                l_objModel = l_objJournal;
            }
            else if (p_objItem is RDONoteItem)
                l_objModel = new NoteItem();
            else if (p_objItem is RDOTaskItem)
            {
                TaskItem l_objTask = new TaskItem();
                l_objTask.Task_ID = new TaskID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                if (((RDOTaskItem)p_objItem).IsRecurring)
                    l_objTask.ObjectRecurrence = ReadRecurrence(((RDOTaskItem)p_objItem).GetRecurrencePattern());
                l_objModel = l_objTask;
            }
            else
            {
                Mail l_objMail = new Mail();
                l_objMail.m_objMailID = new MailID(l_strReader, l_strMailbox, l_strFolder, p_objItem.EntryID, l_objType);
                // The received time is copied only when it is set; otherwise the model keeps its
                // default.
                if (p_objItem.ReceivedTime < s_dtNoDate)
                    l_objMail.ReceivedDateTime = p_objItem.ReceivedTime;
                l_objMail.ByteArrHtmlBody = p_objItem.get_Fields(PR_HTML) as byte[];
                // When Redemption gives no HTMLBody, the raw PR_HTML bytes are decoded with the
                // item's internet code page. CopyProperties later skips null values, so this
                // decoded text is not overwritten by a null.
                if (l_objMail.ByteArrHtmlBody != null && p_objItem.HTMLBody == null)
                    l_objMail.HTMLBody = Encoding.GetEncoding(p_objItem.InternetCodepage).GetString(l_objMail.ByteArrHtmlBody);
                l_objMail.TransportMessageHeader = p_objItem.get_Fields(PR_TRANSPORT_MESSAGE_HEADERS) as string;
                l_objMail.InternetMessageID = p_objItem.get_Fields(PR_INTERNET_MESSAGE_ID) as string;
                l_objModel = l_objMail;
            }

            // Runs after the typed fields are set. It overwrites any same-named member with a
            // non-null, set value and leaves the other members as they are.
            CopyProperties(p_objItem, l_objModel);
            // The path is null for embedded items read from attachments.
            l_objModel.FolderPath = p_strFolderPath;
            object l_objFlags = p_objItem.get_Fields(PR_MESSAGE_FLAGS);
            if (l_objFlags != null)
                l_objModel.Flags = Convert.ToInt32(l_objFlags);
            l_objModel.Contacts = p_objItem.get_Fields(ContactsTag) as string;
            object l_objCreation = p_objItem.get_Fields(CreationDateTag);
            // The creation date is applied only to notes and journal entries.
            if (l_objCreation is DateTime && l_objModel is NoteItem)
                ((NoteItem)l_objModel).CreationTime = (DateTime)l_objCreation;
            if (l_objCreation is DateTime && l_objModel is JournalItem)
                ((JournalItem)l_objModel).CreationTime = (DateTime)l_objCreation;

            foreach (RDORecipient l_objRecipient in p_objItem.Recipients)
                l_objModel.Recipients.Add(new DistListEntry { Name = l_objRecipient.Name, EmailID = l_objRecipient.Address, Type = "SMTP", flags = "0" });
            foreach (RDOAttachment l_objAttachment in p_objItem.Attachments)
                l_objModel.Attachments.Add(ReadAttachment(l_objAttachment, p_objFolderID));
            return l_objModel;
        }

        // The model attachment of a Redemption attachment (an embedded message becomes an embedded model item).
        private Attachment ReadAttachment(RDOAttachment p_objAttachment, FolderID p_objFolderID)
        {
            Attachment l_objAttachment = new Attachment();
            // The display name is preferred, with the file name as fallback; both model name
            // fields end up holding the same value.
            l_objAttachment.FileName = string.IsNullOrEmpty(p_objAttachment.DisplayName) ? p_objAttachment.FileName : p_objAttachment.DisplayName;
            l_objAttachment.DisplayName = l_objAttachment.FileName;
            // The null guard passes an empty string instead, which yields an empty extension when
            // the attachment has no name.
            l_objAttachment.Extension = Path.GetExtension(l_objAttachment.FileName ?? "");
            l_objAttachment.Position = p_objAttachment.Position;
            l_objAttachment.ContentID = p_objAttachment.get_Fields(PR_ATTACH_CONTENT_ID) as string;
            // true.Equals is false for null or for non-bool values, so only a stored true sets the
            // photo flag.
            l_objAttachment.AttachmentContactPhoto = true.Equals(p_objAttachment.get_Fields(PR_ATTACHMENT_CONTACTPHOTO));
            object l_objLinkID = p_objAttachment.get_Fields(PR_ATTACHMENT_LINKID);
            if (l_objLinkID != null)
                l_objAttachment.AttachmentLinkID = Convert.ToInt32(l_objLinkID);
            l_objAttachment.IsOLEObject = p_objAttachment.Type == rdoAttachmentType.olOLE;
            RDOMail l_objEmbedded = p_objAttachment.EmbeddedMsg;
            // Embedded messages become a model item with no folder path; other attachments keep
            // their raw bytes, or null when AsArray is not a byte array.
            if (l_objEmbedded != null)
            {
                l_objAttachment.IsEmbeded = true;
                l_objAttachment.EmbeddedMessage = ReadItem(l_objEmbedded, p_objFolderID, null);
            }
            else
                l_objAttachment.AsArray = p_objAttachment.AsArray as byte[];
            return l_objAttachment;
        }

        // The model recurrence of a Redemption recurrence pattern.
        private static Recurrence ReadRecurrence(RDORecurrencePattern p_objPattern)
        {
            Recurrence l_objRecurrence = new Recurrence();
            Recurrence.RecurrencePatternBase l_objCommon;
            switch (p_objPattern.RecurrenceType)
            {
                case rdoRecurrenceType.rrWeekly:
                    l_objRecurrence.RecurrencePattern = RecType.WEEKLY;
                    l_objRecurrence.WeeklyRecurrence.WeekDaysInNumber = p_objPattern.DayOfWeekMask;
                    l_objCommon = l_objRecurrence.WeeklyRecurrence;
                    break;
                case rdoRecurrenceType.rrMonthly:
                case rdoRecurrenceType.rrMonthNth:
                    l_objRecurrence.RecurrencePattern = RecType.MONTHLY;
                    // rrMonthly maps to by-date and rrMonthNth to by-weekday-occurrence; the day,
                    // week and mask fields are filled whichever sub-type applies.
                    l_objRecurrence.MonthlyRecurrence.RecSubType = p_objPattern.RecurrenceType == rdoRecurrenceType.rrMonthly ? RecSubType.BYDATE : RecSubType.BYDAY;
                    l_objRecurrence.MonthlyRecurrence.DayOfMonth = p_objPattern.DayOfMonth.ToString();
                    l_objRecurrence.MonthlyRecurrence.Week = p_objPattern.Instance;
                    l_objRecurrence.MonthlyRecurrence.WeekDaysInNumber = p_objPattern.DayOfWeekMask;
                    l_objCommon = l_objRecurrence.MonthlyRecurrence;
                    break;
                case rdoRecurrenceType.rrYearly:
                case rdoRecurrenceType.rrYearNth:
                    l_objRecurrence.RecurrencePattern = RecType.YEARLY;
                    l_objRecurrence.YearlyRecurrence.RecSubType = p_objPattern.RecurrenceType == rdoRecurrenceType.rrYearly ? RecSubType.BYDATE : RecSubType.BYDAY;
                    l_objRecurrence.YearlyRecurrence.DayOfMonth = p_objPattern.DayOfMonth.ToString();
                    l_objRecurrence.YearlyRecurrence.MonthOfYearEnum = (Months)p_objPattern.MonthOfYear;
                    l_objRecurrence.YearlyRecurrence.WeekEnum = (Weeks)p_objPattern.Instance;
                    // The mask is reduced to a single WeekDays value by WeekDaysOfMask.
                    l_objRecurrence.YearlyRecurrence.WeekDaysEnum = WeekDaysOfMask(p_objPattern.DayOfWeekMask);
                    l_objCommon = l_objRecurrence.YearlyRecurrence;
                    break;
                // The daily type and any other type not listed above fall into this branch.
                default:
                    l_objRecurrence.RecurrencePattern = RecType.DAILY;
                    // Mask 62 is 2+4+8+16+32, Monday to Friday, so this flag means every weekday.
                    l_objRecurrence.DailyRecurrence.EveryWeekDay = p_objPattern.DayOfWeekMask == 62;
                    l_objCommon = l_objRecurrence.DailyRecurrence;
                    break;
            }
            // These common fields are set once, on whichever pattern object the switch chose.
            l_objCommon.Interval = p_objPattern.Interval;
            l_objCommon.Occurrence = p_objPattern.Occurrences;
            l_objCommon.NoEndDate = p_objPattern.PatternEndKind == rdoRecurrenceEndKind.rekNoEndDate;
            l_objCommon.EndAfter = p_objPattern.PatternEndKind == rdoRecurrenceEndKind.rekOccurrences;
            l_objCommon.EndBy = p_objPattern.PatternEndKind == rdoRecurrenceEndKind.rekEndDate;
            l_objCommon.RegenerateNewTask = p_objPattern.REgenerate;
            // Start and end dates are copied only when they are earlier than the unset sentinel.
            if (p_objPattern.PatternStartDate < s_dtNoDate)
                l_objRecurrence.RecurrenceStartDate = p_objPattern.PatternStartDate;
            if (p_objPattern.PatternEndDate < s_dtNoDate)
                l_objRecurrence.RecurrenceEndDate = p_objPattern.PatternEndDate;
            return l_objRecurrence;
        }

        // The week day (or day group) of a day-of-week mask (1 Sunday … 64 Saturday).
        private static WeekDays WeekDaysOfMask(int p_iMask)
        {
            // Group masks are checked first: 62 is Monday to Friday, 65 is Sunday plus Saturday
            // (1+64) and 127 is all seven days.
            switch (p_iMask)
            {
                case 62: return WeekDays.Weekday;
                case 65: return WeekDays.WeekendDay;
                case 127: return WeekDays.Everyday;
                default:
                    // A single-bit mask maps to its bit position plus one, so 8 = 1<<3 gives
                    // (WeekDays)4. Any other combination of bits falls back to Everyday.
                    for (int i = 0; i < 7; i++)
                        if (p_iMask == 1 << i)
                            return (WeekDays)(i + 1);
                    return WeekDays.Everyday;
            }
        }

        /// <summary>
        /// Copies the Redemption item's properties onto the model members of the same name (dates not set are left
        /// as they are, codes become ints, enums the model's enums).
        /// </summary>
        private static void CopyProperties(object p_objSource, object p_objTarget)
        {
            // The property pair list is built once per source/target type pair and reused from the
            // static cache.
            foreach (KeyValuePair<PropertyInfo, PropertyInfo> l_objPair in PropertyMap(p_objSource.GetType(), p_objTarget.GetType()))
            {
                object l_objValue = l_objPair.Key.GetValue(p_objSource, null);
                Type l_objTargetType = l_objPair.Value.PropertyType;
                if (l_objValue == null)
                    continue;
                // Unset dates, at or after the sentinel, are skipped so that the model keeps its
                // default.
                if (l_objValue is DateTime && (DateTime)l_objValue >= s_dtNoDate)
                    continue;
                // Enums are converted through their int value, so a source value of 2 becomes the
                // target enum member with value 2. Int and long targets are converted through
                // Int64.
                if (l_objTargetType.IsEnum)
                    l_objValue = Enum.ToObject(l_objTargetType, Convert.ToInt32(l_objValue));
                else if (l_objTargetType == typeof(int) || l_objTargetType == typeof(long))
                    l_objValue = Convert.ChangeType(Convert.ToInt64(l_objValue), l_objTargetType);
                l_objPair.Value.SetValue(p_objTarget, l_objValue, null);
            }
        }

        // The readable Redemption members with a settable model member of the same name and a value type that converts.
        private static List<KeyValuePair<PropertyInfo, PropertyInfo>> PropertyMap(Type p_objSourceType, Type p_objTargetType)
        {
            // The cache key joins the two full type names with ">".
            string l_strKey = p_objSourceType.FullName + ">" + p_objTargetType.FullName;
            // The map is static and shared by every reader; building it inside the lock means each
            // type pair is built only once.
            lock (s_dicPropertyMaps)
            {
                List<KeyValuePair<PropertyInfo, PropertyInfo>> l_lstMap;
                if (s_dicPropertyMaps.TryGetValue(l_strKey, out l_lstMap))
                    return l_lstMap;
                l_lstMap = new List<KeyValuePair<PropertyInfo, PropertyInfo>>();
                Dictionary<string, PropertyInfo> l_dicSource = new Dictionary<string, PropertyInfo>();
                // Only readable, non-indexed source properties are kept, and for a repeated name
                // the first property found wins.
                foreach (PropertyInfo l_objSource in p_objSourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (l_objSource.CanRead && l_objSource.GetIndexParameters().Length == 0 && !l_dicSource.ContainsKey(l_objSource.Name))
                        l_dicSource[l_objSource.Name] = l_objSource;
                foreach (PropertyInfo l_objTarget in p_objTargetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    PropertyInfo l_objSource;
                    if (!l_objTarget.CanWrite || l_objTarget.GetIndexParameters().Length > 0 || !l_dicSource.TryGetValue(l_objTarget.Name, out l_objSource))
                        continue;
                    Type l_objTo = l_objTarget.PropertyType;
                    Type l_objFrom = l_objSource.PropertyType;
                    // Numeric pairs are int, long or enum targets fed from int, long, enum or
                    // object sources.
                    bool l_blnNumeric = (l_objTo == typeof(int) || l_objTo == typeof(long) || l_objTo.IsEnum) &&
                                        (l_objFrom == typeof(int) || l_objFrom == typeof(long) || l_objFrom.IsEnum || l_objFrom == typeof(object));
                    // Apart from numeric pairs, only string, bool and DateTime targets assignable
                    // from the source type are copied; every other member type is left out.
                    if (l_blnNumeric || (l_objTo.IsAssignableFrom(l_objFrom) && (l_objTo == typeof(string) || l_objTo == typeof(bool) || l_objTo == typeof(DateTime))))
                        l_lstMap.Add(new KeyValuePair<PropertyInfo, PropertyInfo>(l_objSource, l_objTarget));
                }
                s_dicPropertyMaps[l_strKey] = l_lstMap;
                return l_lstMap;
            }
        }
        #endregion
    }
}
