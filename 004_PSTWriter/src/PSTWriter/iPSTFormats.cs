namespace PSTWriter
{
    /// <summary>
    /// Supported native options.
    /// </summary>
	public enum PSTFormatsType
	{
        /// <summary>
        /// MSG
        /// </summary>
		olMSG = 3, 
        /// <summary>
        /// Exchange Rich-Text Format or TNEF format.
        /// </summary>
		olTNEF = 1025,
        /// <summary>
        /// RFC822
        /// </summary>
		olRFC822 = 1024,
        /// <summary>
        /// RFC822 - Redemption
        /// </summary>
		olRFC822_Redemption = 1031,
        /// <summary>
        /// RFC822 - Outlook
        /// </summary>
		olRFC822_Outlook = 1030
	}
}
