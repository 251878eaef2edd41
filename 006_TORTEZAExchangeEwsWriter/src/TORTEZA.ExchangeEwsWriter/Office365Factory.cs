/*
 * Builds an EWS mailbox writer for a temp storage path and, depending on the runtime type of the
 * supplied user info, either provisions an AD user and Exchange mailbox or logs the writer on to
 * an Office 365 mailbox. CreateInstance is the single entry point: it validates the parameters,
 * constructs the writer, then branches on the user-info type name. Every failure is logged through
 * the shared static logger and reported to the caller as a null writer, never as an exception.
 */
#region NameSpaces

using System;
using System.DirectoryServices;
using System.Diagnostics;
using TORTEZA.Writer.IMailboxWriter;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using TORTEZA.Writer;

#endregion // end of name space section

namespace TORTEZA.ExchangeEwsWriter
{
    public class Office365Factory : IMailboxWriterFactory
    {
        /// <summary>
        /// Shared by all factory instances; it is created once in the static constructor, so it is
        /// ready before any CreateInstance call.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        EwsEngine m_ewsEngine;

        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;
        public event ExportFileNameChanged onExportFileNameChanged;

        internal Guid m_writerGUID;
        string m_tempPath;

        static Office365Factory()
        {
            m_objLogFile = new ExceptionLogger("");
        }

        public Office365Factory()
        {
            m_ewsEngine = null;
            m_tempPath = null;
        }

        /// <summary>
        /// Returns a connected or provisioned writer, or null when validation, provisioning or
        /// logon fails.
        /// </summary>
        public override IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam)
        {
            ExchangeEwsWriter ret = null;

            try
            {
                // These throws are caught by the handler below, so a null parameter or empty temp
                // path ends in a logged null result.
                if (p_objCreateParam == null)
                    throw new Exception("CreateMailboxWriterParams is null");

                if (string.IsNullOrEmpty(p_objCreateParam.tempPath))
                    throw new Exception("temp storage path is empty");
                
                ret = new ExchangeEwsWriter(p_objCreateParam.tempPath, true);

                if (p_objCreateParam.userInfo != null)
                {
                    // The match is on the exact full type name, upper-cased, so a subclass of
                    // either user-info type matches no case, and the writer is returned without
                    // provisioning or logon.
                    switch (p_objCreateParam.userInfo.GetType().ToString().ToUpperInvariant())
                    {
                        case "TORTEZA.WRITER.SYSWRITERCOMMON.CREATEEXCHUSERANDMAILBOX":

                            m_objLogFile.LogError("ExchangeFactory", "CreateInstance", "Create mailbox");

                            DirectoryEntry objMailUserEntry = null;

                            TORTEZA.Writer.SysWriterCommon.CreateExchUserAndMailbox objCreateExchUserAndMailbox = p_objCreateParam.userInfo as TORTEZA.Writer.SysWriterCommon.CreateExchUserAndMailbox;
                            if (objCreateExchUserAndMailbox != null)
                            {
                                //Add user operation
                                TORTEZA.ADExchangeManager.ADOperations objADOperations = new TORTEZA.ADExchangeManager.ADOperations();
                                if (objADOperations.AddUser(objCreateExchUserAndMailbox, out objMailUserEntry) == true)
                                {
                                    if (objMailUserEntry != null)
                                    {
                                        //Mailbox creation operation
                                        bool createMailboxStatus = false;
                                        TORTEZA.ADExchangeManager.CreateExchangeMailBox objCreateExchangeMailBox = new TORTEZA.ADExchangeManager.CreateExchangeMailBox();

                                        string MailboxUserADPathName = objMailUserEntry.Path;
                                        string mbEMailAddress = objCreateExchUserAndMailbox.UserObj.SamAccountName + "@" + objCreateExchUserAndMailbox.UserObj.domainName;

                                        objCreateExchangeMailBox.CreateMailBoxForUser(objCreateExchUserAndMailbox.UserAdmin.UserName, objCreateExchUserAndMailbox.UserAdmin.Password,
                                                                                        MailboxUserADPathName, objCreateExchUserAndMailbox.UserObj.SamAccountName, mbEMailAddress, objCreateExchUserAndMailbox.UserObj.pathOfMailStore,
                                                                                            objCreateExchUserAndMailbox.UserObj.MSExchangeServerPath, out createMailboxStatus);
                                        // Only a reported mailbox failure discards the writer; the
                                        // AD entry created by AddUser is left in place.
                                        if (!createMailboxStatus)
                                        {
                                            ret = null;

                                            m_objLogFile.LogError("ExchangeFactory", "CreateInstance", "Mailbox creation failed");
                                        }
                                    }
                                }
                            }

                            break;

                        case "TORTEZA.WRITER.SYSWRITERCOMMON.EXCHANGEUSERCREDENTIALS":

                            TORTEZA.Writer.SysWriterCommon.ExchangeUserCredentials objUserCreds = p_objCreateParam.userInfo as TORTEZA.Writer.SysWriterCommon.ExchangeUserCredentials;
                            if (objUserCreds != null)
                            {
                                // A successful logon returns at once; a failed one nulls the
                                // writer, so the caller receives null.
                                if (ret.LoginO365MailBox(objUserCreds, p_objCreateParam.ISOffice365UserImpersonation))
                                {
                                    return ret;
                                }
                                else
                                {
                                    ret = null;

                                    m_objLogFile.LogError("ExchangeFactory", "CreateInstance", "Logon failed");
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExchangeFactory", "CreateInstance", ex.Message);
                m_objLogFile.LogError("ExchangeFactory", "CreateInstance", ex.StackTrace);
                ret = null;
            }

            return ret;
        }
    }
}
