using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// An attachment of a message item: a file (bytes in AsArray) or an embedded item (EmbeddedMessage).
    /// </summary>
    [Serializable]
    public class Attachment : IDisposable
    {
        #region object level properties
        /// <summary>Content of a file attachment.</summary>
        public byte[] AsArray { get; set; }
        /// <summary>File name of the attachment.</summary>
        public string FileName { get; set; }
        /// <summary>Display name of the attachment.</summary>
        public string DisplayName { get; set; }
        /// <summary>Extension of the file name (with the dot).</summary>
        public string Extension { get; set; }
        /// <summary>MIME content type.</summary>
        public string ContentType { get; set; }
        /// <summary>Content id (inline attachments referred to by "cid:").</summary>
        public string ContentID { get; set; }
        /// <summary>Position of the attachment in the body.</summary>
        public int Position { get; set; }
        /// <summary>Link id of the attachment.</summary>
        public int AttachmentLinkID { get; set; }
        /// <summary>true when the attachment is the photo of a contact.</summary>
        public bool AttachmentContactPhoto { get; set; }
        /// <summary>true when the attachment is an OLE object.</summary>
        public bool IsOLEObject { get; set; }
        /// <summary>true when the attachment is an embedded item (EmbeddedMessage).</summary>
        public bool IsEmbeded { get; set; }
        /// <summary>The embedded item: one of the seven item classes.</summary>
        public GenericMessageItem EmbeddedMessage { get; set; }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Frees the content and the embedded item.
        /// </summary>
        public void Dispose()
        {
            // Dropping the array lets it be collected even while the Attachment is still
            // referenced; the embedded item is disposed too, and with it its own attachments. A
            // second call does nothing more, because EmbeddedMessage is then null.
            AsArray = null;
            if (EmbeddedMessage != null)
                EmbeddedMessage.Dispose();
            EmbeddedMessage = null;
        }
        #endregion
    }
}
