// Stands in for the Office 365 / Exchange Online server: an item of a mailbox folder, kept as <id>.xml:
// <Item Id ItemClass><Property Name>v</Property>…<Recipient Kind Name Address/><Attachment Name ContentType>base64</Attachment></Item>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ExchangeOnlineStandIn
{
    /// <summary>An item (mail, appointment, contact, distribution list, task, note, journal) of the server folder.</summary>
    public class ServerItem
    {
        #region Properties
        public string Id { get; set; }
        /// <summary>"IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.DistList", "IPM.Task", "IPM.StickyNote", "IPM.Activity".</summary>
        public string ItemClass { get; set; }
        /// <summary>Property values by name (<see cref="PropertyNames"/>), names compared ignoring case.</summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Kind = From|To|Cc|Bcc|Attendee|OptionalAttendee|Member.</summary>
        public List<ServerRecipient> Recipients { get; } = new List<ServerRecipient>();
        public List<ServerAttachment> Attachments { get; } = new List<ServerAttachment>();
        /// <summary>The folder the item was read from or saved into.</summary>
        public ServerFolder Folder { get; internal set; }
        #endregion

        #region Values
        /// <summary>The value of the property, or null.</summary>
        public string Get(string p_strName)
        {
            string l_strValue;
            return Properties.TryGetValue(p_strName, out l_strValue) ? l_strValue : null;
        }

        /// <summary>Sets the property; null removes it.</summary>
        public void Set(string p_strName, string p_strValue)
        {
            if (p_strValue == null)
                Properties.Remove(p_strName);
            else
                Properties[p_strName] = p_strValue;
        }

        /// <summary>The date of the property, or null when absent or unreadable.</summary>
        public DateTime? GetDate(string p_strName)
        {
            DateTime l_dtValue;
            string l_strValue = Get(p_strName);
            if (l_strValue != null && DateTime.TryParse(l_strValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out l_dtValue))
                return l_dtValue;
            return null;
        }

        public void SetDate(string p_strName, DateTime p_dtValue)
        {
            Set(p_strName, p_dtValue.ToString(PropertyNames.DateFormat, CultureInfo.InvariantCulture));
        }
        #endregion

        #region XML
        internal static ServerItem Load(XElement p_Xml, ServerFolder p_Folder)
        {
            ServerItem l_Item = new ServerItem { Id = (string)p_Xml.Attribute("Id"), ItemClass = (string)p_Xml.Attribute("ItemClass"), Folder = p_Folder };
            foreach (XElement l_Property in p_Xml.Elements("Property"))
                l_Item.Properties[(string)l_Property.Attribute("Name")] = l_Property.Value;
            foreach (XElement l_Recipient in p_Xml.Elements("Recipient"))
                l_Item.Recipients.Add(new ServerRecipient((string)l_Recipient.Attribute("Kind"), (string)l_Recipient.Attribute("Name"), (string)l_Recipient.Attribute("Address")));
            foreach (XElement l_Attachment in p_Xml.Elements("Attachment"))
            {
                XElement l_Embedded = l_Attachment.Element("Item");
                l_Item.Attachments.Add(new ServerAttachment
                {
                    Name = (string)l_Attachment.Attribute("Name"),
                    ContentType = (string)l_Attachment.Attribute("ContentType"),
                    ContentId = (string)l_Attachment.Attribute("ContentId"),
                    IsContactPhoto = (bool?)l_Attachment.Attribute("IsContactPhoto") ?? false,
                    EmbeddedItem = l_Embedded == null ? null : Load(l_Embedded, null),
                    Content = l_Embedded == null ? Convert.FromBase64String(l_Attachment.Value.Trim()) : null
                });
            }
            return l_Item;
        }

        internal XElement ToXml()
        {
            return new XElement("Item", new XAttribute("Id", Id ?? ""), new XAttribute("ItemClass", ItemClass ?? ""),
                Properties.Select(p => new XElement("Property", new XAttribute("Name", p.Key), p.Value)),
                Recipients.Select(r => new XElement("Recipient", new XAttribute("Kind", r.Kind ?? ""), new XAttribute("Name", r.Name ?? ""), new XAttribute("Address", r.Address ?? ""))),
                Attachments.Select(a => new XElement("Attachment", new XAttribute("Name", a.Name ?? ""), new XAttribute("ContentType", a.ContentType ?? ""),
                    a.ContentId == null ? null : new XAttribute("ContentId", a.ContentId), a.IsContactPhoto ? new XAttribute("IsContactPhoto", true) : null,
                    a.EmbeddedItem != null ? (object)a.EmbeddedItem.ToXml() : Convert.ToBase64String(a.Content ?? new byte[0]))));
        }
        #endregion
    }

    /// <summary>A sender, recipient, attendee or list member of an item.</summary>
    public class ServerRecipient
    {
        /// <summary>From|To|Cc|Bcc|Attendee|OptionalAttendee|Member.</summary>
        public string Kind;
        public string Name;
        public string Address;

        public ServerRecipient(string p_strKind, string p_strName, string p_strAddress)
        {
            Kind = p_strKind;
            Name = p_strName;
            Address = p_strAddress;
        }
    }

    /// <summary>An attachment of an item: a file's bytes, or an embedded item.</summary>
    public class ServerAttachment
    {
        public string Name;
        public string ContentType;
        /// <summary>Content id of an inline attachment (kept as an attribute).</summary>
        public string ContentId;
        /// <summary>True for the photo of a contact (kept as an attribute).</summary>
        public bool IsContactPhoto;
        public byte[] Content;
        public ServerItem EmbeddedItem;
    }
}
