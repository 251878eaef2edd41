// Stand-in for the MAPI property access of Redemption (RDOFields, Fields/set_Fields on messages, attachments and
// recipients): every object keeps its properties as <Property Name="…" Type="…"> children of its element in the
// PST container; Fields values are kept under their tag ("0x…" for numeric tags, the URL for named properties).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;

namespace Redemption
{
    /// <summary>
    /// Base of the stand-in objects that keep properties in a container element.
    /// </summary>
    public abstract class RDOPropertyHolder
    {
        /// <summary>Date Redemption returns for a date property that is not set.</summary>
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);
        /// <summary>Prefix of a property URL that names a property by its tag.</summary>
        private const string ProptagUrl = "http://schemas.microsoft.com/mapi/proptag/";

        internal XElement m_objElement;
        internal PstContainer m_objContainer;
        private RDOFields m_objFields;

        internal RDOPropertyHolder(PstContainer p_objContainer, XElement p_objElement)
        {
            m_objContainer = p_objContainer;
            m_objElement = p_objElement;
        }

        #region Fields
        /// <summary>MAPI properties by tag: Fields[tag] = value.</summary>
        public RDOFields Fields
        {
            get
            {
                if (m_objFields == null)
                    m_objFields = new RDOFields(this);
                return m_objFields;
            }
        }

        /// <summary>Sets a MAPI property by tag (int tag or property URL).</summary>
        public void set_Fields(object PropTag, object Value)
        {
            SetProperty(TagKey(PropTag), Value);
        }

        /// <summary>Reads a MAPI property by tag; null when not set.</summary>
        public object get_Fields(object PropTag)
        {
            return GetProperty(TagKey(PropTag));
        }

        /// <summary>The name a tag is kept under: "0x" and eight hex digits for numeric tags, the URL otherwise.</summary>
        internal static string TagKey(object p_objTag)
        {
            if (p_objTag == null)
                throw MAPIError.Create("MAPI_E_INVALID_PARAMETER", 0x80070057);
            if (p_objTag is int || p_objTag is uint || p_objTag is long || p_objTag is short)
                return "0x" + unchecked((uint)Convert.ToInt64(p_objTag)).ToString("X8");
            string l_strTag = p_objTag.ToString();
            if (l_strTag.StartsWith(ProptagUrl, StringComparison.OrdinalIgnoreCase))
                l_strTag = l_strTag.Substring(ProptagUrl.Length);
            uint l_uTag;
            if (l_strTag.StartsWith("0x", StringComparison.OrdinalIgnoreCase) &&
                uint.TryParse(l_strTag.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out l_uTag))
                return "0x" + l_uTag.ToString("X8");
            // A named-property URL stays its own key in this stub. So a property read or written
            // by its URL and by the numeric tag MAPI would map that name to are two separate
            // properties here, unlike MAPI, where both address one property.
            return l_strTag;
        }
        #endregion

        #region typed access for the members
        /// <summary>
        /// The typed members keep their values under the member name, such as "Subject". So they
        /// and Fields for the matching MAPI tag are separate properties in this stub, unlike
        /// Redemption, where Subject is the PR_SUBJECT property.
        /// </summary>
        protected string S([CallerMemberName] string p_strName = null)
        {
            return GetProperty(p_strName) as string;
        }

        protected bool B([CallerMemberName] string p_strName = null)
        {
            object l_objValue = GetProperty(p_strName);
            return l_objValue != null && Convert.ToBoolean(l_objValue);
        }

        protected int I(int p_iDefault = 0, [CallerMemberName] string p_strName = null)
        {
            object l_objValue = GetProperty(p_strName);
            return l_objValue == null ? p_iDefault : Convert.ToInt32(l_objValue);
        }

        protected DateTime D([CallerMemberName] string p_strName = null)
        {
            object l_objValue = GetProperty(p_strName);
            return l_objValue is DateTime ? (DateTime)l_objValue : NoDate;
        }

        protected void P(object p_objValue, [CallerMemberName] string p_strName = null)
        {
            SetProperty(p_strName, p_objValue);
        }
        #endregion

        #region storage
        internal object GetProperty(string p_strName)
        {
            XElement l_objProp = FindProperty(m_objElement, p_strName);
            return l_objProp == null ? null : ReadValue(l_objProp);
        }

