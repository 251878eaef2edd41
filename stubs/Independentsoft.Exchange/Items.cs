// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): messages, contacts, appointments, tasks,
// journals, notes and distribution lists, each mapped onto the property names of the ExchangeOnline server folder.
using System;
using System.Collections.Generic;
using System.Linq;
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange
{
    #region Addresses
    /// <summary>A sender or recipient.</summary>
    public class Mailbox
    {
        public Mailbox() { }

        public Mailbox(string p_strEmailAddress) : this(p_strEmailAddress, null) { }

        public Mailbox(string p_strEmailAddress, string p_strName)
        {
            EmailAddress = p_strEmailAddress;
            Name = p_strName;
        }

        public string EmailAddress { get; set; }
        public string Name { get; set; }
    }

    /// <summary>An e-mail address with its display name.</summary>
    public class EmailAddress
    {
        public string Address { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A category.</summary>
    public class Category
    {
    }

    /// <summary>An attendee of an appointment.</summary>
    public class Attendee
    {
        internal readonly string m_strEmailAddress;

        public Attendee(string p_strEmailAddress)
        {
            m_strEmailAddress = p_strEmailAddress;
        }
    }

    /// <summary>A member of a distribution list.</summary>
    public class DistributionListMember
    {
        internal readonly Mailbox m_objMailbox;

        public DistributionListMember(Mailbox p_objMailbox)
        {
            m_objMailbox = p_objMailbox;
        }
    }

    /// <summary>An Internet header of a message.</summary>
    public class InternetMessageHeader
    {
        internal readonly string m_strName, m_strValue;

        public InternetMessageHeader(string p_strName, string p_strValue)
        {
            m_strName = p_strName;
            m_strValue = p_strValue;
        }
    }
    #endregion

    #region Message
    /// <summary>A mail (IPM.Note).</summary>
    public class Message : Item
    {
        internal override string ItemClass { get { return "IPM.Note"; } }

        public Mailbox From { get; set; }
        public IList<Mailbox> ToRecipients { get; } = new List<Mailbox>();
        public IList<Mailbox> CcRecipients { get; } = new List<Mailbox>();
        public IList<Mailbox> BccRecipients { get; } = new List<Mailbox>();
        public IList<InternetMessageHeader> InternetMessageHeaders { get; } = new List<InternetMessageHeader>();
        public IList<MessageFlag> MessageFlags { get; } = new List<MessageFlag>();

        public bool IsRead { set { SetValue(PropertyNames.IsRead, value); } }
        public DateTime DeferredDeliveryTime { set { SetValue(PropertyNames.DeferredDeliveryTime, value); } }
        public DateTime DeferredSendTime { set { SetValue(PropertyNames.DeferredSendTime, value); } }
        public DateTime FlagCompleteTime { set { SetValue(PropertyNames.FlagCompleteDate, value); } }
        public string FlagRequest { set { SetValue(PropertyNames.FlagRequest, value); } }
        public FlagStatus FlagStatus { set { SetValue(PropertyNames.FlagStatus, FlagStatusName(value)); } }
        public FlagIcon FlagIcon { set { SetValue(PropertyNames.FlagIcon, value == FlagIcon.None ? null : value.ToString()); } }

        /// <summary>Adds sender, recipients and headers; the Read message flag makes the message read.</summary>
        internal override ServerItem ToServerItem()
        {
            // Unlike the real library, which sends items to Exchange as EWS SOAP requests, this
            // stub writes each item as a record in the ExchangeOnline server folder. Base
            // properties are filled first, then the sender, recipients, headers and read state are
            // added.
            ServerItem l_objItem = base.ToServerItem();
            if (From != null && (From.EmailAddress != null || From.Name != null))
                AddRecipient(l_objItem, "From", From);
            foreach (Mailbox l_objMailbox in ToRecipients)
                AddRecipient(l_objItem, "To", l_objMailbox);
            foreach (Mailbox l_objMailbox in CcRecipients)
                AddRecipient(l_objItem, "Cc", l_objMailbox);
            foreach (Mailbox l_objMailbox in BccRecipients)
                AddRecipient(l_objItem, "Bcc", l_objMailbox);
            if (InternetMessageHeaders.Count > 0)
                l_objItem.Set(PropertyNames.InternetMessageHeaders, string.Join("\r\n", InternetMessageHeaders.Select(h => h.m_strName + ": " + h.m_strValue)));
            if (MessageFlags.Contains(MessageFlag.Read))
                l_objItem.Set(PropertyNames.IsRead, "true");
            return l_objItem;
        }
    }
    #endregion

    #region Contact
    /// <summary>A contact (IPM.Contact).</summary>
    public class Contact : Item
    {
        internal override string ItemClass { get { return "IPM.Contact"; } }

        public IList<string> Children { get; } = new List<string>();
        public Gender Gender { set { SetValue(PropertyNames.Gender, value.ToString()); } }

        public DateTime Birthday { get { return GetDate(PropertyNames.Birthday); } set { SetValue(PropertyNames.Birthday, value); } }
        public DateTime WeddingAnniversary { get { return GetDate(PropertyNames.WeddingAnniversary); } set { SetValue(PropertyNames.WeddingAnniversary, value); } }

        public string GivenName { get { return GetValue(PropertyNames.GivenName); } set { SetValue(PropertyNames.GivenName, value); } }
        public string Surname { get { return GetValue(PropertyNames.Surname); } set { SetValue(PropertyNames.Surname, value); } }
        public string MiddleName { get { return GetValue(PropertyNames.MiddleName); } set { SetValue(PropertyNames.MiddleName, value); } }
        public string Nickname { get { return GetValue(PropertyNames.NickName); } set { SetValue(PropertyNames.NickName, value); } }
        public string FileAs { get { return GetValue(PropertyNames.FileAs); } set { SetValue(PropertyNames.FileAs, value); } }
        public string Title { get { return GetValue(PropertyNames.Title); } set { SetValue(PropertyNames.Title, value); } }
        public string SpouseName { get { return GetValue(PropertyNames.SpouseName); } set { SetValue(PropertyNames.SpouseName, value); } }
        public string AssistantName { set { SetValue(PropertyNames.AssistantName, value); } }
        public string CompanyName { get { return GetValue(PropertyNames.CompanyName); } set { SetValue(PropertyNames.CompanyName, value); } }
        public string Department { get { return GetValue(PropertyNames.Department); } set { SetValue(PropertyNames.Department, value); } }
        public string JobTitle { set { SetValue(PropertyNames.JobTitle, value); } }
        public string Manager { set { SetValue(PropertyNames.Manager, value); } }
        public string OfficeLocation { get { return GetValue(PropertyNames.OfficeLocation); } set { SetValue(PropertyNames.OfficeLocation, value); } }
        public string Profession { get { return GetValue(PropertyNames.Profession); } set { SetValue(PropertyNames.Profession, value); } }
        public string BusinessHomePage { get { return GetValue(PropertyNames.BusinessHomePage); } set { SetValue(PropertyNames.BusinessHomePage, value); } }
        public string InstantMessengerAddress1 { set { SetValue(PropertyNames.ImAddress1, value); } }

        public string Email1Address { set { SetValue(PropertyNames.EmailAddress1, value); } }
        public string Email1DisplayName { set { SetValue(PropertyNames.EmailAddress1Name, value); } }
        public string Email1Type { set { SetValue(PropertyNames.EmailAddress1RoutingType, value); } }
        public string Email2Address { set { SetValue(PropertyNames.EmailAddress2, value); } }
        public string Email2DisplayName { set { SetValue(PropertyNames.EmailAddress2Name, value); } }
        public string Email2Type { set { SetValue(PropertyNames.EmailAddress2RoutingType, value); } }
        public string Email3Address { set { SetValue(PropertyNames.EmailAddress3, value); } }
        public string Email3DisplayName { set { SetValue(PropertyNames.EmailAddress3Name, value); } }
        public string Email3Type { set { SetValue(PropertyNames.EmailAddress3RoutingType, value); } }

        public string BusinessPhone { set { SetValue(PropertyNames.BusinessPhone, value); } }
        public string BusinessPhone2 { set { SetValue(PropertyNames.BusinessPhone2, value); } }
        public string CarPhone { set { SetValue(PropertyNames.CarPhone, value); } }
        public string CallbackPhone { set { SetValue(PropertyNames.Callback, value); } }
        public string HomePhone { set { SetValue(PropertyNames.HomePhone, value); } }
        public string HomePhone2 { set { SetValue(PropertyNames.HomePhone2, value); } }
        public string OtherPhone { set { SetValue(PropertyNames.OtherTelephone, value); } }
        public string Pager { set { SetValue(PropertyNames.Pager, value); } }
        public string RadioPhone { set { SetValue(PropertyNames.RadioPhone, value); } }
        public string AssistantPhone { set { SetValue(PropertyNames.AssistantPhone, value); } }
        public string MobilePhone { set { SetValue(PropertyNames.MobilePhone, value); } }
        public string PrimaryPhone { set { SetValue(PropertyNames.PrimaryPhone, value); } }
        public string BusinessFax { get { return GetValue(PropertyNames.BusinessFax); } set { SetValue(PropertyNames.BusinessFax, value); } }
        public string HomeFax { get { return GetValue(PropertyNames.HomeFax); } set { SetValue(PropertyNames.HomeFax, value); } }
        public string OtherFax { get { return GetValue(PropertyNames.OtherFax); } set { SetValue(PropertyNames.OtherFax, value); } }

        public string BusinessAddress { get { return GetValue(PropertyNames.BusinessAddress); } set { SetValue(PropertyNames.BusinessAddress, value); } }
        public string BusinessAddressStreet { get { return GetValue(PropertyNames.BusinessAddressStreet); } set { SetValue(PropertyNames.BusinessAddressStreet, value); } }
        public string BusinessAddressCity { get { return GetValue(PropertyNames.BusinessAddressCity); } set { SetValue(PropertyNames.BusinessAddressCity, value); } }
        public string BusinessAddressState { get { return GetValue(PropertyNames.BusinessAddressState); } set { SetValue(PropertyNames.BusinessAddressState, value); } }
        public string BusinessAddressPostalCode { get { return GetValue(PropertyNames.BusinessAddressPostalCode); } set { SetValue(PropertyNames.BusinessAddressPostalCode, value); } }
        public string BusinessAddressCountry { get { return GetValue(PropertyNames.BusinessAddressCountryOrRegion); } set { SetValue(PropertyNames.BusinessAddressCountryOrRegion, value); } }
        public string HomeAddress { get { return GetValue(PropertyNames.HomeAddress); } set { SetValue(PropertyNames.HomeAddress, value); } }
        public string HomeAddressStreet { get { return GetValue(PropertyNames.HomeAddressStreet); } set { SetValue(PropertyNames.HomeAddressStreet, value); } }
        public string HomeAddressCity { get { return GetValue(PropertyNames.HomeAddressCity); } set { SetValue(PropertyNames.HomeAddressCity, value); } }
        public string HomeAddressState { get { return GetValue(PropertyNames.HomeAddressState); } set { SetValue(PropertyNames.HomeAddressState, value); } }
        public string HomeAddressPostalCode { get { return GetValue(PropertyNames.HomeAddressPostalCode); } set { SetValue(PropertyNames.HomeAddressPostalCode, value); } }
        public string HomeAddressCountry { get { return GetValue(PropertyNames.HomeAddressCountryOrRegion); } set { SetValue(PropertyNames.HomeAddressCountryOrRegion, value); } }
        public string OtherAddress { get { return GetValue(PropertyNames.OtherAddress); } set { SetValue(PropertyNames.OtherAddress, value); } }
        public string OtherAddressStreet { get { return GetValue(PropertyNames.OtherAddressStreet); } set { SetValue(PropertyNames.OtherAddressStreet, value); } }
        public string OtherAddressCity { get { return GetValue(PropertyNames.OtherAddressCity); } set { SetValue(PropertyNames.OtherAddressCity, value); } }
        public string OtherAddressState { get { return GetValue(PropertyNames.OtherAddressState); } set { SetValue(PropertyNames.OtherAddressState, value); } }
        public string OtherAddressPostalCode { get { return GetValue(PropertyNames.OtherAddressPostalCode); } set { SetValue(PropertyNames.OtherAddressPostalCode, value); } }
        public string OtherAddressCountry { get { return GetValue(PropertyNames.OtherAddressCountryOrRegion); } set { SetValue(PropertyNames.OtherAddressCountryOrRegion, value); } }

        /// <summary>Adds the children; the server makes the display name from the name parts when none is given.</summary>
        internal override ServerItem ToServerItem()
        {
            ServerItem l_objItem = base.ToServerItem();
            SetList(l_objItem, PropertyNames.Children, Children);
            string l_strDisplayName = string.Join(" ", new[] { GivenName, MiddleName, Surname }.Where(s => !string.IsNullOrEmpty(s)));
            l_objItem.Set(PropertyNames.DisplayName, l_strDisplayName.Length > 0 ? l_strDisplayName : FileAs);
            return l_objItem;
        }
    }
    #endregion

    #region Appointment
    /// <summary>An appointment (IPM.Appointment).</summary>
    public class Appointment : Item
    {
        private Recurrence m_objRecurrence;

        internal override string ItemClass { get { return "IPM.Appointment"; } }

        public IList<Attendee> RequiredAttendees { get; } = new List<Attendee>();
        public IList<Attendee> OptionalAttendees { get; } = new List<Attendee>();
        /// <summary>The recurrence as text (kept by the client; the server keeps <see cref="Recurrence"/>).</summary>
        public string RecurrencePattern { get; set; }

        public bool IsAllDayEvent { get { return GetValue(PropertyNames.IsAllDayEvent) == "true"; } set { SetValue(PropertyNames.IsAllDayEvent, value); } }
        public string Location { get { return GetValue(PropertyNames.Location); } set { SetValue(PropertyNames.Location, value); } }
        public DateTime StartTime { set { SetValue(PropertyNames.Start, value); } }
        public DateTime EndTime { set { SetValue(PropertyNames.End, value); } }
        public TimeZoneDefinition StartTimeZone { set { SetValue(PropertyNames.StartTimeZone, value == null ? null : value.Name); } }
        public TimeZoneDefinition EndTimeZone { set { SetValue(PropertyNames.EndTimeZone, value == null ? null : value.Name); } }
        public BusyStatus BusyStatus { set { SetValue(PropertyNames.LegacyFreeBusyStatus, value == BusyStatus.OutOfOffice ? "OOF" : value.ToString()); } }
        public bool IsResponseRequested { set { SetValue(PropertyNames.IsResponseRequested, value); } }
        public bool ReminderOverrideDefault { set { SetValue(PropertyNames.ReminderOverrideDefault, value); } }
        public Recurrence Recurrence { set { m_objRecurrence = value; } }

        /// <summary>Adds attendees and the recurrence.</summary>
        internal override ServerItem ToServerItem()
        {
            ServerItem l_objItem = base.ToServerItem();
            foreach (Attendee l_objAttendee in RequiredAttendees)
                l_objItem.Recipients.Add(new ServerRecipient("Attendee", null, l_objAttendee.m_strEmailAddress));
            foreach (Attendee l_objAttendee in OptionalAttendees)
                l_objItem.Recipients.Add(new ServerRecipient("OptionalAttendee", null, l_objAttendee.m_strEmailAddress));
            if (m_objRecurrence != null)
                l_objItem.Set(PropertyNames.Recurrence, Recurrence.ToText(m_objRecurrence.Pattern, m_objRecurrence.Range));
            return l_objItem;
        }
    }
    #endregion

    #region Task
    /// <summary>A task (IPM.Task).</summary>
    public class Task : Item
    {
        private TaskRecurrence m_objRecurrence;

        internal override string ItemClass { get { return "IPM.Task"; } }

        public DateTime CommonStartDate { set { SetValue(PropertyNames.CommonStartDate, value); } }
        public DateTime CommonEndDate { set { SetValue(PropertyNames.CommonEndDate, value); } }
        public DateTime StartDate { set { SetValue(PropertyNames.StartDate, value); } }
        public DateTime DueDate { set { SetValue(PropertyNames.DueDate, value); } }
        public DateTime ReminderTime { set { SetValue(PropertyNames.ReminderDueBy, value); } }
        public bool IsTeamTask { set { SetValue(PropertyNames.IsTeamTask, value); } }
        public Priority Priority { set { SetValue(PropertyNames.Priority, value.ToString()); } }
        public TaskStatus Status { set { SetValue(PropertyNames.Status, value.ToString()); } }
        public double PercentComplete { set { SetValue(PropertyNames.PercentComplete, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); } }
        public TaskRecurrence Recurrence { set { m_objRecurrence = value; } }

        /// <summary>Adds the recurrence.</summary>
        internal override ServerItem ToServerItem()
        {
            ServerItem l_objItem = base.ToServerItem();
            if (m_objRecurrence != null && m_objRecurrence.m_objPattern != null)
                l_objItem.Set(PropertyNames.Recurrence, Exchange.Recurrence.ToText(m_objRecurrence.m_objPattern, m_objRecurrence.m_objRange));
            return l_objItem;
        }
    }
    #endregion

    #region Journal, note, distribution list
    /// <summary>A journal entry (IPM.Activity).</summary>
    public class Journal : Item
    {
        internal override string ItemClass { get { return "IPM.Activity"; } }

        public IList<string> Contacts { get; } = new List<string>();

        public string Type { get { return GetValue(PropertyNames.JournalType); } set { SetValue(PropertyNames.JournalType, value); } }
        public string TypeDescription { set { SetValue(PropertyNames.JournalTypeDescription, value); } }
        public int Duration { set { SetValue(PropertyNames.Duration, value); } }
        public DateTime StartTime { set { SetValue(PropertyNames.Start, value); } }
        public DateTime EndTime { set { SetValue(PropertyNames.End, value); } }
        public bool IsPrivate { set { SetValue(PropertyNames.IsPrivate, value); } }

        /// <summary>Adds the contacts.</summary>
        internal override ServerItem ToServerItem()
        {
            ServerItem l_objItem = base.ToServerItem();
            SetList(l_objItem, PropertyNames.Contacts, Contacts);
            return l_objItem;
        }
    }

    /// <summary>A sticky note (IPM.StickyNote).</summary>
    public class Note : Item
    {
        internal override string ItemClass { get { return "IPM.StickyNote"; } }

        public NoteColor Color { set { SetValue(PropertyNames.NoteColor, value.ToString()); } }
    }

    /// <summary>A distribution list (IPM.DistList).</summary>
    public class DistributionList : Item
    {
        internal override string ItemClass { get { return "IPM.DistList"; } }

        public IList<DistributionListMember> Members { get; } = new List<DistributionListMember>();

        public string DisplayName { set { SetValue(PropertyNames.DisplayName, value); } }

        /// <summary>Adds the members.</summary>
        internal override ServerItem ToServerItem()
        {
            ServerItem l_objItem = base.ToServerItem();
            foreach (DistributionListMember l_objMember in Members)
                AddRecipient(l_objItem, "Member", l_objMember.m_objMailbox);
            return l_objItem;
        }
    }
    #endregion
}
