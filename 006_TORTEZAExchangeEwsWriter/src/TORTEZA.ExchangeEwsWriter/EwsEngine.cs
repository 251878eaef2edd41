/*
 * Finds or builds a chain of Exchange folders through an EWS client and writes converted messaging
 * items into a chosen folder. getFolder(folder) walks a backslash-separated path one level at a
 * time. Each missing level is created with a folder class that depends on the source folder type,
 * and the final folder's ID is stored in m_tempFolderID and m_DestinationFolderID. getFolder()
 * re-reads that stored ID, and getFolderID looks up IDs cached in m_objFolderColl by path. addItem
 * converts a GenericMessageItem to the matching EWS item, saves it through saveItem into the given
 * folder and records the type, path and subject in the caller's ItemInfo. Most server calls are
 * retried up to three times, with one-minute pauses between failed attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Independentsoft.Exchange;
using System.DirectoryServices;
using System.Windows.Forms;
using TORTEZA.Writer;
using Logger;
using System.Globalization;
using System.Diagnostics;
using TORTEZA.SysMessagingItems;
using MessagingHelper;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Folder = Independentsoft.Exchange.Folder;
using FolderType = TORTEZA.SysMessagingItems.FolderType;
using ItemType = TORTEZA.Writer.ItemType;

namespace TORTEZA.ExchangeEwsWriter
{
    internal partial class EwsEngine
    {
        /// <summary>
        /// Flag that addItem adds to every converted mail before saving it; the value is cast from
        /// an integer rather than named from the enum.
        /// </summary>
        private const MessageFlag m_ReadMessageFlag = (MessageFlag)11;

        #region "Private Methods"

        /// <summary>
        /// Returns the folder for the given folder path, creating the missing folders.
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Folder getFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            // Folder object handed back to the caller: the last folder matched or created during
            // the walk, replaced by a fresh server read of the final folder when that read
            // succeeds.
            Folder result = null;
            // ID of the folder for the current path segment; reset to null at the start of each
            // segment, so after the loop it reflects only the last segment.
            FolderId currentFolderID = null;
            IList<PropertyPath> pts = new List<PropertyPath>();
            // Child listing of the current parent, as returned by the most recent FindFolder call.
            FindFolderResponse response = null;

            // ID of the parent for the next lookup; null means the walk searches from the
            // mailbox's message folder root.
            FolderId comFolderID = null;
            // Set true when a child with the segment's display name is found, which skips the
            // creation branch.
            bool isFolderExist = false;
            string[] arrFolder = null;
            int nIndex = 0;
            try
            {
                // Property list built here but not passed to any call in this method.
                pts.Add(FolderPropertyPath.FolderId);
                // The path is split on backslashes with empty entries removed, so
                // "\Inbox\\Projects\" gives the two segments "Inbox" and "Projects".
                if (p_objFolder.m_folderPath != null)
                    arrFolder = p_objFolder.m_folderPath.Split(@"\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                else
                {
                    // With no path, arrFolder stays null and the Length check in the loop below
                    // throws; the outer catch logs that and the method returns null.
                    m_objLogFile.LogError("EwsEngine", "getFolder2","===========No Folder Path=========");
                }

                // Example walk for "\Inbox\Projects\Alpha": Inbox is looked up under the root,
                // Projects under Inbox, and if Alpha is not found it is created under Projects
                // with the class chosen from m_FolderType.
                for (nIndex = 0; nIndex < arrFolder.Length; nIndex++)
                {
                    // Errors in one segment are caught below and logged, and the loop moves on to
                    // the next segment with whatever comFolderID is left.
                    try
                    {
                        string Foldername = arrFolder[nIndex];
                        isFolderExist = false;
                        currentFolderID = null;
                        if (!string.IsNullOrEmpty(Foldername))
                        {
                            // Segment names longer than 255 characters are cut to their first 255
                            // before they are compared with existing display names.
                            int stringlength = Foldername.Length;
                            if (stringlength > 255)
                                Foldername = Foldername.Substring(0, 255);
                        }
                        // After the first segment, children are listed under the folder matched or
                        // created for the previous segment.
                        if (comFolderID != null)
                        {
                          
                               try
                                {
                                    // Shallow traversal returns only direct children, so each
                                    // segment must be resolved level by level.
                                    response = m_services.FindFolder(comFolderID, FolderQueryTraversal.Shallow);
                                }
                                catch(Exception ex)
                                {
                                    m_objLogFile.LogError("EwsEngine", "getFolder2", ex);
                                    m_objLogFile.LogError("EwsEngine", "getFolder2", "===LogFOR 1:1===" + p_objFolder.m_folderPath);
                                    // Only the server-busy message starts the retries; any other
                                    // FindFolder error leaves response unchanged and goes straight
                                    // to matching.
                                    if (ex.Message.Contains("The server cannot service this request right now. Try again later."))
                                    {
                                        // Up to three more attempts; the loop stops at the first
                                        // success and sleeps 60 seconds after each failed one.
                                        for (int i = 0; i < 3; i++)
                                        {
                                            try
                                            {
                                                response = m_services.FindFolder(comFolderID, FolderQueryTraversal.Shallow);
                                                break;
                                            }
                                            catch (Exception ex1)
                                            {
                                                m_objLogFile.LogError("EwsEngine", "getFolder2", ex1);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2", "===LogFOR 1:1WhileRetry :: " + p_objFolder.m_folderPath);
                                                Thread.Sleep(60000);
                                            }
                                        }
                                    }
                                }
                        }
                        else
                        {
                                try
                                {
                                // No parent ID yet, which is the case for the first segment or
                                // after a failed creation, so the search starts from the message
                                // folder root.
                                response = m_services.FindFolder(StandardFolder.MsgFolderRoot, FolderQueryTraversal.Shallow);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("EwsEngine", "getFolder2", ex);
                                    m_objLogFile.LogError("EwsEngine", "getFolder2", "===LogFOR 2:2===" + p_objFolder.m_folderPath);
                                    // Same server-busy retry as for the parent listing: three
                                    // attempts, 60 seconds apart.
                                    if (ex.Message.Contains("The server cannot service this request right now. Try again later."))
                                    {
                                        for (int i = 0; i < 3; i++)
                                        {
                                            try
                                            {
                                                response = m_services.FindFolder(StandardFolder.MsgFolderRoot, FolderQueryTraversal.Shallow);
                                                break;
                                            }
                                            catch (Exception ex1)
                                            {
                                                m_objLogFile.LogError("EwsEngine", "getFolder2", ex1);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2", "===LogFOR 1:1WhileRetry ::" + p_objFolder.m_folderPath);
                                                Thread.Sleep(60000);
                                            }
                                        }
                                    }
                                }
                        }
                        // Display names are matched ignoring case with ordinal comparison, so
                        // "inbox" matches an existing "Inbox"; the first match wins.
                        if (response != null && response.Folders != null)
                        {
                            for (int i = 0; i < response.Folders.Count; i++)
                            {
                                if (Foldername.Equals(response.Folders[i].DisplayName, StringComparison.OrdinalIgnoreCase))
                                {
                                    currentFolderID = response.Folders[i].FolderId;
                                    result = response.Folders[i];
                                    // The matched folder becomes the parent for the next segment.
                                    comFolderID = currentFolderID;
                                    isFolderExist = true;
                                    break;
                                }
                            }
                        }
                        // Creation branch; a segment that already exists is never created again.
                        if (!isFolderExist)
                        {
                            // Deeper segments get the class and default parent for the source
                            // folder type; the first segment uses the mapping in the else branch,
                            // always under the message folder root.
                            if (nIndex != 0)
                            {
                                // Types with no case here, reaching default, create nothing, so
                                // currentFolderID stays null and the next segment is searched from
                                // the root again.
                                switch (p_objFolder.m_FolderType)
                                {
                                    case FolderType.CalendarFolder:
                                        // Always true here, because currentFolderID is reset for
                                        // every segment and only a name match sets it before this
                                        // point.
                                        if (currentFolderID == null)
                                        {
                                            // The new folder takes its name from arrFolder[nIndex]
                                            // as split.
                                            result = new CalendarFolder(arrFolder[nIndex]);
                                            // Creation is tried up to three times whatever the
                                            // error, with a 60-second sleep after each failure; if
                                            // all three fail, currentFolderID stays null.
                                            for (int i = 0; i < 3; i++)
                                            {
                                                try
                                                {
                                                    if (comFolderID != null)
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                    }
                                                    else
                                                    {
                                                        // Without a known parent, the calendar folder is
                                                        // created under the mailbox's standard Calendar
                                                        // folder.
                                                        currentFolderID = m_services.CreateFolder(result, StandardFolder.Calendar);
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Appointment::", ex.Message);
                                                    Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    // Personal contacts and address-list folders are both created
                                    // as contacts folders.
                                    case FolderType.PersonalContactsFolder:
                                    case FolderType.GALFolder:
                                        if (currentFolderID == null)
                                        {
                                            result = new ContactsFolder(arrFolder[nIndex]);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                try
                                                {
                                                    if (comFolderID != null)
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                    }
                                                    else
                                                    {
                                                        // Without a known parent, the folder is created
                                                        // under the standard Contacts folder.
                                                        currentFolderID = m_services.CreateFolder(result, StandardFolder.Contacts);
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Contact::", ex.Message);
                                                    Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.JournalFolder:
                                        if (currentFolderID == null)
                                        {
                                            // Journal folders use the generic folder type with the
                                            // journal folder class.
                                            result = new Folder(arrFolder[nIndex], FolderClass.JournalFolder);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                try
                                                {
                                                    if (comFolderID != null)
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                    }
                                                    else
                                                    {
                                                        // Without a known parent, the folder is created
                                                        // under the standard Journal folder.
                                                        currentFolderID = m_services.CreateFolder(result, StandardFolder.Journal);
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Journal::", ex.Message);
                                                    Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.CommonIpmFolder:
                                    case FolderType.NotesFolder:
                                    case FolderType.MailFolder:
                                        // The three types share one case: common and mail folders
                                        // are created with the mail class, notes folders with the
                                        // note class, all under the message folder root when no
                                        // parent is known.
                                        if (p_objFolder.m_FolderType != FolderType.NotesFolder)
                                        {
                                            if (currentFolderID == null)
                                            {
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    try
                                                    {
                                                        // Here the folder object is built inside the retry
                                                        // loop, so each attempt sends a newly built folder.
                                                        result = new Folder(arrFolder[nIndex], FolderClass.MailFolder);
                                                        if (comFolderID != null)
                                                            currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                        else
                                                            currentFolderID = m_services.CreateFolder(result, StandardFolder.MsgFolderRoot);
                                                        break;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::STICKYNOTE::", ex.Message);
                                                        Thread.Sleep(60000);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (currentFolderID == null)
                                            {
                                                // Notes folders get the note class but still default
                                                // to the message folder root, not a dedicated notes
                                                // folder.
                                                result = new Folder(arrFolder[nIndex], FolderClass.NoteFolder);
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    try
                                                    {
                                                        if (comFolderID != null)
                                                            currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                        else
                                                            currentFolderID = m_services.CreateFolder(result, StandardFolder.MsgFolderRoot);
                                                        break;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::NOTE::", ex.Message);
                                                        Thread.Sleep(60000);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.TasksFolder:
                                        if (currentFolderID == null)
                                        {
                                            // Without a known parent, the tasks folder is created
                                            // under the standard Tasks folder.
                                            result = new TasksFolder(arrFolder[nIndex]);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                try
                                                {
                                                    if (comFolderID != null)
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                    }
                                                    else
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, StandardFolder.Tasks);
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Task::", ex.Message);
                                                    Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    // File folders are created as ordinary mail-class folders.
                                    case FolderType.FilesFolders:
                                        if (currentFolderID == null)
                                        {
                                            result = new Folder(arrFolder[nIndex], FolderClass.MailFolder);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                try
                                                {
                                                    if (comFolderID != null)
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, comFolderID);
                                                    }
                                                    else
                                                    {
                                                        currentFolderID = m_services.CreateFolder(result, StandardFolder.MsgFolderRoot);
                                                    }
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::OTHER::", ex.Message);
                                                    Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // First-segment creation always places the folder under
                                // comFolderID or the message folder root, never under a type's
                                // standard folder.
                                if (currentFolderID == null)
                                {
                                    // Mapping for the top level: calendar, contact, address-list,
                                    // journal, mail and task types get their own class, and every
                                    // other type, notes included, gets the mail class.
                                    switch (p_objFolder.m_FolderType)
                                    {
                                        case FolderType.CalendarFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.CalendarFolder);
                                            break;
                                        case FolderType.PersonalContactsFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.ContactFolder);
                                            break;
                                        case FolderType.GALFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.ContactFolder);
                                            break;
                                        case FolderType.JournalFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.JournalFolder);
                                            break;
                                        case FolderType.MailFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.MailFolder);
                                            break;
                                        case FolderType.TasksFolder:
                                            result = new Folder(arrFolder[nIndex], FolderClass.TaskFolder);
                                            break;
                                        default:
                                            result = new Folder(arrFolder[nIndex], FolderClass.MailFolder);
                                            break;
                                    }
                                    // Same three-attempt creation loop with 60-second pauses as in
                                    // the deeper-segment branch.
                                    for (int i = 0; i < 3; i++)
                                    {
                                        try
                                        {
                                            if (comFolderID != null)
                                            {
                                                currentFolderID = m_services.CreateFolder(result, comFolderID);
                                            }
                                            else
                                            {
                                                currentFolderID = m_services.CreateFolder(result, StandardFolder.MsgFolderRoot);
                                            }
                                            break;
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::OTHER::", ex.Message);
                                            Thread.Sleep(60000);
                                        }
                                    }
                                }
                            }

                            // The created folder, or null when creation failed or the type had no
                            // case, becomes the parent for the next segment.
                            comFolderID = currentFolderID;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::", ex.Message);
                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::", ex.StackTrace);

                    }
                }

                // Non-null only when the last segment was found or created; an earlier segment
                // succeeding is not enough.
                if (currentFolderID != null)
                {
                    // Re-reads the final folder from the server, up to three times with 60-second
                    // pauses, so the returned object carries server-side values.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            result = m_services.GetFolder(currentFolderID);
                            break;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("EwsEngine", "getFolder2::GetFolder::", ex.Message);
                            m_objLogFile.LogError("EwsEngine", "getFolder2::GetFolder::", ex.Message);

                            Thread.Sleep(60000);
                        }
                    }

                    // These two fields carry the walk's result to getFolder() and, through
                    // callers, to addItem.
                    m_tempFolderID = result.FolderId;
                    m_DestinationFolderID = m_tempFolderID;
                  
                }
                else
                {
                    // No ID for the last segment: the fields are left as they were and result
                    // holds whatever was last matched or built, possibly a folder that was never
                    // created.
                    m_objLogFile.LogError("EwsEngine", "getFolder2", ":::::::::::::::::FolderID is NULL::::::::::::::::::::::::");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "getFolder2", ex.Message);
                m_objLogFile.LogError("EwsEngine", "getFolder2", ex.StackTrace);
                // A server-busy failure outside the per-segment handlers triggers at most one full
                // re-run of the walk after a 60-second pause.
                if (ex.Message.Contains("The server cannot service this request right now. Try again later."))
                {
                    Thread.Sleep(60000);
                    try
                    {
                        // The re-run happens only while m_RetryCount is exactly 1; it is raised to
                        // 2 first, so the recursive call cannot re-run itself.
                        if (m_RetryCount == 1)
                        {
                            m_RetryCount = m_RetryCount + 1;
                            m_objLogFile.LogError("EwsEngine", "getFolder2", "=======Trying Again");
                            // The recursive call's return value is not used; it only refreshes
                            // m_tempFolderID and m_DestinationFolderID if it reaches the final
                            // folder.
                            getFolder(p_objFolder);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Null when the path was null or empty, or when nothing matched and nothing could be
            // built.
            return result;
        }

        /// <summary>
        /// Creates one folder of the given type under a parent, or under the type's standard folder
        /// when the parent is null, and returns the new ID; the built folder object is passed back
        /// through f_TempFolder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FolderId CreateEWSFolder(string p_FolderName, FolderId f_objParentFolderID, ref Folder f_TempFolder, FolderType p_SysFolderType)
        {
            // Stays null for unsupported types, including CommonIpmFolder, and when all three
            // attempts fail.
            FolderId createdFolderID = null;
           
            try
            {
                // Up to three attempts; the break after the switch ends the loop on the first
                // attempt that does not throw.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        // Same type-to-class and default-parent mapping as the deeper-segment
                        // branch of getFolder, except that CommonIpmFolder has no case here.
                        switch (p_SysFolderType)
                        {
                            case FolderType.CalendarFolder:
                                f_TempFolder = new Independentsoft.Exchange.CalendarFolder(p_FolderName);
                                if (f_objParentFolderID != null)
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                }
                                else
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.Calendar);
                                }
                                break;
                            case FolderType.PersonalContactsFolder:
                            case FolderType.GALFolder:
                                f_TempFolder= new Independentsoft.Exchange.ContactsFolder(p_FolderName);
                                if (f_objParentFolderID != null)
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                }
                                else
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.Contacts);
                                }
                                break;
                            case FolderType.JournalFolder:
                                f_TempFolder = new Independentsoft.Exchange.Folder(p_FolderName, FolderClass.JournalFolder);
                                if (f_objParentFolderID != null)
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                }
                                else
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.Journal);
                                }
                                break;
                            case FolderType.MailFolder:
                            case FolderType.NotesFolder:
                                // Mail and notes share one case: mail folders get the mail class,
                                // notes folders the note class, and both default to the message
                                // folder root.
                                if (p_SysFolderType != FolderType.NotesFolder)
                                {
                                    f_TempFolder = new Independentsoft.Exchange.Folder(p_FolderName, FolderClass.MailFolder);
                                    if (f_objParentFolderID != null)
                                        createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                    else
                                        createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.MsgFolderRoot);
                                }
                                else
                                {
                                    f_TempFolder = new Independentsoft.Exchange.Folder(p_FolderName, FolderClass.NoteFolder);
                                    if (f_objParentFolderID != null)
                                        createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                    else
                                        createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.MsgFolderRoot);
                                }
                                break;
                            case FolderType.TasksFolder:
                                f_TempFolder = new Independentsoft.Exchange.TasksFolder(p_FolderName);
                                if (f_objParentFolderID != null)
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                }
                                else
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.Tasks);
                                }
                                break;
                            case FolderType.FilesFolders:
                                f_TempFolder = new Independentsoft.Exchange.Folder(p_FolderName, FolderClass.MailFolder);
                                if (f_objParentFolderID != null)
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, f_objParentFolderID);
                                }
                                else
                                {
                                    createdFolderID = m_services.CreateFolder(f_TempFolder, StandardFolder.MsgFolderRoot);
                                }
                                break;
                            // Unsupported types return null at once; no attempt is made and
                            // nothing is logged.
                            default:
                                createdFolderID = null;
                                break;
                        }
                        // Reached only when the switch ran without throwing, which ends the retry
                        // loop.
                        break;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("EwsEngine", "CreateEWSFolder", ex.Message);
                        m_objLogFile.LogError("EwsEngine", "CreateEWSFolder", ex.StackTrace);
                        
                        // Only a server-busy error waits 60 seconds before the next attempt; other
                        // errors are retried at once.
                        if (ex.Message.Contains("The server cannot service this request right now. Try again later."))
                        {
                            Thread.Sleep(60000);
                        }
                    }
                }               
               
            }
            catch (Exception ex)
            {
                // Outer handler; the inner catch already handles errors from each attempt.
                m_objLogFile.LogError("EwsEngine", "CreateEWSFolder", ex.Message);
                m_objLogFile.LogError("EwsEngine", "CreateEWSFolder", ex.StackTrace);
            }
            // Callers must handle null, which signals either an unsupported type or three failed
            // attempts.
            return createdFolderID;
        }


        /// <summary>
        /// Returns the UMA folder.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FolderId getFolder()
        {
            Folder result = null;
            IList<PropertyPath> pts = new List<PropertyPath>();
            pts.Add(FolderPropertyPath.FolderId);
            try
            {
                // When getFolder(folder) has not stored an ID yet, nothing is read and the current
                // m_DestinationFolderID is returned unchanged.
                if (m_tempFolderID != null)
                {
                    // The read also confirms that the folder still exists; if it throws,
                    // m_DestinationFolderID keeps its earlier value.
                    result = m_services.GetFolder(m_tempFolderID,pts);
                    m_DestinationFolderID = result.FolderId;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "getFolder", ex.Message);
                m_objLogFile.LogError("EwsEngine", "getFolder", ex.StackTrace);
            }
            finally
            {
                // Clears only the local reference; the returned value comes from the field.
                result = null;
            }

            // May be null if no folder has been resolved yet, or an ID that addItem has since
            // written into the field.
            return m_DestinationFolderID;
        }



        /// <summary>
        /// Looks up a folder ID already stored in m_objFolderColl under the exact path string,
        /// returning null when it is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FolderId getFolderID(String p_folderPath)
        {
            FolderId result = null;
            try
            {
                // Key matching follows the collection's own comparer, so a path must be given in
                // the same form in which it was stored.
                if (m_objFolderColl.ContainsKey(p_folderPath))
                    result = m_objFolderColl[p_folderPath];
            }
            catch (Exception ex)
            {
                // Lookup errors are logged and turn into a null result.
                m_objLogFile.LogError("EwsEngine", "getFolderID", ex.Message);
                m_objLogFile.LogError("EwsEngine", "getFolderID", ex.StackTrace);
            }
            finally
            {

            }

            // Null means the path was not stored, not that the folder is missing on the server.
            return result;
        }


        /// <summary>
        /// Creates a new item in EWS Exchange Server.
        /// </summary>
        /// <param name="f_tempFolderID"></param>
        /// <param name="f_genMsgItem"></param>
        /// <param name="f_itemInfo"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool addItem(FolderId f_tempFolderID, GenericMessageItem f_genMsgItem, ref ItemInfo f_itemInfo)
        {
            // One local per item kind; only the pair for the matched case is used in a call.
            Independentsoft.Exchange.Contact con = null ;
            Independentsoft.Exchange.Appointment appointment = null;
            Independentsoft.Exchange.Task task = null;
            Independentsoft.Exchange.Journal journal = null;
            Independentsoft.Exchange.DistributionList dlist = null;
            Independentsoft.Exchange.Note note = null;
            ContactItem conIteM = null;
            TaskItem tasKitem = null;
            AppointmentItem appItem = null;
            JournalItem journalItem = null;
            DistListItem disItem = null;
            NoteItem nyteItem = null;

            // Stays false for a null item, a missing service, a null folder ID, an unrecognised
            // type or any exception.
            bool b_saveFlag=false;
            
            try
            {
                if (f_genMsgItem != null)
                {
                    // Without a connected service nothing is converted or saved, and f_itemInfo is
                    // left untouched.
                    if (m_services != null)
                    {
                        // The caller's folder ID overwrites the shared destination field, which
                        // getFolder() later returns if m_tempFolderID is null or cannot be read.
                        m_DestinationFolderID = f_tempFolderID;
                        if (m_DestinationFolderID != null)
                        {
                            // Dispatch is on the exact runtime type name, upper-cased, so a
                            // subclass of one of these types has a different name and falls to
                            // default without being saved.
                            switch (f_genMsgItem.GetType().ToString().ToUpperInvariant())
                            {
                                case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                                    TORTEZA.SysMessagingItems.Mail objMail = (f_genMsgItem as TORTEZA.SysMessagingItems.Mail);
                                    Independentsoft.Exchange.Message msg = convertGenericMessageToMessage(objMail);
                                    // The flag is added to the converted message before the save,
                                    // so the stored mail carries it.
                                    msg.MessageFlags.Add(m_ReadMessageFlag);
                                    // saveItem also receives the source item; its boolean result
                                    // becomes this method's result.
                                    b_saveFlag = saveItem(msg, m_DestinationFolderID, f_genMsgItem);
                                    // f_itemInfo is filled in after the save whether or not it
                                    // succeeded, so callers must check the return value.
                                    f_itemInfo.Type = ItemType.Mail;
                                    if (null != objMail)
                                    {
                                        f_itemInfo.FolderPath = objMail.FolderPath;
                                        f_itemInfo.Subject = objMail.Subject;
                                    }
                                    break;
                                case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                                    conIteM = (f_genMsgItem as ContactItem);
                                    con = convertContactItemToEwsContact(conIteM);
                                    b_saveFlag = saveItem(con, m_DestinationFolderID,f_genMsgItem);
                                    f_itemInfo.Type = ItemType.Contact;
                                    if (conIteM != null)
                                    {
                                        // Contact items expose the path through a property named
                                        // FoldePath.
                                        f_itemInfo.FolderPath = conIteM.FoldePath;
                                        f_itemInfo.Subject = conIteM.Subject;
                                    }
                                    break;
                                case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                    appItem = (f_genMsgItem as AppointmentItem);
                                    appointment = convertCalenderItemToEwsCalender(appItem);
                                    b_saveFlag = saveItem(appointment, m_DestinationFolderID,f_genMsgItem);
                                    f_itemInfo.Type = ItemType.Appointment;
                                    if (appItem != null)
                                    {
                                        f_itemInfo.FolderPath = appItem.FolderPath;
                                        f_itemInfo.Subject = appItem.Subject;
                                    }
                                    break;
                                case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                                    tasKitem = (f_genMsgItem as TaskItem);
                                    task = convertTaskItemToEwsTask(tasKitem);
                                    b_saveFlag = saveItem(task, m_DestinationFolderID,f_genMsgItem);
                                    f_itemInfo.Type = ItemType.Task;
                                    if (tasKitem != null)
                                    {
                                        f_itemInfo.FolderPath = tasKitem.FolderPath;
                                        f_itemInfo.Subject = tasKitem.Subject;
                                    }
                                    break;
                                case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                                    journalItem = (f_genMsgItem as JournalItem);
                                    journal = convertJournalItemToEwsJournal(journalItem);
                                    b_saveFlag = saveItem(journal, m_DestinationFolderID,f_genMsgItem);
                                    f_itemInfo.Type = ItemType.Journal;
                                    if (journalItem != null)
                                    {
                                        f_itemInfo.FolderPath = journalItem.FolderPath;
                                        f_itemInfo.Subject = journalItem.Subject;
                                    }
                                    break;
                                // Notes set only the item type; FolderPath and Subject in
                                // f_itemInfo stay as the caller left them.
                                case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                    nyteItem = (f_genMsgItem as NoteItem);
                                    note = convertNoteItemToEwsNotes(nyteItem);
                                    b_saveFlag = saveItem(note, m_DestinationFolderID, f_genMsgItem);
                                    f_itemInfo.Type = ItemType.Note;
                                    break;
                                // Distribution lists are converted to EWS contact groups.
                                case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                                    disItem = (f_genMsgItem as DistListItem);
                                    dlist = convertDistListItemToEwsContactGroup(disItem);
                                    b_saveFlag = saveItem(dlist, m_DestinationFolderID,f_genMsgItem);
                                    // Distribution lists are reported with the Contact item type,
                                    // the same as single contacts.
                                    f_itemInfo.Type = ItemType.Contact;
                                    if (disItem != null)
                                    {
                                        f_itemInfo.FolderPath = disItem.FolderPath;
                                        f_itemInfo.Subject = disItem.Subject;
                                    }
                                    break;
                                // Unknown item types are skipped silently, with no log entry and a
                                // false result.
                                default:
                                    break;
                            }
                        }

                        
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in conversion or saving is logged here and the method returns false;
                // fields set in f_itemInfo before the failure stay set.
                m_objLogFile.LogError("EwsEngine", "addItem", ex.Message);
                m_objLogFile.LogError("EwsEngine", "addItem", ex.StackTrace);
            }
            finally
            {
                // Clears local references and value parameters only; nothing the caller holds
                // changes, and the result is already in b_saveFlag.
                f_genMsgItem = null;
                conIteM = null;
                tasKitem = null;
                appItem = null;
                journalItem = null;
                disItem = null;
                nyteItem = null;
                con = null;
                appointment = null;
                dlist = null;
                journal = null;
                note = null;
                f_tempFolderID = null;
            }
            // True only when saveItem reported success for a recognised item type.
            return b_saveFlag;
        }

        #endregion
    }
}
