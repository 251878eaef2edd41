using System;
using System.Data;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    #region delegates
    /// <summary>A folder (TORTEZA.SysMessagingItems.Folder) was found.</summary>
    public delegate void FolderFound(object p_objFolder);
    /// <summary>A mail (TORTEZA.SysMessagingItems.Mail) was read.</summary>
    public delegate void MailFound(object p_objMail);
    /// <summary>A mailbox (TORTEZA.SysMessagingItems.Mailbox) was opened.</summary>
    public delegate void MailboxFound(object p_objMailbox);
    /// <summary>An attachment was read.</summary>
    public delegate void AttachmentFound(object p_objAttachment);
    /// <summary>The reading progressed to the given percentage.</summary>
    public delegate void UpdatePercentage(int p_iPercentage);
    /// <summary>All items of a folder were read.</summary>
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);
    #endregion

    /// <summary>
    /// A reader of a mail source (PST file, mailbox): scans it and reports mailboxes, folders and mails through its events.
    /// </summary>
    public interface IReader
    {
        /// <summary>
        /// These handlers receive untyped objects. Subscribers cast them to the SysMessagingItems
        /// type named in each delegate's summary.
        /// </summary>
        event FolderFound eGetFolder;
        event MailFound eGetMail;
        event MailboxFound eGetMailbox;
        event AttachmentFound eGetAttachment;
        event UpdatePercentage eGetPercentage;
        event FolderItemsCompletion eFolderItemsCompletion;

        /// <summary>Reads the source as the parameters say; the events are raised during the call.</summary>
        bool Scan(ScanParams p_objScanParams);
        /// <summary>Stops a running scan.</summary>
        bool StopProcess();
        /// <summary>Resets the state of the reader.</summary>
        void Reset();
        /// <summary>Saves the state of the reader to the given file.</summary>
        bool Serialize(string p_strPath);
        /// <summary>Loads the state of the reader from the given file.</summary>
        bool DeSerialize(string p_strPath);
        /// <summary>Id of the reader.</summary>
        Guid GetReaderGuid();
        /// <summary>Reads one attachment.</summary>
        Attachment GetAttachment(AttachmentID p_objAttachmentID);

        /// <summary>
        /// These are properties the implementation must provide, despite the field-style names.
        /// </summary>
        Guid m_ReaderGuid { get; set; }
        string m_strDestFolderPath { get; set; }
        string m_strSrcFilePath { get; set; }
    }
}

namespace TORTEZA.Reader.Reader2
{
    #region delegates
    /// <summary>
    /// Unlike the IReader delegates, these carry typed items, so no cast is needed.
    /// </summary>
    public delegate void CalendarFound(AppointmentItem p_objAppointment);
    public delegate void ContactFound(ContactItem p_objContact);
    public delegate void DistributionListFound(DistListItem p_objDistList);
    public delegate void JournalFound(JournalItem p_objJournal);
    public delegate void NoteFound(NoteItem p_objNote);
    public delegate void TaskFound(TaskItem p_objTask);
    #endregion

    /// <summary>
    /// A reader that also reports appointments, contacts, lists, journal entries, notes and tasks, and reads one folder on demand.
    /// </summary>
    public interface IReader2 : IReader
    {
        /// <summary>
        /// The item events are raised during GetFolderItems as well as during Scan.
        /// </summary>
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event DistributionListFound eventDistListFound;
        event JournalFound eventJournalFound;
        event NoteFound eventNoteFound;
        event TaskFound eventTaskFound;

        /// <summary>Reads the items of one folder; the item events are raised during the call.</summary>
        bool GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID);
    }
}

namespace TORTEZA.Reader.Reader2.ICloudReader
{
    #region delegates
    public delegate void MailboxCompletion(ClsMailboxCompletion p_objMailboxCompletion);
    public delegate void ItemDownloadError(POCParam p_objPOCParam, string p_strReason);
    /// <summary>An appointment was read (the way appointments travel from the cloud reader).</summary>
    public delegate void CalendarEntry(object p_objCalendarItem, string p_strCalendarName, string p_strUserName);
    /// <summary>
    /// Contacts arrive as a DataTable together with the file and user name, not as ContactItem
    /// objects.
    /// </summary>
    public delegate void ContactEntry(string p_strFileName, string p_strUserName, DataTable p_objContacts);
    public delegate void NetworkFailure(string p_strUserName, string p_strErrorMessage);
    /// <summary>
    /// The int carries an ErrorCode_Messages value, the same one GetLastErrorCode returns.
    /// </summary>
    public delegate void SetLastErrorCode(int p_iErrorCode);
    public delegate void DocumentFound(object p_objDocument);
    public delegate void DocumentFailure(object p_objDocument);
    public delegate void Documentdownload(object p_objDocument);
    #endregion

    /// <summary>
    /// Result of a cloud reading. The values are the row icons of the progress grids: 0 and 2 and 5 completed,
    /// 1 paused, 3 and 4 failed.
    /// </summary>
    [Serializable]
    public enum ErrorCode_Messages
    {
        /// <summary>
        /// The numbers select the grid icon. UNKNOWN_ERROR and STOPPED show as completed and
        /// ERROR_NET_CONNECTION_AWAILABLE as paused, so renumbering changes the icon shown.
        /// </summary>
        SUCCESS = 0,
        ERROR_NET_CONNECTION_AWAILABLE = 1,
        UNKNOWN_ERROR = 2,
        ERROR_CONNECTION_DISCONNECTED = 3,
        ERROR_INVALID_USERNAMEORPASSWORD = 4,
        STOPPED = 5
    }

    /// <summary>
    /// A reader of cloud mailboxes: reports mailbox completion and errors, and resumes after a pause.
    /// </summary>
    public interface ICloudReader : IReader2
    {
        event MailboxCompletion eventMailboxCompletion;
        event ItemDownloadError eventItemDownloadError;
        event CalendarEntry eveCalendarEntry;
        event ContactEntry eveContactEntry;
        event NetworkFailure eveNetworkFailure;
        /// <summary>
        /// Raised alongside the other events, this lets a caller track the last result without
        /// polling GetLastErrorCode.
        /// </summary>
        event SetLastErrorCode eveSetLastErrorCode;

        /// <summary>Code of the last result (ErrorCode_Messages) and its message.</summary>
        int GetLastErrorCode(out string p_strErrorMsg);
        /// <summary>Continues a paused reading.</summary>
        bool Resume();
    }
}
