/*
 * Serializable holder of five string fields describing one entry, with no behaviour of its own.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class DistListEntry
    {
        public string Name;
        public string flags;
        public string Type;
        public string EmailID;
        public string EntryID;
    }
}
