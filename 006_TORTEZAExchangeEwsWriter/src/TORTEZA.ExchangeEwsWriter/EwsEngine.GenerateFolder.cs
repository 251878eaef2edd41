/*
 * Resolves a backslash-separated folder path to an Exchange folder through EWS, creating any level
 * that is missing, and returns the folder for the last level. GenerateFolder handles the path one
 * segment at a time. The first segment is searched deeply from the mailbox message root. Each
 * later segment is searched shallowly under the folder found or created for the segment before it,
 * which is carried forward in folderIdVariable. A segment with no display-name match is created
 * with a folder class taken from the item's FolderType, under the previous level or, when there is
 * none, under a standard folder. Each EWS call gets up to three attempts with a one-minute sleep
 * after each failure, and the final folder's id is copied into the shared fields m_tempFolderID
 * and m_DestinationFolderID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Independentsoft.Exchange;
using System.IO;
using System.Net.Mail;
using System.ComponentModel;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Runtime.CompilerServices;

namespace TORTEZA.ExchangeEwsWriter
{
    using Logger;
    using Folder = Independentsoft.Exchange.Folder;
    using FolderType = TORTEZA.SysMessagingItems.FolderType;

    partial class EwsEngine
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it keeps its own
        /// frame and appears by name in stack traces. The method returns the Folder it last
        /// matched, built or fetched, and records the resolved id in engine fields as a side
        /// effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Folder GenerateFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            // folder is the return value. It is overwritten by each match, by each Folder object
            // built for creation, and finally by the GetFolder reload at the end.
            Folder folder = null;
            // folderId is the id of the segment being handled. It is cleared at the start of every
            // segment, so after the loop it describes only the last segment.
            FolderId folderId = null;
            IList<PropertyPath> g_propertySet = new List<PropertyPath>();
            FindFolderResponse response = null;
            // Parent for the next segment. While it is null, searches run deep from the message
            // root and creations fall back to a standard folder; once set, searches are shallow
            // under it and new folders are created inside it.
            FolderId folderIdVariable = null;            
            // Set when the current segment matched on some page. It is only reset when the next
            // segment starts, so later pages of the same search cannot trigger creation once a
            // match was seen.
            bool isFolderExists = false;
            string[] folderPathStr = null;
            int i = 0;
            // Paths use a single backslash between levels, for example "Inbox\Projects\Archive".
            string[] charSeparator1 = new string[] { "\\" };
            try
            {
                g_propertySet.Add(FolderPropertyPath.FolderId);
                // With RemoveEmptyEntries, leading, trailing and doubled separators are dropped.
                // For example, "\Inbox\\Projects\" splits into ["Inbox", "Projects"].
                if (p_objFolder.m_folderPath != null)
                    folderPathStr = p_objFolder.m_folderPath.Split(charSeparator1, StringSplitOptions.RemoveEmptyEntries);
                else
                {
                    m_objLogFile.LogError("EwsEngine", "getFolder2", "===========No Folder Path=========");
                }

                // Segments are handled strictly in order, because each level's id becomes the
                // parent used to search and create the next level.
                for (i = 0; i < folderPathStr.Length; i++)
                {                    
                    try
                    {
                        // folderName is the value the display-name comparison uses. Creation calls
                        // below build folders from folderPathStr[i] directly.
                        string folderName = folderPathStr[i];
                        isFolderExists = false;
                        // Clearing folderId here keeps the result of an earlier segment from
                        // leaking into this one's "already created" checks and into the final
                        // reload.
                        folderId = null;
                        #region Limit folder name to 255 chars
                        // Names longer than 255 characters are cut to their first 255. For
                        // example, a 300-character segment is compared using characters 0 to 254.
                        if (!string.IsNullOrEmpty(folderName))
                        {
                            int l_nRunLength = folderName.Length;
                            if (l_nRunLength > 255)
                                folderName = folderName.Substring(0, 255);
                        }
                        #endregion
                        // Paging state for this segment. offset advances by maxItems, so
                        // successive requests ask for items 0-99, 100-199, 200-299 and so on.
                        int offset = 0;
                        int maxItems = 100;
                        bool moreItems = true;
                        // moreItems is never set to false. The loop ends through the break when
                        // the last page has been read, or repeats through the continue after a
                        // first-level creation.
                        while (moreItems)
                        {
                            try
                            {
                                // Each page is requested relative to the beginning of the result
                                // set, at the current offset, with at most 100 folders.
                                IndexedPageView pageView = new IndexedPageView(offset, IndexBasePoint.Beginning, maxItems);
                                // The counter only rises in the catch; a successful call breaks
                                // out at once. Three failures in a row therefore cost three
                                // one-minute sleeps before the loop gives up and the code goes on
                                // with whatever response already holds.
                                for (int l_nRetryCount = 0; l_nRetryCount < 3;)
                                {
                                    try
                                    {
                                        // For the first segment, or when no parent is known yet,
                                        // the search is Deep from MessageRoot, so a first segment
                                        // such as "Inbox" can match a folder at any depth of the
                                        // mailbox tree. Later segments use Shallow under the
                                        // parent, so only its direct children are considered.
                                        if (i == 0 || folderIdVariable == null)
                                            response = m_services.FindFolder(StandardFolder.MessageRoot, pageView, FolderQueryTraversal.Deep);
                                        else
                                            response = m_services.FindFolder(folderIdVariable, pageView, FolderQueryTraversal.Shallow);
                                        // Resetting before the break has no effect on the next
                                        // page, because the for statement starts each new loop at
                                        // 0 again.
                                        l_nRetryCount = 0;
                                        break;
                                    }                                    
                                    catch (Exception p_objException)
                                    {
                                        // Only failed calls count as attempts. The error and the
                                        // full path are logged before the pause.
                                        l_nRetryCount++;
                                        m_objLogFile.LogError("EwsEngine", "getFolder2", p_objException);
                                        m_objLogFile.LogError("EwsEngine", "getFolder2", "===FindFolder :: " + p_objFolder.m_folderPath);
                                        // A fixed 60000 ms pause after each failed FindFolder
                                        // call.
                                        System.Threading.Thread.Sleep(60000);
                                    }
                                }                                

                                // Folders on the current page are scanned only when the server
                                // returned a list.
                                if (response != null && response.Folders != null)
                                {
                                    for (int j = 0; j < response.Folders.Count; j++)
                                    {
                                        // The match is ordinal and ignores case, so "INBOX"
                                        // matches a folder shown as "Inbox". The first match on a
                                        // page wins, but paging goes on afterwards, so a match on
                                        // a later page replaces an earlier one.
                                        if (folderName.Equals(response.Folders[j].DisplayName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            folderId = response.Folders[j].FolderId;
                                            folder = response.Folders[j];
                                            // Recording the match as the next parent is what makes
                                            // the following segment's search shallow under this
                                            // folder.
                                            folderIdVariable = folderId;
                                            isFolderExists = true;
                                            break;
                                        }
                                    }
                                }

                                // Creation is considered only while no page so far has matched
                                // this segment.
                                if (!isFolderExists)
                                {
                                    // First level: creation is tried on the first page that lacks
                                    // a match, without waiting for later pages. At this level
                                    // folderIdVariable is still null, since only a match sets it
                                    // and a match makes isFolderExists true. So each case here
                                    // creates under its standard folder.
                                    if (i == 0)
                                    {
                                        // f_IsContinue tells the code after the retry loop whether
                                        // a creation call returned without throwing. It is cleared
                                        // at the start of every attempt.
                                        bool f_IsContinue = false;
                                        for (int l_nRetryCount = 0; l_nRetryCount < 3; l_nRetryCount++)
                                        {
                                            f_IsContinue = false;
                                            try
                                            {
                                                // The FolderType picks both the folder class and the
                                                // fallback parent. Mail and OTHER use a MailFolder
                                                // under MessageRoot, appointments use Calendar,
                                                // contacts and distribution lists use Contacts,
                                                // journal uses Journal, tasks use Tasks, and sticky
                                                // notes use Notes.
                                                switch (p_objFolder.m_FolderType)
                                                {
                                                    case FolderType.E_MAIL:
                                                        folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    case FolderType.APPOINTMENT:
                                                        folder = new Folder(folderPathStr[i], FolderClass.CalendarFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.Calendar);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    // Contacts and distribution lists share one path and
                                                    // both produce a ContactFolder.
                                                    case FolderType.CONTACT:
                                                    case FolderType.DISTRIBUTION_LIST:
                                                        folder = new Folder(folderPathStr[i], FolderClass.ContactFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.Contacts);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    case FolderType.JOURNAL:
                                                        folder = new Folder(folderPathStr[i], FolderClass.JournalFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.Journal);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    case FolderType.TASK:
                                                        folder = new Folder(folderPathStr[i], FolderClass.TaskFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.Tasks);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    case FolderType.STICKYNOTE:
                                                        folder = new Folder(folderPathStr[i], FolderClass.NoteFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.Notes);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                    case FolderType.OTHER:
                                                        folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                                        if (folderIdVariable != null)
                                                        {
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        }
                                                        else
                                                        {
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                        }
                                                        f_IsContinue = true;
                                                        break;
                                                }
                                                // This break leaves the retry loop after the switch
                                                // whether or not a case matched, so a type the
                                                // switch does not list ends the loop with
                                                // f_IsContinue false. Only an exception from
                                                // CreateFolder leads to another attempt.
                                                break;
                                            }                                            
                                            catch (Exception ex)
                                            {
                                                // The attempt number, the path, the message and the
                                                // stack trace are logged separately before the
                                                // one-minute pause.
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >>NOT f_IsContinue >> f_RetryCount>>" + l_nRetryCount, p_objFolder.m_folderPath);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >>NOT f_IsContinue >> f_RetryCount>>", ex.Message);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >>NOT f_IsContinue >> f_RetryCount>>", ex.StackTrace);
                                                System.Threading.Thread.Sleep(60000);
                                            }
                                        }
                                        // After a successful creation, continue restarts the while
                                        // loop without changing offset. The same page is searched
                                        // again so the new folder can be found by name, and that
                                        // match fills folderId, folder and folderIdVariable. If
                                        // all three creations failed, control falls through to the
                                        // paging decision instead.
                                        if (f_IsContinue)
                                        {
                                            continue;
                                        }                                        
                                    }
                                    else if (response == null || response.IndexedPagingOffset >= response.TotalItemsInView)
                                    {
                                        // Reached for deeper levels when the search is missing or
                                        // the page just read is the last one. This uses the
                                        // server's paging offset for the next page. For example,
                                        // with 250 folders in view, the page at offset 200 reports
                                        // 300, and 300 is not below 250. The Folder object is
                                        // built with the class for the item type.
                                        switch (p_objFolder.m_FolderType)
                                        {
                                            case FolderType.APPOINTMENT:
                                                folder = new Folder(folderPathStr[i], FolderClass.CalendarFolder);
                                                break;
                                            case FolderType.CONTACT:
                                                folder = new Folder(folderPathStr[i], FolderClass.ContactFolder);
                                                break;
                                            case FolderType.DISTRIBUTION_LIST:
                                                folder = new Folder(folderPathStr[i], FolderClass.ContactFolder);
                                                break;
                                            case FolderType.JOURNAL:
                                                folder = new Folder(folderPathStr[i], FolderClass.JournalFolder);
                                                break;
                                            case FolderType.E_MAIL:
                                                folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                                break;
                                            case FolderType.TASK:
                                                folder = new Folder(folderPathStr[i], FolderClass.TaskFolder);
                                                break;
                                            case FolderType.STICKYNOTE:
                                                folder = new Folder(folderPathStr[i], FolderClass.NoteFolder);
                                                break;
                                            case FolderType.OTHER:
                                                folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                                break;
                                        }
                                        // The counter only rises on failure, so the loop ends
                                        // after one success or three failures. The new folder goes
                                        // under the previous level, or under MessageRoot when no
                                        // parent is known.
                                        for (int l_nRetryCount = 0; l_nRetryCount < 3;)
                                        {
                                            try
                                            {
                                                if (folderIdVariable != null)
                                                {
                                                    folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                }
                                                else
                                                {
                                                    folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                }
                                                break;
                                            }                                            
                                            catch (Exception p_objException)
                                            {
                                                // Each failed creation logs the attempt number, the
                                                // path, the message and the stack trace, then waits
                                                // a minute.
                                                l_nRetryCount++;
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >> f_IsContinue >> f_RetryCount>>" + l_nRetryCount, p_objFolder.m_folderPath);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >> f_IsContinue >> f_RetryCount>>", p_objException.Message);
                                                m_objLogFile.LogError("EwsEngine", "getFolder2::While >> f_IsContinue >> f_RetryCount>>", p_objException.StackTrace);
                                                System.Threading.Thread.Sleep(60000);
                                            }
                                        }
                                    }
                                }
                                // Paging decision. While the server's next offset is below the
                                // total, offset moves on by 100. For example, with 250 folders,
                                // offsets 0, 100 and 200 are read; after the third page the
                                // reported next offset of 300 ends the loop.
                                if (response.IndexedPagingOffset < response.TotalItemsInView)
                                {
                                    offset += maxItems;
                                }
                                else
                                {
                                    // This break is the normal exit of the while loop for the
                                    // segment.
                                    break;
                                }
                            }                            
                            catch (Exception ex)
                            {

                            }
                        }

                        // After all pages, a segment that never matched gets a second chance at
                        // creation here. It then becomes the parent for the next segment.
                        if (!isFolderExists)
                        {
                            // Deeper levels create typed folders and fall back to the standard
                            // folder for their type. The first level is handled in the else
                            // branch.
                            if (i != 0)
                            {
                                // Every case first checks folderId. A non-null id means the
                                // last-page branch above already created the folder, so nothing is
                                // created twice.
                                switch (p_objFolder.m_FolderType)
                                {
                                    case FolderType.APPOINTMENT:
                                        if (folderId != null)
                                        {
                                            break;
                                        }                                        
                                        else
                                        {
                                            int j;                                            
                                            // CalendarFolder is the library's typed calendar
                                            // folder. Without a parent it is placed under the
                                            // standard Calendar folder.
                                            folder = new CalendarFolder(folderPathStr[i]);
                                            // Up to three attempts. Success breaks out, and each
                                            // failure logs the message and waits a minute.
                                            for (j = 0; j < 3; j++)
                                            {
                                                try
                                                {
                                                    if (folderIdVariable != null)
                                                    {
                                                        folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                    }
                                                    else
                                                    {
                                                        folderId = m_services.CreateFolder(folder, StandardFolder.Calendar);
                                                    }
                                                    break;
                                                }
                                                catch (Exception p_objException)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Appointment::", p_objException.Message);
                                                    System.Threading.Thread.Sleep(60000);
                                                }
                                            }                                            
                                        }
                                        break;
                                    case FolderType.CONTACT:
                                    case FolderType.DISTRIBUTION_LIST:
                                        if (folderId != null)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            int j;
                                            // Contacts and distribution lists both become a
                                            // ContactsFolder. The fallback parent is the standard
                                            // Contacts folder.
                                            folder = new ContactsFolder(folderPathStr[i]);
                                            for (j = 0; j < 3; j++)
                                            {
                                                try
                                                {
                                                    if (folderIdVariable != null)
                                                    {
                                                        folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                    }
                                                    else
                                                    {
                                                        folderId = m_services.CreateFolder(folder, StandardFolder.Contacts);
                                                    }
                                                    break;
                                                }
                                                catch (Exception p_objException)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Contact::", p_objException.Message);
                                                    System.Threading.Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.JOURNAL:
                                        if (folderId != null)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            int j;
                                            // Journal segments become a JournalFolder, with the
                                            // standard Journal folder as the fallback parent.
                                            folder = new Folder(folderPathStr[i], FolderClass.JournalFolder);
                                            for (j = 0; j < 3; j++)
                                            {
                                                try
                                                {
                                                    if (folderIdVariable != null)
                                                    {
                                                        folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                    }
                                                    else
                                                    {
                                                        folderId = m_services.CreateFolder(folder, StandardFolder.Journal);
                                                    }
                                                    break;
                                                }
                                                catch (Exception p_objException)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Journal::", p_objException.Message);
                                                    System.Threading.Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.E_MAIL:
                                    case FolderType.STICKYNOTE:
                                        // E_MAIL and STICKYNOTE share this case label. This inner
                                        // test splits them: mail gets a MailFolder here, and
                                        // sticky notes take the else branch with a NoteFolder.
                                        // Both fall back to MessageRoot when no parent is known.
                                        if (p_objFolder.m_FolderType != FolderType.STICKYNOTE)
                                        {
                                            if (folderId != null)
                                            {
                                                break;
                                            }                                            
                                            else
                                            {
                                                int j;
                                                for (j = 0; j < 3; j++)
                                                {
                                                    try
                                                    {
                                                        // The Folder object is rebuilt on every attempt,
                                                        // unlike the other cases, which build it once before
                                                        // their retry loop.
                                                        folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                                        if (folderIdVariable != null)
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        else
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                        break;
                                                    }
                                                    catch (Exception p_objException)
                                                    {
                                                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::STICKYNOTE::", p_objException.Message);
                                                        System.Threading.Thread.Sleep(60000);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (folderId != null)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                int j;
                                                // Sticky-note segments become a NoteFolder, placed
                                                // under the parent or under MessageRoot.
                                                folder = new Folder(folderPathStr[i], FolderClass.NoteFolder);
                                                for (j = 0; j < 3; j++)
                                                {
                                                    try
                                                    {
                                                        if (folderIdVariable != null)
                                                            folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                        else
                                                            folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                        break;
                                                    }
                                                    catch (Exception p_objException)
                                                    {
                                                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::NOTE::", p_objException.Message);
                                                        System.Threading.Thread.Sleep(60000);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.TASK:
                                        if (folderId != null)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            int j;
                                            // TasksFolder is the library's typed task folder.
                                            // Without a parent it goes under the standard Tasks
                                            // folder.
                                            folder = new TasksFolder(folderPathStr[i]);
                                            for (j = 0; j < 3; j++)
                                            {
                                                try
                                                {
                                                    if (folderIdVariable != null)
                                                    {
                                                        folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                    }
                                                    else
                                                    {
                                                        folderId = m_services.CreateFolder(folder, StandardFolder.Tasks);
                                                    }
                                                    break;
                                                }
                                                catch (Exception p_objException)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::Task::", p_objException.Message);
                                                    System.Threading.Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                    case FolderType.OTHER:
                                        if (folderId != null)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            int j;
                                            // OTHER segments at deeper levels are built here as a
                                            // NoteFolder, with MessageRoot as the fallback parent.
                                            folder = new Folder(folderPathStr[i], FolderClass.NoteFolder);
                                            for (j = 0; j < 3; j++)
                                            {
                                                try
                                                {
                                                    if (folderIdVariable != null)
                                                    {
                                                        folderId = m_services.CreateFolder(folder, folderIdVariable);
                                                    }
                                                    else
                                                    {
                                                        folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                                    }
                                                    break;
                                                }
                                                catch (Exception p_objException)
                                                {
                                                    m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::OTHER::", p_objException.Message);
                                                    System.Threading.Thread.Sleep(60000);
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // First-level fallback, reached when the segment is still
                                // unmatched after paging and the earlier creation left folderId
                                // null. folderIdVariable is still null at this level, so the
                                // creation below goes to MessageRoot.
                                if (folderId == null)
                                {                                    
                                    int j;
                                    // The folder class follows the item type. Contacts and
                                    // distribution lists both map to ContactFolder.
                                    switch (p_objFolder.m_FolderType)
                                    {
                                        case FolderType.APPOINTMENT:
                                            folder = new Folder(folderPathStr[i], FolderClass.CalendarFolder);
                                            break;
                                        case FolderType.CONTACT:
                                            folder = new Folder(folderPathStr[i], FolderClass.ContactFolder);
                                            break;
                                        case FolderType.DISTRIBUTION_LIST:
                                            folder = new Folder(folderPathStr[i], FolderClass.ContactFolder);
                                            break;
                                        case FolderType.JOURNAL:
                                            folder = new Folder(folderPathStr[i], FolderClass.JournalFolder);
                                            break;
                                        case FolderType.E_MAIL:
                                            folder = new Folder(folderPathStr[i], FolderClass.MailFolder);
                                            break;
                                        case FolderType.TASK:
                                            folder = new Folder(folderPathStr[i], FolderClass.TaskFolder);
                                            break;
                                    }
                                    // Up to three attempts. A success breaks out, and each failure
                                    // logs the message and sleeps a minute.
                                    for (j = 0; j < 3; j++)
                                    {
                                        try
                                        {
                                            if (folderIdVariable != null)
                                                folderId = m_services.CreateFolder(folder, folderIdVariable);
                                            else
                                                folderId = m_services.CreateFolder(folder, StandardFolder.MessageRoot);
                                            break;
                                        }
                                        catch (Exception p_objException)
                                        {
                                            m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::OTHER::", p_objException.Message);
                                            System.Threading.Thread.Sleep(60000);
                                        }
                                    }                                    
                                }
                            }
                            // The created id becomes the parent for the next segment. If creation
                            // failed, this is null, and the next segment is again searched deeply
                            // from the message root.
                            folderIdVariable = folderId;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure anywhere in one segment is logged with its stack trace.
                        // Processing then moves on to the next segment with folderIdVariable left
                        // as it was.
                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::", ex.Message);
                        m_objLogFile.LogError("EwsEngine", "getFolder2::ForLoop::", ex.StackTrace);
                    }
                }
                
                // folderId is cleared at the start of every segment, so a non-null value here
                // means the last segment of the path was matched or created.
                if (folderId != null)
                {
                    // i is reused as a retry counter for reloading the folder, since the segment
                    // loop has finished.
                    for (i = 0; i < 3; i++)
                    {
                        try
                        {
                            // The folder is fetched again by id. The returned object then reflects
                            // what the server holds, not the local object built for CreateFolder.
                            folder = m_services.GetFolder(folderId);
                            break;
                        }
                        catch (Exception p_objException)
                        {
                            m_objLogFile.LogError("EwsEngine", "getFolder2::GetFolder::", p_objException.Message);                            
                            m_objLogFile.LogError("EwsEngine", "getFolder2::GetFolder::", p_objException.Message);
                            System.Threading.Thread.Sleep(60000);
                        }
                    }
                    // Both engine fields receive the resolved id, so other members of EwsEngine
                    // can work against this folder after the call.
                    m_tempFolderID = folder.FolderId;
                    m_DestinationFolderID = m_tempFolderID;
                }
                else
                {
                    // An unresolved last segment is only logged. The shared folder-id fields keep
                    // whatever values they had before.
                    m_objLogFile.LogError("EwsEngine", "getFolder2", ":::::::::::::::::FolderID is NULL::::::::::::::::::::::::");
                }
            }                        
            catch (Exception ex)
            {
                // Any exception that escapes the per-segment handling ends up here and is logged
                // with its stack trace.
                m_objLogFile.LogError("EwsEngine", "getFolder2", ex.Message);
                m_objLogFile.LogError("EwsEngine", "getFolder2", ex.StackTrace);
                

                // Only this exact server-busy message text starts the delayed second try.
                if (ex.Message.Contains("The server cannot service this request right now. Try again later."))
                {
                    System.Threading.Thread.Sleep(60000);
                    try
                    {
                        // The second try runs only while the engine's m_RetryCount equals 1.
                        // Incrementing it before the call keeps this path from repeating while the
                        // counter stays above 1.
                        if (m_RetryCount == 1)
                        {
                            m_RetryCount++;                            
                            m_objLogFile.LogError("EwsEngine", "getFolder2", "=======Trying Again");
                            // getFolder is a separate member of the engine, and its return value
                            // is not used. This method still returns folder as it stands.
                            getFolder(p_objFolder);
                        }
                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
            // The caller receives the reloaded folder on success, or the last Folder object
            // assigned along the way otherwise.
            return folder;
        }
    }
}
