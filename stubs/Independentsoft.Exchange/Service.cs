// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): the service a client signs in to. Every
// call checks the credentials against the accounts of the ExchangeOnline server folder and opens the signed-in mailbox, or
// with ExchangeImpersonation another one if the account has the impersonation right. The URL is never contacted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange
{
    /// <summary>Exchange versions a client may ask for.</summary>
    public enum RequestServerVersion
    {
        Exchange2007,
        Exchange2010,
        Exchange2013
    }

    /// <summary>The mailbox to act as (Application Impersonation).</summary>
    public class Identity
    {
        internal readonly string m_strPrimarySmtpAddress;

        public Identity(string p_strPrimarySmtpAddress)
        {
            m_strPrimarySmtpAddress = p_strPrimarySmtpAddress;
        }
    }

    /// <summary>A request the server refused.</summary>
    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string p_strMessage) : base(p_strMessage)
        {
            FaultString = p_strMessage;
        }

        public string FaultString { get; private set; }
        public string RequestBody { get; private set; }
    }

    /// <summary>The answer of a request.</summary>
    public class Response
    {
    }

    /// <summary>The folders found by <see cref="Service.FindFolder(StandardFolder, FolderQueryTraversal)"/>.</summary>
    public class FindFolderResponse : Response
    {
        internal FindFolderResponse(IList<Folder> p_objFolders)
        {
            Folders = p_objFolders;
        }

        public IList<Folder> Folders { get; private set; }
    }

    /// <summary>The time zones of the server.</summary>
    public class GetServerTimeZonesResponse : Response
    {
        internal GetServerTimeZonesResponse(IList<TimeZoneDefinition> p_objDefinitions)
        {
            TimeZoneDefinitions = p_objDefinitions;
        }

        public IList<TimeZoneDefinition> TimeZoneDefinitions { get; private set; }
    }

    /// <summary>A time zone of the server.</summary>
    public class TimeZoneDefinition
    {
        internal TimeZoneDefinition(string p_strName)
        {
            Name = p_strName;
        }

        public string Name { get; private set; }
    }

    /// <summary>The EWS service of one account.</summary>
    public class Service
    {
        #region Members
        private const string FolderNotFound = "The specified folder could not be found in the store.";
        private readonly ExchangeServer m_objServer = new ExchangeServer();
        private readonly NetworkCredential m_objCredential;
        #endregion

        #region Construction
        public Service(string p_strUrl, ICredentials p_objCredentials)
        {
            m_objCredential = p_objCredentials.GetCredential(null, null);
        }

        public Identity ExchangeImpersonation { get; set; }
        public RequestServerVersion RequestServerVersion { get; set; }
        #endregion

        #region Mailbox
        /// <summary>
        /// The root folder of the mailbox the service acts on; throws when the credentials fail, when the account may not open
        /// the impersonated mailbox, or when the mailbox does not exist.
        /// </summary>
        private ServerFolder OpenRoot()
        {
            if (!m_objServer.CheckPassword(m_objCredential.UserName, m_objCredential.Password))
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            string l_strMailbox = ExchangeImpersonation == null ? m_objCredential.UserName : ExchangeImpersonation.m_strPrimarySmtpAddress;
            if (!string.Equals(l_strMailbox, m_objCredential.UserName, StringComparison.OrdinalIgnoreCase) && !m_objServer.HasImpersonation(m_objCredential.UserName))
                throw new ServiceRequestException("The account does not have permission to impersonate the requested user.");
            try
            {
                return m_objServer.GetRoot(l_strMailbox);
            }
            catch (ServerException e)
            {
                throw new ServiceRequestException(e.Message);
            }
        }

        /// <summary>The folder of a well-known name; the six named folders are the mailbox's default folders of that name.</summary>
        private ServerFolder OpenFolder(StandardFolder p_Folder)
        {
            ServerFolder l_objRoot = OpenRoot();
            if (p_Folder == StandardFolder.MailboxRoot || p_Folder == StandardFolder.MsgFolderRoot)
                return l_objRoot;
            ServerFolder l_objFolder = l_objRoot.FindChild(p_Folder.ToString());
            if (l_objFolder == null)
                throw new ServiceRequestException(FolderNotFound);
            return l_objFolder;
        }

        private ServerFolder OpenFolder(FolderId p_objFolderId)
        {
            ServerFolder l_objFolder = m_objServer.FindFolderById(OpenRoot().Mailbox, p_objFolderId.m_strId);
            if (l_objFolder == null)
                throw new ServiceRequestException(FolderNotFound);
            return l_objFolder;
        }
        #endregion

        #region Folders
        public FindFolderResponse FindFolder(StandardFolder p_ParentFolder, FolderQueryTraversal p_Traversal)
        {
            return FindFolder(OpenFolder(p_ParentFolder), p_Traversal);
        }

        public FindFolderResponse FindFolder(FolderId p_objParentFolderId, FolderQueryTraversal p_Traversal)
        {
            return FindFolder(OpenFolder(p_objParentFolderId), p_Traversal);
        }

        /// <summary>The child folders (Shallow) or all folders below (Deep).</summary>
        private static FindFolderResponse FindFolder(ServerFolder p_objParent, FolderQueryTraversal p_Traversal)
        {
            List<Folder> l_objFolders = new List<Folder>();
            foreach (ServerFolder l_objChild in p_objParent.GetChildren())
            {
                l_objFolders.Add(new Folder(l_objChild));
                if (p_Traversal == FolderQueryTraversal.Deep)
                    l_objFolders.AddRange(FindFolder(l_objChild, p_Traversal).Folders);
            }
            return new FindFolderResponse(l_objFolders);
        }

        public FolderId CreateFolder(Folder p_objFolder, FolderId p_objParentFolderId)
        {
            return new FolderId(OpenFolder(p_objParentFolderId).CreateChild(p_objFolder.DisplayName, p_objFolder.m_strFolderClass).Id);
        }

        public FolderId CreateFolder(Folder p_objFolder, StandardFolder p_ParentFolder)
        {
            return new FolderId(OpenFolder(p_ParentFolder).CreateChild(p_objFolder.DisplayName, p_objFolder.m_strFolderClass).Id);
        }

        public FolderId CreateFolder(string p_strDisplayName, StandardFolder p_ParentFolder)
        {
            return CreateFolder(new Folder(p_strDisplayName, FolderClass.MailFolder), p_ParentFolder);
        }

        public Folder GetFolder(FolderId p_objFolderId)
        {
            return new Folder(OpenFolder(p_objFolderId));
        }

        public Folder GetFolder(FolderId p_objFolderId, IList<PropertyPath> p_objPropertyPaths)
        {
            return GetFolder(p_objFolderId);
        }

        public Folder GetFolder(StandardFolder p_Folder)
        {
            return new Folder(OpenFolder(p_Folder));
        }
        #endregion

        #region Items and attachments
        /// <summary>Saves the item into the folder; the server stamps its creation (and, if unset, received) time.</summary>
        public ItemId CreateItem(Item p_objItem, FolderId p_objParentFolderId)
        {
            ServerFolder l_objFolder = OpenFolder(p_objParentFolderId);
            ServerItem l_objItem = p_objItem.ToServerItem();
            l_objItem.SetDate(PropertyNames.DateTimeCreated, DateTime.Now);
            if (l_objItem.Get(PropertyNames.DateTimeReceived) == null)
                l_objItem.SetDate(PropertyNames.DateTimeReceived, DateTime.Now);
            return new ItemId(l_objFolder.SaveItem(l_objItem).Id);
        }

        public AttachmentId CreateAttachment(Attachment p_objAttachment, ItemId p_objParentItemId)
        {
            return CreateAttachment(p_objAttachment, p_objParentItemId.Id);
        }

        /// <summary>
        /// Adds the attachment to an item, or to the item embedded in an attachment when the id is an
        /// <see cref="AttachmentId"/> (item id, then the attachment positions, '|'-separated).
        /// </summary>
        public AttachmentId CreateAttachment(Attachment p_objAttachment, string p_strParentId)
        {
            string[] l_strParts = p_strParentId.Split('|');
            ServerItem l_objItem = m_objServer.FindItemById(OpenRoot().Mailbox, l_strParts[0]);
            if (l_objItem == null)
                throw new ServiceRequestException("The specified object was not found in the store.");
            ServerItem l_objParent = l_objItem;
            foreach (string l_strPosition in l_strParts.Skip(1))
                l_objParent = l_objParent.Attachments[int.Parse(l_strPosition)].EmbeddedItem;
            l_objParent.Attachments.Add(p_objAttachment.ToServerAttachment());
            l_objItem.Folder.SaveItem(l_objItem);
            return new AttachmentId(p_strParentId + "|" + (l_objParent.Attachments.Count - 1));
        }
        #endregion

        #region Time zones
        /// <summary>The time zones the server's system knows.</summary>
        public GetServerTimeZonesResponse GetServerTimeZones()
        {
            OpenRoot();
            return new GetServerTimeZonesResponse(TimeZoneInfo.GetSystemTimeZones().Select(z => new TimeZoneDefinition(z.DisplayName)).ToList());
        }
        #endregion
    }
}
