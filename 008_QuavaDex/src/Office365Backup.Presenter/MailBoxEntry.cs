/*
 * Serializable containers that pair a mailbox with its folders, keyed by string; each folder
 * records its mail IDs, path, two folder identifiers and whether its download has finished.
 */
using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;

namespace Office365Backup.Presenter
{
    [Serializable]
    public class MailBoxEntry
    {
        public TORTEZA.SysMessagingItems.Mailbox mailbox;
        public Dictionary<string, FolderEntry> FolderList;

        public MailBoxEntry()
        {
            // The dictionary is created empty here so folders can be added straight away, while a
            // FolderEntry's fields all start null or false until assigned.
            FolderList= new Dictionary<string, FolderEntry>();
        }
    }

    [Serializable]
    public class FolderEntry
    {
        public List<string> MailIDList = null;
        public string FolderPath = null;
        public string Folder_id = null;
        public bool IsFolderDownloadCompleted = false;
        public TORTEZA.SysMessagingItems.FolderID Folder_ID = null;
    }
}
