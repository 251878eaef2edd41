/*
 * Defines parameter objects that carry paths, a file type, a deserialise path and account details
 * for one source. Every CreateParam constructor sets m_IsDemoVersion false and copies its
 * arguments into the matching public fields; the longer overloads add UserName, the extra file
 * list and a file object in turn. CreateCloudParams adds connection and reading-count settings,
 * O365CreateParams builds on it with an admin account and user list, and EDBCreateParam and
 * NSFCreateParam extend CreateParam directly. A subclass constructor that does not chain with
 * base(...) runs the base parameterless constructor first, so fields it leaves alone keep their
 * defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logger = TORTEZA.Logger;
using FilterValues = TORTEZA.FilterValues;
using System.Runtime.CompilerServices;

namespace TORTEZA.MailExaminerCommon
{
    #region class CreateParam

    /// <summary>
    /// A parameterless instance leaves every reference field null and m_IsDemoVersion false.
    /// </summary>
    [Serializable]
    public class CreateParam
    {
        #region Member Variables

        public string m_strSourcePath;
        public string m_strDestinationPath;
        public string m_strFileType;
        public string m_strDeSerialiseFilePath;
        public Object m_objSession;
        public string UserName;
        public ArrayList m_ExtraFilesPath;
        public Object m_objFileObject;
        public bool m_IsDemoVersion;
        /// <summary>
        /// No constructor here sets m_strPassword, so it stays null until a caller assigns it.
        /// </summary>
        public string m_strPassword;

        #endregion Member Variables

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam()
        {
            this.m_IsDemoVersion = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath)
        {
            this.m_IsDemoVersion = false;
            this.m_strSourcePath = p_strSourcePath;
            this.m_strDestinationPath = p_strDestinationPath;
            this.m_strFileType = p_strFileType;
            this.m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, Object p_objSession)
        {
            this.m_IsDemoVersion = false;
            this.m_strSourcePath = p_strSourcePath;
            this.m_strDestinationPath = p_strDestinationPath;
            this.m_strFileType = p_strFileType;
            this.m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            this.m_objSession = p_objSession;
        }

        /// <summary>
        /// Overload resolution prefers this string overload over the object one whenever the fifth
        /// argument is a string or a bare null. Passing null therefore sets UserName to null and
        /// leaves m_objSession unset; a session argument must have a static type other than string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, string p_sUserName)
        {
            this.m_IsDemoVersion = false;
            this.m_strSourcePath = p_strSourcePath;
            this.m_strDestinationPath = p_strDestinationPath;
            this.m_strFileType = p_strFileType;
            this.m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            this.UserName = p_sUserName;
        }

        /// <summary>
        /// Stores the caller's ArrayList reference itself, so later changes to that list show
        /// through m_ExtraFilesPath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, string p_sUserName, ArrayList p_ExtraFilePath)
        {
            this.m_IsDemoVersion = false;
            this.m_strSourcePath = p_strSourcePath;
            this.m_strDestinationPath = p_strDestinationPath;
            this.m_strFileType = p_strFileType;
            this.m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            this.UserName = p_sUserName;
            this.m_ExtraFilesPath = p_ExtraFilePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, string p_sUserName, ArrayList p_ExtraFilePath, Object p_objFileObject)
        {
            this.m_IsDemoVersion = false;
            this.m_strSourcePath = p_strSourcePath;
            this.m_strDestinationPath = p_strDestinationPath;
            this.m_strFileType = p_strFileType;
            this.m_strDeSerialiseFilePath = p_strDeSerialiseFilePath;
            this.UserName = p_sUserName;
            this.m_ExtraFilesPath = p_ExtraFilePath;
            this.m_objFileObject = p_objFileObject;
        }

        #endregion Constructors
    }
    #endregion class CreateParam

    #region class CreateCloudParams

    /// <summary>
    /// These constructors do not chain to a base overload, so the base parameterless constructor
    /// runs first and the inherited paths, file type and user stay null.
    /// </summary>
    [Serializable]
    public class CreateCloudParams : CreateParam
    {
        #region Member Variables

        /// <summary>
        /// Separate from the inherited m_strPassword; constructors here set only this field.
        /// </summary>
        public string Password;
        public string HostName;
        /// <summary>
        /// No default is written to PortNumber, so it is 0 unless a constructor argument supplies
        /// it.
        /// </summary>
        public int PortNumber;
        public string ConsumerKey;
        public string ConsumerSecretKey;
        public int PauseReadingCount;
        public int ResumeReadingCount;
        public int UserThreadCount;
        /// <summary>
        /// to specify the exchange version
        /// </summary>
        public ExchangeVersion ExchangeVersion;
        /// <summary>
        /// Mailbox name or userimpersoneted mail id
        /// </summary>
        public string MailbxNmOrImpersontedMailID;
        /// <summary>
        /// Exchange Server name or IP
        /// </summary>
        public string ServerNameOrIP;
        /// <summary>
        /// To specify whether to use impersonation
        /// </summary>
        public bool UseImpersonation;
        /// <summary>
        /// To specify the user domain name
        /// </summary>
        public string Domain;
        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Strings start empty rather than null and the three counts start at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateCloudParams()
        {
            this.Password = string.Empty;
            this.HostName = string.Empty;
            this.ConsumerKey = string.Empty;
            this.ConsumerSecretKey = string.Empty;
            this.PauseReadingCount = 0;
            this.ResumeReadingCount = 0;
            this.UserThreadCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateCloudParams(string p_Password, string p_HostName, int p_PortNumber)
        {
            // Each overload first writes the same defaults as the parameterless constructor and
            // then overwrites the ones it was given, so uncovered fields keep their defaults; this
            // overload, for example, leaves ConsumerKey and ConsumerSecretKey empty.
            this.Password = string.Empty;
            this.HostName = string.Empty;
            this.ConsumerKey = string.Empty;
            this.ConsumerSecretKey = string.Empty;
            this.PauseReadingCount = 0;
            this.ResumeReadingCount = 0;
            this.UserThreadCount = 0;

            // Arguments are stored as given, so a null p_Password or p_HostName replaces the
            // empty-string default with null.
            this.Password = p_Password;
            this.HostName = p_HostName;
            this.PortNumber = p_PortNumber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateCloudParams(string p_Password, string p_HostName, int p_PortNumber, string p_ConsumerKey, string p_ConsumerSecretKey)
        {
            this.Password = string.Empty;
            this.HostName = string.Empty;
            this.ConsumerKey = string.Empty;
            this.ConsumerSecretKey = string.Empty;
            this.PauseReadingCount = 0;
            this.ResumeReadingCount = 0;
            this.UserThreadCount = 0;

            this.Password = p_Password;
            this.HostName = p_HostName;
            this.PortNumber = p_PortNumber;
            this.ConsumerKey = p_ConsumerKey;
            this.ConsumerSecretKey = p_ConsumerSecretKey;
        }

        /// <summary>
        /// Only the two reading counts and the thread count come from arguments; Password, HostName
        /// and the keys stay empty and PortNumber stays 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateCloudParams(int p_PauseReadingCount, int p_ResumeReadingCount, int p_UserThreadCount)
        {
            this.Password = string.Empty;
            this.HostName = string.Empty;
            this.ConsumerKey = string.Empty;
            this.ConsumerSecretKey = string.Empty;
            this.PauseReadingCount = 0;
            this.ResumeReadingCount = 0;
            this.UserThreadCount = 0;

            this.PauseReadingCount = p_PauseReadingCount;
            this.ResumeReadingCount = p_ResumeReadingCount;
            this.UserThreadCount = p_UserThreadCount;
        }

        #endregion Constructors
    } 
    #endregion CreateCloudParams

    #region EDBCreateParam

    /// <summary>
    /// Each constructor forwards its arguments unchanged to the CreateParam overload of the same
    /// shape; m_stmFilePath is set by none of them and stays null until assigned.
    /// </summary>
    public class EDBCreateParam : CreateParam
    {
        #region Member Veriables

        public string m_stmFilePath;

        #endregion Member Veriables

        #region CONSTRUCTORS

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EDBCreateParam()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EDBCreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath)
            : base(p_strSourcePath, p_strDestinationPath, p_strFileType, p_strDeSerialiseFilePath)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EDBCreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, Object p_objSession)
            : base(p_strSourcePath, p_strDestinationPath, p_strFileType, p_strDeSerialiseFilePath, p_objSession)
        { }
         
        /// <summary>
        /// As in CreateParam, a null fifth argument binds to this string overload rather than the
        /// session one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EDBCreateParam(string p_strSourcePath, string p_strDestinationPath, string p_strFileType, string p_strDeSerialiseFilePath, string p_sUserName)
            : base(p_strSourcePath, p_strDestinationPath, p_strFileType, p_strDeSerialiseFilePath, p_sUserName)
        { }

        #endregion CONSTRUCTORS
    } 
    #endregion class EDBCreateParam

    #region class O365CreateParams

    /// <summary>
    /// The CreateCloudParams parameterless constructor runs first, so the cloud strings are already
    /// empty before the admin fields are set.
    /// </summary>
    public class O365CreateParams : CreateCloudParams
    {
        #region Member Veriables

        public string o365AdminID;
        public string O365AdminPassword;
        /// <summary>
        /// Distinct from the inherited UseImpersonation: this one defaults to true, while
        /// UseImpersonation stays false unless set.
        /// </summary>
        public bool userImpersonation;
        public List<string> o365UserList;
       

        #endregion Member Veriables

        #region CONSTRUCTORS

        [MethodImpl(MethodImplOptions.NoInlining)]
        public O365CreateParams()
        {
            this.o365AdminID = null;
            this.O365AdminPassword = null;
            this.userImpersonation = true;
            this.o365UserList = null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public O365CreateParams(string p_AdminID, string p_AdminPassword, bool puserImpersonation, List<string> po365UserList)
        {
            // Defaults are written first and then replaced, so afterwards every O365 field holds
            // exactly the argument passed, null included; the list reference is stored, not
            // copied.
            this.o365AdminID = null;
            this.O365AdminPassword = null;
            this.userImpersonation = true;
            this.o365UserList = null;

            this.o365AdminID = p_AdminID;
            this.O365AdminPassword = p_AdminPassword;
            this.userImpersonation = puserImpersonation;
            this.o365UserList = po365UserList;
        }
        #endregion CONSTRUCTORS
    } 
    #endregion class O365CreateParams

    #region class NSFCreateParam

    /// <summary>
    /// IsDominoServer starts false and the two Domino strings stay null unless the three-argument
    /// constructor supplies them; neither constructor sets the inherited paths.
    /// </summary>
    public class NSFCreateParam : CreateParam
    {
        #region Member Veriables

        public bool IsDominoServer;
        public string DominoSereverName;
        public string DominoClientPassword;

        #endregion Member Veriables

        #region CONSTRUCTORS
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NSFCreateParam()
        {
            this.IsDominoServer = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NSFCreateParam(bool p_ISDominoServer, string p_DominoServerName, string p_DominoClientPassword) 
        {
            // This false default is overwritten on the next line by the argument.
            this.IsDominoServer = false;
            this.IsDominoServer = p_ISDominoServer;
            this.DominoSereverName = p_DominoServerName;
            this.DominoClientPassword = p_DominoClientPassword;
        }
        #endregion CONSTRUCTORS
    } 
    #endregion class NSFCreateParam
}
