/*
 * Holds the plain parameter and settings records that callers fill in before creating a writer or
 * exporting to PDF. They carry output path, license path, mode, format subtype, optional password,
 * size limit and CSV header maps, plus user and credential data for mailbox work. Most string
 * properties on User, Credentials and ExchangeUserCredentials check their value on every set and
 * throw System.Exception on null or empty input. Unset fields keep their defaults: null strings,
 * zero numbers and the first enum member. The PDF records are marked serializable so their field
 * values can be written out and read back as a unit.
 */
using System;
using System.Collections.Generic;
namespace TORTEZA.Writer.SysWriterCommon
{
    public enum Version
    {
        /// <summary>
        /// The only member is explicitly 1, so an unset Version field holds 0, which matches no
        /// named member.
        /// </summary>
        LN8_5 = 1

    }
    /// <summary>
    /// Members are numbered implicitly from 0 in declaration order, so reordering or inserting
    /// changes the stored numbers of the later ones.
    /// </summary>
    public enum WriterSubTypes
    {
        PST_ASPOSE_WRITER,
        PST_REDEMPTION_WRITER,
        MSG_ASPOSE_WRITER,
        MSG_MAILB_WRITER
    }
    /// <summary>
    /// CREATE is 0, so a CreateWriterParams whose objMode is never assigned reads as CREATE.
    /// </summary>
    public enum Mode
    {
        CREATE,
        APPEND
    }
    /// <summary>
    /// The first listed member is 0 and is therefore the value of any unassigned ExchangeVersion
    /// field.
    /// </summary>
    public enum ExchangeVersion
    {
        Exchange_Server_2013,
        Exchange_Server_2010,
        Exchange_Server_2007
    }
    /// <summary>
    /// The constructor gives an empty file name and an empty dictionary, so callers can add
    /// properties at once; Dictionary.Add throws on a duplicate key, while the indexer overwrites
    /// it.
    /// </summary>
    public class CSVParams
    {
        public String csv_file_name;
        public Dictionary<String, String> properties;
        public CSVParams()
        {
            csv_file_name = String.Empty;
            properties = new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// There is no constructor, so csv_headers stays null until assigned, unlike
    /// CSVParams.properties, which always starts as an empty dictionary.
    /// </summary>
    public class CreateWriterParams
    {
        public String p_strPath;
        public String Lic_FilePath;
        public Mode objMode;
        public String FilePassword = null;
        /// <summary>
        /// SizeLimit only wraps this field with no check, so zero or negative values are stored as
        /// given.
        /// </summary>
        private long longSizeLimit;
        public long SizeLimit
        {
            get
            {
                return longSizeLimit;
            }
            set
            {
                longSizeLimit = value;
            }
        }

        public bool IsHtml = false;
        public Version objVersion;
        public WriterSubTypes objWriterSubTypes;

        public Dictionary<string, CSVParams> csv_headers;
    }
    /// <summary>
    /// Each property with a backing field throws on null or empty input, and the message says "is
    /// null" in the empty case too. FirstName, LastName and exchServerName take any value, and
    /// every getter returns null until its setter has run.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Being internal, these backing fields can be written directly from the same assembly,
        /// which skips the setter checks.
        /// </summary>
        internal String m_SamAccountName;
        internal String m_OUPath;
        public String FirstName;
        public String LastName;

        public String SamAccountName
        {
            get
            {
                return m_SamAccountName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("SamAccountName is null");
                m_SamAccountName = value;
            }
        }
        public String OUPath
        {
            get
            {
                return m_OUPath;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("OUPath is null");
                m_OUPath = value;
            }
        }
        public String exchServerName;
        internal String m_domainName;
        public String domainName
        {
            get
            {
                return m_domainName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("domainName is null");
                m_domainName = value;
            }
        }
        internal String m_passWord;
        public String passWord
        {
            get
            {
                return m_passWord;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("passWord is null");
                m_passWord = value;
            }
        }
        internal String m_pathOfMailStore;
        public String pathOfMailStore
        {
            get
            {
                return m_pathOfMailStore;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("pathOfMailStore is null");
                m_pathOfMailStore = value;
            }
        }
        internal String m_MSExchangeServerPath;
        public String MSExchangeServerPath
        {
            get
            {
                return m_MSExchangeServerPath;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("MSExchangeServerPath is null");
                m_MSExchangeServerPath = value;
            }
        }
    }
    public class Credentials
    {
        internal String m_UserName;
        internal String m_Password;

