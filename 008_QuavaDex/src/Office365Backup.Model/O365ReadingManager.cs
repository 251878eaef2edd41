/*
 * Loads mailbox readers at run time and passes what they find on to subscribers of its own events.
 * The constructor fills a table that maps reader names to DLLs, read from a decrypted XML file.
 * InitializeReader uses that table to load a cloud reader; intializeReader builds a local file
 * reader through a factory. ScanPST scans a local reader in two passes: the folder handler
 * collects folders into m_LstFolders during Scan, then each kept folder's items are requested and
 * arrive through the item handlers. scan starts a cloud download and keeps the reader, so
 * StopBackup and Pauseprocess can stop, serialize and later resume it through m_StrSerializePath.
 */
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using ICloudReader = TORTEZA.Reader.Reader2.ICloudReader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.ReaderManager;
using TORTEZA.SysMessagingItems;
using Office365Backup.Common;
using Office365Backup.Presenter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using PrinoVex.Recovery.Email;
using PrinoVex;

namespace Office365Backup.Model
{
    /// <summary>
    /// Holds its current readers in instance fields (m_ReaderObj while ScanPST runs, m_IcoludReader
    /// after scan), so one instance handles one scan of each kind at a time; a second call replaces
    /// the state of the first.
    /// </summary>
    class O365ReadingManager : O365Manager
    {
        /// <summary>
        /// Each item event below passes on, unchanged, the object the reader raised. Subscribers
        /// must cast it to the concrete item type themselves.
        /// </summary>
        internal delegate void Folderfound(object p_Obj);

        internal event Folderfound eve_Folderfound;

        internal delegate void ReaderMailFound(object p_Obj);

        internal event ReaderMailFound eve_ReaderMailFound;

        internal delegate void ReaderCalendarFound(object p_Obj);

        internal event ReaderCalendarFound eve_ReaderCalendarFound;

        internal delegate void ReaderContactFound(object p_Obj);

        internal event ReaderContactFound eve_ReaderContactFound;

        internal delegate void ReaderJournalFound(object p_Obj);

        internal event ReaderJournalFound eve_ReaderJournalFound;

        internal delegate void ReaderTaskFound(object p_Obj);

        internal event ReaderTaskFound eve_ReaderTaskFound;

        internal delegate void ReaderDistListFound(object p_Obj);

        internal event ReaderDistListFound eve_ReaderDistListFound;

        internal delegate void ReaderNoteFound(object p_Obj);

        internal event ReaderNoteFound eve_ReaderNoteFound;

        /// <summary>
        /// The second argument differs by path: the local-reader handler passes the user ID given
        /// to ScanPST, while the cloud handler first overwrites m_StrMailboxName with the mailbox's
        /// own name and passes that.
        /// </summary>
        internal delegate void ReaderMailBoxFound(Mailbox p_Mailbox, string p_mailboxID);

        internal event ReaderMailBoxFound eve_ReaderMailBoxFound;

        internal delegate void ReaderMailboxComplete(ClsMailboxCompletion pMailboxComplete);

        /// <summary>
        /// Raised by ScanPST itself with ErrorCode 0 after a full folder pass, or 3 when it is
        /// given a null reader. It is also forwarded unchanged from the cloud reader's
        /// mailbox-completion event.
        /// </summary>
        internal event ReaderMailboxComplete eveMailBoxCompelte;

        /// <summary>
        /// ScanPST raises this once per processed folder, right after GetFolderItems, passing a
        /// local flag that it resets to false before each folder.
        /// </summary>
        internal delegate void FolderCompleted(ref bool p_IsProcess);

        internal event FolderCompleted eveFolderCompleted;

        internal delegate void AddFolderEntry(FolderEntry p_FolderEntry, bool IsCompleted);

        /// <summary>
        /// Raised with true for a folder only when the folder's items were requested and no pause
        /// or stop was set at that moment.
        /// </summary>
        internal event AddFolderEntry eFolderEntry;

        /// <summary>
        /// Passed as the first argument of every logger call so that log entries can be traced to
        /// this class.
        /// </summary>
        private static String CLASS_NAME = "O365ReadingManager";

        /// <summary>
        /// Set at the start of ScanPST and cleared in its finally block, so StopRestore only
        /// reaches a reader while a ScanPST call is running.
        /// </summary>
        internal IReader2 m_ReaderObj = null;
        /// <summary>
        /// Assigned by scan and then used by StopBackup and Pauseprocess; until scan has run it is
        /// null, and those calls only log the resulting exception.
        /// </summary>
        internal ICloudReader.ICloudReader m_IcoludReader = null;
        internal DownloadParams m_ObjDownloadParam = null;
        /// <summary>
        /// Maps a user name to the cloud reader created for it; InitializeReader replaces any
        /// earlier entry for the same name.
        /// </summary>
        internal Hashtable m_HTUserNameNReaderObj = null;
        /// <summary>
        /// Maps a reader name from the XML file to a two-element object array: [0] the DLL path
        /// relative to this assembly's folder, [1] the class name to create.
        /// </summary>
        internal Hashtable m_objReaderDLLList = null;
        #region FIELDS
        /// <summary>
        /// File that Pauseprocess serializes the cloud reader to and restores it from. Each call to
        /// either initializer assigns a new GUID-named .dat file here.
        /// </summary>
        internal string m_StrSerializePath = null;
        /// <summary>
        /// Passed as the ID of the local-reader mailbox event and placed in ScanPST completions.
        /// The cloud mailbox handler overwrites it with the mailbox's own name.
        /// </summary>
        internal string m_StrMailboxName = null;
        internal string m_StrAdminID = null;
        internal string m_StrPassword = null;
        internal string m_StrLastErrorCode = null;
        /// <summary>
        /// Must be filled before InitializeReader in impersonation mode, because that method copies
        /// it into the create parameters as it stands.
        /// </summary>
        internal List<string> m_O365UserList = null;
        internal List<Folder> m_LstFolders = null;
        /// <summary>
        /// Keys are the folder paths the local-reader folder handler accepts when neither
        /// backup-mailbox nor impersonation mode is on. It is not created here, so it must be set
        /// before ScanPST runs in that mode.
        /// </summary>
        internal Dictionary<string, string> m_PstFolderDictionary = null;
        /// <summary>
        /// True only after a ScanPST folder pass ends without a stop or pause. Reset to false at
        /// the start of each ScanPST call.
        /// </summary>
        internal bool m_IsFoldersCompleted = false;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Both tables are created before the XML load, because LoadDLLFromXML adds straight into
        /// m_objReaderDLLList.
        /// </summary>
        internal O365ReadingManager()
        {
            m_HTUserNameNReaderObj = new Hashtable();
            m_objReaderDLLList = new Hashtable();
            // The boolean result is not checked here. After a failed load the table is empty or
            // partial, and CreateReaderObject then returns null for a missing name.
            LoadDLLFromXML();
        }

