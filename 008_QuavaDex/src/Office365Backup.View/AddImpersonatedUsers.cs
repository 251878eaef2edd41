/*
 * A WinForms user control that gathers mailboxes and a destination folder, then starts a mailbox
 * backup through an O365Manager and tracks it. In impersonation mode the user list comes from a
 * CSV, read on a background worker into a three-column table (icon, Select flag, User ID) bound to
 * dgView_Users. A search copies matches into a separate grid, and a reload writes their check
 * states back; otherwise one mailbox is used with a folder tree selection. Export collects the
 * checked users and shows an AdvanceSettings dialog, and Start fills a five-column progress table,
 * runs StartBackup on a new thread and shows a modal ProgressWindow. Manager events are then
 * passed through ProgressWindow.Invoke to update counts, status icons and pause or completion
 * text, so they assume Start has already created m_ProgWindow.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Office365Backup.Presenter;
using Office365Backup.Common;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using Office365Backup.Model;
using System.Linq;
using System.Threading;
using TORTEZA.MailExaminerCommon;
using ExchangeDataExtractor.WriterModule.FilterNamespace;
using System.Diagnostics;
using System.Drawing.Imaging;
using DevComponents.DotNetBar;
using System.Text.RegularExpressions;

namespace Office365Backup.View
{
    public partial class AddImpersonatedUsers : UserControl
    {
        /// <summary>
        /// btn_Back_Click raises this so a host can replace this control with the previous screen;
        /// nothing is raised when no handler is attached.
        /// </summary>
        internal delegate void LoadPreviousView();
        internal event LoadPreviousView eveLoadPreviousView;

        /// <summary>
        /// Path of the CSV chosen in btn_BrowseCSV_Click; Readcsv opens and reads it on the
        /// background worker.
        /// </summary>
        internal string m_StrFilePath = null;
        /// <summary>
        /// These credentials are copied into the OperationParam by StartBackup just before
        /// InitializeBackup; m_userID also becomes the only progress row when impersonation is off.
        /// </summary>
        internal string m_userID = null;
        internal string m_password = null;
        internal string m_adminID = null;
        /// <summary>
        /// Bound to dgView_Users with column 0 holding icon bytes, 1 the Select flag and 2 the User
        /// ID. Search, reload, export and validation all read cells by these indexes, so a change
        /// in column order breaks them together.
        /// </summary>
        internal DataTable m_UserDataTable = null;
        /// <summary>
        /// Same three-column layout, holding only the rows matched by the last search; its Select
        /// values start as copies of the user grid's values.
        /// </summary>
        internal DataTable m_DtSearch = null;
        /// <summary>
        /// Rebuilt by dgView_Users_Validated from the rows that are checked at that moment.
        /// </summary>
        internal List<string> m_SelectedUserList = null;
        /// <summary>
        /// Checked User IDs gathered by btn_Export_Click; Start makes one progress row per entry
        /// and StartBackup passes the whole list to InitializeBackup.
        /// </summary>
        internal List<string> m_UserList = null;
        /// <summary>
        /// Bound to the progress window's grid; the column order User ID, Mails, Calendar,
        /// Contacts, Progress is what UpdateCount's column index and the icon handlers' column 4
        /// depend on.
        /// </summary>
        internal DataTable m_dtProgess = null;
        /// <summary>
        /// True while dgView_SearchResult is showing results; textBoxX1_TextChanged reloads only
        /// when it is set, and the reload's completion clears it.
        /// </summary>
        internal bool m_IsSearch = false;
        internal bool m_IsUserInput = false;
        /// <summary>
        /// Search matches, stored as a materialized list by m_bgWorkSearch_DoWork and read by
        /// m_bgWorkSearch_RunWorkerCompleted.
        /// </summary>
        IEnumerable<DataGridViewRow> rows = null;
        /// <summary>
        /// Created anew on each Start; every manager event handler dereferences it, so a null here
        /// is logged by that handler's catch.
        /// </summary>
        private ProgressWindow m_ProgWindow = null;
        private AdvanceSettings objAdvSetting = null;
        private OperationParam m_ObjBackupParam = null;
        private BackgroundWorker bgWorker = null;
        private BackgroundWorker m_bgWorkSearch = null;
        private BackgroundWorker m_bgWorkerReload = null;
        internal BackgroundWorker m_bgStartBackup = null;
        /// <summary>
        /// Created once per control, so its event subscriptions carry over to every later export
        /// made from the same control.
        /// </summary>
        internal O365Manager m_ObjManager = null;

        /// <summary>
        /// Builds the manager and its event wiring and the empty progress table. Depending on
        /// MessageClass.AppImpersonation it then sets up either the single-mailbox layout or the
        /// search-and-CSV layout with its two workers.
        /// </summary>
        public AddImpersonatedUsers()
        {
            InitializeComponent();

            if (m_ObjManager == null)
            {
                m_ObjManager = new O365Manager();
                // Each handler is removed before it is added, which keeps exactly one subscription
                // per event even if this block runs again.
                m_ObjManager.eveUpdateCount -= new O365Manager.Updatecount(m_ObjManager_eveUpdateCount);
                m_ObjManager.eveMailboxComplete -= new O365Manager.MailboxComplete(m_ObjManager_eveMailboxComplete);
                m_ObjManager.eveOperationComplete -= new O365Manager.BackupCompleted(m_ObjManager_eveBackupComplete);
                m_ObjManager.eveMailboxFound -= new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound);
                m_ObjManager.eveNoInternet -= new O365Manager.NoInternetConnection(m_ObjManager_eveNoInternet);
                
                m_ObjManager.eveNoInternet += new O365Manager.NoInternetConnection(m_ObjManager_eveNoInternet);
                m_ObjManager.eveMailboxFound += new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound);
                m_ObjManager.eveOperationComplete += new O365Manager.BackupCompleted(m_ObjManager_eveBackupComplete);
                m_ObjManager.eveUpdateCount += new O365Manager.Updatecount(m_ObjManager_eveUpdateCount);
                m_ObjManager.eveMailboxComplete += new O365Manager.MailboxComplete(m_ObjManager_eveMailboxComplete);
            }

            // The Progress column holds encoded image bytes rather than text; the other columns'
            // positions are fixed by the indexes later handlers write into.
            m_dtProgess = new DataTable();
            m_dtProgess.Columns.Add("User ID", typeof(string));
            m_dtProgess.Columns.Add("Mails", typeof(string));
            m_dtProgess.Columns.Add("Calendar", typeof(string));
            m_dtProgess.Columns.Add("Contacts", typeof(string));
            m_dtProgess.Columns.Add("Progress", typeof(byte[]));

            // Without impersonation one mailbox is backed up, so search, select-all and the CSV
            // sample link are hidden and the mailbox name label is shown in blue instead.
            if (!MessageClass.AppImpersonation)
            {
                btn_serach.Visible = false;
                chkBox_SelectAll.Visible = false;
                lbl_MailboxName.Visible = true;
                lbl_MailboxName.ForeColor = System.Drawing.Color.FromArgb(0, 120, 215);
                linkLable_Samplecsv.Visible = false;
            }
            else
            {
                btn_serach.Visible = true;
                chkBox_SelectAll.Visible = true;
                // Select-all stays disabled until a CSV yields at least one row, which
                // bgWorker_RunWorkerCompleted checks.
                chkBox_SelectAll.Enabled = false;
                lbl_MailboxName.Visible = false;
                linkLable_Samplecsv.Visible = true;

                // The search and reload workers exist only in impersonation mode; both accept
                // cancellation, which btn_serach_Click uses before restarting a busy search.
                if (m_bgWorkSearch == null)
                {
                    m_bgWorkSearch = new BackgroundWorker();
                    m_bgWorkSearch.DoWork -= new DoWorkEventHandler(m_bgWorkSearch_DoWork);
                    m_bgWorkSearch.ProgressChanged -= new ProgressChangedEventHandler(m_bgWorkSearch_ProgressChanged);
                    m_bgWorkSearch.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(m_bgWorkSearch_RunWorkerCompleted);

                    m_bgWorkSearch.DoWork += new DoWorkEventHandler(m_bgWorkSearch_DoWork);
                    m_bgWorkSearch.ProgressChanged += new ProgressChangedEventHandler(m_bgWorkSearch_ProgressChanged);
                    m_bgWorkSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgWorkSearch_RunWorkerCompleted);
                    m_bgWorkSearch.WorkerSupportsCancellation = true;
                    m_bgWorkSearch.WorkerReportsProgress = true;
                }

                if (m_bgWorkerReload == null)
                {
                    m_bgWorkerReload = new BackgroundWorker();
                    m_bgWorkerReload.DoWork -= new DoWorkEventHandler(m_bgWorkerReload_DoWork);
                    m_bgWorkerReload.ProgressChanged -= new ProgressChangedEventHandler(m_bgWorkerReload_ProgressChanged);
                    m_bgWorkerReload.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(m_bgWorkerReload_RunWorkerCompleted);
                   
                    m_bgWorkerReload.DoWork += new DoWorkEventHandler(m_bgWorkerReload_DoWork);
                    m_bgWorkerReload.ProgressChanged += new ProgressChangedEventHandler(m_bgWorkerReload_ProgressChanged);
                    m_bgWorkerReload.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgWorkerReload_RunWorkerCompleted);
                
                    m_bgWorkerReload.WorkerReportsProgress = true;
                    m_bgWorkerReload.WorkerSupportsCancellation = true;
                }

                // The search table mirrors the user table's three columns so results can be
                // declared and styled with the same grid layout.
                if (m_DtSearch == null)
                {
                    m_DtSearch = new DataTable();
                    m_DtSearch.Columns.Add(" ", typeof(byte[]));
                    m_DtSearch.Columns.Add("Select", typeof(bool));
                    m_DtSearch.Columns.Add("User ID", typeof(string));
                }
                m_IsSearch = false;
            }
        }

        /// <summary>
        /// Acts only when the connection is lost (false): Invoke runs SetPauseStatus on the
        /// progress window's thread. A true status is ignored.
        /// </summary>
        private void m_ObjManager_eveNoInternet(bool p_Status)
        {
            try
            {
                if (p_Status == false)
                {
                    m_ProgWindow.Invoke(new NoInternetConnection(SetPauseStatus));
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveNoInternet()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveNoInternet", "Stack Trace :: " + ex.StackTrace);
            }
        }
        private delegate void NoInternetConnection();
        /// <summary>
        /// Sets the global pause flag, which also makes MailboxCompletion show the pause icon for
        /// each mailbox that finishes afterwards. It relabels the pause button as Resume and shows
        /// the connection message.
        /// </summary>
        private void SetPauseStatus()
        {
            try
            {
                m_ProgWindow.lblStatus1.Text = "No Internet Connection.";
                m_ProgWindow.btn_Pause.Text = "Resume";
                MessageClass.IsPause = true;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "SetPauseStatus()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "SetPauseStatus", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Marks the mailbox now being processed. The method re-enters itself through Invoke when
        /// called off the window's thread, then puts the loading GIF into column 4 of each row
        /// whose User ID matches case-insensitively.
        /// </summary>
        private void m_ObjManager_eveMailboxFound(String userID)
        {
            try
            {
                if (m_ProgWindow.InvokeRequired) { m_ProgWindow.Invoke(new O365Manager.MailboxFound(m_ObjManager_eveMailboxFound), userID); return; }
                m_ProgWindow.m_StrExecutingUserID = userID;
                Image image = null;
                image = Office365Backup.Properties.Resources.loading;
                // The grid's image column takes encoded bytes, so the resource is saved to a
                // stream and its buffer is used; every matching row shares the same array.
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] img = ms.ToArray();
                foreach (DataGridViewRow row in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        // A row whose first cell is null throws here; the inner catch logs it and
                        // the loop continues with the remaining rows.
                        if (row.Cells[0].Value.ToString().ToLower() == userID.ToLower())
                        {
                            row.Cells[4].Value = null;
                            row.Cells[4].Value = img;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveMailboxFound()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveMailboxFound()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveMailboxFound", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Runs when the whole operation ends, whatever p_Status is, and hands the completion UI
        /// work to the progress window's thread.
        /// </summary>
        private void m_ObjManager_eveBackupComplete(bool p_Status)
        {
            try
            {
                m_ProgWindow.Invoke(new BackupCompletion(Backupcompletion));
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveBackupComplete()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveBackupComplete", "Stack Trace :: " + ex.StackTrace);
            }
        }
        private delegate void BackupCompletion();
        /// <summary>
        /// Shows the completion alert; only an OK answer turns Stop into Close, disables Pause and
        /// flags the window as completed. The status text then follows the reader's last error
        /// code, matching two exact messages, each with a leading space; any other code leaves the
        /// label unchanged.
        /// </summary>
        private void Backupcompletion()
        {
            try
            {
                if (DialogResult.OK == MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_BACKUP_COMPLETED,
                             MessageClass.Choice.OK, MessageClass.IconType.INFORMATION))
                {
                    m_ProgWindow.btn_Stop.Text = "Close";
                    m_ProgWindow.btn_Pause.Enabled = false;
                    m_ProgWindow.m_BackupComplted = true;
                }
                // The code is checked for null or empty first, so a missing code leaves the status
                // text as it was.
                if (!String.IsNullOrEmpty(m_ObjManager.m_ReadManager.m_StrLastErrorCode))
                {
                    if (m_ObjManager.m_ReadManager.m_StrLastErrorCode == " Download completed successfully.")
                        m_ProgWindow.lblStatus1.Text = "Backup process completed.";
                    if (m_ObjManager.m_ReadManager.m_StrLastErrorCode == " Downloading stopped forcefully.")
                        m_ProgWindow.lblStatus1.Text = "Backup stopped forcefully.";
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Backupcompletion()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Backupcompletion", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Passes a finished mailbox to MailboxCompletion on the progress window's thread.
        /// </summary>
        private void m_ObjManager_eveMailboxComplete(ClsMailboxCompletion userMailbox)
        {
            try
            {
                m_ProgWindow.Invoke(new UpdateMailboxComplete(MailboxCompletion), userMailbox);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveMailboxComplete()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveMailboxComplete", "Stack Trace :: " + ex.StackTrace);
            }
        }
        private delegate void Updateprogress(String p_UserID, int p_Count, int p_CoulumnIndex);
        private delegate void UpdateMailboxComplete(ClsMailboxCompletion p_MailboxID);
        /// <summary>
        /// Passes a count update (mailbox, new count, grid column) to UpdateCount on the progress
        /// window's thread; Invoke blocks the caller until that update has run.
        /// </summary>
        private void m_ObjManager_eveUpdateCount(String p_MailboxID, int p_Count, int p_ColumnIndex)
        {
            try
            {
                m_ProgWindow.Invoke(new Updateprogress(UpdateCount), p_MailboxID, p_Count, p_ColumnIndex);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveUpdateCount()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ObjManager_eveUpdateCount", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Picks a status icon from the mailbox's ErrorCode and writes it into column 4 of each
        /// matching row. Succeedded, ConvertedWithDataLoss and NotAttempted show Completed;
        /// ConvertedWithMissingProperties and Failed show failure; Paused shows pause. When the
        /// global pause flag is set, the pause icon overrides every code.
        /// </summary>
        private void MailboxCompletion(ClsMailboxCompletion p_Mailbox)
        {
            try
            {
                Image image = null;
                if(MessageClass.IsPause == false)
                {
                    switch (p_Mailbox.ErrorCode)
                    {
                        case (int)Actions.Succeedded:
                            image = Office365Backup.Properties.Resources.Completed;
                            break;
                        case (int)Actions.Paused:
                            image = Office365Backup.Properties.Resources.pause;
                            break;
                        case (int)Actions.ConvertedWithDataLoss:
                            image = Office365Backup.Properties.Resources.Completed;
                            break;
                        case (int)Actions.ConvertedWithMissingProperties:
                            image = Office365Backup.Properties.Resources.failure;
                            break;
                        case (int)Actions.Failed:
                            image = Office365Backup.Properties.Resources.failure;
                            break;
                        case (int)Actions.NotAttempted:
                            image = Office365Backup.Properties.Resources.Completed;
                            break;
                    }
                }
                if (MessageClass.IsPause == true )
                {
                    image = Office365Backup.Properties.Resources.pause;
                }

                // If ErrorCode matches no case and the flag is clear, image stays null, so Save
                // throws and the outer catch logs it without changing any row.
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                byte[] img = ms.ToArray();
                foreach (DataGridViewRow row in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        if (row.Cells[0].Value.ToString().ToLower() == p_Mailbox.UserName.ToLower())
                        {
                            row.Cells[4].Value = null;
                            row.Cells[4].Value = img;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "MailboxCompletion()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "MailboxCompletion()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "MailboxCompletion", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Writes p_Count into column p_ColumnIndex of every row whose User ID equals p_MailboxID,
        /// ignoring case. For example, (id, 12, 1) sets that mailbox's Mails cell to 12, and index
        /// 3 would set Contacts. An index past the last column throws inside the loop and is logged
        /// for each row.
        /// </summary>
        private void UpdateCount(String p_MailboxID, int p_Count, int p_ColumnIndex)
        {
            try
            {
                foreach (DataGridViewRow row in m_ProgWindow.dgView_Report.Rows)
                {
                    try
                    {
                        if (row.Cells[0].Value.ToString().ToLower() == p_MailboxID.ToLower())
                        {
                            row.Cells[p_ColumnIndex].Value = p_Count;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "UpdateCount()::Foreach::", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "UpdateCount()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "UpdateCount", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs after the reload has copied the check states back. It swaps the full user grid back
        /// into view, commits pending edits on both grids and clears m_IsSearch, so a later empty
        /// box does not trigger another reload.
        /// </summary>
        private void m_bgWorkerReload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                dgView_SearchResult.Visible = false;
                dgView_Users.Visible = true;
                dgView_SearchResult.EndEdit();
                dgView_SearchResult.Refresh();
                dgView_Users.Refresh();
                dgView_Users.EndEdit();
                m_IsSearch = false;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkerReload_RunWorkerCompleted()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkerReload_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void m_bgWorkerReload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {            
        }

        /// <summary>
        /// Copies each search result's Select value to the row in dgView_Users with the same User
        /// ID, compared case-insensitively. The handler re-invokes itself on the UI thread because
        /// it reads and writes grid cells.
        /// </summary>
        private void m_bgWorkerReload_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (InvokeRequired) { Invoke(new DoWorkEventHandler(m_bgWorkerReload_DoWork), sender, e); return; }
                if (dgView_SearchResult.Rows.Count > 0)
                {
                    foreach (DataGridViewRow dgRow in dgView_SearchResult.Rows)
                    {
                        IEnumerable<DataGridViewRow> rows = null;
                        DataGridViewRow filterRow = null;
                        rows = from DataGridViewRow row in dgView_Users.Rows.Cast<DataGridViewRow>()
                               where row.Cells[2].Value.ToString().ToLower().Equals(dgRow.Cells[2].Value.ToString().ToLower())
                               select row;
                        // First throws when the user grid has no matching row; the outer catch
                        // then logs it, and the remaining search rows are not copied back.
                        filterRow = rows.First();
                        if ((bool)dgRow.Cells[1].Value == true)
                        {
                            filterRow.Cells[1].Value = true;
                        }
                        else
                        {
                            filterRow.Cells[1].Value = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkerReload_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkerReload_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the search view from rows. With matches, it hides the user grid, refills
        /// m_DtSearch with the icon, current check state and User ID of each match, and binds and
        /// styles dgView_SearchResult. With no matches it only shows an alert, and the user grid
        /// stays visible.
        /// </summary>
        private void m_bgWorkSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                DataRow dtRow = null;
                DataGridView dgview = new DataGridView();
                Point p = new Point(24, 33);
                Image image = Office365Backup.Properties.Resources.User_icon;
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] img = ms.ToArray();
                // rows is still null if the search work failed before assigning it; Count then
                // throws and the catch logs it.
                if (rows.Count() > 0)
                {
                    dgView_Users.Visible = false;
                    dgView_SearchResult.Visible = true;

                    if (dgView_SearchResult.RowCount > 0)
                    {
                        // The grid is unbound before m_DtSearch is cleared and is bound again
                        // after it is refilled, so it picks up the new rows through a fresh
                        // binding.
                        dgView_SearchResult.DataSource = null;
                    }

                    if ((m_DtSearch != null) && (m_DtSearch.Rows != null) && m_DtSearch.Rows.Count > 0)
                        m_DtSearch.Rows.Clear();

                    foreach (DataGridViewRow row in rows)
                    {
                        dtRow = m_DtSearch.NewRow();
                        dtRow[0] = img;
                        // The check state is copied, not linked: edits made in the search grid
                        // reach dgView_Users only through the reload worker when the search box is
                        // emptied.
                        dtRow[1] = ((bool)row.Cells[1].Value);
                        dtRow[2] = row.Cells[2].Value.ToString();
                        m_DtSearch.Rows.Add(dtRow);
                    }

                    GridColumns.Declare(dgView_SearchResult, m_DtSearch);
                    dgView_SearchResult.DataSource = m_DtSearch;
                    dgView_SearchResult.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.Outset;
                    dgView_SearchResult.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold);
                    dgView_SearchResult.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dgView_SearchResult.Columns[0].Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    dgView_SearchResult.Columns[1].Resizable = System.Windows.Forms.DataGridViewTriState.False;
                    // The widths 20, 50 and 658 match those given to dgView_Users in
                    // bgWorker_RunWorkerCompleted; only User ID is read-only, so Select stays
                    // editable.
                    dgView_SearchResult.Columns[0].Width = 20;
                    dgView_SearchResult.Columns[1].Width = 50;
                    dgView_SearchResult.Columns[2].Width = 658;
                    dgView_SearchResult.Columns[2].ReadOnly = true;
                    dgView_SearchResult.ColumnHeadersVisible = true;
                    dgView_SearchResult.AllowUserToResizeRows = false;
                    dgView_SearchResult.DefaultCellStyle.ForeColor = Color.FromArgb(0, 78, 152);
                }
                else
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_NO_SEARCHRESULT, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkSearch_RunWorkerCompleted()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkSearch_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void m_bgWorkSearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Filters dgView_Users by a case-insensitive substring match on User ID, so "abc" matches
        /// IDs containing abc, ABC or Abc. The handler marshals itself onto the UI thread to read
        /// the text box and grid, so the query runs there. ToList takes a snapshot so the
        /// completion handler sees a fixed set.
        /// </summary>
        private void m_bgWorkSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (InvokeRequired) { Invoke(new DoWorkEventHandler(m_bgWorkSearch_DoWork), sender, e); return; }
                string f_SearchUser = null;
                m_bgWorkSearch.ReportProgress(0);
                if (rows != null)
                    rows = null;
                // The text is lowered here and lowered again in the query; each cell's value is
                // lowered too, so the comparison ignores case on both sides.
                f_SearchUser = txtboxSearch.Text.ToLower();
                rows = (from DataGridViewRow row in dgView_Users.Rows.Cast<DataGridViewRow>()
                        where row.Cells[2].Value.ToString().ToLower().Contains(f_SearchUser.ToLower())
                        select row).ToList();
                m_IsSearch = true;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkSearch_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgWorkSearch_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Emptying the search box after a search runs the reload worker, which writes checks made
        /// in the search grid back to dgView_Users. EndEdit first commits a checkbox still being
        /// edited so its value is included.
        /// </summary>
        private void textBoxX1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtboxSearch.Text.Length == 0 && m_IsSearch)
                {
                    dgView_SearchResult.EndEdit();
                    dgView_SearchResult.Refresh();
                    m_bgWorkerReload.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void trView_Folders_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Mirrors tree checks into CommonCollection.SelectedFolders, keyed by the node's Tag with
        /// the node's Name as value; nodes without a Tag are never stored. Setting a child's
        /// Checked raises this event again for that child, so a check or uncheck spreads through
        /// all descendants. The ContainsKey guards keep duplicate keys out and make removals of
        /// absent keys harmless.
        /// </summary>
        private void trView_Folders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Checked == false)
                {
                    TreeNode node = null;
                    node = e.Node;
                    if (node.Tag != null)
                        if (CommonCollection.SelectedFolders.ContainsKey(node.Tag.ToString()))
                            CommonCollection.SelectedFolders.Remove(node.Tag.ToString());
                    if (node.Nodes.Count > 0)
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            childNode.Checked = false;
                            if (childNode.Tag != null)
                                if (CommonCollection.SelectedFolders.ContainsKey(childNode.Tag.ToString()))
                                    CommonCollection.SelectedFolders.Remove(childNode.Tag.ToString());
                        }
                    }
                }
                else
                {
                    TreeNode node = null;
                    node = e.Node;
                    if (node.Tag != null)
                        if (!CommonCollection.SelectedFolders.ContainsKey(node.Tag.ToString()))
                            CommonCollection.SelectedFolders.Add(node.Tag.ToString(), node.Name);
                    if (node.Nodes.Count > 0)
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            childNode.Checked = true;
                            if (childNode.Tag != null)
                                if (!CommonCollection.SelectedFolders.ContainsKey(childNode.Tag.ToString()))
                                    CommonCollection.SelectedFolders.Add(childNode.Tag.ToString(), childNode.Name);
                        }
                    }
                }
                // Processes pending window messages, such as repaints queued by the cascade,
                // before the handler returns.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "trView_Folders_AfterCheck()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "trView_Folders_AfterCheck", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void trView_Folders_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hover styling: entering gives the button focus and white-on-orange colours; the leave
        /// handler restores orange-on-white and moves focus to pnl_Bottom.
        /// </summary>
        private void btn_Browse_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                btn_Browse.Focus();
                btn_Browse.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                btn_Browse.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_MouseEnter()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_MouseEnter", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void btn_Browse_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pnl_Bottom.Focus();
                btn_Browse.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
                btn_Browse.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_MouseLeave()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_MouseLeave", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shared with the CSV browse button: the sender's text decides which one is restyled, so
        /// any text other than "Export" restyles btn_BrowseCSV.
        /// </summary>
        private void btn_Export_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (((System.Windows.Forms.Button)sender).Text == "Export")
                {
                    btn_Export.Focus();
                    btn_Export.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                    btn_Export.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
                }
                else
                {
                    btn_BrowseCSV.Focus();
                    btn_BrowseCSV.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                    btn_BrowseCSV.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_MouseEnter()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_MouseEnter", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Restores only btn_Export's colours and moves focus to pnl_Bottom.
        /// </summary>
        private void btn_Export_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pnl_Bottom.Focus();
                btn_Export.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
                btn_Export.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                pnl_Bottom.Focus();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_MouseLeave()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_MouseLeave", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void btn_Back_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                btn_Back.Focus();
                btn_Back.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                btn_Back.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_MouseEnter()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_MouseEnter", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Also branches on the sender's text: any sender not reading "Back" is restyled as
        /// btn_BrowseCSV.
        /// </summary>
        private void btn_Back_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pnl_Bottom.Focus();
                if (((System.Windows.Forms.Button)sender).Text == "Back")
                {
                    btn_Back.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
                    btn_Back.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                }
                else
                {
                    btn_BrowseCSV.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
                    btn_BrowseCSV.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_MouseLeave()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_MouseLeave", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Puts the chosen folder into txtbox_Destination; cancelling the dialog leaves the
        /// existing path unchanged.
        /// </summary>
        private void btn_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBroseDialog = new FolderBrowserDialog();
                if (DialogResult.OK == folderBroseDialog.ShowDialog())
                {
                    txtbox_Destination.Text = folderBroseDialog.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks the input and starts an export. A destination is always required; single-mailbox
        /// mode needs at least one entry in SelectedFolders, and impersonation mode needs at least
        /// one checked user. The method then shows AdvanceSettings modally, takes its
        /// OperationParam, sets the destination and calls Start only if the dialog set
        /// startOperation.
        /// </summary>
        private void btn_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilt on every click so users from an earlier export are not carried over; in
                // single-mailbox mode it stays empty.
                m_UserList = new List<string>();
                objAdvSetting = new AdvanceSettings();
                objAdvSetting.lbl_datefilter.Text = "Date Filter :";
                objAdvSetting.chkBox_Cal.ForeColor = System.Drawing.SystemColors.Desktop;
                objAdvSetting.chkBox_Contact.ForeColor = System.Drawing.SystemColors.Desktop;
                objAdvSetting.chkbox_Mails.ForeColor = System.Drawing.SystemColors.Desktop;
                // The settings dialog is prepared before validation, with its naming convention
                // preset to the first entry.
                objAdvSetting.comBOX_NamingConv.SelectedIndex = 0;
                if (txtbox_Destination.Text == null || txtbox_Destination.Text == "")
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_DESTIPATH, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }
                if (!MessageClass.AppImpersonation)
                {
                    if (CommonCollection.SelectedFolders.Count == 0)
                    {
                        MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_TREEVIEWFOLDER, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                        return;
                    }
                }
                if (MessageClass.AppImpersonation)
                {
                    if (dgView_Users != null)
                    {
                        dgView_Users.Refresh();
                        // EndEdit commits a checkbox the user is still editing, so that last click
                        // is counted in the loop below.
                        dgView_Users.EndEdit();
                    }
                    // Gathers the IDs of checked rows; the query after it counts the same rows
                    // only to decide whether any were selected.
                    foreach (DataGridViewRow row in dgView_Users.Rows)
                    {

                        if ((bool)row.Cells[1].Value == true)
                            m_UserList.Add(row.Cells[2].Value.ToString());
                    }
                    IEnumerable<DataGridViewRow> rows = from DataGridViewRow row in dgView_Users.Rows.Cast<DataGridViewRow>()
                                                        where ((bool)row.Cells[1].Value).Equals(true)
                                                        select row;
                    if (MessageClass.AppImpersonation && rows != null && rows.Count() == 0)
                    {
                        MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_USER, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                        return;
                    }
                }
                objAdvSetting.ShowDialog();
                m_ObjBackupParam = new OperationParam();
                // The fresh OperationParam is replaced by the dialog's object, so the settings
                // come entirely from AdvanceSettings plus the destination assigned next.
                m_ObjBackupParam = objAdvSetting.m_ObjBackupParam;
                m_ObjBackupParam.destinationPath = txtbox_Destination.Text;
                // EML output sets the static calendar and contacts flags to false, so in that
                // format only mail is backed up.
                if (m_ObjBackupParam.BackupOption == OperationParam.WriterType.EML)
                {
                    OperationParam.IsCalendar = false;
                    OperationParam.IsContacts = false;
                }

                if (m_ObjBackupParam.startOperation)
                    Start();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Export_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Prepares and runs the progress window. It fills m_dtProgess with one row per selected
        /// user, or one row for m_userID, binds and styles the window's grid, wires its stop, pause
        /// and close events, and starts StartBackup on a new thread. It then blocks in ShowDialog
        /// until the window closes.
        /// </summary>
        internal void Start()
        {
            try
            {
                m_ProgWindow = new ProgressWindow();
                // Reading Handle forces the window's handle to be created, which Invoke calls from
                // manager events need even before ShowDialog has displayed the window.
                IntPtr l_Handle = m_ProgWindow.Handle;

                // Two icons are used: the loading GIF for the first user, shown as running, and
                // the second PNG for users still waiting. With three users, row 1 gets img and
                // rows 2 and 3 get img1.
                Image image = Office365Backup.Properties.Resources.loading;
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] img = ms.ToArray();
                image = null;
                image = Office365Backup.Properties.Resources.loadding;
                ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                byte[] img1 = ms.ToArray();
                m_dtProgess.Rows.Clear();
                int iCount = 0;
                if (MessageClass.AppImpersonation == true)
                {
                    foreach (String user in m_UserList)
                    {
                        try
                        {
                            // After the loop this holds the last user added; eveMailboxFound later
                            // overwrites it with the mailbox actually being processed.
                            m_ProgWindow.m_StrExecutingUserID = user;
                            DataRow dtRow = m_dtProgess.NewRow();
                            dtRow[0] = user;
                            // Counts start as the string "0"; UpdateCount later replaces them with
                            // integer counts per column.
                            dtRow[1] = "0";
                            dtRow[2] = "0";
                            dtRow[3] = "0";
                            if (m_dtProgess.Rows != null && iCount == 0)
                            {
                                dtRow[4] = img;
                            }
                            else
                            {
                                dtRow[4] = img1;
                            }
                            m_dtProgess.Rows.Add(dtRow);
                            iCount = iCount + 1;
                        }
                        catch (Exception ex)
                        {
                            MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Start :: foreach ::", ex);
                            MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Start::StackTrace :: ", ex.StackTrace);
                        }
                    }
                }
                else
                {
                    m_ProgWindow.m_StrExecutingUserID = m_userID;
                    DataRow dtRow = m_dtProgess.NewRow();
                    dtRow[0] = m_userID;
                    dtRow[1] = "0";
                    dtRow[2] = "0";
                    dtRow[3] = "0";
                    dtRow[4] = img;
                    m_dtProgess.Rows.Add(dtRow);
                }

                // The worker is created and wired once; its DoWork handler expects the
                // OperationParam as its argument.
                if (m_bgStartBackup == null)
                {
                    m_bgStartBackup = new BackgroundWorker();
                    m_bgStartBackup.DoWork -= new DoWorkEventHandler(m_bgStartBackup_DoWork);
                    m_bgStartBackup.ProgressChanged -= new ProgressChangedEventHandler(m_bgStartBackup_ProgressChanged);
                    m_bgStartBackup.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(m_bgStartBackup_RunWorkerCompleted);

                    m_bgStartBackup.DoWork += new DoWorkEventHandler(m_bgStartBackup_DoWork);
                    m_bgStartBackup.ProgressChanged += new ProgressChangedEventHandler(m_bgStartBackup_ProgressChanged);
                    m_bgStartBackup.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgStartBackup_RunWorkerCompleted);
                }
                Application.DoEvents();

                // In a demo build the limitation notice is shown before the progress window opens.
                if(MessageClass.DemoVersion)
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_DEMO_LIMITATION, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                }

                m_ProgWindow.lnkLbl_Destination.Text = txtbox_Destination.Text;
                GridColumns.Declare(m_ProgWindow.dgView_Report, m_dtProgess);
                m_ProgWindow.dgView_Report.DataSource = m_dtProgess;
                m_ProgWindow.dgView_Report.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.Outset;
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold);
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                m_ProgWindow.dgView_Report.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.Desktop;
                m_ProgWindow.dgView_Report.Columns[0].Resizable = DataGridViewTriState.True;
                m_ProgWindow.dgView_Report.Columns[1].Resizable = DataGridViewTriState.True;
                m_ProgWindow.dgView_Report.Columns[0].Width = 310;
                m_ProgWindow.dgView_Report.Columns[1].Width = 90;
                m_ProgWindow.dgView_Report.Columns[2].Width = 90;
                m_ProgWindow.dgView_Report.Columns[3].Width = 90;
                m_ProgWindow.dgView_Report.Columns[4].Width = 90;
                m_ProgWindow.dgView_Report.Columns[0].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[1].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[2].ReadOnly = true;
                m_ProgWindow.dgView_Report.Columns[3].ReadOnly = true;
                // Every column except Progress is read-only.
                m_ProgWindow.dgView_Report.Columns[4].ReadOnly = false;
                m_ProgWindow.dgView_Report.ColumnHeadersVisible = true;
                m_ProgWindow.dgView_Report.AllowUserToResizeRows = false;
                // Handlers are removed before they are added; because m_ProgWindow is a new window
                // on each Start, each event ends up with one subscription.
                m_ProgWindow.eve_StopBackup -= new ProgressWindow.StopBackup(m_ProgWindow_eve_StopBackup);
                m_ProgWindow.evePause -= new ProgressWindow.pauseBackup(m_ProgWindow_evePause);
                m_ProgWindow.eveCloseApp -= new ProgressWindow.CloseApp(m_ProgWindow_eveCloseApp);
                m_ProgWindow.eve_StopBackup += new ProgressWindow.StopBackup(m_ProgWindow_eve_StopBackup);
                m_ProgWindow.evePause += new ProgressWindow.pauseBackup(m_ProgWindow_evePause);
                m_ProgWindow.eveCloseApp += new ProgressWindow.CloseApp(m_ProgWindow_eveCloseApp);
                // The backup thread starts before ShowDialog, so work goes on while the modal
                // window runs the message loop, and manager events reach the window through its
                // Invoke calls.
                System.Threading.Thread th = new System.Threading.Thread(StartBackup);
                th.Start();
                m_ProgWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Start", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Start::StackTrace :: ", ex.StackTrace);
            }
        }
        /// <summary>
        /// Asks the host form to run its closing logic by calling SysMainForm_FormClosing directly
        /// with a user-closing reason. Any exception, including a parent that is not a SysMainForm,
        /// is swallowed, and the method returns false in every case.
        /// </summary>
        private bool m_ProgWindow_eveCloseApp()
        {
            bool result = false;
            try
            {
                Form parent = this.ParentForm;
                ((SysMainForm)parent).SysMainForm_FormClosing(parent, new FormClosingEventArgs(CloseReason.UserClosing, false)); // Mono ignores Close() while the modal progress window is open

            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Passes the progress window's pause request to the manager.
        /// </summary>
        private void m_ProgWindow_evePause()
        {
            try
            {
                m_ObjManager.PauseBackup();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ProgWindow_evePause", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ProgWindow_evePause::StackTrace :: ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the progress window's stop request to the manager; completion is later reported
        /// through eveOperationComplete.
        /// </summary>
        private void m_ProgWindow_eve_StopBackup()
        {
            try
            {
                m_ObjManager.StopBackup();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ProgWindow_eve_StopBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_ProgWindow_eve_StopBackup::StackTrace :: ", ex.StackTrace);
            }
        }

        private void m_bgStartBackup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private void m_bgStartBackup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Entry point of the thread started by Start. It writes the credentials into
        /// m_ObjBackupParam itself, the same object the settings dialog produced, then calls
        /// InitializeBackup only when MessageClass.IsBackupMailBox is set. Otherwise the thread
        /// ends without starting a backup.
        /// </summary>
        private void StartBackup()
        {
            try
            {
                OperationParam backupParam = m_ObjBackupParam;
                backupParam.adminID = m_adminID;
                backupParam.userID = m_userID;
                backupParam.password = m_password;
                if (MessageClass.IsBackupMailBox == true)
                {
                    m_ObjManager.InitializeBackup(backupParam, m_UserList);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgStartBackup_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgStartBackup_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as StartBackup, but the OperationParam comes from the worker's argument.
        /// </summary>
        private void m_bgStartBackup_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                OperationParam backupParam = (OperationParam)e.Argument;
                backupParam.adminID = m_adminID;
                backupParam.userID = m_userID;
                backupParam.password = m_password;
                if (MessageClass.IsBackupMailBox == true)
                {
                    m_ObjManager.InitializeBackup(backupParam, m_UserList);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgStartBackup_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "m_bgStartBackup_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets every row's Select cell to the box's state. EndEdit first commits a pending cell
        /// edit so it cannot overwrite the new values afterwards. A row that fails to update is
        /// skipped without logging.
        /// </summary>
        private void chkBox_SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                dgView_Users.EndEdit();
                foreach (DataGridViewRow row in dgView_Users.Rows)
                {
                    try
                    {
                        if (chkBox_SelectAll.Checked == true)
                        {
                            row.Cells["Select"].Value = true;
                        }
                        else
                        {
                            row.Cells["Select"].Value = false;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                dgView_Users.Refresh();

            }
            catch (Exception)
            { }
        }

        private void btn_Back_Click(object sender, EventArgs e)
        {
            try
            {
                if (eveLoadPreviousView != null)
                    eveLoadPreviousView();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Back_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// When the user grid is validated, it snapshots the bound table into m_UserDataTable and
        /// rebuilds m_SelectedUserList from the checked rows; a row whose Select cell cannot be
        /// cast to bool is logged and skipped.
        /// </summary>
        private void dgView_Users_Validated(object sender, EventArgs e)
        {
            try
            {
                m_UserDataTable = (DataTable)dgView_Users.DataSource;
                m_SelectedUserList = new List<string>();
                foreach (DataGridViewRow row in dgView_Users.Rows)
                {
                    try
                    {
                        if ((bool)row.Cells[1].Value == true)
                        {
                            m_SelectedUserList.Add(row.Cells[2].Value.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "dgView_Users_Validated():: foreach", ex);
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "dgView_Users_Validated", "Stack Trace :: " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "dgView_Users_Validated()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "dgView_Users_Validated", "Stack Trace :: " + ex.StackTrace);
            }

           
        }

        private void button1_Click(object sender, EventArgs e)
        {
            IEnumerable<DataGridViewRow> rows = null;
            try
            {
                if (txtboxSearch.Text.Length < 3)
                {
                    return;
                }
                rows = from DataGridViewRow row in dgView_Users.Rows.Cast<DataGridViewRow>()
                       where row.Cells[2].Value.ToString().Contains(txtboxSearch.Text)
                       select row;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts a search only for text of at least three characters that is not the "Search"
        /// placeholder: "ab" gets the length alert, "abc" runs.
        /// </summary>
        private void btn_serach_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtboxSearch.Text.Length > 0 && txtboxSearch.Text != "Search")
                {
                    if (txtboxSearch.Text.Length < 3)
                    {
                        MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SERACHTEXT_LENGTH, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                        return;
                    }
                    m_IsUserInput = false;
                    // A busy worker is cancelled and the UI is pumped until it stops, because
                    // RunWorkerAsync throws while the worker is still busy.
                    if (m_bgWorkSearch.IsBusy)
                    {
                        m_bgWorkSearch.CancelAsync();
                    }
                    while (m_bgWorkSearch.IsBusy)
                    { Application.DoEvents(); }
                    m_bgWorkSearch.RunWorkerAsync();
                }
                else
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_ENTER_SERACHTEXT, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "textBoxX1_TextChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void dgView_Users_CellValidated(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgView_Users_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Clears the "Search" placeholder on a click so typed text is not appended to it.
        /// </summary>
        private void txtboxSearch_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (((System.Windows.Forms.TextBox)sender).Text == "Search")
                {
                    txtboxSearch.Text = "";
                }
                
            }
            catch (Exception)
            {

            }
        }

        private void txtboxSearch_Validated(object sender, System.EventArgs e)
        {
         
        }

        private void txtboxSearch_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                if (((System.Windows.Forms.TextBox)sender).Text == "")
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "txtboxSearch_MouseLeave():: Foreach::  ", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "txtboxSearch_MouseLeave", "Stack Trace :: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// A key press marks the search text as typed by the user; btn_serach_Click resets the flag
        /// when a search starts.
        /// </summary>
        private void txtboxSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            m_IsUserInput = true;
        }
        /// <summary>
        /// Lets the user pick one CSV file, shows its path and loads it on bgWorker. The worker is
        /// created and wired only on first use, so its handlers are attached once.
        /// </summary>
        private void btn_BrowseCSV_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Filter = "CSV Files (.csv)|*.csv";
                openFileDialog.Multiselect = false;
                
                if (bgWorker == null)
                {
                    bgWorker = new BackgroundWorker();
                    bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                    bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
                    bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
                    bgWorker.WorkerReportsProgress = true;
                }
                if (DialogResult.OK == openFileDialog.ShowDialog())
                {
                    m_StrFilePath = openFileDialog.FileName;
                    txtBoxCSV.Text = m_StrFilePath;
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btnBrowse_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btnBrowse_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the UI thread after Readcsv. It finds dgView_Users by name among nested controls
        /// and enables select-all when impersonating and the CSV produced rows. It then binds
        /// m_UserDataTable and applies the same column widths as the search grid.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Control[] c = this.Controls.Find("dgView_Users", true);
                DataGridView dView = (DataGridView)c[0];

                if (MessageClass.AppImpersonation && m_UserDataTable.Rows.Count > 0)
                {
                    chkBox_SelectAll.Enabled = true;
                }
                GridColumns.Declare(dView, m_UserDataTable);
                dView.DataSource = m_UserDataTable;


                dView.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.Outset;
                dView.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold);
                dView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dView.Columns[0].Resizable = System.Windows.Forms.DataGridViewTriState.False;
                dView.Columns[1].Resizable = System.Windows.Forms.DataGridViewTriState.False;
                dView.Columns[0].Width = 20;
                dView.Columns[1].Width = 50;
                dView.Columns[2].Width = 658;
                dView.Columns[2].ReadOnly = true;
                dView.ColumnHeadersVisible = true;
                dView.AllowUserToResizeRows = false;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "bgWorker_RunWorkerCompleted():: ", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "bgWorker_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Readcsv();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "bgWorker_DoWork():: ", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "bgWorker_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a new m_UserDataTable from m_StrFilePath. Each line is split on commas and only
        /// the first field is kept; blank or non-matching addresses are skipped. Each accepted
        /// address becomes a checked row with the user icon, and duplicates stay as separate rows.
        /// A header such as "User ID,Name" is dropped because "User ID" fails the pattern.
        /// </summary>
        internal void Readcsv()
        {
            try
            {
                // The icon is encoded once and the same byte array is shared by every row.
                Image image = Office365Backup.Properties.Resources.User_icon;
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] img = ms.ToArray();

                // The table is replaced, not cleared, so loading a second CSV discards the first
                // list and its check states.
                m_UserDataTable = new DataTable();
                m_UserDataTable.Columns.Add(" ", typeof(byte[]));
                m_UserDataTable.Columns.Add("Select", typeof(bool));
                m_UserDataTable.Columns.Add("User ID", typeof(string));

                // Opening the file first makes a missing or inaccessible path throw here; the
                // outer catch logs it and leaves the new, empty three-column table.
                System.IO.FileStream fs = new System.IO.FileStream(m_StrFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                string[] lines = System.IO.File.ReadAllLines(m_StrFilePath);
                fs.Close();
                foreach (string s in lines)
                {
                    try
                    {
                        string[] words = s.Split(',');
                        string email = words[0];
                        // An empty first field, from a blank line or a line starting with a comma,
                        // is skipped before the pattern check.
                        if (string.IsNullOrEmpty(email)) continue;
                        // The address check ignores case and is anchored at both ends, so a field
                        // with a leading or trailing space fails and its line is skipped.
                        bool isValidEmail = Regex.IsMatch(email,
                                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                                RegexOptions.IgnoreCase);
                        if (!isValidEmail) continue;
                        DataRow dtRow = m_UserDataTable.NewRow();
                        // Rows are added already checked, so every imported address is selected
                        // until the user unticks it.
                        m_UserDataTable.Rows.Add(new object[] { img, true, email });
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Readcsv()::foreach:: ", ex);
                        MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Readcsv", "Stack Trace :: " + ex.StackTrace);
                    }
                }             
               
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Readcsv():: ", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "Readcsv", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void panel4_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens SampleUser.csv from the executable's folder through MessageClass.OpenLink; the
        /// catch logs any error from building the path or opening it.
        /// </summary>
        private void linkLable_Samplecsv_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SampleUser.csv");

                MessageClass.OpenLink(path);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "linkLable_Samplecsv_LinkClicked():: ", ex);
                MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "linkLable_Samplecsv_LinkClicked", "Stack Trace :: " + ex.StackTrace);
            }
        }
    }
}
