using System;
using System.Collections.Generic;
using System.Linq;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Office files metadata of different properties diplayed by client when Get Details is clicked
    /// </summary>
    [Serializable]
    public class OfficeMetaData : MetaDataProperties
    {
        /// <summary>
        /// Title of the file
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Author of file
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// Subject of file
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Application of file
        /// </summary>
        public string Application { get; set; }
        /// <summary>
        /// Keywords added to the document
        /// </summary>
        public string Keywords { get; set; }
        /// <summary>
        /// Name of author who changed the file most recently
        /// </summary>
        public string LastAuthor { get; set; }
        /// <summary>
        /// Categories of the document
        /// </summary>
        public string Categories { get; set; }
        /// <summary>
        /// Comments added to the file
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// Name of author who last changed the file
        /// </summary>
        public string LastSavedBy { get; set; }
        /// <summary>
        /// Number of the current version of a document
        /// </summary>
        public string RevisionNumber { get; set; }
        /// <summary>
        /// Number of current version of the file
        /// </summary>
        public string VersionNumber { get; set; }
        /// <summary>
        /// Name of the application used to make the file
        /// </summary>
        public string ProgramName { get; set; }
        /// <summary>
        /// Company by whom file is made
        /// </summary>
        public string Company { get; set; }
        /// <summary>
        /// Manager of the company
        /// </summary>
        public string Manager { get; set; }
        /// <summary>
        /// date and time that content of file is created
        /// </summary>
        public string ContentCreated { get; set; }
        /// <summary>
        /// date and time that the content of file was last changed and saved
        /// </summary>
        public string DateLastSaved { get; set; }
        /// <summary>
        /// date and time that the file was last printed
        /// </summary>
        public DateTime LastPrinted { get; set; }
        /// <summary>
        /// time the file has been open and active
        /// </summary>
        public int TotalEditingTime { get; set; }
        /// <summary>
        /// description of the content and its quality
        /// </summary>
        public string ContentStatus { get; set; }
        /// <summary>
        /// type of Content
        /// </summary>
        public string ContentType { get; set; }
        /// <summary>
        /// no. of pages in the file
        /// </summary>
        public int Pages { get; set; }
        /// <summary>
        /// no. of words in the file
        /// </summary>
        public int WordCount { get; set; }
        /// <summary>
        /// no. of characters in the file
        /// </summary>
        public int CharacterCount { get; set; }
        /// <summary>
        /// no. of characters with spaces
        /// </summary>
        public int CharacterCountwithSpaces { get; set; }
        /// <summary>
        /// no. of byte in the file
        /// </summary>
        public int ByteCount { get; set; }
        /// <summary>
        /// no. of lines in the file
        /// </summary>
        public int LineCount { get; set; }
        /// <summary>
        /// no. of paragraphs in the file
        /// </summary>
        public int ParagraphCount { get; set; }
        /// <summary>
        /// no. of slides in the file
        /// </summary>
        public int SlideCount { get; set; }
        /// no. of notes in the file
        public int NoteCount { get; set; }
        /// <summary>
        /// no. of hidden slides in the file
        /// </summary>
        public int HiddenSlideCount { get; set; }
        /// <summary>
        /// no. of multimedia available as clip art in the slide
        /// </summary>
        public int MultimediaClipCount { get; set; }
        /// <summary>
        /// file extension and bit type template
        /// </summary>
        public string Template { get; set; }
        /// <summary>
        /// Scale of the document from 0 to 100
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// flag to inidcate if any links are dirty
        /// </summary>
        public bool LinksDirty { get; set; }
        /// <summary>
        /// language that was used to save file
        /// </summary>
        public string Langauge { get; set; }
        /// <summary>
        /// format of the presentation
        /// </summary>
        public string PresnetaionFormat { get; set; }
        /// <summary>
        /// flag to indicate if presnetation is shared
        /// </summary>
        public bool IsShared { get; set; }




        #region Interface ICloneable Members
        /// <summary>
        ///  Copy the values of the given OfficeMetaData object into the current one, a flat copy only
        /// </summary>
        /// <returns>returns false</returns>
        public virtual bool Clone(object p_MetaDataProperties)
        {
            // Clone overwrites this instance's values from the argument rather than returning a
            // new object. The return value is always false when it completes, so callers learn of
            // a failure only through an exception.
            try
            {
                // If it is a valid meta data then copy
                if (p_MetaDataProperties is OfficeMetaData)
                {
                    // The is check above ensures this as cast cannot yield null here. A null
                    // argument fails that check and ends in the type-mismatch exception.
                    OfficeMetaData p_OfficeMetaDataProperties = p_MetaDataProperties as OfficeMetaData;
                    // Base-class members are copied first, then the Office-specific ones. The
                    // order carries no dependency, since each assignment only reads the source.
                    this.Extension = p_OfficeMetaDataProperties.Extension;
                    this.FileName = p_OfficeMetaDataProperties.FileName;
                    this.IsHidden = p_OfficeMetaDataProperties.IsHidden;
                    this.IsReadOnly = p_OfficeMetaDataProperties.IsReadOnly;
                    this.LastAccessTimeDate = p_OfficeMetaDataProperties.LastAccessTimeDate;
                    this.LastModifiedDate = p_OfficeMetaDataProperties.LastModifiedDate;

                    // The dictionary is copied into a new instance so later edits to either
                    // object's extra properties stay separate. When the source has none, this
                    // object keeps whatever dictionary it already held.
                    if (p_OfficeMetaDataProperties.m_ExtraProperty != null)
                        this.m_ExtraProperty = new Dictionary<string, string>(p_OfficeMetaDataProperties.m_ExtraProperty);

                    this.Size = p_OfficeMetaDataProperties.Size;
                    this.Attributes = p_OfficeMetaDataProperties.Attributes;
                    this.AttchmentType = p_OfficeMetaDataProperties.AttchmentType;
                    this.CreationDate = p_OfficeMetaDataProperties.CreationDate;

                    // Every property declared in this class is copied from here on. A property
                    // added later must also be added to this list, or the target keeps its
                    // previous value. Strings are immutable, so sharing them with the source is
                    // enough for a flat copy.
                    this.Title = p_OfficeMetaDataProperties.Title;
                    this.Author = p_OfficeMetaDataProperties.Author;
                    this.Subject = p_OfficeMetaDataProperties.Subject;
                    this.Application = p_OfficeMetaDataProperties.Application;
                    this.Keywords = p_OfficeMetaDataProperties.Keywords;
                    this.LastAuthor = p_OfficeMetaDataProperties.LastAuthor;
                    this.Categories = p_OfficeMetaDataProperties.Categories;
                    this.Comments = p_OfficeMetaDataProperties.Comments;
                    this.LastSavedBy = p_OfficeMetaDataProperties.LastSavedBy;
                    this.RevisionNumber = p_OfficeMetaDataProperties.RevisionNumber;
                    this.VersionNumber = p_OfficeMetaDataProperties.VersionNumber;
                    this.ProgramName = p_OfficeMetaDataProperties.ProgramName;
                    this.Company = p_OfficeMetaDataProperties.Company;
                    this.Manager = p_OfficeMetaDataProperties.Manager;
                    this.ContentCreated = p_OfficeMetaDataProperties.ContentCreated;
                    this.DateLastSaved = p_OfficeMetaDataProperties.DateLastSaved;
                    // LastPrinted is a DateTime and the counts below are ints, so these are copied
                    // by value.
                    this.LastPrinted = p_OfficeMetaDataProperties.LastPrinted;
                    this.TotalEditingTime = p_OfficeMetaDataProperties.TotalEditingTime;
                    this.ContentStatus = p_OfficeMetaDataProperties.ContentStatus;
                    this.ContentType = p_OfficeMetaDataProperties.ContentType;
                    this.Pages = p_OfficeMetaDataProperties.Pages;
                    this.WordCount = p_OfficeMetaDataProperties.WordCount;
                    this.CharacterCount = p_OfficeMetaDataProperties.CharacterCount;
                    this.CharacterCountwithSpaces = p_OfficeMetaDataProperties.CharacterCountwithSpaces;
                    this.ByteCount = p_OfficeMetaDataProperties.ByteCount;
                    this.LineCount = p_OfficeMetaDataProperties.LineCount;
                    this.ParagraphCount = p_OfficeMetaDataProperties.ParagraphCount;
                    this.SlideCount = p_OfficeMetaDataProperties.SlideCount;
                    this.NoteCount = p_OfficeMetaDataProperties.NoteCount;
                    this.HiddenSlideCount = p_OfficeMetaDataProperties.HiddenSlideCount;
                    this.MultimediaClipCount = p_OfficeMetaDataProperties.MultimediaClipCount;
                    this.Template = p_OfficeMetaDataProperties.Template;
                    this.Scale = p_OfficeMetaDataProperties.Scale;
                    this.LinksDirty = p_OfficeMetaDataProperties.LinksDirty;
                    this.Langauge = p_OfficeMetaDataProperties.Langauge;
                    this.PresnetaionFormat = p_OfficeMetaDataProperties.PresnetaionFormat;
                    this.IsShared = p_OfficeMetaDataProperties.IsShared;
                }
                else
                {
                    // Only an OfficeMetaData or a subclass passes the check. Any other metadata
                    // type, such as PDFProperties, is rejected here.
                    throw new Exception("metaDataProperties type is not matching.");
                }
            }
            catch (Exception exc)
            {
                // The catch only rethrows, so the caller receives this mismatch exception or any
                // exception raised while reading or setting a property.
                throw exc;
            }
            // Reached only after a full copy, and the value is false regardless.
            return false;
        }
        #endregion
    }
}
