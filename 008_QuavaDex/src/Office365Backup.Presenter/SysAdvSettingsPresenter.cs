/*
 * Loads the advanced backup settings from the application's appSettings into the AdvanceSettings
 * form and prepares a progress table for the user list. The constructor builds an empty table and
 * user list. The form's controls are filled only when readSettingsFromConfig is called, so that
 * call must come after the form's controls exist.
 */
using Office365Backup.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Office365Backup.View;
namespace Office365Backup.Presenter
{
    internal class SysAdvSettingsPresenter
    {
        internal AdvanceSettings m_ObjAdvSettings = null;
        internal BackgroundWorker m_bgStartBackup = null;

        internal DataTable m_dtProgess = null;
        internal List<string> m_UserList = null;

        // Constructor.
        internal SysAdvSettingsPresenter(AdvanceSettings p_objAdvSetting)
        {
            m_ObjAdvSettings = p_objAdvSetting;

            //Define a DataTable object for Progress Bar functionality.
            if (m_dtProgess == null)
            {
                // Five columns: the user ID, three string status columns for mails, calendar and
                // contacts, and a byte-array column for progress images.
                m_dtProgess = new DataTable();
                m_dtProgess.Columns.Add("User ID", typeof(string));
                m_dtProgess.Columns.Add("Mails", typeof(string));
                m_dtProgess.Columns.Add("Calendar", typeof(string));
                m_dtProgess.Columns.Add("Contacts", typeof(string));
                m_dtProgess.Columns.Add("Progress", typeof(Byte[]));
            }
            m_UserList = new List<string>();
        }

        /// <summary>
        /// Read Settings From Config
        /// </summary>
        internal void readSettingsFromConfig()
        {
            try
            {
                string OutputFormat = ConfigurationManager.AppSettings["OutputFormat"];
                // Matching is exact and case-sensitive. Any value other than "PST" or "EML",
                // including a missing key, leaves both radio buttons as they were.
                switch (OutputFormat)
                {
                    case "PST":
                        m_ObjAdvSettings.rdoBtn_PST.Checked = true;
                        break;
                    case "EML":
                        m_ObjAdvSettings.rdobtn_EML.Checked = true;
                        break;
                }

                string selectedFormat = ConfigurationManager.AppSettings["NamingConventionIndex"];
                // A missing key gives null, which passes both checks. Convert.ToInt32(null)
                // returns 0, so the first naming option is selected. An index outside the combo
                // box's range throws, and the catch then skips the time-filter step.
                if (selectedFormat != "-1" && selectedFormat != "")
                {
                    m_ObjAdvSettings.comBOX_NamingConv.SelectedIndex = Convert.ToInt32(selectedFormat);
                }
    
                string IsTimeFilter = ConfigurationManager.AppSettings["IsTimeFilter"];
                // Only the exact text "True" turns the filter on; "true" or a missing key leaves
                // the date pickers untouched.
                if (IsTimeFilter == "True" && IsTimeFilter != "")
                {
                    // A missing or unparsable date throws here. The exception is logged, and any
                    // settings already applied above stay in place.
                    m_ObjAdvSettings.dtTimePick_From.Value = Convert.ToDateTime(ConfigurationManager.AppSettings["From"]);
                    m_ObjAdvSettings.dtTimePick_To.Value = Convert.ToDateTime(ConfigurationManager.AppSettings["To"]);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysAdvSettingsPresenter", "readSettingsFromConfig", ex);
            }
        }

    }
}
