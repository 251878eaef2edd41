/*
 * Shows the progress of a mailbox backup or restore and lets the user pause, resume, stop and then
 * close it. The report grid and destination link are internal, so other code can reach them. The
 * Pause and Stop buttons set the shared MessageClass.IsPause and MessageClass.IsStop flags. They
 * then raise evePause or eve_StopBackup from a BackgroundWorker so a subscriber can act on them.
 * Stop works in two steps: its first use, after a confirmation, stops the run and relabels the
 * button Close, and its next use raises eveCloseApp, the same handler that FormClosing asks
 * whether the window may close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Office365Backup.Common;
using System.Windows.Forms;

namespace Office365Backup.View
{
    /// <summary>
    /// ControlBox is switched off in InitializeComponent, so the title bar has no close button and
    /// closing goes through btn_Stop and the FormClosing check.
    /// </summary>
    public class ProgressWindow : DevComponents.DotNetBar.Metro.MetroForm
    {
        internal string m_DestinationFolderPath;
        /// <summary>
        /// Set by bgStopWorker_DoWork when Stop is clicked while the button reads Close;
        /// bgStopWorker_RunWorkerCompleted then raises eveCloseApp.
        /// </summary>
        internal bool m_Isclose;
        /// <summary>
        /// Compared with the text in column 0 of each grid row on resume, to find the row whose
        /// column 4 gets the loading image back.
        /// </summary>
        internal string m_StrExecutingUserID;
        /// <summary>
        /// While true, bgPauseworker_RunWorkerCompleted leaves btn_Pause disabled and does not hide
        /// the spinner.
        /// </summary>
        internal bool m_BackupComplted;
        /// <summary>
        /// Replaced by a new worker on every Pause or Resume click.
        /// </summary>
        private BackgroundWorker bgPauseworker;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnl_Bottom;
        private System.Windows.Forms.Panel pnl_Middle;
        private System.Windows.Forms.Panel pnl_top;
        internal System.Windows.Forms.DataGridView dgView_Report;
        private System.Windows.Forms.Label lbl_status;
        internal System.Windows.Forms.LinkLabel lnkLbl_Destination;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBox1;
        internal System.Windows.Forms.Button btn_Stop;
        internal System.Windows.Forms.Button btn_Pause;
        private System.Windows.Forms.Label lblStatus;
        internal System.Windows.Forms.Label lblStatus1;
        private System.Windows.Forms.PictureBox pictureBox2;
        internal System.Windows.Forms.Label lbl_DestPath;
        /// <summary>
        /// Progress window
        /// </summary>
        public ProgressWindow()
        {
            // Must run first, since the statements below set properties on controls it creates.
            InitializeComponent();
            
            this.Text = MessageClass.CompanyName + ' ' + MessageClass.ProductName;
            this.CenterToParent();
            btn_Pause.ForeColor = Color.FromArgb(255, 128, 0);
            btn_Stop.ForeColor = Color.FromArgb(255, 128, 0);
            lbl_DestPath.ForeColor = System.Drawing.SystemColors.Desktop;
            // The status starts as Downloading in backup mode and Restoring otherwise, keyed on
            // MessageClass.IsBackupMailBox as it reads at construction.
            lblStatus1.Text = "Downloading";
            if (!MessageClass.IsBackupMailBox) lblStatus1.Text = "Restoring";           
        }
        /// <summary>
        /// is event for backup stop
        /// </summary>
        internal event StopBackup eve_StopBackup;

        /// <summary>
        /// is event for backup pause
        /// </summary>
        internal event pauseBackup evePause;

        /// <summary>
        /// Raised when the window should close; in FormClosing a false return cancels the close,
        /// while after a Stop click the return value is ignored.
        /// </summary>
        internal event CloseApp eveCloseApp;

        /// <summary>
        /// CloseApp returns a bool only so FormClosing can use it as a veto.
        /// </summary>
        internal delegate bool CloseApp();
        internal delegate void StopBackup();
        internal delegate void pauseBackup();
        
        /// <summary>
        /// Handles both button states: while it reads Stop it confirms and flags the stop, and
        /// while it reads Close it only starts the close path; both paths then run the same worker.
        /// </summary>
        private void btn_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dlremove;
                // Only the Stop caption asks for confirmation and sets the flag; the wording
                // depends on whether a backup or a restore is running.
                if (btn_Stop.Text == "Stop")
                {
                    if (MessageClass.IsBackupMailBox)
                    {
                        dlremove = MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_STOP_BACKUP, MessageClass.Choice.YESNO, MessageClass.IconType.QUESTION);
                        // A No or Cancel answer returns here, so the run continues and no worker
                        // is started.
                        if (DialogResult.No == dlremove || DialogResult.Cancel == dlremove)
                        {
                            return;
                        }
                    }
                    else
                    {
                        dlremove = MessageClass.ShowAlert(MessageClass.ProductName,CommonClass.MESSAGE_STOP_RESTORE,MessageClass.Choice.YESNO, MessageClass.IconType.QUESTION);
                        if (DialogResult.No == dlremove || DialogResult.Cancel == dlremove)
                        {
                            return;
                        }
                    }
                    // Pause is disabled so btn_Pause_Click cannot clear IsStop again while the
                    // stop is in progress.
                    btn_Pause.Enabled = false;
                    MessageClass.IsStop = true;
                }
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.ProgressChanged -= new ProgressChangedEventHandler(bgStopWorker_ProgressChanged);
                bgw.DoWork -= new DoWorkEventHandler(bgStopWorker_DoWork);
                bgw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgStopWorker_RunWorkerCompleted);
                bgw.ProgressChanged += new ProgressChangedEventHandler(bgStopWorker_ProgressChanged);
                bgw.DoWork += new DoWorkEventHandler(bgStopWorker_DoWork);
                bgw.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bgStopWorker_RunWorkerCompleted);
                bgw.WorkerReportsProgress = true;
                // Called before RunWorkerAsync, so bgStopWorker_ProgressChanged shows the spinner
                // and disables Stop before the stop work begins.
                bgw.ReportProgress(0);
                bgw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Stop_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Stop_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs after the stop or close work. It re-enables Stop, hides the spinner and keeps Pause
        /// disabled on both paths.
        /// </summary>
        private void bgStopWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                btn_Stop.Enabled = true;
                pictureBox1.Visible = false;
                btn_Pause.Enabled = false;
                // Close path: the button already read Close and DoWork set m_Isclose, so the close
                // handler is asked to end the app.
                if (btn_Stop.Text == "Close" && m_Isclose)
                {
                    if (eveCloseApp != null ) eveCloseApp.Invoke();   
                }
                // After a confirmed stop the button becomes Close, so the next click takes the
                // close path instead of stopping again.
                if (btn_Stop.Text == "Stop" && MessageClass.IsStop) btn_Stop.Text = "Close";
                lblStatus1.Text = "Process Stopped.";
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgStopWorker_RunWorkerCompleted()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgStopWorker_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void bgStopWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread, so eve_StopBackup subscribers keep the window
                // responsive while they stop the work. The event fires only for a confirmed stop;
                // the Close caption just marks the window for closing.
                if (btn_Stop.Text == "Stop")
                {
                    if (MessageClass.IsStop)
                    {
                        if (eve_StopBackup != null) eve_StopBackup.Invoke();
                    }
                }
                else m_Isclose = true;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Stop_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Stop_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only the Stop path shows the spinner and disables the button; on the Close path Stop
        /// stays enabled.
        /// </summary>
        private void bgStopWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (btn_Stop.Text == "Stop")
                {
                    pictureBox1.Visible = true;
                    btn_Stop.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgStopWorker_ProgressChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgStopWorker_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Toggles between pause and resume on the shared flags, then raises evePause from a worker
        /// so the subscriber sees the new state.
        /// </summary>
        private void btn_Pause_Click(object sender, EventArgs e)
        {
            try
            {                
                // Pausing sets IsStop as well as IsPause, and resuming clears both, so the work
                // sees a pause the same way as a stop.
                if (!MessageClass.IsPause)
                {
                    MessageClass.IsPause = true;
                    MessageClass.IsStop = true;
                    lblStatus1.Text = "Paused";
                }
                else
                {
                    // Resume is refused without changing flags, label or button when the DNS check
                    // fails, so the user can simply click again.
                    if (!InternetConnection()) return;                   
                    MessageClass.IsPause = false;
                    MessageClass.IsStop = false;
                    lblStatus1.Text = "Downloading";
                }
                bgPauseworker = new BackgroundWorker();
                bgPauseworker.DoWork -= new DoWorkEventHandler(bgPauseworker_DoWork);
                bgPauseworker.ProgressChanged -= new ProgressChangedEventHandler(bgPauseworker_ProgressChanged);
                bgPauseworker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgPauseworker_RunWorkerCompleted);
                bgPauseworker.DoWork += new DoWorkEventHandler(bgPauseworker_DoWork);
                bgPauseworker.ProgressChanged += new ProgressChangedEventHandler(bgPauseworker_ProgressChanged);
                bgPauseworker.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bgPauseworker_RunWorkerCompleted);
                bgPauseworker.WorkerReportsProgress = true;
                bgPauseworker.WorkerSupportsCancellation = true;
                // As with Stop, this runs bgPauseworker_ProgressChanged before the worker starts,
                // so the button and spinner update at once.
                bgPauseworker.ReportProgress(0);
                bgPauseworker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Pause_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "btn_Pause_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs once the evePause subscribers return; the caption follows IsPause, so a pause
        /// leaves the button reading Resume and a resume leaves it reading Pause.
        /// </summary>
        private void bgPauseworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (MessageClass.IsPause)
                {
                    btn_Pause.Text = "Resume";
                }
                else
                {
                    btn_Pause.Text = "Pause";
                }
                // After completion the button stays disabled, so the user cannot resume finished
                // work.
                if (!m_BackupComplted)
                {
                    btn_Pause.Enabled = true;
                    pictureBox1.Visible = false;
                }                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_RunWorkerCompleted()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void bgPauseworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {                
                // While pausing, Pause is disabled and the spinner is shown until
                // bgPauseworker_RunWorkerCompleted restores them.
                if (MessageClass.IsPause)
                {
                    btn_Pause.Enabled = false;
                    pictureBox1.Visible = true;
                }
                else
                {
                    // On resume the executing user's row gets the loading animation again: the
                    // resource is saved as GIF bytes and written to column 4 of the first row
                    // whose column 0 matches m_StrExecutingUserID.
                    Image img = Properties.Resources.loading;                    
                    MemoryStream ms = new MemoryStream();
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                    byte[] btImage = ms.ToArray();
                    foreach (DataGridViewRow dr in dgView_Report.Rows)
                    {
                        try
                        {
                            // A row with a null or missing cell throws here and the empty catch
                            // skips it, so the search moves on to the next row.
                            if (dr.Cells[0].Value.ToString() == m_StrExecutingUserID)
                            {
                                dr.Cells[4].Value = btImage;
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    btn_Pause.Text = "Pause";
                    btn_Pause.Enabled = true;
                }                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_ProgressChanged()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only if the host named by the InternetCheckHost app setting, or a fixed
        /// default when that setting is absent, resolves through DNS; any lookup failure gives
        /// false.
        /// </summary>
        private bool InternetConnection()
        {
            try
            {
                System.Net.IPHostEntry objIPHE = System.Net.Dns.GetHostEntry(System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.google.com");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Raised for both pause and resume with no arguments, so subscribers can tell the
        /// direction only from IsPause and IsStop, which are set before this runs.
        /// </summary>
        private void bgPauseworker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (evePause != null) evePause.Invoke();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_DoWork()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "bgPauseworker_DoWork", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void lnkLbl_Destination_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Shows the full destination path, which may be longer than the fixed-width link
                // label can display.
                toolTip.Show(lnkLbl_Destination.Text, lnkLbl_Destination);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_MouseEnter()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_MouseEnter", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void lnkLbl_Destination_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                toolTip.Hide(lnkLbl_Destination);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_MouseLeave()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_MouseLeave", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void lnkLbl_Destination_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the displayed destination path to MessageClass.OpenLink.
                MessageClass.OpenLink(lnkLbl_Destination.Text);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_Click()::", ex);
                MessageConst.m_ExceptionLogger.LogError("ProgressWindow", "lnkLbl_Destination_Click", "Stack Trace :: " + ex.StackTrace);
            }
        }

        private void ProgressWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // eveCloseApp acts as a veto: a false return cancels the close, and with no
                // subscriber, or if the subscriber throws, the form closes.
                if (eveCloseApp != null) if (!eveCloseApp.Invoke()) e.Cancel = true;
            }
            catch (Exception)
            {
            }
        }

        private void pnl_Bottom_Paint(object sender, PaintEventArgs e)
        {

        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip, before the base form disposes its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row table. The bottom row is a fixed 122 pixels for the buttons and
        /// status, and the rest is split about 8 to 92 percent between a plain top strip and the
        /// report grid. Both picture boxes start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressWindow));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblStatus1 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lnkLbl_Destination = new System.Windows.Forms.LinkLabel();
            this.lbl_DestPath = new System.Windows.Forms.Label();
            this.lbl_status = new System.Windows.Forms.Label();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.btn_Pause = new System.Windows.Forms.Button();
            this.pnl_Middle = new System.Windows.Forms.Panel();
            this.dgView_Report = new System.Windows.Forms.DataGridView();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnl_Middle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView_Report)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.pnl_Bottom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnl_Middle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnl_top, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.98722F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.01278F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 122F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(678, 383);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.pnl_Bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Bottom.BackgroundImage")));
            this.pnl_Bottom.Controls.Add(this.pictureBox2);
            this.pnl_Bottom.Controls.Add(this.lblStatus1);
            this.pnl_Bottom.Controls.Add(this.lblStatus);
            this.pnl_Bottom.Controls.Add(this.pictureBox1);
            this.pnl_Bottom.Controls.Add(this.lnkLbl_Destination);
            this.pnl_Bottom.Controls.Add(this.lbl_DestPath);
            this.pnl_Bottom.Controls.Add(this.lbl_status);
            this.pnl_Bottom.Controls.Add(this.btn_Stop);
            this.pnl_Bottom.Controls.Add(this.btn_Pause);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Bottom.ForeColor = System.Drawing.Color.Black;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 260);
            this.pnl_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(678, 123);
            this.pnl_Bottom.TabIndex = 2;
            this.pnl_Bottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Bottom_Paint);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox2.Image = Properties.Resources.loadding;
            this.pictureBox2.Location = new System.Drawing.Point(6, 68);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 19);
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // lblStatus1
            // 
            this.lblStatus1.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus1.Location = new System.Drawing.Point(44, 103);
            this.lblStatus1.Name = "lblStatus1";
            this.lblStatus1.Size = new System.Drawing.Size(157, 13);
            this.lblStatus1.TabIndex = 11;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(5, 103);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(40, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Status:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(470, 71);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 37);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // lnkLbl_Destination
            // 
            this.lnkLbl_Destination.BackColor = System.Drawing.Color.Transparent;
            this.lnkLbl_Destination.Location = new System.Drawing.Point(24, 26);
            this.lnkLbl_Destination.Name = "lnkLbl_Destination";
            this.lnkLbl_Destination.Size = new System.Drawing.Size(629, 23);
            this.lnkLbl_Destination.TabIndex = 9;
            this.lnkLbl_Destination.Click += new System.EventHandler(this.lnkLbl_Destination_Click);
            this.lnkLbl_Destination.MouseEnter += new System.EventHandler(this.lnkLbl_Destination_MouseEnter);
            this.lnkLbl_Destination.MouseLeave += new System.EventHandler(this.lnkLbl_Destination_MouseLeave);
            // 
            // lbl_DestPath
            // 
            this.lbl_DestPath.BackColor = System.Drawing.Color.Transparent;
            this.lbl_DestPath.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_DestPath.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbl_DestPath.Location = new System.Drawing.Point(5, 3);
            this.lbl_DestPath.Name = "lbl_DestPath";
            this.lbl_DestPath.Size = new System.Drawing.Size(178, 23);
            this.lbl_DestPath.TabIndex = 8;
            this.lbl_DestPath.Text = "Destination Folder Path:";
            // 
            // lbl_status
            // 
            this.lbl_status.BackColor = System.Drawing.Color.Transparent;
            this.lbl_status.Location = new System.Drawing.Point(5, 52);
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(185, 13);
            this.lbl_status.TabIndex = 7;
            // 
            // btn_Stop
            // 
            this.btn_Stop.BackColor = System.Drawing.Color.White;
            this.btn_Stop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Stop.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Stop.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btn_Stop.Location = new System.Drawing.Point(358, 69);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(100, 39);
            this.btn_Stop.TabIndex = 5;
            this.btn_Stop.Text = "Stop";
            this.btn_Stop.UseVisualStyleBackColor = false;
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // btn_Pause
            // 
            this.btn_Pause.BackColor = System.Drawing.Color.White;
            this.btn_Pause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Pause.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Pause.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btn_Pause.Location = new System.Drawing.Point(218, 69);
            this.btn_Pause.Name = "btn_Pause";
            this.btn_Pause.Size = new System.Drawing.Size(100, 39);
            this.btn_Pause.TabIndex = 6;
            this.btn_Pause.Text = "Pause";
            this.btn_Pause.UseVisualStyleBackColor = false;
            this.btn_Pause.Click += new System.EventHandler(this.btn_Pause_Click);
            // 
            // pnl_Middle
            // 
            this.pnl_Middle.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.pnl_Middle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Middle.BackgroundImage")));
            this.pnl_Middle.Controls.Add(this.dgView_Report);
            this.pnl_Middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Middle.ForeColor = System.Drawing.Color.Black;
            this.pnl_Middle.Location = new System.Drawing.Point(0, 20);
            this.pnl_Middle.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Middle.Name = "pnl_Middle";
            this.pnl_Middle.Size = new System.Drawing.Size(678, 240);
            this.pnl_Middle.TabIndex = 1;
            // 
            // dgView_Report
            // 
            this.dgView_Report.AllowUserToAddRows = false;
            this.dgView_Report.AllowUserToDeleteRows = false;
            this.dgView_Report.AllowUserToResizeRows = false;
            this.dgView_Report.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgView_Report.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgView_Report.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView_Report.Location = new System.Drawing.Point(1, 11);
            this.dgView_Report.Margin = new System.Windows.Forms.Padding(7);
            this.dgView_Report.Name = "dgView_Report";
            this.dgView_Report.RowHeadersVisible = false;
            this.dgView_Report.Size = new System.Drawing.Size(675, 214);
            this.dgView_Report.TabIndex = 1;
            // 
            // pnl_top
            // 
            this.pnl_top.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.pnl_top.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_top.BackgroundImage")));
            this.pnl_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_top.ForeColor = System.Drawing.Color.Black;
            this.pnl_top.Location = new System.Drawing.Point(0, 0);
            this.pnl_top.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_top.Name = "pnl_top";
            this.pnl_top.Size = new System.Drawing.Size(678, 20);
            this.pnl_top.TabIndex = 0;
            // 
            // ProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 383);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressWindow_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnl_Middle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgView_Report)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
