using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A journal entry.
    /// </summary>
    [Serializable]
    public class JournalItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_JOURNAL.
        /// </summary>
        public JournalItem() : base(IPMClassType.IPC_JOURNAL)
        {
        }

        #region object level properties
        /// <summary>Id of the journal entry (its FolderID is the folder's).</summary>
        public JournalID Journal_ID { get; set; }
        /// <summary>Kind of the entry, e.g. "Phone call".</summary>
        public string Type { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Duration is stored on its own; nothing in this class keeps it in step with Start and
        /// End.
        /// </summary>
        public int Duration { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public string ReceivedByEntryID { get; set; }
        public bool Private { get; set; }
        public bool DocPosted { get; set; }
        public bool DocPrinted { get; set; }
        public bool DocRouted { get; set; }
        public bool DocSaved { get; set; }
        public string TypeDescription { get; set; }
        /// <summary>
        /// Held apart from Journal_ID; the two are never linked in this class.
        /// </summary>
        public string EntryID { get; set; }
        #endregion
    }
}
