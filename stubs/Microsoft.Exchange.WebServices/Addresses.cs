// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): addresses, recipient lists, group members and the
// contact dictionaries (e-mail addresses, phone numbers, postal addresses) of the ExchangeOnline server folder's items.
using System.Collections.Generic;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>A name and an SMTP address.</summary>
    public class EmailAddress
    {
        public EmailAddress(string p_strName, string p_strAddress)
        {
            Name = p_strName;
            Address = p_strAddress;
            RoutingType = "SMTP";
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public string RoutingType { get; set; }
    }

    /// <summary>The recipients of one kind (To, Cc, Bcc, attendees).</summary>
    public class EmailAddressCollection : List<EmailAddress>
    {
        internal EmailAddressCollection(IEnumerable<EmailAddress> p_Addresses) : base(p_Addresses) { }
    }

    /// <summary>A member of a contact group.</summary>
    public class GroupMember
    {
        internal GroupMember(EmailAddress p_AddressInformation)
        {
            AddressInformation = p_AddressInformation;
        }

        public EmailAddress AddressInformation { get; private set; }
    }

    /// <summary>The members of a contact group.</summary>
    public class GroupMemberCollection : List<GroupMember>
    {
        internal GroupMemberCollection(IEnumerable<GroupMember> p_Members) : base(p_Members) { }
    }

    #region Contact dictionaries
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhoneNumberKey { BusinessPhone, HomePhone, MobilePhone, BusinessFax }
    public enum PhysicalAddressKey { Business, Home, Other }

    /// <summary>A postal address: its parts, or the one text the server folder may keep instead, given as the street.</summary>
    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    /// <summary>The e-mail addresses of a contact (server properties EmailAddress1..3).</summary>
    public class EmailAddressDictionary
    {
        private readonly Contact m_Contact;
        internal EmailAddressDictionary(Contact p_Contact) { m_Contact = p_Contact; }

        public bool TryGetValue(EmailAddressKey p_Key, out EmailAddress p_Address)
        {
            string l_strAddress = m_Contact.Text(p_Key.ToString());
            p_Address = l_strAddress == null ? null : new EmailAddress(m_Contact.DisplayName, l_strAddress);
            return p_Address != null;
        }
    }

    /// <summary>The phone numbers of a contact (server properties BusinessPhone, HomePhone, MobilePhone, BusinessFax).</summary>
    public class PhoneNumberDictionary
    {
        private readonly Contact m_Contact;
        internal PhoneNumberDictionary(Contact p_Contact) { m_Contact = p_Contact; }

        public bool TryGetValue(PhoneNumberKey p_Key, out string p_strNumber)
        {
            p_strNumber = m_Contact.Text(p_Key.ToString());
            return p_strNumber != null;
        }
    }

    /// <summary>The postal addresses of a contact (server properties BusinessAddressStreet… or BusinessAddress, and Home…, Other…).</summary>
    public class PhysicalAddressDictionary
    {
        private readonly Contact m_Contact;
        internal PhysicalAddressDictionary(Contact p_Contact) { m_Contact = p_Contact; }

        public bool TryGetValue(PhysicalAddressKey p_Key, out PhysicalAddressEntry p_Entry)
        {
            string l_strName = p_Key + "Address";
            p_Entry = new PhysicalAddressEntry
            {
                Street = m_Contact.Text(l_strName + "Street") ?? m_Contact.Text(l_strName),
                City = m_Contact.Text(l_strName + "City"),
                State = m_Contact.Text(l_strName + "State"),
                PostalCode = m_Contact.Text(l_strName + "PostalCode"),
                CountryOrRegion = m_Contact.Text(l_strName + "CountryOrRegion")
            };
            if (p_Entry.Street == null && p_Entry.City == null && p_Entry.State == null && p_Entry.PostalCode == null && p_Entry.CountryOrRegion == null)
                p_Entry = null;
            return p_Entry != null;
        }
    }
    #endregion
}
