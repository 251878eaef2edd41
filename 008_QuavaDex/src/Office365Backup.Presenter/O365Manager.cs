/*
 * Coordinates mailbox backup and restore by sitting between a reading manager and a writing
 * manager. The reader raises events for mailboxes, folders and items. Item events pass through
 * EnqueItems into a per-mailbox Queue held in m_HTQuiueItems under m_StrMailboxID, and a writer
 * thread running DeQueItems drains that queue into m_WriteManager.AddItem. Flow is steered by
 * static flags on MessageClass (IsPause, IsStop, DemoVersion, AppImpersonation, IsBackupMailBox)
 * that the wait loops poll, and by m_IsMailboxComplete and m_IsdemoCompleted, which the reading
 * and writing sides share. Restores run each user's PST through a BackgroundWorker; with
 * impersonation, users are taken one at a time, gated by m_ObjResetEvent and the static m_Counter,
 * and the worker's completion handler performs the PST scan. Outcomes reach listeners through the
 * events declared at the top: per-item counts, per-mailbox completion, lost network, a
 * failure-report path and overall completion.
 */
namespace Office365Backup.Presenter
{
    #region NameSpaces

    using System;
    using System.Threading;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Windows.Forms;
    using Office365Backup.Model;
    using Office365Backup.Common;

    using TORTEZA.Reader;
    using TORTEZA.Reader.Reader2;
    using TORTEZA.Reader.Reader2.ICloudReader;
    using TORTEZA.MailExaminerCommon;

    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer;
    using System.IO;

    #endregion

    internal partial class O365Manager
    {
        /// <summary>
        /// Raised from m_WriteManager_eveOnSucess to pass the writer's per-user count and grid
        /// column index on to listeners; the item details are not forwarded.
        /// </summary>
        internal delegate void Updatecount(string p_MailboxID, int p_Count, int p_ColumnIndex);
        internal event Updatecount eveUpdateCount;

        /// <summary>
        /// Every raise in this class passes true. It fires after a backup or restore finishes
        /// without pause or stop, and also after a single-user restore worker reports failure.
        /// </summary>
        internal delegate void BackupCompleted(bool p_Status);
        internal event BackupCompleted eveOperationComplete;

        /// <summary>
        /// Carries either the reader's own completion object or one built here with ErrorCode 3
        /// when a restore is stopped or its worker reports failure.
        /// </summary>
        internal delegate void MailboxComplete(ClsMailboxCompletion Mailbox);
        internal event MailboxComplete eveMailboxComplete;

        /// <summary>
        /// Raised for each mailbox the reader reports, after the mailbox has been registered or, in
        /// IsBackupMailBox mode, after its writer worker has signalled ready.
        /// </summary>
        internal delegate void MailboxFound(string userID);
        internal event MailboxFound eveMailboxFound;

        /// <summary>
        /// Raised with false when the reader's last error mentions lost network, after IsPause has
        /// been forced on and the reader's state serialized.
        /// </summary>
        internal delegate void NoInternetConnection(bool p_Status);
        internal event NoInternetConnection eveNoInternet;

        /// <summary>
        /// Receives the CSV path built by CreateFailureReport; it can be null if the report failed
        /// before the path was set.
        /// </summary>
        internal delegate void ShowFailureReport(string Path);
        internal event ShowFailureReport eveShowFailureReport;

        #region Variables
        /// <summary>
        /// Serialises access to the mailbox queues, because System.Collections.Queue is not
        /// thread-safe and items are added from reader events while the writer thread removes them.
        /// EnqueItems and DeQueItems take this lock to add or remove items, and GetQue takes it to
        /// look up a queue.
        /// </summary>
        internal object m_LockObj = new object();
        internal O365WritingManager m_WriteManager = null;
        internal O365ReadingManager m_ReadManager = null;
        /// <summary>
        /// Maps a mailbox ID to its item Queue. The code here only looks queues up in it, always
        /// under the key m_StrMailboxID, so a queue must be stored under the current ID before
        /// items can flow.
        /// </summary>
        private Hashtable m_HTQuiueItems = null;
        /// <summary>
        /// Key of the active mailbox's queue in m_HTQuiueItems, and the user name reported when a
        /// restore is stopped; a null value makes the Hashtable lookups throw
        /// ArgumentNullException.
        /// </summary>
        private string m_StrMailboxID = null;
        /// <summary>
        /// Path of the last failure report. CreateFailureReport clears it first and then sets it,
        /// and eveShowFailureReport is handed whatever it holds.
        /// </summary>
        private string f_FailReportPath = null;
        /// <summary>
        /// Parameters of the current run, stored at the start of InitializeBackup or
        /// InitializeRestore. DeQueItems reads the destination path and writer type from it, and
        /// CreateFailureReport reads the admin or user ID, so it must be set before the writer
        /// thread starts.
        /// </summary>
        OperationParam m_ObjBackParam = null; 
        /// <summary>
        /// Marks that the reader has finished the current mailbox. DeQueItems exits once this is
        /// set, its queue is empty and no pause is active, and its finally block clears the flag
        /// again.
        /// </summary>
        private bool m_IsMailboxComplete = false;
        /// <summary>
        /// Set by DeQueItems when the demo limits are reached or the reader's folders are done.
        /// EnqueItems then discards new items, and the restore paths clear it before each user in
        /// demo mode.
        /// </summary>
        private bool m_IsdemoCompleted = false;
        /// <summary>
        /// Gate between consecutive restore workers. The completion handler sets it, waits 500 ms
        /// and resets it, while InitializeRestore waits on it before starting the next user and
        /// also uses it for its 3-second polling sleeps.
        /// </summary>
        ManualResetEvent m_ObjResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Number of restore workers started but not yet through their completion handler. It is
        /// static, so every instance of this class shares one count, and it is changed with
        /// Interlocked.
        /// </summary>
        private static int m_Counter= 0;
        private List<string> m_DownloadedID = new List<string>();
        /// <summary>
        /// Mailbox ID to MailBoxEntry, created on the first mailbox found outside IsBackupMailBox
        /// mode; each entry's FolderList is filled by the folder-entry handler.
        /// </summary>
        public Dictionary<string, MailBoxEntry> m_UserMailboxDictonary = null;
        public Dictionary<string, List<string>> m_ItemIdList_To_Resume = null;
        /// <summary>
        /// Handed to the reading manager as its PST folder dictionary just before each PST scan in
        /// the restore completion handler.
        /// </summary>
        internal Dictionary<string, string> m_PstFolderDict=null;
        #endregion

        #region Constructor
        /// <summary>
        /// Only creates the empty table. No queue exists in it yet, so GetQue returns null until
        /// one is stored under the current mailbox ID.
        /// </summary>
        internal O365Manager()
        {
            if (m_HTQuiueItems == null)
                m_HTQuiueItems = new Hashtable();
        }
        #endregion

