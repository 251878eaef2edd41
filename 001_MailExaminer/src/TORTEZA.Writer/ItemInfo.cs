using System;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Specifies the type of the MAPI item.
    /// 1 Appointment
    /// 2 Contact
    /// 3 Journal
    /// 4 Notes
    /// 5 StickyNote
    /// 6 Task
    /// 7 DistributionList
    /// 8 Others
    /// 9 Attachment
    /// 10 Document
    /// 11 Chat
    /// 12 Call
    /// 13 SMS
    /// </summary>

    public enum ItemType
    {
        APPOINTMENT = 1,
        CONTACT = 2,
        JOURNAL = 3,
        NOTE = 4,
        STICKYNOTE = 5,
        TASK = 6,
        DISTRIBUTIONLIST = 7,
        OTHERS = 8,
        ATTACHMENT = 9,
        DOCUMENT = 10,
        CHAT=11,
        CALL=12,
        SMS=13,
        // names the writers and the writing manager use (synonyms share a value)
        Appointment = APPOINTMENT, Contact = CONTACT, Journal = JOURNAL,
        /// <summary>
        /// Because synonyms share values, a switch can name only one of them per value, and
        /// ToString of such a value may give any of its names. Compare values, not names.
        /// </summary>
        EMAIL = NOTE, Mail = NOTE, Note = STICKYNOTE, Task = TASK, Tasks = TASK,
        /// <summary>
        /// Folder is the only value beyond 1..13, and it has no upper-case counterpart.
        /// </summary>
        DistList = DISTRIBUTIONLIST, DistributionList = DISTRIBUTIONLIST, Folder = 14
    }

    /// <summary>
    /// Holds what is known about one item while it is written: its ids, paths, export result and
    /// hashes.
    /// </summary>
    public class ItemInfo
    {
        private string m_ReaderID;
        private string m_Subject;
        private string m_FolderPath;
        private string m_ErrorMsg;
        private string m_EmlPath;
        private string m_SavedFilePath;
        private string m_OriginalFilePath;
        private bool m_FileNameChanged;
        private string m_Export_Status;
        private string m_ExportedEntryID ;
        private string m_ExcludeType  ;
        private string m_MD5;
        private string m_SHA1;

        /// <summary>
        /// A new ItemInfo has Type 0, which no ItemType name has, until Type is set.
        /// </summary>
        private ItemType m_ItemType;

        /// <summary>
        /// This will tell if file has been saved with a modified name
        /// </summary>
        public bool FileNameChanged
        {
            get
            {
                return m_FileNameChanged;
            }
            set
            {
                m_FileNameChanged = value;
            }
        }


        public String OriginalFilePath
        {
            get
            {
                return m_OriginalFilePath;
            }
            set
            {
                m_OriginalFilePath = value;
            }
        }


        /// <summary>
        /// Specifies the ID of the each MAPI item.
        /// It is used to differentiate each item file.
        /// </summary>
        public String ReaderID
        {
            get
            {
                return m_ReaderID;
            }
            set
            {
                m_ReaderID = value;
            }
        }

        /// <summary>
        /// Specifies the path of the eml file if converted.
        /// </summary>
        public String EmlPath
        {
            get
            {
                return m_EmlPath;
            }
            set
            {
                m_EmlPath = value;
            }
        }

        /// <summary>
        /// Specifies the subject of the each item.
        /// </summary>
        public String Subject
        {
            get
            {
                return m_FolderPath;
            }
            set
            {
                m_FolderPath = value;
            }
        }

        /// <summary>
        /// Specifies the folder path of the each item.
        /// Every item resides in a folder and path is specified
        /// by this member.
        /// </summary>
        public String FolderPath
        {
            get
            {
                return m_Subject;
            }
            set
            {
                m_Subject = value;
            }
        }

        /// <summary>
        /// Specifies the type of the item.
        /// </summary>
        public ItemType Type
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                m_ItemType = value;
            }
        }

        /// <summary>
        /// Specifies the error encountered.
        /// </summary>
        public String ErrorMsg
        {
            get
            {
                return m_ErrorMsg;
            }
            set
            {
                m_ErrorMsg = value;
            }
        }


        /// <summary>
        /// Specifies the File path where the file has been saved
        /// eg: RTF file
        /// </summary>
        public String SavedFilePath
        {
            get
            {
                return m_SavedFilePath;
            }
            set
            {
                m_SavedFilePath = value;
            }
        }

        public string Export_Status
        {
            get
            {
                return m_Export_Status;
            }
            set
            {
                m_Export_Status = value;
            }
        }

        public string ExportedEntryID
        {
            get { return m_ExportedEntryID; }
            set { m_ExportedEntryID = value; }
        }

        public string ExcludeType
        {
            get { return m_ExcludeType; }
            set { m_ExcludeType = value; }
        }

        public string MD5
        {
            get { return m_MD5; }
            set { m_MD5 = value; }
        }

        public string SHA1
        {
            get { return m_SHA1; }
            set { m_SHA1 = value; }
        }



        public ItemInfo()
        {
            // The string members start empty rather than null, so they can be compared or
            // concatenated without null checks.
            m_ReaderID = string.Empty;
            m_Subject = string.Empty;
            m_FolderPath = string.Empty;
            m_ErrorMsg = string.Empty;
            m_EmlPath = string.Empty;
            m_SavedFilePath = string.Empty;
            m_OriginalFilePath = string.Empty;
            m_FileNameChanged = false;
            // These start as null rather than empty, so null means the value was never set, as
            // distinct from set to "".
            m_Export_Status = null;
            m_ExportedEntryID  = null;
            m_ExcludeType = null;
            m_MD5 = null;
            m_SHA1 = null;
        }

        

    }
}
