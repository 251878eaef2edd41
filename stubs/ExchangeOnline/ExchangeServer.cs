// Stands in for the Office 365 / Exchange Online server: accounts, passwords, the impersonation right and the
// mailboxes of a server folder. Both EWS client stand-ins reach the server only through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ExchangeOnlineStandIn
{
    /// <summary>
    /// The mail server kept in a folder: accounts.csv (smtp,password[,impersonation]) and mailboxes/&lt;smtp&gt;/.
    /// </summary>
    public class ExchangeServer
    {
        #region Constants
        /// <summary>Display name of a mailbox's root folder.</summary>
        public const string RootFolderName = "Top of Information Store";
        /// <summary>Message of the refusal to open a mailbox.</summary>
        public const string NoMailboxMessage = "The SMTP address has no mailbox associated with it.";
        private static readonly string[,] m_DefaultFolders =
        {
            { "Inbox", "IPF.Note" }, { "Sent Items", "IPF.Note" }, { "Deleted Items", "IPF.Note" }, { "Drafts", "IPF.Note" },
            { "Calendar", "IPF.Appointment" }, { "Contacts", "IPF.Contact" }, { "Tasks", "IPF.Task" },
            { "Notes", "IPF.StickyNote" }, { "Journal", "IPF.Journal" }
        };
        #endregion

        #region Construction
        /// <summary>The server folder: $O365_STANDIN_ROOT, else "O365StandIn" beside this assembly.</summary>
        public static string DefaultRoot
        {
            get
            {
                string l_strRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");
                if (!string.IsNullOrEmpty(l_strRoot))
                    return l_strRoot;
                return Path.Combine(Path.GetDirectoryName(typeof(ExchangeServer).Assembly.Location), "O365StandIn");
            }
        }

        /// <summary>The server kept in <see cref="DefaultRoot"/>.</summary>
        public ExchangeServer() : this(DefaultRoot) { }

        /// <summary>The server kept in the given folder.</summary>
        public ExchangeServer(string p_strRoot)
        {
            Root = p_strRoot;
        }

        /// <summary>The server folder.</summary>
        public string Root { get; private set; }
        #endregion

        #region Accounts
        /// <summary>The fields of the account line of the address, or null.</summary>
        private string[] FindAccount(string p_strSmtp)
        {
            string l_strPath = Path.Combine(Root, "accounts.csv");
            if (string.IsNullOrEmpty(p_strSmtp) || !File.Exists(l_strPath))
                return null;
            return File.ReadAllLines(l_strPath)
                .Select(line => line.Split(',').Select(field => field.Trim()).ToArray())
                .FirstOrDefault(fields => fields.Length >= 2 && string.Equals(fields[0], p_strSmtp.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>True when the address has an account with this password.</summary>
        public bool CheckPassword(string p_strSmtp, string p_strPassword)
        {
            string[] l_Account = FindAccount(p_strSmtp);
            return l_Account != null && l_Account[1] == p_strPassword;
        }

        /// <summary>True when the account may open any mailbox (Application Impersonation).</summary>
        public bool HasImpersonation(string p_strSmtp)
        {
            string[] l_Account = FindAccount(p_strSmtp);
            // Here impersonation is only the word "impersonation" in the third field. Exchange
            // Online grants it through an ApplicationImpersonation role assignment.
            return l_Account != null && l_Account.Length > 2 && l_Account[2].Equals("impersonation", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when the address has an account line, hence a mailbox.</summary>
        public bool HasMailbox(string p_strSmtp)
        {
            return FindAccount(p_strSmtp) != null;
        }
        #endregion

        #region Mailboxes
        /// <summary>
        /// The root folder ("Top of Information Store") of the address's mailbox; a new mailbox gets the default folders.
        /// Throws <see cref="ServerException"/> when the address has no account.
        /// </summary>
        public ServerFolder GetRoot(string p_strSmtp)
        {
            if (!HasMailbox(p_strSmtp))
                throw new ServerException(NoMailboxMessage);
            string l_strMailbox = p_strSmtp.Trim().ToLowerInvariant();
            string l_strDir = Path.Combine(Root, "mailboxes", l_strMailbox);
            if (File.Exists(Path.Combine(l_strDir, ServerFolder.FileName)))
                return ServerFolder.Load(l_strDir, l_strMailbox, null);
            ServerFolder l_Root = ServerFolder.Create(l_strDir, l_strMailbox, null, RootFolderName, "IPF.Note");
            for (int i = 0; i < m_DefaultFolders.GetLength(0); i++)
                l_Root.CreateChild(m_DefaultFolders[i, 0], m_DefaultFolders[i, 1]);
            return l_Root;
        }

        /// <summary>All folders of the mailbox, the root first.</summary>
        private IEnumerable<ServerFolder> AllFolders(string p_strSmtp)
        {
            Stack<ServerFolder> l_Pending = new Stack<ServerFolder>();
            l_Pending.Push(GetRoot(p_strSmtp));
            while (l_Pending.Count > 0)
            {
                ServerFolder l_Folder = l_Pending.Pop();
                yield return l_Folder;
                foreach (ServerFolder l_Child in l_Folder.GetChildren())
                    l_Pending.Push(l_Child);
            }
        }

        /// <summary>The folder of the mailbox with this id, or null.</summary>
        public ServerFolder FindFolderById(string p_strSmtp, string p_strFolderId)
        {
            return AllFolders(p_strSmtp).FirstOrDefault(f => f.Id == p_strFolderId);
        }

        /// <summary>The item of the mailbox with this id, or null.</summary>
        public ServerItem FindItemById(string p_strSmtp, string p_strItemId)
        {
            foreach (ServerFolder l_Folder in AllFolders(p_strSmtp))
            {
                ServerItem l_Item = l_Folder.LoadItem(p_strItemId);
                if (l_Item != null)
                    return l_Item;
            }
            return null;
        }
        #endregion
    }

    /// <summary>A refusal of the server (e.g. a mailbox that does not exist).</summary>
    public class ServerException : Exception
    {
        public ServerException(string p_strMessage) : base(p_strMessage) { }
    }
}
