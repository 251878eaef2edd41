/*
 * Defines serializable identifiers that locate a folder by reader, mailbox, folder id and numeric
 * folder type. GetUniqueFolderID joins these four parts with underscores, and GetFolderObject
 * splits such a string back into a FolderID. GetObjectIdAndTheType takes the same string with one
 * more underscore-separated item id. It uses the folder type to build the matching item-id
 * subclass and report its item class. MessageId extends FolderID with a folder path and carries
 * its own copy of the parsing method.
 */
using System;
using System.Text;


namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Identifies a folder inside a mailbox of a reader, together with its folder type.
    /// </summary>
    [Serializable()]
    public class FolderID
    {
        #region PUBLIC

        /// <summary>
        /// Reader and mailbox pair; Equals, GetUniqueFolderID and the copy constructor dereference
        /// it, so every constructor except the parameterless one sets it.
        /// </summary>
        public MailboxID m_objMailboxId;
        public string m_strFolderID = null;
        /// <summary>
        /// Set only by the four-string constructor and the copy constructor; GetUniqueFolderID
        /// builds its string without reading this field.
        /// </summary>
        public string m_strUniqueFolderID = null;
        public int m_FolderType = (int)FolderType.INBOX; // Since existing objects with type MAIL don't have FolderID as a seperate member
        #endregion
        #region Constructor

        /// <summary>
        /// Leaves the mailbox and both folder id strings null, so Equals and GetUniqueFolderID
        /// cannot be called on such an instance until they are filled in.
        /// </summary>
        public FolderID()
        {
            m_FolderType = (int)FolderType.INBOX;
        }

        /// <summary>
        /// Builds a new MailboxID from the source's mailbox instead of sharing the reference, so
        /// later changes to the copy's mailbox do not reach the source.
        /// </summary>
        public FolderID(FolderID p_objFolderID)
        {
            m_FolderType = p_objFolderID.m_FolderType;
            m_objMailboxId = new MailboxID(p_objFolderID.m_objMailboxId);
            m_strFolderID = p_objFolderID.m_strFolderID;
            m_strUniqueFolderID = p_objFolderID.m_strUniqueFolderID;
        }

        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID)
        {
            m_FolderType = (int)FolderType.INBOX;
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
        }


        /// <summary>
        /// The INBOX assignment is overwritten at once by the supplied type, which is stored as its
        /// integer value.
        /// </summary>
        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, FolderType p_strFolderType)
        {
            m_FolderType = (int)FolderType.INBOX;
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
            m_FolderType = (int)p_strFolderType;
        }
        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strUniqueFolderID)
        {
            m_FolderType = (int)FolderType.INBOX;
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
            m_strUniqueFolderID = p_strUniqueFolderID;
        }



        /// <summary>
        /// Two identifiers match on mailbox and folder id alone; folder type and unique folder id
        /// are ignored, so "r_m_f_1" and "r_m_f_4" compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter is not exactly a FolderID return false.
            if (obj.GetType() != typeof(FolderID))
            {
                return false;
            }
            FolderID fId = (FolderID)obj;

            // Return true if m_objMailboxId equals & m_strFolderID are equal:
            if (m_objMailboxId.Equals(fId.m_objMailboxId) && fId.m_strFolderID.Equals(m_strFolderID))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Produces reader_mailbox_folder_type, for example "r1_m1_f1_4" for an inbox folder, which
        /// GetFolderObject can parse back. If any part already contains an underscore, the result
        /// will not split into four parts on the way back.
        /// </summary>
        public string GetUniqueFolderID()
        {
            StringBuilder strTotalFolderPath = new StringBuilder(m_objMailboxId.m_strReaderID);
            strTotalFolderPath.Append("_");
            strTotalFolderPath.Append(m_objMailboxId.m_strMailboxID);
            strTotalFolderPath.Append("_");
            strTotalFolderPath.Append(m_strFolderID);
            strTotalFolderPath.Append("_");
            strTotalFolderPath.Append(m_FolderType.ToString());

            return strTotalFolderPath.ToString();
        }


        /// <summary>
        /// Reverses GetUniqueFolderID. Null or empty input returns null, and so does any string
        /// that does not split into exactly four underscore-separated parts.
        /// </summary>
        public static FolderID GetFolderObject(string p_str)
        {
            FolderID folderId = null;
            string[] strMailMessageIdentifiers = null;
            char chSeperator = '_';
            int folderType = 0;
            if (string.IsNullOrEmpty(p_str))
            {
                return null;
            }
            else
            {
                strMailMessageIdentifiers = p_str.Split(chSeperator);
                if (strMailMessageIdentifiers.Length == 4)
                {
                    folderId = new FolderID(strMailMessageIdentifiers[0], strMailMessageIdentifiers[1], strMailMessageIdentifiers[2]);
                    // A non-numeric fourth part makes Convert.ToInt32 throw here;
                    // GetObjectIdAndTheType catches that and returns null.
                    folderType = Convert.ToInt32(strMailMessageIdentifiers[3]);
                    // Each listed number is mapped to its FolderType member. Any other number
                    // leaves the INBOX type set by the three-string constructor, so "r_m_f_2"
                    // parses as an inbox folder.
                    switch (folderType)
                    {
                        case 1:
                            folderId.m_FolderType = (int)FolderType.CALENDAR; break;
                        case 3:
                            folderId.m_FolderType = (int)FolderType.JOURNAL; break;
                        case 4:
                            folderId.m_FolderType = (int)FolderType.INBOX; break;
                        case 5:
                            folderId.m_FolderType = (int)FolderType.STICKYNOTES; break;
                        case 6:
                            folderId.m_FolderType = (int)FolderType.TASKS; break;
                        case 7:
                            folderId.m_FolderType = (int)FolderType.CONTACTS; break;
                        case 8:
                            folderId.m_FolderType = (int)FolderType.DISTRIBUTIONLIST; break;
                        case 9:
                            folderId.m_FolderType = (int)FolderType.MESSAGESTORE; break;
                        default:
                            break;

                    }
                }
                return folderId;
            }
        }


        /// <summary>
        /// Parses reader_mailbox_folder_type_itemId into a typed item id and sets the out parameter
        /// to its item class. Example: "r1_m1_f1_4_abc" strips the last part to give folder path
        /// "r1_m1_f1_4". That yields type 4, so the result is a MailID with id "abc" inside folder
        /// f1, and the type is NOTE.
        /// </summary>
        public static GenericItemID GetObjectIdAndTheType(string p_strUniqueID, out IPMClassType p_oItemType)
        {
            GenericItemID genericItemId = null;
            char chSeperator = '_';
            string strTotalFolderPath = string.Empty;
            string strFolderType = null;
            // NOTE is the out value whenever no typed id is built, including unsplittable input,
            // type 9, unlisted types and caught exceptions.
            p_oItemType = IPMClassType.NOTE;
            try
            {
                if (p_strUniqueID.Contains(chSeperator.ToString()))
                {
                    string[] strMailMessageIdentifiers = p_strUniqueID.Split(chSeperator);

                    // Exactly five parts are required, so an item id or any other part that
                    // contains an underscore makes the method return null.
                    if (strMailMessageIdentifiers.Length == 5)
                    {
                        // Cutting at the last separator removes the item id and leaves the
                        // four-part folder string that GetFolderObject expects.
                        strTotalFolderPath = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(chSeperator));
                        strFolderType = strTotalFolderPath.Substring(strTotalFolderPath.LastIndexOf(chSeperator) + 1);

                        switch (Convert.ToInt32(strFolderType))
                        {
                            case 1:
                                p_oItemType = IPMClassType.APPOINTMENT;
                                AppointmentID aID = new AppointmentID();
                                aID.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                // The trailing part becomes both the generic id and the
                                // type-specific id, and the other cases below follow the same
                                // pattern.
                                aID.m_strGenericID = aID.strCalendarID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = aID;
                                aID = null; break;
                            case 3:
                                p_oItemType = IPMClassType.JOURNAL;
                                JournalID jID = new JournalID();
                                jID.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                jID.m_strGenericID = jID.strJournalID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = jID;
                                jID = null; break;
                            case 4:
                                p_oItemType = IPMClassType.NOTE;
                                MailID mID = new MailID();
                                mID.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                mID.m_strGenericID = mID.m_strMailID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = mID;
                                mID = null;
                                break;
                            case 5:
                                p_oItemType = IPMClassType.STICKYNOTE;
                                NoteID noteId = new NoteID();
                                noteId.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                noteId.m_strGenericID = noteId.strNoteID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = noteId;
                                noteId = null; break;
                            case 6:
                                p_oItemType = IPMClassType.TASK;
                                TaskID taskId = new TaskID();
                                taskId.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                taskId.m_strGenericID = taskId.strTaskID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = taskId;
                                taskId = null; break;
                            case 7:
                                p_oItemType = IPMClassType.CONTACT;
                                ContactID contactId = new ContactID();
                                contactId.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                contactId.m_strGenericID = contactId.strContactID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = contactId;
                                contactId = null; break;
                            case 8:
                                p_oItemType = IPMClassType.DISTRIBUTIONLIST;
                                DistributionListID distListID = new DistributionListID();
                                distListID.m_objFolderID = GetFolderObject(strTotalFolderPath);
                                distListID.m_strGenericID = distListID.strDistributionListID = strMailMessageIdentifiers[strMailMessageIdentifiers.Length - 1];
                                genericItemId = distListID;
                                distListID = null; break;
                            // Type 9 and any unlisted type build nothing, so the method returns
                            // null with the NOTE default still in the out parameter.
                            case 9://storemessage , should be handled here since no object Id will be present
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                strFolderType = null;
                strTotalFolderPath = null;
            }
            return genericItemId;
        }
        #endregion
    }

    [Serializable()]
    public class MessageId : FolderID
    {
        #region PUBLIC

        /// <summary>
        /// Path of the folder, carried alongside the inherited identifiers; it is not part of
        /// GetUniqueFolderID or Equals.
        /// </summary>
        public string m_strFolderPath;
        #endregion
        #region Constructor

        /// <summary>
        /// The base parameterless constructor still runs, so the folder type starts as INBOX.
        /// </summary>
        public MessageId() { }

        /// <summary>
        /// A null source yields an instance with only the INBOX default set. Otherwise it copies
        /// type, folder id and path, and rebuilds the mailbox as a new MailboxID.
        /// </summary>
        public MessageId(MessageId p_objFolderID)
        {
            if (p_objFolderID == null) return;
            m_FolderType = p_objFolderID.m_FolderType;
            m_objMailboxId = new MailboxID(p_objFolderID.m_objMailboxId);
            m_strFolderID = p_objFolderID.m_strFolderID;
            m_strFolderPath = p_objFolderID.m_strFolderPath;
        }

        /// <summary>
        /// Without a type argument, the folder type stays INBOX from the base parameterless
        /// constructor.
        /// </summary>
        public MessageId(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strFolderPath)
        {
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
            m_strFolderPath = p_strFolderPath;
        }



        public MessageId(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strFolderPath, FolderType p_strFolderType)
        {
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
            m_FolderType = (int)p_strFolderType;
            m_strFolderPath = p_strFolderPath;
        }

        /// <summary>
        /// Hides the base method through "new" and repeats its parsing. It still returns a plain
        /// FolderID, so no folder path is restored from the string.
        /// </summary>
        public static new FolderID GetFolderObject(string p_str)
        {
            FolderID folderId = null;
            string[] strMailMessageIdentifiers = null;
            char chSeperator = '_';
            int folderType = 0;
            if (string.IsNullOrEmpty(p_str))
            {
                return null;
            }
            else
            {
                strMailMessageIdentifiers = p_str.Split(chSeperator);
                // As in the base version, anything other than four parts returns null, and a
                // non-numeric fourth part throws from Convert.ToInt32.
                if (strMailMessageIdentifiers.Length == 4)
                {
                    folderId = new FolderID(strMailMessageIdentifiers[0], strMailMessageIdentifiers[1], strMailMessageIdentifiers[2]);
                    folderType = Convert.ToInt32(strMailMessageIdentifiers[3]);
                    // Numbers not listed keep the INBOX type that the three-string constructor
                    // set.
                    switch (folderType)
                    {
                        case 1:
                            folderId.m_FolderType = (int)FolderType.CALENDAR; break;
                        case 3:
                            folderId.m_FolderType = (int)FolderType.JOURNAL; break;
                        case 4:
                            folderId.m_FolderType = (int)FolderType.INBOX; break;
                        case 5:
                            folderId.m_FolderType = (int)FolderType.STICKYNOTES; break;
                        case 6:
                            folderId.m_FolderType = (int)FolderType.TASKS; break;
                        case 7:
                            folderId.m_FolderType = (int)FolderType.CONTACTS; break;
                        case 8:
                            folderId.m_FolderType = (int)FolderType.DISTRIBUTIONLIST; break;
                        case 9:
                            folderId.m_FolderType = (int)FolderType.MESSAGESTORE; break;
                        default:
                            break;

                    }

                }
                return folderId;
            }
        }
        #endregion
    }
}
