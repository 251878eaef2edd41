namespace Office365Backup.Presenter
{
    #region NameSpaces

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using Office365Backup.Common;
    using Office365Backup.Model;
    using SysWriterCommon = TORTEZA.Writer.SysWriterCommon;

    #endregion

    /// <summary>
    /// The writing side of O365Manager: per mailbox an item queue, a writer (PST, EML or Office 365) and the
    /// thread that writes the queue out (DeQueItems).
    /// </summary>
    internal partial class O365Manager
    {
        #region Variables
        /// <summary>
        /// The thread of DeQueItems of the current mailbox.
        /// </summary>
        private Thread m_WriterThread = null;

        /// <summary>
        /// Set when bgWorkerWriter_DoWork has made the mailbox's queue and writer.
        /// </summary>
        private AutoResetEvent m_ObjWriterReady = new AutoResetEvent(false);
        #endregion

        #region Writer Calling Methods
        /// <summary>
        /// Prepares the writing of one mailbox (backup: a mailbox the reader found; restore: a target mailbox and
        /// its PST): the previous mailbox's writer is finished, the mailbox's queue is made and becomes the current
        /// one, a writing manager with the chosen output gets its writer, and the writer thread starts.
        /// </summary>
        /// <param name="sender">The background worker.</param>
        /// <param name="e">Argument and result: BGParams (IsSucess tells whether the writer was created).</param>
        private void bgWorkerWriter_DoWork(object sender, DoWorkEventArgs e)
        {
            BGParams l_objParams = (BGParams)e.Argument;
            try
            {
                WaitForWriterThread();
                lock (m_LockObj)
                {
                    m_StrMailboxID = l_objParams.UserID;
                    if (!m_HTQuiueItems.ContainsKey(m_StrMailboxID))
                        m_HTQuiueItems.Add(m_StrMailboxID, new Queue());
                }
                m_IsMailboxComplete = false;

                O365WritingManager l_objWriteManager = new O365WritingManager();
                l_objWriteManager.m_BackupOptionEnum = m_ObjBackParam.BackupOption;
                l_objWriteManager.m_SelectedNamingIndex = m_ObjBackParam.selectedIndex;
                l_objWriteManager.m_IsFolderHierarchy = OperationParam.IsFolderHierarchy;
                l_objWriteManager.m_MailboxName = l_objWriteManager.m_MaiboxID = l_objParams.UserID;
                if (m_WriteManager != null)
                    l_objWriteManager.m_FailureList = m_WriteManager.m_FailureList;
                l_objWriteManager.eveOnSucess += new O365WritingManager.OnSucessSave(m_WriteManager_eveOnSucess);
                l_objWriteManager.eveFileNameChanged += new O365WritingManager.FileNameChanged(m_WriteManager_eveFileNameChanged);

                l_objParams.IsSucess = l_objWriteManager.m_BackupOptionEnum == OperationParam.WriterType.EML
                    || l_objWriteManager.CreateWriter(GetWriterParams(l_objWriteManager, l_objParams.UserID));
                m_WriteManager = l_objWriteManager;
                // ScanPST runs on the reading manager and checks the demo limits against these counters
                m_ReadManager.m_WriteManager = l_objWriteManager;
                // a mailbox without a writer has nothing more to read
                m_ReadManager.m_IsFoldersCompleted = !l_objParams.IsSucess;
                if (l_objParams.IsSucess)
                    StartWriterThread();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerWriter_DoWork", ex);
            }
            finally
            {
                e.Result = l_objParams;
                m_ObjWriterReady.Set();
            }
        }

        /// <summary>
        /// The creation parameters of a mailbox's writer. PST: one file per mailbox under the destination, created
        /// new, split at the size limit of the installed Outlook (GB). Office 365: the target mailbox, signed in as
        /// the user, or as the administrator impersonating it.
        /// </summary>
        /// <param name="p_objWriteManager">The mailbox's writing manager.</param>
        /// <param name="p_strMailboxID">The mailbox (its SMTP address).</param>
        /// <returns>CreateWriterParams or CreateMailboxWriterParams.</returns>
        private object GetWriterParams(O365WritingManager p_objWriteManager, string p_strMailboxID)
        {
            if (m_ObjBackParam.BackupOption == OperationParam.WriterType.PST)
            {
                SysWriterCommon.CreateWriterParams l_objPstParams = new SysWriterCommon.CreateWriterParams();
                l_objPstParams.p_strPath = Path.Combine(m_ObjBackParam.destinationPath, p_strMailboxID + ".pst");
                l_objPstParams.objMode = SysWriterCommon.Mode.CREATE;
                l_objPstParams.SizeLimit = p_objWriteManager.GetMaxPstSize();
                return l_objPstParams;
            }

            SysWriterCommon.ExchangeUserCredentials l_objUser = new SysWriterCommon.ExchangeUserCredentials();
            l_objUser.UserAdmin = new SysWriterCommon.Credentials(MessageClass.AppImpersonation && m_ObjBackParam.adminID != null
                ? m_ObjBackParam.adminID : m_ObjBackParam.userID, m_ObjBackParam.password);
            l_objUser.SamAccountName = p_strMailboxID;
            l_objUser.ExchangeVersion = SysWriterCommon.ExchangeVersion.Exchange_Server_2013;

            SysWriterCommon.CreateMailboxWriterParams l_objMailboxParams = new SysWriterCommon.CreateMailboxWriterParams();
            l_objMailboxParams.tempPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TORTEZATemp");
            l_objMailboxParams.ISOffice365UserImpersonation = MessageClass.AppImpersonation;
            l_objMailboxParams.userInfo = l_objUser;
            return l_objMailboxParams;
        }

        /// <summary>
        /// Ends the current mailbox's writing: marks the mailbox as read, waits until its writer thread has
        /// written the queue out, and releases the writer.
        /// </summary>
        private void WaitForWriterThread()
        {
            m_IsMailboxComplete = true;
            if (m_WriterThread != null)
                m_WriterThread.Join();
            if (m_WriteManager != null)
                m_WriteManager.ReleaseWriter();
        }

        /// <summary>
        /// Waits while the current mailbox's writer thread still has items queued (the writer stays for a
        /// resumed reading of the mailbox).
        /// </summary>
        private void WaitForWriterQueue()
        {
            Queue l_objQueue = GetQue();
            while (l_objQueue != null && l_objQueue.Count > 0 && m_WriterThread != null && m_WriterThread.IsAlive
                && !MessageClass.IsPause && !MessageClass.IsStop)
            {
                Thread.Sleep(200);
            }
        }
        #endregion
    }
}
