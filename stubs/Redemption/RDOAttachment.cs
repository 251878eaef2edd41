// Stand-in for Redemption's RDOAttachments/RDOAttachment, RDORecipients/RDORecipient and RDOUserProperties/
// RDOUserProperty (attachments, recipients and custom properties of a message in an Outlook PST file), kept as
// <Attachment>, <Recipient> and <UserProperty> children of the item's element in the PST container. An attachment
// made from a message file (RDOMail.SaveAs olMSG) holds the message as an embedded <Item>.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    #region RDOAttachments
    /// <summary>
    /// The attachments of a message.
    /// </summary>
    public class RDOAttachments : IEnumerable
    {
        private readonly RDOMail m_objMessage;

        internal RDOAttachments(RDOMail p_objMessage)
        {
            m_objMessage = p_objMessage;
        }

        /// <summary>Number of attachments.</summary>
        public int Count
        {
            get { return m_objMessage.m_objElement.Elements("Attachment").Count(); }
        }

        /// <summary>The attachment at a 1-based index.</summary>
        public RDOAttachment this[object Index]
        {
            get { return new RDOAttachment(m_objMessage.m_objContainer, ElementAt(Index)); }
        }

        /// <summary>
        /// Attaches a file. Type olByValue (1) or olOLE (6) keeps the file's bytes; with no Type (or olEmbeddeditem) a
        /// message file written by SaveAs becomes an embedded message, any other file is attached by value.
        /// </summary>
        /// <param name="Source">Path of the file.</param>
        /// <param name="Type">An rdoAttachmentType value, or null.</param>
        /// <param name="Position">Position of the attachment in the body.</param>
        /// <param name="DisplayName">Name shown for the attachment.</param>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string l_strPath = Source as string;
            if (string.IsNullOrEmpty(l_strPath) || !File.Exists(l_strPath))
                throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
            int l_iType = Type == null ? 0 : Convert.ToInt32(Type);
            XElement l_objAttachment = new XElement("Attachment");
            RDOAttachment l_objResult = new RDOAttachment(m_objMessage.m_objContainer, l_objAttachment);
            XElement l_objEmbedded = (l_iType == 0 || l_iType == (int)rdoAttachmentType.olEmbeddeditem) ? RDOMail.ReadMessageFile(l_strPath) : null;
            if (l_objEmbedded != null)
            {
                l_objResult.SetProperty("Type", (int)rdoAttachmentType.olEmbeddeditem);
                l_objAttachment.Add(l_objEmbedded);
            }
            else
            {
                l_objResult.SetProperty("Type", l_iType == 0 ? (int)rdoAttachmentType.olByValue : l_iType);
                l_objResult.SetProperty("Data", File.ReadAllBytes(l_strPath));
            }
            l_objResult.SetProperty("FileName", Path.GetFileName(l_strPath));
            l_objResult.SetProperty("DisplayName", DisplayName == null || DisplayName.ToString() == "" ? Path.GetFileName(l_strPath) : DisplayName.ToString());
            l_objResult.SetProperty("Position", Position == null ? 0 : Convert.ToInt32(Position));
            m_objMessage.m_objElement.Add(l_objAttachment);
            return l_objResult;
        }

        /// <summary>Removes the attachment at a 1-based index.</summary>
        public void Remove(object Index)
        {
            ElementAt(Index).Remove();
        }

        private XElement ElementAt(object p_objIndex)
        {
            XElement l_objAttachment = m_objMessage.m_objElement.Elements("Attachment").ElementAtOrDefault(Convert.ToInt32(p_objIndex) - 1);
            if (l_objAttachment == null)
                throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
            return l_objAttachment;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XElement l_objAttachment in m_objMessage.m_objElement.Elements("Attachment").ToList())
                yield return new RDOAttachment(m_objMessage.m_objContainer, l_objAttachment);
        }
    }

    /// <summary>
    /// An attachment: a file's bytes, or an embedded message.
    /// </summary>
    public class RDOAttachment : RDOPropertyHolder
    {
        internal RDOAttachment(PstContainer p_objContainer, XElement p_objElement)
            : base(p_objContainer, p_objElement)
        {
        }

        /// <summary>File name of the attachment.</summary>
        public string FileName { get { return S(); } }
        public string DisplayName { get { return S(); } set { P(value); } }
        public bool Hidden { get { return B(); } set { P(value); } }
        public int Position { get { return I(); } }
        public rdoAttachmentType Type { get { return (rdoAttachmentType)I(1); } }

        /// <summary>The bytes of a file attachment (null for an embedded message).</summary>
        public object AsArray
        {
            get { return GetProperty("Data"); }
        }

        /// <summary>The embedded message (null for a file attachment).</summary>
        public RDOMail EmbeddedMsg
        {
            get
            {
                XElement l_objItem = m_objElement.Element("Item");
                return l_objItem == null ? null : RDOMail.Wrap(m_objContainer, l_objItem, null);
            }
        }

        /// <summary>Writes the PST file.</summary>
        public void Save()
        {
            m_objContainer.Write();
        }
    }
    #endregion

    #region RDORecipients
    /// <summary>
    /// The recipients of a message.
    /// </summary>
    public class RDORecipients : IEnumerable
    {
        private readonly RDOMail m_objMessage;

        internal RDORecipients(RDOMail p_objMessage)
        {
            m_objMessage = p_objMessage;
        }

        /// <summary>The recipient at a 1-based index.</summary>
        public RDORecipient this[int Index]
        {
            get
            {
                XElement l_objRecipient = m_objMessage.m_objElement.Elements("Recipient").ElementAtOrDefault(Index - 1);
                if (l_objRecipient == null)
                    throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
                return new RDORecipient(m_objMessage.m_objContainer, l_objRecipient);
            }
        }

        /// <summary>Adds a To recipient by name (or address).</summary>
        public RDORecipient Add(object Name)
        {
            XElement l_objElement = new XElement("Recipient");
            m_objMessage.m_objElement.Add(l_objElement);
            RDORecipient l_objRecipient = new RDORecipient(m_objMessage.m_objContainer, l_objElement);
            l_objRecipient.Name = Name == null ? "" : Name.ToString();
            return l_objRecipient;
        }

        /// <summary>Gives an address to each recipient whose name is an address; true when every recipient has one.</summary>
        public bool ResolveAll(object ShowDialog = null, object ParentWndHandle = null)
        {
            bool l_blnAll = true;
            foreach (RDORecipient l_objRecipient in this)
            {
                if (string.IsNullOrEmpty(l_objRecipient.Address) && l_objRecipient.Name != null && l_objRecipient.Name.Contains("@"))
                    l_objRecipient.Address = l_objRecipient.Name;
                l_blnAll &= !string.IsNullOrEmpty(l_objRecipient.Address);
            }
            return l_blnAll;
        }

        /// <summary>Replaces the recipients of a type (1 To, 2 Cc, 3 Bcc) by those of a ";"-separated list.</summary>
        internal void ReplaceOfType(int p_iType, string p_strList)
        {
            foreach (RDORecipient l_objRecipient in this)
                if (l_objRecipient.Type == p_iType)
                    l_objRecipient.m_objElement.Remove();
            foreach (string l_strEntry in (p_strList ?? "").Split(';'))
            {
                string l_strName = l_strEntry.Trim();
                if (l_strName.Length == 0)
                    continue;
                string l_strAddress = l_strName.Contains("@") ? l_strName : "";
                int l_iOpen = l_strName.LastIndexOf('<');
                if (l_iOpen >= 0 && l_strName.EndsWith(">"))
                {
                    l_strAddress = l_strName.Substring(l_iOpen + 1, l_strName.Length - l_iOpen - 2).Trim();
                    l_strName = l_strName.Substring(0, l_iOpen).Trim().Trim('"');
                    if (l_strName.Length == 0)
                        l_strName = l_strAddress;
                }
                RDORecipient l_objRecipient = Add(l_strName);
                l_objRecipient.Address = l_strAddress;
                l_objRecipient.Type = p_iType;
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XElement l_objRecipient in m_objMessage.m_objElement.Elements("Recipient").ToList())
                yield return new RDORecipient(m_objMessage.m_objContainer, l_objRecipient);
        }
    }

    /// <summary>
    /// A recipient of a message.
    /// </summary>
    public class RDORecipient : RDOPropertyHolder
    {
        private const int PR_RECIPIENT_TYPE = 0x0C150003;

        internal RDORecipient(PstContainer p_objContainer, XElement p_objElement)
            : base(p_objContainer, p_objElement)
        {
        }

        public string Name { get { return S(); } set { P(value); } }
        public string Address { get { return S(); } set { P(value); } }

        /// <summary>1 To (required attendee), 2 Cc (optional), 3 Bcc (resource).</summary>
        public int Type
        {
            get { object l_objType = get_Fields(PR_RECIPIENT_TYPE); return l_objType == null ? 1 : Convert.ToInt32(l_objType); }
            set { set_Fields(PR_RECIPIENT_TYPE, value); }
        }
    }
    #endregion

    #region RDOUserProperties
    /// <summary>
    /// The custom properties of a message.
    /// </summary>
    public class RDOUserProperties
    {
        private readonly RDOMail m_objMessage;

        internal RDOUserProperties(RDOMail p_objMessage)
        {
            m_objMessage = p_objMessage;
        }

        /// <summary>Adds a custom property (replacing one of the same name).</summary>
        public RDOUserProperty Add(string Name, rdoUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            RDOUserProperty l_objExisting = Find(Name);
            if (l_objExisting != null)
                l_objExisting.m_objElement.Remove();
            XElement l_objElement = new XElement("UserProperty", new XAttribute("Name", Name), new XAttribute("Type", (int)Type));
            m_objMessage.m_objElement.Add(l_objElement);
            return new RDOUserProperty(m_objMessage.m_objContainer, l_objElement);
        }

        /// <summary>The custom property of that name, or null.</summary>
        public RDOUserProperty Find(string Name)
        {
            XElement l_objElement = m_objMessage.m_objElement.Elements("UserProperty")
                .FirstOrDefault(u => string.Equals((string)u.Attribute("Name"), Name, StringComparison.OrdinalIgnoreCase));
            return l_objElement == null ? null : new RDOUserProperty(m_objMessage.m_objContainer, l_objElement);
        }
    }

    /// <summary>
    /// A custom property of a message.
    /// </summary>
    public class RDOUserProperty : RDOPropertyHolder
    {
        internal RDOUserProperty(PstContainer p_objContainer, XElement p_objElement)
            : base(p_objContainer, p_objElement)
        {
        }

        public object Value
        {
            get { return GetProperty("Value"); }
            set { SetProperty("Value", value); }
        }
    }
    #endregion
}