        /// <summary>
        /// Reads the XML file from an "XML" folder beside the executing assembly, decrypts it, and
        /// adds one table entry per Reader node. Returns false if the file is missing or any step
        /// throws; entries added before the failure stay in the table.
        /// </summary>
        private Boolean LoadDLLFromXML()
        {
            String strPath = string.Empty;
            XmlDocument objXMLReaderDLLPath = null;
            string p_strValPathName = string.Empty;
            object[] paramegers = null;
            FileProtection objFileLogic = null;

            try
            {

                p_strValPathName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "XML", "SYSReaderDLLPaths.xml");

                if (!File.Exists(p_strValPathName))
                {

                    MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "LoadTheReaderDLLFromXML", "--->File Not Present");
                    return false;
                }

                objFileLogic = new FileProtection();
                // The file on disk is encrypted; only the decrypted text is valid XML, so LoadXml
                // must be given this string and not the path.
                String strDecryptData = objFileLogic.DecryptXMLFile(p_strValPathName);

                objXMLReaderDLLPath = new XmlDocument();
                objXMLReaderDLLPath.LoadXml(strDecryptData);

                // The "//Reader" query matches Reader elements at any depth in the document, not
                // only direct children of the root.
                XmlNodeList xmlNodeLst = objXMLReaderDLLPath.SelectNodes("//Reader");

