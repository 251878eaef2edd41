using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The root of every entity of the message model: message items (GenericMessageItem) and documents (GenericDocumentItem).
    /// </summary>
    [Serializable]
    public abstract class GenericEntity
    {
    }

    /// <summary>
    /// The base class for document entities read from the file system, like images.
    /// Not serializable: its subclasses hold a logger.
    /// </summary>
    public abstract class GenericDocumentItem : GenericEntity
    {
        #region object level properties
        /// <summary>File name of the document.</summary>
        public string Name { get; set; }
        /// <summary>Folder that holds the document.</summary>
        public string FolderPath { get; set; }
        /// <summary>Last access time, as text.</summary>
        public string LastOpened { get; set; }
        /// <summary>Last write time, as text.</summary>
        public string Modified { get; set; }
        /// <summary>Creation time, as text.</summary>
        public string Created { get; set; }
        /// <summary>Size of the file in bytes.</summary>
        public long Size { get; set; }
        /// <summary>Size the file takes on disk in bytes.</summary>
        public long SizeOnDisk { get; set; }
        /// <summary>Kind of the document.</summary>
        public DocumentType Type { get; set; }
        #endregion

        #region object level functions
        /// <summary>
        /// Copies the given document into this one.
        /// </summary>
        /// <param name="source">The document to copy.</param>
        /// <returns>true when copied.</returns>
        public abstract bool Clone(object source);
        #endregion
    }
}