        /// <summary>
        /// Both values pass through the checking setters, so constructing with a null or empty name
        /// or password throws before the object is returned.
        /// </summary>
        public Credentials(String p_UserName, String p_Password)
        {
            UserName = p_UserName;
            Password = p_Password;
        }
        public String UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("UserName is null");
                m_UserName = value;
            }
        }
        public String Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("Password is null");
                m_Password = value;
            }
        }
    }

    /// <summary>
    /// userInfo is typed as the empty base class, so consumers must test its runtime type to reach
    /// either subclass's fields.
    /// </summary>
    public class CreateMailboxWriterParams
    {
        public Boolean ISOffice365UserImpersonation = false;
        public GenericUserInfo userInfo;
        public String tempPath;
        public Credentials UserAdmin;
    }
    /// <summary>
    /// Has no members; it only gives CreateExchUserAndMailbox and ExchangeUserCredentials a shared
    /// type for CreateMailboxWriterParams.userInfo.
    /// </summary>
    public class GenericUserInfo
    {
    }

    public class CreateExchUserAndMailbox : GenericUserInfo
    {
        public User UserObj;
        public Credentials UserAdmin;
    }
    public class ExchangeUserCredentials : GenericUserInfo
    {
        public Credentials UserAdmin;
        /// <summary>
        /// This field shares its name with its enum type; it defaults to the enum's first member
        /// when not set.
        /// </summary>
        public ExchangeVersion ExchangeVersion;
        internal String m_SamAccountName;
        public String SamAccountName
        {
            get
            {
                return m_SamAccountName;
            }

            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("SamAccountName is null");
                m_SamAccountName = value;
            }
        }
        internal String m_exchServerName;
        public String exchServerName
        {
            get
            {
                return m_exchServerName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("exchServerName is null");
                m_exchServerName = value;
            }
        }
        internal String m_UserSMTPAdd;
        public String UserSMTPAdd
        {
            get
            {
                return m_UserSMTPAdd;
            }
            set
            {
                // The thrown message wording here differs from the "<name> is null" pattern used
                // by the other setters.
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("User SMTP Address is null");
                m_UserSMTPAdd = value;
            }
        }
        internal String m_ExchangeServerIP;
        public String ExchangeServerIP
        {
            get
            {
                return m_ExchangeServerIP;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("ExchangeServerIP is null");
                m_ExchangeServerIP = value;
            }
        }
        internal String m_ExchangeActDirIP;
        public String ExchangeActDirIP
        {
            get
            {
                return m_ExchangeActDirIP;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new System.Exception("ExchangeActDirIP is null");
                m_ExchangeActDirIP = value;
            }
        }
    }

    /// <summary>
    /// Each new instance allocates a 2,000,000-byte buffer for m_FolderObjArray up front, while
    /// m_MailItemArray starts null and must be assigned before use.
    /// </summary>
    [System.Serializable]
    public class PdfExportService
    {
        public PDFSettings m_PdfSettings;
        public string m_DestinationFolderPath;
        public string m_TempStorageFolderPath;
        public byte[] m_MailItemArray = null;
        public byte[] m_FolderObjArray= new byte[2000000];
        public string m_DestinationFileName;
    }
    [System.Serializable]
    public class NamingConvention
    {
        public string PropName = null;
        /// <summary>
        /// PType defaults to Property, the 0 member of PropType, when it is not set.
        /// </summary>
        public PropType PType;
        public string Format = null;
    }
    public enum PropType
    {
        Property,
        String
    }
    /// <summary>
    /// Numbers such as start number, digit count and increment are kept as strings, so any parsing
    /// and range checking happen where they are read. ColorSelected is nullable, so it can hold no
    /// color at all.
    /// </summary>
    [System.Serializable]
    public class PdfBatesNum
    {
        public string PrefixText = null;
        public string SufixText = null;
        public string BatesStartNo = null;
        public string BatesNoOfDigit = null;
        public string IncrementedBy = null;
        public string PrefixTextForFile = null;
        public string SufixTextForFile = null;
        public string BatesStartNoForFile = null;
        public string BatesNoOfDigitForFile = null;
        public string IncrementedByForFile = null;
        public string TextSeperator = null;
        public string ConfidentialText = null;
        public string ConfidentialTextPos = null;
        public string FontSize = null;
        public string DestPath = null;
        public string BatesNoPos = null;
        public bool ChkDateTime;
        public bool SameBatesNo;
        public System.Drawing.Color? ColorSelected;
    }
    [System.Serializable]
    public class PDFSettings
    {
        /// <summary>
        /// The string settings start as empty strings rather than null, so reading them without a
        /// null check does not fail.
        /// </summary>
        public string Paper_Orientation=string.Empty;
        public string Paper_Size=string.Empty;
        public string Top_Margin=string.Empty;
        public string Bottom_Margin=string.Empty;
        public string Left_Margin=string.Empty;
        public string Right_Margin=string.Empty;

        public bool AppendAttachtoPdf;
        public bool SaveAttachNativeFormat;

        public bool MIMEView=false;
        public int Page_Width;
        public string PageRotateAngle=string.Empty;
    }
    /// <summary>
    /// SerializableAttribute is not inherited by derived classes, so this subclass needs its own
    /// attribute to be serializable as well.
    /// </summary>
    [System.Serializable]
    public class PDFSettings2 : PDFSettings
    {
        /// <summary>
        /// Page_Height and Page_Zoom default to 0 when not assigned.
        /// </summary>
        public float Page_Height;       
        public float Page_Zoom;
        public string PdfToolPath=string.Empty; 
        public string PageHeaderText=string.Empty;
        public string PageFooterText=string.Empty;
        public bool GenerateTOC=false;
        public string TOCHeaderText=string.Empty;
        public bool GrayScale = false;
        public bool PageLowQuality = false;
        public bool SaveAttachOnPin = false;
        public bool CustodianInfo = false;
        public bool BatesNumbering = false;
        public bool ExportHTMLScript = false;
        public bool ExportRtfScript = false;
        public bool AddWaterMarks = false;
    }
}