                foreach (XmlNode xmlNode in xmlNodeLst)
                {

                    // A node without a Name, Dll or ClassName attribute makes Attributes[...]
                    // return null, and .Value then throws. The catch below ends the whole load at
                    // that point.
                    String strReaderName = xmlNode.Attributes["Name"].Value;
                    String strDLLPath = xmlNode.Attributes["Dll"].Value;
                    String strDLLClassName = xmlNode.Attributes["ClassName"].Value;

                    // A fresh array is made for each node, because the table keeps a reference to
                    // it; reusing one array would make every entry share the last node's values.
                    paramegers = new object[2];
                    paramegers[0] = strDLLPath;
                    paramegers[1] = strDLLClassName;

                    // When two nodes share a name, the first one read wins and later ones are
                    // ignored.
                    if (!m_objReaderDLLList.Contains(strReaderName))
                    {

                        m_objReaderDLLList.Add(strReaderName, paramegers);
                    }
                }
            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "LoadTheReaderDLLFromXML", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "LoadTheReaderDLLFromXML", exp.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This Method scans the given reader, collects its folders in m_LstFolders
        /// and gets the items of each folder
        /// </summary>
        internal void ScanPST(ref IReader2 p_ObjPstReader, String p_UserID, OperationParam p_OpeParam)
        {
            string sFunctionName = "ScanPST";
            try
            {
                m_StrMailboxName = p_UserID;

                m_ReaderObj = p_ObjPstReader;
                // Cleared first so that a stopped, paused or failed run never leaves the flag true
                // from an earlier mailbox.
                m_IsFoldersCompleted = false;



                if (m_ReaderObj != null)
                {
                    // The list must exist before Scan, because the folder handler adds to it
                    // during the scan.
                    m_LstFolders = new List<Folder>();
                    RegisterReaderEvents(m_ReaderObj);

                    // Scans everything in EXPORT mode with 1 as the second argument. Item types
                    // are narrowed by the CheckItemType flags set below.
                    ScanParams p_Params = new ScanParams(ScanType.Scan_All, 1, Mode.EXPORT, null);
                    GetParams l_objGetParams = new GetParams();
                    l_objGetParams.EnumMode = Mode.EXPORT;
                    l_objGetParams.IsCalculateMD5 = false;
                    l_objGetParams.PreviewAll = false;
                    l_objGetParams.ObjectFilter = new FilterOption();



                    // Item types come from the static OperationParam flags. Distribution lists
                    // follow the contacts flag, so they are fetched only when contacts are.
                    CheckItemType objCheckItemType = new CheckItemType();
                    objCheckItemType.bCkhCalendar = OperationParam.IsCalendar;
                    objCheckItemType.bCkhContact = OperationParam.IsContacts;
                    objCheckItemType.bCkhDistList = OperationParam.IsContacts;
                    objCheckItemType.bCkhJournal = OperationParam.IsJournals;
                    objCheckItemType.bCkhMail = OperationParam.IsEmails;
                    objCheckItemType.bCkhTask = OperationParam.IsTask;
                    objCheckItemType.bCkhNote = OperationParam.IsNotes;

                    // The date filter is turned on for mail only; calendar and task filters stay
                    // off, so those items are not limited by date.
                    if (OperationParam.IsDateFilter)
                    {
                        l_objGetParams.ObjectFilter.bIsCalFilter = false;
                        l_objGetParams.ObjectFilter.bIsEmailFilter = true;
                        l_objGetParams.ObjectFilter.bIsTaskFilter = false;
                        l_objGetParams.ObjectFilter.ObjDateMailFrom = p_OpeParam.fromDate;
                        // Pushes the end date to the last second of its day, so a to-date at
                        // 00:00:00 becomes 23:59:59 of the same day and mail from that whole day
                        // is included.
                        l_objGetParams.ObjectFilter.ObjDateMailTo = p_OpeParam.todate.Add(new TimeSpan(23, 59, 59));

                    }


                    l_objGetParams.ObjectFilter.ObjChkItemType = objCheckItemType;

                    p_Params.m_objGetParams = l_objGetParams;
                    p_Params.m_bMaintainFolderHiearchy = true;
                    p_Params.m_bSkipSystemFolders = false;
                    p_Params.m_ObjScanObjectList = objCheckItemType;

                    m_ReaderObj.Scan(p_Params);

                    // A stop or pause raised while Scan ran skips all item fetching and the
                    // completion event, so m_IsFoldersCompleted stays false.
                    if (!MessageClass.IsStop && !MessageClass.IsPause)
                    {
                        Boolean l_IsProcess = false;
                        foreach (Folder folderitem in m_LstFolders)
                        {
                            try
                            {
                                FolderEntry l_FolDetails = new FolderEntry();
                                l_FolDetails.FolderPath = folderitem.m_folderPath;

                                l_FolDetails.Folder_ID = folderitem.m_objFolderID;

                                // Reminder, global-contact, non-IPM-subtree and public folders are
                                // skipped before any event is raised for them.
                                if (folderitem.m_FolderType == FolderType.REMINDER || folderitem.m_FolderType == FolderType.GALCONTACTS ||
                                    folderitem.m_FolderType == FolderType.NONIPMSUBTREE || folderitem.m_FolderType == FolderType.PUBLIC)
                                {
                                    continue;
                                }
                                // Reset on each folder so that a value set by the previous
                                // folder's eveFolderCompleted handler does not carry over.
                                l_IsProcess = false;

                                // Checked per folder, so a stop ends the loop before the next
                                // folder's items are requested. A pause does not break the loop
                                // here.
                                if (MessageClass.IsStop)
                                {
                                    break;
                                }

                                // Each folder gets a fresh GetParams with the same mail-only date
                                // filter that the scan used.
                                GetParams l_objGetFldItems = new GetParams();
                                l_objGetFldItems.EnumMode = Mode.EXPORT;
                                l_objGetFldItems.ObjectFilter = new FilterOption();

                                if (OperationParam.IsDateFilter)
                                {
                                    l_objGetFldItems.ObjectFilter.bIsEmailFilter = true;
                                    l_objGetFldItems.ObjectFilter.bIsCalFilter = false;
                                    l_objGetFldItems.ObjectFilter.bIsTaskFilter = false;
                                    l_objGetFldItems.ObjectFilter.ObjDateMailFrom = p_OpeParam.fromDate;
                                    l_objGetFldItems.ObjectFilter.ObjDateMailTo = p_OpeParam.todate.Add(new TimeSpan(23, 59, 59));

                                }

                                // In demo mode, a folder whose type has reached its item cap in
                                // the write manager's counters is skipped: 100 for mail and 25 for
                                // each of the other listed types. For example, once m_MailCnt
                                // reaches 100, each further MAILBOX folder gets no GetFolderItems
                                // call and no events.
                                if (MessageClass.DemoVersion)
                                {
                                    if (m_WriteManager != null)
                                    {
                                        // The switch has only a default case. Each continue inside
                                        // it moves the foreach on to the next folder, while the
                                        // final break only leaves the switch so the folder is
                                        // processed.
                                        switch (folderitem.m_FolderType)
                                        {
                                            default:
                                                {
                                                    if (m_WriteManager.m_MailCnt >= 100 && folderitem.m_FolderType == FolderType.MAILBOX)
                                                    {
                                                        continue;
                                                    }

                                                    if (m_WriteManager.m_CalCount >= 25 && folderitem.m_FolderType == FolderType.CALENDAR)
                                                    {
                                                        continue;
                                                    }

                                                    // Contacts and distribution-list folders share the
                                                    // contacts counter, matching the way the scan ties
                                                    // distribution lists to the contacts flag.
                                                    if (m_WriteManager.m_ContCount >= 25 && (folderitem.m_FolderType == FolderType.CONTACTS || folderitem.m_FolderType == FolderType.DISTLIST))
                                                    {
                                                        continue;
                                                    }

                                                    if (m_WriteManager.m_TaskCnt >= 25 && folderitem.m_FolderType == FolderType.TASK)
                                                    {
                                                        continue;
                                                    }

                                                    if (m_WriteManager.m_JournalCnt >= 25 && folderitem.m_FolderType == FolderType.JOURNAL)
                                                    {
                                                        continue;
                                                    }

                                                    break;
                                                }
                                        }
                                    }
                                }
                                // Items found in this folder are raised through the item handlers
                                // during this call, before the folder-completed and folder-entry
                                // events below.
                                m_ReaderObj.GetFolderItems(l_objGetFldItems, folderitem.m_objFolderID);
                                if (eveFolderCompleted != null) eveFolderCompleted(ref l_IsProcess);
                                if (!MessageClass.IsPause && !MessageClass.IsStop)
                                {
                                    if (eFolderEntry != null) eFolderEntry(l_FolDetails, true);
                                }

                            }
                            catch (Exception exp)
                            {
                                // An exception in one folder is logged and the loop goes on to the
                                // next folder, so one bad folder does not end the mailbox.
                                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, sFunctionName + ":::::::: foreach ::", exp.Message);
                                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, sFunctionName, exp.StackTrace);
                            }
                        }
                        // Completion is reported only when the loop finished with no stop or pause
                        // set. Folders that failed or were skipped in demo mode still count as
                        // done.
                        if (!MessageClass.IsStop && !MessageClass.IsPause)
                        {
                            m_IsFoldersCompleted = true;
                            ClsMailboxCompletion l_MailBoxComplete = new ClsMailboxCompletion();

                            l_MailBoxComplete.UserName = m_StrMailboxName;
                            l_MailBoxComplete.ErrorCode = 0;

                            if (eveMailBoxCompelte != null) eveMailBoxCompelte(l_MailBoxComplete);
                        }

                    }
                }
                else
                {
                    // A null reader still produces a completion event, with ErrorCode 3, so
                    // subscribers waiting on this mailbox are not left waiting.
                    ClsMailboxCompletion l_MailBoxComplete = new ClsMailboxCompletion();
                    l_MailBoxComplete.UserName = m_StrMailboxName;
                    l_MailBoxComplete.ErrorCode = 3;
                    if (eveMailBoxCompelte != null) eveMailBoxCompelte(l_MailBoxComplete);

                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, sFunctionName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, sFunctionName, exp.StackTrace);
            }
            finally
            {

                // Clearing the fields ends this scan's hold on the reader and its folders; a later
                // ScanPST must be passed a reader again.
                try
                {
                    m_ReaderObj = null;
                    m_LstFolders = null;

                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Wires the local reader's events to this class's handlers. Each handler is removed before
        /// it is added, so registering the same reader again still leaves one subscription per
        /// handler.
        /// </summary>
        private void RegisterReaderEvents(IReader2 f_ReaderObj)
        {
            string funcName = "RegisterReaderEventsPST";
            try
            {
                f_ReaderObj.eventDistListFound -= new TORTEZA.Reader.Reader2.DistributionListFound(f_ReaderObj_eventDistListFound);
                f_ReaderObj.eventCalendarFound -= new TORTEZA.Reader.Reader2.CalendarFound(f_ReaderObj_eventCalendarFound);
                f_ReaderObj.eventContactFound -= new TORTEZA.Reader.Reader2.ContactFound(f_ReaderObj_eventContactFound);
                f_ReaderObj.eventJournalFound -= new TORTEZA.Reader.Reader2.JournalFound(f_ReaderObj_eventJournalFound);
                f_ReaderObj.eventNoteFound -= new TORTEZA.Reader.Reader2.NoteFound(f_ReaderObj_eventNoteFound);
                f_ReaderObj.eventTaskFound -= new TORTEZA.Reader.Reader2.TaskFound(f_ReaderObj_eventTaskFound);
                f_ReaderObj.eGetAttachment -= new AttachmentFound(f_ReaderObj_eGetAttachment);
                f_ReaderObj.eGetFolder -= new FolderFound(f_ReaderObj_eGetFolder);
                f_ReaderObj.eGetMail -= new MailFound(f_ReaderObj_eGetMail);
                f_ReaderObj.eGetMailbox -= new TORTEZA.Reader.MailboxFound(f_ReaderObj_eGetMailbox);
                f_ReaderObj.eGetPercentage -= new UpdatePercentage(f_ReaderObj_eGetPercentage);
                f_ReaderObj.eFolderItemsCompletion -= new FolderItemsCompletion(f_ReaderObj_eFolderItemsCompletion);

                f_ReaderObj.eventDistListFound += new TORTEZA.Reader.Reader2.DistributionListFound(f_ReaderObj_eventDistListFound);
                f_ReaderObj.eventCalendarFound += new TORTEZA.Reader.Reader2.CalendarFound(f_ReaderObj_eventCalendarFound);
                f_ReaderObj.eventContactFound += new TORTEZA.Reader.Reader2.ContactFound(f_ReaderObj_eventContactFound);
                f_ReaderObj.eventJournalFound += new TORTEZA.Reader.Reader2.JournalFound(f_ReaderObj_eventJournalFound);
                f_ReaderObj.eventNoteFound += new TORTEZA.Reader.Reader2.NoteFound(f_ReaderObj_eventNoteFound);
                f_ReaderObj.eventTaskFound += new TORTEZA.Reader.Reader2.TaskFound(f_ReaderObj_eventTaskFound);
                f_ReaderObj.eGetAttachment += new AttachmentFound(f_ReaderObj_eGetAttachment);
                f_ReaderObj.eGetFolder += new FolderFound(f_ReaderObj_eGetFolder);
                f_ReaderObj.eGetMail += new MailFound(f_ReaderObj_eGetMail);
                f_ReaderObj.eGetMailbox += new TORTEZA.Reader.MailboxFound(f_ReaderObj_eGetMailbox);
                f_ReaderObj.eGetPercentage += new UpdatePercentage(f_ReaderObj_eGetPercentage);
                f_ReaderObj.eFolderItemsCompletion += new FolderItemsCompletion(f_ReaderObj_eFolderItemsCompletion);


            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        /// <summary>
        /// The item handlers below each pass the item to the matching public event and log any
        /// exception a subscriber throws, so that exception does not reach the reader.
        /// </summary>
        private void f_ReaderObj_eventTaskFound(TaskItem p_objTask)
        {
            string funcName = "f_ReaderObj_eventTaskFound";
            try
            {
                if (eve_ReaderTaskFound != null) eve_ReaderTaskFound(p_objTask);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eventNoteFound(NoteItem p_objNote)
        {
            string funcName = "f_ReaderObj_eventNoteFound";
            try
            {
                if (eve_ReaderNoteFound != null) eve_ReaderNoteFound(p_objNote);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eventJournalFound(JournalItem p_objJournal)
        {
            string funcName = "f_ReaderObj_eventJournalFound";
            try
            {
                if (eve_ReaderJournalFound != null) eve_ReaderJournalFound(p_objJournal);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eventDistListFound(DistListItem p_objDistList)
        {
            string funcName = "f_ReaderObj_eventDistListFound";
            try
            {
                if (eve_ReaderDistListFound != null) eve_ReaderDistListFound(p_objDistList);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eventContactFound(ContactItem p_objContact)
        {
            string funcName = "f_ReaderObj_eventContactFound";
            try
            {
                if (eve_ReaderContactFound != null) eve_ReaderContactFound(p_objContact);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            string funcName = "f_ReaderObj_eventCalendarFound";
            try
            {
                if (eve_ReaderCalendarFound != null) eve_ReaderCalendarFound(p_objAppointment);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        /// <summary>
        /// Folder-item completion and percentage updates from the local reader are received but not
        /// passed on.
        /// </summary>
        private void f_ReaderObj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {

        }

        private void f_ReaderObj_eGetPercentage(int p_iPercentatge)
        {
        }

        /// <summary>
        /// The cast throws if the reader sends something other than a Mailbox; the exception is
        /// logged and no event is raised.
        /// </summary>
        private void f_ReaderObj_eGetMailbox(Object p_obj)
        {
            string funcName = "f_ReaderObj_eGetMailbox";
            try
            {
                Mailbox p_objMailbox = (Mailbox)p_obj;
                if (eve_ReaderMailBoxFound != null) eve_ReaderMailBoxFound(p_objMailbox, m_StrMailboxName);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eGetMail(Object p_obj)
        {
            string funcName = "f_ReaderObj_eGetMail";
            try
            {
                if (eve_ReaderMailFound != null) eve_ReaderMailFound(p_obj);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        /// <summary>
        /// Casting null gives null, so a null folder is dropped. An object that is not a Folder
        /// throws on the cast and is logged.
        /// </summary>
        private void f_ReaderObj_eGetFolder(Object p_obj)
        {
            string funcName = "f_ReaderObj_eGetFolder";
            try
            {
                if ((Folder)p_obj != null)
                {
                    // Outside backup-mailbox and impersonation modes, only folders whose path is a
                    // key of m_PstFolderDictionary are passed on and queued. All others never
                    // reach the item pass of ScanPST.
                    if (!MessageClass.IsBackupMailBox && !MessageClass.AppImpersonation)
                    {
                        if (!m_PstFolderDictionary.Keys.Contains(((Folder)p_obj).m_folderPath)) return;
                    }

                    if (eve_Folderfound != null) eve_Folderfound(p_obj);
                    // Added after the event is raised, so subscribers see a folder before ScanPST
                    // requests its items.
                    m_LstFolders.Add((Folder)p_obj);
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, funcName, exp.StackTrace);
            }
        }

        private void f_ReaderObj_eGetAttachment(object p_obj)
        {
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Builds a local file reader through OSTReaderFactory, with a temp output folder beside
        /// the assembly. Returns null when the factory returns null or any step throws, after
        /// logging the error with the source path.
        /// </summary>
        internal IReader2 intializeReader(String p_PSTPath)
        {
            IReader2 p_ReaderObj = null;

            try
            {
                CheckItemType pCkhItm = new CheckItemType();
                pCkhItm.bChkAll = true;
                pCkhItm.bCkhMail = true;
                // The factory writes into this folder, so it is created first if missing.
                string DestPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TORTEZATemp");
                if (!Directory.Exists(DestPath))
                {

                    Directory.CreateDirectory(DestPath);
                }
                string strPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "OSTCRE.dll");

                string DLLTempDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CDTPLTemp");
                if (!Directory.Exists(DLLTempDir))
                {

                    Directory.CreateDirectory(DLLTempDir);
                }
                // Replaces the pause file path with a new GUID-named .dat file, so state saved for
                // any earlier reader is no longer reachable through this field.
                m_StrSerializePath = Path.Combine(DLLTempDir, Guid.NewGuid().ToString() + ".dat");

                CreateParam pCreateParam = new CreateParam();
                pCreateParam.m_strSourcePath = p_PSTPath;
                pCreateParam.m_strDeSerialiseFilePath = m_StrSerializePath;
                pCreateParam.m_strDestinationPath = DestPath;
                pCreateParam.m_IsDemoVersion = MessageClass.DemoVersion;
                OSTReaderFactory ReaderFactory = new OSTReaderFactory();

                // The GUID string is passed to the factory as it stands; the same value is also
                // given to the cloud reader in InitializeReader.
                p_ReaderObj = (IReader2)ReaderFactory.CreateInstance(p_PSTPath, DestPath, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}");

                if (p_ReaderObj == null) MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "===============", "Reader is NULL======" + p_PSTPath);


            }
            catch (ReflectionTypeLoadException refExp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "intializeReader ReflectionTypeLoadException", refExp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "intializeReader ReflectionTypeLoadException", refExp.StackTrace);
            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "intializeReader", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "intializeReader", exp.StackTrace);
            }
            return p_ReaderObj;
        }

        /// <summary>
        /// Loads the cloud reader named in the DLL table, registers its handlers and stores it
        /// under p_strUserName. In impersonation mode the credentials are treated as admin
        /// credentials, together with m_O365UserList; otherwise they are the mailbox's own
        /// credentials, and the user name becomes m_StrMailboxName.
        /// </summary>
        internal ICloudReader.ICloudReader InitializeReader(String p_strUserName, String p_strPassWord)
        {
            String l_strReaderGuid = String.Empty;
            String strMessage = String.Empty;

            ICloudReader.ICloudReader l_objReader2 = null;
            string DestPath = String.Empty;

            O365CreateParams l_objCreateParam = new O365CreateParams();
            DestPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TORTEZATemp");
            if (!Directory.Exists(DestPath))
            {

                Directory.CreateDirectory(DestPath);
            }
            if (MessageClass.AppImpersonation)
            {
                m_StrAdminID = l_objCreateParam.o365AdminID = p_strUserName;
                m_StrPassword = l_objCreateParam.O365AdminPassword = p_strPassWord;
                // Assigns the field to itself on the way into the create parameters, so the user
                // list must already be set on this instance.
                m_O365UserList = l_objCreateParam.o365UserList = m_O365UserList;
                l_objCreateParam.userImpersonation = true;
            }
            else
            {
                m_StrMailboxName = l_objCreateParam.o365AdminID = p_strUserName;
                m_StrPassword = l_objCreateParam.O365AdminPassword = p_strPassWord;
                l_objCreateParam.userImpersonation = false;
            }

            // The create parameters point both their deserialise and destination paths at the temp
            // folder, not at m_StrSerializePath, which Pauseprocess uses.
            l_objCreateParam.m_strDeSerialiseFilePath = DestPath;
            l_objCreateParam.m_IsDemoVersion = MessageClass.DemoVersion;
            l_objCreateParam.m_strDestinationPath = DestPath;
            strMessage = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

            // This array becomes the constructor arguments for the reader class that ReaderManager
            // creates: the create parameters, then the GUID string.
            object[] parameters = { l_objCreateParam, strMessage };

            try
            {
                string l_strDLLNameWithPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ReaderOffice365.dll");
                string DLLTempDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CDTPLTemp");
                if (!Directory.Exists(DLLTempDir))
                {

                    Directory.CreateDirectory(DLLTempDir);
                }
                m_StrSerializePath = Path.Combine(DLLTempDir, Guid.NewGuid().ToString() + ".dat");

                // Returns null when the table has no matching entry. RegisterReaderEvents then
                // logs a null reference, GetReaderGuid throws into the catch below, and null is
                // returned without being added to the table.
                l_objReader2 = CreateReaderObject(l_strDLLNameWithPath, parameters);

                RegisterReaderEvents(ref l_objReader2);

                Guid l_ReaderGUID = l_objReader2.GetReaderGuid();
                l_strReaderGuid = l_ReaderGUID.ToString();

                // Removes any earlier reader for this user name first, because Hashtable.Add
                // throws on a duplicate key.
                if (m_HTUserNameNReaderObj.ContainsKey(p_strUserName)) m_HTUserNameNReaderObj.Remove(p_strUserName);
                m_HTUserNameNReaderObj.Add(p_strUserName, l_objReader2);

            }
            catch (ReflectionTypeLoadException refExp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "IntializeReader ReflectionTypeLoadException", refExp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "IntializeReader ReflectionTypeLoadException", refExp.StackTrace);
            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "IntializeReader", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "IntializeReader", exp.StackTrace);
            }

            return l_objReader2;
        }

        /// <summary>
        /// Picks the table entry "ReaderOffice365" in backup-mailbox mode and "OSTCRE" otherwise.
        /// It then asks ReaderManager to load that DLL from beside this assembly and create the
        /// listed class with p_parms. The p_strDLLPath argument is not used to choose the DLL.
        /// </summary>
        private ICloudReader.ICloudReader CreateReaderObject(string p_strDLLPath, object[] p_parms)
        {
            ICloudReader.ICloudReader l_objReader2 = null;


            try
            {
                ReaderManager l_objReaderMngr = new ReaderManager();

                String l_strFullDLLPath = String.Empty;
                String strItemSelected = String.Empty;
                Object[] l_arrDLLDetails = null;

                if (MessageClass.IsBackupMailBox) l_arrDLLDetails = (Object[])this.m_objReaderDLLList["ReaderOffice365"];
                else l_arrDLLDetails = (Object[])this.m_objReaderDLLList["OSTCRE"];

                // A name missing from the table leaves the array null, and the method returns null
                // without logging anything.
                if (l_arrDLLDetails != null)
                {
                    l_strFullDLLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), l_arrDLLDetails[0].ToString());
                    l_objReader2 = (ICloudReader.ICloudReader)l_objReaderMngr.GetReader(l_strFullDLLPath, l_arrDLLDetails[1].ToString(), p_parms);
                }


            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "CreateReaderObject", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "CreateReaderObject", exp.StackTrace);
            }
            return l_objReader2;
        }

        /// <summary>
        /// Same remove-then-add pattern as the local-reader overload, so registering the same cloud
        /// reader twice does not raise each handler twice.
        /// </summary>
        private void RegisterReaderEvents(ref ICloudReader.ICloudReader f_Reader2Obj)
        {
            try
            {
                f_Reader2Obj.eFolderItemsCompletion -= new FolderItemsCompletion(f_Reader2Obj_eFolderItemsCompletion);
                f_Reader2Obj.eGetAttachment -= new AttachmentFound(f_Reader2Obj_eGetAttachment);
                f_Reader2Obj.eGetFolder -= new FolderFound(f_Reader2Obj_eGetFolder);
                f_Reader2Obj.eGetMail -= new MailFound(f_Reader2Obj_eGetMail);
                f_Reader2Obj.eGetMailbox -= new TORTEZA.Reader.MailboxFound(f_Reader2Obj_eGetMailbox);
                f_Reader2Obj.eGetPercentage -= new UpdatePercentage(f_Reader2Obj_eGetPercentage);
                f_Reader2Obj.eveCalendarEntry -= new ICloudReader.CalendarEntry(f_Reader2Obj_eveCalendarEntry);
                f_Reader2Obj.eveContactEntry -= new ICloudReader.ContactEntry(f_Reader2Obj_eveContactEntry);
                f_Reader2Obj.eveNetworkFailure -= new ICloudReader.NetworkFailure(f_Reader2Obj_eveNetworkFailure);
                f_Reader2Obj.eventCalendarFound -= new TORTEZA.Reader.Reader2.CalendarFound(f_Reader2Obj_eventCalendarFound);
                f_Reader2Obj.eventContactFound -= new TORTEZA.Reader.Reader2.ContactFound(f_Reader2Obj_eventContactFound);
                f_Reader2Obj.eventDistListFound -= new TORTEZA.Reader.Reader2.DistributionListFound(f_Reader2Obj_eventDistListFound);
                f_Reader2Obj.eventItemDownloadError -= new ICloudReader.ItemDownloadError(f_Reader2Obj_eventItemDownloadError);
                f_Reader2Obj.eventMailboxCompletion -= new ICloudReader.MailboxCompletion(f_Reader2Obj_eventMailboxCompletion);
                f_Reader2Obj.eveSetLastErrorCode -= new ICloudReader.SetLastErrorCode(f_Reader2Obj_eveSetLastErrorCode);

                f_Reader2Obj.eFolderItemsCompletion += new FolderItemsCompletion(f_Reader2Obj_eFolderItemsCompletion);
                f_Reader2Obj.eGetAttachment += new AttachmentFound(f_Reader2Obj_eGetAttachment);
                f_Reader2Obj.eGetFolder += new FolderFound(f_Reader2Obj_eGetFolder);
                f_Reader2Obj.eGetMail += new MailFound(f_Reader2Obj_eGetMail);
                f_Reader2Obj.eGetMailbox += new TORTEZA.Reader.MailboxFound(f_Reader2Obj_eGetMailbox);
                f_Reader2Obj.eGetPercentage += new UpdatePercentage(f_Reader2Obj_eGetPercentage);
                f_Reader2Obj.eveCalendarEntry += new ICloudReader.CalendarEntry(f_Reader2Obj_eveCalendarEntry);
                f_Reader2Obj.eveContactEntry += new ICloudReader.ContactEntry(f_Reader2Obj_eveContactEntry);
                f_Reader2Obj.eveNetworkFailure += new ICloudReader.NetworkFailure(f_Reader2Obj_eveNetworkFailure);
                f_Reader2Obj.eventCalendarFound += new TORTEZA.Reader.Reader2.CalendarFound(f_Reader2Obj_eventCalendarFound);
                f_Reader2Obj.eventContactFound += new TORTEZA.Reader.Reader2.ContactFound(f_Reader2Obj_eventContactFound);
                f_Reader2Obj.eventDistListFound += new TORTEZA.Reader.Reader2.DistributionListFound(f_Reader2Obj_eventDistListFound);
                f_Reader2Obj.eventItemDownloadError += new ICloudReader.ItemDownloadError(f_Reader2Obj_eventItemDownloadError);
                f_Reader2Obj.eventMailboxCompletion += new ICloudReader.MailboxCompletion(f_Reader2Obj_eventMailboxCompletion);
                f_Reader2Obj.eveSetLastErrorCode += new ICloudReader.SetLastErrorCode(f_Reader2Obj_eveSetLastErrorCode);
            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "RegisterReaderEvents", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "RegisterReaderEvents", exp.StackTrace);
            }
        }

        /// <summary>
        /// Distribution lists from the cloud reader are raised through the contact event, not
        /// eve_ReaderDistListFound. Subscribers on this path receive them together with contacts.
        /// </summary>
        private void f_Reader2Obj_eventDistListFound(DistListItem p_objDistList)
        {
            try
            {
                if (eve_ReaderContactFound != null) eve_ReaderContactFound(p_objDistList);

            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eventContactFound", exp);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eventContactFound :: StackTrace::", exp);
            }
        }

        /// <summary>
        /// Builds a MIGRATE-mode download request with one worker thread and gives it to the cloud
        /// reader. After Scan returns, the reader's last error code is read into m_StrLastErrorCode
        /// and written to the log on every run.
        /// </summary>
        internal void scan(ICloudReader.ICloudReader p_ReaderObj, OperationParam p_ObjBackupParam)
        {
            try
            {
                // Mail, contact and calendar flags are overwritten below from OperationParam.
                // bChkAll stays true as set here.
                CheckItemType oCheckType = new CheckItemType();
                oCheckType.bChkAll = true;
                oCheckType.bCkhMail = true;
                DownloadParams l_objDownloadParams = new DownloadParams();
                l_objDownloadParams.m_objScanType = ScanType.Scan_All;
                l_objDownloadParams.m_objMode = Mode.MIGRATE;
                l_objDownloadParams.m_iNumOfThreadsInPool = 1;
                l_objDownloadParams.m_ObjScanObjectList = oCheckType;

                l_objDownloadParams.DownloadOnlyHeaders = false;
                l_objDownloadParams.IsDownloadAll_MAIL = true;
                l_objDownloadParams.m_ObjScanObjectList.bCkhCalendar = OperationParam.IsCalendar;
                l_objDownloadParams.m_ObjScanObjectList.bCkhContact = OperationParam.IsContacts;
                l_objDownloadParams.m_ObjScanObjectList.bCkhMail = OperationParam.IsEmails;

                // Dates are passed as strings from DateTime.ToString, in the current culture's
                // format. Unlike ScanPST, the to-date is not pushed to 23:59:59 here.
                l_objDownloadParams.ToFilterDate = p_ObjBackupParam.todate.ToString();
                l_objDownloadParams.FromFilterDate = p_ObjBackupParam.fromDate.ToString();


                // Demo caps are given to the reader itself here (100 mail, 25 contacts), whereas
                // ScanPST applies its caps by skipping folders.
                if (MessageClass.DemoVersion)
                {
                    l_objDownloadParams.demolimit = new ItemDownloadlimit();
                    l_objDownloadParams.demolimit.Contactdemolimit = 25;
                    l_objDownloadParams.demolimit.Maildemolimit = 100;
                }

                // Without impersonation, the reader is limited to the folders whose keys are in
                // CommonCollection.SelectedFolders at this moment.
                if (!MessageClass.AppImpersonation)
                {
                    l_objDownloadParams.IncludeFoldrList = new ArrayList(CommonCollection.SelectedFolders.Keys);
                    l_objDownloadParams.IsIncludeFolders = true;
                }

                // Stored before Scan starts, so StopBackup and Pauseprocess can reach this reader
                // while the scan is running.
                m_IcoludReader = p_ReaderObj;
                m_IcoludReader.Scan(l_objDownloadParams);
                m_IcoludReader.GetLastErrorCode(out m_StrLastErrorCode);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "=======Scan LastErrorCode  = ", m_StrLastErrorCode);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "scan", exp.Message);

                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "scan", exp.StackTrace);

            }
            finally
            {
                p_ReaderObj = null;
            }

        }

        private void f_Reader2Obj_eveSetLastErrorCode(Int32 p_errorCode)
        {
        }

        /// <summary>
        /// The cloud reader's own completion object is passed on as is, including whatever error
        /// code the reader set.
        /// </summary>
        private void f_Reader2Obj_eventMailboxCompletion(ClsMailboxCompletion p_MailboxComplParams)
        {
            if (eveMailBoxCompelte != null) eveMailBoxCompelte(p_MailboxComplParams);
        }

        private void f_Reader2Obj_eventItemDownloadError(POCParam f_objPOCParam, string reason)
        {
        }

        /// <summary>
        /// Contacts from the cloud reader reach subscribers on the same event as distribution
        /// lists.
        /// </summary>
        private void f_Reader2Obj_eventContactFound(ContactItem p_objContact)
        {
            try
            {
                if (eve_ReaderContactFound != null) eve_ReaderContactFound(p_objContact);

            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eventContactFound", exp);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eventContactFound :: StackTrace::", exp);
            }
        }

        private void f_Reader2Obj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
        }

        private void f_Reader2Obj_eveNetworkFailure(String p_uerName, String p_ErrorMess)
        {
        }

        private void f_Reader2Obj_eveContactEntry(String p_strFileName, String p_strUserName, DataTable p_objContactDataTable)
        {
        }

        /// <summary>
        /// Calendar items from the cloud reader come through this entry event and are raised on the
        /// calendar event; the calendar-found handler above does not pass anything on.
        /// </summary>
        private void f_Reader2Obj_eveCalendarEntry(Object p_objCalendar, String p_strCalendarName, String p_Username)
        {
            try
            {
                if (eve_ReaderCalendarFound != null) eve_ReaderCalendarFound(p_objCalendar);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eveCalendarEntry", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eveCalendarEntry::StackTrace", exp.StackTrace);
            }
        }

        private void f_Reader2Obj_eGetPercentage(int p_iPercentatge)
        {
        }

        /// <summary>
        /// Overwrites m_StrMailboxName with the name carried by the mailbox before raising the
        /// event, so later uses of the field see the reader's name for the mailbox.
        /// </summary>
        private void f_Reader2Obj_eGetMailbox(Object p_obj)
        {
            try
            {
                m_StrMailboxName = ((Mailbox)p_obj).m_strMailboxName;
                if (eve_ReaderMailBoxFound != null) eve_ReaderMailBoxFound((Mailbox)p_obj, m_StrMailboxName);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetMailbox", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetMailbox::StackTrace", exp.StackTrace);
            }
        }

        private void f_Reader2Obj_eGetMail(Object p_obj)
        {
            try
            {
                if (eve_ReaderMailFound != null) eve_ReaderMailFound(p_obj);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetMail", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetMail::StackTrace", exp.StackTrace);
            }
        }

        /// <summary>
        /// Unlike the local-reader folder handler, this one applies no path filter and keeps no
        /// folder list; every folder is only raised to subscribers.
        /// </summary>
        private void f_Reader2Obj_eGetFolder(Object p_obj)
        {
            try
            {
                if (eve_Folderfound != null) eve_Folderfound(p_obj);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetFolder", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "f_Reader2Obj_eGetFolder::StackTrace", exp.StackTrace);
            }
        }

        private void f_Reader2Obj_eGetAttachment(object p_obj)
        {
        }

        private void f_Reader2Obj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {
        }

        /// <summary>
        /// Acts on m_ReaderObj, which is set only while ScanPST runs. Outside that window the field
        /// is null, and the exception is logged.
        /// </summary>
        internal void StopRestore()
        {
            try
            {
                m_ReaderObj.StopProcess();
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "StopRestore", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "StopRestore::StackTrace", exp.StackTrace);
            }
        }