        internal void SetProperty(string p_strName, object p_objValue)
        {
            XElement l_objProp = FindProperty(m_objElement, p_strName);
            if (l_objProp != null)
                l_objProp.Remove();
            if (p_objValue != null)
                m_objElement.Add(WriteValue(new XElement("Property", new XAttribute("Name", p_strName)), p_objValue));
        }

        internal static XElement FindProperty(XElement p_objOwner, string p_strName)
        {
            return p_objOwner.Elements("Property").FirstOrDefault(p => (string)p.Attribute("Name") == p_strName);
        }

        /// <summary>Writes a value with its type into an element.</summary>
        internal static XElement WriteValue(XElement p_objTarget, object p_objValue)
        {
            string l_strType;
            string l_strText = null;
            if (p_objValue is string)
            {
                string l_strValue = (string)p_objValue;
                if (IsXmlSafe(l_strValue))
                {
                    l_strType = "String";
                    l_strText = l_strValue;
                }
                else
                {
                    l_strType = "String64";
                    l_strText = Convert.ToBase64String(Encoding.UTF8.GetBytes(l_strValue));
                }
            }
            else if (p_objValue is bool)
            {
                l_strType = "Boolean";
                l_strText = (bool)p_objValue ? "true" : "false";
            }
            else if (p_objValue is DateTime)
            {
                l_strType = "DateTime";
                l_strText = ((DateTime)p_objValue).ToString("o", CultureInfo.InvariantCulture);
            }
            else if (p_objValue is byte[])
            {
                l_strType = "Binary";
                l_strText = Convert.ToBase64String((byte[])p_objValue);
            }
            else if (p_objValue is long || p_objValue is ulong || p_objValue is uint)
            {
                l_strType = "Int64";
                l_strText = Convert.ToInt64(p_objValue).ToString(CultureInfo.InvariantCulture);
            }
            else if (p_objValue is Enum || p_objValue is int || p_objValue is short || p_objValue is byte || p_objValue is ushort)
            {
                l_strType = "Int32";
                l_strText = Convert.ToInt32(p_objValue).ToString(CultureInfo.InvariantCulture);
            }
            else if (p_objValue is double || p_objValue is float || p_objValue is decimal)
            {
                l_strType = "Double";
                l_strText = Convert.ToDouble(p_objValue).ToString("R", CultureInfo.InvariantCulture);
            }
            else if (p_objValue is IEnumerable)
            {
                l_strType = "Array";
                foreach (object l_objItem in (IEnumerable)p_objValue)
                    p_objTarget.Add(WriteValue(new XElement("Value"), l_objItem));
            }
            else
            {
                l_strType = "String";
                l_strText = p_objValue.ToString();
            }
            p_objTarget.SetAttributeValue("Type", l_strType);
            if (l_strText != null)
                p_objTarget.Value = l_strText;
            return p_objTarget;
        }

        /// <summary>Reads a typed value written by WriteValue.</summary>
        internal static object ReadValue(XElement p_objSource)
        {
            string l_strText = p_objSource.Value;
            switch ((string)p_objSource.Attribute("Type"))
            {
                case "String64": return Encoding.UTF8.GetString(Convert.FromBase64String(l_strText));
                case "Boolean": return l_strText == "true";
                case "DateTime": return DateTime.Parse(l_strText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "Binary": return Convert.FromBase64String(l_strText);
                case "Int64": return long.Parse(l_strText, CultureInfo.InvariantCulture);
                case "Int32": return int.Parse(l_strText, CultureInfo.InvariantCulture);
                case "Double": return double.Parse(l_strText, CultureInfo.InvariantCulture);
                case "Array": return p_objSource.Elements("Value").Select(v => ReadValue(v)).ToArray();
                default: return l_strText;
            }
        }

        private static bool IsXmlSafe(string p_strValue)
        {
            try
            {
                System.Xml.XmlConvert.VerifyXmlChars(p_strValue);
                return true;
            }
            catch (System.Xml.XmlException)
            {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// The MAPI properties of an object, by tag.
    /// </summary>
    public class RDOFields
    {
        private readonly RDOPropertyHolder m_objOwner;

        internal RDOFields(RDOPropertyHolder p_objOwner)
        {
            m_objOwner = p_objOwner;
        }

        public object this[object PropTag]
        {
            get { return m_objOwner.get_Fields(PropTag); }
            set { m_objOwner.set_Fields(PropTag, value); }
        }
    }
}
