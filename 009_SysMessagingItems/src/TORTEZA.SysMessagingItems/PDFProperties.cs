using System;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// class of pdf file metadata that are diplayed when Get Details is click by client 
    /// </summary>
    [Serializable]
    public class PDFProperties : MetaDataProperties
    {
        /// <summary>
        /// These backing fields are public, so callers can write them directly as well as through
        /// the properties. The properties add no checks, so both routes read and write the same
        /// value.
        /// </summary>
        public string title;
        public string author;
        public string subject;
        public string keywords;
        public string application;
        public string pdfProducer;
        public bool fastWebView;
        public string pdfVersion;
        public string information;
        /// <summary>
        /// These dates belong to the PDF itself and are kept apart from the CreationDate and
        /// LastModifiedDate of the base metadata.
        /// </summary>
        public DateTime pDFCreationDate;
        public DateTime pDFModificationDate;
        public int pDFPages;
        /// <summary>
        /// Title of pdf file
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title=value;
            }
        }
        /// <summary>
        /// Author of pdf file
        /// </summary>
        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }
        /// <summary>
        /// Subject of pdf file
        /// </summary>
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        /// <summary>
        /// Keywords associated with the file
        /// </summary>
        public string Keywords
        {
            get
            {
                return keywords;
            }
            set
            {
                keywords = value;
            }
        }
        /// <summary>
        /// The name of the document application
        /// </summary>
        public string Application
        {
            get
            {
                return application;
            }
            set
            {
                application = value;
            }
        }
        /// <summary>
        /// The name of the PDF producer
        /// </summary>
        public string PdfProducer
        {
            get
            {
                return pdfProducer;
            }
            set
            {
                pdfProducer = value;
            }
        }
        /// <summary>
        /// flag to indicate if fast web view is enabled
        /// </summary>
        public bool FastWebView
        {
            get
            {
                return fastWebView;
            }
            set
            {
                fastWebView = value;
            }
        }
        /// <summary>
        /// verision number of PDF
        /// </summary>
        public string PdfVersion
        {
            get
            {
                return pdfVersion;
            }
            set
            {
                pdfVersion = value;
            }
        }
        ///  <summary>
        /// PDF information details
        /// </summary>
        public string Information
        {
            get
            {
                return information;
            }
            set
            {
                information = value;
            }
        }
        /// <summary>
        /// date when PDF was created
        /// </summary>
        public DateTime PDFCreationDate
        {
            get
            {
                return pDFCreationDate;
            }
            set
            {
                pDFCreationDate = value;
            }
        }
        /// <summary>
        /// date when PDF was modified
        /// </summary>
        public DateTime PDFModificationDate
        {
            get
            {
                return pDFModificationDate;
            }
            set
            {
                pDFModificationDate = value;
            }
        }
        /// <summary>
        /// no. of pages in the file
        /// </summary>
        public int PDFPages
        {
            get
            {
                return pDFPages;
            }
            set
            {
                pDFPages = value;
            }
        }
        #region Interface ICloneable Members
        /// <summary>
        ///  Copy the values of the given PDFProperties object into the current one
        /// </summary>
        /// <returns>returns false</returns>
        public virtual bool Clone(object p_MetaDataProperties)
        {
            // Like the Office version, this overwrites the current instance from the argument. It
            // returns false on success and throws on a null or non-PDFProperties argument.
            try
            {
                // If it is a valid meta data then copy
                if (p_MetaDataProperties is PDFProperties)
                {
                    PDFProperties p_PDFMetaDataProperties = p_MetaDataProperties as PDFProperties;
                    this.Extension = p_PDFMetaDataProperties.Extension;
                    this.FileName = p_PDFMetaDataProperties.FileName;
                    this.IsHidden = p_PDFMetaDataProperties.IsHidden;
                    this.IsReadOnly = p_PDFMetaDataProperties.IsReadOnly;
                    this.LastAccessTimeDate = p_PDFMetaDataProperties.LastAccessTimeDate;
                    this.LastModifiedDate = p_PDFMetaDataProperties.LastModifiedDate;
                    // A new dictionary is made so the two objects do not share extra properties. A
                    // null source dictionary leaves this object's own one in place.
                    if (p_PDFMetaDataProperties.m_ExtraProperty != null)
                        this.m_ExtraProperty = new Dictionary<string, string>(p_PDFMetaDataProperties.m_ExtraProperty);
                    this.Size = p_PDFMetaDataProperties.Size;
                    this.Attributes = p_PDFMetaDataProperties.Attributes;
                    this.AttchmentType = p_PDFMetaDataProperties.AttchmentType;
                    this.CreationDate = p_PDFMetaDataProperties.CreationDate;

                    // Each property declared in this class is copied below. One added later must
                    // be added here too, or the target keeps its old value.
                    this.Title = p_PDFMetaDataProperties.Title;
                    this.Author = p_PDFMetaDataProperties.Author;
                    this.Subject = p_PDFMetaDataProperties.Subject;
                    this.Keywords = p_PDFMetaDataProperties.Keywords;
                    this.Application = p_PDFMetaDataProperties.Application;
                    // Reading the field rather than the property gives the same value, since the
                    // getter returns the field as is.
                    this.PdfProducer = p_PDFMetaDataProperties.pdfProducer;
                    this.FastWebView = p_PDFMetaDataProperties.FastWebView;
                    this.PdfVersion = p_PDFMetaDataProperties.PdfVersion;
                    this.Information = p_PDFMetaDataProperties.Information;
                    this.PDFCreationDate = p_PDFMetaDataProperties.PDFCreationDate;
                    this.PDFModificationDate = p_PDFMetaDataProperties.PDFModificationDate;
                    this.PDFPages = p_PDFMetaDataProperties.PDFPages;
                }
                else
                {
                    // An OfficeMetaData, or any other type that does not derive from
                    // PDFProperties, is rejected here.
                    throw new Exception("metaDataProperties type is not matching.");
                }
            }
            catch (Exception exc)
            {
                // Rethrowing passes the mismatch exception, or any failure during the copy, on to
                // the caller.
                throw exc;
            }
            return false;
        }
        #endregion
    }
}
