/*
 * Part of the EWS engine that logs on to a mailbox through the Independentsoft Exchange library
 * and keeps the connection state for the engine. The constructors build a regular expression that
 * matches characters not allowed in paths. LogOnToExchMailBox builds the endpoint from the server
 * address and impersonates the user's SMTP address, taken from the credentials or looked up in
 * Active Directory by getUserSMTPAddress. It proves the logon with a shallow Inbox search. The two
 * LoginO365MailBox overloads first query Office 365 autodiscover with the admin account and, when
 * a setting comes back, connect to the Office 365 endpoint and test it the same way. Each logon
 * leaves the service in m_services and the result in m_bExchLogon.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Diagnostics;
using TORTEZA.Writer.SysMessagingItems;
using Independentsoft.Exchange;
using System.Runtime.InteropServices;
using Logger;
using System.Collections;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using TORTEZA.Writer.SysWriterCommon;
using Independentsoft.Exchange.Autodiscover;

namespace TORTEZA.ExchangeEwsWriter
{
    internal partial class EwsEngine
    {
        private string m_tempPath = null;
        /// <summary>
        /// These folder ids are static, so they are shared by every EwsEngine instance in the
        /// process.
        /// </summary>
        static private FolderId m_DestinationFolderID;
        static private FolderId m_currentFolderId;
        static private FolderId m_tempFolderID;

        // The current instance  
        static int m_Index;
        /// <summary>
        /// Static, so it is shared by all instances, like the folder ids above.
        /// </summary>
        static bool m_repeatAppintment;

        /// <summary>
        /// Static logger shared by all instances; this part uses it both for errors and for
        /// progress messages.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");
        string pattern = "";
        string replacement = " ";
        internal int m_RetryCount=1;
        private string m_strInvalidCharacters;
        System.Text.RegularExpressions.Regex regEx = null;
        internal FolderId m_saveMailInFolder = null;
        private NetworkCredential m_networkCredentials;
        private IList<Independentsoft.Exchange.DayOfWeek> m_days = null;
        /// <summary>
        /// Replaced by each logon attempt that gets as far as creating the service, whether or not
        /// the test call succeeds.
        /// </summary>
        private Service m_services;
        private string m_exchangeLink = String.Empty;
        /// <summary>
        /// Result of the last logon attempt; each logon method sets it to false first.
        /// </summary>
        private bool m_bExchLogon = false;
        private string searchFilter;
        private Dictionary<string, FolderId> m_objFolderColl = new Dictionary<string, FolderId>();

        internal EwsEngine(string p_tempPath)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // Starts from the platform's invalid path characters, then removes < and > so that
            // they can be added back as a choice.
            m_strInvalidCharacters = new string(System.IO.Path.GetInvalidPathChars());
            m_strInvalidCharacters = m_strInvalidCharacters.Replace("<", "");
            m_strInvalidCharacters = m_strInvalidCharacters.Replace(">", "");
            // Wraps the characters in a bracket class with < and > appended, so the regex matches
            // any single one of them.
            m_strInvalidCharacters = "[" + m_strInvalidCharacters + "<>]";
            regEx = new System.Text.RegularExpressions.Regex(m_strInvalidCharacters);
            m_tempPath = p_tempPath;
        }

        internal EwsEngine(string p_tempPath,bool p_IsOffice365)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            m_strInvalidCharacters = new string(System.IO.Path.GetInvalidPathChars());
            m_strInvalidCharacters = m_strInvalidCharacters.Replace("<", "");
            m_strInvalidCharacters = m_strInvalidCharacters.Replace(">", "");
            // For Office 365, < and > are left out of the class, so the regex no longer matches
            // them; otherwise it is built the same way as in the single-argument constructor.
            if (p_IsOffice365==false)
                m_strInvalidCharacters = "[" + m_strInvalidCharacters + "<>]";
            else
                m_strInvalidCharacters = "[" + m_strInvalidCharacters + "]";
            regEx = new System.Text.RegularExpressions.Regex(m_strInvalidCharacters);
            m_tempPath = p_tempPath;
        }

        #region "EWS Connection"

        /// <summary>
        /// Log On to the specified Mailbox
        /// </summary>
        /// <param name="p_ExchangeUserCredentials"></param>
        /// <returns></returns>
        internal bool LogOnToExchMailBox(ExchangeUserCredentials p_ExchangeUserCredentials)
        {
            /**********************/
            // 1. Open  / Connect the Exchange Server MailBox using EWS web Service
            string m_userSMTPaddress = null;
            m_bExchLogon = false;
            string m_emailAddress = p_ExchangeUserCredentials.SamAccountName;
            
            // The SMTP address comes from the credentials when it is given; otherwise it comes
            // from the Active Directory lookup, which returns null when nothing matches or the
            // search fails.
            if (p_ExchangeUserCredentials.UserSMTPAdd != null)
            {
                m_userSMTPaddress = p_ExchangeUserCredentials.UserSMTPAdd;
            }
            else
            {
                m_userSMTPaddress = getUserSMTPAddress(p_ExchangeUserCredentials);
            }

            // Records the resolved address through the error logger.
            m_objLogFile.LogError("f_userSMTPaddress : " + m_userSMTPaddress, "", "");
            string m_ExchAdminUsername = p_ExchangeUserCredentials.UserAdmin.UserName;
            string m_ExchanageAdminPass = p_ExchangeUserCredentials.UserAdmin.Password;
            string m_ExchangeServerIP = p_ExchangeUserCredentials.ExchangeServerIP;
            string m_ExchangeVersion = p_ExchangeUserCredentials.ExchangeVersion.ToString();

            //NetworkCredential 
            m_networkCredentials = new NetworkCredential(m_ExchAdminUsername, m_ExchanageAdminPass);

            // The endpoint is the fixed /ews/Exchange.asmx path over HTTPS on the given server
            // address.
            m_exchangeLink = "https://";
            m_exchangeLink = m_exchangeLink + m_ExchangeServerIP + "/ews/Exchange.asmx";

            try
            {
                m_services         = new Service(m_exchangeLink, m_networkCredentials);
                m_services.ExchangeImpersonation = new Identity(m_userSMTPaddress);
                // The three version names select the matching request version; any other value
                // sets nothing here.
                switch (Convert.ToString(m_ExchangeVersion))
                {
                    case "Exchange_Server_2013":
                        m_services.RequestServerVersion = RequestServerVersion.Exchange2013;
                        break;

                    case "Exchange_Server_2010":
                        m_services.RequestServerVersion = RequestServerVersion.Exchange2010;
                        break;
                    case "Exchange_Server_2007":
                        m_services.RequestServerVersion = RequestServerVersion.Exchange2007;
                        break;
                }
                // A shallow Inbox search proves both the credentials and the impersonation. Any
                // exception skips setting the flag, so false is returned.
                m_services.FindFolder(StandardFolder.Inbox, FolderQueryTraversal.Shallow);
                m_objLogFile.LogError("Login successfull", "LogOnToExchMailBox", "");
                m_bExchLogon = true;
            } 
            catch (Exception e)
            {
                m_objLogFile.LogError("LogOnToExchMailBox", "LogOnToExchMailBox", e.Message);
                m_objLogFile.LogError("LogOnToExchMailBox", "LogOnToExchMailBox", e.StackTrace);
            }
            return m_bExchLogon;
        }

        /// <summary>
        /// Log On to Office 365 Mailbox
        /// </summary>
        /// <param name="p_ExchangeUserCredentials"></param>
        /// <returns></returns>
        internal bool LoginO365MailBox(ExchangeUserCredentials p_ExchangeUserCredentials)
        {
             m_bExchLogon = false;
            
            try
            {
                string m_emailAddress = p_ExchangeUserCredentials.SamAccountName;
                string m_ExchAdminUsername = p_ExchangeUserCredentials.UserAdmin.UserName;
                string m_ExchanageAdminPass = p_ExchangeUserCredentials.UserAdmin.Password;
                string m_ExchangeServerIP = p_ExchangeUserCredentials.ExchangeServerIP;
                string m_ExchangeVersion = p_ExchangeUserCredentials.ExchangeVersion.ToString();

                m_networkCredentials = new NetworkCredential(m_ExchAdminUsername, m_ExchanageAdminPass);

                // Autodiscover is queried for the admin user's InternalRpcClientServer setting;
                // only its presence is checked, and its value is not used.
                Independentsoft.Exchange.Autodiscover.AutodiscoverService autodiscoverService = new Independentsoft.Exchange.Autodiscover.AutodiscoverService("https://autodiscover-s.outlook.com/Autodiscover/Autodiscover.xml", m_networkCredentials);
               
                IList<UserSettingName> names = new List<UserSettingName>();
                names.Add(UserSettingName.InternalRpcClientServer);

                GetUserSettingsResponse response = autodiscoverService.GetUserSettings(m_ExchAdminUsername, names);
                
                // Only the first user response is examined, and having no response leaves the
                // logon false.
                if (response.UserResponses.Count  > 0)
                {
                    
                    UserResponse userResponse = response.UserResponses[0];

                    UserSetting setting = userResponse.UserSettings[UserSettingName.InternalRpcClientServer];

                    if (setting != null)
                    {
                        m_services = new Service("https://outlook.office365.com/EWS/Exchange.asmx", m_networkCredentials);
                        m_services.RequestServerVersion = RequestServerVersion.Exchange2013;
                        // Impersonates the SamAccountName from the credentials, not a looked-up
                        // SMTP address.
                        m_services.ExchangeImpersonation = new Identity(m_emailAddress);
                        try
                       {
                           
                            // The inner catch only clears the flag without logging, so a failed
                            // test returns false quietly.
                            var folders = m_services.FindFolder(Independentsoft.Exchange.StandardFolder.Inbox, Independentsoft.Exchange.FolderQueryTraversal.Shallow);
                            m_bExchLogon = true; ;
                        }
                        catch(Exception e)
                        {
                            //It is not valid account.
                            m_bExchLogon = false;
                        }
                       
                    }

                }
            }
            catch (Exception e)
            {
                // Failures in autodiscover or in building the service are logged, and the method
                // returns false.
                m_objLogFile.LogError("EwsEngine", "LoginO365MailBox", e.Message);
                m_objLogFile.LogError("EwsEngine", "LoginO365MailBox", e.StackTrace);
                return false;
            }
            
            return m_bExchLogon;
        }

        internal bool LoginO365MailBox(ExchangeUserCredentials p_ExchangeUserCredentials, bool p_ISOffice365UserImpersonation)
        {
            m_bExchLogon = false;

            try
            {
                // Only the false branch does any work; with true the method returns false without
                // contacting any server.
                if (p_ISOffice365UserImpersonation == false)
                {
                    string m_ExchAdminUsername = p_ExchangeUserCredentials.UserAdmin.UserName;
                    string m_ExchanageAdminPass = p_ExchangeUserCredentials.UserAdmin.Password;
                    string m_ExchangeServerIP = p_ExchangeUserCredentials.ExchangeServerIP;
                    string m_ExchangeVersion = p_ExchangeUserCredentials.ExchangeVersion.ToString();

                    m_networkCredentials = new NetworkCredential(m_ExchAdminUsername, m_ExchanageAdminPass);

                    Independentsoft.Exchange.Autodiscover.AutodiscoverService autodiscoverService = new Independentsoft.Exchange.Autodiscover.AutodiscoverService("https://autodiscover-s.outlook.com/Autodiscover/Autodiscover.xml", m_networkCredentials);

                    IList<UserSettingName> names = new List<UserSettingName>();
                    names.Add(UserSettingName.InternalRpcClientServer);

                    GetUserSettingsResponse response = autodiscoverService.GetUserSettings(m_ExchAdminUsername, names);

                    if (response.UserResponses.Count > 0)
                    {
                        UserResponse userResponse = response.UserResponses[0];

                        UserSetting setting = userResponse.UserSettings[UserSettingName.InternalRpcClientServer];

                        if (setting != null)
                        {
                            // Same as the other overload except that no impersonation is set, so
                            // requests act as the admin account itself.
                            m_services = new Service("https://outlook.office365.com/EWS/Exchange.asmx", m_networkCredentials);
                            m_services.RequestServerVersion = RequestServerVersion.Exchange2013;
                            try
                            {
                                var folders = m_services.FindFolder(Independentsoft.Exchange.StandardFolder.Inbox, Independentsoft.Exchange.FolderQueryTraversal.Shallow);
                                m_bExchLogon = true; ;
                            }
                            catch (Exception e)
                            {
                                //It is not valid account.
                                m_bExchLogon = false;
                            }

                        }

                    }

                }

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("EwsEngine", "LoginO365MailBox", e.Message);
                m_objLogFile.LogError("EwsEngine", "LoginO365MailBox", e.StackTrace);
                return false;
            }

            return m_bExchLogon;
        }
        
        /// <summary>
        /// Get User SMTP Address from specified exchange server
        /// mapping with AD.
        /// </summary>
        /// <returns></returns>
        public string getUserSMTPAddress(ExchangeUserCredentials p_ExchangeUserCredentials)
        {
            string m_strReturn = null;
            string m_emailAddress = p_ExchangeUserCredentials.SamAccountName;
            string m_legacyDN = null;
            string m_AdminUserName = p_ExchangeUserCredentials.UserAdmin.UserName;
            string m_AdminPassword = p_ExchangeUserCredentials.UserAdmin.Password;
            string m_ActDirIP = p_ExchangeUserCredentials.ExchangeActDirIP;
            string m_LDAP = "LDAP://";
            m_LDAP += m_ActDirIP;
            
            try
            {
                DirectoryEntry entry = new DirectoryEntry(m_LDAP,m_AdminUserName,m_AdminPassword);
                // The filter selects person objects that have any mail nickname, searched over the
                // whole subtree below the root.
                DirectorySearcher dSearch = new DirectorySearcher("(&(mailnickname=*)(objectCategory=person))");
                dSearch.SearchRoot = entry;
                dSearch.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                foreach (System.DirectoryServices.SearchResult result in dSearch.FindAll())
                {
                    System.DirectoryServices.ResultPropertyCollection rprop = result.Properties;
                    System.DirectoryServices.ResultPropertyValueCollection name = rprop["name"];
                    System.DirectoryServices.ResultPropertyValueCollection proxyAddresses = rprop["proxyAddresses"];
                    System.DirectoryServices.ResultPropertyValueCollection legacyExchangeDN = rprop["legacyExchangeDN"];
                    System.DirectoryServices.ResultPropertyValueCollection samaccountname = rprop["samaccountname"];

                    // Matches the SamAccountName case-insensitively; an exception here or in the
                    // loop ends the whole search through the catch below, returning null.
                    if(String.Compare(m_emailAddress , samaccountname[0].ToString(),true) == 0)
                    {
                        for (int p = 0; p < proxyAddresses.Count; p++)
                        {
                            string emailaddr = proxyAddresses[p].ToString();
                            // StartsWith is case-sensitive, so only the uppercase "SMTP:" proxy
                            // entry is taken and lowercase "smtp:" entries are skipped.
                            if (emailaddr.StartsWith("SMTP:"))
                            {
                                if (emailaddr.Contains(":"))
                                {
                                    // Keeps the text after the first colon, so the five-character
                                    // "SMTP:" prefix is dropped.
                                    m_strReturn = emailaddr.Substring((emailaddr.IndexOf(":") + 1), (emailaddr.Length) - (emailaddr.IndexOf(":") + 1));
                                    return m_strReturn;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError("getUserSMTPAddress", "getUserSMTPAddress", e.Message);
                m_objLogFile.LogError("getUserSMTPAddress", "getUserSMTPAddress", e.StackTrace);
            }
          
            // Null when no account or SMTP entry matched, or when the search failed.
            return m_strReturn; 
        }

        private static bool RedirectionUrlValidationCallback(string redirectionUrl)
        {
            // The default for the validation callback is to reject the URL.
            bool result = false;

            // A string that is not a valid absolute URI makes this constructor throw rather than
            // return false.
            Uri redirectionUri = new Uri(redirectionUrl);

            // Validate the contents of the redirection URL. In this simple validation
            // callback, the redirection URL is considered valid if it is using HTTPS
            // to encrypt the authentication credentials. 
            if (redirectionUri.Scheme == "https")
            {
                result = true;
            }
            return result;
        }
        #endregion

    }
}
