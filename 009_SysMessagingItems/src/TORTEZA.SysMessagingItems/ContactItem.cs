/*
 * Holds every field of a contact as a plain settable property on top of the members shared by all
 * Outlook items. The base constructor fixes the kind to IPC_CONTACT, creates empty attachment and
 * recipient lists and sets Importance to normal (1). Nothing here validates or links the
 * properties, so readers fill them and writers read them independently. GenericOutlookItem.Clone
 * copies an item by binary serialization and then copies every instance field back. Each property
 * added here must therefore have a serializable type, or Clone logs the error and returns false.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A contact. Gender: 0 unspecified, 1 female, 2 male.
    /// </summary>
    [Serializable]
    public class ContactItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_CONTACT.
        /// </summary>
        public ContactItem() : base(IPMClassType.IPC_CONTACT)
        {
        }

        #region object level properties
        /// <summary>Id of the contact (its FolderID is the folder's).</summary>
        public ContactID Contact_ID { get; set; }
        /// <summary>Path of the contact's folder (sic; same datum as FolderPath).</summary>
        public string FoldePath
        {
            // FoldePath reads and writes the base field m_strFolderPath, the same one behind
            // FolderPath, so setting either name changes what both return.
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }
        /// <summary>
        /// These flags and numbers start at false, 0 or null on a new contact, since the
        /// constructor sets none of them; ReminderMinutesBeforeStart accepts any int, including
        /// negative ones.
        /// </summary>
        public bool ResponseRequested { get; set; }
        public int TaskMode { get; set; }
        public string Location { get; set; }
        public string NetMeetingServer { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public string ReceivedByEntryID { get; set; }
        public bool Sent { get; set; }
        /// <summary>
        /// Birthday and Anniversary start at DateTime.MinValue, the default of DateTime, which
        /// marks a date not set in this model, so a writer must check for it before using the value
        /// as a real date.
        /// </summary>
        public DateTime Birthday { get; set; }
        public DateTime Anniversary { get; set; }
        public bool Journal { get; set; }
        public bool ReplyRequested { get; set; }
        /// <summary>
        /// Gender is a plain int; values outside 0 to 2 are stored as given.
        /// </summary>
        public int Gender { get; set; }
        /// <summary>
        /// SelectedMailingAddress and FileUnderId are stored as given; nothing here ties
        /// SelectedMailingAddress to the Mailing properties below.
        /// </summary>
        public int SelectedMailingAddress { get; set; }
        public int FileUnderId { get; set; }
        public int ConfDefServerIndex { get; set; }
        public int ContactCharSet { get; set; }
        /// <summary>
        /// FullName is kept apart from FirstName, MiddleName and LastName; changing the parts does
        /// not rebuild it, and FileAs follows neither.
        /// </summary>
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Suffix { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public string FileAs { get; set; }
        public string CompanyName { get; set; }
        public string YomiCompanyName { get; set; }
        public string YomiFirstName { get; set; }
        public string YomiLastName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string Profession { get; set; }
        public string OfficeLocation { get; set; }
        public string ManagerName { get; set; }
        public string AssistantName { get; set; }
        public string Spouse { get; set; }
        public string Children { get; set; }
        public string Hobby { get; set; }
        public string Language { get; set; }
        public string ReferredBy { get; set; }
        public string ReferredBy2 { get; set; }
        /// <summary>
        /// Email1, Email2 and Email3 are three independent slots of four properties each; a slot
        /// may be partly filled, for example an address with no display name, so writers should
        /// test each property.
        /// </summary>
        public string Email1Address { get; set; }
        public string Email1AddressType { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email1EntryID { get; set; }
        public string Email2Address { get; set; }
        public string Email2AddressType { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email2EntryID { get; set; }
        public string Email3Address { get; set; }
        public string Email3AddressType { get; set; }
        public string Email3DisplayName { get; set; }
        public string Email3EntryID { get; set; }
        public string IMAddress { get; set; }
        /// <summary>
        /// The three fax slots follow the same pattern as the e-mail slots, with address type,
        /// address and display name but no entry id.
        /// </summary>
        public string Fax1AddrType { get; set; }
        public string Fax1EmailAddress { get; set; }
        public string Fax1OriginalDisplayName { get; set; }
        public string Fax2AddrType { get; set; }
        public string Fax2EmailAddress { get; set; }
        public string Fax2OriginalDisplayName { get; set; }
        public string Fax3AddrType { get; set; }
        public string Fax3EmailAddress { get; set; }
        public string Fax3OriginalDisplayName { get; set; }
        /// <summary>
        /// Telephone numbers are free text with no format check.
        /// </summary>
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string ISDNNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
        /// <summary>
        /// BusinessAddress holds the whole address as one string while the following properties
        /// hold its parts; neither is derived from the other, and this group's country code is
        /// WorkAddressCountryCode.
        /// </summary>
        public string BusinessAddress { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessAddressPostOfficeBox { get; set; }
        public string WorkAddressCountryCode { get; set; }
        /// <summary>
        /// The home, other and mailing groups repeat the business layout, each with a composite
        /// string and separate parts that are not kept in step.
        /// </summary>
        public string HomeAddress { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeAddressPostOfficeBox { get; set; }
        public string HomeAddressCountryCode { get; set; }
        public string OtherAddress { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherAddressPostOfficeBox { get; set; }
        public string OtherAddressCountryCode { get; set; }
        public string MailingAddress { get; set; }
        public string MailingAddressStreet { get; set; }
        public string MailingAddressCity { get; set; }
        public string MailingAddressState { get; set; }
        public string MailingAddressPostalCode { get; set; }
        public string MailingAddressCountry { get; set; }
        public string MailingAddressPostOfficeBox { get; set; }
        /// <summary>
        /// The mailing group's country code is named AddressCountryCode, with no Mailing prefix.
        /// </summary>
        public string AddressCountryCode { get; set; }
        public string WebPage { get; set; }
        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string FTPSite { get; set; }
        public string ComputerNetworkName { get; set; }
        public string ContactAccount { get; set; }
        public string CustomerID { get; set; }
        public string GovernmentIDNumber { get; set; }
        public string OrganizationalIDNumber { get; set; }
        public string InternetFreeBusyAddress { get; set; }
        public string NetMeetingAlias { get; set; }
        public string ConfServerNames { get; set; }
        public string ContactItemData { get; set; }
        public string UserCertificate { get; set; }
        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        /// <summary>
        /// VCardPath is only stored; nothing here reads or writes a file at that path.
        /// </summary>
        public string VCardPath { get; set; }
        #endregion
    }
}
