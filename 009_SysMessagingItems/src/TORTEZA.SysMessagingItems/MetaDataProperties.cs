////[Program Explanation]
//// This MetaDataProperties is used for attachment metadata properties

using System;
using System.Collections.Generic;
using System.IO;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// This MetaDataProperties is used for attachment metadata properties
    /// </summary>
    [Serializable]
    public class MetaDataProperties
    {
        #region Public Properties
        /// <summary>
        /// Stays null after the parameterless constructor and is read as "no extra properties" by
        /// the copy paths.
        /// </summary>
        public Dictionary<string, string> m_ExtraProperty;
        /// <summary>
        /// Attchment File Extention
        /// </summary>
        public string Extension { get; set; }
        /// <summary>
        /// Attchment File Name
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Attchment Creatd Date
        /// </summary>
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Attchment last modified Date
        /// </summary>
        public DateTime LastModifiedDate { get; set; }
        ////<summary>
        //// Attchment last Access Date
        ////</summary>
        public DateTime LastAccessTimeDate { get; set; }
        ////<summary>
        //// Attchment Size
        ////</summary>
        public long Size { get; set; }
        //// <summary>
        //// Attchment type
        //// </summary>
        public FileType AttchmentType { get; set; }
        /// <summary>
        /// Attchment type
        /// HIDDEN
        /// </summary>
        public bool IsHidden { get; set; }
        /// <summary>
        /// Attchment type
        /// READONLY
        /// </summary>
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Attchment type
        /// System.IO.FileAttributes
        /// </summary>
        public FileAttributes Attributes { get; set; }
        #endregion Public Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public MetaDataProperties()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_MetaDataProperties"></param>
        public MetaDataProperties(MetaDataProperties p_MetaDataProperties)
        {
            try
            {
                // A null argument fails here with a NullReferenceException. FileType is copied
                // neither here nor in Clone.
                this.Extension = p_MetaDataProperties.Extension;
                this.FileName = p_MetaDataProperties.FileName;
                this.IsHidden = p_MetaDataProperties.IsHidden;
                this.IsReadOnly = p_MetaDataProperties.IsReadOnly;
                this.LastAccessTimeDate = p_MetaDataProperties.LastAccessTimeDate;
                this.LastModifiedDate = p_MetaDataProperties.LastModifiedDate;
                // The dictionary is copied into a new instance, so later edits to either object's
                // extra properties do not reach the other.
                if (p_MetaDataProperties.m_ExtraProperty != null)
                    this.m_ExtraProperty = new Dictionary<string, string>(p_MetaDataProperties.m_ExtraProperty);
                this.Size = p_MetaDataProperties.Size;
                this.Attributes = p_MetaDataProperties.Attributes;
                this.AttchmentType = p_MetaDataProperties.AttchmentType;
                this.CreationDate = p_MetaDataProperties.CreationDate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public string FileType { get; set; }
        /// <summary>
        /// Clone the object to another object
        /// </summary>
        /// <param name="p_MetaDataProperties"></param>
        /// <returns></returns>
        public virtual bool Clone(object p_MetaDataProperties)
        {
            try
            {
                // Copies from the argument into this instance. A derived instance also passes, but
                // only the fields declared here are taken. A null argument fails this test and
                // ends in the exception below.
                if (p_MetaDataProperties is MetaDataProperties)
                {
                    MetaDataProperties o_inbox = p_MetaDataProperties as MetaDataProperties;
                    this.Extension = o_inbox.Extension;
                    this.FileName = o_inbox.FileName;
                    this.IsHidden = o_inbox.IsHidden;
                    this.IsReadOnly = o_inbox.IsReadOnly;
                    this.LastAccessTimeDate = o_inbox.LastAccessTimeDate;
                    this.LastModifiedDate = o_inbox.LastModifiedDate;
                    // When the source has no extra properties, this instance keeps its own
                    // dictionary unchanged rather than being set to null.
                    if (o_inbox.m_ExtraProperty != null)
                        this.m_ExtraProperty = new Dictionary<string, string>(o_inbox.m_ExtraProperty);
                    this.Size = o_inbox.Size;
                    this.Attributes = o_inbox.Attributes;
                    this.AttchmentType = o_inbox.AttchmentType;
                    this.CreationDate = o_inbox.CreationDate;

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
            // Reached only after every field has been copied, yet the result is false even then,
            // so a caller learns of a failure only through the exception.
            return false;
        }
    }
}
