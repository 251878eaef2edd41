namespace PSTWriter
{
    /// <summary>
    /// MAPI property tags the writer sets through Redemption's Fields.
    /// </summary>
    internal static class RDOMAPIConst
    {
        /// <summary>
        /// Each tag holds a property ID in its high 16 bits and a property type in its low 16. For
        /// example, 0x0E070003 is ID 0x0E07 with type 0x0003.
        /// </summary>
        internal const int PR_ATTACH_CONTENT_ID = 0x3712001E;
        internal const int PR_MESSAGE_FLAGS = 0x0E070003;
        internal const int PR_ATTACHMENT_CONTACTPHOTO = 0x7FFF000B;
        internal const int PR_ATTACHMENT_LINKID = 0x7FFA0003;
    }
}
