// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): the service binding, credentials, autodiscover and
// impersonation, working on the ExchangeOnline server folder (stubs/ExchangeOnline).
using System;
using System.IO;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>Versions of Exchange a service binding asks for.</summary>
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013
    }

    /// <summary>Kinds of id that name an impersonated user.</summary>
    public enum ConnectingIdType
    {
        SmtpAddress
    }

    /// <summary>Validates an autodiscover redirection.</summary>
    public delegate bool AutodiscoverRedirectionUrlValidationCallback(string redirectionUrl);

    /// <summary>Credentials of a service binding.</summary>
    public abstract class ExchangeCredentials
    {
    }

    /// <summary>User name and password.</summary>
    public class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(string p_strUsername, string p_strPassword)
        {
            Username = p_strUsername;
            Password = p_strPassword;
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
    }

    /// <summary>The user whose mailbox the caller opens with the Application Impersonation right.</summary>
    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType p_IdType, string p_strId)
        {
            IdType = p_IdType;
            Id = p_strId;
        }

        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
    }

    /// <summary>A binding to the Exchange server: the server folder of ExchangeOnline.</summary>
    public class ExchangeService
    {
        #region Members
        private const string m_strEwsUrl = "https://outlook.office365.com/EWS/Exchange.asmx";
        #endregion

        #region Construction and settings
        public ExchangeService(ExchangeVersion p_RequestedServerVersion)
        {
            RequestedServerVersion = p_RequestedServerVersion;
            Timeout = 100000;
        }

        public ExchangeVersion RequestedServerVersion { get; private set; }
        public bool TraceEnabled { get; set; }
        public bool EnableScpLookup { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public Uri Url { get; set; }
        public int Timeout { get; set; }
        public bool KeepAlive { get; set; }
        /// <summary>When set, requests open this user's mailbox instead of the caller's.</summary>
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        #endregion

        #region Autodiscover
        /// <summary>
        /// Finds the EWS end point of the address: checks the credentials against the server's accounts and sets <see cref="Url"/>.
        /// Throws <see cref="AutodiscoverLocalException"/> when the server cannot be found or the credentials do not match.
        /// </summary>
        public void AutodiscoverUrl(string p_strEmailAddress, AutodiscoverRedirectionUrlValidationCallback p_RedirectionUrlValidationCallback)
        {
            ExchangeServer l_Server = new ExchangeServer();
            WebCredentials l_Credentials = Credentials as WebCredentials;
            if (!Directory.Exists(l_Server.Root))
                throw new AutodiscoverLocalException("The Autodiscover service couldn't be located.");
            if (l_Credentials == null || !l_Server.CheckPassword(l_Credentials.Username, l_Credentials.Password) || !l_Server.HasMailbox(p_strEmailAddress))
                throw new AutodiscoverLocalException("The Autodiscover service returned an error: (401) Unauthorized.");
            Url = new Uri(m_strEwsUrl);
        }
        #endregion

        #region Requests
        /// <summary>
        /// Runs one request on the server as the signed-in caller: the root of the caller's (or the impersonated user's) mailbox.
        /// Refusals become <see cref="ServiceRemoteException"/>, an unreachable server folder <see cref="ServiceRequestException"/>.
        /// </summary>
        internal T Request<T>(Func<ExchangeServer, T> p_Request)
        {
            ExchangeServer l_Server = new ExchangeServer();
            try
            {
                if (!Directory.Exists(l_Server.Root))
                    throw new DirectoryNotFoundException(l_Server.Root);
                WebCredentials l_Credentials = Credentials as WebCredentials;
                if (l_Credentials == null || !l_Server.CheckPassword(l_Credentials.Username, l_Credentials.Password))
                    throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
                return p_Request(l_Server);
            }
            catch (ServerException ex)
            {
                throw new ServiceRemoteException(ex.Message);
            }
            catch (IOException ex)
            {
                throw new ServiceRequestException("The request failed. Unable to connect to the remote server", ex);
            }
        }

        /// <summary>The address of the mailbox requests open; refuses an impersonation the caller has no right to.</summary>
        internal string MailboxOf(ExchangeServer p_Server)
        {
            string l_strCaller = ((WebCredentials)Credentials).Username;
            if (ImpersonatedUserId == null || string.Equals(ImpersonatedUserId.Id, l_strCaller, StringComparison.OrdinalIgnoreCase))
                return l_strCaller;
            if (!p_Server.HasImpersonation(l_strCaller))
                throw new ServerException(ExchangeServer.NoMailboxMessage);
            return ImpersonatedUserId.Id;
        }
        #endregion
    }
}
