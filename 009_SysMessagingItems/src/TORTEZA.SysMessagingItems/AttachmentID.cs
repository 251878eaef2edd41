/*
 * Builds and parses string keys for an attachment stored inside an item, pairing the owner item's
 * ID object with the attachment's own ID and the owner's IPMClassType. The constructors pick the
 * concrete item ID class from the type, with MEETING reusing AppointmentID. GetUniqueID casts the
 * item ID back to that class by the same type and appends the type number and attachment ID, and
 * GetAttachmentIDObject splits such a string back into an object. GetUniqueID_old and
 * GetAttachmentIDObject_old handle a shorter form without the type number, and the old parser
 * recovers the type from the folder instead. The type field and the concrete class of the item ID
 * must stay in step, because every getter's cast relies on it.
 */
using System;
using System.Linq;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Class to hold the unique ID of the mail attachment
    /// held inside the OL stores.
    /// </summary>
    [Serializable]
    public class AttachmentID
    {
        /// <summary>
        /// Owner item's ID. Its concrete class (MailID, ContactID, AppointmentID and so on) is
        /// chosen from m_objItemType, and both unique ID methods cast it back by that type, so the
        /// two fields must be changed together.
        /// </summary>
        public GenericItemID m_objItemID;

        /// <summary>
        /// The attachment's own ID. It is written as the last underscore-separated token of both
        /// string forms, so a '_' inside it changes the token count and the parsers then return
        /// null.
        /// </summary>
        public string m_strAttachmentID;

        /// <summary>
        /// Owner item type. It picks the cast in GetUniqueID, and its integer value becomes the
        /// second-to-last token of the newer string form.
        /// </summary>
        public IPMClassType m_objItemType;

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public AttachmentID()
        {
            // Leaves no item ID, so calling either GetUniqueID method before m_objItemID is set
            // throws a NullReferenceException for every listed type. Both parsers start from this
            // constructor and fill the fields afterwards.
            m_objItemID = null;
            m_objItemType = IPMClassType.NOTE;
        }

        /// <summary>
        /// Copies all three fields from p_objAttachmentID, which must not be null. The item ID is
        /// assigned by reference, so both objects then share one item ID object, and a change made
        /// through one is seen through the other.
        /// </summary>
        public AttachmentID(AttachmentID p_objAttachmentID)
        {
            m_objItemID = null;
            m_objItemType = IPMClassType.NOTE;
            if (null != p_objAttachmentID.m_objItemID)
                m_objItemID = p_objAttachmentID.m_objItemID;
            m_strAttachmentID = p_objAttachmentID.m_strAttachmentID;
            m_objItemType = p_objAttachmentID.m_objItemType;
        }

        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID)
        {
            m_objItemID = null;
            m_objItemType = IPMClassType.NOTE;
            // Builds a mail item ID with folder type NOTE and leaves the item type as NOTE, so
            // GetUniqueID takes its MailID branch.
            m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, FolderType.NOTE);
            m_strAttachmentID = p_strAttachmentID;
        }

        /// <summary>
        /// Overloaded constructor that initializes the attachment ID object based on passed params.
        /// </summary>
        /// <param name="p_strReaderID">The reader ID of the attachment message</param>
        /// <param name="p_strMailboxID">The unique ID of the message store</param>
        /// <param name="p_strFolderID">The entry ID of the folder in which the message is stored</param>
        /// <param name="p_strMailID">The unique ID of the mail/contact</param>
        /// <param name="p_strAttachmentID">The unique ID of the particular attachment</param>
        /// <param name="p_objMsgType">The owner message type (mail/contact etc.)</param>
        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID,
                            IPMClassType p_objMsgType)
        {
            m_objItemID = null;
            m_objItemType = IPMClassType.NOTE;
            // MEETING maps to AppointmentID as well, which matches the cast GetUniqueID uses for
            // it. A type not listed here leaves m_objItemID null, but the type is still stored
            // below, so GetUniqueID on such an object returns an empty string.
            switch (p_objMsgType)
            {
                case IPMClassType.NOTE:
                    m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.CONTACT:
                    m_objItemID = new ContactID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.APPOINTMENT:
                    m_objItemID = new AppointmentID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.JOURNAL:
                    m_objItemID = new JournalID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.STICKYNOTE:
                    m_objItemID = new NoteID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.TASK:
                    m_objItemID = new TaskID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.DISTRIBUTIONLIST:
                    m_objItemID = new DistributionListID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;

                case IPMClassType.MEETING:
                    m_objItemID = new AppointmentID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
                    break;
            }
            // Stored after the switch, so the type is kept even when no item ID was built.
            m_objItemType = p_objMsgType;
            m_strAttachmentID = p_strAttachmentID;
        }

        /// <summary>
        /// Overloaded constructor that initializes the attachment ID object based on passed params.
        /// </summary>
        /// <param name="p_strReaderID">The reader ID of the attachment message</param>
        /// <param name="p_strMailboxID">The unique ID of the message store</param>
        /// <param name="p_strFolderID">The entry ID of the folder in which the message is stored</param>
        /// <param name="p_strMailID">The unique ID of the mail/contact</param>
        /// <param name="p_strAttachmentID">The unique ID of the particular attachment</param>
        /// <param name="p_objMsgType">The owner message type (mail/contact etc.)</param>
        /// <param name="p_objFolderType">The container folder type (mail root folder/ contact root folder etc.)</param>
        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID, string p_strAttachmentID,
                            IPMClassType p_objMsgType, FolderType p_objFolderType)
        {
            m_objItemID = null;
            m_objItemType = IPMClassType.NOTE;
            // Uses the same type-to-class mapping as the constructor above, except that each item
            // ID also receives p_objFolderType.
            switch (p_objMsgType)
            {
                case IPMClassType.NOTE:
                    m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.CONTACT:
                    m_objItemID = new ContactID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.APPOINTMENT:
                    m_objItemID = new AppointmentID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.JOURNAL:
                    m_objItemID = new JournalID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.STICKYNOTE:
                    m_objItemID = new NoteID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.TASK:
                    m_objItemID = new TaskID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.DISTRIBUTIONLIST:
                    m_objItemID = new DistributionListID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;

                case IPMClassType.MEETING:
                    m_objItemID = new AppointmentID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID, p_objFolderType);
                    break;
            }
            m_objItemType = p_objMsgType;
            m_strAttachmentID = p_strAttachmentID;
        }

        #endregion //Constructor(s)

        /// <summary>
        /// The function to get the unique string for the attachment to the mail.
        /// Modified : the attachment object type is also appended at the end along 
        /// with message/mailbox/store/translation source/destination type details.
        /// </summary>
        /// <returns>The string containing the MailID of the mail object to which the attachment
        /// belongs and translation for the destination folder.</returns>
        public string GetUniqueID()
        {
            // Form: owner unique ID, '_', the item type as an integer, '_', attachment ID. For
            // example, a five-token owner ID "P1_P2_P3_P4_P5" with type number T and attachment
            // "A" gives "P1_P2_P3_P4_P5_T_A". That is seven tokens, the only count
            // GetAttachmentIDObject accepts.
            string strUniqueID = string.Empty;
            // Each branch throws InvalidCastException if m_objItemID holds another class than the
            // type implies, and NullReferenceException if it is null. Types without a case fall
            // through and return the empty string.
            switch (m_objItemType)
            {
                case IPMClassType.NOTE:
                    strUniqueID = ((MailID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.CONTACT:
                    strUniqueID = ((ContactID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.APPOINTMENT:
                // APPOINTMENT and MEETING share the AppointmentID cast, but their written integers
                // differ, so the parser can restore MEETING.
                case IPMClassType.MEETING:
                    strUniqueID = ((AppointmentID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.JOURNAL:
                    strUniqueID = ((JournalID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.STICKYNOTE:
                    strUniqueID = ((NoteID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.TASK:
                    strUniqueID = ((TaskID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.DISTRIBUTIONLIST:
                    strUniqueID = ((DistributionListID)m_objItemID).GetUniqueID() + "_" +
                        (int)m_objItemType + "_" + m_strAttachmentID;
                    break;
            }
            return strUniqueID;
        }


        /// <summary>
        /// The function to get the AttachmentID object out of the passed unique string.
        /// </summary>
        public static AttachmentID GetAttachmentIDObject(string p_strUniqueID)
        {
            // Returns null unless the string contains '_' and splits into exactly seven tokens. A
            // null argument throws a NullReferenceException at the Contains call.
            AttachmentID objAMID = null;
            char strAMIDSeperator = '_';
            string strMsgID = string.Empty;
            string strFolderID = null;
            FolderID objMsgFolder = null;
            string strAttachType = null;
            string strAttachUniqueID = null;

            if (p_strUniqueID.Contains(strAMIDSeperator.ToString()))
            {
                // Split keeps empty entries, so an empty attachment ID or owner token still counts
                // toward the seven.
                string[] strTokens = p_strUniqueID.Split(new char[] { strAMIDSeperator });

                //if translated unique ID is split using the FolderType appendage
                if (strTokens.Length == 7)
                {
                    // The type number is the second-to-last token. A non-numeric value makes
                    // Convert.ToInt32 below throw a FormatException instead of returning null.
                    strAttachType = strTokens[strTokens.Length - 2];

                    objAMID = new AttachmentID();
                    // Each cut removes the last token. For "P1_P2_P3_P4_P5_T_A" the first cut
                    // gives "P1_P2_P3_P4_P5_T", and the second gives the owner ID "P1_P2_P3_P4_P5"
                    // that the item ID parsers receive.
                    strAttachUniqueID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(strAMIDSeperator));
                    strMsgID = strAttachUniqueID.Substring(0, strAttachUniqueID.LastIndexOf(strAMIDSeperator));
                    strFolderID = strAttachUniqueID.Substring(0, strMsgID.LastIndexOf(strAMIDSeperator));

                    objMsgFolder = FolderID.GetFolderObject(strFolderID);

                    // Each known type number rebuilds the matching item ID class from the owner
                    // ID. An unknown number leaves m_objItemID null and m_objItemType at NOTE from
                    // the default constructor, yet a non-null object with the attachment ID set is
                    // still returned.
                    switch (Convert.ToInt32(strAttachType))
                    {
                        case (int)IPMClassType.NOTE:
                            objAMID.m_objItemID = MailID.GetMailIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.NOTE;
                            break;
                        case (int)IPMClassType.CONTACT:
                            objAMID.m_objItemID = ContactID.GetContactIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.CONTACT;
                            break;
                        case (int)IPMClassType.APPOINTMENT:
                            objAMID.m_objItemID = AppointmentID.GetAppointmentIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.APPOINTMENT;
                            break;
                        case (int)IPMClassType.MEETING:
                            objAMID.m_objItemID = AppointmentID.GetAppointmentIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.MEETING;
                            break;
                        case (int)IPMClassType.JOURNAL:
                            objAMID.m_objItemID = JournalID.GetJournalIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.JOURNAL;
                            break;
                        case (int)IPMClassType.STICKYNOTE:
                            objAMID.m_objItemID = NoteID.GetNoteIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.STICKYNOTE;
                            break;
                        case (int)IPMClassType.TASK:
                            objAMID.m_objItemID = TaskID.GetTaskIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.TASK;
                            break;
                        case (int)IPMClassType.DISTRIBUTIONLIST:
                            objAMID.m_objItemID = DistributionListID.GetDistributionIDObject(strMsgID);
                            objAMID.m_objItemType = IPMClassType.DISTRIBUTIONLIST;
                            break;
                        default:
                            break;
                    }

                    //This has to come here as the above tokens strMsgID, strFolderID, strMsgFolder, objAMID.m_objItemType are
                    //required for any of the above 8 message item types
                    objAMID.m_strAttachmentID = strTokens[strTokens.Length - 1];

                }
            }
            // Callers must handle a null result for strings in any other shape, including the
            // six-token form GetUniqueID_old writes.
            return objAMID;
        }

        /// <summary>
        /// To remain backword compatible with Account Translation System
        /// </summary>
        public string GetUniqueID_old()
        {
            // Older form without the type number: owner unique ID, '_', attachment ID. For
            // example, "P1_P2_P3_P4_P5" with attachment "A" gives the six-token
            // "P1_P2_P3_P4_P5_A". The type must be inferred on reading, and APPOINTMENT and
            // MEETING produce identical strings here.
            string strUniqueID = string.Empty;
            // Uses the same casts as GetUniqueID, with the same exceptions for a null or
            // mismatched item ID and an empty string for types without a case.
            switch (m_objItemType)
            {
                case IPMClassType.NOTE:
                    strUniqueID = ((MailID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.CONTACT:
                    strUniqueID = ((ContactID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.APPOINTMENT:
                case IPMClassType.MEETING:
                    strUniqueID = ((AppointmentID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.JOURNAL:
                    strUniqueID = ((JournalID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.STICKYNOTE:
                    strUniqueID = ((NoteID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.TASK:
                    strUniqueID = ((TaskID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
                case IPMClassType.DISTRIBUTIONLIST:
                    strUniqueID = ((DistributionListID)m_objItemID).GetUniqueID() + "_" + m_strAttachmentID;
                    break;
            }
            return strUniqueID;
        }

        /// <summary>
        /// To remain backword compatible with Account Translation System
        /// </summary>
        public static AttachmentID GetAttachmentIDObject_old(string p_strUniqueID)
        {
            // Accepts only six tokens, so a seven-token string from GetUniqueID returns null here,
            // and a six-token string returns null from GetAttachmentIDObject. Each parser reads
            // only its own form.
            AttachmentID objAMID = null;
            char strAMIDSeperator = '_';
            string strMailID = string.Empty;
            string strFolderID = null;
            FolderID objMsgFolder = null;

            if (p_strUniqueID.Contains(strAMIDSeperator.ToString()))
            {
                string[] strTokens = p_strUniqueID.Split(new char[] { strAMIDSeperator });
                if (strTokens.Length == 6)
                {
                    objAMID = new AttachmentID();
                    // Drops the attachment token to get the owner ID, then one more token to get
                    // its folder ID. For example, "P1_P2_P3_P4_P5_A" gives "P1_P2_P3_P4_P5" and
                    // then "P1_P2_P3_P4".
                    strMailID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(strAMIDSeperator));
                    strFolderID = strMailID.Substring(0, strMailID.LastIndexOf(strAMIDSeperator));

                    objMsgFolder = FolderID.GetFolderObject(strFolderID);

                    // The item type comes from the folder's m_FolderType rather than from the
                    // string. No case yields MEETING, so a meeting attachment read back this way
                    // cannot come back as MEETING. A folder type without a case leaves m_objItemID
                    // null and the type NOTE.
                    switch ((FolderType)objMsgFolder.m_FolderType)
                    {
                        case FolderType.NOTE:
                            objAMID.m_objItemID = MailID.GetMailIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.NOTE;
                            break;
                        case FolderType.CONTACT:
                            objAMID.m_objItemID = ContactID.GetContactIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.CONTACT;
                            break;
                        case FolderType.APPOINTMENT:
                            objAMID.m_objItemID = AppointmentID.GetAppointmentIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.APPOINTMENT;
                            break;
                        case FolderType.JOURNAL:
                            objAMID.m_objItemID = JournalID.GetJournalIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.JOURNAL;
                            break;
                        case FolderType.STICKYNOTE:
                            objAMID.m_objItemID = NoteID.GetNoteIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.STICKYNOTE;
                            break;
                        case FolderType.TASK:
                            objAMID.m_objItemID = TaskID.GetTaskIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.TASK;
                            break;
                        case FolderType.DISTRIBUTIONLIST:
                            objAMID.m_objItemID = DistributionListID.GetDistributionIDObject(strMailID);
                            objAMID.m_objItemType = IPMClassType.DISTRIBUTIONLIST;
                            break;
                        default:
                            break;
                    }

                    //This has to come here as the above tokens strMailID, strFolderID, objMsgFolder, objAMID.m_objItemType are
                    //required for any of the above 7 message item types
                    objAMID.m_strAttachmentID = strTokens[strTokens.Length - 1];
                }
            }
            // As in the newer parser, this is null for a string without '_' or with any other
            // token count, and the attachment ID is set only when a non-null object is returned.
            return objAMID;
        }

    }
}
