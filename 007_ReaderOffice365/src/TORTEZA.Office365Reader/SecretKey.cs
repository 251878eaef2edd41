namespace TORTEZA.Office365Reader
{
    /// <summary>
    /// The key a caller must give to create the reader.
    /// </summary>
    internal static class SecretKey
    {
        /// <summary>
        /// Returns the reader's creation key.
        /// </summary>
        /// <returns>The key.</returns>
        internal static string RetKey()
        {
            // O365ReadingManager passes this same string as a literal instead of calling RetKey,
            // so any change must be made in both places.
            return "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        }
    }

    /// <summary>
    /// Flags shared by the reader's threads.
    /// </summary>
    internal static class CommonFlags
    {
        /// <summary>
        /// Set by StopProcess: every reading loop ends at its next check.
        /// </summary>
        internal static volatile bool IsStop;
    }
}
