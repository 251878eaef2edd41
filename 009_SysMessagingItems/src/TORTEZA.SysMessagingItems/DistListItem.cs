using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A distribution list; Members holds DistListEntry objects.
    /// </summary>
    [Serializable]
    public class DistListItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_DISTLIST.
        /// </summary>
        public DistListItem() : base(IPMClassType.IPC_DISTLIST)
        {
            // Members starts empty rather than null, so members can be added right away; the
            // setter still accepts null, and CheckSum is not recomputed when Members changes.
            Members = new ArrayList();
        }

        #region object level properties
        /// <summary>Id of the list (its FolderID is the folder's).</summary>
        public DistributionListID DistList_ID { get; set; }
        /// <summary>Members of the list (DistListEntry).</summary>
        public ArrayList Members { get; set; }
        /// <summary>Name of the list.</summary>
        public string DLName { get; set; }
        /// <summary>Checksum of the member list.</summary>
        public int CheckSum { get; set; }
        #endregion
    }
}
