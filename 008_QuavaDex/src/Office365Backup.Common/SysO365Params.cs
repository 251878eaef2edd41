/*
 * Groups the inputs of one run in the nested O365InstParams: account identities, password,
 * serialize and deserialize paths, destination path and a date range, all starting unset.
 */
using System;
using System.Collections.Generic;


namespace Office365Backup.Common
{
    internal class SysO365Params
    {
        #region Public Class - O365InstParams

        internal class O365InstParams
        {
            internal string m_AdminuserID = null; 

            internal string m_UserID = null; 
            internal string m_Password = null; 
            internal string m_SeriliazePath = null; 
            internal string m_DestinationPath = null; 
            /// <summary>
            /// Both dates default to DateTime.MinValue, which therefore marks a bound not yet set.
            /// </summary>
            internal DateTime m_FromDT = DateTime.MinValue; 
            internal DateTime m_ToDT = DateTime.MinValue; 
            internal string m_DeserializePath = null; 
            private List<string> m_SelectedUserList= new List<string>(); 
        } 

        #endregion Public Class - O365InstParams
    }
}
