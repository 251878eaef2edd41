#region NameSpaces

using System;
using System.DirectoryServices;
using Logger;
using TORTEZA.Writer.SysWriterCommon;

#endregion // end of name space section

// The Active Directory side of the on-premises branch (user type CREATEEXCHUSERANDMAILBOX of ExchangeFactory and
// Office365Factory): create the user, then give it an Exchange mailbox, both over LDAP. Written from those callers.
namespace TORTEZA.ADExchangeManager
{
    /// <summary>
    /// Creates users in Active Directory.
    /// </summary>
    internal class ADOperations
    {
        private static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Creates an enabled user in the organisational unit <c>OUPath</c> of the domain, with its logon names and password.
        /// </summary>
        /// <param name="p_objUserAndMailbox">The user to create and the administrator who creates it.</param>
        /// <param name="p_objUserEntry">The new user's entry, or null on failure.</param>
        /// <returns>True when the user was created.</returns>
        public bool AddUser(CreateExchUserAndMailbox p_objUserAndMailbox, out DirectoryEntry p_objUserEntry)
        {
            // Set first so that the caller sees null on every failure path.
            p_objUserEntry = null;
            try
            {
                User l_objUser = p_objUserAndMailbox.UserObj;
                DirectoryEntry l_objOU = new DirectoryEntry("LDAP://" + l_objUser.domainName + "/" + l_objUser.OUPath,
                    p_objUserAndMailbox.UserAdmin.UserName, p_objUserAndMailbox.UserAdmin.Password);
                p_objUserEntry = l_objOU.Children.Add("CN=" + l_objUser.SamAccountName, "user");
                p_objUserEntry.Properties["sAMAccountName"].Value = l_objUser.SamAccountName;
                p_objUserEntry.Properties["userPrincipalName"].Value = l_objUser.SamAccountName + "@" + l_objUser.domainName;
                // This first commit creates the object. SetPassword only works on an object that
                // already exists, so this order is required.
                p_objUserEntry.CommitChanges();
                p_objUserEntry.Invoke("SetPassword", new object[] { l_objUser.passWord });
                // 0x200 is a normal account without the disabled bit. It is set after the password
                // because password policy can refuse to enable an account that has no password.
                p_objUserEntry.Properties["userAccountControl"].Value = 0x200;
                p_objUserEntry.CommitChanges();
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ADOperations", "AddUser", ex);
                // A failure after the first commit can leave the user created but not enabled,
                // while the caller still gets null.
                p_objUserEntry = null;
                return false;
            }
        }
    }

    /// <summary>
    /// Gives Active Directory users an Exchange mailbox.
    /// </summary>
    internal class CreateExchangeMailBox
    {
        private static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Sets the mailbox attributes of the user: alias, address, mailbox store and Exchange server.
        /// </summary>
        /// <param name="p_strAdminUser">Administrator's user name.</param>
        /// <param name="p_strAdminPwd">Administrator's password.</param>
        /// <param name="p_strUserADPath">LDAP path of the user.</param>
        /// <param name="p_strSamAccountName">The user's logon name, used as the mailbox alias.</param>
        /// <param name="p_strEmail">The mailbox's e-mail address.</param>
        /// <param name="p_strPathOfMailStore">Distinguished name of the mailbox store.</param>
        /// <param name="p_strMSExchangeServerPath">Legacy name of the Exchange server.</param>
        /// <param name="p_bStatus">True when the mailbox was created.</param>
        public void CreateMailBoxForUser(string p_strAdminUser, string p_strAdminPwd, string p_strUserADPath, string p_strSamAccountName,
            string p_strEmail, string p_strPathOfMailStore, string p_strMSExchangeServerPath, out bool p_bStatus)
        {
            // Stays false unless the commit succeeds.
            p_bStatus = false;
            try
            {
                // Binds to the existing user with the administrator's credentials; the user is not
                // created here.
                DirectoryEntry l_objUser = new DirectoryEntry(p_strUserADPath, p_strAdminUser, p_strAdminPwd);
                l_objUser.Properties["mailNickname"].Value = p_strSamAccountName;
                l_objUser.Properties["mail"].Value = p_strEmail;
                l_objUser.Properties["homeMDB"].Value = p_strPathOfMailStore;
                l_objUser.Properties["msExchHomeServerName"].Value = p_strMSExchangeServerPath;
                // Makes the mailbox use the store's default limits.
                l_objUser.Properties["mDBUseDefaults"].Value = true;
                // All four attributes are written in this single commit. On failure none are
                // assumed set and p_bStatus stays false.
                l_objUser.CommitChanges();
                p_bStatus = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CreateExchangeMailBox", "CreateMailBoxForUser", ex);
            }
        }
    }
}
