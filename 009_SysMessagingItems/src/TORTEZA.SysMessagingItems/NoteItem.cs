using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A sticky note. Color: 0 blue, 1 green, 2 yellow, 3 pink, 4 white.
    /// </summary>
    [Serializable]
    public class NoteItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_NOTE.
        /// </summary>
        public NoteItem() : base(IPMClassType.IPC_NOTE)
        {
        }

        #region object level properties
        public DateTime CreationTime { get; set; }
        public string ReceivedByEntryID { get; set; }
        public bool Sent { get; set; }
        /// <summary>
        /// Color holds the 0-4 codes of the class summary. No range is enforced, so other values
        /// pass through unchanged.
        /// </summary>
        public int Color { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string ConversationIndex { get; set; }
        #endregion
    }
}
