// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): the attachments of an item (files with their
// bytes, embedded items) as the ExchangeOnline server folder keeps them.
using System.Collections.Generic;
using System.Linq;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>An attachment of an item.</summary>
    public abstract class Attachment
    {
        internal Attachment(ServerAttachment p_ServerAttachment)
        {
            Name = p_ServerAttachment.Name;
            ContentType = p_ServerAttachment.ContentType;
        }

        public string Name { get; private set; }
        public string ContentType { get; private set; }
    }

    /// <summary>A file attachment with its bytes.</summary>
    public class FileAttachment : Attachment
    {
        internal FileAttachment(ServerAttachment p_ServerAttachment) : base(p_ServerAttachment)
        {
            Content = p_ServerAttachment.Content;
        }

        public byte[] Content { get; private set; }
    }

    /// <summary>An item embedded in another.</summary>
    public class ItemAttachment : Attachment
    {
        internal ItemAttachment(ExchangeService p_Service, ServerAttachment p_ServerAttachment) : base(p_ServerAttachment)
        {
            Item = Item.Create(p_Service, p_ServerAttachment.EmbeddedItem);
        }

        public Item Item { get; private set; }
    }

    /// <summary>The attachments of an item.</summary>
    public class AttachmentCollection : List<Attachment>
    {
        internal AttachmentCollection(ExchangeService p_Service, IEnumerable<ServerAttachment> p_Attachments)
            : base(p_Attachments.Select(a => a.EmbeddedItem != null ? (Attachment)new ItemAttachment(p_Service, a) : new FileAttachment(a)))
        {
        }
    }
}
