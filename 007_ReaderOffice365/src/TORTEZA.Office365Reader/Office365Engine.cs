using System;
using Microsoft.Exchange.WebServices.Data;
using Logger;

namespace TORTEZA.Office365Reader
{
    /// <summary>
    /// Signs in to Office 365 over EWS: a user into the own mailbox, or an administrator with the
    /// Application Impersonation right into another user's mailbox.
    /// </summary>
    public class Office365Engine
    {
        #region Types
        /// <summary>Exchange versions the reader tries in turn.</summary>
        public enum ExchangeServerVersion
        {
            EXCHANGE2007SP1,
            EXCHANGE2010,
            EXCHANGE2010SP1,
            Exchange2010_SP2,
            Exchange2013
        }

        /// <summary>The user name or password was refused.</summary>
        public delegate void InvalidCredentials(string userId);
        /// <summary>The mailbox does not exist or may not be opened.</summary>
        public delegate void UserNotFound(string userId);
        #endregion

        #region Members
        private const string m_ClassName = "Office365Engine";
        /// <summary>The mailbox user of the last failed sign-in; null after a successful one.</summary>
        public string m_failedUsername;
        public event InvalidCredentials InvalidCredentialsEvent;
        public event UserNotFound UserNotFoundEvent;
        #endregion

        #region Authenticate
        /// <summary>
        /// Signs in with the administrator's (or the user's own) credentials and, with impersonation, opens the mailbox user's mailbox.
        /// </summary>
        /// <param name="p_strMailboxUser">The mailbox to open.</param>
        /// <param name="p_strAdminUser">The account that signs in.</param>
        /// <param name="p_strAdminPassword">Its password.</param>
        /// <param name="p_objVersion">Exchange version to ask for.</param>
        /// <param name="p_bImpersonation">true to open the mailbox user's mailbox through impersonation.</param>
        /// <returns>The service bound to the mailbox, or null when the sign-in failed.</returns>
        public ExchangeService Authenticate(string p_strMailboxUser, string p_strAdminUser, string p_strAdminPassword, ExchangeServerVersion p_objVersion, bool p_bImpersonation)
        {
            ExchangeService l_objService = null;
            try
            {
                // Reset first, so a successful sign-in always leaves it null.
                m_failedUsername = null;
                l_objService = new ExchangeService(GetExchangeVersion(p_objVersion));
                // Skips the Active Directory lookup, so autodiscover goes over DNS and HTTP only.
                l_objService.EnableScpLookup = false;
                l_objService.Credentials = new WebCredentials(p_strAdminUser, p_strAdminPassword);
                // The endpoint is found from the signing-in account's address, not the mailbox
                // user's.
                l_objService.AutodiscoverUrl(p_strAdminUser, RedirectionUrlValidationCallback);
                if (p_bImpersonation)
                {
                    l_objService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, p_strMailboxUser);
                    // This call forces a round trip, so a missing mailbox or impersonation right
                    // fails here inside the try. Without impersonation, only autodiscover is
                    // checked.
                    Folder.Bind(l_objService, WellKnownFolderName.MsgFolderRoot);
                }
                return l_objService;
            }
            catch (AutodiscoverLocalException ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->Authenticate() :: " + p_strAdminUser, ex);
                m_failedUsername = p_strMailboxUser;
                if (InvalidCredentialsEvent != null)
                    InvalidCredentialsEvent(p_strAdminUser);
            }
            catch (ServiceRemoteException ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->Authenticate() :: " + p_strMailboxUser, ex);
                m_failedUsername = p_strMailboxUser;
                // Only this exact message text raises UserNotFoundEvent. Every other remote error
                // is only logged.
                if (ex.Message.Contains("The SMTP address has no mailbox associated with it.") && UserNotFoundEvent != null)
                    UserNotFoundEvent(p_strMailboxUser);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->Authenticate() :: " + p_strMailboxUser, ex);
                m_failedUsername = p_strMailboxUser;
            }
            return null;
        }

        /// <summary>
        /// The EWS version for the reader's version name.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(ExchangeServerVersion p_objVersion)
        {
            switch (p_objVersion)
            {
                case ExchangeServerVersion.EXCHANGE2007SP1:
                    return ExchangeVersion.Exchange2007_SP1;
                case ExchangeServerVersion.EXCHANGE2010:
                    return ExchangeVersion.Exchange2010;
                case ExchangeServerVersion.EXCHANGE2010SP1:
                    return ExchangeVersion.Exchange2010_SP1;
                case ExchangeServerVersion.Exchange2010_SP2:
                    return ExchangeVersion.Exchange2010_SP2;
                // Exchange2013 and any unlisted value both map here.
                default:
                    return ExchangeVersion.Exchange2013;
            }
        }

        /// <summary>
        /// Accepts an autodiscover redirection only to an https address.
        /// </summary>
        private static bool RedirectionUrlValidationCallback(string p_strRedirectionUrl)
        {
            // A redirect to plain http is refused, so credentials are sent only over https.
            return new Uri(p_strRedirectionUrl).Scheme == Uri.UriSchemeHttps;
        }
        #endregion
    }
}
