/*
 * Writes message items into an Exchange mailbox through an EwsEngine and reports each item's
 * outcome to subscribers as a success or failure event. ExchangeFactory.CreateInstance checks its
 * parameters and builds a writer over a temp path. Depending on the runtime type of the user info,
 * it then either provisions a directory user and mailbox or logs the writer on with supplied
 * credentials. Callers then use AddFolder, AddItem or AddFolderItems, which resolve the target
 * folder through the engine and hand each item to the engine's addItem. The item methods raise one
 * event per item, stamped with the writer's GUID, and turn caught exceptions into a logged false
 * return.
 */
using System;
using System.IO;
using Logger;
using System.Runtime.CompilerServices;
using TORTEZA.Writer;
using System.DirectoryServices;
using TORTEZA;
namespace TORTEZA.ExchangeEwsWriter
{
    using ExFolder = Independentsoft.Exchange.Folder;
    using FolderId = Independentsoft.Exchange.FolderId;
    using TORTEZA.Writer.SysWriterCommon;
    using SysMsgItems = TORTEZA.SysMessagingItems;
    using ADManager = TORTEZA.ADExchangeManager;

    /// <summary>
    /// Delegates every Exchange operation to the single EwsEngine created in its constructor; the
    /// writer adds per-item event reporting and exception logging on top.
    /// </summary>
    class ExchangeEwsWriter : Writer.IMailboxWriter.IMailboxWriter
    {
        /// <summary>
        /// Raised through the RaiseOn methods below, whose null checks make an event with no
        /// subscriber a silent no-op.
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;
        public event ExportFileNameChanged onExportFileNameChanged;

        /// <summary>
        /// Static, so every writer instance in the process logs through this one logger; entries
        /// carry the runtime type name and the method name.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        EwsEngine m_ewsEngine = null;
        string m_tempPath = null;

