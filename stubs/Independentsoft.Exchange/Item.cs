// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): the base of the items a client creates.
// An item keeps its values under the property names of the ExchangeOnline server folder (PropertyNames) and becomes a
// ServerItem when it is created or attached.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange
{
    /// <summary>An item to create in a mailbox.</summary>
    public abstract class Item
    {
        #region Members
        private readonly Dictionary<string, string> m_objValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Flag m_objFlag;
        #endregion

        #region Values under the server's property names
        internal string GetValue(string p_strName)
        {
            string l_strValue;
            return m_objValues.TryGetValue(p_strName, out l_strValue) ? l_strValue : null;
        }

        /// <summary>Keeps the value; null removes it.</summary>
        internal void SetValue(string p_strName, string p_strValue)
        {
            if (p_strValue == null)
                m_objValues.Remove(p_strName);
            else
                m_objValues[p_strName] = p_strValue;
        }

        internal void SetValue(string p_strName, DateTime p_dtValue)
        {
            SetValue(p_strName, p_dtValue.ToString(PropertyNames.DateFormat, CultureInfo.InvariantCulture));
        }

        internal void SetValue(string p_strName, bool p_bValue)
        {
            SetValue(p_strName, p_bValue ? "true" : "false");
        }

        internal void SetValue(string p_strName, int p_nValue)
        {
            SetValue(p_strName, p_nValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The date kept under the name, or DateTime.MinValue.</summary>
        internal DateTime GetDate(string p_strName)
        {
            string l_strValue = GetValue(p_strName);
            return l_strValue == null ? DateTime.MinValue : DateTime.Parse(l_strValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>The EWS name of a flag status.</summary>
        internal static string FlagStatusName(FlagStatus p_Status)
        {
            return p_Status == FlagStatus.Complete ? "Complete" : p_Status == FlagStatus.Flagged ? "Flagged" : "NotFlagged";
        }
        #endregion

        #region Properties
        /// <summary>The item class of the server ("IPM.Note", …).</summary>
        internal abstract string ItemClass { get; }

        public string Subject
        {
            get { return GetValue(PropertyNames.Subject); }
            set { SetValue(PropertyNames.Subject, value); }
        }

        public Body Body { get; set; }

        public byte[] BodyRtf
        {
            set { SetValue(PropertyNames.BodyRtf, value == null ? null : Encoding.UTF8.GetString(value)); }
        }

        public Importance Importance
        {
            set { SetValue(PropertyNames.Importance, value == Importance.None ? null : value.ToString()); }
        }

        public Sensitivity Sensitivity
        {
            set { SetValue(PropertyNames.Sensitivity, value <= Sensitivity.Normal ? "Normal" : value.ToString()); }
        }

        public IList<string> Categories { get; } = new List<string>();
        public IList<string> Companies { get; } = new List<string>();
        public IList<ExtendedProperty> ExtendedProperties { get; } = new List<ExtendedProperty>();
        public IList<Attachment> Attachments { get; } = new List<Attachment>();

        public bool ReminderIsSet
        {
            set { SetValue(PropertyNames.IsReminderSet, value); }
        }

        public int ReminderMinutesBeforeStart
        {
            set { SetValue(PropertyNames.ReminderMinutesBeforeStart, value); }
        }

        public DateTime ReminderDueBy
        {
            set { SetValue(PropertyNames.ReminderDueBy, value); }
        }

        public bool ReminderPlaySound
        {
            set { SetValue(PropertyNames.ReminderPlaySound, value); }
        }

        public string ReminderSoundFile
        {
            set { SetValue(PropertyNames.ReminderSoundFile, value); }
        }

        public Flag Flag
        {
            set { m_objFlag = value; }
        }
        #endregion

        #region Server item
        /// <summary>The item as the server keeps it.</summary>
        internal virtual ServerItem ToServerItem()
        {
            ServerItem l_objItem = new ServerItem { ItemClass = ItemClass };
            foreach (KeyValuePair<string, string> l_Value in m_objValues)
                l_objItem.Set(l_Value.Key, l_Value.Value);
            if (Body != null)
            {
                l_objItem.Set(PropertyNames.Body, Body.Text);
                l_objItem.Set(PropertyNames.BodyType, Body.m_Type == BodyType.Html ? "HTML" : "Text");
            }
            SetList(l_objItem, PropertyNames.Categories, Categories);
            SetList(l_objItem, PropertyNames.Companies, Companies);
            foreach (ExtendedProperty l_objProperty in ExtendedProperties)
                l_objItem.SetDate(l_objProperty.m_objTag.m_strName, l_objProperty.m_dtValue);
            if (m_objFlag != null)
            {
                l_objItem.Set(PropertyNames.FlagStatus, FlagStatusName(m_objFlag.m_Status));
                if (m_objFlag.m_dtDueDate != null)
                    l_objItem.SetDate(PropertyNames.FlagDueDate, m_objFlag.m_dtDueDate.Value);
            }
            foreach (Attachment l_objAttachment in Attachments)
                l_objItem.Attachments.Add(l_objAttachment.ToServerAttachment());
            return l_objItem;
        }

        /// <summary>Keeps a list of strings ';'-joined, as the server keeps categories.</summary>
        internal static void SetList(ServerItem p_objItem, string p_strName, IList<string> p_objValues)
        {
            if (p_objValues.Count > 0)
                p_objItem.Set(p_strName, string.Join(";", p_objValues));
        }

        internal static void AddRecipient(ServerItem p_objItem, string p_strKind, Mailbox p_objMailbox)
        {
            p_objItem.Recipients.Add(new ServerRecipient(p_strKind, p_objMailbox.Name, p_objMailbox.EmailAddress));
        }
        #endregion
    }

    /// <summary>The body of an item.</summary>
    public class Body
    {
        internal readonly BodyType m_Type;

        public Body(string p_strText) : this(p_strText, BodyType.Text) { }

        public Body(string p_strText, BodyType p_Type)
        {
            Text = p_strText;
            m_Type = p_Type;
        }

        public string Text { get; set; }
    }

    /// <summary>The follow-up flag of an item.</summary>
    public class Flag
    {
        internal FlagStatus m_Status;
        internal DateTime? m_dtDueDate;

        public FlagStatus Status
        {
            set { m_Status = value; }
        }

        public DateTime DueDate
        {
            set { m_dtDueDate = value; }
        }
    }

    /// <summary>A MAPI property of an item, given by its tag.</summary>
    public class ExtendedProperty
    {
        internal readonly MapiPropertyTag m_objTag;
        internal readonly DateTime m_dtValue;

        public ExtendedProperty(MapiPropertyTag p_objTag, DateTime p_dtValue)
        {
            m_objTag = p_objTag;
            m_dtValue = p_dtValue;
        }
    }

    /// <summary>The MAPI property tags part 006 sets, each kept under the server's name of the same datum.</summary>
    public class MapiPropertyTag
    {
        public static readonly MapiPropertyTag PR_MESSAGE_DELIVERY_TIME = new MapiPropertyTag(PropertyNames.DateTimeReceived);
        public static readonly MapiPropertyTag PR_CLIENT_SUBMIT_TIME = new MapiPropertyTag(PropertyNames.DateTimeSent);
        public static readonly MapiPropertyTag PR_DEFERRED_DELIVERY_TIME = new MapiPropertyTag(PropertyNames.DeferredDeliveryTime);
        public static readonly MapiPropertyTag PR_DEFERRED_SEND_TIME = new MapiPropertyTag(PropertyNames.DeferredSendTime);
        public static readonly MapiPropertyTag PR_CAL_REMINDER_NEXT_TIME = new MapiPropertyTag(PropertyNames.ReminderDueBy);

        internal readonly string m_strName;

        private MapiPropertyTag(string p_strName)
        {
            m_strName = p_strName;
        }
    }

    /// <summary>A named MAPI property.</summary>
    public class PropertyName
    {
        /// <summary>
        /// All three arguments are ignored in this stub, so every PropertyName is the same empty
        /// object, whereas the library's class keeps the name, property set and type that identify
        /// the named property.
        /// </summary>
        public PropertyName(string p_strName, StandardPropertySet p_Set, MapiPropertyType p_Type) { }
    }

    /// <summary>A reminder.</summary>
    public class Reminder
    {
    }

    /// <summary>The id of a created item.</summary>
    public class ItemId
    {
        public ItemId() { }

        public ItemId(string p_strId)
        {
            Id = p_strId;
        }

        public string Id { get; private set; }
    }

    /// <summary>The id of a created attachment: the item id, then the attachment positions, '|'-separated.</summary>
    public class AttachmentId
    {
        private readonly string m_strId;

        internal AttachmentId(string p_strId)
        {
            m_strId = p_strId;
        }

        public override string ToString()
        {
            return m_strId;
        }
    }
}
