/*
 * Lets the user pick a restore source and sends it to O365Manager for restoration. The source is a
 * PST file, or a CSV list of users when MessageClass.AppImpersonation is set. Browse runs a
 * BackgroundWorker that shows a modal wait image while SysMainformPresenter reads the PST; the CSV
 * is read afterwards on the UI thread. The result fills the folder tree or the user grid, and
 * every tree check or uncheck is mirrored into the presenter's m_PstFolderDict. Restore checks the
 * selection, shows AdvanceSettings to collect an OperationParam, then Start builds one m_dtProgess
 * row per user, starts StartRestoration on its own thread and opens the modal ProgressWindow.
 * O365Manager raises its events from that thread; each handler marshals onto the progress window
 * with Invoke and updates the dgView_Report row whose column 0 matches the user ID
 * case-insensitively. The host must set m_ObjSysMainPresneter before Browse or Restore is used,
 * because nothing here creates it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using Office365Backup.Common;
using System.Linq;
using Office365Backup.Presenter;
using Microsoft.Win32;
using TORTEZA.MailExaminerCommon;
using System.Globalization;
using Office365Backup.Model;

namespace Office365Backup.View
{
    /// <summary>
    /// Control to Restore the recovered backup mails to office 365 server
    /// </summary>
    public partial class RestorationOption : UserControl
    {
        #region  Constructors and Destructors

        /// <summary>
        /// Default Constructor of Restoration option control 
        /// </summary>
        public RestorationOption()
        {
            // Must run before init(), which changes texts and visibility on the controls created
            // here; those fields would still be null otherwise.
            InitializeComponent();
            // Overrides the designer's visibility and captions according to the current mode, and
            // creates the progress table, the O365Manager and the tooltip.
            init();
        }

        #endregion

        #region  Member Variables and Properties

        /// <summary>
        /// instance variable specify the TreeNode select or false
        /// </summary>
        internal bool m_bFail = false;

        /// <summary>
        /// instance variable specify the select all is checked or not
        /// </summary>
        private bool m_IsSelectAll;

        /// <summary>
        /// Instance variable specify admin ID
        /// </summary>
        internal string m_adminID=null;

        /// <summary>
        /// Instance variable specify user id
        /// </summary>
        internal string m_userID=null;

        /// <summary>
        /// Instance variable specify admin password
        /// </summary>
        internal string m_password=null;

        /// <summary>
        /// instance varable specify the progress window
        /// </summary>
        internal ProgressWindow m_ProgWindow = null;

        /// <summary>
        /// Instance variable to specify the list of parameters of Restore Operations
        /// </summary>
        internal RestoreParam m_ObjRestoreParam = new RestoreParam();

        /// <summary>
        /// Insatance variable specify the file path of PST
        /// </summary>
        internal string m_StrFilePath=null;


        /// <summary>
        /// Insatance variable specify the path of the failure report
        /// </summary>
        private string m_FailreReportPath = null;

        /// <summary>
        /// instance variable specify the progress image control
        /// </summary>
        internal ProgressImage m_ObjProgressImage = null;

        /// <summary>
        /// instance variable for import system presenter
        /// </summary>
        internal SysMainformPresenter m_ObjSysMainPresneter = null;

        /// <summary>
        /// instance variable of o365 manager
        /// </summary>
        internal O365Manager m_ObjManager = null;

        /// <summary>
        /// load previous event
        /// </summary>
        internal event LoadPreviousView eveLoadPreviousView;

        /// <summary>
        /// dictionary object containing user id and ews url
        /// </summary>
        internal Dictionary<string, string> m_UsesDict=null;

        /// <summary>
        /// Datatable object for keeping the track and update the progress of restore process
        /// </summary>
        internal DataTable m_dtProgess = null;

        /// <summary>
        /// Background worker object for reading the PST
        /// </summary>
        private BackgroundWorker bgWorker = null;
        
        /// <summary>
        /// Background worker object for selecting all PST with one mouse click
        /// </summary>
        private BackgroundWorker m_BgWorkerSelect = null;

        /// <summary>
        /// Operation param object holding all the restore option details
        /// </summary>
        private OperationParam m_Operationparam = null;

        /// <summary>
        /// Instance variable specify the object of AdvanceSettings Form
        /// </summary>
        private AdvanceSettings m_objAvanceSettings = null;

        #endregion

        #region Delegate 

        /// <summary>
        /// Delegate for Update Mailbox Complete
        /// </summary>
        /// <param name="p_MailboxID">Mailbox ID</param>
        private delegate void UpdateMailboxComplete(ClsMailboxCompletion p_MailboxID);

        /// <summary>
        /// Delegate for Update Process
        /// </summary>
        /// <param name="p_UserID">User ID</param>
        /// <param name="p_Count">Size</param>
        /// <param name="p_CoulumnIndex">Column Name</param>
        private delegate void Updateprogress(string p_UserID,int p_Count,int p_CoulumnIndex);

        /// <summary>
        /// Delegate for No Internet Connection
        /// </summary>
        private delegate void NoInternetConnection();

        /// <summary>
        /// Delegate for Restore Completion
        /// </summary>
        private delegate void RestorationCompleted();

        /// <summary>
        /// Delegate for Status
        /// </summary>
        private delegate void RestoreCompletion();

        /// <summary>
        /// Delegate for Failure Report
        /// </summary>
        /// <param name="Path">Directory path</param>
        private delegate void FailureReport(string Path);

        /// <summary>
        /// Delegate for loading the previous view
        /// </summary>
        internal delegate void LoadPreviousView();


        #endregion

        #region  Inner Classes

        /// <summary>
        /// Class to store restoration parameters
        /// </summary>
        internal class RestoreParam
        {
            #region Constructors

            /// <summary>
            /// Initializes new instance of RestoreParam class.
            /// </summary>
            public RestoreParam()
            {
                // Filtering is off and both dates hold DateTime.MinValue until btn_Settings_Click
                // stores dates from a DateFilterOption dialog.
                m_Isfilter = false;
                m_FromDT = DateTime.MinValue;
                m_ToDT = DateTime.MinValue;
            }
            #endregion

            #region Instance Variables

            /// <summary>
            /// specify restoration option is filter based or not
            /// </summary>
            internal bool m_Isfilter = false;

            /// <summary>
            /// field for from date when restore process is filter based
            /// </summary>
            internal DateTime m_FromDT;


            /// <summary>
            /// field for To date when restore process is filter based 
            /// </summary>
            internal DateTime m_ToDT;

            #endregion
        }

        #endregion

        #region  Methods
        
        /// <summary>
        /// Method for initalizing the Restoration option control
        /// </summary>
        private void init()
        {
            // Exceptions anywhere in this setup are logged and not rethrown, so the constructor
            // still completes even if a later step, such as creating m_ObjManager, did not run.
            try
            {
                // Impersonation mode restores the users listed in a CSV, shown as rows of
                // dgView_PST. "Select All" is shown but disabled until bgWorker_RunWorkerCompleted
                // finds at least one grid row.
                if (MessageClass.AppImpersonation)
                {
                    chkBox_Select.Visible = true;
                    chkBox_Select.Enabled = false;
                    lbl_PSTPath.Text = "CSV File Path:";
                    grpBox_Pstfolders.Text = "Add Impersonated Users:";
                    lbl_SelectPST.Text = "Select CSV File for Restoration:";
                    trView_Folders.Visible = false;
                    dgView_PST.Visible = true;
                    lnkLable_CSV.Visible = true;    
                    lbl_SelectPST.Visible = true;
                }                                         
                else
                {
                    // PST mode shows the folder tree and hides the grid, the "Select All" box and
                    // the sample CSV link; folder choice then lives entirely in trView_Folders.
                    lbl_SelectPST.Text = "Select PST File for Restoration:";
                    chkBox_Select.Visible = false;                    
                    lbl_PSTPath.Text = "PST File Path:";
                    grpBox_Pstfolders.Text = "Select PST File Folders:";
                    trView_Folders.Visible = true;
                    dgView_PST.Visible = false;
                    lnkLable_CSV.Visible = false;
                    lbl_SelectPST.Visible = true;
                }

                // Column order is a contract with the other methods. Index 0 is the user ID that
                // the event handlers compare against. Indexes 1 to 5 receive counts through
                // UpdateCount's column index. Index 6 holds the encoded status image. Start fills
                // rows in exactly this order.
                m_dtProgess = new DataTable();
                m_dtProgess.Columns.Add("User ID", typeof(string));
                m_dtProgess.Columns.Add("Mails", typeof(string));
                m_dtProgess.Columns.Add("Calendar", typeof(string));
                m_dtProgess.Columns.Add("Contacts", typeof(string));
                m_dtProgess.Columns.Add("Task", typeof(string));
                m_dtProgess.Columns.Add("Journal", typeof(string));
                // Typed as byte[] so the grid can show encoded pictures: loading, waiting,
                // completed, pause or failure, written by Start, m_ObjManager_eveMailboxFound and
                // MailboxCompletion.
                m_dtProgess.Columns.Add("Progress", typeof(byte[]));
                

                // A new manager is created per control instance. Each handler is removed and then
                // added, so this control holds one subscription per event. All these handlers are
                // raised from the restore thread and marshal to the UI thread themselves.
                m_ObjManager = new O365Manager();
                m_ObjManager.eveUpdateCount -= new O365Manager.Updatecount(m_ObjManager_eveUpdateCount);
                m_ObjManager.eveMailboxComplete    -= new O365Manager.MailboxComplete(m_ObjManager_eveMailboxComplete);
                m_ObjManager.eveOperationComplete -= new O365Manager.BackupCompleted(m_ObjManager_eveBackupComplete);
                m_ObjManager.eveMailboxFound  -= new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound);
                m_ObjManager.eveNoInternet -= new O365Manager.NoInternetConnection(m_ObjManager_eveNoInternet);
                m_ObjManager.eveShowFailureReport -= new O365Manager.ShowFailureReport(m_ObjManager_eveShowFailureReport);
                m_ObjManager.eveShowFailureReport += new O365Manager.ShowFailureReport(m_ObjManager_eveShowFailureReport);
                m_ObjManager.eveNoInternet += new O365Manager.NoInternetConnection(m_ObjManager_eveNoInternet);

                
                m_ObjManager.eveMailboxFound += new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound);
                m_ObjManager.eveOperationComplete += new O365Manager.BackupCompleted(m_ObjManager_eveBackupComplete);
                m_ObjManager.eveUpdateCount      +=  new Office365Backup.Presenter.O365Manager.Updatecount(m_ObjManager_eveUpdateCount);
                m_ObjManager.eveMailboxComplete += new O365Manager.MailboxComplete(m_ObjManager_eveMailboxComplete);

                // Replaces the designer's ToolTip instance; the Popup subscription made in
                // InitializeComponent stays on the old instance. AutomaticDelay is set first
                // because assigning it recomputes the other three delays, which the next three
                // lines then override: 1000 ms before showing, 5000 ms visible, 500 ms between
                // tips.
                toolTip = new ToolTip();
                toolTip.AutomaticDelay = 5000;
                toolTip.AutoPopDelay = 5000;
                toolTip.InitialDelay = 1000;
                toolTip.ReshowDelay = 500;
            }
            catch (Exception ex)
            {
               // Two log entries per failure: the exception itself and then its stack trace as
               // text; the same pattern is used throughout this control.
               MessageConst.m_ExceptionLogger.LogError("RestorationOption", "init()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "init", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for showing the Failure report button
        /// </summary>
        /// <param name="Path">Path of the file</param>
        void m_ObjManager_eveShowFailureReport(string Path)
        {
            // Raised by the manager off the UI thread. A null or empty path is ignored. Otherwise
            // the path is kept in m_FailreReportPath and ShowFailureReport runs synchronously on
            // this control's UI thread through Invoke; the progress window is shown modally from
            // that same thread.
            try
            {
                if (!string.IsNullOrEmpty(Path))
                {
                    m_FailreReportPath = Path;
                    this.Invoke(new FailureReport(ShowFailureReport), new object[] { Path });
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Method for showing the Failure report button
        /// </summary>
        /// <param name="Path">Path of the file</param>
        private void ShowFailureReport(string Path)
        {
            try
            {
                // Reuses the progress window's destination label and link, which Start hides, to
                // show the failure report path instead.
                m_ProgWindow.lbl_DestPath.Text = "Failure Report Path : ";
                m_ProgWindow.lnkLbl_Destination.Text = Path;
                m_ProgWindow.lnkLbl_Destination.Visible = true;
                m_ProgWindow.lbl_DestPath.Visible = true;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Method for status of no internet connection and changes the state of no  
        /// </summary>
        /// <param name="p_Status">bool value specify having internet connection or not</param>
        void m_ObjManager_eveNoInternet(bool p_Status)
        {
            // Only a lost connection (p_Status false) acts here. A restored connection changes
            // nothing, so resuming is left to the progress window's own controls.
            try
            {
                if (!p_Status)
                {
                    m_ProgWindow.Invoke(new NoInternetConnection(SetPauseStatus));                    
                }
            }
            catch (Exception ex)
            {  
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveNoInternet()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveNoInternet", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for changing the controls in restore process windows for connection loss 
        /// </summary>
        private void SetPauseStatus()
        {
            try
            {
                // MessageClass.IsPause is static and shared. While it is true, MailboxCompletion
                // draws the pause image for every mailbox result, and Restorecompletion leaves
                // this status text in place instead of writing "Restoration completed.".
                m_ProgWindow.lblStatus1.Text = "No Internet Connection.";
                m_ProgWindow.btn_Pause.Text = "Resume";
                MessageClass.IsPause = true; 
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "SetPauseStatus()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "SetPauseStatus", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for showing the loading image on current restoring user mailbox ID
        /// </summary>
        /// <param name="userID">Mailbox ID</param>
        void m_ObjManager_eveMailboxFound(string userID)
        {
            // Holds the encoded loading image written into the matching row's status cell.
            Image img;
            MemoryStream ms;
            byte[] bArray;

            try
            {
                // When called from the restore thread, the method re-enters itself through Invoke
                // and returns, so the body below always runs on the progress window's thread.
                // Invoke blocks the restore thread until that update finishes.
                if (m_ProgWindow.InvokeRequired)
                {
                    m_ProgWindow.Invoke(new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound), new object[] { userID });
                    return;
                }
                // Records which user is being processed now, then encodes the loading animation as
                // GIF bytes for column 6 of that user's row.
                m_ProgWindow.m_StrExecutingUserID = userID; 
                img = null;
                img = Properties.Resources.loading;
                ms = new MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                bArray = ms.ToArray();
                foreach (DataGridViewRow dgViewRow in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        // Both sides are lowercased, so "User@Domain" matches a row showing
                        // "user@domain". A row whose ID cell throws is logged and skipped, and the
                        // search continues with the next row.
                        if (dgViewRow.Cells[0].Value.ToString().ToLower() == userID.ToLower())
                        {
                            dgViewRow.Cells[6].Value = null;
                            dgViewRow.Cells[6].Value = bArray;
                            // Stops at the first match, so if the same user ID appears in two
                            // rows, only the first row gets the loading image.
                            break;
                        }
                    }
                    catch (Exception ex)
                    { 
                        MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveMailboxFound()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveMailboxFound()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveMailboxFound", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for changing the buttons names after restoration completion
        /// </summary>
        /// <param name="p_Status">Status </param>
        void m_ObjManager_eveBackupComplete(bool p_Status)
        {
            // p_Status is not used. Invoke is synchronous, and Restorecompletion shows a modal
            // alert, so the restore thread waits here until the user dismisses that alert.
            try
            {
                m_ProgWindow.Invoke(new RestoreCompletion(Restorecompletion));                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveBackupComplete()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveBackupComplete", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for changing the buttons names after restoration completion
        /// </summary>
        private void Restorecompletion() 
        {
            try
            {
                // The Stop button turns into "Close", Pause is disabled and m_BackupComplted is
                // set only when the alert returns OK. The progress window reads that flag to know
                // the run has ended.
                if (DialogResult.OK == MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_RESTORE_COMPLETED, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION))
                {
                    m_ProgWindow.btn_Stop.Text = "Close";
                    m_ProgWindow.btn_Pause.Enabled = false;
                    m_ProgWindow.m_BackupComplted = true;
                }
                // A run ended by Stop, or interrupted by a lost connection, keeps its last status
                // text instead of claiming completion.
                if (!MessageClass.IsStop && !MessageClass.IsPause)
                {
                    m_ProgWindow.lblStatus1.Text = "Restoration completed.";
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Restorecompletion()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Restorecompletion", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for updating the final result UI for each user mailbox
        /// </summary>
        /// <param name="userMailbox">Mailbox Completion object</param>
        void m_ObjManager_eveMailboxComplete(ClsMailboxCompletion userMailbox)
        {
            // Forwards each per-mailbox result to the UI thread and blocks the restore thread
            // until MailboxCompletion has updated the grid.
            try
            {
                m_ProgWindow.Invoke(new UpdateMailboxComplete(MailboxCompletion),new object[]{userMailbox});                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveMailboxComplete()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveMailboxComplete", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// updating the final result UI for each user mailbox
        /// </summary>
        /// <param name="p_Mailbox">Mailbox Completion object</param>
        private void MailboxCompletion(ClsMailboxCompletion p_Mailbox)
        {
            Image img;
            MemoryStream ms;
            byte[] bArray;

            try
            {
                // Maps the manager's ErrorCode to a status image: 0, 2 and 5 give Completed; 1
                // gives pause; 3 and 4 give failure and set m_bFail. m_bFail is only ever set to
                // true in this control, so one failed mailbox leaves it true for the rest of the
                // control's life.
                img = null;
                if (!MessageClass.IsPause)
                {
                    switch (p_Mailbox.ErrorCode)
                    {
                        case 0:
                            img = Properties.Resources.Completed;
                            break;
                        case 1:
                            img = Properties.Resources.pause;
                            break;
                        case 2:
                            img = Properties.Resources.Completed;
                            break;
                        case 3:
                            m_bFail = true;
                            img = Properties.Resources.failure;
                            break;
                        case 4:
                            m_bFail = true;
                            img = Properties.Resources.failure;
                            break;
                        case 5:
                            img = Properties.Resources.Completed;
                            break;
                    }
                }
                // While paused, the pause image overrides every error code, and the switch above
                // is skipped entirely. A mailbox that fails during a pause is therefore shown as
                // paused and does not set m_bFail.
                if (MessageClass.IsPause)
                {
                    img = Properties.Resources.pause;
                }
                ms = new MemoryStream();
                // Encoded as PNG here, while the loading animation is stored as GIF; both end up
                // as bytes in the same column 6.
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                bArray = ms.ToArray();
                foreach (DataGridViewRow dgViewRow in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        // Same case-insensitive first-match lookup as
                        // m_ObjManager_eveMailboxFound, so the result lands on the row that showed
                        // the loading image.
                        if (dgViewRow.Cells[0].Value.ToString().ToLower() == p_Mailbox.UserName.ToLower())
                        {
                            dgViewRow.Cells[6].Value = null;
                            dgViewRow.Cells[6].Value = bArray;
                            break;
                        }
                    }
                    catch (Exception ex)
                    { 
                        MessageConst.m_ExceptionLogger.LogError("RestorationOption", "MailboxCompletion()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "MailboxCompletion()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "MailboxCompletion", "Stack Trace :: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Method for updating the resotre process for different melbox
        /// </summary>
        /// <param name="p_MailboxID">Mailbox ID</param>
        /// <param name="p_Count">size calculate in mb</param>
        /// <param name="p_ColumnIndex">Column index</param>
        void m_ObjManager_eveUpdateCount(string p_MailboxID, int p_Count, int p_ColumnIndex)
        {
            // Called for each count change during the restore. Invoke blocks the restore thread
            // until the grid cell has been written, which keeps the updates in the order the
            // manager sent them.
            try
            {
                m_ProgWindow.Invoke(new Updateprogress(UpdateCount), new object[] { p_MailboxID,p_Count,p_ColumnIndex });
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveUpdateCount()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ObjManager_eveUpdateCount", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Update the process of resotre process for different melbox
        /// </summary>
        /// <param name="p_MailboxID">Mailbox ID</param>
        /// <param name="p_Count">size calculate in mb</param>
        /// <param name="p_ColumnIndex">Column index</param>
        private void UpdateCount(string p_MailboxID, int p_Count, int p_ColumnIndex)
        {
            // Writes p_Count into column p_ColumnIndex of the user's row, following m_dtProgess
            // order. For example, p_ColumnIndex 3 with p_Count 12 shows 12 under Contacts, and
            // index 5 writes Journal. Unlike the status-image updates, this loop has no break, so
            // every row carrying that user ID receives the count.
            try
            {
                foreach (DataGridViewRow dgViewRow in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        if (dgViewRow.Cells[0].Value.ToString().ToLower() == p_MailboxID.ToLower())
                        {
                            dgViewRow.Cells[p_ColumnIndex].Value = p_Count;                           
                        }
                    }
                    catch (Exception ex)
                    { 
                        // A bad column index or an unreadable ID cell fails only for that row; the
                        // loop continues with the rest.
                        MessageConst.m_ExceptionLogger.LogError("RestorationOption", "UpdateCount()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "UpdateCount()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "UpdateCount", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for checking and unchecking all the PST files in table view
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Fires for user clicks and also when code changes Checked:
            // bgWorker_RunWorkerCompleted sets it true and dgView_PST_Validated sets it false.
            // CheckedChanged fires only when the value actually changes.
            try
            {
                // The worker is created on first use and reused afterwards. RunWorkerAsync on a
                // worker that is still busy throws; the exception is logged and that toggle gets
                // no separate pass over the rows.
                if (m_BgWorkerSelect == null)
                {
                    m_BgWorkerSelect = new BackgroundWorker();
                    m_BgWorkerSelect.DoWork -= new DoWorkEventHandler(m_BgWorkerSelect_DoWork);
                    m_BgWorkerSelect.ProgressChanged -= new ProgressChangedEventHandler(m_BgWorkerSelect_ProgressChanged);
                    m_BgWorkerSelect.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(f_BgWorkerSelect_RunWorkerCompleted);
                    m_BgWorkerSelect.DoWork += new DoWorkEventHandler(m_BgWorkerSelect_DoWork);
                    m_BgWorkerSelect.ProgressChanged += new ProgressChangedEventHandler(m_BgWorkerSelect_ProgressChanged);
                    m_BgWorkerSelect.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_BgWorkerSelect_RunWorkerCompleted);
                    m_BgWorkerSelect.WorkerReportsProgress = true;
                    m_BgWorkerSelect.WorkerSupportsCancellation = true;
                }
                // The rows are not touched here. The worker's ProgressChanged handler does that
                // work on the UI thread.
                m_BgWorkerSelect.RunWorkerAsync();
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "checkBox1_CheckedChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "checkBox1_CheckedChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Background worker process changed eventhandler for checking all PST file in tableview 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void m_BgWorkerSelect_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the thread that started it, so the grid
            // is edited on the UI thread. EndEdit first commits any checkbox the user is still
            // editing, so it cannot later overwrite the value set here.
            try
            {
                dgView_PST.EndEdit();
                if (dgView_PST.Rows != null && dgView_PST.Rows.Count > 0)
                {
                    foreach (DataGridViewRow dgRow in dgView_PST.Rows)
                    {
                        try
                        {
                            if (dgRow != null)
                            {
                                // Reads chkBox_Select when this handler runs, not when the toggle
                                // happened. Every row's Select cell ends up matching the box's
                                // current state.
                                if (chkBox_Select.Checked)
                                {
                                    dgRow.Cells[0].Value = true;
                                }
                                else
                                {
                                    dgRow.Cells[0].Value = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        { 
                            MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged()::foreach ::", ex);
                            MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Background worker completed  eventhandler for checking all PST file in tableview 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void f_BgWorkerSelect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Background worker work eventhandler for checking all PST file in tableview 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void m_BgWorkerSelect_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The only work done is this report. It posts the ProgressChanged call, which
                // performs the actual row updates on the UI thread.
                m_BgWorkerSelect.ReportProgress(0);
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "f_BgWorkerSelect_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "f_BgWorkerSelect_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for To change the button 'Back','Next', 'Browse' color when a mouse pointer enters the button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btn_Back_MouseEnter(object sender, EventArgs e)
        {
            // Shared by Restore, Back and Browse, and chosen by the button's Text: "Restore" and
            // "Back" match their own branches, and any other text falls to the Browse branch.
            // Hovering swaps to white text on orange (255,128,0) and focuses the button.
            try
            {
                if (((Button)sender).Text == "Restore")
                {
                    btn_Restore.Focus();
                    btn_Restore.ForeColor = Color.FromArgb(255, 255, 255);
                    btn_Restore.BackColor = Color.FromArgb(255, 128, 0);
                }
                else if (((Button)sender).Text == "Back")
                {
                    btn_Back.Focus();
                    btn_Back.ForeColor = Color.FromArgb(255, 255, 255);
                    btn_Back.BackColor = Color.FromArgb(255, 128, 0);
                }
                else
                {
                    btnBrowse.Focus();
                    btnBrowse.ForeColor = Color.FromArgb(255, 255, 255);
                    btnBrowse.BackColor = Color.FromArgb(255, 128, 0);
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_MouseEnter()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_MouseEnter", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for To change the button 'Back','Next', 'Browse' color when a mouse pointer leaves the button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btn_Back_Leave(object sender, EventArgs e)
        {
            // Reverses the hover colours back to orange text on white. Focus first moves to the
            // bottom button panel, and for Browse on to the browse panel, so the left button loses
            // its focus cue.
            try
            {
                panel3.Focus();
                if (((Button)sender).Text == "Restore")
                {

                    btn_Restore.ForeColor = Color.FromArgb(255, 128, 0);
                    btn_Restore.BackColor = Color.FromArgb(255, 255, 255);
                }
                else if (((Button)sender).Text == "Back")
                {

                    btn_Back.ForeColor = Color.FromArgb(255, 128, 0);
                    btn_Back.BackColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    pnl_Browse.Focus();
                    btnBrowse.ForeColor = Color.FromArgb(255, 128, 0);
                    btnBrowse.BackColor = Color.FromArgb(255, 255, 255);
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for to restore the backed up EML file to office 365 mailboxes
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btn_Restore_Click(object sender, EventArgs e)
        {
            try
            {
                // Processes pending window messages before the checks and dialogs that follow.
                Application.DoEvents();
                // PST mode needs three things, checked in order: a chosen file, a folder
                // dictionary from the presenter, and at least one folder in it.
                // trView_Folders_AfterCheck fills that dictionary. Each failed check shows an
                // alert and returns before any options dialog opens.
                if (!MessageClass.AppImpersonation && string.IsNullOrEmpty(txtBoxPath.Text))
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_SELECT_PSTPATH, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }                
                else if (!MessageClass.AppImpersonation && m_ObjSysMainPresneter.m_PstFolderDict == null)
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, "Please add PST file.", MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }
                else if (!MessageClass.AppImpersonation && m_ObjSysMainPresneter.m_PstFolderDict != null && m_ObjSysMainPresneter.m_PstFolderDict.Count <= 0)
                {                    
                    MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_SELECT_PSTFOLDER, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }
                else if (MessageClass.AppImpersonation)
                {
                    // CSV mode stops when the path is blank or only whitespace.
                    if (string.IsNullOrEmpty(txtBoxPath.Text) || string.IsNullOrWhiteSpace(txtBoxPath.Text))
                    {
                       MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_SELECT_CSV, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                        return; 
                    }
                    else
                    {
                        // Commits a checkbox still in edit mode so that its value is seen by the
                        // query below.
                        dgView_PST.EndEdit();
                        dgView_PST.Refresh();
                        if(dgView_PST.Rows.Count>0)
                        {
                        // A deferred LINQ query over the grid rows; it is evaluated by Count()
                        // just below. Rows loaded from a CSV normally carry a Select value,
                        // because loading turns on "Select All".
                        var files = from dgvRow in dgView_PST.Rows.Cast<DataGridViewRow>()
                                    where dgvRow.Cells[0].Value.Equals(true)
                                    select dgvRow;
                        // At least one user row must be ticked before the options dialog is
                        // offered.
                        if (files.Count() <= 0)
                        {
                            MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_SELECT_PST, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                            return; 
                        }
                        }
                        else
                        {
                            // An empty grid means the CSV produced no users, so it is reported as
                            // an invalid file.
                            MessageClass.ShowAlert(MessageClass.ProductName, "Please select valid CSV file.", MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                            return;
                        }
                    }
                }

                // Builds the options dialog. A RestoreFilterControl goes into row 1 of
                // AdvanceSettings' main table, and the dialog's "pnlFormat" panel is hidden. The
                // filter control's eveActivateControl event lets it enable or disable the date
                // filter.
                RestoreFilterControl objFilterconrtrol = new RestoreFilterControl();
                objFilterconrtrol.Dock = DockStyle.Fill;
                objFilterconrtrol.eveActivateControl -=  new RestoreFilterControl.ActivateControl(objFilterconrtrol_eveActivateControl);
                objFilterconrtrol.eveActivateControl += new RestoreFilterControl.ActivateControl(objFilterconrtrol_eveActivateControl);
                m_objAvanceSettings = new AdvanceSettings();
                ((Panel)m_objAvanceSettings.tblPanlMain.Controls["pnlFormat"]).Visible = false;

                m_objAvanceSettings.tblPanlMain.Controls.Add(objFilterconrtrol, 0, 1);

                m_objAvanceSettings.lbl_datefilter.Text = "Mail Filter :";

                // Modal: execution continues only after the dialog closes, and the chosen options
                // are then read from its m_ObjBackupParam.
                m_objAvanceSettings.ShowDialog();
                Application.DoEvents();

                m_Operationparam = new OperationParam();
                m_Operationparam = (OperationParam)m_objAvanceSettings.m_ObjBackupParam;

                // The restore starts only when the dialog left startOperation true; otherwise the
                // click ends with nothing started.
                if (m_Operationparam.startOperation)
                    Start();
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for activating and deactivating the option filter in restore
        /// </summary>
        /// <param name="m_isMails">bool value for mail option</param>
        /// <param name="m_isCalendar">bool value for connedar option</param>
        void objFilterconrtrol_eveActivateControl(bool m_isMails, bool m_isCalendar)
        {
            // Only m_isMails is acted on. With mails off, the date filter is unchecked and
            // disabled together with both date pickers. With mails on, only the checkbox is
            // re-enabled, and the pickers keep their current state.
            try
            {
                if (!m_isMails)
                {
                    // Guards a call made before m_objAvanceSettings is first assigned, since the
                    // filter control is created and wired before the settings form.
                    if (m_objAvanceSettings != null)
                    { 
                        m_objAvanceSettings.ChkBox_DTfilter.Checked =false;
                        m_objAvanceSettings.ChkBox_DTfilter.Enabled = false;
                        m_objAvanceSettings.dtTimePick_From.Enabled = false;
                        m_objAvanceSettings.dtTimePick_To.Enabled = false;
                    }
                }
                else
                {
                    if (m_objAvanceSettings != null)
                    {
                        m_objAvanceSettings.ChkBox_DTfilter.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "objFilterconrtrol_eveActivateControl()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "objFilterconrtrol_eveActivateControl", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for  To open dialog box to choose/select PST file.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // The file filter follows the mode: PST files in normal mode, CSV files in
                // impersonation mode. Only one file can be chosen.
                OpenFileDialog objOFileDailog = new OpenFileDialog();
                if (!MessageClass.AppImpersonation)
                    objOFileDailog.Filter = "PST Files (.pst)|*.pst";
                else
                    objOFileDailog.Filter = "CSV Files (.csv)|*.csv";

                objOFileDailog.Multiselect = false;
                // Created and wired once, then reused for later browses. The order of work is:
                // DoWork reports progress, ProgressChanged shows the modal wait image, DoWork
                // reads the PST, and RunWorkerCompleted closes the image.
                if (bgWorker == null)
                {
                    bgWorker = new BackgroundWorker();
                    bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                    bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
                    bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
                    bgWorker.WorkerReportsProgress = true;                    
                }

                if (DialogResult.OK == objOFileDailog.ShowDialog())
                {
                    // Clears folders collected from a previously loaded PST so they do not carry
                    // over into the new selection.
                    if (m_ObjSysMainPresneter.m_PstFolderDict != null)
                    {
                        m_ObjSysMainPresneter.m_PstFolderDict.Clear();                        
                    } 
                    m_StrFilePath = objOFileDailog.FileName;
                    txtBoxPath.Text = m_StrFilePath;
                    // Starting while a previous read is still running throws; the exception is
                    // logged by the catch below.
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btnBrowse_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btnBrowse_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Background worker complete eventhandler, for closing the progress window
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The presenter receives this control, by reference, as the target it fills.
                object srcNode=this;
                if (!MessageClass.AppImpersonation)
                {                   
                    // In PST mode a false result means the read failed, either because
                    // GetPSTFolderscollection returned false or because DoWork caught an
                    // exception. The wait image is closed before returning so the UI is not left
                    // blocked.
                    if (!(bool)e.Result)
                    {                        
                        MessageClass.ShowAlert(MessageClass.ProductName,Common.CommonClass.MESSAGE_PSTREAD_ERROR, MessageClass.Choice.OK, MessageClass.IconType.ERROR);
                        m_ObjProgressImage.Close();
                        return;
                    }
                    // A read that succeeds but yields no folders is reported with the same
                    // read-error message.
                    if (m_ObjSysMainPresneter.m_PstFolderDict == null || m_ObjSysMainPresneter.m_PstFolderDict.Count <= 0)
                    {
                        MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_PSTREAD_ERROR, MessageClass.Choice.OK, MessageClass.IconType.ERROR);
                        m_ObjProgressImage.Close();
                        return;
                    }

                    // After the presenter fills the tree, the nodes are sorted. Checking nodes
                    // later fills m_PstFolderDict through trView_Folders_AfterCheck.
                    m_ObjSysMainPresneter.FillupTreeview(ref srcNode);
                    trView_Folders.Sort();
                }
                else
                {
                    // In CSV mode DoWork reads nothing, so the CSV is read here on the UI thread.
                    // Restore is enabled only on success.
                    if (!m_ObjSysMainPresneter.Readcsv(ref srcNode))
                    {
                        MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_SELECT_PSTFILECHECK, MessageClass.Choice.OK, MessageClass.IconType.ERROR);                        
                    }
                    else
                        btn_Restore.Enabled = true;
                }

                // Closes the wait dialog opened in bgWorker_ProgressChanged. This handler runs
                // inside that dialog's message loop, and closing it lets the ProgressChanged
                // handler return.
                m_ObjProgressImage.Close();
                // A non-empty grid enables "Select All" and ticks it. That change runs the select
                // worker, which marks every loaded user row as selected.
                if (dgView_PST.Rows.Count > 0)
                {
                    chkBox_Select.Enabled = true;
                    chkBox_Select.Checked = true;                    
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_RunWorkerCompleted()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Background worker process changed eventhandler, for showing the loading image
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // ShowDialog blocks inside this handler while DoWork keeps reading on its pool
                // thread. The dialog pumps messages, so bgWorker_RunWorkerCompleted can run and
                // close it.
                m_ObjProgressImage = new ProgressImage();
                m_ObjProgressImage.ShowDialog();
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_ProgressChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Background worker work eventhandler, for reading the PST
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a pool thread. The progress report comes first so the wait image appears
                // before the long PST read starts.
                bool bResult = false;
                bgWorker.ReportProgress(0);

                if (!MessageClass.AppImpersonation)
                {
                    // Only PST mode reads here. In CSV mode the result stays false, and
                    // bgWorker_RunWorkerCompleted ignores the result in that mode.
                    bResult = m_ObjSysMainPresneter.GetPSTFolderscollection(m_StrFilePath);
                }
                e.Result = bResult;
            }
            catch (Exception ex)
            { 
                e.Result = false;
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler to show Source folder selection page (1st tabpage in the control)
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btn_Back_Click(object sender, EventArgs e)
        {
            try
            {
                // Raised only if a host has subscribed; the host decides which view to show.
                if (eveLoadPreviousView != null)
                    eveLoadPreviousView();
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_Click", "Stack Trace :: " + ex.StackTrace);
            }           
        }

        /// <summary>
        /// Event handler for Treeview After check event to select and unselect PST file folder to restore
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void trView_Folders_AfterCheck(object sender, TreeViewEventArgs e)
        {            
            // Keeps m_PstFolderDict in step with the tree, keyed by each node's Tag as text, with
            // the node's Name as value. Setting a child's Checked raises AfterCheck for that child
            // in turn, so the change spreads down the whole subtree.
            try
            { 
                trView_Folders.Refresh();
                if (!(e.Node.Checked))
                {
                    TreeNode nodesa = null;
                    nodesa = e.Node;
                    if (nodesa.IsEditing) nodesa.EndEdit(true); // Mono throws when no label edit is open

                    
                    // Unchecking a node removes its own key first; its children are handled next.
                    if (m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(nodesa.Tag.ToString()))
                        m_ObjSysMainPresneter.m_PstFolderDict.Remove(nodesa.Tag.ToString());

                    // Each child is unchecked and its key removed. For example, unchecking a node
                    // with keys "A", "A1" and "A2" removes all three, and any grandchildren go
                    // through the child's own AfterCheck call.
                    if (nodesa.Nodes.Count > 0)
                    {
                        foreach (TreeNode node in nodesa.Nodes)
                        {
                            node.Checked = false;                            
                            if (m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(node.Tag.ToString()))
                                m_ObjSysMainPresneter.m_PstFolderDict.Remove(node.Tag.ToString());                            
                        }
                    }
                    else
                    {
                        if (m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(nodesa.Tag.ToString()))
                            m_ObjSysMainPresneter.m_PstFolderDict.Remove(nodesa.Tag.ToString());
                    }                    
                }
                else
                {
                    TreeNode nodesb = null;
                    nodesb = e.Node;
                    if (nodesb.IsEditing) nodesb.EndEdit(true); // Mono throws when no label edit is open
                    
                    // The ContainsKey guard stops Add from throwing when a key is already present,
                    // for example when a child was checked before its parent.
                    if (!m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(nodesb.Tag.ToString()))
                        m_ObjSysMainPresneter.m_PstFolderDict.Add(nodesb.Tag.ToString(), nodesb.Name);

                    if (nodesb.Nodes.Count > 0)
                    {
                        // Adds each child's key before checking it, so the child's own AfterCheck
                        // finds the key already present and then goes on to its own children.
                        foreach (TreeNode node in nodesb.Nodes)
                        {
                            if (!m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(node.Tag.ToString()))
                                m_ObjSysMainPresneter.m_PstFolderDict.Add(node.Tag.ToString(), node.Name);
                            
                            node.Checked = true;
                          }
                    }
                    else
                    {
                        if (!m_ObjSysMainPresneter.m_PstFolderDict.ContainsKey(nodesb.Tag.ToString()))
                            m_ObjSysMainPresneter.m_PstFolderDict.Add(nodesb.Tag.ToString(), nodesb.Name);
                    }
                }
                // Processes pending messages so the tree redraws during cascades that touch many
                // nodes.
                Application.DoEvents();
            }
            catch (Exception exx)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "trView_Folders_AfterCheck()::", exx);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "trView_Folders_AfterCheck", "Stack Trace :: " + exx.StackTrace);
            }
        }

        /// <summary>
        /// Event LinkClicked event handler for to open the Sample CSV file.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {                       
            // The sample file is expected next to the executable under the name SamplePST.csv and
            // is opened through MessageClass.OpenLink.
            string appPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SamplePST.csv");
            MessageClass.OpenLink(appPath);            
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "linkLabel1_LinkClicked()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "linkLabel1_LinkClicked", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event Click event handler for to show Date Filter window.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btn_Settings_Click(object sender, EventArgs e)
        {
            try
            {
                // m_IsSet is reset before the dialog opens, so m_ObjRestoreParam changes only when
                // the dialog sets it back to true. A dialog closed without setting it keeps the
                // previous filter, and this handler never turns m_Isfilter off.
                DateFilterOption date = new DateFilterOption();
                date.m_IsSet = false;
                date.ShowDialog();
                if (date.m_IsSet == true)
                {
                    m_ObjRestoreParam.m_Isfilter = true;
                    m_ObjRestoreParam.m_ToDT = date.dtPicker_TO.Value;
                    m_ObjRestoreParam.m_FromDT = date.dtPicker_From.Value;
                }
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Settings_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Settings_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for starting backup based on the restore option
        /// </summary>
        private void Start()
        {
            Image img;
            MemoryStream ms;
            byte[] bArray, bArray1;
            int j;
            IEnumerable<DataGridViewRow> files;
            DataRow row;
            try
            {
                // Reading Handle forces the window handle to be created now. Control.Invoke needs
                // a handle, and the manager's events can arrive before ShowDialog is reached.
                m_ProgWindow = new ProgressWindow();
                IntPtr l_Handle = m_ProgWindow.Handle;
                // Two status images are prepared: the animated loading picture as GIF for the row
                // that starts first, and a second picture as PNG for rows still waiting.
                img = Properties.Resources.loading;
                ms = new MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                bArray = ms.ToArray();
                img = null;
                img = Properties.Resources.loadding;
                ms = new MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                bArray1 = ms.ToArray();

                j = 0;
                // Removes rows from any earlier restore so the grid shows only this run.
                m_dtProgess.Rows.Clear();

                if (MessageClass.AppImpersonation)
                {
                    dgView_PST.EndEdit();
                    dgView_PST.Refresh();
                    files = from dgvRow in dgView_PST.Rows.Cast<DataGridViewRow>()
                                where dgvRow.Cells[0].Value.Equals(true)
                                select dgvRow;
                   // Maps column 1 (user ID) of each ticked row to column 2 (file path). A
                   // duplicate user ID makes Add throw; the catch below logs it, so the duplicate
                   // row gets no progress row. m_StrExecutingUserID ends up holding the last user
                   // added.
                   m_UsesDict = new Dictionary<string, string>(); 
                    foreach (DataGridViewRow dgViewFile in files)
                    {
                        try
                        {
                            m_UsesDict.Add(dgViewFile.Cells[1].Value.ToString(), dgViewFile.Cells[2].Value.ToString());
                            m_ProgWindow.m_StrExecutingUserID = dgViewFile.Cells[1].Value.ToString();

                            row = m_dtProgess.NewRow();
                            row[0] = dgViewFile.Cells[1].Value.ToString();
                            row[1] = 0;
                            row[2] = 0;
                            row[3] = 0;
                            row[4] = 0;
                            row[5] = 0;
                            // Only the first user row (j == 0) gets the loading animation; every
                            // later row starts with the waiting image.
                            // m_ObjManager_eveMailboxFound moves the animation to each user as the
                            // restore reaches it.
                            if (m_dtProgess.Rows != null && j == 0)
                            {
                                row[6] = bArray;
                            }
                            else
                            {
                                row[6] = bArray1;
                            }

                            m_dtProgess.Rows.Add(row);
                            j++;
                        }
                        catch (Exception exdgv)
                        {
                            MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Start :: foreach ::", exdgv);
                            MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Start::StackTrace :: ", exdgv.StackTrace);
                        }
                    }
                }
                else
                {
                    // PST mode restores into a single mailbox, m_userID, so exactly one row is
                    // created and it starts with the loading animation.
                    row = m_dtProgess.NewRow();
                    row[0] = m_userID;
                    row[1] = 0;
                    row[2] = 0;
                    row[3] = 0;
                    row[4] = 0;
                    row[5] = 0;
                    row[6] = bArray;
                    m_dtProgess.Rows.Add(row);
                }
                // In the demo build an extra information alert is shown before the progress window
                // opens.
                if (MessageClass.DemoVersion)
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, Common.CommonClass.MESSAGE_DEMO_RESTORE_LIMITATION, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                }
                m_ProgWindow.lnkLbl_Destination.Visible = false;
                // Columns are declared for m_dtProgess on the report grid before the table is
                // bound as its data source.
                GridColumns.Declare(m_ProgWindow.dgView_Report, m_dtProgess);
                m_ProgWindow.dgView_Report.DataSource = m_dtProgess;

                #region  Region for Troubleshooting the Gridview utilities like size and design
                // Fixed layout: column 0 is 250 px, columns 1 to 6 are 70 px each, and every
                // column is read-only. Pause is hidden and Stop is moved to (295, 75).
                m_ProgWindow.dgView_Report.AdvancedCellBorderStyle.All = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.Outset;
                m_ProgWindow.lbl_DestPath.Visible = false;
                m_ProgWindow.btn_Pause.Visible = false;
                m_ProgWindow.btn_Stop.Location = new Point(295, 75);
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.Desktop;
                m_ProgWindow.dgView_Report.Columns[0].Resizable = DataGridViewTriState.True;
                m_ProgWindow.dgView_Report.Columns[1].Resizable = DataGridViewTriState.True;
                m_ProgWindow.dgView_Report.Columns[0].Width =250;
                m_ProgWindow.dgView_Report.Columns[1].Width = 70;
                m_ProgWindow.dgView_Report.Columns[2].Width = 70;
                m_ProgWindow.dgView_Report.Columns[3].Width = 70;
                m_ProgWindow.dgView_Report.Columns[4].Width = 70;
                m_ProgWindow.dgView_Report.Columns[5].Width = 70;
                m_ProgWindow.dgView_Report.Columns[6].Width = 70;
                m_ProgWindow.dgView_Report.Columns[0].ReadOnly =true;
                m_ProgWindow.dgView_Report.Columns[1].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[2].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[3].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[4].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[5].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[6].ReadOnly = true;
                m_ProgWindow.dgView_Report.ReadOnly = true;
                m_ProgWindow.dgView_Report.ColumnHeadersVisible = true;
                m_ProgWindow.dgView_Report.AllowUserToResizeRows = false;
                // Removing and then adding each handler leaves exactly one subscription to Stop,
                // Pause and Close on this progress window.
                m_ProgWindow.eve_StopBackup -= new ProgressWindow.StopBackup(m_ProgWindow_eve_StopBackup);
                m_ProgWindow.evePause -= new ProgressWindow.pauseBackup(m_ProgWindow_evePause);
                m_ProgWindow.eveCloseApp -= new ProgressWindow.CloseApp(m_ProgWindow_eveCloseApp);
                m_ProgWindow.eve_StopBackup += new ProgressWindow.StopBackup(m_ProgWindow_eve_StopBackup);
                m_ProgWindow.evePause += new ProgressWindow.pauseBackup(m_ProgWindow_evePause);
                m_ProgWindow.eveCloseApp += new ProgressWindow.CloseApp(m_ProgWindow_eveCloseApp);
                #endregion
                // The restore runs on a new foreground thread, and the default means it keeps the
                // process alive until it ends. ShowDialog then blocks here until the progress
                // window closes, while the manager's events reach that window through Invoke.
                Thread bgThread = new Thread(new ThreadStart(StartRestoration));
                bgThread.Start();

                Application.DoEvents();
                m_ProgWindow.ShowDialog();
            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Start", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "Start::StackTrace :: ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for starting the restoration process based on the option
        /// </summary>
        private void StartRestoration()
        {
            try
            {
                // Runs on the restore thread. Fills the OperationParam returned by the settings
                // dialog with the admin and user credentials, the O365 writer type and the chosen
                // file path.
                m_Operationparam.adminID=m_adminID;
                m_Operationparam.userID=m_userID;
                m_Operationparam.password=m_password;
                m_Operationparam.BackupOption = OperationParam.WriterType.O365;
                m_Operationparam.sourcePath = m_StrFilePath;
                // The manager receives the presenter's folder selection. m_UsesDict is built only
                // in impersonation mode and carries the ticked users with their file paths.
                m_ObjManager.m_PstFolderDict = m_ObjSysMainPresneter.m_PstFolderDict;
                m_ObjManager.InitializeRestore(m_UsesDict, m_Operationparam);


            }
            catch (Exception ex)
            { 
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "StartRestoration", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "StartRestoration::StackTrace :: ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for handling the closing of progress window before restoration complete 
        /// </summary>
        private bool m_ProgWindow_eveCloseApp()
        {
            // Runs the host form's closing handler directly, with a UserClosing reason and cancel
            // set to false. It always returns false. A parent that is not a SysMainForm makes the
            // cast throw, which is swallowed, and false is still returned.
            bool IsClose = false;
            try
            {
                Form mParent = this.ParentForm;
                ((SysMainForm)mParent).SysMainForm_FormClosing(mParent, new FormClosingEventArgs(CloseReason.UserClosing, false)); // Mono ignores Close() while the modal progress window is open
            }
            catch (Exception ex)
            {
            }
            return IsClose;
        }

        /// <summary>
        /// Method for handling the stop button click aaction befor the restoration process complete
        /// </summary>
        void m_ProgWindow_eve_StopBackup()
        {
            try
            {
                // Asks the manager to stop the restore. The progress window's status and buttons
                // change only through later manager events such as operation complete.
                m_ObjManager.StopRestore();               
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ProgWindow_eve_StopBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ProgWindow_eve_StopBackup::StackTrace :: ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Method for handling the pause button click (the button is hidden while restoring)
        /// </summary>
        void m_ProgWindow_evePause()
        {
            try
            {
                // Calls the manager's PauseBackup. Start hides the Pause button, so this runs only
                // if the progress window raises evePause some other way.
                m_ObjManager.PauseBackup();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_ProgWindow_evePause", ex);
            }
        }

        /// <summary>
        /// Event handler for Treeview mouse hover event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void trView_Folders_MouseHover(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            { }
        }
        
        /// <summary>
        /// Event handler for Treeview node mouse hover event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void trView_Folders_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            try 
            {
            }
            catch (Exception ex)
            { }
        }

        void toolTip_Popup(object sender, PopupEventArgs e)
        {
        }

        /// <summary>
        /// Event handler for DataGridView cell value changed event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void dgView_PST_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                }
            }
            catch (Exception ex)
            { }
        }
        
        /// <summary>
        /// Runs when the grid finishes validation. Any row left unticked clears "Select All", and
        /// that change runs the select worker, which then sets every row's Select cell to false.
        /// </summary>
        private void dgView_PST_Validated(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow dgRow in dgView_PST.Rows)
                {
                    try
                    {
                        if (dgRow != null)
                        {
                            {
                                if (!(bool)dgRow.Cells[0].Value)
                                    chkBox_Select.Checked = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            { 
            }
        }

        private void dgView_PST_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {                       
        }        

        private void dgView_PST_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgView_PST_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            { }
        }                              

        #endregion
    }
}