        /// <summary>
        /// Acts on the reader stored by scan; before any scan the null reference is only logged.
        /// </summary>
        internal void StopBackup()
        {
            try
            {
                m_IcoludReader.StopProcess();
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "StopBackup", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "StopBackup::StackTrace", exp.StackTrace);
            }
        }

        /// <summary>
        /// Chooses its action from MessageClass.IsPause, not from p_Ispause. The returned value is
        /// false on every path.
        /// </summary>
        internal Boolean Pauseprocess(Boolean p_Ispause)
        {
            Boolean l_bisauseprocess = false;

            try
            {
                // Pausing stops the reader first and then writes its state to m_StrSerializePath
                // for a later resume.
                if (MessageClass.IsPause)
                {

                    StopBackup();
                    m_IcoludReader.Serialize(m_StrSerializePath);
                }
                else
                {

                    // Resuming resets the reader, loads the state saved at the same path, and
                    // continues. The path must not have been replaced by a new initialization
                    // since the pause, or the saved file is not the one read back.
                    m_IcoludReader.Reset();

                    m_IcoludReader.DeSerialize(m_StrSerializePath);

                    m_IcoludReader.Resume();

                    // The error code after resume is read and logged the same way scan does after
                    // its first run.
                    m_IcoludReader.GetLastErrorCode(out m_StrLastErrorCode);
                    MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "=======Resume LastErrorCode ::  " + m_StrLastErrorCode, " ");
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "Pauseprocess", exp.Message);
                MessageConst.m_ExceptionLogger.LogError(CLASS_NAME, "Pauseprocess::StackTrace", exp.StackTrace);

            }
            return l_bisauseprocess;
        }
        #endregion
    }
}
