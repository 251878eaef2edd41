namespace Office365Backup.Common
{
    /// <summary>
    /// Image indexes of the folder trees' image lists (backup: folder, user; restore: folder, user, PST root).
    /// </summary>
    internal enum TreeviewImageEnum
    {
        /// <summary>
        /// These values are image-list indexes, so they must follow the order in which images are
        /// added to each tree's image list.
        /// </summary>
        FolderImage = 0,
        BigMailOwnerImage = 1,
        PstFileImage = 2
    }
}

namespace ExchangeDataExtractor.WriterModule.FilterNamespace
{
    /// <summary>
    /// Outcome codes of a mailbox (ClsMailboxCompletion.ErrorCode), shown as icons in the progress grid.
    /// </summary>
    public enum Actions
    {
        Succeedded = 0,
        Paused = 1,
        ConvertedWithDataLoss = 2,
        ConvertedWithMissingProperties = 3,
        Failed = 4,
        NotAttempted = 5
    }
}
