/*
 * Handles account login for the views. It wraps a SysManager, forwards its credential,
 * user-not-found and login-failure notifications as the presenter's own events, and checks a
 * user's credentials by asking SysManager for an ExchangeService. A view subscribes to these
 * events, then calls validateuseraccount, which reports success only when a service object comes
 * back. Two validation callbacks accept a server certificate only when it has no policy errors and
 * a redirection only to one fixed autodiscover address.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security;
using System.Management.Automation.Runspaces;

using Office365Backup.Common;
using Office365Backup.View;
using SYSLocalLibrary;
using Microsoft.Exchange.WebServices.Data;

namespace Office365Backup.Presenter
{
    class SysLoginPresenter
    {
        /// <summary>
        /// Sys Manager instance.
        /// </summary>
        SysManager m_ObjSysManager = null;


        #region Delegates and Event Declaration
        internal delegate void InvalidCredentials(string office365UserID);
        internal event InvalidCredentials eveInvalidCredentialsEvent;

        internal delegate void UserNotFound(string office365UserId);
        internal event UserNotFound eveUserNotFoundEvent;

        public delegate void LoginFailure(string userid);
        public event LoginFailure eveLoginFailureEvent;
        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        internal SysLoginPresenter()
        {
            m_ObjSysManager = null;
            Init();
        }

        /// <summary>
        /// Initialize memebers.
        /// </summary>
        internal void Init()
        {
            try
            {
                // The resource manager is a shared static, created only by the first caller that
                // finds it null.
                if (CommonClass.m_objClassResourceManager == null)
                {
                    CommonClass.m_objClassResourceManager = new ClassResourceManager();
                }

                // Every call to Init replaces the SysManager with a new instance. Each handler is
                // removed and then added, so the new instance ends up with exactly one
                // subscription per event.
                m_ObjSysManager = new SysManager();
                m_ObjSysManager.InvalidCredentialsEvent -= new SysManager.InvalidCredentials(m_ObjSysManager_InvalidCredentialsEvent);
                m_ObjSysManager.UserNotFoundEvent -= new SysManager.UserNotFound(m_ObjSysManager_UserNotFoundEvent);
                m_ObjSysManager.eveLoginFailureEvent -= new SysManager.LoginFailure(m_ObjSysManager_eveLoginFailureEvent);
                m_ObjSysManager.eveAuthneticationComplte -= new SysManager.AuthneticationComplte(m_ObjSysManager_eveAuthneticationComplte);

                m_ObjSysManager.InvalidCredentialsEvent += new SysManager.InvalidCredentials(m_ObjSysManager_InvalidCredentialsEvent);
                m_ObjSysManager.UserNotFoundEvent += new SysManager.UserNotFound(m_ObjSysManager_UserNotFoundEvent);
                m_ObjSysManager.eveLoginFailureEvent += new SysManager.LoginFailure(m_ObjSysManager_eveLoginFailureEvent);
                m_ObjSysManager.eveAuthneticationComplte += new SysManager.AuthneticationComplte(m_ObjSysManager_eveAuthneticationComplte);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysAddUSerPresenter", "Init", ex);
            }
        }

        /// <summary>
        /// Authentication-complete notifications reach this handler and are not passed on.
        /// </summary>
        private void m_ObjSysManager_eveAuthneticationComplte(bool p_Satus)
        {

        }

        private void m_ObjSysManager_eveLoginFailureEvent(string userid)
        {
            // The null check keeps a failure from throwing when no view has subscribed. The same
            // pattern is used in the two handlers below.
            if (eveLoginFailureEvent != null)
                eveLoginFailureEvent(userid);
        }

        private void m_ObjSysManager_UserNotFoundEvent(string office365UserId)
        {
            if (eveUserNotFoundEvent != null)
                eveUserNotFoundEvent(office365UserId);
        }

        private void m_ObjSysManager_InvalidCredentialsEvent(string office365UserID)
        {
            if (eveInvalidCredentialsEvent != null)
                eveInvalidCredentialsEvent(office365UserID);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p_UserID"></param>
        /// <param name="p_Password"></param>
        /// <returns></returns>
        internal bool validateuseraccount(string p_UserID, string p_Password,out ExchangeService p_ExchService,out Dictionary<string, string> p_DirFolderpath)
        {
            // Both outputs must be assigned on every path, so they are gathered in locals and
            // copied out after the try block.
            ExchangeService objExchService = null;
            Dictionary<string, string> dirFolderpath = null;
            bool blnRtnFlag = false;
            try
            {
                // Any exception from the login is logged and leaves the service null, so the
                // method returns false with a null service.
                objExchService = m_ObjSysManager.logintoaccount(p_UserID, p_Password);
                if (objExchService != null)
                {
                    blnRtnFlag = true;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysAddUSerPresenter", "validateuseraccount", ex);
            }

            p_DirFolderpath = dirFolderpath;
            p_ExchService = objExchService;

            return blnRtnFlag;
        }


        private bool RemoteCertificateValidationCallback(
              object sender,
              System.Security.Cryptography.X509Certificates.X509Certificate certificate,
              System.Security.Cryptography.X509Certificates.X509Chain chain,
              System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the SSL layer reports no errors at all. A name
            // mismatch, chain error or unavailable certificate each cause rejection.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }


        private bool RedirectionUrlValidationCallback(string redirectionUrl)
        {
            // Only a redirection to this one address is accepted. The comparison is ordinal and
            // case-sensitive, so any other host, path or casing is rejected.
            return redirectionUrl == "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml";
        }

    }

    internal class NavigateView
    {
        public void navigateToView(ViewNames p_ViewNames)
        {
            switch (p_ViewNames)
            {
                case ViewNames.SysAddImpersoatedUsers:
                    break;
                case ViewNames.SysFiletrControl:
                    break;
                case ViewNames.SysLoginForm:
                    break;
            }
        }
    }
}
