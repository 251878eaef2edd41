// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): file attachments and item (embedded)
// attachments, kept as <Attachment> elements of the item in the ExchangeOnline server folder.
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange
{
    /// <summary>An attachment to add to an item.</summary>
    public abstract class Attachment
    {
        /// <summary>The attachment as the server keeps it.</summary>
        internal abstract ServerAttachment ToServerAttachment();
    }

    /// <summary>A file attachment.</summary>
    public class FileAttachment : Attachment
    {
        private readonly byte[] m_Content;
        private readonly string m_strName;
        private string m_strContentId;
        private bool m_bIsContactPhoto;

        public FileAttachment(byte[] p_Content, string p_strName)
        {
            m_Content = p_Content;
            m_strName = p_strName;
        }

        public string ContentId { set { m_strContentId = value; } }
        public bool IsContactPhoto { set { m_bIsContactPhoto = value; } }

        internal override ServerAttachment ToServerAttachment()
        {
            return new ServerAttachment { Name = m_strName, ContentType = "application/octet-stream", Content = m_Content,
                ContentId = m_strContentId, IsContactPhoto = m_bIsContactPhoto };
        }
    }

    /// <summary>An item embedded as an attachment; named after the item's subject.</summary>
    public class ItemAttachment : Attachment
    {
        private readonly Item m_objItem;

        public ItemAttachment(Item p_objItem)
        {
            m_objItem = p_objItem;
            Name = p_objItem.Subject;
        }

        public string Name { get; set; }

        internal override ServerAttachment ToServerAttachment()
        {
            return new ServerAttachment { Name = Name, EmbeddedItem = m_objItem.ToServerItem() };
        }
    }
}
