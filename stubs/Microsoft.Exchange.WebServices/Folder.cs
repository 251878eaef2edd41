// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): folders, their ids, views and search results,
// read from the ExchangeOnline server folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ExchangeOnlineStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>Folders every mailbox has.</summary>
    public enum WellKnownFolderName
    {
        /// <summary>The top of the mailbox.</summary>
        Root,
        /// <summary>"Top of Information Store", the parent of the user's folders.</summary>
        MsgFolderRoot
    }

    /// <summary>The id of a folder or an item: a stable unique string.</summary>
    public abstract class ServiceId
    {
        protected ServiceId(string p_strUniqueId)
        {
            UniqueId = p_strUniqueId;
        }

        public string UniqueId { get; private set; }

        public override string ToString()
        {
            return UniqueId;
        }
    }

    /// <summary>The id of a folder.</summary>
    public class FolderId : ServiceId
    {
        public FolderId(string p_strUniqueId) : base(p_strUniqueId) { }
    }

    /// <summary>A mailbox folder.</summary>
    public class Folder
    {
        #region Members
        private readonly ServerFolder m_ServerFolder;
        #endregion

        #region Construction
        internal Folder(ExchangeService p_Service, ServerFolder p_ServerFolder)
        {
            Service = p_Service;
            m_ServerFolder = p_ServerFolder;
            Id = new FolderId(p_ServerFolder.Id);
        }

        /// <summary>Binds to a well-known folder of the caller's (or the impersonated user's) mailbox.</summary>
        public static Folder Bind(ExchangeService p_Service, WellKnownFolderName p_Name)
        {
            return p_Service.Request(server => new Folder(p_Service, server.GetRoot(p_Service.MailboxOf(server))));
        }

        /// <summary>Binds to a folder of the caller's (or the impersonated user's) mailbox by its id.</summary>
        public static Folder Bind(ExchangeService p_Service, FolderId p_Id)
        {
            return p_Service.Request(server =>
            {
                ServerFolder l_Folder = server.FindFolderById(p_Service.MailboxOf(server), p_Id.UniqueId);
                if (l_Folder == null)
                    throw new ServerException("The specified folder could not be found in the store.");
                return new Folder(p_Service, l_Folder);
            });
        }
        #endregion

        #region Properties
        public ExchangeService Service { get; private set; }
        public FolderId Id { get; private set; }
        public string DisplayName { get { return m_ServerFolder.DisplayName; } }
        public string FolderClass { get { return m_ServerFolder.FolderClass; } }
        public int ChildFolderCount { get { return Service.Request(server => m_ServerFolder.ChildFolderCount); } }
        #endregion

        #region Search
        /// <summary>One page of the child folders (not their descendants).</summary>
        public FindFoldersResults FindFolders(FolderView p_View)
        {
            return Service.Request(server =>
            {
                List<Folder> l_Folders = m_ServerFolder.GetChildren().Select(f => new Folder(Service, f)).ToList();
                return new FindFoldersResults(p_View.Page(l_Folders), p_View.HasMore(l_Folders.Count));
            });
        }

        /// <summary>One page of the folder's items.</summary>
        public FindItemsResults<Item> FindItems(ItemView p_View)
        {
            return FindItems(null, p_View);
        }

        /// <summary>One page of the folder's items that match the filter.</summary>
        public FindItemsResults<Item> FindItems(SearchFilter p_Filter, ItemView p_View)
        {
            return Service.Request(server =>
            {
                List<Item> l_Items = m_ServerFolder.GetItems().Where(i => p_Filter == null || p_Filter.Matches(i))
                    .Select(i => Item.Create(Service, i)).ToList();
                return new FindItemsResults<Item>(p_View.Page(l_Items), p_View.HasMore(l_Items.Count));
            });
        }
        #endregion
    }

    #region Views
    /// <summary>A page of a search: its size and offset.</summary>
    public abstract class PagedView
    {
        protected PagedView(int p_iPageSize, int p_iOffset)
        {
            PageSize = p_iPageSize;
            Offset = p_iOffset;
        }

        public int PageSize { get; set; }
        public int Offset { get; set; }

        internal List<T> Page<T>(List<T> p_All)
        {
            return p_All.Skip(Offset).Take(PageSize).ToList();
        }

        internal bool HasMore(int p_iTotal)
        {
            return (long)Offset + PageSize < p_iTotal;
        }
    }

    /// <summary>A page of child folders.</summary>
    public class FolderView : PagedView
    {
        public FolderView(int p_iPageSize) : base(p_iPageSize, 0) { }
        public FolderView(int p_iPageSize, int p_iOffset) : base(p_iPageSize, p_iOffset) { }
    }

    /// <summary>A page of items.</summary>
    public class ItemView : PagedView
    {
        public ItemView(int p_iPageSize, int p_iOffset) : base(p_iPageSize, p_iOffset) { }
    }
    #endregion

    #region Results
    /// <summary>The folders of one page.</summary>
    public class FindFoldersResults : IEnumerable<Folder>
    {
        internal FindFoldersResults(List<Folder> p_Folders, bool p_bMoreAvailable)
        {
            Folders = new Collection<Folder>(p_Folders);
            MoreAvailable = p_bMoreAvailable;
        }

        public Collection<Folder> Folders { get; private set; }
        public bool MoreAvailable { get; private set; }

        public IEnumerator<Folder> GetEnumerator() { return Folders.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The items of one page.</summary>
    public class FindItemsResults<TItem> : IEnumerable<TItem> where TItem : Item
    {
        internal FindItemsResults(List<TItem> p_Items, bool p_bMoreAvailable)
        {
            Items = new Collection<TItem>(p_Items);
            MoreAvailable = p_bMoreAvailable;
        }

        public Collection<TItem> Items { get; private set; }
        public bool MoreAvailable { get; private set; }

        public IEnumerator<TItem> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    #endregion
}
