// Stand-in for Redemption's RDOMail (a message of an Outlook PST file, base of the other item classes), kept as an
// <Item EntryID MessageClass> element of the PST container with <Property>, <Recipient>, <Attachment>,
// <UserProperty> children. A new item joins its folder on Save(); SaveAs(olMSG) writes the item to a file on its own.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    /// <summary>
    /// A message: mail, and the base of the appointment, contact, list, journal, note and task classes.
    /// </summary>
    public class RDOMail : RDOPropertyHolder
    {
        /// <summary>The folder the item belongs to (null for an embedded message).</summary>
        internal XElement m_objFolderElement;

        internal RDOMail(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement)
        {
            m_objFolderElement = p_objFolderElement;
        }

        /// <summary>The object of the item's class (by its message class) over an item element.</summary>
        internal static RDOMail Wrap(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
        {
            string l_strClass = ((string)p_objElement.Attribute("MessageClass") ?? "").ToUpperInvariant();
            if (l_strClass.StartsWith("IPM.APPOINTMENT") || l_strClass.StartsWith("IPM.SCHEDULE.MEETING"))
                return new RDOAppointmentItem(p_objContainer, p_objElement, p_objFolderElement);
            if (l_strClass.StartsWith("IPM.CONTACT"))
                return new RDOContactItem(p_objContainer, p_objElement, p_objFolderElement);
            if (l_strClass.StartsWith("IPM.DISTLIST"))
                return new RDODistListItem(p_objContainer, p_objElement, p_objFolderElement);
            if (l_strClass.StartsWith("IPM.ACTIVITY"))
                return new RDOJournalItem(p_objContainer, p_objElement, p_objFolderElement);
            if (l_strClass.StartsWith("IPM.STICKYNOTE"))
                return new RDONoteItem(p_objContainer, p_objElement, p_objFolderElement);
            if (l_strClass.StartsWith("IPM.TASK"))
                return new RDOTaskItem(p_objContainer, p_objElement, p_objFolderElement);
            return new RDOMail(p_objContainer, p_objElement, p_objFolderElement);
        }

        #region identity
        /// <summary>Unique id of the item in the store.</summary>
        public string EntryID
        {
            get { return (string)m_objElement.Attribute("EntryID"); }
        }

        /// <summary>Message class (IPM.Note, IPM.Appointment …).</summary>
        public string MessageClass
        {
            get { return (string)m_objElement.Attribute("MessageClass"); }
            set { m_objElement.SetAttributeValue("MessageClass", value ?? "IPM.Note"); }
        }

        /// <summary>The folder the item was created in (an RDOFolder); null for an embedded message.</summary>
        public object Parent
        {
            get { return m_objFolderElement == null ? null : new RDOFolder(m_objContainer, m_objFolderElement); }
        }

        /// <summary>Size of the item in bytes.</summary>
        public int Size
        {
            get { return Encoding.UTF8.GetByteCount(m_objElement.ToString(SaveOptions.DisableFormatting)); }
        }
        #endregion

        #region collections
        public RDOAttachments Attachments
        {
            get { return new RDOAttachments(this); }
        }

        public RDORecipients Recipients
        {
            get { return new RDORecipients(this); }
        }

        public RDOUserProperties UserProperties
        {
            get { return new RDOUserProperties(this); }
        }
        #endregion

        #region sender
        /// <summary>The sender; sets SenderName, SenderEmailAddress, SenderEmailType and SenderEntryID.</summary>
        public RDOAddressEntry Sender
        {
            set
            {
                if (value == null)
                    return;
                SenderName = value.Name;
                SenderEmailAddress = value.Address;
                SenderEmailType = value.Type;
                SenderEntryID = value.EntryID;
            }
        }

        /// <summary>The user the item was sent on behalf of.</summary>
        public RDOAddressEntry SentOnBehalfOf
        {
            set
            {
                if (value == null)
                    return;
                SentOnBehalfOfName = value.Name;
                SentOnBehalfOfEmailAddress = value.Address;
                SentOnBehalfOfEmailType = value.Type;
                SentOnBehalfOfEntryID = value.EntryID;
            }
        }
        #endregion

        #region recipients as text
        /// <summary>Display list of the To recipients; setting it replaces them.</summary>
        public string To
        {
            get { return S(); }
            set { P(value); Recipients.ReplaceOfType(1, value); }
        }

        /// <summary>Display list of the Cc recipients; setting it replaces them.</summary>
        public string CC
        {
            get { return S(); }
            set { P(value); Recipients.ReplaceOfType(2, value); }
        }

        /// <summary>Display list of the Bcc recipients; setting it replaces them.</summary>
        public string BCC
        {
            get { return S(); }
            set { P(value); Recipients.ReplaceOfType(3, value); }
        }
        #endregion

        #region properties
        public bool AlternateRecipientAllowed { get { return B(); } set { P(value); } }
        public bool AutoForwarded { get { return B(); } set { P(value); } }
        public bool DeleteAfterSubmit { get { return B(); } set { P(value); } }
        public bool DownloadPictures { get { return B(); } set { P(value); } }
        public bool HidePaperClip { get { return B(); } set { P(value); } }
        public bool NoAging { get { return B(); } set { P(value); } }
        public bool OriginatorDeliveryReportRequested { get { return B(); } set { P(value); } }
        public bool ReadReceiptRequested { get { return B(); } set { P(value); } }
        public bool RecipientReassignmentProhibited { get { return B(); } set { P(value); } }
        public bool ReminderOverrideDefault { get { return B(); } set { P(value); } }
        public bool ReminderPlaySound { get { return B(); } set { P(value); } }
        public bool ReminderSet { get { return B(); } set { P(value); } }
        public bool Sent { get { return B(); } set { P(value); } }
        public bool UnRead { get { return B(); } set { P(value); } }

        public string Body { get { return S(); } set { P(value); } }
        public string HTMLBody { get { return S(); } set { P(value); } }
        public string RTFBody { get { return S(); } set { P(value); } }
        public string Subject { get { return S(); } set { P(value); } }
        public string SenderEmailAddress { get { return S(); } set { P(value); } }
        public string SenderName { get { return S(); } set { P(value); } }
        public string BillingInformation { get { return S(); } set { P(value); } }
        public string Categories { get { return S(); } set { P(value); } }
        public string Companies { get { return S(); } set { P(value); } }
        public string ConversationIndex { get { return S(); } set { P(value); } }
        public string ConversationTopic { get { return S(); } set { P(value); } }
        public string FlagRequest { get { return S(); } set { P(value); } }
        public string Mileage { get { return S(); } set { P(value); } }
        public string ReceivedByEntryID { get { return S(); } set { P(value); } }
        public string ReceivedByName { get { return S(); } set { P(value); } }
        public string ReceivedOnBehalfOfEntryID { get { return S(); } set { P(value); } }
        public string ReceivedOnBehalfOfName { get { return S(); } set { P(value); } }
        public string ReminderSoundFile { get { return S(); } set { P(value); } }
        public string SenderEmailType { get { return S(); } set { P(value); } }
        public string SenderEntryID { get { return S(); } set { P(value); } }
        public string SentOnBehalfOfEmailAddress { get { return S(); } set { P(value); } }
        public string SentOnBehalfOfEmailType { get { return S(); } set { P(value); } }
        public string SentOnBehalfOfEntryID { get { return S(); } set { P(value); } }
        public string SentOnBehalfOfName { get { return S(); } set { P(value); } }
        public string VotingOptions { get { return S(); } set { P(value); } }
        public string VotingResponse { get { return S(); } set { P(value); } }

        public int BodyFormat { get { return I(1); } set { P(value); } }
        public int FlagIcon { get { return I(); } set { P(value); } }
        public int FlagStatus { get { return I(); } set { P(value); } }
        public int Importance { get { return I(1); } set { P(value); } }
        public int InternetCodepage { get { return I(); } set { P(value); } }
        public int Sensitivity { get { return I(); } set { P(value); } }

        public DateTime ReceivedTime { get { return D(); } set { P(value); } }
        public DateTime SentOn { get { return D(); } set { P(value); } }
        public DateTime DeferredDeliveryTime { get { return D(); } set { P(value); } }
        public DateTime ExpiryTime { get { return D(); } set { P(value); } }
        public DateTime FlagDueBy { get { return D(); } set { P(value); } }
        public DateTime ReminderTime { get { return D(); } set { P(value); } }
        #endregion

        #region save, save as, import
        /// <summary>Writes the item: a new item joins its folder, then the PST file is rewritten.</summary>
        public void Save()
        {
            if (m_objElement.Parent == null && m_objFolderElement != null)
                m_objFolderElement.Add(m_objElement);
            m_objContainer.Write();
        }

        /// <summary>
        /// Writes the item to a file. Type olMSG (3, the default) writes the item as a stand-alone message file that
        /// Import and RDOAttachments.Add read back.
        /// </summary>
        public void SaveAs(string Path, object Type = null)
        {
            int l_iType = Type == null ? (int)rdoSaveAsType.olMSG : Convert.ToInt32(Type);
            if (l_iType != (int)rdoSaveAsType.olMSG)
                throw MAPIError.Create("MAPI_E_NO_SUPPORT", 0x80040102);
            new XDocument(new XElement(m_objElement)).Save(Path);
        }

        /// <summary>
        /// Reads the item's content from a file: a message file (olMSG), an RFC 822 message (1024, 1030, 1031), a vCard
        /// (olVCard) or an iCalendar event (olICal).
        /// </summary>
        public void Import(string Path, object Type = null)
        {
            int l_iType = Type == null ? (int)rdoSaveAsType.olMSG : Convert.ToInt32(Type);
            if (l_iType == (int)rdoSaveAsType.olMSG)
            {
                XElement l_objSource = ReadMessageFile(Path);
                if (l_objSource == null)
                    throw MAPIError.Create("MAPI_E_CORRUPT_DATA", 0x80040115);
                m_objElement.RemoveNodes();
                m_objElement.Add(l_objSource.Nodes());
                MessageClass = (string)l_objSource.Attribute("MessageClass");
            }
            else if (l_iType == 1024 || l_iType == 1030 || l_iType == 1031)
                FileImport.ImportRfc822(this, FileImport.ReadRaw(Path));
            else if (l_iType == (int)rdoSaveAsType.olVCard)
                FileImport.ImportVCard((RDOContactItem)this, FileImport.ReadRaw(Path));
            else if (l_iType == (int)rdoSaveAsType.olICal)
                FileImport.ImportICal((RDOAppointmentItem)this, FileImport.ReadRaw(Path));
            else
                throw MAPIError.Create("MAPI_E_NO_SUPPORT", 0x80040102);
        }

        /// <summary>The item element of a message file written by SaveAs, or null when the file is not one.</summary>
        internal static XElement ReadMessageFile(string p_strPath)
        {
            try
            {
                XElement l_objRoot = XDocument.Load(p_strPath).Root;
                return l_objRoot != null && l_objRoot.Name == "Item" ? l_objRoot : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
        #endregion
    }
}
