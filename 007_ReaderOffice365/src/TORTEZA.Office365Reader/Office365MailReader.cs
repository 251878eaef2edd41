/*
 * Downloads mail, calendar and contact items from Office 365 mailboxes over Exchange Web Services
 * and hands them to the host through events. Scan or Resume first authenticates, trying older
 * Exchange versions when the newest fails. It then reads either the admin's own mailbox or each
 * listed user through impersonation. ReadUserMailboxData binds the root folder and Getsubfolders
 * walks the folder tree, paging folders and items and passing each page to ExecuteItemList, which
 * routes it to ReadMails, ReadCalendars or ReadContacts; their per-item workers use
 * DownloadO365Mails and report back through callbacks that count items and record downloaded ids
 * and attachment entries. Folder completion flags and already-downloaded ids live in m_UserList
 * and m_ItemIdList_To_Resume, which Serialize and DeSerialize write and read in one fixed order so
 * an interrupted run can continue; StopProcess, the shared CommonFlags.IsStop flag and
 * StopingEvent coordinate stopping a running scan.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;


using Microsoft.Exchange.WebServices.Data;

using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.Reader.Reader2.ICloudReader;
using Logger;

namespace TORTEZA.Office365Reader
{
    /// <summary>
    /// One instance holds the whole state of a download run: credentials, the Exchange connection,
    /// per-user folder caches, resume lists, counters and error flags. Because StopProcess blocks
    /// until the running Scan or interface Resume reaches its finally block, a stop has to be
    /// requested from a different thread than the one running the scan.
    /// </summary>
    internal class Office365MailReader : TORTEZA.Reader.Reader2.ICloudReader.ICloudReader, TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
    {
        /// <summary>
        /// Created only by StopProcess, which sets CommonFlags.IsStop at the same moment and then
        /// waits on it. The finally blocks of Scan and the interface Resume read it only when
        /// IsStop is true; they set it to release the waiting caller and then reset it.
        /// </summary>
        private ManualResetEvent StopingEvent;

        #region Office365 Downloading Members

        private string m_AdminUser;//Global admin user name
        private string m_AdminPass;//Global admin password
        /// <summary>
        /// Set to the admin user by a non-impersonated Scan and to each user in turn by
        /// IterateO365UserList. It is copied into every worker's TheradData as the owning user,
        /// passed along with calendar entries, exposed as IReader.m_strSrcFilePath, and saved with
        /// the state.
        /// </summary>
        private string m_UserName;//User name to be downloaded

        private string  folderID;        
        /// <summary>
        /// Written by ExecuteItemList with the EWS id of the folder whose items are being read, so
        /// after a stop it names the last folder reached. In this class it is otherwise only saved
        /// to and restored from the state file.
        /// </summary>
        public string m_FolderID { get { return folderID; } set { folderID = value; } }
        /// <summary>
        /// Like m_FolderID, set by ExecuteItemList to the full path of the folder being read and
        /// carried through the state file.
        /// </summary>
        private string m_CurrentFolderPath;//Current Folder path to be downloaded
        /// <summary>
        /// Not assigned by the download path. Serialize writes a new empty FolderID when it is
        /// null, so DeSerialize always finds a FolderID at this position of the stream.
        /// </summary>
        private FolderID m_SysMsgFolderID;//SysMessagingItem FolderID

        private string m_ClassName = "Office365MailReader";
        /// <summary>
        /// Number of item workers that have started but not finished. Each Read* method increments
        /// it once per item and the matching Fetch* worker decrements it in its finally block. Each
        /// Read* method then waits until the counter drops to zero, so a page of items is fully
        /// processed before Getsubfolders asks the server for the next page.
        /// </summary>
        public int m_intThreadCounter; // Common thread counter.

        /// <summary>
        /// Set by every finishing worker and waited on by the Read* method that started the batch.
        /// Each Read* call replaces it with a fresh unsignalled event before starting workers.
        /// </summary>
        public ManualResetEvent m_ManualResetEvent; // For Items.
        public ManualResetEvent m_ManualAttachResetEvent; // For Attachment.
        /// <summary>
        /// Attachment entries reported by the downloaders, keyed by the attachment id string they
        /// pass to _eventUpdateAttachmentEntry. GetAttachment looks entries up by
        /// AttachmentID.GetUniqueID(), so both sides must produce the same string. It is written
        /// from worker threads under ObjLock.
        /// </summary>
        public Dictionary<string, AttachmentEntry> m_Attachmnets = new Dictionary<string, AttachmentEntry>(); // For Attachment Mapping Entry.

        /// <summary>
        /// Added for notification for wrong username/password
        /// </summary>
        public List<string> m_wrongUserPasswordList = new List<string>(); // For storing the list for Wrong username,Passwords in case of 
        //more then one selected for the downlaoding
        /// <summary>
        /// Added for notification for not found user
        /// </summary>
        public List<string> m_userNotFoundList = new List<string>(); // For storing the list for User Not Found in case of 
        //more then one selected for the downlaoding

        public List<string> m_O365UserList = new List<string>();
        /// <summary>
        /// Added for notification for  user which are  successful
        /// </summary>
        public List<string> m_O365CompltedUsersList = new List<string>(); // For storing the list for user succesfully completed in case of 
        //more then one selected for the downlaoding
        //------------------------------------
        //User selected folders
        //------------------------------------
        public ArrayList m_IncludeFolders;
        //------------------------------------
        private List<string> m_CompletedList;//Keeps track of the IDs downloaded
        //------------------------------------
        public string m_DestinationTempPath;
        //------------------------------------
        public string m_FromFilterDate;
        //------------------------------------
        public string m_ToFilterDate;
        //------------------------------------
        //Added For Caching Of UserList.
        //------------------------------------
        public Dictionary<string, MailBoxrEntry> m_UserList; // key: user
        /// <summary>
        /// For each folder left unfinished by a stop or connection failure, this holds the list of
        /// item ids already downloaded from it. Getsubfolders drops those ids from every page it
        /// fetches for that folder and removes the entry once the folder completes.
        /// </summary>
        public Dictionary<string, List<string>> m_ItemIdList_To_Resume; // key: folderID , value : ItemID List .
        //------------------------------------
        public bool m_IsIncludeFolders;
        /// <summary>
        /// used to indicate successfull login for user.
        /// </summary>
        public bool m_isLogin;
        /// <summary>
        /// used to indicate user impersonation.
        /// </summary>
        public bool m_isImpersonation = true;
        /// <summary>
        /// used to indicate process is Isrestarted.
        /// </summary>
        public bool m_isRestart = false;
        /// <summary>
        /// Set whenever CheckInternetConnection fails during a run and cleared only by
        /// IReader.Reset. While it is true, Scan and the interface Resume report
        /// ERROR_NET_CONNECTION_AWAILABLE and return false.
        /// </summary>
        public bool m_isNetConnection_notavailable = false;
        /// <summary>
        /// Set when an EWS call fails with ServiceRequestException. It ends folder and page loops,
        /// makes Scan report ERROR_CONNECTION_DISCONNECTED, and is cleared only by IReader.Reset.
        /// </summary>
        private bool m_ConnectionError = false;
        /// <summary>
        /// Item kinds chosen for the scan, copied from the scan parameters and kept in the state
        /// file. When a flag is false, Getsubfolders skips folders of the matching class:
        /// IPF.Appointment and IPF.Appointment.Birthday for calendar, IPF.Contact for contacts, and
        /// IPF.Note for mail.
        /// </summary>
        internal bool m_Calendar = false;
        internal bool m_Contacts = false;
        internal bool m_Mails = false;

        /// <summary>
        /// Demo mode, taken from the create parameters. Mail is capped by m_DemoMailCount, and
        /// contacts and calendars share the cap m_DemoItemCount; the complete flags below stop
        /// further reads of a kind once a worker finds its cap reached.
        /// </summary>
        internal bool m_IsDemo = false;
        internal bool m_Isdemoversion = false;
        /// <summary>
        /// Demo completion flags. A Fetch* worker raises the flag when it finds its count at the
        /// cap, and IterateO365UserList clears all three for each new user.
        /// </summary>
        private bool m_IsCalCompelte = false;
        private bool m_IsMailComplete = false;
        private bool m_IsContactComplete = false;
        /// <summary>
        /// Items handed to the host for the current user. The found-item callbacks increment them
        /// atomically, IterateO365UserList resets them per user, and the demo caps are compared
        /// against them.
        /// </summary>
        private int m_MailCount = 0;
        private int m_CalCount = 0;
        private int m_ContactCount = 0;

        /// <summary>
        /// Maximum number of mail items processed at once in ReadMails. Each ReadUserMailboxData
        /// call replaces it with the MaxDegreeOfParallelism app setting, falling back to 20 when
        /// the setting is missing or is not a number.
        /// </summary>
        internal int m_MaxThreadCount = 20;
        public int m_Completed = 0;
        private float m_Foldercount = 0; // Hold the no of folder in the mailbox for % calculation.
        private float m_FolderCompltedCNT = 0; // Hold the no of folder completed downloading.
        /// <summary>
        /// Outcome reported by GetLastErrorCode and carried in mailbox-completion events.
        /// IReader.Reset, the interface Resume and IterateO365UserList (per user) set it to
        /// UNKNOWN_ERROR. The finally blocks of Scan and the interface Resume turn a value still at
        /// UNKNOWN_ERROR into SUCCESS when no stop or connection failure was seen.
        /// </summary>
        public TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages LastErrorCode;
        /// <summary>
        /// Scan parameters: item kinds, date range, include-folder list and demo limits. While it
        /// is null, item searches in Getsubfolders use no date filter.
        /// </summary>
        private DownloadParams m_downloadParams;
        private Office365Engine m_ObjOffice365Engine;
        /// <summary>
        /// Authenticated EWS connection. ConnectToO365UserMailbox replaces it for each impersonated
        /// user, and every Bind, FindFolders and FindItems call and every downloader worker uses
        /// it.
        /// </summary>
        private ExchangeService m_objExchangeService;
        /// <summary>
        /// Mailbox currently being read. Its m_strMailboxName is the key Getsubfolders and
        /// GetFolderItems use in m_UserList, and its ids are stamped on every folder and item
        /// created for it.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mailbox m_objMailbox;

        internal int m_DemoItemCount;
        internal int m_DemoMailCount;
        /// <summary>
        /// Reader id, generated per instance and replaced from the state file by DeSerialize. It is
        /// the first part of every MailboxID and FolderID this reader creates, and it is handed to
        /// each downloader.
        /// </summary>
        internal Guid m_GUID;

        /// <summary>
        /// Guards the two collections that worker threads write concurrently, m_Attachmnets and
        /// m_CompletedList.
        /// </summary>
        private object ObjLock = new object();

        public event DocumentFailure eventDocumentFailure;
        public event DocumentFound eventDocumentFound;
        /// <summary>
        /// Raised at the end of every ReadUserMailboxData call, for each impersonated user that
        /// fails to connect, and by Scan when credentials are rejected.
        /// </summary>
        public event MailboxCompletion eventMailboxCompletion;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event DistributionListFound eventDistListFound;
        public event JournalFound eventJournalFound;
        public event NoteFound eventNoteFound;
        public event TaskFound eventTaskFound;
        //added
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Raised once for each folder newly registered in m_UserList. A folder already known from
        /// the same run or the state file is not announced again.
        /// </summary>
        public event FolderFound eGetFolder;
        /// <summary>
        /// Receives a clone of each downloaded mail rather than the downloader's own instance,
        /// because f_objDownloadMail_eGetMail disposes that instance right after the event.
        /// </summary>
        public event MailFound eGetMail;
        /// <summary>
        /// Raised only the first time a user's mailbox is created. On resume the mailbox comes from
        /// m_UserList and the event is not raised again.
        /// </summary>
        public event MailboxFound eGetMailbox;
        /// <summary>
        /// Receives the whole-mailbox progress percentage, which calculatePercentage computes after
        /// each folder is read.
        /// </summary>
        public event UpdatePercentage eGetPercentage;

        public event ItemDownloadError eventItemDownloadError;
        /// <summary>
        /// Receives each downloaded appointment together with its subject and the current user
        /// name.
        /// </summary>
        public event CalendarEntry eveCalendarEntry;
        public event ContactEntry eveContactEntry;
        public event Documentdownload eveDocumentdownload;
        public event NetworkFailure eveNetworkFailure;
        public event SetLastErrorCode eveSetLastErrorCode;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor will initialize the Office365 Connection Paramaters.
        /// </summary>
        /// <param name="p_objCreateInstanceParams"> Input reader connection paramaters.</param>
        /// <param name="p_strkey"> Input secret key to instanstiate the reader Class.</param>
        public Office365MailReader(CreateCloudParams p_objCreateInstanceParams, string p_strkey)
        {
            // An empty key throws ArgumentNullException, with the key itself as the parameter
            // name. A key that does not equal SecretKey.RetKey() throws a plain Exception, so no
            // instance is created without the expected key.
            if (String.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if (!SecretKey.RetKey().Equals(p_strkey))
            {
                throw new Exception();
            }
            m_UserList =new Dictionary<string,MailBoxrEntry >();
            m_ItemIdList_To_Resume=new Dictionary<string,List<string>>();
            // The parameter must actually be an O365CreateParams; any other subtype throws
            // InvalidCastException here. This constructor starts a fresh run with no saved state.
            O365CreateParams objO365Params = (O365CreateParams)p_objCreateInstanceParams;
            m_AdminUser = objO365Params.o365AdminID;
            m_AdminPass = objO365Params.O365AdminPassword;
            // This flag decides the scan path. When true, Scan iterates m_O365UserList with
            // impersonated connections; when false, it reads only the admin's own mailbox.
            m_isImpersonation = objO365Params.userImpersonation;
            m_O365UserList = objO365Params.o365UserList;

            m_DestinationTempPath = p_objCreateInstanceParams.m_strDestinationPath;

            m_IsDemo = p_objCreateInstanceParams.m_IsDemoVersion;

            m_GUID = Guid.NewGuid();
            // IsStop is reached through the type, so it is one flag shared by every reader in the
            // process. Creating a reader clears any stop left over from an earlier run.
            CommonFlags.IsStop = false;

            if (m_ObjOffice365Engine == null)
                m_ObjOffice365Engine = new Office365Engine();
        }

        /// <summary>
        /// This constructor will initialize the Office365 Connection Paramaters.
        /// </summary>
        /// <param name="p_objCreateInstanceParams"> Input reader connection paramaters.</param>
        /// <param name="p_strkey"> Input secret key to instanstiate the reader Class.</param>
        public Office365MailReader(CreateParam p_oParams, string p_strkey)
        {
            if (String.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }

            if (!SecretKey.RetKey().Equals(p_strkey))
            {
                throw new Exception();
            }

            if (m_ObjOffice365Engine == null)
                m_ObjOffice365Engine = new Office365Engine();
            m_UserList = new Dictionary<string, MailBoxrEntry>();
            m_ItemIdList_To_Resume = new Dictionary<string, List<string>>();

            // Resume path. The saved state file supplies the GUID, credentials, user list, folder
            // caches, resume ids and item-kind flags. Without a path, the instance starts with
            // empty caches and no credentials.
            if (!String.IsNullOrEmpty(p_oParams.m_strDeSerialiseFilePath))
            {
                DeSerialize(p_oParams.m_strDeSerialiseFilePath);
            }
        }

        #endregion

        /// <summary>
        /// Creates the reader and mailbox id for the given user.
        /// </summary>
        /// <param name="p_O365UserID">Office365 user id.</param>
        private void GenerateReaderAndMailboxId(string p_O365UserID)
        {
            MailboxID objMailboxID = null;
            try
            {
                // With an empty user id or no admin password, nothing is created and m_objMailbox
                // keeps its previous value, which may be null. ReadUserMailboxData still caches
                // and announces that value.
                if (String.IsNullOrEmpty(p_O365UserID))
                    return;
                if (String.IsNullOrEmpty(m_AdminPass))
                    return;
                // The reader GUID ties the mailbox to this reader, and a fresh GUID makes the
                // mailbox id unique for each call.
                objMailboxID = new MailboxID(m_GUID.ToString(), Guid.NewGuid().ToString());
                m_objMailbox = new TORTEZA.SysMessagingItems.Mailbox(objMailboxID, p_O365UserID);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->GenerateReaderAndMailboxId()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        #region Authenticate User

        /// <summary>
        /// This method will authenticate the User with given version.
        /// </summary>
        /// <param name="p_version"> input Exchnage server version specific to user.</param>
        /// <returns>true/false.</returns>
        public bool AuthenticateUserOfGivenVersion(Office365Engine.ExchangeServerVersion p_version)
        {
            try
            {
                if (m_ObjOffice365Engine == null) m_ObjOffice365Engine = new Office365Engine();

                // Removing each handler before adding it keeps exactly one subscription, even
                // though this method runs once for every Exchange version tried. The handlers
                // record failing user ids in m_wrongUserPasswordList and m_userNotFoundList.
                m_ObjOffice365Engine.InvalidCredentialsEvent -= new Office365Engine.InvalidCredentials(m_ObjOffice365Engine_InvalidCredentialsEvent);
                m_ObjOffice365Engine.UserNotFoundEvent -= new Office365Engine.UserNotFound(m_ObjOffice365Engine_UserNotFoundEvent);
                m_ObjOffice365Engine.InvalidCredentialsEvent += new Office365Engine.InvalidCredentials(m_ObjOffice365Engine_InvalidCredentialsEvent);
                m_ObjOffice365Engine.UserNotFoundEvent += new Office365Engine.UserNotFound(m_ObjOffice365Engine_UserNotFoundEvent);

                // Both branches require a non-empty admin name and password, and both pass the
                // admin as the target user and as the credential user; only the impersonation flag
                // differs. If either value is missing, m_objExchangeService keeps whatever
                // connection it already held, and the check below treats that connection as a
                // login.
                if (m_isImpersonation)
                {
                    if (!String.IsNullOrEmpty(m_AdminUser) && !String.IsNullOrEmpty(m_AdminPass) && !String.IsNullOrEmpty(m_AdminUser))
                        m_objExchangeService = m_ObjOffice365Engine.Authenticate(m_AdminUser, m_AdminUser, m_AdminPass, p_version, m_isImpersonation);
                }
                else
                {
                    if (!String.IsNullOrEmpty(m_AdminUser) && !String.IsNullOrEmpty(m_AdminPass))
                        m_objExchangeService = m_ObjOffice365Engine.Authenticate(m_AdminUser, m_AdminUser, m_AdminPass, p_version, m_isImpersonation);
                }

                if (m_objExchangeService != null)
                {
                    // KeepAlive reuses the HTTP connection across the many EWS requests that a
                    // scan makes.
                    m_objExchangeService.KeepAlive = true;
                    m_isLogin = true;

                    return m_isLogin;
                }
                else
                {
                    return m_isLogin = false;
                }

            }
            catch (Exception ee)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->AuthenticateUser()", ee);
                ExceptionLogger.logError("Stack Trace :: " + ee.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// To try authentication with an different Exchange version to test authentication.
        /// </summary>
        /// <param name="p_version">Exchange version</param>
        /// <param name="p_result">result of authenticate user</param>
        /// <returns></returns>
        private bool tryAuthentication(Office365Engine.ExchangeServerVersion p_version, out bool p_result)
        {
            // The return value means "try the next version", not success. It is true only when the
            // MsgFolderRoot bind (or the authentication itself) throws and a bind to Root then
            // throws as well. The login result is returned separately through p_result.
            bool bretval = false;
            p_result = false;
            try
            {
                p_result = AuthenticateUserOfGivenVersion(p_version);
                if (p_result && m_objExchangeService != null)
                {
                    // This bind checks that the connection works with this version. If it
                    // succeeds, the return value stays false and AuthenticateUser stops trying
                    // other versions.
                    Microsoft.Exchange.WebServices.Data.Folder rootfolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(m_objExchangeService, WellKnownFolderName.MsgFolderRoot);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->tryAuthentication() :: ", ex);
                ExceptionLogger.logError("Class-> " + m_ClassName + "->tryAuthentication()Stack Trace :: " + ex.StackTrace);
                try
                {
                    // When the MsgFolderRoot bind has failed, a working bind to Root is accepted
                    // as enough and no further version is tried.
                    Microsoft.Exchange.WebServices.Data.Folder rootfolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(m_objExchangeService, WellKnownFolderName.Root);
                    bretval = false;
                }
                catch (Exception ex1)
                {
                    ExceptionLogger.logError("Class-> " + m_ClassName + "->tryAuthentication() ::====WellKnownFolderName.Root==== ", ex1);
                    ExceptionLogger.logError("Class-> " + m_ClassName + "->tryAuthentication()Stack Trace :: " + ex1.StackTrace);
                    bretval = true;
                }
            }
            return bretval;
        }
        /// <summary>
        /// This method will authenticate user.with given credentials
        /// IF not successfull then will connect with differebt Exchange versions to test the authentication.
        /// </summary>
        /// <returns></returns>
        public bool AuthenticateUser()
        {
            bool bretval = false;
            bool bAuthentication = false;
            try
            {

                // Versions are tried newest first: Exchange2013, Exchange2010_SP2,
                // EXCHANGE2010SP1, EXCHANGE2010, then EXCHANGE2007SP1, each only while the
                // previous attempt asked to continue. The method returns the login flag of the
                // last attempt made. For example, if Exchange2013 authenticates and its bind
                // works, only that one attempt runs and its true is returned.
                bAuthentication = tryAuthentication(Office365Engine.ExchangeServerVersion.Exchange2013, out bretval);
                if (bAuthentication)
                {
                    ExceptionLogger.logError(":::::::::Authenticating with ExchangeServerVersion.Exchange2010_SP2::::::::");
                    bAuthentication = tryAuthentication(Office365Engine.ExchangeServerVersion.Exchange2010_SP2, out bretval);
                    if (bAuthentication)
                    {
                        ExceptionLogger.logError(":::::::::Authenticating with ExchangeServerVersion.Exchange2010_SP1::::::::");
                        bAuthentication = tryAuthentication(Office365Engine.ExchangeServerVersion.EXCHANGE2010SP1, out bretval);
                        if (bAuthentication)
                        {
                            ExceptionLogger.logError(":::::::::Authenticating with ExchangeServerVersion.Exchange2010::::::::");
                            bAuthentication = tryAuthentication(Office365Engine.ExchangeServerVersion.EXCHANGE2010, out bretval);
                        }
                        // This check is reached after the EXCHANGE2010 attempt either ran or was
                        // skipped because bAuthentication was already false. EXCHANGE2007SP1 is
                        // therefore the final fallback in the chain.
                        if (bAuthentication)
                        {
                            ExceptionLogger.logError(":::::::::Authenticating with ExchangeServerVersion.EXCHANGE2007SP1::::::::");
                            bAuthentication = tryAuthentication(Office365Engine.ExchangeServerVersion.EXCHANGE2007SP1, out bretval);
                        }
                    }

                }
            }
            catch (ServiceVersionException sv)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName, sv);
            }
            if (!bretval)
                ExceptionLogger.logError("Class-> " + m_ClassName + " :::: Final authentication failed.tried all exchange versions.");
            return bretval;
        }


        /// <summary>
        /// method to assign value to userlist collection
        /// </summary>
        /// <param name="office365UserId"></param>
        private void m_ObjOffice365Engine_UserNotFoundEvent(string office365UserId)
        {
            try
            {
                // Called by Office365Engine during Authenticate. Each user id is recorded only
                // once, however many version attempts report it.
                if (m_userNotFoundList != null)
                {
                    if (!m_userNotFoundList.Contains(office365UserId))
                        m_userNotFoundList.Add(office365UserId);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->m_ObjOffice365Engine_UserNotFoundEvent()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }

        }
        /// <summary>
        /// method to assign value to wrongUserPasswordList collection
        /// </summary>
        /// <param name="office365UserId"></param>
        private void m_ObjOffice365Engine_InvalidCredentialsEvent(string office365UserId)
        {
            try
            {
                // Uses the same pattern as the user-not-found handler, recording rejected
                // credentials in the public m_wrongUserPasswordList.
                if (m_wrongUserPasswordList != null)
                {
                    if (!m_wrongUserPasswordList.Contains(office365UserId))
                        m_wrongUserPasswordList.Add(office365UserId);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->m_ObjOffice365Engine_InvalidCredentialsEvent()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// This method will recursively iterated through all the folders and their sub folders. 
        /// Reads all the properties inside the folder.
        /// </summary>
        /// <param name="p_objFolder">Office365 root folder object.. </param>
        private void Getsubfolders(string folderID, Microsoft.Exchange.WebServices.Data.Folder p_objFolder, string ParentFolderPath, string p_ParentFolderId)
        {
            // Processes one folder level. It pages the child folders, registers new ones, reads
            // the items of the folders chosen by class, include list, item kinds and demo caps,
            // records completion or resume ids, and recurses into children. The folderID parameter
            // is not read; p_ParentFolderId becomes the parent id of newly registered children.
            FolderView objFolderView = null;
            Microsoft.Exchange.WebServices.Data.Folder p_objfold = null;
            List<Microsoft.Exchange.WebServices.Data.Folder> FoldersResultsCollection = null;
            ItemView objFetchItemView = null;
            string strFullFolderPath = null;
            string strParentFolderId = null;
            string strFolderFolderPath = null;
            string strFolderName = null;

            // Items are requested 200 per page, and each page is fully processed by
            // ExecuteItemList before the next one is fetched.
            int MAILS_TO_FETCH = 200;
            int mailReadingOffset = 0;
            bool moreMailsAvailable = true;

            bool folderAvailable = false;

            try
            {
                ExceptionLogger.logError(" In getsubfolders method :: ");
                // Every level checks the stop flag and the network first, so a stop or lost
                // connection unwinds the whole recursion without sending further requests.
                if (CommonFlags.IsStop)
                    return;
                if (!CheckInternetConnection())
                {
                    m_isNetConnection_notavailable = true;
                    return;
                }

                // Child folders are listed 1000 per FolderView page. For example, 2,300 children
                // take three calls, at offsets 0, 1000 and 2000, and the loop ends when
                // MoreAvailable is false.
                int TotalFolderToLastFolders = 1000;
                int folderOffset = 0;
                bool FoldermoreMailsAvailable = true;
                p_objfold = p_objFolder;
                FoldersResultsCollection = new List<Microsoft.Exchange.WebServices.Data.Folder>();

                #region  get Folder list

                while (FoldermoreMailsAvailable)
                {
                    try
                    {
                        FindFoldersResults FoldersResultsCollectionFinal = null;
                        objFolderView = new FolderView(TotalFolderToLastFolders, folderOffset);
                        if (objFolderView != null)
                        {
                            FoldersResultsCollectionFinal = p_objfold.FindFolders(objFolderView);
                            if (FoldersResultsCollectionFinal != null)
                                FoldersResultsCollection.AddRange(FoldersResultsCollectionFinal);

                            FoldermoreMailsAvailable = FoldersResultsCollectionFinal.MoreAvailable;

                            if (FoldermoreMailsAvailable)
                                folderOffset += TotalFolderToLastFolders;

                        }

                    }
                    catch (Exception ee)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + " getsubfolders:while reading folder list ", ee);
                        FoldermoreMailsAvailable = false;
                        ExceptionLogger.logError("Stack Trace :: " + ee.StackTrace);
                        // A failed listing ends the listing loop. A disconnect abandons this level
                        // entirely; any other error still processes the folders gathered so far.
                        if (IsConnectionDisconnectedExcpetion(ee))
                        {
                            m_ConnectionError = true;
                            return;
                        }
                    }
                }
                #endregion

                objFolderView = null;
                p_objfold = null;

                //----------------------------------
                //Start of read subfolders
                //---------------------------------
                foreach (Microsoft.Exchange.WebServices.Data.Folder objfold in FoldersResultsCollection)
                {
                    #region  get Folder detail
                    // Per-folder values are reset so nothing carries over from the previous
                    // sibling, including the page offset and the more-items flag.
                    strFolderFolderPath = null;
                    strFullFolderPath = null;
                    strParentFolderId = null;
                    strFolderName = null;
                    mailReadingOffset = 0;
                    moreMailsAvailable = true;


                    PropertyDefinitionBase[] mailpropertyset = new PropertyDefinitionBase[]{                       
					Microsoft.Exchange.WebServices.Data.ItemSchema.Id
			        };
                    FolderEntry objFolderEntry = null;

                    #endregion
                    try
                    {
                        if (CommonFlags.IsStop)
                        {
                            break;
                        }
                        if (!CheckInternetConnection())
                        {
                            m_isNetConnection_notavailable = true;
                            break;
                        }

                        #region extract FolderDetails
                        FolderID SysMsgFolderID = null;
                        // Each folder gets a new view, so its paging starts at offset 0.
                        objFetchItemView = new ItemView(MAILS_TO_FETCH, mailReadingOffset);
                        if (objfold != null)
                        {
                            // A folder already marked complete, in this run or in the state file,
                            // is not read again. Only its children are visited, with the stored
                            // model folder id passed as their parent. The continue also skips the
                            // recursion at the bottom of the loop.
                            if (m_UserList[m_objMailbox.m_strMailboxName].FolderList.ContainsKey(objfold.Id.ToString()))
                            {
                                if (m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].IsFolderDownloadCompleted)
                                {
                                    if (!CommonFlags.IsStop)
                                    {
                                        if (objfold.ChildFolderCount > 0)
                                        {
                                            strFolderFolderPath = ParentFolderPath + "\\" + objfold.DisplayName;
                                            strParentFolderId = m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].Folder_ID.m_strFolderID;
                                            Getsubfolders(objfold.Id.ToString(), objfold, strFolderFolderPath, strParentFolderId);
                                        }
                                        else
                                            ExceptionLogger.logError("Folder " + m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].FolderPath + "already completed::");
                                        continue;
                                    }
                                }
                            }
                            //---------------------------------------
                            // Folder event 
                            //----------------------------------------


                            try
                            {
                                // A new folder gets a fresh model FolderID under this mailbox and
                                // a path built from its parent's path. It is announced once
                                // through eGetFolder and recorded in FolderList, keyed by its EWS
                                // id. For example, parent path Top, folder Inbox and mailbox box
                                // give the relative path Top\Inbox and the full path
                                // \\box\Top\Inbox\; the announced folder path drops the trailing
                                // separator.
                                if (!m_UserList[m_objMailbox.m_strMailboxName].FolderList.ContainsKey(objfold.Id.ToString()))
                                {
                                    SysMsgFolderID = new FolderID(m_GUID.ToString(), m_objMailbox.m_objMailboxID.m_strMailboxID, Guid.NewGuid().ToString());
                                    strParentFolderId = p_ParentFolderId;
                                    strFolderName = objfold.DisplayName;
                                    strFolderFolderPath = ParentFolderPath + "\\" + strFolderName;
                                    strFullFolderPath = "\\\\" + m_objMailbox.m_strMailboxName + "\\" + strFolderFolderPath + "\\";


                                    // Registration needs both a parent id and a display name. A
                                    // folder with an empty name is neither announced nor added to
                                    // FolderList.
                                    if (SysMsgFolderID != null && !String.IsNullOrEmpty(strParentFolderId) && !String.IsNullOrEmpty(strFolderName))
                                    {
                                        TORTEZA.SysMessagingItems.Folder SysMsgFolder = new TORTEZA.SysMessagingItems.Folder(SysMsgFolderID, m_objMailbox.m_strMailboxName, strParentFolderId, strFolderName);
                                        SysMsgFolder.m_folderPath = strFullFolderPath.TrimEnd('\\');

                                        SetFolderType(ref SysMsgFolder, objfold);


                                        if (eGetFolder != null)
                                            eGetFolder(SysMsgFolder);

                                        objFolderEntry = new FolderEntry();
                                        objFolderEntry.Folder_id = objfold.Id.ToString();
                                        objFolderEntry.FolderPath = strFullFolderPath;
                                        objFolderEntry.Folder_ID = SysMsgFolderID;

                                        m_UserList[m_objMailbox.m_strMailboxName].FolderList.Add(objfold.Id.ToString(), objFolderEntry);
                                    }
                                }
                                else
                                {
                                    // A known but unfinished folder, as in a resumed run, reuses
                                    // its stored model id so items keep their original folder id,
                                    // and no folder event is raised again.
                                    strFolderFolderPath = ParentFolderPath + "\\" + objfold.DisplayName;
                                    strFullFolderPath = "\\\\" + m_objMailbox.m_strMailboxName + "\\" + strFolderFolderPath + "\\";
                                    SysMsgFolderID = m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].Folder_ID;
                                }
                            }
                            catch (Exception ex)
                            {
                                ExceptionLogger.logError("Class-> " + m_ClassName + "->getsubfolders():: Inside Foreach ::FolderEvent:: ", ex);
                                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                            }
                            //---------------------------------------

                            if (m_ConnectionError)
                            {
                                break;
                            }
                            if (!CheckInternetConnection())
                            {
                                m_isNetConnection_notavailable = true;
                                break;
                            }
                            #endregion

                            // Folders of these classes are never read: configuration, journal,
                            // task, sticky note and the special contact lists. They are marked
                            // complete in the else branch below, but their children are still
                            // visited.
                            if (objfold.FolderClass != "IPF.Configuration" &&
                                objfold.FolderClass != "IPF.Journal" &&
                                objfold.FolderClass != "IPF.Task" &&
                                objfold.FolderClass != "IPF.StickyNote" &&
                                objfold.FolderClass != "IPF.Contact.MOC.ImContactList" &&
                                objfold.FolderClass != "IPF.Contact.GalContacts" &&
                                objfold.FolderClass != "IPF.Contact.RecipientCache" &&
                                objfold.FolderClass != "IPF.Contact.MOC.QuickContacts"
                                )
                            {
                                #region Read Folder items
                                //--------------------
                                //Check include Folders
                                //--------------------

                                if (m_IsIncludeFolders)
                                {
                                    // The include list is compared with the full path, including
                                    // the leading \\mailbox part and the trailing separator, so
                                    // entries must use exactly that form. A folder that is not
                                    // listed is not read, but its children are still checked.
                                    if (!m_IncludeFolders.Contains(strFullFolderPath))
                                    {
                                        if (objfold.ChildFolderCount > 0)
                                            Getsubfolders(objfold.Id.ToString(), objfold, strFolderFolderPath, SysMsgFolderID.m_strFolderID);
                                        continue;
                                    }
                                }//--------------------------

                                // In demo mode, once a kind's cap has been reached, further
                                // folders of that kind are skipped. This skip needs the counter to
                                // equal the cap exactly; the page loop and the workers below also
                                // check the completion flags.
                                if (m_IsDemo && m_IsMailComplete && objfold.FolderClass == "IPF.Note" && m_MailCount == m_DemoMailCount)
                                {
                                    continue;
                                }

                                if (m_IsDemo && m_IsContactComplete && objfold.FolderClass == "IPF.Contact" && m_ContactCount == m_DemoItemCount)
                                {
                                    continue;
                                }
                                if (m_IsDemo && m_IsCalCompelte && (objfold.FolderClass == "IPF.Appointment" || objfold.FolderClass == "IPF.Appointment.Birthday") && m_CalCount == m_DemoItemCount)
                                {
                                    continue;
                                }

                                // Folders of a kind not selected for the scan are skipped, and
                                // unlike the include-list case their children are not visited,
                                // because continue also skips the recursion at the bottom.
                                if (!m_Calendar && (objfold.FolderClass == "IPF.Appointment" || objfold.FolderClass == "IPF.Appointment.Birthday"))
                                {
                                    continue;
                                }
                                if (!m_Contacts && objfold.FolderClass == "IPF.Contact")
                                {
                                    continue;
                                }
                                // m_Mails filters only the exact class IPF.Note. Folders with no
                                // class, or with any other class that is not a calendar or contact
                                // class, still reach ReadMails through ExecuteItemList.
                                if (!m_Mails && objfold.FolderClass == "IPF.Note")
                                {
                                    continue;
                                }

                                //------------------------------------
                                // All folder Item List
                                //------------------------------------
                                List<Item> ItemResults = new List<Item>();
                                #region Resume block

                                List<String> downloadedIDs = null;
                                SearchFilter.SearchFilterCollection Filter = null;
                                bool bDatecondition = false;
                                // The date filter applies only when both dates are set and neither
                                // equals the string form of DateTime.MinValue or
                                // DateTime.MaxValue. Convert.ToDateTime parses the stored strings
                                // with the current culture. The range is on DateTimeReceived, from
                                // 00:00:01 on the From day to 23:59:59 on the To day.
                                if (m_downloadParams != null)
                                {
                                    if (!String.IsNullOrEmpty(m_downloadParams.FromFilterDate) && !String.IsNullOrEmpty(m_downloadParams.ToFilterDate))
                                    {
                                        if (DateTime.MinValue.ToString() != m_downloadParams.FromFilterDate)
                                        {
                                            if (DateTime.MaxValue.ToString() != m_downloadParams.FromFilterDate)
                                            {
                                                if (DateTime.MinValue.ToString() != m_downloadParams.ToFilterDate)
                                                {
                                                    if (DateTime.MaxValue.ToString() != m_downloadParams.ToFilterDate)
                                                    {
                                                        bDatecondition = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (bDatecondition)
                                {
                                    PropertyDefinitionBase objPropertyDefinitionBase1 = Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived;
                                    PropertyDefinitionBase objPropertyDefinitionBase2 = Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived;
                                    SearchFilter objFilter1 = new SearchFilter.IsGreaterThanOrEqualTo(objPropertyDefinitionBase1, Convert.ToDateTime(m_downloadParams.FromFilterDate).ToString("yyyy-MM-ddT00:00:01"));
                                    SearchFilter objFilter2 = new SearchFilter.IsLessThanOrEqualTo(objPropertyDefinitionBase2, Convert.ToDateTime(m_downloadParams.ToFilterDate).ToString("yyyy-MM-ddT23:59:59"));
                                    Filter = new SearchFilter.SearchFilterCollection(LogicalOperator.And);
                                    Filter.Add(objFilter1);
                                    Filter.Add(objFilter2);
                                    folderAvailable = true;
                                }
                                else
                                    folderAvailable = false;
                                FindItemsResults<Item> FoldersResultsCollectionitem = null;
                                // If the network is lost here, the folder loop is left before any
                                // items are read, and this folder gets neither a completion mark
                                // nor a resume entry.
                                if (!CheckInternetConnection())
                                {
                                    m_isNetConnection_notavailable = true;
                                    break;
                                }

                                // m_CompletedList is set to null whenever a folder completes, so
                                // it is recreated here before the next folder's first page. The
                                // item-status callback appends downloaded ids to it.
                                if (m_CompletedList == null) m_CompletedList = new List<string>();

                                while (moreMailsAvailable)
                                {
                                    try
                                    {
                                        FoldersResultsCollectionitem = null;
                                        ItemResults = null;
                                        // The demo caps are checked before every page. Once the
                                        // mail cap is hit, any mail-type folder stops paging,
                                        // meaning one with no class or with a class other than the
                                        // calendar and contact classes; calendar and contact
                                        // folders stop on their own caps.
                                        if (objfold.FolderClass == null || objfold.FolderClass == "")
                                        {
                                            if (m_IsDemo && m_IsMailComplete)
                                            {
                                                break;
                                            }
                                        }
                                        if (objfold.FolderClass != "IPF.Appointment" && objfold.FolderClass != "IPF.Contact" && objfold.FolderClass != "IPF.Appointment.Birthday")
                                        {
                                            if (m_IsDemo && m_IsMailComplete)
                                            {
                                                break;
                                            }
                                        }
                                        if (objfold.FolderClass == "IPF.Appointment" || objfold.FolderClass == "IPF.Appointment.Birthday")
                                        {
                                            if (m_IsDemo && m_IsCalCompelte)
                                            {
                                                break;
                                            }
                                        }
                                        if (objfold.FolderClass == "IPF.Contact")
                                        {
                                            if (m_IsDemo && m_ContactCount >= m_DemoItemCount)
                                            {
                                                break;
                                            }
                                        }
                                        ItemResults = new List<Item>();
                                        if (CommonFlags.IsStop)
                                        {
                                            break;
                                        }
                                        // With the date filter, the server restricts the search;
                                        // without it, every item in the folder is listed.
                                        if (folderAvailable)
                                            FoldersResultsCollectionitem = objfold.FindItems(Filter, objFetchItemView);
                                        else
                                            FoldersResultsCollectionitem = objfold.FindItems(objFetchItemView);

                                        // When resuming, items whose UniqueId is in this folder's
                                        // saved id list are dropped from the page, so only items
                                        // not yet downloaded are read again. Paging still runs
                                        // through the whole folder.
                                        if (m_ItemIdList_To_Resume != null && m_ItemIdList_To_Resume.ContainsKey(objfold.Id.ToString()))
                                        {
                                            try
                                            {
                                                downloadedIDs = m_ItemIdList_To_Resume[objfold.Id.ToString()];

                                                ItemResults.AddRange(FoldersResultsCollectionitem.Items.Where(officeItem => !downloadedIDs.Contains(officeItem.Id.UniqueId)).ToList());
                                            }
                                            catch (Exception ev)
                                            {
                                                ExceptionLogger.logError("Class-> " + m_ClassName + " getsubfolders::While :: ResumeBlock ::", ev);
                                                ExceptionLogger.logError("Stack Trace :: " + ev.StackTrace);
                                            }
                                        }
                                        else
                                            ItemResults.AddRange(FoldersResultsCollectionitem);
                                        // This call returns only after every item of the page has
                                        // been handled by its worker.
                                        ExecuteItemList(objfold, strFullFolderPath, ItemResults, SysMsgFolderID);

                                        moreMailsAvailable = FoldersResultsCollectionitem.MoreAvailable;

                                        // The offset advances by the page size (0, 200, 400 and so
                                        // on) while the server reports more items.
                                        if (moreMailsAvailable)
                                            objFetchItemView.Offset += MAILS_TO_FETCH;
                                    }
                                    catch (ServiceRequestException)
                                    {
                                        // A ServiceRequestException ends paging and is treated as
                                        // a dropped connection for the rest of the run.
                                        m_ConnectionError = true;
                                        break;
                                    }
                                    catch (Exception ee)
                                    {
                                        ExceptionLogger.logError("Class-> " + m_ClassName + " getsubfolders:While reading list of folder items ", ee);
                                        moreMailsAvailable = false;
                                        ExceptionLogger.logError("Stack Trace :: " + ee.StackTrace);
                                        if (IsConnectionDisconnectedExcpetion(ee))
                                        {
                                            m_ConnectionError = true;
                                            break;
                                        }
                                    }
                                }
                                FoldersResultsCollectionitem = null;

                                #endregion
                                #endregion

                                #region Post Folder Items Completion
                                // A folder counts as done only if paging was not cut short by a
                                // stop, network loss or connection failure. It is then marked
                                // complete so later runs skip its items, its id list is discarded
                                // and any resume entry is removed. Otherwise the current id list
                                // is stored as the folder's resume entry, so a later run filters
                                // those ids out.
                                if (!CommonFlags.IsStop && !m_isNetConnection_notavailable && !m_ConnectionError)
                                {
                                    // to set folder complete becouse thre is not item in that folder 
                                    m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].IsFolderDownloadCompleted = true;

                                    if (m_CompletedList != null)
                                        m_CompletedList.Clear();
                                    m_CompletedList = null;

                                    if (m_ItemIdList_To_Resume.ContainsKey(objfold.Id.ToString()))
                                        m_ItemIdList_To_Resume.Remove(objfold.Id.ToString());
                                }
                                else
                                {
                                    if (!m_ItemIdList_To_Resume.ContainsKey(objfold.Id.ToString()))
                                        m_ItemIdList_To_Resume.Add(objfold.Id.ToString(), m_CompletedList);
                                    else
                                        m_ItemIdList_To_Resume[objfold.Id.ToString()] = m_CompletedList;
                                }
                                // Progress counts every folder that reached this point, whether or
                                // not it completed, as long as no stop was requested.
                                if (!CommonFlags.IsStop)
                                {
                                    this.m_FolderCompltedCNT++; // Calculate percentage for entire mailbox.
                                    calculatePercentage();
                                }
                                #endregion
                            }
                            else
                            {
                                // Folders of the skipped classes are marked complete at once, so
                                // resumed runs go straight to their children.
                                m_UserList[m_objMailbox.m_strMailboxName].FolderList[objfold.Id.ToString()].IsFolderDownloadCompleted = true;
                            }
                            //-------------------------------------
                            //end of all work for folder
                            //-------------------------------------
                            //sub folder recursion
                            if (!CommonFlags.IsStop) if (objfold.ChildFolderCount > 0)
                                Getsubfolders(objfold.Id.ToString(), objfold, strFolderFolderPath, SysMsgFolderID.m_strFolderID);
                        }
                    }
                    catch (Exception exx)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + "->getsubfolders():: Inside Foreach :: ", exx);
                        ExceptionLogger.logError("Stack Trace :: " + exx.StackTrace);
                    }
                    finally
                    {
                        // Forces a garbage collection after each folder, whether it was read,
                        // skipped or failed.
                        GC.Collect();
                    }
                }
                //----------------------------------
                //End of folders
                //---------------------------------
                ExceptionLogger.logError(" Out getsubfolders method :: ");
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->getsubfolders()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method reads the items of a folder according to its folder class.
        /// </summary>
        /// <param name="objfold"></param>
        /// <param name="FolderPath"></param>
        private void ExecuteItemList(Microsoft.Exchange.WebServices.Data.Folder objfold, string FolderPath, List<Item> itemList, FolderID SysMsgFolderID)
        {
            try
            {
                // Records the folder being read so it is saved with the state. GetFolderItems also
                // reads its items through this method.
                m_FolderID = objfold.Id.ToString();
                m_CurrentFolderPath = FolderPath;
                if (!CheckInternetConnection())
                {
                    m_isNetConnection_notavailable = true;
                    return;
                }

                if (m_ConnectionError) return;
                // Items are routed by folder class. No class, or any class other than
                // IPF.Appointment, IPF.Appointment.Birthday and IPF.Contact, goes to ReadMails, so
                // IPF.Contact with a suffix is read as mail. The two appointment classes go to
                // ReadCalendars and IPF.Contact to ReadContacts. An empty list does nothing.
                if (itemList != null && itemList.Count > 0)
                {
                    #region call the correct method according to Folder Class

                    if (objfold.FolderClass == null)
                    {
                        if (m_IsDemo && m_IsMailComplete)
                        {
                            return;
                        }
                        #region will call readmail method for Mails
                        ReadMails(itemList, SysMsgFolderID, FolderPath);
                        #endregion
                    }
                    else if (objfold.FolderClass != "IPF.Appointment" && objfold.FolderClass != "IPF.Contact" && objfold.FolderClass != "IPF.Appointment.Birthday")
                    {
                        if (m_IsDemo && m_IsMailComplete)
                        {
                            return;
                        }

                        #region will call readmail method for Mails
                        ReadMails(itemList, SysMsgFolderID, FolderPath);
                        #endregion
                    }
                    else if (objfold.FolderClass == "IPF.Appointment" || objfold.FolderClass == "IPF.Appointment.Birthday")
                    {
                        if (m_IsDemo && m_IsCalCompelte)
                        {
                            return;
                        }
                        #region Read calendar event
                        ReadCalendars(itemList, SysMsgFolderID, FolderPath);
                        #endregion
                    }
                    else if (objfold.FolderClass == "IPF.Contact")
                    {
                        if (m_IsDemo && m_ContactCount >= m_DemoItemCount)
                        {
                            return;
                        }
                        #region will call read contact method for Contcats
                        ReadContacts(itemList, SysMsgFolderID, FolderPath);
                        #endregion
                    }
                    #endregion
                    //---------------------------------------
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->ExecuteItemList()::", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        private void ReadContacts(List<Item> ItemResults, FolderID folderId, string p_FolderPath)
        {
            try
            {
                if (m_Attachmnets == null) m_Attachmnets = new Dictionary<string, AttachmentEntry>();
                if (ItemResults != null && ItemResults.Count > 0)
                {
                    ExceptionLogger.logError("Folder path ::" + p_FolderPath + "  Folder item count:: " + ItemResults.Count);
                    // A fresh unsignalled event for this batch; each worker sets it when it
                    // finishes.
                    m_ManualResetEvent = new ManualResetEvent(false);// then reset to set again and reset for next wait.
                    for (int i = 0; i < ItemResults.Count; i++)
                    {
                        try
                        {
                            if (m_IsDemo && m_ContactCount >= m_DemoItemCount)
                            {
                                break;
                            }

                            // Throttle. When this increment brings the count of unfinished workers
                            // to 2 or more, the loop waits for a worker to signal and then resets
                            // the event. For example, item 0 raises the count to 1 and starts at
                            // once; item 1 raises it to 2 and waits until item 0's worker
                            // decrements and signals. Contact workers therefore run roughly one or
                            // two at a time.
                            if (Interlocked.Increment(ref m_intThreadCounter) >= 2) //MAX_PENDING_WRITES)
                            {
                                m_ManualResetEvent.WaitOne();
                                m_ManualResetEvent.Reset();
                            }
                            if (!CheckInternetConnection())
                            {
                                LastErrorCode = ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                                m_isNetConnection_notavailable = true;
                                // The counter is forced to zero because this item was counted but
                                // will never start, so its increment would never be undone. This
                                // also lets the wait loop below finish instead of blocking.
                                m_intThreadCounter = 0;
                                break;
                            }

                            TheradData objThreadData = new TheradData();
                            objThreadData.p_obj_Item = ItemResults[i];
                            objThreadData.folderId = folderId;
                            objThreadData.p_FolderPath = p_FolderPath;
                            objThreadData.UserID = m_UserName;

                            // Each item runs on a thread-pool task, and the lambda captures this
                            // iteration's own objThreadData.
                            System.Threading.Tasks.Task.Factory.StartNew(() => FetchContacts(objThreadData));// FetchContacts
                            // The item-status callback sets this code when a worker fails after a
                            // connection error is already known. Once it is seen here, no further
                            // items are started.
                            if (LastErrorCode == ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadContacts():: Foreach::: ", ex);
                            ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                        }
                    }
                    // Waits for the remaining workers; each signal wakes the loop so it can
                    // recheck the counter.
                    while (m_intThreadCounter > 0)
                    {
                        try
                        {
                            m_ManualResetEvent.WaitOne();// wait for last tread
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadContacts():: Foreach::: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method call the logic to save calendar information to database.
        /// This is valid only for Office365 email.
        /// </summary>
        /// <param name="p_objFolder"> Office365 read folder.</param>
        private void ReadCalendars(List<Item> ItemResults, FolderID folderId, string p_FolderPath)
        {
            try
            {
                if (m_Attachmnets == null) m_Attachmnets = new Dictionary<string, AttachmentEntry>();

                if (ItemResults != null && ItemResults.Count > 0)
                {
                    ExceptionLogger.logError("Folder path ::" + p_FolderPath + "  Folder item count:: " + ItemResults.Count);
                    m_ManualResetEvent = new ManualResetEvent(false);// then reset to set again and reset for next wait.
                    for (int i = 0; i < ItemResults.Count; i++)
                    {
                        try
                        {
                            // Stops starting appointments once a worker has flagged the demo
                            // calendar cap as reached.
                            if (m_IsDemo && m_IsCalCompelte)
                            {
                                break;
                            }

                            if (Interlocked.Increment(ref m_intThreadCounter) >= 2) //MAX_PENDING_WRITES)
                            {
                                m_ManualResetEvent.WaitOne();
                                m_ManualResetEvent.Reset();
                            }
                            if (!CheckInternetConnection())
                            {
                                LastErrorCode = ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                                m_isNetConnection_notavailable = true;
                                m_intThreadCounter = 0;
                                break;
                            }

                            // Unlike ReadContacts, this loop checks the stop flag for every item.
                            // The counter is zeroed for the same reason as on network loss.
                            if (CommonFlags.IsStop)
                            {
                                m_intThreadCounter = 0;
                                break;
                            }

                            TheradData objThreadData = new TheradData();
                            objThreadData.p_obj_Item = ItemResults[i];
                            objThreadData.folderId = folderId;
                            objThreadData.p_FolderPath = p_FolderPath;
                            objThreadData.UserID = m_UserName;
                            System.Threading.Tasks.Task.Factory.StartNew(() => FetchCalendars(objThreadData));

                            if (LastErrorCode == ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadCalendars():: Foreach::: ", ex);
                            ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                        }
                    }
                    while (m_intThreadCounter > 0)
                    {
                        try
                        {
                            m_ManualResetEvent.WaitOne();// wait for last tread
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadCalendars()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// thif method is used to resume the dowload process if intrupted.
        /// </summary>
        /// <param name="p_O365FolderObj"> Folder details</param>
        /// <returns>SearchResult</returns>
        private List<Item> ResumeDownloading(Microsoft.Exchange.WebServices.Data.Folder p_O365FolderObj)
        {
            PropertyDefinitionBase objPropertyDefinitionBaseMailFolder = Microsoft.Exchange.WebServices.Data.ItemSchema.Id;
            FindItemsResults<Item> responseresult;// all mailbox folder. 
            List<String> Completeids = null;
            List<Item> rlitem = null;
            try
            {
                Completeids = m_ItemIdList_To_Resume[p_O365FolderObj.Id.ToString()];

                bool bMailsAvailable = true;
                int MAILS_TO_FETCH = 1000;
                int mailReadingOffset = 0;

                ItemView objFetchItemView = new ItemView(MAILS_TO_FETCH, mailReadingOffset);
                rlitem = new List<Item>();
                SearchFilter.SearchFilterCollection Filter = new SearchFilter.SearchFilterCollection(LogicalOperator.And);
                SearchFilter SFiler1 = null;
                SearchFilter SFilter2 = null;
                Filter = new SearchFilter.SearchFilterCollection(LogicalOperator.And);
                bool bDatecondition = false;
                if (m_downloadParams != null)
                {
                    if (!String.IsNullOrEmpty(m_downloadParams.FromFilterDate) && !String.IsNullOrEmpty(m_downloadParams.ToFilterDate))
                    {
                        if (DateTime.MinValue.ToString() != m_downloadParams.FromFilterDate)
                        {
                            if (DateTime.MaxValue.ToString() != m_downloadParams.FromFilterDate)
                            {
                                if (DateTime.MinValue.ToString() != m_downloadParams.ToFilterDate)
                                {
                                    if (DateTime.MaxValue.ToString() != m_downloadParams.ToFilterDate)
                                    {
                                        bDatecondition = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (bDatecondition)
                {
                    PropertyDefinitionBase objPropertyDefinitionBase1 = Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived;
                    PropertyDefinitionBase objPropertyDefinitionBase2 = Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived;
                    SFiler1 = new SearchFilter.IsGreaterThanOrEqualTo(objPropertyDefinitionBase1, Convert.ToDateTime(m_downloadParams.FromFilterDate).ToString("yyyy-MM-ddT00:00:01"));
                    SFilter2 = new SearchFilter.IsLessThanOrEqualTo(objPropertyDefinitionBase2, Convert.ToDateTime(m_downloadParams.ToFilterDate).ToString("yyyy-MM-ddT23:59:59"));
                    Filter.Add(SFiler1);
                    Filter.Add(SFilter2);
                }
                Completeids = Completeids.OrderBy(q => q).ToList();
                SearchFilter objIdFilter = new SearchFilter.IsGreaterThan(Microsoft.Exchange.WebServices.Data.ItemSchema.Id, Completeids[Completeids.Count - 1]);
                Filter.Add(objIdFilter);

                while (bMailsAvailable)
                {
                    try
                    {
                        responseresult = p_O365FolderObj.FindItems(objFetchItemView);
                        IEnumerable<Item> responses = responseresult.Items.SelectMany(f_Item => Completeids, (f_Item, id) => new { f_Item, id })
                                    .Where(t => t.f_Item.Id.UniqueId != t.id)
                                    .Select(t => t.f_Item);

                        rlitem.AddRange(responseresult.Items.Where(officeItem => !Completeids.Contains(officeItem.Id.UniqueId)).ToList());
                        if (rlitem != null)
                            rlitem.AddRange(responseresult);
                        //-------------------------------
                        //fetching mails in while loop is because of mails count per directory is 1000.
                        //-------------------------------
                        bMailsAvailable = responseresult.MoreAvailable;
                        //-------------------------------
                        //To ensure previous offset + 1000, as offset jumps to next offset
                        //-------------------------------
                        if (bMailsAvailable)
                            objFetchItemView.Offset += MAILS_TO_FETCH;
                        //
                        responseresult = null;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + " resumeDownloading():While reading list of folder ids in resume ", ex);
                        ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                        if (IsConnectionDisconnectedExcpetion(ex))
                        {
                            m_ConnectionError = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return rlitem;
        }

        /// <summary>
        /// Set the folder type according to the Folder class
        /// </summary>
        /// <param name="objSysMSgFolder"></param>
        /// <param name="objfold"></param>
        private void SetFolderType(ref TORTEZA.SysMessagingItems.Folder objSysMSgFolder, Microsoft.Exchange.WebServices.Data.Folder objfold)
        {
            try
            {
                // Any class not listed, including a null class and other subclasses, leaves
                // m_FolderType as the Folder constructor set it. Both spellings of the note class
                // map to ITEM, and the birthday calendar maps to APPOINTMENT.
                switch (objfold.FolderClass)
                {
                    case "IPF.NOTE":
                    case "IPF.Note":
                        objSysMSgFolder.m_FolderType = FolderType.ITEM;
                        break;
                    case "IPF.Appointment":
                        objSysMSgFolder.m_FolderType = FolderType.APPOINTMENT;
                        break;
                    case "IPF.Contact":
                        objSysMSgFolder.m_FolderType = FolderType.CONTACT;
                        break;
                    case "IPF.Configuration":
                        objSysMSgFolder.m_FolderType = FolderType.UNKNOWN;
                        break;
                    case "IPF.Contact.MOC.QuickContacts":
                        objSysMSgFolder.m_FolderType = FolderType.UNKNOWN;
                        break;
                    case "IPF.Contact.MOC.ImContactList":
                        objSysMSgFolder.m_FolderType = FolderType.UNKNOWN;
                        break;
                    case "IPF.Contact.GalContacts":
                        objSysMSgFolder.m_FolderType = FolderType.UNKNOWN;
                        break;
                    case "IPF.Contact.RecipientCache":
                        objSysMSgFolder.m_FolderType = FolderType.UNKNOWN;
                        break;
                    case "IPF.Journal":
                        objSysMSgFolder.m_FolderType = FolderType.JOURNAL;
                        break;
                    case "IPF.StickyNote":
                        objSysMSgFolder.m_FolderType = FolderType.STICKYNOTE;
                        break;
                    case "IPF.Task":
                        objSysMSgFolder.m_FolderType = FolderType.TASK;
                        break;
                    case "IPF.Appointment.Birthday":
                        objSysMSgFolder.m_FolderType = FolderType.APPOINTMENT;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->SetFolderType()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Calulate percentage of Mailbox downloading completion.
        /// The percentage is based on the no of folders completed.
        /// </summary>
        private void calculatePercentage()
        {
            try
            {
                // Progress is the number of folders finished divided by the number counted, as a
                // whole number. For example, 3 of 12 gives 25, and 1 of 3 gives 33.33, which
                // Convert.ToInt32 rounds to 33. Nothing is reported while either count is zero.
                if (m_FolderCompltedCNT != 0 && m_Foldercount != 0)
                {
                    int progress = Convert.ToInt32((m_FolderCompltedCNT / m_Foldercount) * 100);
                    if (eGetPercentage != null)
                        eGetPercentage(progress);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// This method return the last error code
        /// </summary>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public int GetLastErrorCode(out string ErrorMsg)
        {
            // Maps LastErrorCode to a message and its numeric value. Only SUCCESS,
            // ERROR_INVALID_USERNAMEORPASSWORD, STOPPED and UNKNOWN_ERROR are listed, so any other
            // code returns 0 with a null message. The ICloudReader version further down also
            // handles the connection and network codes.
            ErrorMsg = null;
            int returnvalue = 0;
            try
            {
                switch (this.LastErrorCode)
                {
                    case ErrorCode_Messages.SUCCESS:
                        ErrorMsg = " Download completed successfully.";
                        returnvalue = (int)ErrorCode_Messages.SUCCESS;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD:
                        ErrorMsg = " Incorrect password or Username entered. Please try again.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.STOPPED:
                        ErrorMsg = " Downloading stopped forcefully.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.STOPPED;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.UNKNOWN_ERROR:
                        ErrorMsg = " Unknown error.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.UNKNOWN_ERROR;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->GetLastErrorCode()", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            return returnvalue;
        }
        /// <summary>
        /// This method checks for exception when connection of exchange services is disconnected
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool IsConnectionDisconnectedExcpetion(Exception p)
        {
            // The match is on the runtime type's full name, so only exceptions whose type name
            // contains ServiceRequestException count, not other EWS exceptions. A match also sets
            // m_ConnectionError as a side effect.
            if (p.GetType().ToString().Contains("Microsoft.Exchange.WebServices.Data.ServiceRequestException"))
            {
                m_ConnectionError = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Read Mail items

        /// <summary>
        /// This method reads the mail items of a folder in parallel.
        /// </summary>
        private void ReadMails(List<Item> ItemResults, FolderID folderId, string p_FolderPath)
        {

            try
            {
                if (m_Attachmnets == null) m_Attachmnets = new Dictionary<string, AttachmentEntry>();
                if (ItemResults != null && ItemResults.Count > 0)
                {
                    m_ManualResetEvent = new ManualResetEvent(false);// then reset to set again and reset for next wait.

                    // Up to m_MaxThreadCount items are processed at once. Unlike the contact and
                    // calendar paths, Parallel.ForEach blocks until every iteration has ended, and
                    // each iteration runs FetchO365Mails synchronously.
                    int MaxDegreeOfParallelism = m_MaxThreadCount;
                    var options = new ParallelOptions { MaxDegreeOfParallelism = MaxDegreeOfParallelism };
                    #region Parrallel

                    // Iterating over indexes rather than the items themselves lets each iteration
                    // pick its item by position.
                    var rangePartitioner = Enumerable.Range(0, ItemResults.Count);
                    int f_TmpCounter = 0;
                    Parallel.ForEach(rangePartitioner, options, (jobNr, state) =>
                       {
                           // Break still runs any lower index that has not started yet, and each
                           // of those returns at this same check. Stop, used below, ends the loop
                           // as soon as possible.
                           if (m_IsDemo && m_IsMailComplete)
                           {
                               ExceptionLogger.logError("XXXXXXXXXXX Demo Version EMail Completed. XXXXXXXXXXX");
                               state.Break();
                               return;
                           }
                           #region
                           // About every 500 processed items, a full garbage collection runs. All
                           // iterations share this counter without synchronization, so the spacing
                           // is approximate.
                           if (f_TmpCounter >= 500)
                           {
                               f_TmpCounter = 0;
                               try
                               {
                                   System.GC.Collect();
                               }
                               catch (Exception) { }
                           }
                           #endregion


                           // A network check, which is one DNS lookup, runs before every mail
                           // item.
                           if (!CheckInternetConnection())
                           {
                               LastErrorCode = ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                               m_isNetConnection_notavailable = true;
                               state.Stop();
                               return;
                           }

                           if (CommonFlags.IsStop)
                           {
                               state.Stop();
                               return;
                           }
                           // Incremented before the fetch and decremented in the finally block of
                           // FetchO365Mails, so when Parallel.ForEach returns the counter is
                           // normally back at zero and the wait below ends at once.
                           Interlocked.Increment(ref m_intThreadCounter);

                           // The thread data is disposed after the synchronous fetch; disposing
                           // only clears its references.
                           using (TheradData objThreadData = new TheradData())
                           {
                               objThreadData.p_obj_Item = ItemResults[jobNr];
                               objThreadData.folderId = folderId;
                               objThreadData.p_FolderPath = p_FolderPath;
                               objThreadData.UserID = m_UserName;

                               FetchO365Mails(objThreadData);
                           }
                           f_TmpCounter++;
                       });
                    #endregion
                    while (m_intThreadCounter > 0)
                    {
                        try
                        {
                            m_ManualResetEvent.WaitOne();
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->readItems()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                System.GC.Collect();
            }
        }
        #endregion


        /// <summary>
        /// Carries one item and its folder context to a worker. Dispose only drops the object's
        /// references; it does not release the EWS item.
        /// </summary>
        internal class TheradData : IDisposable
        {
            private Item _p_obj_Item;
            private FolderID _folderId;
            private string _p_FolderPath;
            private string _MailId;
            private string _UserID;
            public Item p_obj_Item
            {
                get { return _p_obj_Item; }
                set { _p_obj_Item = value; }
            }
            public FolderID folderId
            {
                get { return _folderId; }
                set { _folderId = value; }
            }
            public string p_FolderPath
            {
                get { return _p_FolderPath; }
                set { _p_FolderPath = value; }
            }
            public string MailId
            {
                get { return _MailId; }
                set { _MailId = value; }
            }
            public string UserID
            {
                get { return _UserID; }
                set { _UserID = value; }
            }
            public void Dispose()
            {
                try
                {
                    if (this != null)
                    {
                        p_obj_Item = null;
                        folderId = null;
                        p_FolderPath = null;
                        MailId = null;
                        UserID = null;
                    }
                }
                catch (Exception) { }
            }
        }
        internal class TheradAttachmentData
        {
            public String attachmentName;
            public String tmppath;
            public FileAttachment objFileAttach;
            public TORTEZA.SysMessagingItems.Attachment attachment;
            public string username;
            public AttachmentID objAttachID;
        }




        internal void FetchContacts(object p_threadData)
        {
            // Runs on a pool task for each contact item. Every path, including the early returns,
            // leaves through the finally block, which decrements the worker counter and signals
            // ReadContacts.
            TheradData objThreadData = (TheradData)p_threadData;
            DownloadO365Mails objMailDownload = null;

            try
            {
                if (CommonFlags.IsStop) return;
                objMailDownload = new DownloadO365Mails();
                // Removing each handler before adding it leaves one subscription on this new
                // downloader. Item status feeds m_CompletedList, attachment entries feed
                // m_Attachmnets, and found contacts go to f_objDownloadMail_eveContactfound.
                objMailDownload.eventUpdateDownloadedItemsID -= new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                objMailDownload.eventUpdateDownloadedItemsID += new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                objMailDownload.eventUpdateAttachmentEntry -= new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                objMailDownload.eventUpdateAttachmentEntry += new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                objMailDownload.eveContactfound -= new DownloadO365Mails.ContactFound(f_objDownloadMail_eveContactfound);
                objMailDownload.eveContactfound += new DownloadO365Mails.ContactFound(f_objDownloadMail_eveContactfound);
                // The downloader receives the scan parameters, the temp folder and the current
                // reader and mailbox ids, so the items it produces carry them.
                objMailDownload.m_downloadParams = m_downloadParams;
                objMailDownload.m_DestinationTempPath = m_DestinationTempPath;
                objMailDownload.m_GUID = m_GUID;
                objMailDownload.m_strMailboxID = m_objMailbox.m_objMailboxID.m_strMailboxID;
                objMailDownload.m_strReaderID = m_objMailbox.m_objMailboxID.m_strReaderID;

                Item p_obj_Item = objThreadData.p_obj_Item;
                string p_FolderPath = objThreadData.p_FolderPath;
                FolderID folderId = objThreadData.folderId;
                string MailId = objThreadData.MailId;
                string UserID = objThreadData.UserID;
                // The worker that finds the contact cap reached sets m_IsContactComplete;
                // ReadContacts itself compares the count directly.
                if (m_IsDemo && m_ContactCount >= m_DemoItemCount)
                {
                    m_IsContactComplete = true;
                    return;
                }

                // Contact groups and single contacts use different downloader calls, chosen by the
                // item's runtime type name.
                if (p_obj_Item.GetType().Name == "ContactGroup")
                    objMailDownload.RetriveContactgroup(p_obj_Item, folderId, p_FolderPath, m_objExchangeService, UserID);
                else
                    objMailDownload.RetriveContact(p_obj_Item, folderId, p_FolderPath, m_objExchangeService, UserID);

            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->FetchContacts()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                Interlocked.Decrement(ref m_intThreadCounter);
                m_ManualResetEvent.Set(); // Release the parent thread.
            }
        }
        private void f_objDownloadMail_eveContactfound(object P_ContactItem)
        {
            // Dispatches on the runtime type name. The contact count is incremented on every call,
            // whatever type arrived, and the demo cap is checked against that count.
            if (P_ContactItem.GetType().Name == "DistListItem")
            {
                if (eventDistListFound != null)
                    eventDistListFound((DistListItem)P_ContactItem);
            }
            else if (P_ContactItem.GetType().Name == "ContactItem")
            {
                if (eventContactFound != null)
                    eventContactFound((ContactItem)P_ContactItem);

            }
            Interlocked.Increment(ref m_ContactCount);
        }
        #region Create Calendar

        public void FetchCalendars(object p_ThreadData)
        {
            // Calendar counterpart of FetchContacts: a demo cap check, a new downloader wired to
            // the same status and attachment callbacks, then one appointment retrieval. The
            // finally block unsubscribes the two callbacks, decrements the counter and signals
            // ReadCalendars.
            TheradData objThreadData = (TheradData)p_ThreadData;

            bool bAPPretrived = false;
            DownloadO365Mails objMailDownload = null;

            try
            {
                if (m_IsDemo && m_CalCount >= m_DemoItemCount)
                {
                    m_IsCalCompelte = true;
                    return;
                }
                objMailDownload = new DownloadO365Mails();
                objMailDownload.eventUpdateDownloadedItemsID -= new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                objMailDownload.eventUpdateDownloadedItemsID += new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                objMailDownload.eventUpdateAttachmentEntry -= new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                objMailDownload.eventUpdateAttachmentEntry += new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                objMailDownload.eveCalendarFound -= new DownloadO365Mails.CalendarFound(f_objDownloadMail_eveCalendarFound);
                objMailDownload.eveCalendarFound += new DownloadO365Mails.CalendarFound(f_objDownloadMail_eveCalendarFound);
                objMailDownload.m_downloadParams = m_downloadParams;
                objMailDownload.m_DestinationTempPath = m_DestinationTempPath;
                objMailDownload.m_GUID = m_GUID;
                objMailDownload.m_strMailboxID = m_objMailbox.m_objMailboxID.m_strMailboxID;
                objMailDownload.m_strReaderID = m_objMailbox.m_objMailboxID.m_strReaderID;

                Item p_obj_Item = objThreadData.p_obj_Item;
                string p_FolderPath = objThreadData.p_FolderPath;
                FolderID folderId = objThreadData.folderId;
                string MailId = objThreadData.MailId;
                string UserID = objThreadData.UserID;
                // The returned flag is not read. Results reach this class through the status and
                // calendar callbacks instead.
                bAPPretrived = objMailDownload.RetriveO365Appointment(p_obj_Item, folderId, p_FolderPath, m_objExchangeService, UserID);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->FetchCalendars()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                if (objMailDownload != null)
                {
                    objMailDownload.eventUpdateDownloadedItemsID -= new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                    objMailDownload.eventUpdateAttachmentEntry -= new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                }
                Interlocked.Decrement(ref m_intThreadCounter); // Decrement counter.
                m_ManualResetEvent.Set(); // Release the parent thread.
            }

        }

        private void f_objDownloadMail_eveCalendarFound(AppointmentItem Appointment)
        {
            try
            {
                // The appointment is passed on as an object, together with its subject and the
                // current user. The calendar count is incremented only if raising the event did
                // not throw.
                object AppointmentObj = new object();
                AppointmentObj = Appointment;
                if (eveCalendarEntry != null)
                    eveCalendarEntry(AppointmentObj, Appointment.Subject, m_UserName);
                Interlocked.Increment(ref m_CalCount);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->_eventUpdateAttachmentEntry()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        #endregion

        #region Create Mails

        /// <summary>
        /// Retrive all the mails properties and attachments in every single thread.
        /// </summary>
        /// <param name="p_ThreadData"></param>
        public void FetchO365Mails(object p_ThreadData)
        {
            // Runs synchronously inside one ReadMails iteration. The downloader exists only within
            // the using block, and its mail, status and attachment events are wired to this
            // class's callbacks before RetriveO365MailValues runs.
            TheradData objThreadData = (TheradData)p_ThreadData;
            bool bMailretrived = false;
            DownloadO365Mails objMailDownload = null;
            Item p_obj_Item = null;
            string p_FolderPath = null;
            FolderID folderId = null;
            string MailId = null;
            string UserID = null;
            try
            {
                // The worker that finds the mail cap reached sets m_IsMailComplete, and ReadMails
                // and Getsubfolders then stop on that flag. The early return still passes through
                // the finally block, so the counter stays balanced.
                if (m_IsDemo && m_MailCount >= m_DemoMailCount)
                {
                    m_IsMailComplete = true;
                    return;
                }
                using (objMailDownload = new DownloadO365Mails())
                {
                    objMailDownload.m_downloadParams = m_downloadParams;
                    objMailDownload.m_DestinationTempPath = m_DestinationTempPath;
                    objMailDownload.m_GUID = m_GUID;
                    objMailDownload.m_strMailboxID = m_objMailbox.m_objMailboxID.m_strMailboxID;
                    objMailDownload.m_strReaderID = m_objMailbox.m_objMailboxID.m_strReaderID;
                    p_obj_Item = objThreadData.p_obj_Item;
                    p_FolderPath = objThreadData.p_FolderPath;
                    folderId = objThreadData.folderId;
                    MailId = objThreadData.MailId;
                    UserID = objThreadData.UserID;

                    objMailDownload.eventMail -= new DownloadO365Mails.MailFound(f_objDownloadMail_eGetMail);
                    objMailDownload.eventMail += new DownloadO365Mails.MailFound(f_objDownloadMail_eGetMail);
                    objMailDownload.eventUpdateDownloadedItemsID -= new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                    objMailDownload.eventUpdateDownloadedItemsID += new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                    objMailDownload.eventUpdateAttachmentEntry -= new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                    objMailDownload.eventUpdateAttachmentEntry += new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);

                    bMailretrived = objMailDownload.RetriveO365MailValues(p_obj_Item, folderId, p_FolderPath, UserID);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->fetchO365Mails()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                // These unsubscriptions run after the using block has already disposed the
                // downloader.
                if (objMailDownload != null)
                {
                    objMailDownload.eventMail -= new DownloadO365Mails.MailFound(f_objDownloadMail_eGetMail);
                    objMailDownload.eventUpdateDownloadedItemsID -= new DownloadO365Mails.UpdateDownloadedItemsID(_eventO365ItemStatus);
                    objMailDownload.eventUpdateAttachmentEntry -= new DownloadO365Mails.UpdateAttachmentEntry(_eventUpdateAttachmentEntry);
                }
                p_obj_Item = null;
                p_FolderPath = null;
                folderId = null;
                MailId = null;
                UserID = null;
                objMailDownload = null;
                objThreadData = null;
                // Undoes the increment made in ReadMails and wakes any wait on the event.
                Interlocked.Decrement(ref m_intThreadCounter); // Decrement counter.
                m_ManualResetEvent.Set(); // Release the parent thread.
            }
        }
        private void f_objDownloadMail_eGetMail(Mail p_obj)
        {
            Mail objMessge = null;
            try
            {
                // Subscribers receive a copy made by Mail.Clone, because the downloader's instance
                // is disposed in the finally block whatever happens. The mail count then feeds the
                // demo cap.
                objMessge = new Mail();

                objMessge.Clone((object)p_obj);
                if (eGetMail != null)
                    eGetMail(objMessge);
                Interlocked.Increment(ref m_MailCount);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->f_objDownloadMail_eGetMail()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                try
                {
                    p_obj.Dispose();
                }
                catch (Exception) { }
                p_obj = null;
                objMessge = null;
            }
        }

        #endregion

        private void _eventUpdateAttachmentEntry(string p_AttacmentID, AttachmentEntry p_AttachmentEntry)
        {
            try
            {
                if (m_Attachmnets != null)
                {
                    // Worker threads call this concurrently, so the dictionary write is locked.
                    // Add throws on a duplicate attachment id; that exception is caught and
                    // logged, and the first entry stays.
                    lock (ObjLock) m_Attachmnets.Add(p_AttacmentID, p_AttachmentEntry);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->_eventUpdateAttachmentEntry()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                p_AttacmentID = null;
                p_AttachmentEntry = null;
            }
        }

        /// <summary>
        /// This method get the status of email items retrival.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="strEmailMSGID"></param>
        private void _eventO365ItemStatus(bool status, string strEmailMSGID)
        {
            try
            {
                // On success, the item id is added under the lock to m_CompletedList, which
                // becomes the folder's resume list if the folder is interrupted. On failure, the
                // error code changes only when a connection error is already known; the Read*
                // loops stop starting items once they see that code.
                if (status)
                    lock (ObjLock) m_CompletedList.Add(strEmailMSGID.ToString()); // Keep track the item id in case of resume or suspend.
                else // means error occured.
                {
                    if (m_ConnectionError)
                    {
                        LastErrorCode = ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->_eventO365ItemStatus()::  ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        #region Read User Mailbox Data
        /// <summary>
        /// This method will be used to read the user mailbox.
        /// Initialization of all value related to user will be done in this method.
        /// </summary>
        /// <param name="p_O365UserID"> Office365 user id to be downloaded.. </param>
        public void ReadUserMailboxData(string p_O365UserID)
        {
            Microsoft.Exchange.WebServices.Data.Folder Folder = null;
            string strParentFolderId = null;
            string strFolderName = null;
            string strFolderFolderPath = null;
            MailBoxrEntry objMaibBoxEntry = null;
            FolderEntry objFolderEntry = null;
            ExceptionLogger.logError("In ReadUserMailboxData");
            try
            {
                #region Initiallze The core constriants
                try
                {
                    // A missing or non-numeric MaxDegreeOfParallelism setting throws here and
                    // falls back to 20.
                    m_MaxThreadCount = Convert.ToInt32(ConfigurationManager.AppSettings["MaxDegreeOfParallelism"].ToString());
                }
                catch (Exception)
                {
                    m_MaxThreadCount = 20;
                }

                #endregion
                if (m_UserList != null)
                    ExceptionLogger.logError("User List count is ::" + m_UserList.Count);
                if (m_objExchangeService != null)
                {
                    // A user seen before, in this run or in the state file, reuses its stored
                    // mailbox so its ids stay stable. A new user gets a new mailbox, announced
                    // through eGetMailbox and cached under the user id. Getsubfolders later looks
                    // the entry up by m_objMailbox.m_strMailboxName, so that name must equal this
                    // user id.
                    if (m_UserList.ContainsKey(p_O365UserID))
                    {
                        m_objMailbox = m_UserList[p_O365UserID].mailbox;
                    }
                    else
                    {
                        #region Generate the reader and mailbox id
                        GenerateReaderAndMailboxId(p_O365UserID);
                        #endregion
                        if (eGetMailbox != null)
                            eGetMailbox(m_objMailbox);
                        objMaibBoxEntry = new MailBoxrEntry();
                        objMaibBoxEntry.mailbox = m_objMailbox;
                        m_UserList.Add(p_O365UserID, objMaibBoxEntry);
                    }

                    if (!CheckInternetConnection())
                    {
                        m_isNetConnection_notavailable = true;
                        return;
                    }
                    #region Get the Root folder
                    // MsgFolderRoot is the top of the user's visible folders; if it throws
                    // ServiceVersionException, the bind falls back to Root.
                    try
                    {
                        if (!CommonFlags.IsStop)
                            Folder = Microsoft.Exchange.WebServices.Data.Folder.Bind(m_objExchangeService, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.MsgFolderRoot);
                    }
                    catch (ServiceVersionException)
                    {
                        try
                        {
                            if (!CommonFlags.IsStop)
                                Folder = Microsoft.Exchange.WebServices.Data.Folder.Bind(m_objExchangeService, Microsoft.Exchange.WebServices.Data.WellKnownFolderName.Root);
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadUserMailboxData::======ServiceVersionException=====:: ", ex);
                            ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                            if (IsConnectionDisconnectedExcpetion(ex))
                            {
                                m_ConnectionError = true;
                                return;
                            }
                        }
                    }
                    catch (ServiceRemoteException srveex)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadUserMailboxData:: ServiceRemoteException ::", srveex);
                        ExceptionLogger.logError("Stack Trace :: " + srveex.StackTrace);
                        // A remote error saying the SMTP address has no mailbox is reported as
                        // invalid credentials. Other remote errors leave the code unchanged, and
                        // the read ends with no folder.
                        if (srveex.Message.Contains("The SMTP address has no mailbox associated with it."))
                            LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                    }
                    catch (Exception exx)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + "->ReadUserMailboxData::  ", exx);
                        ExceptionLogger.logError("Stack Trace :: " + exx.StackTrace);
                        if (IsConnectionDisconnectedExcpetion(exx))
                        {
                            m_ConnectionError = true;
                            return;
                        }
                    }
                    #endregion
                    FolderID objFolderid = null;
                    // Only a root with children is walked. On a fresh run the folders are counted
                    // first for progress; a restart skips the count and keeps m_Foldercount as it
                    // is.
                    if (Folder != null && Folder.ChildFolderCount > 0)
                    {
                        if (!m_isRestart && m_Foldercount == 0)
                            getFolderCount(Folder);

                        //---------------------------------------
                        // Folder event 
                        //----------------------------------------
                        try
                        {
                            // The root is registered like any other folder: a new model id whose
                            // parent is the mailbox id, the path \\mailbox\RootName\, and one
                            // eGetFolder event. A known root reuses its stored id. The walk below
                            // then starts with the root's display name as the relative path of its
                            // children.
                            if (!m_UserList[m_objMailbox.m_strMailboxName].FolderList.ContainsKey(Folder.Id.ToString()))
                            {
                                objFolderid = new FolderID(m_GUID.ToString(), m_objMailbox.m_objMailboxID.m_strMailboxID, Guid.NewGuid().ToString());
                                strParentFolderId = m_objMailbox.m_objMailboxID.m_strMailboxID;
                                strFolderName = Folder.DisplayName;
                                strFolderFolderPath = Folder.DisplayName;
                                strFolderFolderPath = "\\\\" + m_objMailbox.m_strMailboxName + "\\" + strFolderFolderPath + "\\";


                                if (objFolderid != null && !String.IsNullOrEmpty(strParentFolderId) && !String.IsNullOrEmpty(strFolderName))
                                {
                                    TORTEZA.SysMessagingItems.Folder objClsFolder = new TORTEZA.SysMessagingItems.Folder(objFolderid, m_objMailbox.m_strMailboxName, strParentFolderId, strFolderName);
                                    objClsFolder.m_folderPath = strFolderFolderPath.TrimEnd('\\');

                                    objFolderEntry = new FolderEntry();
                                    objFolderEntry.Folder_id = Folder.Id.ToString();
                                    objFolderEntry.FolderPath = strFolderFolderPath;
                                    objFolderEntry.Folder_ID = objFolderid;

                                    if (!m_UserList[m_objMailbox.m_strMailboxName].FolderList.ContainsKey(Folder.Id.ToString()))
                                    {
                                        m_UserList[m_objMailbox.m_strMailboxName].FolderList.Add(Folder.Id.ToString(), objFolderEntry);
                                    }

                                    if (eGetFolder != null)
                                        eGetFolder(objClsFolder);
                                }
                            }
                           else
                            {
                                strFolderName = Folder.DisplayName;

                                objFolderid = m_UserList[m_objMailbox.m_strMailboxName].FolderList[Folder.Id.ToString()].Folder_ID;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.logError("Class-> " + m_ClassName + "-> ReadUserMailboxData() :: FolderEvent:: ", ex);
                            ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                        }
                        //---------------------------------------

                        if (!CommonFlags.IsStop)
                            Getsubfolders(Folder.Id.ToString(), Folder, strFolderName, objFolderid.m_strFolderID);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> ReadUserMailboxData() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                ExceptionLogger.logError("Out ReadUserMailboxData");
                // The completion event is raised on every exit, including early returns and
                // failures, with whatever error code is current at that moment.
                ClsMailboxCompletion objMaibBoxCompletion = new ClsMailboxCompletion();
                objMaibBoxCompletion.UserName = p_O365UserID;
                objMaibBoxCompletion.ErrorCode = LastErrorCode.GetHashCode();
                if (eventMailboxCompletion != null)
                    eventMailboxCompletion(objMaibBoxCompletion);
            }
        }
        #endregion
        /// <summary>
        /// This method will recursively iterate through all the folders and their sub-folders.
        /// This method only count the no of folders inside the user Matilbox Root folder & their sub folders. Recursively.
        /// The main reason is to count the no of folders in the mailbox to calculate the percentage of scanning.
        /// </summary>
        /// <param name="p_objFolder">Office365 sub-folder object.</param>
        private void getFolderCount(Microsoft.Exchange.WebServices.Data.Folder f_ParentFolder)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Folder objFolder = f_ParentFolder;
                // Counts readable folders for the progress figure, recursing into children.
                // FolderView with int.MaxValue asks for all children in one request. Folders of
                // the skipped classes, folders with no class, and folders of an unselected
                // calendar or contact kind are not counted, and their subfolders are not visited.
                // Any failure leaves the count as far as it got.
                FolderView fview = new FolderView(int.MaxValue);
                if (CommonFlags.IsStop)
                    return;
                FindFoldersResults FoldersResultsCollection = objFolder.FindFolders(fview);

                foreach (Microsoft.Exchange.WebServices.Data.Folder objfold in FoldersResultsCollection)
                {
                    try
                    {
                        if (objfold.FolderClass != "IPF.Configuration" &&
                            objfold.FolderClass != "IPF.Journal" &&
                            objfold.FolderClass != "IPF.Task" &&
                            objfold.FolderClass != "IPF.StickyNote" &&
                            objfold.FolderClass != "IPF.Contact.MOC.ImContactList" &&
                            objfold.FolderClass != "IPF.Contact.GalContacts" &&
                            objfold.FolderClass != "IPF.Contact.RecipientCache" &&
                            objfold.FolderClass != "IPF.Contact.MOC.QuickContacts" &&
                            objfold.FolderClass != "" && objfold.FolderClass != null
                            )
                        {
                            if (CommonFlags.IsStop)
                            {
                                break;
                            }
                            if (!m_Calendar &&
                            objfold.FolderClass == "IPF.Appointment")
                            {
                                continue;
                            }
                            if (!m_Contacts &&
                            objfold.FolderClass == "IPF.Contact")
                            {
                                continue;
                            }
                            m_Foldercount++;
                            if (objfold.ChildFolderCount > 0)
                                getFolderCount(objfold);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restarts the download of the mailboxes.
        /// </summary>
        /// <returns>true if the process was stopped.</returns>
        public bool Resume()
        {
            // Follows the same flow as the ICloudReader Resume below, but without its error-code
            // handling or stop handshake. It returns the stop flag, so true means the run was
            // stopped, not that it succeeded.
            CommonFlags.IsStop = false;
            try
            {
                bool bConnect = false;
                bConnect = AuthenticateUser();
                if (bConnect && m_O365UserList != null && m_O365UserList.Count > 0)
                {
                    // m_isRestart stops ReadUserMailboxData from counting the folders again.
                    m_isRestart = true;
                    IterateO365UserList();
                }
                else
                {
                    m_isRestart = true;
                    if (bConnect && m_objExchangeService != null)
                        ReadUserMailboxData(m_AdminUser);
                    else
                        LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> Resume() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            return CommonFlags.IsStop;
        }

        /// <summary>
        /// Restores the reader state from the given file.
        /// </summary>
        /// <param name="p_strDeSerialiseFilePath">Path of the saved state.</param>
        /// <returns>true/false.</returns>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            // Reads the state written by Serialize field by field, in exactly the same order.
            // Adding, removing or reordering a field in one method without the other misaligns
            // every later field, and the casts throw. Any failure is logged and returns false,
            // possibly after some fields have already been replaced.
            FileStream objStream = null;
            try
            {
                ExceptionLogger.logError("----In DeSerialize ");
                BinaryFormatter objFormatter = null;
                // A missing path or file returns false and leaves the state untouched.
                if (String.IsNullOrEmpty(p_strDeSerialiseFilePath))
                    return false;
                if (!File.Exists(p_strDeSerialiseFilePath))
                    return false;
                objStream = File.Open(p_strDeSerialiseFilePath, FileMode.Open);
                if (objStream != null)
                {
                    objFormatter = new BinaryFormatter();
                    m_GUID = (Guid)objFormatter.Deserialize(objStream);
                    m_AdminUser = (string)objFormatter.Deserialize(objStream);
                    m_AdminPass = (string)objFormatter.Deserialize(objStream);
                    // The stored password is Base64 text of UTF-8 bytes protected by DPAPI with
                    // CurrentUser scope, so only the Windows user account that wrote it can
                    // unprotect it.
                    if (!String.IsNullOrEmpty(m_AdminPass))
                        m_AdminPass = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(m_AdminPass), null, DataProtectionScope.CurrentUser));
                    m_UserName = (string)objFormatter.Deserialize(objStream);
                    m_isImpersonation = (bool)objFormatter.Deserialize(objStream);
                    m_CurrentFolderPath = (string)objFormatter.Deserialize(objStream);
                    // Serialize writes an empty string when the mailbox or the scan parameters are
                    // null, and these as casts turn that string back into null.
                    m_objMailbox = objFormatter.Deserialize(objStream) as TORTEZA.SysMessagingItems.Mailbox;
                    m_downloadParams = objFormatter.Deserialize(objStream) as DownloadParams;
                    m_O365UserList = (List<string>)objFormatter.Deserialize(objStream);
                    m_Foldercount = (float)objFormatter.Deserialize(objStream);
                    m_FolderID = (string)objFormatter.Deserialize(objStream);
                    m_FolderCompltedCNT = (float)objFormatter.Deserialize(objStream);
                    m_DestinationTempPath = (string)objFormatter.Deserialize(objStream);
                    m_SysMsgFolderID = (FolderID)objFormatter.Deserialize(objStream);
                    m_UserList = (Dictionary<string, MailBoxrEntry>)objFormatter.Deserialize(objStream);
                    m_ItemIdList_To_Resume = (Dictionary<string, List<string>>)objFormatter.Deserialize(objStream);
                    m_Calendar = (bool)objFormatter.Deserialize(objStream);
                    m_Contacts = (bool)objFormatter.Deserialize(objStream);
                    m_Mails = (bool)objFormatter.Deserialize(objStream);
                    m_O365CompltedUsersList = (List<string>)objFormatter.Deserialize(objStream);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError(ex.Message, ex);
                return false;
            }
            finally
            {
                if (objStream != null)
                    objStream.Close();
            }
        }

        /// <summary>
        /// Saves the reader state to the given file.
        /// </summary>
        /// <param name="p_strSerialiseFilePath">Path of the state file.</param>
        /// <returns>true/false.</returns>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            ExceptionLogger.logError("----In Serialize");
            string strMethodName = "Serialize";
            Stream objStream = null;
            BinaryFormatter objFormatter = null;
            try
            {
                objFormatter = new BinaryFormatter();
                if (String.IsNullOrEmpty(p_strSerialiseFilePath))
                {
                    ExceptionLogger.logError(m_ClassName + "::Serilize Path Is NULL");
                    return false;
                }
                // The file is recreated from scratch on every save.
                if (File.Exists(p_strSerialiseFilePath))
                    File.Delete(p_strSerialiseFilePath);
                objStream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                objFormatter.Serialize(objStream, m_GUID);
                // Null strings are written as empty strings, so every position in the stream holds
                // a value and the casts in DeSerialize succeed.
                if (!String.IsNullOrEmpty(m_AdminUser))
                    objFormatter.Serialize(objStream, m_AdminUser);
                else
                    objFormatter.Serialize(objStream, "");
                // Only the DPAPI-protected form of the admin password is written to the file.
                if (!String.IsNullOrEmpty(m_AdminPass))
                    objFormatter.Serialize(objStream, Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(m_AdminPass), null, DataProtectionScope.CurrentUser)));
                else
                    objFormatter.Serialize(objStream, "");
                if (!String.IsNullOrEmpty(m_UserName))
                    objFormatter.Serialize(objStream, m_UserName);
                else
                    objFormatter.Serialize(objStream, "");
                objFormatter.Serialize(objStream, m_isImpersonation);
                if (!String.IsNullOrEmpty(m_CurrentFolderPath))
                    objFormatter.Serialize(objStream, m_CurrentFolderPath);
                else
                    objFormatter.Serialize(objStream, "");
                if (m_objMailbox != null)
                    objFormatter.Serialize(objStream, m_objMailbox);
                else
                    objFormatter.Serialize(objStream, "");
                if (m_downloadParams != null)
                    objFormatter.Serialize(objStream, m_downloadParams);
                else
                    objFormatter.Serialize(objStream, "");
                // A null user list is replaced by an empty one both in the file and in the reader
                // itself; the FolderID further down is handled the same way.
                if (m_O365UserList != null)
                    objFormatter.Serialize(objStream, m_O365UserList);
                else
                {
                    m_O365UserList = new List<string>();
                    objFormatter.Serialize(objStream, m_O365UserList);
                }
                // The two folder counters are floats, and DeSerialize casts them back to float, so
                // their type must stay the same in both methods.
                objFormatter.Serialize(objStream, m_Foldercount);
                if (!String.IsNullOrEmpty(m_FolderID))
                    objFormatter.Serialize(objStream, m_FolderID);
                else
                {
                    objFormatter.Serialize(objStream, "");
                }
                objFormatter.Serialize(objStream, m_FolderCompltedCNT);
                if (!String.IsNullOrEmpty(m_DestinationTempPath))
                    objFormatter.Serialize(objStream, m_DestinationTempPath);
                else
                    objFormatter.Serialize(objStream, "");
                if (m_SysMsgFolderID != null)
                    objFormatter.Serialize(objStream, m_SysMsgFolderID);
                else
                {
                    m_SysMsgFolderID = new FolderID();
                    objFormatter.Serialize(objStream, m_SysMsgFolderID);
                }
                if (m_UserList != null)
                    objFormatter.Serialize(objStream, m_UserList);
                else
                    objFormatter.Serialize(objStream, new Dictionary<string, MailBoxrEntry>());
                if (m_ItemIdList_To_Resume != null)
                    objFormatter.Serialize(objStream, m_ItemIdList_To_Resume);
                else
                    objFormatter.Serialize(objStream, new Dictionary<string, List<string>>());
                objFormatter.Serialize(objStream, m_Calendar);
                objFormatter.Serialize(objStream, m_Contacts);
                objFormatter.Serialize(objStream, m_Mails);
                if (m_O365CompltedUsersList != null)
                    objFormatter.Serialize(objStream, m_O365CompltedUsersList);
                else
                    objFormatter.Serialize(objStream, new List<string>());
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError(m_ClassName + "::" + strMethodName, ex);
                return false;
            }
            finally
            {
                if (objStream != null)
                    objStream.Close();
                ExceptionLogger.logError(m_ClassName + "Serialize()::Out Serialize Method.");
            }
        }

        /// <summary>
        /// Sets the demo item count.
        /// </summary>
        /// <param name="p_Count">Demo item count.</param>
        public void SetDemoDownloadCount(int p_Count)
        {
            // Sets the cap shared by contacts and calendars. Scan overwrites it with
            // demolimit.Contactdemolimit when demo mode is on.
            m_DemoItemCount = p_Count;
        }

        #region Interface Methods Implementation

        int TORTEZA.Reader.Reader2.ICloudReader.ICloudReader.GetLastErrorCode(out string ErrorMsg)
        {
            ErrorMsg = null;
            int returnvalue = 0;
            try
            {
                // Works like the public GetLastErrorCode but also maps
                // ERROR_CONNECTION_DISCONNECTED and ERROR_NET_CONNECTION_AWAILABLE. Codes not
                // listed still return 0 with a null message.
                switch (this.LastErrorCode)
                {
                    case ErrorCode_Messages.SUCCESS:
                        ErrorMsg = " Download completed successfully.";
                        returnvalue = (int)ErrorCode_Messages.SUCCESS;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD:
                        ErrorMsg = " Incorrect password or Username entered. Please try again.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED:
                        ErrorMsg = " Server connection disconnected.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE:
                        ErrorMsg = " Network not available.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.STOPPED:
                        ErrorMsg = " Downloading stopped forcefully.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.STOPPED;
                        break;
                    case TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.UNKNOWN_ERROR:
                        ErrorMsg = " Unknown error.";
                        returnvalue = (int)TORTEZA.Reader.Reader2.ICloudReader.ErrorCode_Messages.UNKNOWN_ERROR;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetLastErrorCode() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            return returnvalue;
        }

        bool TORTEZA.Reader.Reader2.ICloudReader.ICloudReader.Resume()
        {
            CommonFlags.IsStop = false;
            bool bConnect = false;

            try
            {
                ExceptionLogger.logError("----In Resume ");
                // Starting from UNKNOWN_ERROR lets the finally block tell an undisturbed run,
                // which becomes SUCCESS, from one that recorded a specific failure.
                LastErrorCode = ErrorCode_Messages.UNKNOWN_ERROR;
                bConnect = AuthenticateUser();
                // With a user list, a successful authentication resumes every user not yet in
                // m_O365CompltedUsersList. Without a list, only the admin's own mailbox is read
                // again. Either way, m_isRestart stops ReadUserMailboxData from counting the
                // folders again.
                if (bConnect && m_O365UserList != null && m_O365UserList.Count > 0)
                {
                    m_isRestart = true;
                    IterateO365UserList();
                }
                else
                {
                    m_isRestart = true;
                    if (bConnect && m_objExchangeService != null)
                        ReadUserMailboxData(m_AdminUser);
                    else
                        LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> Resume() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                // Stop handshake: after a five-second pause the reader sets StopingEvent,
                // releasing the blocked StopProcess call, then resets the event after two more
                // seconds. The method then returns false.
                if (CommonFlags.IsStop)
                {
                    ExceptionLogger.logError("----Resume Log 1");
                    Thread.Sleep(5000);
                    ExceptionLogger.logError("----Resume Log 2");
                    bConnect = false;
                    ExceptionLogger.logError("----Resume Log 3");
                    StopingEvent.Set();
                    ExceptionLogger.logError("----Resume Log 4");
                    Thread.Sleep(2000);
                    StopingEvent.Reset();
                    ExceptionLogger.logError("----Resume Log 5");
                }

                else if (m_isNetConnection_notavailable)
                {
                    // Network loss takes precedence over a dropped connection and returns false. A
                    // dropped connection changes only the error code and keeps the authentication
                    // result as the return value.
                    bConnect = false;
                    LastErrorCode = ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                }
                else if (m_ConnectionError)
                {
                    LastErrorCode = ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED;
                }
                else if (LastErrorCode == ErrorCode_Messages.UNKNOWN_ERROR)
                    LastErrorCode = ErrorCode_Messages.SUCCESS;
            }
            ExceptionLogger.logError("----Out Resume ");
            return bConnect;
        }

        bool TORTEZA.Reader.IReader.DeSerialize(string path)
        {
            bool bRet = DeSerialize(path);
            return bRet;
        }

        TORTEZA.SysMessagingItems.Attachment Reader.IReader.GetAttachment(AttachmentID p_objAttachmentID)
        {

            TORTEZA.SysMessagingItems.Attachment p_Attach = null;
            string strUniqueID = null;
            AttachmentEntry p_objAttachmentEntry = null;
            try
            {
                // Looks the attachment up by the unique id the downloader reported. If its temp
                // file still exists, the bytes are loaded into AsArray on every call. An unknown
                // id returns null; a missing file returns the stored attachment without its
                // content.
                strUniqueID = p_objAttachmentID.GetUniqueID();
                if (m_Attachmnets != null && m_Attachmnets.Count > 0 && m_Attachmnets.ContainsKey(strUniqueID))
                {
                    try
                    {
                        p_objAttachmentEntry = m_Attachmnets[strUniqueID];
                        p_Attach = p_objAttachmentEntry.attachment;
                        if (!String.IsNullOrEmpty(p_objAttachmentEntry.Attachment_Path))
                        {
                            if (File.Exists(p_objAttachmentEntry.Attachment_Path))
                            {
                                p_Attach.AsArray = File.ReadAllBytes(p_objAttachmentEntry.Attachment_Path);
                            }
                            else
                            {
                                ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetAttachment() :: Attachment not found " + p_objAttachmentEntry.Attachment_Path);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetAttachment() :: ", ex);
                        ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                    }
                }
                else
                {
                    ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetAttachment() :: Attachment list is empty.");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetAttachment() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            return p_Attach;
        }

        Guid Reader.IReader.GetReaderGuid()
        {
            return m_GUID;
        }

        void Reader.IReader.Reset()
        {
            // Clears the stop flag and both connection-failure flags and sets UNKNOWN_ERROR, so
            // the next run starts without stale failures. Caches, resume lists and the
            // completed-user list are kept.
            CommonFlags.IsStop = false;
            this.LastErrorCode = ErrorCode_Messages.UNKNOWN_ERROR;
            m_isNetConnection_notavailable = false;
            m_ConnectionError = false;
        }
        /// <summary>
        /// This method controls the iteration of all o365 users
        /// </summary>
        private void IterateO365UserList()
        {
            try
            {
                if (m_O365UserList != null && m_O365UserList.Count > 0)
                {
                    foreach (string IterateO365User in m_O365UserList)
                    {
                        try
                        {
                            // Each user starts at UNKNOWN_ERROR, and the code left by the last
                            // user is what the check after the loop examines.
                            LastErrorCode = ErrorCode_Messages.UNKNOWN_ERROR;
                            m_UserName = null;

                            //Check for stop process
                            if (!CheckInternetConnection())
                            {
                                m_isNetConnection_notavailable = true;
                                break;
                            }

                            if (CommonFlags.IsStop)
                            {
                                break;
                            }
                            // Do not authenticate if the user is already downloaded.
                            if (m_O365CompltedUsersList.Contains(IterateO365User))
                            {
                                // Users finished in an earlier run, including users that failed to
                                // connect, are skipped without authenticating; this is how a
                                // resumed run moves on to the next user.
                                continue;
                            }
                            bool bUsrCon = false;
                            m_UserName = IterateO365User;
                            // Each user needs its own impersonated connection, which replaces
                            // m_objExchangeService.
                            bUsrCon = ConnectToO365UserMailbox(IterateO365User);
                            if (!bUsrCon)
                            {
                                // A user that cannot be connected is reported at once with the
                                // invalid-credentials code. Unless a stop is pending, the user is
                                // also marked finished, so resumed runs do not try it again.
                                LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;

                                ClsMailboxCompletion objMaibBoxCompletion = new ClsMailboxCompletion();
                                objMaibBoxCompletion.UserName = IterateO365User;
                                objMaibBoxCompletion.ErrorCode = LastErrorCode.GetHashCode();
                                if (eventMailboxCompletion != null)
                                    eventMailboxCompletion(objMaibBoxCompletion);
                                //-----------
                                if (!m_O365CompltedUsersList.Contains(IterateO365User) && !CommonFlags.IsStop)
                                    m_O365CompltedUsersList.Add(IterateO365User);
                            }
                            else if (bUsrCon && m_objExchangeService != null)
                            {
                                // The demo flags and item counters start over for each user, so
                                // each user gets the full demo allowance. The folder counters also
                                // reset, so progress is measured per mailbox.
                                if (m_IsDemo)
                                {
                                    m_IsCalCompelte = false;
                                    m_IsContactComplete = false;
                                    m_IsMailComplete = false;

                                }
                                m_MailCount = 0;
                                m_CalCount = 0;
                                m_ContactCount = 0;
                                m_Foldercount = m_FolderCompltedCNT = 0;
                                ReadUserMailboxData(IterateO365User);

                                // A user is marked finished only when no stop was requested. A
                                // stopped user is read again on resume, with its completed folders
                                // skipped through their completion flags.
                                if (!CommonFlags.IsStop)
                                    m_O365CompltedUsersList.Add(IterateO365User);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.logError("Class-> " + m_ClassName + "-> IterateO365UserList() ::Foreach ", ex);
                            ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
                        }
                    }
                    // Any other final code, such as SUCCESS or the last user's
                    // ERROR_INVALID_USERNAMEORPASSWORD, is set back to UNKNOWN_ERROR. The caller's
                    // finally block then reports it as SUCCESS when there was no stop or
                    // connection failure, so individual user failures reach the host only through
                    // their completion events.
                    if (!CommonFlags.IsStop && LastErrorCode != ErrorCode_Messages.STOPPED && LastErrorCode != ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED && LastErrorCode != ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE && LastErrorCode != ErrorCode_Messages.UNKNOWN_ERROR)
                    {
                        LastErrorCode = ErrorCode_Messages.UNKNOWN_ERROR;

                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> IterateO365UserList() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
        }

        private bool InternetConnection()
        {
            // Connectivity is judged by resolving a host name, taken from the InternetCheckHost
            // app setting when it is present. Any exception, such as a failed lookup, counts as no
            // network. Every call performs a lookup, and callers check before each folder level,
            // page and item.
            try
            {
                // Resolve a well known host
                System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.google.com");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Network not available
        /// </summary>
        internal bool CheckInternetConnection()
        {
            bool retValue = false;
            try
            {
                // Wraps InternetConnection; if it throws, the error is logged and false is
                // returned.
                if (InternetConnection()) retValue = true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> CheckInternetConnection() :: ", ex);
            }
            return retValue;
        }

        private bool ConnectToO365UserMailbox(string p_O365User)
        {
            bool bUserConnected = false;
            try
            {
                if (m_ObjOffice365Engine == null)
                    m_ObjOffice365Engine = new Office365Engine();

                // Clearing m_failedUsername first lets this call see whether Authenticate recorded
                // a failure for this user, because a service object alone is not taken as success.
                m_ObjOffice365Engine.m_failedUsername = null;

                if (m_objExchangeService != null)
                    m_objExchangeService = null;

                // Only Exchange2013 is tried for each user, using the admin credentials and the
                // impersonation flag; there is no version fallback here.
                m_objExchangeService = m_ObjOffice365Engine.Authenticate(p_O365User, m_AdminUser, m_AdminPass, Office365Engine.ExchangeServerVersion.Exchange2013, m_isImpersonation);

                if (m_objExchangeService != null && m_ObjOffice365Engine.m_failedUsername == null)
                    bUserConnected = true;
            }
            catch (Exception exx)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> ConnectToO365UserMailbox() :: ", exx);
                ExceptionLogger.logError("Stack Trace :: " + exx.StackTrace);
            }
            return bUserConnected;

        }
        bool Reader.IReader.Scan(ScanParams p_objScanParams)
        {
            bool bConnect = false;
            bool bisImp = m_isImpersonation;

            ExceptionLogger.logError("----In Scan");
            try
            {
                // The scan parameters must be a DownloadParams. They set the item kinds and, in
                // demo mode, the mail cap and the cap shared by contacts and calendars.
                m_downloadParams = (DownloadParams)p_objScanParams;
                m_Calendar = m_downloadParams.m_ObjScanObjectList.bCkhCalendar;
                m_Contacts = m_downloadParams.m_ObjScanObjectList.bCkhContact;
                m_Mails = m_downloadParams.m_ObjScanObjectList.bCkhMail;

                if (m_IsDemo)
                {
                    m_DemoMailCount = m_downloadParams.demolimit.Maildemolimit;
                    m_DemoItemCount = m_downloadParams.demolimit.Contactdemolimit;
                }
                // Without impersonation, only the admin's own mailbox is read, optionally limited
                // to the include-folder list. With impersonation, every listed user is read and
                // the include list is not set up.
                if (!m_isImpersonation)
                {
                    //-------------------------
                    //initialize selective folder download parameter
                    //-------------------------
                    if (m_downloadParams.IsIncludeFolders)
                    {
                        // The list is installed only when it is non-empty, while the include flag
                        // follows the parameters; with an empty list, m_IncludeFolders keeps its
                        // previous value.
                        if (m_downloadParams.IncludeFoldrList != null && m_downloadParams.IncludeFoldrList.Count > 0)
                            m_IncludeFolders = m_downloadParams.IncludeFoldrList;
                        m_IsIncludeFolders = m_downloadParams.IsIncludeFolders;
                    }

                    bConnect = AuthenticateUser();
                    m_UserName = m_AdminUser;
                    if (bConnect && m_objExchangeService != null)
                        ReadUserMailboxData(m_AdminUser);
                    else
                        LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                }
                else
                {
                    //Iterate through all users;
                    bConnect = AuthenticateUser();
                    if (bConnect)
                    {
                        IterateO365UserList();
                    }
                    else
                    {
                        LastErrorCode = ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> IterateOfficeFolder() :: ", ex);
                ExceptionLogger.logError("Stack Trace :: " + ex.StackTrace);
            }
            finally
            {
                // Performs the same stop handshake as the interface Resume and returns false.
                // Otherwise the result is decided in this order: network loss, then a dropped
                // connection, then a code still at UNKNOWN_ERROR, which becomes SUCCESS.
                if (CommonFlags.IsStop)
                {
                    ExceptionLogger.logError("----Scan Log 1");
                    Thread.Sleep(5000);
                    ExceptionLogger.logError("----Scan Log 2");
                    bConnect = false;
                    ExceptionLogger.logError("----Scan Log 3");
                    ExceptionLogger.logError("----Scan Log 4");
                    StopingEvent.Set();
                    Thread.Sleep(2000);
                    ExceptionLogger.logError("----Scan Log 5");
                    StopingEvent.Reset();
                    ExceptionLogger.logError("----Scan Log 6");
                }

                else if (m_isNetConnection_notavailable)
                {
                    bConnect = false;
                    LastErrorCode = ErrorCode_Messages.ERROR_NET_CONNECTION_AWAILABLE;
                }
                else if (m_ConnectionError)
                {
                    LastErrorCode = ErrorCode_Messages.ERROR_CONNECTION_DISCONNECTED;
                }
                else if (LastErrorCode == ErrorCode_Messages.UNKNOWN_ERROR)
                    LastErrorCode = ErrorCode_Messages.SUCCESS;
                // Rejected credentials are reported once more as a completion event under the
                // admin's name, in addition to any per-user events already raised.
                if (LastErrorCode == ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD)
                {
                    ClsMailboxCompletion objMaibBoxCompletion = new ClsMailboxCompletion();
                    objMaibBoxCompletion.UserName = m_AdminUser;
                    objMaibBoxCompletion.ErrorCode = LastErrorCode.GetHashCode();
                    if (eventMailboxCompletion != null)
                        eventMailboxCompletion(objMaibBoxCompletion);
                }
               
            }
            ExceptionLogger.logError("----out Scan");
            return bConnect;
        }

        bool Reader.IReader.Serialize(string path)
        {
            bool bRet = Serialize(path);
            return bRet;
        }

        bool Reader.IReader.StopProcess()
        {
            try
            {
                // Only the first call has an effect. It creates StopingEvent, sets the shared stop
                // flag that every loop polls, and blocks until Scan or the interface Resume sees
                // the flag in its finally block and sets the event. A second call while the flag
                // is set returns true immediately.
                if (!CommonFlags.IsStop)
                {
                    StopingEvent = new ManualResetEvent(false);
                    CommonFlags.IsStop = true;
                    ExceptionLogger.logError("----StopProcess Log 1");
                    ExceptionLogger.logError("----StopProcess Log 2");
                    StopingEvent.WaitOne();
                    ExceptionLogger.logError("----StopProcess Log 3");
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("----StopProcess () :: ", ex);
            }
            return true;
        }

        /// <summary>
        /// Reads the items of one folder already reported by Scan (the model id of its folder), raising the item events.
        /// </summary>
        /// <param name="p_objGetParams">Optional mail date filter (ObjectFilter.bIsEmailFilter).</param>
        /// <param name="p_objFolderID">The folder's model id.</param>
        /// <returns>true when the folder was read.</returns>
        public bool GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID)
        {
            try
            {
                // The folder is found by its model id in the current mailbox's FolderList, so a
                // scan must already have registered it for the same mailbox. Otherwise the method
                // returns false, either directly or through the catch.
                FolderEntry l_objEntry = m_UserList[m_objMailbox.m_strMailboxName].FolderList.Values.FirstOrDefault(f => f.Folder_ID.m_strFolderID == p_objFolderID.m_strFolderID);
                if (l_objEntry == null || m_objExchangeService == null)
                    return false;
                Microsoft.Exchange.WebServices.Data.Folder l_objFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(m_objExchangeService, new FolderId(l_objEntry.Folder_id));
                SearchFilter.SearchFilterCollection l_objFilter = new SearchFilter.SearchFilterCollection(LogicalOperator.And);
                // The optional filter uses the DateTime values from ObjectFilter directly, unlike
                // the string dates Scan uses. Without it, the filter collection stays empty.
                if (p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsEmailFilter)
                {
                    l_objFilter.Add(new SearchFilter.IsGreaterThanOrEqualTo(Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived, p_objGetParams.ObjectFilter.ObjDateMailFrom));
                    l_objFilter.Add(new SearchFilter.IsLessThanOrEqualTo(Microsoft.Exchange.WebServices.Data.ItemSchema.DateTimeReceived, p_objGetParams.ObjectFilter.ObjDateMailTo));
                }
                // The status callback adds to m_CompletedList, so the list must exist before any
                // items are read.
                if (m_CompletedList == null) m_CompletedList = new List<string>();
                ItemView l_objView = new ItemView(200, 0);
                FindItemsResults<Item> l_objResults;
                // Pages of 200 items pass through ExecuteItemList as in a scan, with the first
                // page always fetched. Paging stops when the server has no more items, a stop is
                // requested or the connection fails. No completion or resume bookkeeping is done
                // here.
                do
                {
                    l_objResults = l_objFolder.FindItems(l_objFilter, l_objView);
                    ExecuteItemList(l_objFolder, l_objEntry.FolderPath, l_objResults.Items.ToList(), l_objEntry.Folder_ID);
                    l_objView.Offset += l_objView.PageSize;
                } while (l_objResults.MoreAvailable && !CommonFlags.IsStop && !m_ConnectionError);
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "-> GetFolderItems() :: ", ex);
                return false;
            }
        }

        /// <summary>
        /// The host can replace the reader GUID; ids created afterwards use the new value.
        /// </summary>
        Guid Reader.IReader.m_ReaderGuid
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        string Reader.IReader.m_strDestFolderPath
        {
            get
            {
                return m_DestinationTempPath;
            }
            set
            {
                m_DestinationTempPath = value;
            }
        }

        /// <summary>
        /// This property reads and writes the current user name held in m_UserName.
        /// </summary>
        string Reader.IReader.m_strSrcFilePath
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }



        #endregion
    }
}
