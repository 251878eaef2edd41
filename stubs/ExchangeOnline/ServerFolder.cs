// Stands in for the Office 365 / Exchange Online server: a mailbox folder, kept as a directory with a folder.xml
// (<Folder Id DisplayName FolderClass/>), one subdirectory per child folder and one <id>.xml per item.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ExchangeOnlineStandIn
{
    /// <summary>A folder of a mailbox in the server folder.</summary>
    public class ServerFolder
    {
        #region Construction
        /// <summary>Name of the file that describes a folder.</summary>
        public const string FileName = "folder.xml";

        private ServerFolder() { }

        /// <summary>Reads the folder kept in the directory.</summary>
        internal static ServerFolder Load(string p_strDirectory, string p_strMailbox, ServerFolder p_Parent)
        {
            XElement l_Xml = XElement.Load(Path.Combine(p_strDirectory, FileName));
            return new ServerFolder
            {
                Id = (string)l_Xml.Attribute("Id"),
                DisplayName = (string)l_Xml.Attribute("DisplayName"),
                FolderClass = (string)l_Xml.Attribute("FolderClass"),
                Mailbox = p_strMailbox,
                Parent = p_Parent,
                DirectoryPath = p_strDirectory
            };
        }

        /// <summary>Makes the directory and folder.xml of a new folder.</summary>
        internal static ServerFolder Create(string p_strDirectory, string p_strMailbox, ServerFolder p_Parent, string p_strDisplayName, string p_strFolderClass)
        {
            Directory.CreateDirectory(p_strDirectory);
            XElement l_Xml = new XElement("Folder", new XAttribute("Id", Guid.NewGuid().ToString("N")),
                new XAttribute("DisplayName", p_strDisplayName), new XAttribute("FolderClass", p_strFolderClass ?? ""));
            l_Xml.Save(Path.Combine(p_strDirectory, FileName));
            return Load(p_strDirectory, p_strMailbox, p_Parent);
        }
        #endregion

        #region Properties
        public string Id { get; private set; }
        public string DisplayName { get; private set; }
        public string FolderClass { get; private set; }
        /// <summary>The mailbox (smtp address) the folder belongs to.</summary>
        public string Mailbox { get; private set; }
        /// <summary>The parent folder; null for the root.</summary>
        public ServerFolder Parent { get; private set; }
        public string DirectoryPath { get; private set; }
        public int ItemCount { get { return ItemFiles().Count(); } }
        public int ChildFolderCount { get { return ChildDirectories().Count(); } }
        #endregion

        #region Child folders
        private IEnumerable<string> ChildDirectories()
        {
            return Directory.GetDirectories(DirectoryPath).Where(d => File.Exists(Path.Combine(d, FileName)));
        }

        /// <summary>The child folders, ordered by display name.</summary>
        public List<ServerFolder> GetChildren()
        {
            return ChildDirectories().Select(d => Load(d, Mailbox, this))
                .OrderBy(f => f.DisplayName, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>The child folder of this display name (case-insensitive), or null.</summary>
        public ServerFolder FindChild(string p_strDisplayName)
        {
            return GetChildren().FirstOrDefault(f => string.Equals(f.DisplayName, p_strDisplayName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Creates a child folder in a new subdirectory named after the display name.</summary>
        public ServerFolder CreateChild(string p_strDisplayName, string p_strFolderClass)
        {
            string l_strName = string.Concat(p_strDisplayName.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            string l_strDir = Path.Combine(DirectoryPath, l_strName);
            // Exchange refuses a second child folder with the same display name
            // (ErrorFolderExists); this stub adds a numeric suffix to the directory and keeps both
            // folders.
            for (int i = 1; Directory.Exists(l_strDir); i++)
                l_strDir = Path.Combine(DirectoryPath, l_strName + "_" + i);
            return Create(l_strDir, Mailbox, this, p_strDisplayName, p_strFolderClass);
        }
        #endregion

        #region Items
        private IEnumerable<string> ItemFiles()
        {
            return Directory.GetFiles(DirectoryPath, "*.xml").Where(f => !Path.GetFileName(f).Equals(FileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The items, ordered by DateTimeReceived, then Id.</summary>
        public List<ServerItem> GetItems()
        {
            return ItemFiles().Select(f => ServerItem.Load(XElement.Load(f), this))
                .OrderBy(i => i.GetDate(PropertyNames.DateTimeReceived) ?? DateTime.MinValue).ThenBy(i => i.Id, StringComparer.Ordinal).ToList();
        }

        /// <summary>The item of this id in this folder, or null.</summary>
        internal ServerItem LoadItem(string p_strId)
        {
            string l_strPath = ItemPath(p_strId);
            // An unknown or unusable id gives null here, whereas Exchange answers GetItem on an
            // unknown id with ErrorItemNotFound.
            return l_strPath != null && File.Exists(l_strPath) ? ServerItem.Load(XElement.Load(l_strPath), this) : null;
        }

        private string ItemPath(string p_strId)
        {
            if (string.IsNullOrEmpty(p_strId) || p_strId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            return Path.Combine(DirectoryPath, p_strId + ".xml");
        }

        /// <summary>Writes the item into this folder (a new Id when it has none) and returns it.</summary>
        public ServerItem SaveItem(ServerItem p_objItem)
        {
            if (string.IsNullOrEmpty(p_objItem.Id))
                p_objItem.Id = Guid.NewGuid().ToString("N");
            p_objItem.Folder = this;
            // The whole document is made first, so an item the server refuses leaves no half-written file.
            MemoryStream l_objBytes = new MemoryStream();
            p_objItem.ToXml().Save(l_objBytes);
            File.WriteAllBytes(ItemPath(p_objItem.Id), l_objBytes.ToArray());
            return p_objItem;
        }

        /// <summary>Removes the item of this id from this folder.</summary>
        public void DeleteItem(string p_strId)
        {
            string l_strPath = ItemPath(p_strId);
            // An id with no item file is skipped quietly here, whereas Exchange answers DeleteItem
            // on an unknown id with ErrorItemNotFound.
            if (l_strPath != null && File.Exists(l_strPath))
                File.Delete(l_strPath);
        }
        #endregion
    }
}