        /// <summary>
        /// for Office365 Backup
        /// </summary>
        internal void InitializeBackup(OperationParam p_ObjParam, List<string> p_UserList)
        {
            // Runs a whole cloud backup on the calling thread. The scan blocks while reader events
            // fill the queue; afterwards the method decides from the reader's last error text
            // whether the mailbox is finished, waits for the writer and reports completion.
            // Separate inner try blocks keep a failing scan from skipping the writer wait and the
            // completion event.
            try
            {
                // Kept for DeQueItems and CreateFailureReport, which read it later, DeQueItems
                // from the writer thread.
                m_ObjBackParam = p_ObjParam;

                // One reading manager is reused across calls, so fields such as m_IcoludReader and
                // m_StrLastErrorCode carry over from the previous run until overwritten.
                if (m_ReadManager == null)
                    m_ReadManager = new O365ReadingManager();

                // Must run before the scan, because items reach the queue only through the
                // handlers it attaches.
                Registerevents();
                // With impersonation the reader is given the list of users to process; otherwise
                // its list is left as it was.
                if (MessageClass.AppImpersonation)
                    m_ReadManager.m_O365UserList = p_UserList;

                try
                {
                    ICloudReader f_reader = null;
                    OperationParam f_ObjParam = p_ObjParam;
                    string f_AdminID = f_ObjParam.adminID;
                    string f_UserID = f_ObjParam.userID;
                    string f_Password = f_ObjParam.password;
                    // Impersonation logs in with the admin ID when one is supplied. Otherwise,
                    // including impersonation without an admin ID, the user ID is used, and the
                    // same password goes with either.
                    if (MessageClass.AppImpersonation && f_AdminID != null)
                        f_reader = m_ReadManager.InitializeReader(f_AdminID, f_Password);
                    else
                        f_reader = m_ReadManager.InitializeReader(f_UserID, f_Password);
                    if (f_reader != null)
                    {
                        // Blocks until the reader stops. During this call the reader events run
                        // EnqueItems, which can hold the reader up while the queue is full.
                        m_ReadManager.scan(f_reader, f_ObjParam);
                        // After a pause nothing is marked complete here; PauseBackup repeats these
                        // checks when the scan is resumed.
                        if (!MessageClass.IsPause)
                        {
                            // The error codes are compared as exact strings, including the leading
                            // space. A finished download without Stop, or an unknown error after
                            // Stop, both count as done: DeQueItems can then leave once its queue
                            // drains, and the reader reference is dropped.
                            if (m_ReadManager.m_StrLastErrorCode == " Download completed successfully." && !MessageClass.IsStop)
                            {
                                m_IsMailboxComplete = true;
                                m_ReadManager.m_IcoludReader = null;
                            }

                            if (m_ReadManager.m_StrLastErrorCode == " Unknown error." && MessageClass.IsStop)
                            {
                                 m_IsMailboxComplete = true;
                                 m_ReadManager.m_IcoludReader = null;
                            }
                        }

                        // Lost network is treated as a pause. IsPause is forced on so the writer
                        // wait and completion event below are skipped, and the reader state is
                        // written to m_StrSerializePath before listeners hear false.
                        if (m_ReadManager.m_StrLastErrorCode.Contains("Network not available."))
                        {
                            MessageClass.IsPause = true;
                            m_ReadManager.m_IcoludReader.Serialize(m_ReadManager.m_StrSerializePath);
                            if (eveNoInternet != null)
                                eveNoInternet(false);
                        }
                    }
                    else
                    {
                        // No scan happens in this case, yet the code below still waits for the
                        // writer and raises completion if the run is neither paused nor stopped.
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup()", "==========READER OBJECT IS NULL=========");
                    }
                }
                catch (Exception ex)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup", ex);
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup::StackTrace", ex.StackTrace);
                }
                try
                {
                    // A paused run leaves the writer thread and its queue in place. Completion is
                    // reported only when the run was neither paused nor stopped.
                    if (!MessageClass.IsPause)
                        WaitForWriterThread();
                    if (!MessageClass.IsPause && !MessageClass.IsStop)
                    {
                        if (eveOperationComplete != null)
                            eveOperationComplete(true);
                    }
                }
                catch (Exception ex)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup", ex);
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup::StackTrace", ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "InitializeBackup::StackTrace", ex.StackTrace);
            }
        }


        private void m_WriteManager_eveMailboxComplete(string P_userID)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Stop Restore
        /// </summary>
        internal void StopRestore()
        {
            // Besides stopping the reader, reports the current mailbox as finished with ErrorCode
            // 3, the same code used for stopped or failed users in InitializeRestore and the
            // completion handler.
            try
            {
                m_ReadManager.StopRestore();
                
                if (eveMailboxComplete != null)
                {
                    ClsMailboxCompletion f_Mailbox = new ClsMailboxCompletion();
                    f_Mailbox.UserName = m_StrMailboxID;
                    f_Mailbox.ErrorCode = 3;

                    eveMailboxComplete(f_Mailbox);
                }

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopRestore", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopRestore::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Stop Back up
        /// </summary>
        internal void StopBackup()
        {
            try
            {
                // Only forwards to the reader; the loops in this class end through
                // MessageClass.IsStop rather than through this call.
                m_ReadManager.StopBackup();            
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup::StackTrace", ex.StackTrace);
            }
        }

        internal bool PauseBackup()
        {
            // Returns true only when a resumed scan finished the mailbox and completion was
            // reported. A pause, or a resume that ends paused again, returns false.
            bool f_flag = false;
            try
            {
                // The direction is taken from MessageClass.IsPause, which must already hold the
                // requested state: true pauses the reader and false resumes it.
                if (MessageClass.IsPause)
                {
                    m_ReadManager.Pauseprocess(true);
                }
                else
                {
                    // After resuming, the same m_StrLastErrorCode checks as in InitializeBackup
                    // run. Example: last error " Download completed successfully." with no stop
                    // sets m_IsMailboxComplete, so the writer is awaited, completion is raised and
                    // true is returned.
                    m_ReadManager.Pauseprocess(false);
                    if (!MessageClass.IsPause)
                    {
                        if (m_ReadManager.m_StrLastErrorCode == " Download completed successfully." && !MessageClass.IsStop)
                        {
                            m_IsMailboxComplete = true;
                            m_ReadManager.m_IcoludReader = null;
                        }

                        if (m_ReadManager.m_StrLastErrorCode == " Unknown error." && MessageClass.IsStop)
                        {
                            m_IsMailboxComplete = true;
                            m_ReadManager.m_IcoludReader = null;
                        }
                    }

                    // Network loss during the resumed scan pauses again and serializes the reader
                    // exactly as in InitializeBackup; the method then returns false unless the
                    // mailbox was already marked complete.
                    if (m_ReadManager.m_StrLastErrorCode.Contains("Network not available."))
                    {
                        MessageClass.IsPause = true;
                        m_ReadManager.m_IcoludReader.Serialize(m_ReadManager.m_StrSerializePath);
                        if (eveNoInternet != null)
                            eveNoInternet(false);
                    }

                    if (m_IsMailboxComplete)
                    {
                        WaitForWriterThread();
                        if (eveOperationComplete != null)
                            eveOperationComplete(true);
                        f_flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "PauseBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "PauseBackup::StackTrace", ex.StackTrace);
            }
            return f_flag;
        }
        /// <summary>
        /// Forwards the writer's per-item success count to eveUpdateCount; the ItemInfo argument is
        /// not passed on.
        /// </summary>
        private void m_WriteManager_eveOnSucess(string p_UserID, int p_Count, int CoulmnInx, ItemInfo p_ItemInfo)
        {
            if (eveUpdateCount != null)
                eveUpdateCount(p_UserID, p_Count, CoulmnInx);         
        }

        private void f_Iwriter_OnExportDriveFull()
        {
        }

        private void f_Iwriter_OnExportFailure(ItemInfo p_objItemInfo)
        {
        }

        private void f_Iwriter_onExportFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }

        private void f_Iwriter_OnExportSuccess(ItemInfo p_objItemInfo)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "f_Iwriter_OnExportSuccess", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "f_Iwriter_OnExportSuccess::StackTrace", ex.StackTrace);
            }
        }

