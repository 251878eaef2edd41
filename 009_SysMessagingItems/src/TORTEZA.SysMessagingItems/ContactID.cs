/*
 * ContactID and AppointmentID identify a contact or calendar item by pairing a FolderID with the
 * item's own ID string. Constructors build the folder from reader, mailbox and folder IDs and tag
 * it with a folder type. GetUniqueID joins the folder's unique ID and the item ID with '_', and
 * the static parsers split such a string back into an object, returning null when its shape does
 * not match.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class ContactID:GenericItemID
    {
        /// <summary>
        /// Every constructor and the parser keep this equal to m_strGenericID, so the base and
        /// hiding GetUniqueID give the same text unless one field is later changed alone.
        /// </summary>
        public string strContactID;

        public ContactID()
        {

        }
        /// <summary>
        /// Copies the source's folder and then also its folder type, so the copy keeps the same
        /// kind of folder.
        /// </summary>
        public ContactID(ContactID p_objContactID)
        {
            m_objFolderID = new FolderID(p_objContactID.m_objFolderID);
            m_objFolderID.m_FolderType = p_objContactID.m_objFolderID.m_FolderType;
            m_strGenericID = strContactID = p_objContactID.strContactID;
        }
        /// <summary>
        /// With no folder type given, the folder is marked as a Contacts folder.
        /// </summary>
        public ContactID(string p_strReaderID, string p_strMailboxID,
            string p_strFolderID, string p_strContactID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)FolderType.Contacts;
            m_strGenericID = strContactID = p_strContactID;

        }
        public ContactID(string p_strReaderID, string p_strMailboxID,
            string p_strFolderID, string p_strContactID , FolderType p_objFolderType)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)p_objFolderType;
            m_strGenericID = strContactID = p_strContactID;

        }
        /// <summary>
        /// Hides rather than overrides the base method, so a call through a GenericItemID reference
        /// runs the base version, which reads m_strGenericID instead of strContactID.
        /// </summary>
        public new string GetUniqueID()
        {
            string strUniqueID = String.Empty;
            strUniqueID = m_objFolderID.GetUniqueFolderID() + "_" + strContactID;
            return strUniqueID;
        }
        /// <summary>
        /// Reverses GetUniqueID: the text before the last '_' goes to FolderID.GetFolderObject and
        /// the last piece becomes the contact ID. A string with no '_' or not splitting into
        /// exactly five pieces yields null.
        /// </summary>
        public static ContactID GetContactIDObject(string p_strUniqueID)
        {
            var obj = (ContactID)null;
            char charSeparator = '_';
            string strCheckFolderId = string.Empty;
            if (p_strUniqueID.Contains(charSeparator.ToString()))
            {
                string[] strIDSplit = p_strUniqueID.Split(charSeparator);
                // Five pieces means the folder part holds exactly three separators; for example
                // 'a_b_c_d_e' gives folder text 'a_b_c_d' and contact ID 'e'.
                if (strIDSplit.Length == 5)
                {
                    obj = new ContactID();
                    strCheckFolderId = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(charSeparator));
                    obj.m_objFolderID = FolderID.GetFolderObject(strCheckFolderId);
                    obj.m_strGenericID = obj.strContactID = strIDSplit[strIDSplit.Length - 1];
                }
            }
            return obj;
        }
    }

    [Serializable]
    public class AppointmentID : GenericItemID
    {
        public string strCalendarID;

        public AppointmentID()
        {

        }
        /// <summary>
        /// Same pattern as ContactID: copies the folder and its folder type, and keeps
        /// strCalendarID and m_strGenericID equal.
        /// </summary>
        public AppointmentID(AppointmentID p_objAppointmentID)
        {
            m_objFolderID = new FolderID(p_objAppointmentID.m_objFolderID);
            m_objFolderID.m_FolderType = p_objAppointmentID.m_objFolderID.m_FolderType;
            m_strGenericID = strCalendarID = p_objAppointmentID.strCalendarID;
        }
        public AppointmentID(string p_strReaderID, string p_strMailboxID,
            string p_strFolderID, string p_strCalendarID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            // With no folder type given, the folder is marked as a Calendar folder.
            m_objFolderID.m_FolderType = (int)FolderType.Calendar;
            m_strGenericID = strCalendarID = p_strCalendarID;

        }
        public AppointmentID(string p_strReaderID, string p_strMailboxID,
            string p_strFolderID, string p_strCalendarID,FolderType p_objFolderType)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = (int)p_objFolderType;
            m_strGenericID = strCalendarID = p_strCalendarID;

        }
        public new string GetUniqueID()
        {
            string strUniqueID = String.Empty;
            strUniqueID = m_objFolderID.GetUniqueFolderID() + "_" + strCalendarID;
            return strUniqueID;
        }
        /// <summary>
        /// Mirrors GetContactIDObject: needs exactly five '_'-separated pieces, otherwise returns
        /// null.
        /// </summary>
        public static AppointmentID GetAppointmentIDObject(string p_strUniqueID)
        {
            var obj = (AppointmentID)null;
            char charSeparator = '_';
            string strCheckFolderId = string.Empty;
            if(p_strUniqueID.Contains(charSeparator.ToString()))
            {
                string[] strIDSplit = p_strUniqueID.Split(charSeparator);
                if(strIDSplit.Length == 5)
                {
                    obj = new AppointmentID();
                    strCheckFolderId = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(charSeparator));
                    obj.m_objFolderID = FolderID.GetFolderObject(strCheckFolderId);
                    obj.m_strGenericID = obj.strCalendarID = strIDSplit[strIDSplit.Length - 1];
                }
            }
            return obj;

        }
        /// <summary>
        /// Two IDs are equal only if both are exactly AppointmentID, not a subclass, and their
        /// folders and calendar IDs match under Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(AppointmentID))
                return false;

            var appID = (AppointmentID)obj;
            if(m_objFolderID.Equals(appID.m_objFolderID)
                && appID.strCalendarID.Equals(strCalendarID))
            {
                return true;
            }
            return false;
        }
    }
}
