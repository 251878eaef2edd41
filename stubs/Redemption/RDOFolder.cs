// Stand-in for Redemption's RDOFolder, RDOFolders and RDOItems (folders and item collections of an Outlook PST file),
// kept as <Folder Name ContainerClass EntryID> elements of the PST container with their <Item> children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Redemption
{
    #region RDOFolder
    /// <summary>
    /// A folder of a PST file.
    /// </summary>
    public class RDOFolder
    {
        internal readonly PstContainer m_objContainer;
        internal readonly XElement m_objElement;

        internal RDOFolder(PstContainer p_objContainer, XElement p_objElement)
        {
            m_objContainer = p_objContainer;
            m_objElement = p_objElement;
        }

        internal static XElement NewFolderElement(string p_strName, string p_strContainerClass)
        {
            return new XElement("Folder", new XAttribute("Name", p_strName), new XAttribute("ContainerClass", p_strContainerClass),
                new XAttribute("EntryID", Guid.NewGuid().ToString("N").ToUpperInvariant()));
        }

        /// <summary>Display name of the folder.</summary>
        public string Name
        {
            get { return (string)m_objElement.Attribute("Name"); }
        }

        /// <summary>Unique id of the folder in the store.</summary>
        public string EntryID
        {
            get { return (string)m_objElement.Attribute("EntryID"); }
        }

        /// <summary>Class of the items the folder holds: IPF.Note, IPF.Appointment, IPF.Contact, IPF.Task, IPF.Journal, IPF.StickyNote.</summary>
        internal string DefaultMessageClass
        {
            get { return (string)m_objElement.Attribute("ContainerClass"); }
        }

        /// <summary>The rdoItemType of the items the folder holds (from its container class).</summary>
        public int DefaultItemType
        {
            get { return (int)ItemKinds.ItemTypeOfContainerClass(DefaultMessageClass); }
        }

        /// <summary>The sub-folders.</summary>
        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        /// <summary>The items of the folder.</summary>
        public RDOItems Items
        {
            get { return new RDOItems(this, null); }
        }
    }
    #endregion

    #region RDOFolders
    /// <summary>
    /// The sub-folders of a folder.
    /// </summary>
    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder m_objParent;

        internal RDOFolders(RDOFolder p_objParent)
        {
            m_objParent = p_objParent;
        }

        /// <summary>
        /// Creates a sub-folder. Type: an rdoDefaultFolders value or a container class; by default the parent's class.
        /// Throws MAPI_E_COLLISION when a sub-folder of that name exists.
        /// </summary>
        public RDOFolder Add(string Name, object Type = null)
        {
            if (string.IsNullOrEmpty(Name))
                throw MAPIError.Create("MAPI_E_INVALID_PARAMETER", 0x80070057);
            if (FindElement(Name) != null)
                throw MAPIError.Create("MAPI_E_COLLISION", 0x80040604);
            string l_strClass = Type == null
                ? (m_objParent.DefaultMessageClass ?? "IPF.Note")
                : (Type is string ? (string)Type : ItemKinds.ContainerClassOfDefaultFolder(Convert.ToInt32(Type)));
            XElement l_objFolder = RDOFolder.NewFolderElement(Name, l_strClass);
            m_objParent.m_objElement.Add(l_objFolder);
            m_objParent.m_objContainer.Write();
            return new RDOFolder(m_objParent.m_objContainer, l_objFolder);
        }

        internal RDOFolder Find(string p_strName)
        {
            XElement l_objFolder = FindElement(p_strName);
            return l_objFolder == null ? null : new RDOFolder(m_objParent.m_objContainer, l_objFolder);
        }

        private XElement FindElement(string p_strName)
        {
            return m_objParent.m_objElement.Elements("Folder")
                .FirstOrDefault(f => string.Equals((string)f.Attribute("Name"), p_strName, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XElement l_objFolder in m_objParent.m_objElement.Elements("Folder").ToList())
                yield return new RDOFolder(m_objParent.m_objContainer, l_objFolder);
        }
    }
    #endregion

    #region RDOItems
    /// <summary>
    /// The items of a folder, or those of them a Restrict filter kept.
    /// </summary>
    public class RDOItems : IEnumerable
    {
        private readonly RDOFolder m_objFolder;
        private readonly List<XElement> m_lstRestricted;

        internal RDOItems(RDOFolder p_objFolder, List<XElement> p_lstRestricted)
        {
            m_objFolder = p_objFolder;
            m_lstRestricted = p_lstRestricted;
        }

        private IEnumerable<XElement> Elements
        {
            get { return m_lstRestricted ?? m_objFolder.m_objElement.Elements("Item"); }
        }

        /// <summary>Number of items.</summary>
        public int Count
        {
            get { return Elements.Count(); }
        }

        /// <summary>The item at a 1-based index.</summary>
        public RDOMail this[int Index]
        {
            get
            {
                XElement l_objItem = Elements.ElementAtOrDefault(Index - 1);
                if (l_objItem == null)
                    throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
                return RDOMail.Wrap(m_objFolder.m_objContainer, l_objItem, m_objFolder.m_objElement);
            }
        }

        /// <summary>
        /// Creates a new item in the folder; it is written with Save(). Type: an rdoItemType value, a message class,
        /// or none for the folder's default kind. The object is the class of that kind (RDOAppointmentItem …).
        /// </summary>
        public RDOMail Add(object Type = null)
        {
            string l_strClass = Type is string ? (string)Type
                : ItemKinds.MessageClassOfItemType(Type == null ? m_objFolder.DefaultItemType : Convert.ToInt32(Type));
            XElement l_objItem = new XElement("Item", new XAttribute("EntryID", Guid.NewGuid().ToString("N").ToUpperInvariant()),
                new XAttribute("MessageClass", l_strClass));
            return RDOMail.Wrap(m_objFolder.m_objContainer, l_objItem, m_objFolder.m_objElement);
        }

        /// <summary>
        /// The items matching a filter of conditions "[Property] op 'value'" joined by AND (op: = &lt;&gt; &lt; &gt; &lt;= &gt;=).
        /// Dates in the values are read with the invariant culture.
        /// </summary>
        public RDOItems Restrict(string Filter)
        {
            List<Func<XElement, bool>> l_lstConditions = new List<Func<XElement, bool>>();
            foreach (string l_strPart in Regex.Split(Filter ?? "", @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                Match l_objMatch = Regex.Match(l_strPart, @"^\s*\[?(?<name>[^\]=<>]+?)\]?\s*(?<op><=|>=|<>|=|<|>)\s*'(?<value>[^']*)'\s*$");
                if (!l_objMatch.Success)
                    throw MAPIError.Create("MAPI_E_TOO_COMPLEX", 0x80040117);
                string l_strName = l_objMatch.Groups["name"].Value.Trim();
                string l_strOp = l_objMatch.Groups["op"].Value;
                string l_strValue = l_objMatch.Groups["value"].Value;
                l_lstConditions.Add(e => Matches(e, l_strName, l_strOp, l_strValue));
            }
            return new RDOItems(m_objFolder, Elements.Where(e => l_lstConditions.All(c => c(e))).ToList());
        }

        private static bool Matches(XElement p_objItem, string p_strName, string p_strOp, string p_strValue)
        {
            XElement l_objProp = p_strName == "MessageClass" ? null : RDOPropertyHolder.FindProperty(p_objItem, p_strName);
            object l_objValue = p_strName == "MessageClass" ? (string)p_objItem.Attribute("MessageClass")
                : (l_objProp == null ? null : RDOPropertyHolder.ReadValue(l_objProp));
            if (l_objValue == null)
                return false;
            int l_iCompare;
            if (l_objValue is DateTime)
                l_iCompare = ((DateTime)l_objValue).CompareTo(DateTime.Parse(p_strValue, CultureInfo.InvariantCulture));
            else if (l_objValue is int || l_objValue is long || l_objValue is double)
                l_iCompare = Convert.ToDouble(l_objValue).CompareTo(double.Parse(p_strValue, CultureInfo.InvariantCulture));
            else if (l_objValue is bool)
                l_iCompare = ((bool)l_objValue).CompareTo(p_strValue.Equals("true", StringComparison.OrdinalIgnoreCase) || p_strValue == "1");
            else
                l_iCompare = string.Compare(l_objValue.ToString(), p_strValue, StringComparison.OrdinalIgnoreCase);
            switch (p_strOp)
            {
                case "=": return l_iCompare == 0;
                case "<>": return l_iCompare != 0;
                case "<": return l_iCompare < 0;
                case ">": return l_iCompare > 0;
                case "<=": return l_iCompare <= 0;
                default: return l_iCompare >= 0;
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XElement l_objItem in Elements.ToList())
                yield return RDOMail.Wrap(m_objFolder.m_objContainer, l_objItem, m_objFolder.m_objElement);
        }
    }
    #endregion

    #region ItemKinds
    /// <summary>
    /// The kinds of items: rdoItemType values, message classes, folder container classes.
    /// </summary>
    internal static class ItemKinds
    {
        private static readonly string[] s_arrMessageClasses =
            { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote", "IPM.Post", "IPM.DistList" };
        private static readonly string[] s_arrContainerClasses =
            { "IPF.Note", "IPF.Appointment", "IPF.Contact", "IPF.Task", "IPF.Journal", "IPF.StickyNote", "IPF.Note", "IPF.Contact" };

        internal static string MessageClassOfItemType(int p_iType)
        {
            return p_iType >= 0 && p_iType < s_arrMessageClasses.Length ? s_arrMessageClasses[p_iType] : "IPM.Note";
        }

        internal static rdoItemType ItemTypeOfContainerClass(string p_strClass)
        {
            int l_iIndex = Array.FindIndex(s_arrContainerClasses, c => p_strClass != null && p_strClass.StartsWith(c, StringComparison.OrdinalIgnoreCase));
            return l_iIndex < 0 ? rdoItemType.olMailItem : (rdoItemType)l_iIndex;
        }

        internal static string ContainerClassOfDefaultFolder(int p_iFolder)
        {
            switch ((rdoDefaultFolders)p_iFolder)
            {
                case rdoDefaultFolders.olFolderCalendar: return "IPF.Appointment";
                case rdoDefaultFolders.olFolderContacts: return "IPF.Contact";
                case rdoDefaultFolders.olFolderJournal: return "IPF.Journal";
                case rdoDefaultFolders.olFolderNotes: return "IPF.StickyNote";
                case rdoDefaultFolders.olFolderTasks: return "IPF.Task";
                default: return "IPF.Note";
            }
        }
    }
    #endregion
}
