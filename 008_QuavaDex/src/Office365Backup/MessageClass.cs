/*
 * Holds app-wide product strings and run-state flags as static fields, shows modal alerts through
 * the AlertMessage form, and opens links. ShowAlert packs its arguments into an AlertParams, hands
 * it to the form, and returns the dialog result; OpenLink picks a launcher by platform.
 */
using System;
using System.Windows.Forms;
using Office365Backup.Common;

namespace Office365Backup
{
    public static class MessageClass
    {
        #region Public Variables

        public static string ProductName = "Office365 Backup & Restore";
        public static string CompanyName = "PrinoVex";
        public static string ProductVersion = "1.1.0.0";
        public static string version = "v1.1";
        public static bool DemoVersion = true;
        public static bool AppImpersonation=false;
        public static bool IsBackupMailBox = true;
        public static bool ShowAlertBox = false;
        /// <summary>
        /// Run-state flags are plain static fields with no locking, so every thread and form reads
        /// and changes the same values.
        /// </summary>
        public static bool Resume = false;
        public static bool IsPause = false;
        public static bool IsStop = false;
        public static bool IsAuthenticated = false;

        public enum Choice { YESNO, OK, OKCANCEL };
        public enum IconType { ERROR, WARNING, INFORMATION, QUESTION };

        public class AlertParams
        {
            /// <summary>
            /// ShowAlert fills every field here except CompanyName, which stays empty; ChoiceButton
            /// and ObjIconType default to OK and INFORMATION.
            /// </summary>
            public string CompanyName = string.Empty;
            public string ProductName = string.Empty;
            public string Message = string.Empty;
            public MessageClass.Choice ChoiceButton = MessageClass.Choice.OK;
            public MessageClass.IconType ObjIconType = MessageClass.IconType.INFORMATION;

        }

        public static DialogResult ShowAlert(string p_strCaption, string p_strMessage,
            MessageClass.Choice p_EType, MessageClass.IconType p_EIconType)
        {
            View.AlertMessage frmMessage=null;
            MessageClass.AlertParams objParam=null;
            try
            {
                // A new form is built on each call, so one alert carries no state into the next.
                frmMessage = new Office365Backup.View.AlertMessage();
                objParam = new AlertParams();
                objParam.ProductName = p_strCaption;
                objParam.Message = p_strMessage;
                objParam.ChoiceButton = p_EType;
                objParam.ObjIconType = p_EIconType;
                frmMessage.SetFeilds(objParam);
                frmMessage.Text = p_strCaption;
                frmMessage.ShowDialog();
            }
            catch (Exception ex)
            {
                // Exceptions in the try block are logged under this class and method name and not
                // rethrown.
                MessageConst.m_ExceptionLogger.LogError("MessageClass","ShowAlert", ex);
            }
            // After ShowDialog returns, the form's DialogResult reports how the dialog was closed.
            return frmMessage.DialogResult;
        }

        /// <summary>
        /// Opens a web address, file or folder with the desktop's opener: xdg-open on Unix, the shell elsewhere.
        /// </summary>
        /// <param name="p_strPath">Address or path to open.</param>
        public static void OpenLink(string p_strPath)
        {
            // The path is wrapped in double quotes so a path containing spaces reaches xdg-open as
            // one argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + p_strPath + "\"");
            else
                System.Diagnostics.Process.Start(p_strPath);
        }

        
        #endregion Public Variables
    }
}
