/*
 * Gives journal, note, task and distribution-list items ids made of a FolderID and an item id
 * string, turns such an id into one string and parses it back. Each class keeps the item id twice,
 * in its own field and in m_strGenericID, and its four-argument constructor picks that kind's
 * usual folder type. The string is the folder's unique id, an underscore and the item id. Parsing
 * goes through ItemIDHelper.Split, which accepts exactly five underscore-separated parts, so an id
 * whose pieces themselves contain '_' cannot be read back and yields null.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Shared steps of the item id classes written after ContactID/AppointmentID.
    /// </summary>
    internal static class ItemIDHelper
    {
        /// <summary>
        /// Builds the folder id of an item id.
        /// </summary>
        internal static FolderID NewFolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, FolderType p_objFolderType)
        {
            // The folder type is set after construction and stored as its number, so FolderType
            // aliases such as TASKS and TASK (both 6) give the same id.
            FolderID objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            objFolderID.m_FolderType = (int)p_objFolderType;
            return objFolderID;
        }

        /// <summary>
        /// Splits a unique id "reader_mailbox_folder_foldertype_item" into the folder id and the item id.
        /// </summary>
        /// <returns>true when the string has the five parts.</returns>
        internal static bool Split(string p_strUniqueID, out FolderID p_objFolderID, out string p_strItemID)
        {
            char charSeparator = '_';
            p_objFolderID = null;
            p_strItemID = null;
            // A null id throws here instead of returning false; an id with no '_' returns false at
            // once.
            if (!p_strUniqueID.Contains(charSeparator.ToString()))
                return false;
            // Example: "R_M_F_6_42" splits into five parts; "R_M_F_6_4_2" gives six and is
            // rejected, as is "R_M_F_42" with four. Empty parts still count, so "R__F_6_42"
            // passes.
            string[] strIDSplit = p_strUniqueID.Split(charSeparator);
            if (strIDSplit.Length != 5)
                return false;
            // The folder part is everything before the last '_', here "R_M_F_6", and is rebuilt by
            // FolderID.GetFolderObject.
            p_objFolderID = FolderID.GetFolderObject(p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(charSeparator)));
            // The item id is the last part, "42" in the example.
            p_strItemID = strIDSplit[strIDSplit.Length - 1];
            return true;
        }
    }

    /// <summary>
    /// Uniquely identifies a journal item.
    /// </summary>
    [Serializable]
    public class JournalID : GenericItemID
    {
        public string strJournalID;

        public JournalID()
        {
        }
        /// <summary>
        /// Defaults to the JOURNAL folder type (3); pass a FolderType to the five-argument overload
        /// for another kind.
        /// </summary>
        public JournalID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strJournalID)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID, p_strJournalID, FolderType.JOURNAL)
        {
        }
        public JournalID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strJournalID, FolderType p_objFolderType)
        {
            m_objFolderID = ItemIDHelper.NewFolderID(p_strReaderID, p_strMailboxID, p_strFolderID, p_objFolderType);
            // The chained assignment keeps strJournalID and m_strGenericID equal; code that later
            // changes one of them must change the other too.
            m_strGenericID = strJournalID = p_strJournalID;
        }
        /// <summary>
        /// The new modifier hides the base method, so a call through a GenericItemID reference runs
        /// the base version, not this one.
        /// </summary>
        public new string GetUniqueID()
        {
            // Throws when m_objFolderID is null, as it is after the parameterless constructor
            // until a folder id is assigned.
            return m_objFolderID.GetUniqueFolderID() + "_" + strJournalID;
        }
        public static JournalID GetJournalIDObject(string p_strUniqueID)
        {
            FolderID objFolderID;
            string strID;
            // A string that Split rejects gives null, so callers must check the result.
            if (!ItemIDHelper.Split(p_strUniqueID, out objFolderID, out strID))
                return null;
            JournalID obj = new JournalID();
            obj.m_objFolderID = objFolderID;
            obj.m_strGenericID = obj.strJournalID = strID;
            return obj;
        }
    }

    /// <summary>
    /// Uniquely identifies a (sticky) note item.
    /// </summary>
    [Serializable]
    public class NoteID : GenericItemID
    {
        public string strNoteID;

        public NoteID()
        {
        }
        /// <summary>
        /// A note id defaults to the STICKYNOTES folder type (5), the sticky-note kind, not NOTE,
        /// which is a mail folder.
        /// </summary>
        public NoteID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strNoteID)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID, p_strNoteID, FolderType.STICKYNOTES)
        {
        }
        public NoteID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strNoteID, FolderType p_objFolderType)
        {
            m_objFolderID = ItemIDHelper.NewFolderID(p_strReaderID, p_strMailboxID, p_strFolderID, p_objFolderType);
            m_strGenericID = strNoteID = p_strNoteID;
        }
        public new string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + strNoteID;
        }
        public static NoteID GetNoteIDObject(string p_strUniqueID)
        {
            FolderID objFolderID;
            string strID;
            if (!ItemIDHelper.Split(p_strUniqueID, out objFolderID, out strID))
                return null;
            NoteID obj = new NoteID();
            obj.m_objFolderID = objFolderID;
            obj.m_strGenericID = obj.strNoteID = strID;
            return obj;
        }
    }

    /// <summary>
    /// Uniquely identifies a task item.
    /// </summary>
    [Serializable]
    public class TaskID : GenericItemID
    {
        public string strTaskID;

        public TaskID()
        {
        }
        /// <summary>
        /// Defaults to the TASKS folder type (6).
        /// </summary>
        public TaskID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strTaskID)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID, p_strTaskID, FolderType.TASKS)
        {
        }
        public TaskID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strTaskID, FolderType p_objFolderType)
        {
            m_objFolderID = ItemIDHelper.NewFolderID(p_strReaderID, p_strMailboxID, p_strFolderID, p_objFolderType);
            m_strGenericID = strTaskID = p_strTaskID;
        }
        public new string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + strTaskID;
        }
        public static TaskID GetTaskIDObject(string p_strUniqueID)
        {
            FolderID objFolderID;
            string strID;
            if (!ItemIDHelper.Split(p_strUniqueID, out objFolderID, out strID))
                return null;
            TaskID obj = new TaskID();
            obj.m_objFolderID = objFolderID;
            obj.m_strGenericID = obj.strTaskID = strID;
            return obj;
        }
    }

    /// <summary>
    /// Uniquely identifies a distribution list.
    /// </summary>
    [Serializable]
    public class DistributionListID : GenericItemID
    {
        public string strDistributionListID;

        public DistributionListID()
        {
        }
        /// <summary>
        /// Defaults to the DISTRIBUTIONLIST folder type (8).
        /// </summary>
        public DistributionListID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strDistributionListID)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID, p_strDistributionListID, FolderType.DISTRIBUTIONLIST)
        {
        }
        public DistributionListID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strDistributionListID, FolderType p_objFolderType)
        {
            m_objFolderID = ItemIDHelper.NewFolderID(p_strReaderID, p_strMailboxID, p_strFolderID, p_objFolderType);
            m_strGenericID = strDistributionListID = p_strDistributionListID;
        }
        public new string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + strDistributionListID;
        }
        /// <summary>
        /// Like the other parsers, returns null for a string without exactly five parts.
        /// </summary>
        public static DistributionListID GetDistributionIDObject(string p_strUniqueID)
        {
            FolderID objFolderID;
            string strID;
            if (!ItemIDHelper.Split(p_strUniqueID, out objFolderID, out strID))
                return null;
            DistributionListID obj = new DistributionListID();
            obj.m_objFolderID = objFolderID;
            obj.m_strGenericID = obj.strDistributionListID = strID;
            return obj;
        }
    }
}
