/*
 * Signs a user in to Office 365 and lists the mail folders in that mailbox. There are two separate
 * login paths. One runs the MSOnline PowerShell cmdlets to fetch the tenant's user objects. The
 * other builds an EWS ExchangeService, trying server versions from newest to oldest until
 * autodiscover succeeds. The service that comes back is then passed to getMailboxFolders. That
 * method walks the folder tree recursively and fills the shared m_DirFolderPaths dictionary. The
 * folder walk builds its paths from m_UserName, so logintoaccount must run first;
 * m_ConnectionError, once set, stops the walk early.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Office365Backup.Common;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Model;
using Office365Backup.View;
using Office365Backup.Presenter;
namespace Office365Backup.Presenter
{
    /// <summary>
    /// Holds one user's login state and the folder map built from it, and reports login failure
    /// through eveLoginFailureEvent; every public path logs its exceptions and returns null instead
    /// of throwing.
    /// </summary>
    class SysManager
    {
        #region Private Variables
        /// <summary>
        /// Source label passed to every LogError call made by this class.
        /// </summary>
        string ClassName;
        /// <summary>
        /// Set when an EWS call fails with a request exception; getsubfolders checks it before each
        /// folder and stops. Only the constructor resets it.
        /// </summary>
        bool m_ConnectionError;
        /// <summary>
        /// Set by logintoaccount and used as the first path segment in getsubfolders, so it must be
        /// assigned before folders are read.
        /// </summary>
        string m_UserName;
        /// <summary>
        /// Maps each folder's directory-style path to its display name. Nothing here clears it, so
        /// entries build up across calls on the same instance.
        /// </summary>
        internal Dictionary<string, string> m_DirFolderPaths;
        #endregion Private Variables

        #region Constructor
        public SysManager()
        {
            ClassName = "LoginFormPresenter";
            this.m_ConnectionError = false;
            this.m_UserName = null;
            this.m_DirFolderPaths = new Dictionary<string, string>();
        }
        #endregion Constructor

        #region Public Event Declaration

        /// <summary>
        /// Invokes When User Credentials are in Valid.
        /// </summary>
        /// <param name="office365UserID"></param>
        internal delegate void InvalidCredentials(string office365UserID);
        /// <summary>
        /// Read by code outside this class; no shown method raises this event.
        /// </summary>
        internal event InvalidCredentials InvalidCredentialsEvent;

        /// <summary>
        /// Invokes when Username is not found.
        /// </summary>
        /// <param name="office365UserId"></param>
        internal delegate void UserNotFound(string office365UserId);
        internal event UserNotFound UserNotFoundEvent;

        /// <summary>
        /// Invokes When Login failure
        /// </summary>
        /// <param name="userid"></param>
        public delegate void LoginFailure(string userid);
        /// <summary>
        /// Raised by logintoaccount with the user id once every server version has failed to
        /// authenticate.
        /// </summary>
        public event LoginFailure eveLoginFailureEvent;

        /// <summary>
        /// invokes after authentication successfully checked.
        /// </summary>
        /// <param name="p_Satus"></param>
        public delegate void AuthneticationComplte(bool p_Satus);
        public event AuthneticationComplte eveAuthneticationComplte;

        #endregion EventHandlers

        #region AutherticatingMethods

        /// <summary>
        /// Login to Office 365  service 
        /// </summary>
        /// <returns></returns>
        #region Checking Office 365 Account Details
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Collection<PSObject> getOffice365users(string p_UserName, string p_Password)
        {
            // Stays null if building the credential or running the cmdlets throws.
            Collection<PSObject> m_Collection = null;
            try
            {
                #region  Creating Secured String
                // Copies the plain password one character at a time into a SecureString, which
                // PSCredential requires. A null password throws here and ends up as a null result.
                SecureString m_UserRealPassword = new SecureString();
                foreach (char m_Item in p_Password)
                {
                    m_UserRealPassword.AppendChar(m_Item);
                }
                #endregion Creating Secured String

                // Checking with Admin Cred...handler
                m_Collection = ExcutePowershellCommands(p_UserName, m_UserRealPassword);

            }
            catch (Exception ex)
            {
                // Failures are logged twice, once with the exception and once with its stack
                // trace. The caller only sees a null return.
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getOffice365users():: ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getOffice365users", "Stack Trace :: " + ex.StackTrace);

            }
            return m_Collection;
        }

        /// <summary>
        /// Excuting Commands retrive the data from server.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Collection<PSObject> ExcutePowershellCommands(string p_UserName, SecureString p_Password)
        {
            // Ends up holding the output of the last command that ran without errors, which on
            // success is the Get-MsolUser result.
            Collection<PSObject> m_results = null;
            try
            {
                // Creating Runspace
                InitialSessionState sessionState = InitialSessionState.CreateDefault();
                // Loads the MSOnline module into the default session state, so Connect-MsolService
                // and Get-MsolUser resolve inside the runspace.
                sessionState.ImportPSModule(new[] { "MSOnline" });

                //Inorder to wrap PowerShell we should Add Credentials 
                PSCredential m_psCredForOffice365    = new PSCredential(p_UserName, p_Password);
                Command      m_ConnectToMSOLCommand  = new Command("Connect-MsolService");

                // Connect-MsolService receives the credential as its -Credential parameter.
                m_ConnectToMSOLCommand.Parameters.Add(new CommandParameter("Credential", m_psCredForOffice365));

                    //Command to Retrive All user Data
                Command m_GetUserCommand = new Command("Get-MsolUser");
                // Passes -All so every user is returned, not just the default page of results.
                m_GetUserCommand.Parameters.Add(new CommandParameter("All", true));

                // Both commands share this one runspace, so the connection made by the first
                // command is still there when the second runs. The using block disposes the
                // runspace even on the early returns below.
                using (Runspace m_UserRunspace = RunspaceFactory.CreateRunspace(sessionState))
                {
                    m_UserRunspace.Open();

                    // The order matters: connect first, then query. Each command gets a fresh
                    // PowerShell object that is attached to the shared runspace.
                    foreach (Command run in new Command[] { m_ConnectToMSOLCommand, m_GetUserCommand })
                    {
                        PowerShell m_UserPipeline = PowerShell.Create(); m_UserPipeline.Runspace = m_UserRunspace;
                        m_UserPipeline.Commands.AddCommand(run);

                        Collection<PSObject> output = m_UserPipeline.Invoke();
                        // Snapshots the error stream after the call. Any entry at all counts as
                        // failure, even if some output was also produced.
                        Collection<object> objError = new Collection<object>(new List<object>(m_UserPipeline.Streams.Error));

                        if (objError.Count > 0 && run == m_ConnectToMSOLCommand) // Error to Connect MSOnline  
                        {
                            // A failed connect stops the method before Get-MsolUser runs; the
                            // caller gets null.
                            return null;
                        }

                        // No User List Found
                        if (objError.Count > 0 && run == m_GetUserCommand) // Error to get List of user 
                        {
                            return null;
                        }
                        // The connect output is stored here too, but the Get-MsolUser pass
                        // overwrites it when that pass succeeds.
                        m_results = output;
                    }

                    //Close the Runspace once after all the Transaction
                    m_UserRunspace.Close();

                }

            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "ExcutePowershellCommands():: ", exp);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "ExcutePowershellCommands", "Stack Trace :: " + exp.StackTrace);
            }

            return m_results;

        }
        #endregion

        #region Handling Mailbox

        /// <summary>
        /// Signing to Exchange account
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExchangeService logintoaccount(string p_UserID, string p_Password)
        {
            // The first non-null result from authenticateO365User ends the fallback chain.
            ExchangeService objES = null;
            try
            {
                // Recorded before any attempt, so folder paths use this id even if login later
                // fails.
                m_UserName = p_UserID;
                // Tries the newest version first. Each attempt below runs only if every earlier
                // one returned null, giving the order 2013, 2010 SP2, 2010 SP1, 2010, 2007 SP1.
                objES = authenticateO365User(p_UserID, p_Password, ExchangeServerVersion.Exchange2013);

                if (objES == null)
                {
                    MessageConst.m_ExceptionLogger.LogError("", ":::::::::Authenticating with ExchangeServerVersion.Exchange2010_SP2::::::::", "");
                    objES = authenticateO365User(p_UserID, p_Password, ExchangeServerVersion.Exchange2010_SP2);
                }
                if (objES == null)
                {
                    MessageConst.m_ExceptionLogger.LogError("", ":::::::::Authenticating with ExchangeServerVersion.EXCHANGE2010SP1::::::::", "");
                    objES = authenticateO365User(p_UserID, p_Password, ExchangeServerVersion.EXCHANGE2010SP1);
                }
                if (objES == null)
                {
                    MessageConst.m_ExceptionLogger.LogError("", ":::::::::Authenticating with ExchangeServerVersion.EXCHANGE2010::::::::", "");
                    objES = authenticateO365User(p_UserID, p_Password, ExchangeServerVersion.EXCHANGE2010);
                }
                if (objES == null)
                {
                    MessageConst.m_ExceptionLogger.LogError("", ":::::::::Authenticating with ExchangeServerVersion.EXCHANGE2007SP1::::::::", "");
                    objES = authenticateO365User(p_UserID, p_Password, ExchangeServerVersion.EXCHANGE2007SP1);
                }


                // Reached only after all five attempts have failed.
                if (objES == null)
                {
                    if (eveLoginFailureEvent != null)
                        eveLoginFailureEvent(p_UserID);
                }

            }
            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError(ClassName, "logintoaccount():: ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "logintoaccount", "Stack Trace :: " + ex.StackTrace);
            }
            return objES;
        }


        /// <summary>
        /// Authenticating user against Exchange Site.
        /// </summary>
        /// <param name="O365UserId">User Id</param>
        /// <param name="O365UserPassword">Password</param>
        /// <returns>Exchange Service Object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExchangeService authenticateO365User(string p_office365UserId, string p_office365UserPassword, ExchangeServerVersion p_serverVersion)
        {
            // Returned as is. It is null if the version matched no case or any step threw.
            ExchangeService m_objExchangeService = null;

            try
            {

                // Replaces the process-wide certificate callback for all HTTPS calls made through
                // ServicePointManager, not only the ones made by this service.
                ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
                // Create Exchange Service 
                switch (p_serverVersion)
                {
                    // Each enum value maps to the matching EWS ExchangeVersion. A value with no
                    // case leaves the service null.
                    case ExchangeServerVersion.EXCHANGE2007SP1:
                        m_objExchangeService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2007_SP1);
                        break;
                    case ExchangeServerVersion.EXCHANGE2010:
                        m_objExchangeService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010);
                        break;
                    case ExchangeServerVersion.EXCHANGE2010SP1:
                        m_objExchangeService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP1);
                        break;
                    case ExchangeServerVersion.Exchange2010_SP2:
                        m_objExchangeService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP2);
                        break;
                    case ExchangeServerVersion.Exchange2013:
                        m_objExchangeService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2013);
                        break;
                }

                // If the user id or password is empty, the service is returned without credentials
                // or a URL. logintoaccount treats that non-null result as a success.
                if (m_objExchangeService != null)
                    if (!String.IsNullOrEmpty(p_office365UserId))
                        if (!String.IsNullOrEmpty(p_office365UserPassword))
                        {
                            //// Enable Service Trace            
                            m_objExchangeService.TraceEnabled = true;

                            //http://msdn.microsoft.com/en-us/library/exchange/microsoft.exchange.webservices.data.exchangeservice.autodiscoverurl.aspx
                            m_objExchangeService.EnableScpLookup = false;

                            // Set Exchange Credentials 
                            m_objExchangeService.Credentials = new WebCredentials(p_office365UserId, p_office365UserPassword);

                            MessageConst.m_ExceptionLogger.LogError("", "::::::::Before Authenticating ::::::::" + p_office365UserId, "");
                            // Authorize user 
                            m_objExchangeService.AutodiscoverUrl(p_office365UserId, RedirectionUrlValidationCallback);
                            MessageConst.m_ExceptionLogger.LogError("", "::::::::After Authenticating ::::::::" + p_office365UserId, "");
                            // Set HttpWebRequest
                            if (m_objExchangeService != null)
                                if (m_objExchangeService.Url != null)
                                {

                                    // Only runs once autodiscover has set Url.
                                    HttpWebRequest request = WebRequest.Create(m_objExchangeService.Url) as HttpWebRequest;

                                    if (request != null)
                                    {
                                        // Enable Trace Service For Performance 
                                        request.KeepAlive = false;
                                        request.SendChunked = true;
                                        // Int32.MaxValue milliseconds is about 24.8 days, so these
                                        // timeouts are in effect unlimited.
                                        request.ReadWriteTimeout = Int32.MaxValue;
                                        request.Timeout = Int32.MaxValue;

                                        // Enable trace services
                                        m_objExchangeService.Timeout = Int32.MaxValue;
                                        m_objExchangeService.TraceEnabled = true;
                                    }
                                }
                        }

            }
            catch (Microsoft.Exchange.WebServices.Data.AutodiscoverLocalException ex)
            {

                // Autodiscover failures are caught on their own but handled the same way as any
                // other exception: the error is logged and null is returned.
                MessageConst.m_ExceptionLogger.LogError(ClassName, " :: authenticateO365User() :", ex);
                return null;
            }

            catch (Exception ex)
            {

                MessageConst.m_ExceptionLogger.LogError(ClassName, " :: authenticateO365User() :", ex);
                return null;
            }

            return m_objExchangeService;

        }

        #endregion



        /// <summary>
        /// Reading the Folders.
        /// </summary>
        /// <param name="p_objExchangeService"> Exchange Sevice Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, string> getMailboxFolders(ExchangeService p_objExchangeService)
        {
            // Becomes the folder the walk starts from: the message root, or the mailbox root on
            // fallback.
            Folder m_objFolder = null;
            #region Declaration/Binding of Folders

            string m_DisplayName = null;

            #endregion
            try
            {
                #region Get Inbox folder
                try
                {
                    // Binds to the top of the message store. Servers that reject this well-known
                    // name throw ServiceVersionException, which leads to the fallback below.
                    m_objFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.MsgFolderRoot);

                }
                catch (ServiceVersionException)  //Exception with Exchange site ? Exchange 2007 or 2013 
                {
                    try
                    {
                        // The fallback binds the mailbox root instead. If that also fails with a
                        // non-connection error, m_objFolder stays null and the method returns
                        // null.
                        m_objFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.Root);
                    }
                    catch (Exception exp)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "->getMailboxFolders::======ServiceVersionException=====:: ", exp);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + exp.StackTrace);
                        if (IsConnectionDisconnectedExcpetion(exp))
                        {
                            // The flag is already set inside IsConnectionDisconnectedExcpetion; it
                            // is set again here before returning.
                            m_ConnectionError = true;
                            return null;
                        }
                    }
                }
                #endregion

                // A root with no child folders also gives null, not an empty dictionary.
                if (m_objFolder != null)
                    if (m_objFolder.ChildFolderCount > 0)
                    {
                        // The root's display name becomes the first segment of every folder path
                        // built below it.
                        m_DisplayName = m_objFolder.DisplayName;

                        //reading the root folders
                        getsubfolders(m_objFolder, m_DisplayName);

                        // returns the Foldes available in the mailbox
                        return m_DirFolderPaths;

                    }


            }
            catch (Exception exp)
            {
                // Any failure in the walk that escapes getsubfolders lands here and returns null.
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders():: ", exp);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + exp.StackTrace);
            }
            return null;

        }


        /// <summary>
        /// checing the weather there is any conncetion issues
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsConnectionDisconnectedExcpetion(Exception p)
        {
            // Matches on the exception's type name text, so a subclass is only caught if its own
            // full name contains this string. Returning true also sets m_ConnectionError as a side
            // effect.
            if (p.GetType().ToString().Contains("Microsoft.Exchange.WebServices.Data.ServiceRequestException"))
            {
                m_ConnectionError = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Checks the Beleive if SSL cer is signed by Trusted organsation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when .NET reports no chain, name or availability
            // errors for it.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Redirection of Exchange service
        /// </summary>
        /// <param name="redirectionUrl"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RedirectionUrlValidationCallback(string redirectionUrl)
        {
            // Allows exactly one autodiscover redirect target, matched as an exact, case-sensitive
            // string. Any other redirect returns false, and AutodiscoverUrl then fails.
            if (redirectionUrl == "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml")
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Getting Sub folders , in Mailbox
        /// </summary>
        /// <param name="p_objFolder"> Main folder </param>
        /// <param name="ParentFolderPath">Subfolders</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getsubfolders(Folder p_objFolder, string ParentFolderPath)
        {
            // Several of these locals are reset for each folder in the loop below.
            FolderView m_objFolderView = null;
            Folder m_objMainFolder = null;
            FindFoldersResults m_finalres = null;
            ItemView m_objItemView = null;

            string m_FolderPath = null;

            #region Store Class 

            string m_strFolderPath = null;
            string m_strDisplayName = null;
            string m_DirPath = null;
            string m_FolderName = null;

            Int32 m_ItemView = 1000;
            Int32 m_ItemOffset = 0;

            Boolean m_FileDateMore = true;

            bool dostep2 = false;


            #endregion
            try
            {
                // If the internet check fails, the method returns with nothing added for this
                // subtree.
                if (!CheckInternetConnection())
                {
                    return;
                }

                #region Retreiving Folders
                // Pages through child folders 1000 at a time. For example, if the first page
                // reports MoreAvailable, folderOffset moves from 0 to 1000 and the loop asks
                // again.
                Int32 numFoldersToReturn = 1000;
                Int32 folderOffset = 0;
                Boolean moreFolders = true;

                m_objMainFolder = p_objFolder;
                m_finalres = null;

                while (moreFolders)
                {
                    try
                    {

                        FindFoldersResults l_foldersCol = null;
                        m_objFolderView = new FolderView(numFoldersToReturn, folderOffset);
                        if (m_objFolderView != null)
                        {

                            l_foldersCol = m_objMainFolder.FindFolders(m_objFolderView);

                            // m_finalres is replaced by each page as it arrives; the foreach below
                            // iterates whatever page it holds when the loop ends.
                            if (l_foldersCol != null)
                                m_finalres = l_foldersCol;

                            moreFolders = l_foldersCol.MoreAvailable;
                            if (moreFolders)
                                folderOffset += numFoldersToReturn;
                        }


                    }
                    catch (Exception exp)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders()::while reading folder list  ", exp);
                        // Any paging error ends paging. If the error was not a connection loss,
                        // processing continues with the pages already fetched.
                        moreFolders = false;
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + exp.StackTrace);

                        if (IsConnectionDisconnectedExcpetion(exp))
                        {
                            m_ConnectionError = true;
                            return;
                        }
                    }
                }
                // Retrieve all folders.

                m_objFolderView = null;
                m_objMainFolder = null;

                // If no page was ever fetched, m_finalres is null. This throws, and the outer
                // catch logs it.
                foreach (Folder m_CurFolder in m_finalres)
                {
                    m_strFolderPath = null;
                    m_strDisplayName = null;
                    m_FolderPath = null;
                    m_FolderName = null;

                    m_ItemOffset = 0;
                    m_FileDateMore = true;

                    // Create your Property Set
                    PropertyDefinitionBase m_PropertySet = ItemSchema.Id;

                    try
                    {
                        // Runs a DNS check before every folder; losing the connection stops the
                        // rest of this level.
                        if (!CheckInternetConnection())
                        {
                            break;
                        }

                        m_objItemView = new ItemView(m_ItemView + 1, m_ItemOffset);
                        if (m_CurFolder != null)
                        {

                            #region Section Operataiosn



                            // Checks the shared flag, which may have been set by a deeper
                            // recursive call, so one disconnect ends every level above it.
                            if (m_ConnectionError)
                            {
                                break;

                            }

                            if (!CheckInternetConnection())
                            {
                                break;
                            }


                            // Keeps only folders with a non-empty class outside this list of
                            // calendar, contact, task, note, journal and configuration classes.
                            // Mail folders pass, and so do any other classes not listed.
                            if (m_CurFolder.FolderClass != "IPF.Appointment" && m_CurFolder.FolderClass != "IPF.Contact" && m_CurFolder.FolderClass != "IPF.Configuration" && m_CurFolder.FolderClass != "IPF.Journal" && m_CurFolder.FolderClass != "IPF.Task" && m_CurFolder.FolderClass != "IPF.StickyNote" && m_CurFolder.FolderClass != "IPF.Contact.MOC.ImContactList" && m_CurFolder.FolderClass != "IPF.Contact.GalContacts" && m_CurFolder.FolderClass != "IPF.Contact.RecipientCache" && m_CurFolder.FolderClass != "IPF.Contact.MOC.QuickContacts" && m_CurFolder.FolderClass != "" && m_CurFolder.FolderClass != null)
                            {
                                m_FolderName = m_CurFolder.DisplayName;

                                m_FolderPath = ParentFolderPath + "\\" + m_FolderName;
                                m_DirPath = @"\\" + m_UserName + "\\" + m_FolderPath + "\\";

                                // Dictionary.Add throws on a key that already exists. The
                                // per-folder catch then logs it, and that folder's subfolders are
                                // not walked.
                                m_DirFolderPaths.Add(m_DirPath, m_FolderName);

                                #region Data from Sub

                                if (m_CurFolder.ChildFolderCount > 0)
                                    getsubfolders(m_CurFolder, m_FolderPath);




                                #endregion

                            }
                            #endregion

                        }
                    }
                    catch (Exception exp)
                    {
                        // Errors on one folder are logged and the loop moves on to the next
                        // sibling.
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders()::Foreach", exp);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + exp.StackTrace);

                    }
                }


                #endregion Retreiving item counts

            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders()::", exp);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + exp.StackTrace);
            }
        }
        /// <summary>
        /// Function to check weather there is any internet connection available
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckInternetConnection()
        {
            #region Declaration
            // Defaults to offline, so an exception from the check also counts as no connection.
            bool m_bIsOnline = false;

            #endregion
            try
            {
                if (InternetConnection())
                    m_bIsOnline = true;

            }
            catch (Exception exp)
            {

                MessageConst.m_ExceptionLogger.LogError(ClassName, "CheckInternetConnection()::  ", exp);
            }
            return m_bIsOnline;
        }


        /// <summary>
        /// Tests the internet connection
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InternetConnection()
        {
            try
            {
                System.Net.IPHostEntry hostEntry;
                // A successful DNS lookup of the InternetCheckHost app setting, or the fixed
                // fallback host when that key is missing, counts as online. No connection to the
                // host is attempted.
                hostEntry = System.Net.Dns.GetHostEntry(System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.google.com");
                return true;
            }
            catch (Exception)
            {

                // A failed lookup of any kind is reported as offline.
                return false;
            }
        }

        /// <summary>
        /// Only logintoaccount fixes the order the versions are tried in; the order of these
        /// members is not used for that.
        /// </summary>
        internal enum ExchangeServerVersion
        {
            EXCHANGE2007SP1,
            EXCHANGE2010,
            EXCHANGE2010SP1,
            Exchange2010_SP2,
            Exchange2013
        }
        #endregion Authentication Methods
    }
}
