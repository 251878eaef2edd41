////[Program Explanation]
//// This ImageProperties is used for defining attachment image metadata properties

using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// This ImageProperties is used for defining attachment image metadata properties
    /// </summary>
    [Serializable]
    public class ImageProperties : MetaDataProperties
    {
        /// <summary>
        /// Image custom Width
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Image custom Height
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// Image custom BitDepth
        /// </summary>
        public int BitDepth { get; set; }
        /// <summary>
        /// Image custom DateTaken
        /// </summary>
        public DateTime DateTaken { get; set; }
        /// <summary>
        /// Image custom Horizontal Resolution
        /// </summary>
        public float HorizontalResolution { get; set; }
        /// <summary>
        /// Image custom Vertical Resolution
        /// </summary>
        public float VerticalResolution { get; set; }
        /// <summary>
        /// Image custom Resolution
        /// </summary>
        public float Resolution { get; set; }
        /// <summary>
        /// Clone the object to another object
        /// </summary>
        /// <param name="p_MetaDataProperties"></param>
        /// <returns></returns>
        public override bool Clone(object p_MetaDataProperties)
        {
            // Copies every base and image field from another ImageProperties into this one. A
            // source of any other type ends in an exception, so the method either returns true or
            // throws; it never returns false.
            try
            {
                // The is test fails for null, so a null source also throws the type-mismatch
                // exception. A subclass such as JpegImageProperties passes the test, but only the
                // fields listed here are copied from it.
                if (p_MetaDataProperties is ImageProperties)
                {
                    ImageProperties o_inbox = p_MetaDataProperties as ImageProperties;
                    this.Extension = o_inbox.Extension;
                    this.FileName = o_inbox.FileName;
                    this.IsHidden = o_inbox.IsHidden;
                    this.IsReadOnly = o_inbox.IsReadOnly;
                    this.LastAccessTimeDate = o_inbox.LastAccessTimeDate;
                    this.LastModifiedDate = o_inbox.LastModifiedDate;
                    // The dictionary is copied into a new one, so later edits to either object
                    // stay apart. When the source has no dictionary, this object keeps the one it
                    // already had.
                    if (o_inbox.m_ExtraProperty != null)
                        this.m_ExtraProperty = new System.Collections.Generic.Dictionary<string, string>(o_inbox.m_ExtraProperty);
                    this.Size = o_inbox.Size;
                    this.Attributes = o_inbox.Attributes;
                    this.AttchmentType = o_inbox.AttchmentType;
                    this.CreationDate = o_inbox.CreationDate;
                    // A field added to ImageProperties has to be copied here and also in
                    // JpegImageProperties.Clone, which repeats this list instead of calling this
                    // method.
                    this.Width = o_inbox.Width;
                    this.Height = o_inbox.Height;
                    this.BitDepth = o_inbox.BitDepth;
                    this.DateTaken = o_inbox.DateTaken;
                    this.HorizontalResolution = o_inbox.HorizontalResolution;
                    this.VerticalResolution = o_inbox.VerticalResolution;
                    this.Resolution = o_inbox.Resolution;

                }
                else
                {
                    throw (new Exception("metaDataProperties type is not matching."));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
    }
}