        private void m_WriteManager_eveFileNameChanged(ExportFileInfo p_FileInfo)
        {

        }

        private void m_WriteManager_eveItemfound(object obj)
        {
        }

        /// <summary>
        /// Same reader login and scan as the first part of InitializeBackup, but with the
        /// OperationParam taken from the worker argument. It performs none of the completion,
        /// network or writer-wait handling.
        /// </summary>
        private void bgWorkerReader_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ICloudReader f_reader = null;
                OperationParam f_ObjParam = (OperationParam)e.Argument;
                string f_AdminID = f_ObjParam.adminID;
                string f_UserID = f_ObjParam.userID;
                string f_Password = f_ObjParam.password;
                if (MessageClass.AppImpersonation && f_AdminID != null)
                    f_reader = m_ReadManager.InitializeReader(f_AdminID, f_Password);
                else
                    f_reader = m_ReadManager.InitializeReader(f_UserID, f_Password);
                if (f_reader != null)
                {
                    m_ReadManager.scan(f_reader, f_ObjParam);
                }
                else
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork()", "==========READER OBJECT IS NULL=========");
                }

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Each of the twelve handlers is first removed and then added, so repeated calls leave
        /// each handler attached once; removing a delegate that is not attached does nothing.
        /// </summary>
        private void Registerevents()
        {
            try
            {
                m_ReadManager.eve_ReaderMailFound -= new O365ReadingManager.ReaderMailFound(m_ReadManager_eve_ReaderMailFound);
                m_ReadManager.eve_ReaderCalendarFound -= new O365ReadingManager.ReaderCalendarFound(m_ReadManager_eve_ReaderCalendarFound);
                m_ReadManager.eve_ReaderContactFound -= new O365ReadingManager.ReaderContactFound(m_ReadManager_eve_ReaderContactFound);
                m_ReadManager.eve_ReaderMailBoxFound -= new O365ReadingManager.ReaderMailBoxFound(m_ReadManager_eve_ReaderMailBoxFound);
                m_ReadManager.eve_Folderfound -= new O365ReadingManager.Folderfound(m_ReadManager_eve_Folderfound);
                m_ReadManager.eveMailBoxCompelte -= new O365ReadingManager.ReaderMailboxComplete(m_ReadManager_eveMailBoxCompelte);
                m_ReadManager.eve_ReaderTaskFound -= new O365ReadingManager.ReaderTaskFound(m_ReadManager_eve_ReaderTaskFound);
                m_ReadManager.eve_ReaderJournalFound -= new O365ReadingManager.ReaderJournalFound(m_ReadManager_eve_ReaderJournalFound);
                m_ReadManager.eve_ReaderDistListFound -= new O365ReadingManager.ReaderDistListFound(m_ReadManager_eve_ReaderDistListFound);
                m_ReadManager.eve_ReaderNoteFound -= new O365ReadingManager.ReaderNoteFound(m_ReadManager_eve_ReaderNoteFound);
                m_ReadManager.eveFolderCompleted -= new O365ReadingManager.FolderCompleted(m_ReadManager_eveFolderCompleted);
                m_ReadManager.eFolderEntry -= new O365ReadingManager.AddFolderEntry(m_ReadManager_eFolderEntry);

                m_ReadManager.eFolderEntry += new O365ReadingManager.AddFolderEntry(m_ReadManager_eFolderEntry);
                m_ReadManager.eveFolderCompleted += new O365ReadingManager.FolderCompleted(m_ReadManager_eveFolderCompleted);
                m_ReadManager.eve_ReaderNoteFound += new O365ReadingManager.ReaderNoteFound(m_ReadManager_eve_ReaderNoteFound);
                m_ReadManager.eve_ReaderTaskFound += new O365ReadingManager.ReaderTaskFound(m_ReadManager_eve_ReaderTaskFound);
                m_ReadManager.eve_ReaderJournalFound += new O365ReadingManager.ReaderJournalFound(m_ReadManager_eve_ReaderJournalFound);
                m_ReadManager.eve_ReaderDistListFound += new O365ReadingManager.ReaderDistListFound(m_ReadManager_eve_ReaderDistListFound);
                m_ReadManager.eveMailBoxCompelte += new O365ReadingManager.ReaderMailboxComplete(m_ReadManager_eveMailBoxCompelte);
                m_ReadManager.eve_Folderfound += new O365ReadingManager.Folderfound(m_ReadManager_eve_Folderfound);
                m_ReadManager.eve_ReaderMailBoxFound += new O365ReadingManager.ReaderMailBoxFound(m_ReadManager_eve_ReaderMailBoxFound);
                m_ReadManager.eve_ReaderMailFound += new O365ReadingManager.ReaderMailFound(m_ReadManager_eve_ReaderMailFound);
                m_ReadManager.eve_ReaderCalendarFound += new O365ReadingManager.ReaderCalendarFound(m_ReadManager_eve_ReaderCalendarFound);
                m_ReadManager.eve_ReaderContactFound += new O365ReadingManager.ReaderContactFound(m_ReadManager_eve_ReaderContactFound);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Records each folder path once in a mailbox entry's FolderList. Completion notifications
        /// are ignored, and any exception, such as a missing dictionary or entry, is swallowed
        /// without logging.
        /// </summary>
        private void m_ReadManager_eFolderEntry(FolderEntry p_FolderEntry, bool IsCompleted)
        {
            try
            {
                if (!IsCompleted)
                {
                    if (!m_UserMailboxDictonary[""].FolderList.Keys.Contains(p_FolderEntry.FolderPath))
                        m_UserMailboxDictonary[""].FolderList.Add(p_FolderEntry.FolderPath, p_FolderEntry);
                }
                else
                { 
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Holds the reader at the end of a folder until the writer has emptied the current mailbox
        /// queue, then sets p_IsProcess through the ref parameter. Pause, stop or the demo limits
        /// end the wait early, and p_IsProcess is set true in every case that does not throw.
        /// </summary>
        private void m_ReadManager_eveFolderCompleted(ref bool p_IsProcess)
        {
            try
            {

                // Nothing sets this event, so WaitOne(3000) is simply a 3-second sleep between
                // checks.
                ManualResetEvent f_Eve = new ManualResetEvent(false);
                Queue f_pwQueue = null;

                // With no queue under the current mailbox ID the loop is skipped and the flag is
                // set at once.
                if (m_HTQuiueItems.ContainsKey(m_StrMailboxID))
                {
                    f_pwQueue = (Queue)m_HTQuiueItems[m_StrMailboxID];

                }
                while (f_pwQueue != null && f_pwQueue.Count > 0)
                {
                    if (MessageClass.IsPause || MessageClass.IsStop)
                    {
                        break;
                    }
                    if(MessageClass.DemoVersion)
                    {
                        // In demo mode the wait ends once the reader reports all folders done, or
                        // once all five counters reach their caps: 25 calendar, 100 mail, 25
                        // contact, 25 journal and 25 task items. Example: 100 mail, 25 calendar,
                        // 25 contacts and 25 journal entries but 24 tasks keeps waiting.
                        if (m_ReadManager.m_IsFoldersCompleted || ((m_WriteManager.m_CalCount >= 25) && (m_WriteManager.m_MailCnt >= 100) && (m_WriteManager.m_ContCount >= 25) && (m_WriteManager.m_JournalCnt >= 25) && (m_WriteManager.m_TaskCnt >= 25)))
                                break;
                        if (m_IsdemoCompleted)
                            break;

                    }
                    f_Eve.WaitOne(3000);
                }

                p_IsProcess = true;

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveFolderCompleted", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveFolderCompleted::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Notes take the same path as the task, journal, distribution-list, contact, calendar and
        /// mail handlers: straight to EnqueItems, which can block the reader while the queue is
        /// full.
        /// </summary>
        private void m_ReadManager_eve_ReaderNoteFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderNoteFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderNoteFound::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Tasks are queued for the writer thread the same way as notes.
        /// </summary>
        private void m_ReadManager_eve_ReaderTaskFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderTaskFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderTaskFound::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Journal items are queued the same way; errors are logged and the reader continues.
        /// </summary>
        private void m_ReadManager_eve_ReaderJournalFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderJournalFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderJournalFound::StackTrace", ex.StackTrace);
            }

        }

        /// <summary>
        /// Distribution lists are queued the same way as the other item kinds.
        /// </summary>
        private void m_ReadManager_eve_ReaderDistListFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderDistListFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderDistListFound::StackTrace", ex.StackTrace);
            }

        }

        /// <summary>
        /// Runs when the reader finishes a mailbox. Outside IsBackupMailBox mode it polls every 2
        /// seconds until the queue is empty or the mailbox is marked complete, then waits for the
        /// writer thread; in IsBackupMailBox mode it waits on the writer queue instead. The
        /// completion is then forwarded, and for a plain single-user run that was not paused or
        /// stopped, the failure report and overall completion follow.
        /// </summary>
        private void m_ReadManager_eveMailBoxCompelte(ClsMailboxCompletion p_Mailbox)
        {
            try
            {
                if (!MessageClass.IsBackupMailBox)
                {
                    // Never set, so WaitOne(2000) acts as a 2-second sleep.
                    ManualResetEvent f_Eve = new ManualResetEvent(false);

                    // A paused or stopped run skips the queue wait but still waits for the writer
                    // thread below.
                    if (!MessageClass.IsStop && !MessageClass.IsPause)
                    {
                        while (((Queue)m_HTQuiueItems[m_StrMailboxID]).Count > 0 && !m_IsMailboxComplete)
                        {
                            try
                            {
                                if (MessageClass.DemoVersion)
                                {
                                    if (m_ReadManager.m_IsFoldersCompleted ||((m_WriteManager.m_CalCount >= 25) && (m_WriteManager.m_MailCnt >= 100) && (m_WriteManager.m_ContCount >= 25) && (m_WriteManager.m_JournalCnt >= 25) && (m_WriteManager.m_TaskCnt >= 25)))
                                        break;
                                    if (m_IsdemoCompleted)
                                        break;

                                }
                                if (MessageClass.IsStop || MessageClass.IsPause)
                                {
                                    break;
                                }
                                f_Eve.WaitOne(2000);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    WaitForWriterThread();
                }
                else
                    WaitForWriterQueue();

                if (eveMailboxComplete != null)
                    eveMailboxComplete(p_Mailbox);

                // Only single-user runs outside IsBackupMailBox mode build the report and raise
                // overall completion here; impersonation restores do so at the end of
                // InitializeRestore.
                if (!MessageClass.IsBackupMailBox && !MessageClass.AppImpersonation)
                {
                    if (!MessageClass.IsPause && !MessageClass.IsStop)
                    {
                        // A report is written only when the failure list has more than one entry,
                        // and the appended total counts every entry except the first. Example: 4
                        // entries add "Total Failure Count  =  3" as a fifth line.
                        if (m_WriteManager.m_FailureList.Count > 1)
                        {
                            m_WriteManager.m_FailureList.Add("Total Failure Count  =  " + (m_WriteManager.m_FailureList.Count - 1).ToString());
                            CreateFailureReport();
                            if (eveShowFailureReport != null)
                                eveShowFailureReport(f_FailReportPath);
                        }
                        if (eveOperationComplete != null)
                            eveOperationComplete(true);
                    }
                }


            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveMailBoxCompelte", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveMailBoxCompelte::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// In this file this is the only place that creates the writing manager, on the first
        /// folder found. Each folder is added once, by the list's Contains equality, and only if
        /// the list already exists; a non-Folder argument throws an InvalidCastException that is
        /// logged.
        /// </summary>
        private void m_ReadManager_eve_Folderfound(object p_Obj)
        {
            try
            {
                TORTEZA.SysMessagingItems.Folder folder = null;
                folder = (TORTEZA.SysMessagingItems.Folder)p_Obj;
                if (m_WriteManager == null)
                    m_WriteManager = new O365WritingManager();
                if (m_WriteManager.m_LstFolders != null && !m_WriteManager.m_LstFolders.Contains(folder))
                {
                    m_WriteManager.m_LstFolders.Add(folder);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_Folderfound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_Folderfound::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up a writer's factory class and DLL name in the encrypted XML\Writer.xml beside
        /// the executing assembly. The file is decrypted with FileProtection and parsed, and the
        /// first writer element whose Name attribute matches p_WriterName case-insensitively
        /// supplies both outputs. A missing file, an empty decryption result, no match or any error
        /// leaves both outputs as empty strings.
        /// </summary>
        private void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;

            #region /*** GET PARENT NAME AND DLL NAME FROM XML ***/

            string XMLFilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\XML\\Writer.xml";
            FileProtection XmlDecrypt = null;
            System.Xml.XmlDocument XMLDocument = null;
            System.Xml.XmlNodeList XmlNodeList = null;
            try
            {
                if (System.IO.File.Exists(XMLFilePath))
                {
                    XmlDecrypt = new FileProtection();
                    var XmlContent = XmlDecrypt.DecryptXMLFile(XMLFilePath);
                    if (!string.IsNullOrEmpty(XmlContent))
                    {
                        XMLDocument = new System.Xml.XmlDocument();
                        XMLDocument.LoadXml(XmlContent);
                        XmlNodeList = XMLDocument.GetElementsByTagName(MessageConst.WriterXMLTagName);
                        foreach (System.Xml.XmlNode XMLNode in XmlNodeList)
                        {
                            // A node is considered only when its tag matches and it carries Name,
                            // Dll and ClassName attributes; a node with the right name but a
                            // missing attribute is skipped silently.
                            if (XMLNode != null && XMLNode.Name.ToLower() == MessageConst.WriterXMLTagName.ToLower() &&
                                XMLNode.Attributes[RdrWriXMlAttributes.Name] != null && XMLNode.Attributes[RdrWriXMlAttributes.Dll] != null && null != XMLNode.Attributes[RdrWriXMlAttributes.ClassName])
                            {
                                if (XMLNode.Attributes[RdrWriXMlAttributes.Name].Value.ToLower() == p_WriterName.ToLower())
                                {
                                    p_FactoryClassName = XMLNode.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                    p_DllName = XMLNode.Attributes[RdrWriXMlAttributes.Dll].Value;
                                    break; //Found required information
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetClassNameFromWriterXMLFile", ex);
            }
            finally
            {
                XmlDecrypt = null;
                XMLDocument = null;
                XmlNodeList = null;
            }

            #endregion /*** GET PARENT NAME AND DLL NAME FROM XML ***/
        }

        /// <summary>
        /// In IsBackupMailBox mode each mailbox gets its own BackgroundWorker running
        /// bgWorkerWriter_DoWork, and this handler, and with it the reader, blocks until
        /// m_ObjWriterReady is signalled. Otherwise the mailbox is registered once in
        /// m_UserMailboxDictonary. Either way eveMailboxFound follows, and errors are logged under
        /// the Registerevents name.
        /// </summary>
        private void m_ReadManager_eve_ReaderMailBoxFound(Mailbox p_Mailbox, string p_mailboxID)
        {
            try
            {
                if (MessageClass.IsBackupMailBox)
                {
                    BGParams Params = new BGParams();
                    Params.UserID = p_mailboxID;

                    BackgroundWorker bgWorkerReader = new BackgroundWorker();
                    bgWorkerReader.DoWork -= new DoWorkEventHandler(bgWorkerWriter_DoWork);
                    bgWorkerReader.DoWork += new DoWorkEventHandler(bgWorkerWriter_DoWork);
                    bgWorkerReader.WorkerSupportsCancellation = true;
                    bgWorkerReader.RunWorkerAsync(Params);
                    m_ObjWriterReady.WaitOne();
                }


                else
                {
                    // While paused, mailboxes are not registered; a duplicate ID keeps its first
                    // entry and mailbox object.
                    if (!MessageClass.IsPause)
                    {
                        if (m_UserMailboxDictonary == null)
                            m_UserMailboxDictonary = new Dictionary<string, MailBoxEntry>();
                        if (!m_UserMailboxDictonary.Keys.Contains(p_mailboxID))
                        {
                            MailBoxEntry objMB = new MailBoxEntry();
                            objMB.mailbox = p_Mailbox;
                            objMB.FolderList = new Dictionary<string, FolderEntry>();
                            m_UserMailboxDictonary.Add(p_mailboxID, objMB);
                        }
                    }
                    else
                    {
                    }
                }

                if (eveMailboxFound != null)
                    eveMailboxFound(p_mailboxID);


                }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents::StackTrace", ex.StackTrace);
            }
        }

        private void m_ReadManager_eve_ReaderContactFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderContactFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderContactFound::StackTrace", ex.StackTrace);
            }
        }

        private void m_ReadManager_eve_ReaderCalendarFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderCalendarFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderCalendarFound :: StackTrace::", ex);
            }
        }

        /// <summary>
        /// Mail items are queued like the others; nulling p_Obj in finally changes only this
        /// method's copy of the reference, not the caller's.
        /// </summary>
        private void m_ReadManager_eve_ReaderMailFound(object p_Obj)
        {
            try
            {

                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderMailFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderMailFound :: StackTrace::", ex);
            }
            finally
            {
                p_Obj = null;
            }
        }

        /// <summary>
        /// Applies back-pressure between reader and writer. Outside IsBackupMailBox mode, once the
        /// current queue holds 20 items the caller sleeps in 2-second steps until the queue drops
        /// below 20; the item is then added under m_LockObj. Example: at 20 items the reader waits,
        /// the writer dequeues one, 19 remain, the loop ends and the new item makes it 20 again.
        /// </summary>
        private void EnqueItems(object p_Obj)
        {
            String f_StrMailID = String.Empty;
            Queue f_pwQueue = null;
            // Never set; WaitOne(2000) only paces the polling.
            ManualResetEvent f_Eve = new ManualResetEvent(false);

            try
            {
                f_pwQueue = GetQue();

                // IsBackupMailBox mode has no bound, so there the queue grows as fast as the
                // reader delivers.
                if ( !MessageClass.IsBackupMailBox&& f_pwQueue != null && f_pwQueue.Count >= 20)
                {
                    while (f_pwQueue.Count >= 20)
                    {
                        try
                        {
                            // A finished demo leaves the wait at once. Pause or stop leave it too,
                            // but in that case the item is still enqueued below.
                            if (!MessageClass.IsBackupMailBox && MessageClass.DemoVersion && m_IsdemoCompleted)
                            {
                                break;
                            }
                            f_Eve.WaitOne(2000);
                            if (MessageClass.IsStop || MessageClass.IsPause)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }

                // Once the demo is finished, items are dropped rather than queued, so the writer
                // receives nothing further.
                if (!MessageClass.IsBackupMailBox && MessageClass.DemoVersion && m_IsdemoCompleted)
                {
                    return;
                }

                lock (m_LockObj)
                {
                    // A null queue means no queue exists under the current mailbox ID; the item is
                    // lost and only the log records it.
                    if (f_pwQueue != null)
                        f_pwQueue.Enqueue(p_Obj);
                    else
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "EnqueItems", "======QUEUE IS NULL=====");
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "EnqueItems", ex);
            }
            finally
            {
                p_Obj = null;
            }
        }

        /// <summary>
        /// Returns the queue stored under m_StrMailboxID, or null when there is none; a null ID
        /// makes ContainsKey throw, which is logged and also yields null.
        /// </summary>
        private Queue GetQue()
        {
            Queue f_Que = null;
            try
            {
                lock (m_LockObj)
                {
                    if (m_HTQuiueItems.ContainsKey(m_StrMailboxID))
                    {
                        f_Que = (Queue)m_HTQuiueItems[m_StrMailboxID];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetQue", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetQue", ex.StackTrace);
            }

            return f_Que;
        }

        /// <summary>
        /// To read the Information from the pst
        /// </summary>
        internal void readPSTFolders(string p_PSTpath)
        {
            // Creates the reading manager if needed and opens the PST through it; the reader
            // object returned is not kept.
            try
            {
                if (m_ReadManager == null)
                    m_ReadManager = new O365ReadingManager();
                m_ReadManager.intializeReader(p_PSTpath);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readPSTFolders", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readPSTFolders:: StackTrace", ex.StackTrace);
            }
        }

        private void StartWriterThread()
        {
            try
            {
                // A Thread created this way is a foreground thread, so the process stays alive
                // until DeQueItems returns; the thread is kept in m_WriterThread.
                Thread t = new Thread(DeQueItems);
                m_WriterThread = t;
                t.Start();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StartWriterThread", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StartWriterThread:: StackTrace", ex.StackTrace);
            }
        } 

        /// <summary>
        /// Writer-thread loop. It takes the current mailbox queue once at the start, then
        /// repeatedly checks the demo limits, sleeps in 500 ms steps while the queue is empty,
        /// dequeues one item under the lock and passes it with the destination path to
        /// m_WriteManager.AddItem. It ends on the demo limits, on Stop outside IsBackupMailBox
        /// mode, or once the mailbox is complete, the queue is empty and no pause is active;
        /// exceptions inside one pass are logged and the loop continues.
        /// </summary>
        internal void DeQueItems()
        {
            string f_exportPath = string.Empty; 
            string f_mbxId = string.Empty; 
            Queue f_pwQueue = null;

            Object obj = null;
            ManualResetEvent f_eve = new ManualResetEvent(false);

            try
            {
                f_eve = new ManualResetEvent(false);
                f_exportPath = m_ObjBackParam.destinationPath;
                f_mbxId = f_exportPath; 
                // The queue reference is fixed here; a queue stored under a different ID later is
                // not seen by this run.
                if (m_HTQuiueItems.ContainsKey(m_StrMailboxID))
                    f_pwQueue = (Queue)m_HTQuiueItems[m_StrMailboxID];

                while (true)
                {
                    try
                    {

                        // Demo caps depend on the writer type. PST and O365 writers in
                        // IsBackupMailBox mode stop at 25 calendar, 100 mail and 25 contact items;
                        // outside that mode journal and task counts must also reach 25, and
                        // m_IsdemoCompleted is set so EnqueItems stops accepting items. Any other
                        // writer type stops at 100 mail items.
                        if (MessageClass.DemoVersion)
                        {
                            if (m_ObjBackParam.BackupOption == OperationParam.WriterType.PST || m_ObjBackParam.BackupOption == OperationParam.WriterType.O365)
                            {
                                if (MessageClass.IsBackupMailBox)
                                {
                                    if (m_WriteManager.m_CalCount >= 25 && m_WriteManager.m_MailCnt >= 100 && m_WriteManager.m_ContCount >= 25)
                                    {
                                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=========  DEMO COMPLETED =========");
                                        break;
                                    }
                                }
                                else
                                {
                                    if (m_WriteManager.m_CalCount >= 25 && m_WriteManager.m_MailCnt >= 100 && m_WriteManager.m_ContCount >= 25 && m_WriteManager.m_JournalCnt >= 25 && m_WriteManager.m_TaskCnt >= 25)
                                    {
                                        m_IsdemoCompleted = true;
                                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=========  DEMO COMPLETED =========");
                                        break;
                                    }
                                }

                            }
                            else if (m_WriteManager.m_MailCnt >= 100)
                            {
                                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=========  DEMO COMPLETED =========");
                                break;
                            }
                        }

                        // Idle wait while the queue is empty. Outside IsBackupMailBox mode, a
                        // reader that reports all folders done (without impersonation) marks both
                        // demo and mailbox complete, and Stop ends the wait; in any mode a
                        // completed mailbox ends it unless paused.
                        while (f_pwQueue != null && f_pwQueue.Count == 0)
                        {
                            if (!MessageClass.IsBackupMailBox)
                            {
                                if (m_ReadManager.m_IsFoldersCompleted && !MessageClass.AppImpersonation)
                                {
                                    m_IsdemoCompleted = true;
                                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=======BREAK LOOP 1 =========");
                                    m_IsMailboxComplete = true;
                                    break;
                                }

                                if (MessageClass.IsStop)
                                {
                                    break;
                                }
                            }
                            if (m_IsMailboxComplete && !MessageClass.IsPause)
                                break;
                            f_eve.WaitOne(500);
                        }

                        lock (m_LockObj)
                        {
                            // The count is checked again under the lock because the wait above can
                            // end with the queue still empty.
                            if (f_pwQueue.Count > 0)
                                obj = f_pwQueue.Dequeue();
                        }

                        if (obj != null)
                            m_WriteManager.AddItem(obj, f_exportPath);

                        // Outside IsBackupMailBox mode Stop ends the loop at once, leaving queued
                        // items unwritten.
                        if (MessageClass.IsStop && !MessageClass.IsBackupMailBox)
                        {
                            break;
                        }


                        // Normal exit: the mailbox is complete, nothing is left to write and the
                        // run is not paused; while paused the loop keeps polling even after
                        // completion.
                        if (m_IsMailboxComplete && f_pwQueue.Count == 0 && !MessageClass.IsPause)
                        {
                            MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=======BREAK LOOP 2 =========");
                            break;
                        }

                        #region dispose for messaging item..
                        // Only Mail items are disposed. For other item types the cast throws and
                        // the empty catch absorbs it, as it also does when obj is null.
                        try
                        {
                            (((Mail)obj) as GenericMessageItem).Dispose();
                        }
                        catch (Exception)
                        { }
                        #endregion
                        if (obj != null)
                            obj = null; 
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", ex.StackTrace);
            }
            finally
            {
                if (obj != null)
                    obj = null;
               MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=========OUT DEQUE=========");
                // Clears the completion flag so it cannot end the next writer run immediately.
                m_IsMailboxComplete = false;
            }
        }

        /// <summary>
        /// Runs a restore from PST files. With impersonation, each user in p_UserList, a map from
        /// user ID to PST path, is handled in turn: wait for the previous worker, wait for the
        /// reader's folders and the queue, wait for the writer thread, then start a
        /// BackgroundWorker. After the last user the method waits once more and raises the report
        /// and completion itself. Without impersonation a single worker is started for the source
        /// path and the method returns at once.
        /// </summary>
        internal void InitializeRestore( Dictionary<string, string> p_UserList, OperationParam p_ObjParam)
        {
            string ClassName = "InitializeRestore";
            try
            {
                m_ObjBackParam = p_ObjParam;

                if (m_ReadManager == null)
                    m_ReadManager = new O365ReadingManager();

                Registerevents();
                // A fresh run starts the reader with an empty folder list; a resumed run keeps the
                // folders it already has.
                if (!MessageClass.Resume)
                    m_ReadManager.m_LstFolders = new List<TORTEZA.SysMessagingItems.Folder>();
                BGParams Params = null;

                if (MessageClass.AppImpersonation)
                {
                    try
                    {
                        // Counts users already started; the first user skips the drain wait
                        // because there is no previous mailbox yet.
                        int i = 0;
                        foreach (string userId in p_UserList.Keys)
                        {
                            try
                            {
                                // Example: the first user finds m_Counter at 0, starts at once and
                                // raises it to 1. The second user then blocks here until the first
                                // worker's completion handler sets the event, and resets it
                                // straight away so the next wait blocks again. Because m_Counter
                                // is static, workers from another instance also cause a wait.
                                if (m_Counter > 0)
                                {
                                    m_ObjResetEvent.WaitOne();
                                    m_ObjResetEvent.Reset();
                                }

                                if (MessageClass.DemoVersion)
                                {
                                    m_IsdemoCompleted = false;
                                }

                                if (i!= 0)
                                   if (m_HTQuiueItems != null && !string.IsNullOrEmpty(m_StrMailboxID))
                                   {
                                       // Waits for the previous mailbox until the reader reports
                                       // its folders done and the queue is empty, checking every 3
                                       // seconds or sooner when the event is set. In demo mode,
                                       // folders done is enough, and Stop always ends the wait.
                                       while (!m_ReadManager.m_IsFoldersCompleted || (m_HTQuiueItems != null && ((Queue)m_HTQuiueItems[m_StrMailboxID]).Count > 0))
                                       {
                                           if (MessageClass.DemoVersion ? m_ReadManager.m_IsFoldersCompleted : false) { break; }
                                           if (MessageClass.IsStop) { break; }
                                           MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, "====Wait for Completion====" + m_StrMailboxID);
                                           m_ObjResetEvent.WaitOne(3000);
                                       }

                                       WaitForWriterThread();
                                   }

                                // Each user gets its own worker, carrying the user ID and that
                                // user's PST path from p_UserList.
                                if (!MessageClass.IsStop)
                                {
                                    Params = new BGParams();
                                    Params.PstPath = p_UserList[userId];
                                    Params.UserID = userId;

                                    BackgroundWorker bgWorkerReader = new BackgroundWorker();

                                    bgWorkerReader.DoWork -= new DoWorkEventHandler(bgWorkerWriter_DoWork);
                                    bgWorkerReader.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgWorkerWriter_RunWorkerCompleted);
                                    bgWorkerReader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerWriter_RunWorkerCompleted);
                                    bgWorkerReader.DoWork += new DoWorkEventHandler(bgWorkerWriter_DoWork);
                                    bgWorkerReader.WorkerSupportsCancellation = true;
                                    bgWorkerReader.RunWorkerAsync(Params);
                                 }
                                else
                                {
                                    // On Stop the current user is reported with ErrorCode 3 and no
                                    // further users are started.
                                    ClsMailboxCompletion f_Mailbox = new ClsMailboxCompletion();
                                    f_Mailbox.ErrorCode = 3;
                                    f_Mailbox.UserName = userId;

                                    if (eveMailboxComplete != null)
                                        eveMailboxComplete(f_Mailbox);
                                    break;
                                }
                                i++;
                                // Raised after the worker is started; the completion handler
                                // lowers it again.
                                Interlocked.Increment(ref m_Counter);

                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        if (m_Counter > 0 && !MessageClass.IsStop) // after a Stop the last user's completion has already been signalled
                        {
                            m_ObjResetEvent.WaitOne();
                            m_ObjResetEvent.Reset();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        // Only a run that was neither stopped nor paused produces the failure
                        // report and overall completion.
                        if (!MessageClass.IsStop && !MessageClass.IsPause)
                        {

                            if (m_StrMailboxID != null)
                            {
                                if (m_HTQuiueItems != null && null != (Queue)m_HTQuiueItems[m_StrMailboxID])
                                    while ( 0 < ((Queue)m_HTQuiueItems[m_StrMailboxID]).Count)
                                    {
                                        // This loop spins without sleeping until the queue is
                                        // empty; in demo mode, folders done or the demo limits end
                                        // it early.
                                        if (MessageClass.DemoVersion ? m_ReadManager.m_IsFoldersCompleted || ((m_WriteManager.m_CalCount >= 25) && (m_WriteManager.m_MailCnt >= 100) && (m_WriteManager.m_ContCount >= 25) && (m_WriteManager.m_JournalCnt >= 25) && (m_WriteManager.m_TaskCnt >= 25)) : false) { break; }
                                    }


                            }
                            if (m_WriteManager.m_FailureList.Count > 1)
                            {
                                m_WriteManager.m_FailureList.Add("Total Failure Count  =  " + (m_WriteManager.m_FailureList.Count - 1).ToString());
                                CreateFailureReport();
                                if (eveShowFailureReport != null)
                                    eveShowFailureReport(f_FailReportPath);
                            }
                           
                            if (eveOperationComplete != null)
                                eveOperationComplete(true);
                        }
                    }
                }
                else
                {
                    // Single-user restore: the demo flag is cleared and one worker is started with
                    // the source PST path. The method does not wait, so all later reporting comes
                    // from the handlers.
                    if (MessageClass.DemoVersion)
                    {
                        m_IsdemoCompleted = false;
                    }
                    Params = new BGParams();
                    Params.PstPath = p_ObjParam.sourcePath;
                    Params.UserID = p_ObjParam.userID;

                    BackgroundWorker bgWorkerReader = new BackgroundWorker();
                    bgWorkerReader.DoWork -= new DoWorkEventHandler(bgWorkerWriter_DoWork);
                    bgWorkerReader.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgWorkerWriter_RunWorkerCompleted);
                    bgWorkerReader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerWriter_RunWorkerCompleted);
                    bgWorkerReader.DoWork += new DoWorkEventHandler(bgWorkerWriter_DoWork);
                    bgWorkerReader.WorkerSupportsCancellation = true;
                    bgWorkerReader.RunWorkerAsync(Params);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, ex.StackTrace);
            }

        }

        /// <summary>
        /// Carries the user ID and PST path to the restore worker and comes back as its result.
        /// IsSucess decides in the completion handler whether the PST is scanned or the user is
        /// reported as failed.
        /// </summary>
        internal class BGParams
        {
            internal string PstPath;

            internal string UserID;

            internal bool IsSucess;
        }
        /// <summary>
        /// Function to create Failure Report
        /// </summary>
        private void CreateFailureReport()
        {
            // Writes the failure list as a CSV under a Failure Report folder beside the
            // executable. The file is named after the admin ID with impersonation, or the user ID
            // otherwise, plus the current local time with '/', ':' and '-' replaced by '_'. The
            // time text follows the current culture and keeps any spaces. Callers invoke it only
            // when the list has at least two entries, and Aggregate without a seed needs a
            // non-empty list.
            try
            {
                string f_UserMailboxID = "";
                string f_FailTime = "";

                    // Cleared first so a failure before the new path is set leaves null rather
                    // than the previous report's path.
                    f_FailReportPath = null;
                    f_FailTime = DateTime.Now.ToString();
                    f_FailTime = f_FailTime.Replace('/', '_');
                    f_FailTime = f_FailTime.Replace(':', '_');
                    f_FailTime = f_FailTime.Replace('-', '_');

                    if (!System.IO.Directory.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Failure Report")))
                    {
                        System.IO.Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Failure Report"));
                    }
                    if (MessageClass.AppImpersonation)
                        f_FailReportPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Failure Report", m_ObjBackParam.adminID + "_" + f_FailTime + ".csv");
                    else
                        f_FailReportPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Failure Report", m_ObjBackParam.userID + "_" + f_FailTime + ".csv");
                    // StreamWriter creates or overwrites the file, so two reports for the same ID
                    // within the same second share a name and the later one replaces the earlier.
                    using (var f_SW = new StreamWriter(f_FailReportPath))
                    {
                        string delimiter = Environment.NewLine;
                        // Entries are joined with Environment.NewLine, giving one entry per line.
                        f_SW.WriteLine(m_WriteManager.m_FailureList.Aggregate((a, b) => a + delimiter + b));
                    }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "CreateFailureReport", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "CreateFailureReport", ex.StackTrace);
            }
        }

        //***************************************Writer Calling Methods**************************************
        private void bgWorkerWriter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when a restore worker ends. A successful worker outside IsBackupMailBox mode
            // leads to opening the user's PST and scanning it here, which blocks until the scan
            // returns. A failed worker reports the user with ErrorCode 3 and, outside
            // impersonation, the failure report and completion. The finally block always releases
            // the next user in InitializeRestore.
            string ClassName = "bgWorkerWriter_RunWorkerCompleted";
            try
            {
                #region /*** Write Data to PST ***/

                #region Variable declaration
                BGParams Params = new BGParams();
                // If the worker threw, reading e.Result throws a TargetInvocationException, which
                // lands in the catch below; the finally block still signals.
                Params = (BGParams)e.Result;

                IReader2 f_reader = null;
                string f_MailboxID = Params.UserID;
                string f_PSTPath = Params.PstPath;
                bool f_IsCompleted = Params.IsSucess;
                #endregion Variable declaration

                if (!MessageClass.IsBackupMailBox && f_IsCompleted)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, f_MailboxID + "=====WRITER CREATED======");
                    // The folder dictionary is attached before the reader is created, so the scan
                    // uses the current mapping.
                    m_ReadManager.m_PstFolderDictionary = m_PstFolderDict;
                    f_reader = m_ReadManager.intializeReader(f_PSTPath);
                    if (f_reader != null)
                    {
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, f_MailboxID + "=====Reader CREATED======" + f_PSTPath);
                        // Date bounds are only logged here; ScanPST receives them through
                        // m_ObjBackParam.
                        if (OperationParam.IsDateFilter)
                        {
                            MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, f_MailboxID + "========FromDate: " + m_ObjBackParam.fromDate.ToString());
                            MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, f_MailboxID + "========ToDate: " + m_ObjBackParam.todate.ToString());
                        }
                     
                            // The scan runs inside the completion handler, so the next user's wait
                            // in InitializeRestore lasts until the scan returns.
                            m_ReadManager.ScanPST(ref f_reader, f_MailboxID, m_ObjBackParam);
                    }
                }
                else
                {
                    // With IsBackupMailBox set and a successful worker, nothing is done here
                    // beyond the finally block.
                    if (!f_IsCompleted)
                    {
                        ClsMailboxCompletion f_Mailbox = new ClsMailboxCompletion();
                        f_Mailbox.UserName = f_MailboxID;
                        f_Mailbox.ErrorCode = 3;
                        
                        if (eveMailboxComplete != null)
                            eveMailboxComplete(f_Mailbox);

                        if (!MessageClass.AppImpersonation)
                        {
                            if (m_WriteManager.m_FailureList.Count > 1)
                            {
                                m_WriteManager.m_FailureList.Add("Total Failure Count  =  " + (m_WriteManager.m_FailureList.Count - 1).ToString());
                                CreateFailureReport();
                                if (eveShowFailureReport != null)
                                    eveShowFailureReport(f_FailReportPath);
                            }

                            if (eveOperationComplete != null)
                                eveOperationComplete(true);
                        }
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, f_MailboxID + "=====WRITER IS NULL======");
                    }
                }
                #endregion  //*** END Write Data to PST ***/

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager",ClassName , ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", ClassName, ex.StackTrace);
            }
            finally
            {
                // Set releases a thread waiting in InitializeRestore. The 500 ms pause gives that
                // thread time to pass WaitOne before Reset closes the gate again, and only then is
                // the counter lowered. Example: with two workers outstanding, the count drops from
                // 2 to 1 after one handler finishes.
                m_ObjResetEvent.Set();
                System.Threading.Thread.Sleep(500);
                m_ObjResetEvent.Reset();
                System.Threading.Interlocked.Decrement(ref m_Counter);
            }
        }
        //****************************************End Writer Calling Methods********************************* 

    }
}
