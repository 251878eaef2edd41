// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): items and their typed kinds (EmailMessage,
// Appointment, Contact, ContactGroup), read from the items of the ExchangeOnline server folder.
using System;
using System.Collections.Generic;
using System.Linq;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    #region Enums and values
    public enum BodyType { HTML, Text }
    public enum Importance { Low, Normal, High }
    public enum Sensitivity { Normal, Personal, Private, Confidential }
    public enum LegacyFreeBusyStatus { Free, Tentative, Busy, OOF, WorkingElsewhere, NoData }

    /// <summary>The id of an item.</summary>
    public class ItemId : ServiceId
    {
        public ItemId(string p_strUniqueId) : base(p_strUniqueId) { }
    }

    /// <summary>The body of an item: its text and whether it is HTML.</summary>
    public class MessageBody
    {
        public MessageBody(BodyType p_BodyType, string p_strText)
        {
            BodyType = p_BodyType;
            Text = p_strText;
        }

        public BodyType BodyType { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A list of texts (categories).</summary>
    public class StringList : List<string>
    {
        public StringList(IEnumerable<string> p_Strings) : base(p_Strings) { }
    }
    #endregion

    /// <summary>An item of a folder; FindItems returns the typed kinds below, with every property and attachment.</summary>
    public class Item
    {
        #region Members
        /// <summary>The item as the server keeps it.</summary>
        internal readonly ServerItem m_ServerItem;
        #endregion

        #region Construction
        internal Item(ExchangeService p_Service, ServerItem p_ServerItem)
        {
            Service = p_Service;
            m_ServerItem = p_ServerItem;
        }

        /// <summary>The typed item for the server item's class.</summary>
        internal static Item Create(ExchangeService p_Service, ServerItem p_ServerItem)
        {
            string l_strClass = p_ServerItem.ItemClass ?? "";
            if (l_strClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                return new Appointment(p_Service, p_ServerItem);
            if (l_strClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
                return new Contact(p_Service, p_ServerItem);
            if (l_strClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                return new ContactGroup(p_Service, p_ServerItem);
            if (l_strClass.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase) || l_strClass.Length == 0)
                return new EmailMessage(p_Service, p_ServerItem);
            // Any other class, such as IPM.Task or a meeting request (IPM.Schedule.Meeting.*),
            // stays a plain Item here. EWS gives those their own types, such as Task and
            // MeetingRequest.
            return new Item(p_Service, p_ServerItem);
        }
        #endregion

        #region Property access
        internal string Text(string p_strName)
        {
            return m_ServerItem.Get(p_strName);
        }

        internal DateTime Date(string p_strName)
        {
            DateTime? l_dtValue = m_ServerItem.GetDate(p_strName);
            if (!l_dtValue.HasValue)
                return DateTime.MinValue;
            return l_dtValue.Value.Kind == DateTimeKind.Utc ? l_dtValue.Value.ToLocalTime() : l_dtValue.Value;
        }

        internal DateTime? OptionalDate(string p_strName)
        {
            return m_ServerItem.GetDate(p_strName).HasValue ? Date(p_strName) : (DateTime?)null;
        }

        internal bool Flag(string p_strName)
        {
            return string.Equals(Text(p_strName), "true", StringComparison.OrdinalIgnoreCase);
        }

        internal T Code<T>(string p_strName, T p_Default) where T : struct
        {
            T l_Value;
            return Enum.TryParse(Text(p_strName), true, out l_Value) ? l_Value : p_Default;
        }

        internal EmailAddressCollection RecipientsOf(string p_strKind)
        {
            return new EmailAddressCollection(m_ServerItem.Recipients
                .Where(r => string.Equals(r.Kind, p_strKind, StringComparison.OrdinalIgnoreCase))
                .Select(r => new EmailAddress(r.Name, r.Address)));
        }
        #endregion

        #region Properties
        public ExchangeService Service { get; private set; }
        public ItemId Id { get { return m_ServerItem.Id == null ? null : new ItemId(m_ServerItem.Id); } }
        public string ItemClass { get { return m_ServerItem.ItemClass; } }
        public string Subject { get { return Text(PropertyNames.Subject); } }
        /// <summary>
        /// The body is read straight from the stored item, so items from FindItems have one here.
        /// EWS does not return Body in FindItems results, and reading it there before the item is
        /// loaded throws.
        /// </summary>
        public MessageBody Body { get { return new MessageBody(Code(PropertyNames.BodyType, BodyType.Text), Text(PropertyNames.Body)); } }
        public DateTime DateTimeReceived { get { return Date(PropertyNames.DateTimeReceived); } }
        public DateTime DateTimeSent { get { return Date(PropertyNames.DateTimeSent); } }
        public Importance Importance { get { return Code(PropertyNames.Importance, Importance.Normal); } }
        public Sensitivity Sensitivity { get { return Code(PropertyNames.Sensitivity, Sensitivity.Normal); } }
        public bool IsReminderSet { get { return Flag(PropertyNames.IsReminderSet); } }
        public int ReminderMinutesBeforeStart { get { int l_iValue; return int.TryParse(Text(PropertyNames.ReminderMinutesBeforeStart), out l_iValue) ? l_iValue : 0; } }
        public StringList Categories
        {
            get { return new StringList((Text(PropertyNames.Categories) ?? "").Split(';').Select(c => c.Trim()).Where(c => c.Length > 0)); }
        }
        /// <summary>
        /// Each attachment comes with its bytes or embedded item already filled in, with no Load
        /// call. In EWS, FindItems results have no attachments to read until the item is bound or
        /// loaded, and a FileAttachment's Content stays null until that attachment is loaded.
        /// </summary>
        public AttachmentCollection Attachments { get { return new AttachmentCollection(Service, m_ServerItem.Attachments); } }
        /// <summary>Size in bytes: the property when kept, else the length of body and attachments.</summary>
        public int Size
        {
            get
            {
                int l_iSize;
                if (int.TryParse(Text(PropertyNames.Size), out l_iSize))
                    return l_iSize;
                // When no Size is stored, the stub adds the body's character count to the
                // attachments' byte counts. EWS makes no such estimate; its Size is always the
                // value the server reports.
                return (Text(PropertyNames.Body) ?? "").Length + m_ServerItem.Attachments.Sum(a => a.Content == null ? 0 : a.Content.Length);
            }
        }
        #endregion
    }

    /// <summary>A mail.</summary>
    public class EmailMessage : Item
    {
        internal EmailMessage(ExchangeService p_Service, ServerItem p_ServerItem) : base(p_Service, p_ServerItem) { }

        public EmailAddress From { get { return RecipientsOf("From").FirstOrDefault(); } }
        public EmailAddressCollection ToRecipients { get { return RecipientsOf("To"); } }
        public EmailAddressCollection CcRecipients { get { return RecipientsOf("Cc"); } }
        public EmailAddressCollection BccRecipients { get { return RecipientsOf("Bcc"); } }
        public bool IsRead { get { return Flag(PropertyNames.IsRead); } }
        public string InternetMessageId { get { return Text(PropertyNames.InternetMessageId); } }
    }

    /// <summary>A calendar item.</summary>
    public class Appointment : Item
    {
        internal Appointment(ExchangeService p_Service, ServerItem p_ServerItem) : base(p_Service, p_ServerItem) { }

        public DateTime Start { get { return Date(PropertyNames.Start); } }
        public DateTime End { get { return Date(PropertyNames.End); } }
        public string Location { get { return Text(PropertyNames.Location); } }
        public bool IsAllDayEvent { get { return Flag(PropertyNames.IsAllDayEvent); } }
        public LegacyFreeBusyStatus LegacyFreeBusyStatus { get { return Code(PropertyNames.LegacyFreeBusyStatus, LegacyFreeBusyStatus.Busy); } }
        public EmailAddress Organizer { get { return RecipientsOf("From").FirstOrDefault(); } }
        public EmailAddressCollection RequiredAttendees { get { return RecipientsOf("Attendee"); } }
        public EmailAddressCollection OptionalAttendees { get { return RecipientsOf("OptionalAttendee"); } }
    }

    /// <summary>A contact.</summary>
    public class Contact : Item
    {
        internal Contact(ExchangeService p_Service, ServerItem p_ServerItem) : base(p_Service, p_ServerItem) { }

        public string GivenName { get { return Text(PropertyNames.GivenName); } }
        public string Surname { get { return Text(PropertyNames.Surname); } }
        public string MiddleName { get { return Text(PropertyNames.MiddleName); } }
        public string DisplayName { get { return Text(PropertyNames.DisplayName); } }
        public string NickName { get { return Text(PropertyNames.NickName); } }
        public string FileAs { get { return Text(PropertyNames.FileAs); } }
        public string CompanyName { get { return Text(PropertyNames.CompanyName); } }
        public string JobTitle { get { return Text(PropertyNames.JobTitle); } }
        public string Department { get { return Text(PropertyNames.Department); } }
        public string BusinessHomePage { get { return Text(PropertyNames.BusinessHomePage); } }
        public DateTime? Birthday { get { return OptionalDate(PropertyNames.Birthday); } }
        public DateTime? WeddingAnniversary { get { return OptionalDate(PropertyNames.WeddingAnniversary); } }
        public EmailAddressDictionary EmailAddresses { get { return new EmailAddressDictionary(this); } }
        public PhoneNumberDictionary PhoneNumbers { get { return new PhoneNumberDictionary(this); } }
        public PhysicalAddressDictionary PhysicalAddresses { get { return new PhysicalAddressDictionary(this); } }
    }

    /// <summary>A distribution list.</summary>
    public class ContactGroup : Item
    {
        internal ContactGroup(ExchangeService p_Service, ServerItem p_ServerItem) : base(p_Service, p_ServerItem) { }

        public string DisplayName { get { return Text(PropertyNames.DisplayName); } }
        public GroupMemberCollection Members
        {
            get { return new GroupMemberCollection(RecipientsOf("Member").Select(a => new GroupMember(a))); }
        }
    }
}
