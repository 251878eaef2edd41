// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): folders, folder ids and the names of
// the well-known folders of the ExchangeOnline server folder.
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange
{
    /// <summary>Well-known folders of a mailbox.</summary>
    public enum StandardFolder
    {
        MailboxRoot,
        MsgFolderRoot,
        Inbox,
        Calendar,
        Contacts,
        Tasks,
        Notes,
        Journal
    }

    /// <summary>How deep FindFolder looks.</summary>
    public enum FolderQueryTraversal
    {
        Shallow,
        Deep
    }

    /// <summary>Folder classes (the FolderClass of folder.xml).</summary>
    public static class FolderClass
    {
        public const string MailFolder = "IPF.Note", CalendarFolder = "IPF.Appointment", ContactFolder = "IPF.Contact",
            TaskFolder = "IPF.Task", NoteFolder = "IPF.StickyNote", JournalFolder = "IPF.Journal";
    }

    /// <summary>The id of a server folder.</summary>
    public class FolderId
    {
        internal readonly string m_strId;

        internal FolderId(string p_strId)
        {
            m_strId = p_strId;
        }

        public override string ToString()
        {
            return m_strId;
        }
    }

    /// <summary>A property that a request asks for.</summary>
    public abstract class PropertyPath
    {
    }

    /// <summary>Folder properties a request may ask for.</summary>
    public class FolderPropertyPath : PropertyPath
    {
        public static readonly PropertyPath FolderId = new FolderPropertyPath();
    }

    /// <summary>A folder: one to create, or one read from the server.</summary>
    public class Folder
    {
        internal readonly string m_strFolderClass;

        public Folder(string p_strDisplayName, string p_strFolderClass)
        {
            DisplayName = p_strDisplayName;
            m_strFolderClass = p_strFolderClass;
        }

        internal Folder(ServerFolder p_objFolder) : this(p_objFolder.DisplayName, p_objFolder.FolderClass)
        {
            FolderId = new FolderId(p_objFolder.Id);
        }

        public FolderId FolderId { get; private set; }
        public string DisplayName { get; private set; }
    }

    /// <summary>A folder of appointments.</summary>
    public class CalendarFolder : Folder
    {
        public CalendarFolder(string p_strDisplayName) : base(p_strDisplayName, FolderClass.CalendarFolder) { }
    }

    /// <summary>A folder of contacts.</summary>
    public class ContactsFolder : Folder
    {
        public ContactsFolder(string p_strDisplayName) : base(p_strDisplayName, FolderClass.ContactFolder) { }
    }

    /// <summary>A folder of tasks.</summary>
    public class TasksFolder : Folder
    {
        public TasksFolder(string p_strDisplayName) : base(p_strDisplayName, FolderClass.TaskFolder) { }
    }
}
