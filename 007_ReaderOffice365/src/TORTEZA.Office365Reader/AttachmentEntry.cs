/*
 * Serializable holder classes for mailbox reading state: a mailbox entry maps folder paths to
 * folder entries, each folder entry carries identifiers and a download-completed flag, and an
 * attachment entry pairs an attachment with a path.
 */
using System;
using System.Collections.Generic;

namespace TORTEZA.Office365Reader
{
    [Serializable]
    public class AttachmentEntry
    {
        public string Attachment_Path;
        public TORTEZA.SysMessagingItems.Attachment attachment;
        public AttachmentEntry()
        {
            Attachment_Path = string.Empty;
            attachment = null;
        }
    }

    [Serializable]
    public class MailBoxrEntry
    {
        public TORTEZA.SysMessagingItems.Mailbox mailbox;
        //Key = Folder path, Value = folder entry
        public Dictionary<string, FolderEntry> FolderList;

        public MailBoxrEntry()
        {
            // The dictionary is created up front so folders can be added at once; keys are folder
            // paths, so adding the same path twice throws.
            FolderList = new Dictionary<string, FolderEntry>();
        }
    }

    [Serializable]
    public class FolderEntry
    {
        public string FolderPath;
        public string Folder_id;
        public bool IsFolderDownloadCompleted;
        public TORTEZA.SysMessagingItems.FolderID Folder_ID;

        public FolderEntry()
        {
            FolderPath = null;
            Folder_id = null;
            // New folders start as not yet downloaded.
            IsFolderDownloadCompleted = false;
            Folder_ID = null;
        }
    }
}
