namespace TORTEZA.PSTWriter
{
    /// <summary>
    /// Messages of the PST writer's errors and its default size limit.
    /// </summary>
    internal static class CommonMessageLiterals
    {
        /// <summary>
        /// Each text names the part that was missing: the session, the opened store, the PST path,
        /// or the item to write.
        /// </summary>
        internal const string SessionNull = "The Redemption session could not be created.";
        internal const string DBNull = "The PST store could not be opened.";
        internal const string PathNull = "The path of the PST file is empty.";
        internal const string ObjectNull = "The object to write is null.";
        /// <summary>Size of a PST file in GB before the writer starts a new one.</summary>
        internal const long PSTMaxFileSizeLimit = 2;
    }
}
