/*
 * Holds a custodian's contact details as string properties with no checks. Each property is backed
 * by a field that starts as an empty string.
 */
using System;

namespace TORTEZA.MailExaminerCommon
{
    [Serializable]
    public class CustodianDetails
    {
        /// <summary>
        /// Getters return an empty string rather than null until a setter runs, and the setters
        /// store null as given.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Address = string.Empty;
        private string m_EmailAddress = string.Empty;
        private string m_PhoneNumber = string.Empty;

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }

        }

        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
            }
        }

        public string EmailAddress
        {
            get
            {
                return m_EmailAddress;
            }
            set
            {
                m_EmailAddress = value;
            }
        }
        public string PhoneNumber
        {
            get
            {
                return m_PhoneNumber;
            }
            set
            {
                m_PhoneNumber = value;
            }
        }
    }
}