        /// <summary>
        /// Generated fresh per instance and copied as a string into each ItemInfo.ReaderID, so
        /// event handlers can tell which writer produced a result.
        /// </summary>
        internal Guid m_writerGUID;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal ExchangeEwsWriter(string p_tempPath)
        {
            const string MethodName = "ExchangeEwsWriter";

            m_writerGUID = Guid.NewGuid();

            m_tempPath = p_tempPath;
            // The engine receives the same temp path; all folder lookups, logons and item writes
            // go through it.
            m_ewsEngine = new EwsEngine(p_tempPath);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal ExchangeEwsWriter(string p_tempPath, bool p_IsOffice365)
        {
            const string MethodName = "ExchangeEwsWriter";

            m_writerGUID = Guid.NewGuid();

            m_tempPath = p_tempPath;
            m_ewsEngine = new EwsEngine(p_tempPath, p_IsOffice365);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal bool LogonExchangeMailbox(ExchangeUserCredentials p_ExchangeUserCredentials)
        {
            return m_ewsEngine.LogOnToExchMailBox(p_ExchangeUserCredentials);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal bool LoginO365MailBox(ExchangeUserCredentials p_ExchangeUserCredentials, bool p_ISOffice365UserImpersonation)
        {
            if(p_ISOffice365UserImpersonation)
                return m_ewsEngine.LoginO365MailBox(p_ExchangeUserCredentials);
            else
                return m_ewsEngine.LoginO365MailBox(p_ExchangeUserCredentials, p_ISOffice365UserImpersonation);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddFolderItems(SysMsgItems.Folder p_objFolder, SysMsgItems.GenericMessageItem[] p_objItems)
        {
            const string MethodName = "AddFolderItems";
            try
            {
                ExFolder destFolder = null;
                string strFolderPath = string.Empty;

                if (p_objFolder != null && p_objItems != null)
                {
                    // The retry count is a public field on the shared engine, so it is set at the
                    // start of every batch rather than once per writer.
                    m_ewsEngine.m_RetryCount = 1;
                    destFolder = m_ewsEngine.getFolder(p_objFolder);

                    if (destFolder != null)
                    {
                        foreach (SysMsgItems.GenericMessageItem objGenericMsgItem in p_objItems)
                        {
                            // A fresh ItemInfo per item keeps details that addItem fills in
                            // through ref from carrying over into the next item's event.
                            ItemInfo info = new ItemInfo();
                            info.FolderPath = destFolder.DisplayName;
                            info.ReaderID = m_writerGUID.ToString();

                            if (m_ewsEngine.addItem(destFolder.FolderId, objGenericMsgItem,ref info))
                                RaiseOnExportSuccess(info);
                            else
                                RaiseOnExportFailure(info);
                        }
                    }
                    else
                        return false;
                }
            }
            catch (Exception ee)
            {
                // Message and stack trace go into two separate log entries.
                m_objLogFile.LogError(GetType().Name, MethodName, ee.Message);
                m_objLogFile.LogError(GetType().Name, MethodName, ee.StackTrace);
                return false;
            }
            return true;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddFolderItems(SysMsgItems.Folder p_objFolder, CreateParams[] p_objParams)
        {
            const string MethodName = "AddFolderItems";
            try
            {
                ExFolder destFolder = null;
                string strFolderPath = string.Empty;

                if (p_objFolder != null && p_objParams != null)
                {
                    m_ewsEngine.m_RetryCount = 1;
                    destFolder = m_ewsEngine.getFolder(p_objFolder);

                    if (destFolder != null)
                    {
                        foreach (CreateParams p_objParam in p_objParams)
                        {
                            ItemInfo info = new ItemInfo();
                            info.FolderPath = strFolderPath;
                            info.ReaderID = m_writerGUID.ToString();

                            if (m_ewsEngine.addItem(destFolder.FolderId,
                                p_objParam.objGenericMsgItem, ref info))
                                RaiseOnExportSuccess(info);
                            else
                                RaiseOnExportFailure(info);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                m_objLogFile.LogError(GetType().Name, MethodName, ee.Message);
                m_objLogFile.LogError(GetType().Name, MethodName, ee.StackTrace);
                return false;
            }
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddItem(SysMsgItems.Folder p_objFolder, CreateParams p_objParams)
        {
            bool retFlds = false;
            const string MethodName = "AddItem_1";

            try
            {
                if (p_objFolder != null && p_objParams != null)
                {
                    ItemInfo info = new ItemInfo();
                    info.ReaderID = m_writerGUID.ToString();

                    FolderId folderID = m_ewsEngine.getFolderID(p_objFolder.m_folderPath);

                    if (m_ewsEngine.addItem(folderID, p_objParams.objGenericMsgItem,ref info))
                    {
                        retFlds = true;
                    }
                    if (retFlds)
                        RaiseOnExportSuccess(info);
                    else
                        RaiseOnExportFailure(info);
                }
            }
            catch (Exception ee)
            {
                m_objLogFile.LogError(GetType().Name, MethodName, ee.Message);
                m_objLogFile.LogError(GetType().Name, MethodName, ee.StackTrace);
                return false;
            }
            return retFlds;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Guid GetWriterID()
        {
            return m_writerGUID;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }


        /// <summary>
        /// Backing field for DiskFullContinue; because it is public it can also be set directly,
        /// bypassing the property.
        /// </summary>
        public bool m_blDiskFullContinue;

        public bool DiskFullContinue
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return m_blDiskFullContinue;
            }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                m_blDiskFullContinue = value;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddFolder(SysMsgItems.Folder p_objFolder)
        {
            return m_ewsEngine.AddFolder(p_objFolder);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Release()
        {
        }
    }

    /// <summary>
    /// Builds ExchangeEwsWriter instances; the writer class is not public, so outside code only
    /// sees it through the IMailboxWriter interface.
    /// </summary>
    public class ExchangeFactory : Writer.IMailboxWriter.IMailboxWriterFactory
    {
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;
        public event ExportFileNameChanged onExportFileNameChanged;

        EwsEngine m_ewsEngine = null;

        internal Guid m_writerGUID;

        string m_tempPath = null;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Writer.IMailboxWriter.IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam)
        {
            ExchangeEwsWriter objExchEwsWriter = null;

            try
            {
                // These throws land in the catch below, so a null parameter or an empty temp path
                // produces a logged error and a null return.
                if (p_objCreateParam == null)
                    throw new Exception("CreateMailboxWriterParams is null");

                if (string.IsNullOrEmpty(p_objCreateParam.tempPath))
                    throw new Exception("temp storage path is empty");

                objExchEwsWriter = new ExchangeEwsWriter(p_objCreateParam.tempPath);

                if (p_objCreateParam.userInfo != null)
                {
                    DirectoryEntry uEntry;

                    // Dispatches on the upper-cased full type name; for example an
                    // ExchangeUserCredentials instance gives
                    // "TORTEZA.WRITER.SYSWRITERCOMMON.EXCHANGEUSERCREDENTIALS". A subclass has a
                    // different name and matches no case.
                    switch (p_objCreateParam.userInfo.GetType().ToString().ToUpperInvariant())
                    {
                        case "TORTEZA.WRITER.SYSWRITERCOMMON.CREATEEXCHUSERANDMAILBOX":
                            m_objLogFile.LogError(GetType().Name, "CreateInstance", "Create mailbox");
                            uEntry = null;
                            CreateExchUserAndMailbox objExchMailbox = p_objCreateParam.userInfo as CreateExchUserAndMailbox;
                            if (objExchMailbox != null)
                            {
                                ADManager.ADOperations objAdOpns = new ADManager.ADOperations();
                                // AddUser hands back the created directory entry through out, and
                                // its Path becomes the AD path used for mailbox creation.
                                if (objAdOpns.AddUser(objExchMailbox, out uEntry))
                                {
                                    if (uEntry != null)
                                    {
                                        bool blnFlag = false;
                                        ADManager.CreateExchangeMailBox objExchangeMailBox = new ADManager.CreateExchangeMailBox();
                                        string ADPath = uEntry.Path;
                                        string pUserName = objExchMailbox.UserObj.SamAccountName + "@" + objExchMailbox.UserObj.domainName;
                                        // Passes admin credentials, AD path, names, mail store
                                        // path and Exchange server path; in this branch the writer
                                        // is returned without being logged on.
                                        objExchangeMailBox.CreateMailBoxForUser(objExchMailbox.UserAdmin.UserName, objExchMailbox.UserAdmin.Password, ADPath, objExchMailbox.UserObj.SamAccountName, pUserName
                                            , objExchMailbox.UserObj.pathOfMailStore, objExchMailbox.UserObj.MSExchangeServerPath,out blnFlag);
                                    }
                                }
                            }
                            break;
                        case "TORTEZA.WRITER.SYSWRITERCOMMON.EXCHANGEUSERCREDENTIALS":
                            ExchangeUserCredentials objExchUserCred = p_objCreateParam.userInfo as ExchangeUserCredentials;
                            if (objExchUserCred != null)
                            {
                                // On a failed logon the writer is dropped, so null is returned
                                // after the break; on success it returns at once.
                                if (objExchEwsWriter.LogonExchangeMailbox(objExchUserCred) == false)
                                {
                                    m_objLogFile.LogError(GetType().Name, "CreateInstance", "Logon failed");
                                    objExchEwsWriter = null;
                                }
                                else
                                {
                                    return objExchEwsWriter;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                m_objLogFile.LogError(GetType().Name, "CreateInstance", ee.Message);
                m_objLogFile.LogError(GetType().Name, "CreateInstance", ee.StackTrace);
            }
            // If an exception is thrown after the writer was constructed, for example in the
            // mailbox branch, that writer is still returned here.
            return objExchEwsWriter;
        }
    }
}
