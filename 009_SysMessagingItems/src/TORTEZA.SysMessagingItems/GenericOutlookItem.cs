using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Logger;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The members shared by the seven Outlook item classes (Mail, AppointmentItem, ContactItem, TaskItem, NoteItem,
    /// JournalItem, DistListItem) and their deep copy. Dates not set are DateTime.MinValue; codes are ints
    /// (Importance 0 low, 1 normal, 2 high; Sensitivity 0 normal, 1 personal, 2 private, 3 confidential;
    /// FlagStatus as olFlagStatus; BodyFormat 3 rich text).
    /// </summary>
    [Serializable]
    public abstract class GenericOutlookItem : GenericMessageItem
    {
        #region data members
        /// <summary>
        /// Path of the item's folder inside the mailbox; FolderPath is the same datum.
        /// </summary>
        public string m_strFolderPath;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Sets the item kind and empty attachment and recipient lists.
        /// </summary>
        /// <param name="p_objIPMClassType">Kind of the item.</param>
        protected GenericOutlookItem(IPMClassType p_objIPMClassType)
        {
            // The item kind is fixed here for the life of the object; each of the seven subclasses
            // passes its own kind.
            m_objIPMClassType = p_objIPMClassType;
            // Both lists start empty rather than null, so callers can add to them at once and a
            // clone of a fresh item holds empty lists too.
            Attachments = new System.Collections.ArrayList();
            Recipients = new System.Collections.ArrayList();
            // Importance starts at normal (1); Sensitivity, FlagStatus and the other int codes
            // keep their default of 0.
            Importance = (int)olImportance.olImportanceNormal;
        }
        #endregion

        #region object level properties
        /// <summary>
        /// Path of the item's folder inside the mailbox (over m_strFolderPath).
        /// </summary>
        public string FolderPath
        {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }
        /// <summary>Size of the item in bytes.</summary>
        public long Size { get; set; }
        /// <summary>Importance: 0 low, 1 normal, 2 high.</summary>
        public int Importance { get; set; }
        #region dates
        public DateTime FlagDueBy { get; set; }
        public DateTime ReminderTime { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime ExpiryTime { get; set; }
        #endregion

        #region flags
        public bool UnRead { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public bool ReminderSet { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public bool AutoForwarded { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public bool HidePaperClip { get; set; }
        public bool NoAging { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        #endregion

        #region codes
        public int FlagStatus { get; set; }
        public int Sensitivity { get; set; }
        public int FlagIcon { get; set; }
        public int InternetCodepage { get; set; }
        public int BodyFormat { get; set; }
        public int Flags { get; set; }
        #endregion

        #region texts
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public string Categories { get; set; }
        public string Companies { get; set; }
        public string Contacts { get; set; }
        public string MessageClass { get; set; }
        public string ConversationTopic { get; set; }
        public string BillingInformation { get; set; }
        public string Mileage { get; set; }
        public string FlagRequest { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public string ReminderSoundFile { get; set; }
        #endregion

        #endregion

        #region object level functions
        /// <summary>
        /// Makes this item a deep copy of the given item of the same class: attachments, embedded items,
        /// recipients, ids and recurrence are copied, not shared, so the source may be disposed afterwards.
        /// </summary>
        /// <param name="source">The item to copy.</param>
        /// <returns>true when copied, false when the source is null or of another class.</returns>
        public override bool Clone(object source)
        {
            try
            {
                // The exact runtime type must match. A subclass or base-class source is refused,
                // so every field the loop below copies exists on both objects.
                if (source == null || source.GetType() != GetType())
                    return false;
                object objCopy;
                using (MemoryStream objStream = new MemoryStream())
                {
                    BinaryFormatter objFormatter = new BinaryFormatter();
                    // Serializing and then deserializing gives a graph with no references shared
                    // with the source. Any object in the graph that is not serializable throws
                    // here, before this item is touched.
                    objFormatter.Serialize(objStream, source);
                    objStream.Position = 0;
                    objCopy = objFormatter.Deserialize(objStream);
                }
                // The walk goes from the most derived type up to object. DeclaredOnly returns just
                // the fields each level declares, including private fields of base classes, which
                // a single GetFields call on the derived type would not return.
                for (Type objType = GetType(); objType != null && objType != typeof(object); objType = objType.BaseType)
                {
                    foreach (FieldInfo objField in objType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        objField.SetValue(this, objField.GetValue(objCopy));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Every failure is logged and reported as false. A failure inside the field loop
                // can leave some fields already overwritten.
                new ExceptionLogger("").LogError("GenericOutlookItem", "Clone", ex);
                return false;
            }
        }
        #endregion
    }
}
