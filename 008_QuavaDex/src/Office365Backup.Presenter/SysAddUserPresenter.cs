using Office365Backup.Common;
using Office365Backup.View;
using System;
using System.Collections.Generic;

namespace Office365Backup.Presenter
{
    /// <summary>
    /// Presenter class to hanlde things fill user account data.
    /// </summary>
    internal class SysAddUSerPresenter
    {
        internal delegate void FillUserData();
        internal event FillUserData eveFillUserdata;

        /// <summary>
        /// The form handed to the constructor; this presenter holds a reference to it.
        /// </summary>
        AddImpersonatedUsers m_ObjAddImpUser = null;

        public SysAddUSerPresenter(AddImpersonatedUsers p_ObjAddUser)
        {
            // Address of Form.
            m_ObjAddImpUser = p_ObjAddUser;
        }

        /// <summary>
        /// Add selected Users list.
        /// </summary>
        /// <returns></returns>
        internal List<string> getSelectedUserList()
        {
            // A new list is always returned, so callers get an empty list rather than null when
            // nothing is added.
            List<string> m_UserList = new List<string>();
            try
            {
            }
            catch (Exception)
            { }
            return m_UserList;
        }
    }
}
