using System;

namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// MailboxIDItem.
	/// </summary>
	[Serializable()]
	public class MailboxID
	{
		/// <summary>
		/// Reader ID.
		/// </summary>
		public string m_strReaderID;

		/// <summary>
		/// Mailbox ID.
		/// </summary>
		public string m_strMailboxID;

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public MailboxID()
		{
			m_strReaderID = null;
			m_strMailboxID = null;
		}

		/// <summary>
		/// Parametrized constructor.
		/// </summary>
		/// <param name="p_objMailboxID">MailboxID</param>
		public MailboxID(MailboxID p_objMailboxID)
		{
			// Throws NullReferenceException when the source is null. The two strings are taken
			// over as they are.
			m_strReaderID = p_objMailboxID.m_strReaderID;
			m_strMailboxID = p_objMailboxID.m_strMailboxID;
		}

		/// <summary>
		/// Parametrized constructor.
		/// </summary>
		/// <param name="p_strReaderID">Reader ID.</param>
		/// <param name="p_strMailboxID">Mailbox ID.</param>
		public MailboxID(string p_strReaderID, string p_strMailboxID)
		{
			m_strReaderID = p_strReaderID;
			m_strMailboxID = p_strMailboxID;
		}

		/// <summary>
		/// Compare two MailboxID objects.
		/// </summary>
		/// <param name="obj">MailboxID object.</param>
		/// <returns>true if equals and false otherwise.</returns>
		public override bool Equals(object obj)
		{
			if(obj == null || obj.GetType() != typeof(MailboxID))
				return false;
				
			MailboxID objMailboxID = (MailboxID)obj;
			// The comparison is ordinal and case-sensitive, and two null ids count as equal.
			if(string.Equals(objMailboxID.m_strMailboxID, m_strMailboxID) && string.Equals(objMailboxID.m_strReaderID, m_strReaderID))
				return true;
			
			return false;
		}

		/// <summary>
		/// Returns a hash code consistent with Equals.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// Only the mailbox id is hashed. This stays consistent with Equals, since equal
			// objects share it.
			return m_strMailboxID == null ? 0 : m_strMailboxID.GetHashCode();
		}

		/// <summary>
		/// Returns a string with unique identification for this Mail ID.
		/// </summary>
		public string GetUniqueID()
		{
			string strMailboxID = string.Empty;
			// Reader "r1" and mailbox "m1" give "r1_m1". A null part becomes empty, so (null,
			// "m1") gives "_m1".
			strMailboxID = m_strReaderID +  "_" + m_strMailboxID;
			return strMailboxID;
		}
	}
}
