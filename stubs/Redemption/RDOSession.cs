// Stand-in for Redemption's RDOSession, RDOSessionClass, RDOPstStore, RDOAddressBook and RDOAddressEntry (the COM
// library Redemption that opens Outlook PST files). A PST here is an XML container file:
// <PstStore DisplayName="…"> holding the IPM root <Folder>, rewritten whenever an item, a folder or the store is saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    #region PstContainer
    /// <summary>
    /// The XML document of one PST file; shared by every object opened from it and written back to the file on save.
    /// </summary>
    internal class PstContainer
    {
        internal const string IPMRootName = "Top of Personal Folders";
        internal readonly string m_strPath;
        internal readonly XDocument m_objDocument;
        private readonly object m_objLock = new object();

        private PstContainer(string p_strPath, XDocument p_objDocument)
        {
            m_strPath = p_strPath;
            m_objDocument = p_objDocument;
        }

        /// <summary>Opens the container at the path, creating the file when it does not exist.</summary>
        internal static PstContainer Open(string p_strPath, string p_strDisplayName)
        {
            PstContainer l_objContainer;
            if (File.Exists(p_strPath) && new FileInfo(p_strPath).Length > 0)
            {
                XDocument l_objDocument = XDocument.Load(p_strPath);
                if (l_objDocument.Root == null || l_objDocument.Root.Name != "PstStore")
                    throw MAPIError.Create("MAPI_E_CORRUPT_DATA", 0x80040115);
                l_objContainer = new PstContainer(p_strPath, l_objDocument);
            }
            else
            {
                string l_strName = string.IsNullOrEmpty(p_strDisplayName) ? Path.GetFileNameWithoutExtension(p_strPath) : p_strDisplayName;
                XDocument l_objDocument = new XDocument(new XElement("PstStore", new XAttribute("DisplayName", l_strName)));
                l_objContainer = new PstContainer(p_strPath, l_objDocument);
            }
            l_objContainer.EnsureIPMRoot();
            l_objContainer.Write();
            return l_objContainer;
        }

        /// <summary>The folder element of the IPM root (created when missing).</summary>
        internal XElement EnsureIPMRoot()
        {
            XElement l_objRoot = m_objDocument.Root.Element("Folder");
            if (l_objRoot == null)
            {
                l_objRoot = RDOFolder.NewFolderElement(IPMRootName, "IPF.Note");
                m_objDocument.Root.Add(l_objRoot);
            }
            return l_objRoot;
        }

        /// <summary>Rewrites the PST file.</summary>
        internal void Write()
        {
            lock (m_objLock)
            {
                string l_strDir = Path.GetDirectoryName(Path.GetFullPath(m_strPath));
                if (!Directory.Exists(l_strDir))
                    Directory.CreateDirectory(l_strDir);
                XmlWriterSettings l_objSettings = new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize };
                using (XmlWriter l_objWriter = XmlWriter.Create(m_strPath, l_objSettings))
                    m_objDocument.Save(l_objWriter);
            }
        }
    }

    /// <summary>
    /// The errors Redemption reports: COM exceptions whose message names the MAPI error.
    /// </summary>
    internal static class MAPIError
    {
        internal static COMException Create(string p_strName, uint p_uHResult)
        {
            return new COMException("Error in Redemption: " + p_strName, unchecked((int)p_uHResult));
        }
    }
    #endregion

    #region RDOSession
    /// <summary>
    /// A Redemption session: logs on to PST files and finds folders by path.
    /// </summary>
    public class RDOSession
    {
        private RDOPstStore m_objStore;
        private RDOAddressBook m_objAddressBook;

        /// <summary>True while a store is open.</summary>
        public bool LoggedOn
        {
            get { return m_objStore != null; }
        }

        /// <summary>The address book of the session (one-off entries).</summary>
        public RDOAddressBook AddressBook
        {
            get
            {
                if (m_objAddressBook == null)
                    m_objAddressBook = new RDOAddressBook();
                return m_objAddressBook;
            }
        }

        /// <summary>
        /// Opens the PST file at Path, creating it when it does not exist.
        /// </summary>
        /// <param name="Path">Full path of the PST file.</param>
        /// <param name="Format">1 ANSI, 2 Unicode (kept for the caller; the container has one format).</param>
        /// <param name="DisplayName">Display name of a new store (default: the file name).</param>
        /// <param name="Password">Not used by the container.</param>
        /// <param name="Encryption">Not used by the container.</param>
        public RDOPstStore LogonPstStore(object Path, object Format = null, object DisplayName = null, object Password = null, object Encryption = null)
        {
            if (Path == null || string.IsNullOrEmpty(Path.ToString()))
                throw MAPIError.Create("MAPI_E_INVALID_PARAMETER", 0x80070057);
            PstContainer l_objContainer = PstContainer.Open(Path.ToString(), DisplayName == null ? null : DisplayName.ToString());
            m_objStore = new RDOPstStore(l_objContainer);
            return m_objStore;
        }

        /// <summary>
        /// The folder at the path: "\\Store\Folder\Sub" from the store's name, or "Folder\Sub" from the IPM root.
        /// Throws MAPI_E_NOT_FOUND when there is no such folder.
        /// </summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            if (m_objStore == null || string.IsNullOrEmpty(Path))
                throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
            List<string> l_lstNames = new List<string>(Path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
            if (Path.StartsWith("\\\\") && l_lstNames.Count > 0 &&
                string.Equals(l_lstNames[0], m_objStore.DisplayName, StringComparison.OrdinalIgnoreCase))
                l_lstNames.RemoveAt(0);
            RDOFolder l_objFolder = m_objStore.IPMRootFolder;
            foreach (string l_strName in l_lstNames)
            {
                l_objFolder = l_objFolder.Folders.Find(l_strName);
                if (l_objFolder == null)
                    throw MAPIError.Create("MAPI_E_NOT_FOUND", 0x8004010F);
            }
            return l_objFolder;
        }

        /// <summary>Closes the store; saved items stay in the file.</summary>
        public void Logoff()
        {
            m_objStore = null;
        }
    }

    /// <summary>
    /// The creatable class of the session (Redemption's coclass).
    /// </summary>
    public class RDOSessionClass : RDOSession
    {
    }
    #endregion

    #region RDOPstStore
    /// <summary>
    /// An open PST file.
    /// </summary>
    public class RDOPstStore
    {
        internal readonly PstContainer m_objContainer;

        internal RDOPstStore(PstContainer p_objContainer)
        {
            m_objContainer = p_objContainer;
        }

        /// <summary>Display name of the store.</summary>
        public string DisplayName
        {
            get { return (string)m_objContainer.m_objDocument.Root.Attribute("DisplayName"); }
        }

        /// <summary>The root of the folders a user sees ("Top of Personal Folders").</summary>
        public RDOFolder IPMRootFolder
        {
            get { return new RDOFolder(m_objContainer, m_objContainer.EnsureIPMRoot()); }
        }

        /// <summary>Makes sure the IPM root exists and writes the store.</summary>
        public void ValidateIPMTree()
        {
            m_objContainer.EnsureIPMRoot();
            m_objContainer.Write();
        }

        /// <summary>Writes the store to its file.</summary>
        public void Save()
        {
            m_objContainer.Write();
        }
    }
    #endregion

    #region RDOAddressBook
    /// <summary>
    /// The address book: makes and resolves one-off entry ids (name, address type, address).
    /// </summary>
    public class RDOAddressBook
    {
        private const string OneOffPrefix = "00000000812B1FA4BEA310199D6E00DD010F5402";

        /// <summary>An entry id that carries the name, the address type and the address itself.</summary>
        public string CreateOneOffEntryID(string Name, string AddressType, string Address, bool SendRichInfo, bool Unicode)
        {
            byte[] l_arrBytes = Encoding.UTF8.GetBytes((Name ?? "") + "\0" + (AddressType ?? "") + "\0" + (Address ?? ""));
            return OneOffPrefix + BitConverter.ToString(l_arrBytes).Replace("-", "");
        }

        /// <summary>The address entry of a one-off entry id.</summary>
        public RDOAddressEntry GetAddressEntryFromID(string EntryID)
        {
            if (string.IsNullOrEmpty(EntryID) || !EntryID.StartsWith(OneOffPrefix) || (EntryID.Length - OneOffPrefix.Length) % 2 != 0)
                throw MAPIError.Create("MAPI_E_UNKNOWN_ENTRYID", 0x80040201);
            string l_strHex = EntryID.Substring(OneOffPrefix.Length);
            byte[] l_arrBytes = new byte[l_strHex.Length / 2];
            for (int i = 0; i < l_arrBytes.Length; i++)
                l_arrBytes[i] = Convert.ToByte(l_strHex.Substring(i * 2, 2), 16);
            string[] l_arrParts = Encoding.UTF8.GetString(l_arrBytes).Split('\0');
            return new RDOAddressEntry(l_arrParts[0], l_arrParts.Length > 1 ? l_arrParts[1] : "", l_arrParts.Length > 2 ? l_arrParts[2] : "", EntryID);
        }
    }

    /// <summary>
    /// An address book entry.
    /// </summary>
    public class RDOAddressEntry
    {
        internal RDOAddressEntry(string p_strName, string p_strType, string p_strAddress, string p_strEntryID)
        {
            Name = p_strName;
            Type = p_strType;
            Address = p_strAddress;
            EntryID = p_strEntryID;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public string Address { get; private set; }
        public string EntryID { get; private set; }
    }
    #endregion
}
