using System;


namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Class to uniquely identify a message.
	/// </summary>
	[Serializable()]
	public class MailID:GenericItemID
	{
		/// <summary>
		/// Mail ID.
		/// </summary>
		public string m_strMailID;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public MailID()
		{
		}

		/// <summary>
		/// Parametrized constructor.
		/// </summary>
		/// <param name="p_objMailID">MailID object.</param>
		public MailID(MailID p_objMailID)
		{
			// Throws NullReferenceException if the source, its FolderID or its MailboxID is null.
			// The next lines set the mailbox id, folder id and folder type again, so they end up
			// with the source's values.
			m_objFolderID = new FolderID(p_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID,p_objMailID.m_strMailID,p_objMailID.m_objFolderID.m_strFolderID);
			// The MailboxID object is shared with the source, not copied.
			m_objFolderID.m_objMailboxId = p_objMailID.m_objFolderID.m_objMailboxId;
			m_objFolderID.m_strFolderID = p_objMailID.m_objFolderID.m_strFolderID;
			m_objFolderID.m_FolderType = p_objMailID.m_objFolderID.m_FolderType;
			// Both ids get the same value, as in the other constructors.
			m_strGenericID = m_strMailID = p_objMailID.m_strMailID;
		}
		
		/// <summary>
		/// Parametrized constructor.
		/// </summary>
		/// <param name="p_strReaderID">Reader ID.</param>
		/// <param name="p_strMailboxID">Mailbox ID.</param>
		/// <param name="p_strFolderID">Folder ID.</param>
		/// <param name="p_strMailID">Mail ID.</param>
		public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
		{
			m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
			m_objFolderID.m_FolderType = (int)FolderType.FT_NORMAL;
			m_strGenericID = m_strMailID = p_strMailID;
		}

		/// <summary>
		/// Parametrized constructor.
		/// </summary>
		/// <param name="p_strReaderID">Reader ID.</param>
		/// <param name="p_strMailboxID">Mailbox ID.</param>
		/// <param name="p_strFolderID">Folder ID.</param>
		/// <param name="p_strMailID">Mail ID.</param>
		/// <param name="p_objFolderType">Folder type.</param>
		public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, FolderType p_objFolderType)
		{
			m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
			m_objFolderID.m_FolderType = (int)p_objFolderType;
			m_strGenericID = m_strMailID = p_strMailID;
		}

		/// <summary>
		/// Compares two MailID objects.
		/// </summary>
		/// <param name="obj">MailID object.</param>
		/// <returns>true if equals and false otherwise.</returns>
		public override bool Equals(object obj)
		{
			// The type test is exact, so an instance of a class derived from MailID never equals a
			// MailID.
			if(obj == null || obj.GetType() != typeof(MailID))
				return false;
				
			MailID objMailID = (MailID)obj;
			// Throws NullReferenceException when this id's FolderID is unset.
			if(m_objFolderID.Equals(objMailID.m_objFolderID))
			{
				if(string.Equals(objMailID.m_strMailID, m_strMailID))
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Returns a hash code consistent with Equals.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// Only the mail id is hashed. Equal MailIDs share it, and the same mail id in two
			// folders gives the same hash.
			return m_strMailID == null ? 0 : m_strMailID.GetHashCode();
		}

		/// <summary>
		/// Returns a string with unique identification for this Mail ID.
		/// </summary>
		public string GetUniqueID()
		{
			string strMailID = string.Empty;
			strMailID = m_objFolderID.GetUniqueFolderID() +  "_" + m_strMailID;
			return strMailID;
		}

		/// <summary>
		/// Get MailID object from string.
		/// </summary>
		/// <param name="p_strUniqueID">Mail unique ID.</param>
		/// <returns>MailID object.</returns>
		public static MailID GetMailIDObject(string p_strUniqueID)
		{
			MailID objMailID = null;
			char chUnique = '_';
			string strMailID = string.Empty;
			// A null string throws here, and a string without '_' gives null.
			if(p_strUniqueID.Contains(chUnique.ToString()))
			{
				string[] strarrTokens=p_strUniqueID.Split(chUnique);
				// Only five '_'-separated tokens (four underscores) are accepted. In "a_b_c_d_e"
				// the folder part is "a_b_c_d" and the mail id is "e". An underscore inside any
				// part makes this return null.
				if(strarrTokens.Length == 5)
				{
					objMailID = new MailID();
					strMailID = p_strUniqueID.Substring(0,p_strUniqueID.LastIndexOf(chUnique));
					objMailID.m_objFolderID = FolderID.GetFolderObject(strMailID);
					objMailID.m_strGenericID = strarrTokens[strarrTokens.Length-1];
					objMailID.m_strMailID = strarrTokens[strarrTokens.Length-1];
				}
			}
			return objMailID;
		}
	}
}
