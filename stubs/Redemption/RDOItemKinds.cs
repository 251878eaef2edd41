// Stand-in for Redemption's item classes of an Outlook PST file: RDOAppointmentItem, RDOContactItem, RDODistListItem,
// RDOJournalItem, RDONoteItem, RDOTaskItem and RDORecurrencePattern. Their properties are kept like RDOMail's in the
// item's element of the PST container; list members are <Member> elements, the recurrence a <RecurrencePattern> element.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    #region RDOAppointmentItem
    /// <summary>
    /// An appointment or meeting.
    /// </summary>
    public class RDOAppointmentItem : RDOMail
    {
        internal const string IsRecurringTag = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B";

        internal RDOAppointmentItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        /// <summary>The recurrence of the item; asking for it makes the item recurring.</summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            return RDORecurrencePattern.Of(this);
        }

        /// <summary>True when the item has a recurrence pattern or is marked recurring.</summary>
        public bool IsRecurring
        {
            get { return m_objElement.Element("RecurrencePattern") != null || true.Equals(get_Fields(IsRecurringTag)); }
        }

        public bool AllDayEvent { get { return B(); } set { P(value); } }
        public bool ConferenceServerAllowExternal { get { return B(); } set { P(value); } }
        public bool ForceUpdateToAllAttendees { get { return B(); } set { P(value); } }
        public bool IsOnlineMeeting { get { return B(); } set { P(value); } }
        public bool NetMeetingAutoStart { get { return B(); } set { P(value); } }
        public bool ResponseRequested { get { return B(); } set { P(value); } }
        public bool SendAsICal { get { return B(); } set { P(value); } }
        public string ConferenceServerPassword { get { return S(); } set { P(value); } }
        public string GlobalAppointmentID { get { return S(); } set { P(value); } }
        public string Location { get { return S(); } set { P(value); } }
        public string MeetingWorkspaceURL { get { return S(); } set { P(value); } }
        public string NetMeetingDocPathName { get { return S(); } set { P(value); } }
        public string NetMeetingOrganizerAlias { get { return S(); } set { P(value); } }
        public string NetMeetingServer { get { return S(); } set { P(value); } }
        public string NetShowURL { get { return S(); } set { P(value); } }
        public string OptionalAttendees { get { return S(); } set { P(value); } }
        public string RequiredAttendees { get { return S(); } set { P(value); } }
        public string Resources { get { return S(); } set { P(value); } }
        /// <summary>
        /// Duration, Start, End and their UTC and time-zone forms are stored apart here, so setting
        /// one leaves the others unchanged; in Redemption, as in Outlook, they describe one time
        /// span and change together.
        /// </summary>
        public int Duration { get { return I(); } set { P(value); } }
        public int ReminderMinutesBeforeStart { get { return I(); } set { P(value); } }
        public DateTime End { get { return D(); } set { P(value); } }
        public DateTime EndInEndTimeZone { get { return D(); } set { P(value); } }
        public DateTime EndUTC { get { return D(); } set { P(value); } }
        public DateTime ReplyTime { get { return D(); } set { P(value); } }
        public DateTime Start { get { return D(); } set { P(value); } }
        public DateTime StartInStartTimeZone { get { return D(); } set { P(value); } }
        public DateTime StartUTC { get { return D(); } set { P(value); } }
        public rdoBusyStatus BusyStatus { get { return (rdoBusyStatus)I(2); } set { P(value); } }
        public rdoMeetingStatus MeetingStatus { get { return (rdoMeetingStatus)I(); } set { P(value); } }
        public rdoNetMeetingType NetMeetingType { get { return (rdoNetMeetingType)I(); } set { P(value); } }
    }
    #endregion

    #region RDOContactItem
    /// <summary>
    /// A contact.
    /// </summary>
    public class RDOContactItem : RDOMail
    {
        internal const int PR_ATTACHMENT_CONTACTPHOTO = 0x7FFF000B;

        internal RDOContactItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        /// <summary>Adds the contact's picture from an image file (an attachment marked as the contact photo).</summary>
        public void AddPicture(string Path)
        {
            RDOAttachment l_objPicture = Attachments.Add(Path, rdoAttachmentType.olByValue, 0, "ContactPicture.jpg");
            l_objPicture.set_Fields(PR_ATTACHMENT_CONTACTPHOTO, true);
            l_objPicture.Hidden = true;
        }

        public DateTime Anniversary { get { return D(); } set { P(value); } }
        public DateTime Birthday { get { return D(); } set { P(value); } }
        public bool Journal { get { return B(); } set { P(value); } }
        public rdoFileUnderId FileUnderId { get { return (rdoFileUnderId)I(); } set { P(value); } }
        public rdoGender Gender { get { return (rdoGender)I(); } set { P(value); } }
        public rdoMailingAddress SelectedMailingAddress { get { return (rdoMailingAddress)I(); } set { P(value); } }
        public string AssistantName { get { return S(); } set { P(value); } }
        public string AssistantTelephoneNumber { get { return S(); } set { P(value); } }
        public string Business2TelephoneNumber { get { return S(); } set { P(value); } }
        public string BusinessAddress { get { return S(); } set { P(value); } }
        public string BusinessAddressCity { get { return S(); } set { P(value); } }
        public string BusinessAddressCountry { get { return S(); } set { P(value); } }
        public string BusinessAddressPostalCode { get { return S(); } set { P(value); } }
        public string BusinessAddressPostOfficeBox { get { return S(); } set { P(value); } }
        public string BusinessAddressState { get { return S(); } set { P(value); } }
        public string BusinessAddressStreet { get { return S(); } set { P(value); } }
        public string BusinessFaxNumber { get { return S(); } set { P(value); } }
        public string BusinessHomePage { get { return S(); } set { P(value); } }
        public string BusinessTelephoneNumber { get { return S(); } set { P(value); } }
        public string CallbackTelephoneNumber { get { return S(); } set { P(value); } }
        public string CarTelephoneNumber { get { return S(); } set { P(value); } }
        public string Children { get { return S(); } set { P(value); } }
        public string CompanyMainTelephoneNumber { get { return S(); } set { P(value); } }
        public string CompanyName { get { return S(); } set { P(value); } }
        public string ComputerNetworkName { get { return S(); } set { P(value); } }
        public string ContactAccount { get { return S(); } set { P(value); } }
        public string CustomerID { get { return S(); } set { P(value); } }
        public string Department { get { return S(); } set { P(value); } }
        public string Email1Address { get { return S(); } set { P(value); } }
        public string Email1AddressType { get { return S(); } set { P(value); } }
        public string Email1DisplayName { get { return S(); } set { P(value); } }
        public string Email1EntryID { get { return S(); } set { P(value); } }
        public string Email2Address { get { return S(); } set { P(value); } }
        public string Email2AddressType { get { return S(); } set { P(value); } }
        public string Email2DisplayName { get { return S(); } set { P(value); } }
        public string Email2EntryID { get { return S(); } set { P(value); } }
        public string Email3Address { get { return S(); } set { P(value); } }
        public string Email3AddressType { get { return S(); } set { P(value); } }
        public string Email3DisplayName { get { return S(); } set { P(value); } }
        public string Email3EntryID { get { return S(); } set { P(value); } }
        public string FileAs { get { return S(); } set { P(value); } }
        public string FirstName { get { return S(); } set { P(value); } }
        public string FTPSite { get { return S(); } set { P(value); } }
        public string FullName { get { return S(); } set { P(value); } }
        public string GovernmentIDNumber { get { return S(); } set { P(value); } }
        public string Hobby { get { return S(); } set { P(value); } }
        public string Home2TelephoneNumber { get { return S(); } set { P(value); } }
        public string HomeAddress { get { return S(); } set { P(value); } }
        public string HomeAddressCity { get { return S(); } set { P(value); } }
        public string HomeAddressCountry { get { return S(); } set { P(value); } }
        public string HomeAddressPostalCode { get { return S(); } set { P(value); } }
        public string HomeAddressPostOfficeBox { get { return S(); } set { P(value); } }
        public string HomeAddressState { get { return S(); } set { P(value); } }
        public string HomeAddressStreet { get { return S(); } set { P(value); } }
        public string HomeFaxNumber { get { return S(); } set { P(value); } }
        public string HomeTelephoneNumber { get { return S(); } set { P(value); } }
        public string IMAddress { get { return S(); } set { P(value); } }
        public string Initials { get { return S(); } set { P(value); } }
        public string InternetFreeBusyAddress { get { return S(); } set { P(value); } }
        public string ISDNNumber { get { return S(); } set { P(value); } }
        public string JobTitle { get { return S(); } set { P(value); } }
        public string Language { get { return S(); } set { P(value); } }
        public string LastName { get { return S(); } set { P(value); } }
        public string MailingAddress { get { return S(); } set { P(value); } }
        public string MailingAddressCity { get { return S(); } set { P(value); } }
        public string MailingAddressCountry { get { return S(); } set { P(value); } }
        public string MailingAddressPostalCode { get { return S(); } set { P(value); } }
        public string MailingAddressPostOfficeBox { get { return S(); } set { P(value); } }
        public string MailingAddressState { get { return S(); } set { P(value); } }
        public string MailingAddressStreet { get { return S(); } set { P(value); } }
        public string ManagerName { get { return S(); } set { P(value); } }
        public string MiddleName { get { return S(); } set { P(value); } }
        public string MobileTelephoneNumber { get { return S(); } set { P(value); } }
        public string NetMeetingAlias { get { return S(); } set { P(value); } }
        public string NetMeetingServer { get { return S(); } set { P(value); } }
        public string NickName { get { return S(); } set { P(value); } }
        public string OfficeLocation { get { return S(); } set { P(value); } }
        public string OrganizationalIDNumber { get { return S(); } set { P(value); } }
        public string OtherAddress { get { return S(); } set { P(value); } }
        public string OtherAddressCity { get { return S(); } set { P(value); } }
        public string OtherAddressCountry { get { return S(); } set { P(value); } }
        public string OtherAddressPostalCode { get { return S(); } set { P(value); } }
        public string OtherAddressPostOfficeBox { get { return S(); } set { P(value); } }
        public string OtherAddressState { get { return S(); } set { P(value); } }
        public string OtherAddressStreet { get { return S(); } set { P(value); } }
        public string OtherFaxNumber { get { return S(); } set { P(value); } }
        public string OtherTelephoneNumber { get { return S(); } set { P(value); } }
        public string PagerNumber { get { return S(); } set { P(value); } }
        public string PersonalHomePage { get { return S(); } set { P(value); } }
        public string PrimaryTelephoneNumber { get { return S(); } set { P(value); } }
        public string Profession { get { return S(); } set { P(value); } }
        public string RadioTelephoneNumber { get { return S(); } set { P(value); } }
        public string ReferredBy { get { return S(); } set { P(value); } }
        public string Spouse { get { return S(); } set { P(value); } }
        public string Suffix { get { return S(); } set { P(value); } }
        public string TelexNumber { get { return S(); } set { P(value); } }
        public string Title { get { return S(); } set { P(value); } }
        public string TTYTDDTelephoneNumber { get { return S(); } set { P(value); } }
        public string User1 { get { return S(); } set { P(value); } }
        public string User2 { get { return S(); } set { P(value); } }
        public string User3 { get { return S(); } set { P(value); } }
        public string User4 { get { return S(); } set { P(value); } }
        public string UserCertificate { get { return S(); } set { P(value); } }
        public string WebPage { get { return S(); } set { P(value); } }
        public string YomiCompanyName { get { return S(); } set { P(value); } }
        public string YomiFirstName { get { return S(); } set { P(value); } }
        public string YomiLastName { get { return S(); } set { P(value); } }
    }
    #endregion

    #region RDODistListItem
    /// <summary>
    /// A distribution list.
    /// </summary>
    public class RDODistListItem : RDOMail
    {
        internal RDODistListItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        /// <summary>Adds a member by name, address and address type.</summary>
        public void AddMemberEx(string Name, string Address, string AddressType = "SMTP")
        {
            m_objElement.Add(new XElement("Member", new XAttribute("Name", Name ?? ""), new XAttribute("Address", Address ?? ""),
                new XAttribute("AddressType", AddressType ?? "")));
        }

        /// <summary>Number of members.</summary>
        public int MemberCount
        {
            get { return m_objElement.Elements("Member").Count(); }
        }

        /// <summary>The member at a 1-based index.</summary>
        public RDOAddressEntry GetMember(int Index)
        {
            XElement l_objMember = m_objElement.Elements("Member").ElementAtOrDefault(Index - 1);
            if (l_objMember == null)
                throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
            return new RDOAddressEntry((string)l_objMember.Attribute("Name"), (string)l_objMember.Attribute("AddressType"),
                (string)l_objMember.Attribute("Address"), null);
        }

        public int CheckSum { get { return I(); } set { P(value); } }
        public string DLName { get { return S(); } set { P(value); } }
    }
    #endregion

    #region RDOJournalItem
    /// <summary>
    /// A journal entry.
    /// </summary>
    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        public bool DocPosted { get { return B(); } set { P(value); } }
        public bool DocPrinted { get { return B(); } set { P(value); } }
        public bool DocRouted { get { return B(); } set { P(value); } }
        public bool DocSaved { get { return B(); } set { P(value); } }
        public int Duration { get { return I(); } set { P(value); } }
        public DateTime End { get { return D(); } set { P(value); } }
        public DateTime Start { get { return D(); } set { P(value); } }
        public string Type { get { return S(); } set { P(value); } }
    }
    #endregion

    #region RDONoteItem
    /// <summary>
    /// A sticky note.
    /// </summary>
    public class RDONoteItem : RDOMail
    {
        internal RDONoteItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        public rdoNoteColor Color { get { return (rdoNoteColor)I(2); } set { P(value); } }
        public int Height { get { return I(); } set { P(value); } }
        public int Left { get { return I(); } set { P(value); } }
        public int Top { get { return I(); } set { P(value); } }
        public int Width { get { return I(); } set { P(value); } }
    }
    #endregion

    #region RDOTaskItem
    /// <summary>
    /// A task.
    /// </summary>
    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem(PstContainer p_objContainer, XElement p_objElement, XElement p_objFolderElement)
            : base(p_objContainer, p_objElement, p_objFolderElement)
        {
        }

        /// <summary>The recurrence of the task; asking for it makes the task recurring.</summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            return RDORecurrencePattern.Of(this);
        }

        /// <summary>True when the task has a recurrence pattern.</summary>
        public bool IsRecurring
        {
            get { return m_objElement.Element("RecurrencePattern") != null; }
        }

        /// <summary>Status code of the task (0 not started … 4 deferred); takes the caller's status enum or an int.</summary>
        public object Status { get { return I(); } set { P(value == null ? null : (object)Convert.ToInt32(value)); } }
        public int ActualWork { get { return I(); } set { P(value); } }
        public int Ordinal { get { return I(); } set { P(value); } }
        public int PercentComplete { get { return I(); } set { P(value); } }
        public int TotalWork { get { return I(); } set { P(value); } }
        public string CardData { get { return S(); } set { P(value); } }
        public string Owner { get { return S(); } set { P(value); } }
        public string Role { get { return S(); } set { P(value); } }
        public string SchedulePlusPriority { get { return S(); } set { P(value); } }
        public string StatusOnCompletionRecipients { get { return S(); } set { P(value); } }
        public string StatusUpdateRecipients { get { return S(); } set { P(value); } }
        public bool Complete { get { return B(); } set { P(value); } }
        public bool TeamTask { get { return B(); } set { P(value); } }
        public DateTime DateCompleted { get { return D(); } set { P(value); } }
        public DateTime DueDate { get { return D(); } set { P(value); } }
        public DateTime StartDate { get { return D(); } set { P(value); } }
        public rdoTaskDelegationState DelegationState { get { return (rdoTaskDelegationState)I(); } set { P(value); } }
    }
    #endregion

    #region RDORecurrencePattern
    /// <summary>
    /// The recurrence of an appointment or a task. Setting Occurrences, PatternEndDate or NoEndDate = true sets
    /// PatternEndKind as Outlook does.
    /// </summary>
    public class RDORecurrencePattern : RDOPropertyHolder
    {
        private RDORecurrencePattern(PstContainer p_objContainer, XElement p_objElement)
            : base(p_objContainer, p_objElement)
        {
        }

        internal static RDORecurrencePattern Of(RDOMail p_objItem)
        {
            XElement l_objPattern = p_objItem.m_objElement.Element("RecurrencePattern");
            if (l_objPattern == null)
            {
                l_objPattern = new XElement("RecurrencePattern");
                p_objItem.m_objElement.Add(l_objPattern);
            }
            return new RDORecurrencePattern(p_objItem.m_objContainer, l_objPattern);
        }

        public int DayOfMonth { get { return I(); } set { P(value); } }
        public int DayOfWeekMask { get { return I(); } set { P(value); } }
        public int Instance { get { return I(); } set { P(value); } }
        public int Interval { get { return I(1); } set { P(value); } }
        public int MonthOfYear { get { return I(); } set { P(value); } }
        public bool REgenerate { get { return B(); } set { P(value); } }
        public DateTime PatternStartDate { get { return D(); } set { P(value); } }
        public rdoRecurrenceType RecurrenceType { get { return (rdoRecurrenceType)I(); } set { P(value); } }
        public rdoRecurrenceEndKind PatternEndKind { get { return (rdoRecurrenceEndKind)I((int)rdoRecurrenceEndKind.rekNoEndDate); } set { P(value); } }

        public int Occurrences
        {
            get { return I(); }
            set { P(value); PatternEndKind = rdoRecurrenceEndKind.rekOccurrences; }
        }

        public DateTime PatternEndDate
        {
            get { return D(); }
            set { P(value); PatternEndKind = rdoRecurrenceEndKind.rekEndDate; }
        }

        public bool NoEndDate
        {
            get { return PatternEndKind == rdoRecurrenceEndKind.rekNoEndDate; }
            set
            {
                if (value)
                    PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                else if (PatternEndKind == rdoRecurrenceEndKind.rekNoEndDate)
                    PatternEndKind = rdoRecurrenceEndKind.rekEndDate;
            }
        }
    }
    #endregion
}
