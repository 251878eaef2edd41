/*
 * A dialog that collects the options for one backup or restore run. The constructor fills the
 * naming list from the enum, gives row 1 of the table room for a restore filter control when not
 * in backup mode, and then lets the presenter apply saved settings. Start checks that at least one
 * category is chosen and that the date range is in order. It then writes the per-run fields of
 * m_ObjBackupParam and the static OperationParam flags, and closes the window. The EML and
 * date-filter handlers keep the controls that depend on them enabled or disabled to match.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;

namespace Office365Backup.View
{
    /// <summary>
    /// Settings of a backup or restore, asked before it starts: output format (PST/EML), naming convention
    /// and categories (backup; in panel "pnlFormat"), the restore filter control (added by the restore screen
    /// into row 1 of tblPanlMain) and the date filter. Start fills m_ObjBackupParam and the static flags of
    /// OperationParam; Cancel or closing leaves startOperation false.
    /// </summary>
    public class AdvanceSettings : Form
    {
        #region Variable Declaration

        /// <summary>
        /// Height of table row 0 (the format panel) as the designer sets it; the constructor
        /// subtracts it from the window height when that row is hidden.
        /// </summary>
        private const int FORMAT_ROW_HEIGHT = 120;
        /// <summary>
        /// Height given to row 1 in restore mode, where the restore screen adds its filter control.
        /// </summary>
        private const int RESTORE_FILTER_ROW_HEIGHT = 277;

        /// <summary>
        /// Read by the caller once the dialog closes; replaced with a new instance in the
        /// constructor.
        /// </summary>
        internal OperationParam m_ObjBackupParam = null;

        internal TableLayoutPanel tblPanlMain;
        private Panel pnlFormat;
        private Label lbl_Format;
        internal RadioButton rdoBtn_PST;
        internal RadioButton rdobtn_EML;
        private Label lbl_NamingConv;
        internal ComboBox comBOX_NamingConv;
        private Label lbl_Category;
        internal CheckBox chkbox_Mails;
        internal CheckBox chkBox_Cal;
        internal CheckBox chkBox_Contact;
        private Panel pnlDateFilter;
        internal Label lbl_datefilter;
        internal CheckBox ChkBox_DTfilter;
        private Label lbl_From;
        internal DateTimePicker dtTimePick_From;
        private Label lbl_To;
        internal DateTimePicker dtTimePick_To;
        private Panel pnlButtons;
        private Button btn_Start;
        private Button btn_Cancel;

        #endregion

        /// <summary>
        /// Constructor: fills the naming conventions, sizes the rows for backup or restore and applies the
        /// settings of the configuration file.
        /// </summary>
        public AdvanceSettings()
        {
            InitializeComponent();
            m_ObjBackupParam = new OperationParam();
            // Enum.GetNames orders names by their underlying values, so the SelectedIndex saved at
            // Start is a position in that order.
            comBOX_NamingConv.Items.AddRange(Enum.GetNames(typeof(OperationParam.NamingConvention)));

            if (!MessageClass.IsBackupMailBox)
            {
                tblPanlMain.RowStyles[0].Height = 0;
                tblPanlMain.RowStyles[1].Height = RESTORE_FILTER_ROW_HEIGHT;
                // With the designer height of 250 the window becomes 250 - 120 + 277 = 407 high,
                // so the added filter row fits without squeezing the date filter and button rows.
                ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - FORMAT_ROW_HEIGHT + RESTORE_FILTER_ROW_HEIGHT);
            }
            // Runs last, after the naming list is filled and the rows are sized.
            new SysAdvSettingsPresenter(this).readSettingsFromConfig();
        }

        #region Events

        /// <summary>
        /// Start: checks the choice, fills the operation parameters and closes the window.
        /// </summary>
        private void btn_Start_Click(object sender, EventArgs e)
        {
            try
            {
                // Null unless the restore screen has already added the filter control to the
                // table; only the restore branch reads it.
                RestoreFilterControl l_objFilter = tblPanlMain.Controls.OfType<RestoreFilterControl>().FirstOrDefault();
                // Task and journal default to false because the backup layout has no boxes for
                // them.
                bool l_bIsEmails, l_bIsCalendar, l_bIsContacts, l_bIsTask = false, l_bIsJournals = false;
                if (MessageClass.IsBackupMailBox)
                {
                    l_bIsEmails = chkbox_Mails.Checked;
                    l_bIsCalendar = chkBox_Cal.Checked;
                    l_bIsContacts = chkBox_Contact.Checked;
                }
                else
                {
                    l_bIsEmails = l_objFilter.chk_Mails.Checked;
                    l_bIsCalendar = l_objFilter.chk_Cal.Checked;
                    l_bIsContacts = l_objFilter.chk_Contact.Checked;
                    l_bIsTask = l_objFilter.chk_Task.Checked;
                    l_bIsJournals = l_objFilter.chk_Journal.Checked;
                }

                // If every box is unchecked, an alert is shown and the dialog stays open with
                // nothing written.
                if (!(l_bIsEmails || l_bIsCalendar || l_bIsContacts || l_bIsTask || l_bIsJournals))
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_CATAGORY, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }
                // Only the date parts are compared, so From and To on the same day pass whatever
                // their times; From 5 March with To 4 March is rejected.
                if (ChkBox_DTfilter.Checked && dtTimePick_From.Value.Date > dtTimePick_To.Value.Date)
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_DATE_VALIDATION, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }

                m_ObjBackupParam.BackupOption = rdoBtn_PST.Checked ? OperationParam.WriterType.PST : OperationParam.WriterType.EML;
                m_ObjBackupParam.selectedIndex = comBOX_NamingConv.SelectedIndex;
                // With the filter off, fromDate and todate are not touched and keep whatever
                // values they already had.
                if (ChkBox_DTfilter.Checked)
                {
                    m_ObjBackupParam.fromDate = dtTimePick_From.Value.Date;
                    m_ObjBackupParam.todate = dtTimePick_To.Value.Date;
                }
                m_ObjBackupParam.startOperation = true;

                // Static flags shared across the program, so the operation that follows reads
                // these rather than the instance.
                OperationParam.IsDateFilter = ChkBox_DTfilter.Checked;
                OperationParam.IsEmails = l_bIsEmails;
                OperationParam.IsCalendar = l_bIsCalendar;
                OperationParam.IsContacts = l_bIsContacts;
                // Task, journal and folder-hierarchy flags are set only for a restore; a backup
                // leaves their earlier values in place.
                if (!MessageClass.IsBackupMailBox)
                {
                    OperationParam.IsTask = l_bIsTask;
                    OperationParam.IsJournals = l_bIsJournals;
                    // Found by name, searching nested children of the filter control.
                    OperationParam.IsFolderHierarchy = ((CheckBox)l_objFilter.Controls.Find("chk_FoldHirerchy", true)[0]).Checked;
                }
                Close();
            }
            catch (Exception ex)
            {
                // The error is logged and the dialog is left open.
                MessageConst.m_ExceptionLogger.LogError("AdvanceSettings", "btn_Start_Click", ex);
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// EML holds mails only: the naming convention applies, calendar and contacts do not.
        /// </summary>
        private void rdobtn_EML_CheckedChanged(object sender, EventArgs e)
        {
            comBOX_NamingConv.Enabled = rdobtn_EML.Checked;
            // Going back to PST enables the boxes again but leaves them unchecked.
            chkBox_Cal.Enabled = chkBox_Contact.Enabled = !rdobtn_EML.Checked;
            if (rdobtn_EML.Checked)
                chkBox_Cal.Checked = chkBox_Contact.Checked = false;
        }

        private void ChkBox_DTfilter_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts both pickers disabled, matching the unchecked filter box.
            dtTimePick_From.Enabled = dtTimePick_To.Enabled = ChkBox_DTfilter.Checked;
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tblPanlMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFormat = new System.Windows.Forms.Panel();
            this.lbl_Format = new System.Windows.Forms.Label();
            this.rdoBtn_PST = new System.Windows.Forms.RadioButton();
            this.rdobtn_EML = new System.Windows.Forms.RadioButton();
            this.lbl_NamingConv = new System.Windows.Forms.Label();
            this.comBOX_NamingConv = new System.Windows.Forms.ComboBox();
            this.lbl_Category = new System.Windows.Forms.Label();
            this.chkbox_Mails = new System.Windows.Forms.CheckBox();
            this.chkBox_Cal = new System.Windows.Forms.CheckBox();
            this.chkBox_Contact = new System.Windows.Forms.CheckBox();
            this.pnlDateFilter = new System.Windows.Forms.Panel();
            this.lbl_datefilter = new System.Windows.Forms.Label();
            this.ChkBox_DTfilter = new System.Windows.Forms.CheckBox();
            this.lbl_From = new System.Windows.Forms.Label();
            this.dtTimePick_From = new System.Windows.Forms.DateTimePicker();
            this.lbl_To = new System.Windows.Forms.Label();
            this.dtTimePick_To = new System.Windows.Forms.DateTimePicker();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btn_Start = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tblPanlMain.SuspendLayout();
            this.pnlFormat.SuspendLayout();
            this.pnlDateFilter.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblPanlMain
            // 
            this.tblPanlMain.BackColor = System.Drawing.Color.Transparent;
            this.tblPanlMain.ColumnCount = 1;
            this.tblPanlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanlMain.Controls.Add(this.pnlFormat, 0, 0);
            this.tblPanlMain.Controls.Add(this.pnlDateFilter, 0, 2);
            this.tblPanlMain.Controls.Add(this.pnlButtons, 0, 3);
            this.tblPanlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPanlMain.Name = "tblPanlMain";
            this.tblPanlMain.RowCount = 4;
            this.tblPanlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, FORMAT_ROW_HEIGHT));
            this.tblPanlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tblPanlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tblPanlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblPanlMain.Size = new System.Drawing.Size(445, 250);
            this.tblPanlMain.TabIndex = 0;
            // 
            // pnlFormat
            // 
            this.pnlFormat.Controls.Add(this.lbl_Format);
            this.pnlFormat.Controls.Add(this.rdoBtn_PST);
            this.pnlFormat.Controls.Add(this.rdobtn_EML);
            this.pnlFormat.Controls.Add(this.lbl_NamingConv);
            this.pnlFormat.Controls.Add(this.comBOX_NamingConv);
            this.pnlFormat.Controls.Add(this.lbl_Category);
            this.pnlFormat.Controls.Add(this.chkbox_Mails);
            this.pnlFormat.Controls.Add(this.chkBox_Cal);
            this.pnlFormat.Controls.Add(this.chkBox_Contact);
            this.pnlFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFormat.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFormat.Name = "pnlFormat";
            this.pnlFormat.TabIndex = 0;
            // 
            // lbl_Format
            // 
            this.lbl_Format.Location = new System.Drawing.Point(12, 14);
            this.lbl_Format.Name = "lbl_Format";
            this.lbl_Format.Size = new System.Drawing.Size(120, 20);
            this.lbl_Format.Text = "Output Format :";
            // 
            // rdoBtn_PST
            // 
            this.rdoBtn_PST.Checked = true;
            this.rdoBtn_PST.Location = new System.Drawing.Point(140, 12);
            this.rdoBtn_PST.Name = "rdoBtn_PST";
            this.rdoBtn_PST.Size = new System.Drawing.Size(70, 22);
            this.rdoBtn_PST.TabIndex = 0;
            this.rdoBtn_PST.TabStop = true;
            this.rdoBtn_PST.Text = "PST";
            // 
            // rdobtn_EML
            // 
            this.rdobtn_EML.Location = new System.Drawing.Point(220, 12);
            this.rdobtn_EML.Name = "rdobtn_EML";
            this.rdobtn_EML.Size = new System.Drawing.Size(70, 22);
            this.rdobtn_EML.TabIndex = 1;
            this.rdobtn_EML.Text = "EML";
            this.rdobtn_EML.CheckedChanged += new System.EventHandler(this.rdobtn_EML_CheckedChanged);
            // 
            // lbl_NamingConv
            // 
            this.lbl_NamingConv.Location = new System.Drawing.Point(12, 50);
            this.lbl_NamingConv.Name = "lbl_NamingConv";
            this.lbl_NamingConv.Size = new System.Drawing.Size(120, 20);
            this.lbl_NamingConv.Text = "Naming Convention :";
            // 
            // comBOX_NamingConv
            // 
            this.comBOX_NamingConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBOX_NamingConv.Enabled = false;
            this.comBOX_NamingConv.Location = new System.Drawing.Point(140, 47);
            this.comBOX_NamingConv.Name = "comBOX_NamingConv";
            this.comBOX_NamingConv.Size = new System.Drawing.Size(280, 21);
            this.comBOX_NamingConv.TabIndex = 2;
            // 
            // lbl_Category
            // 
            this.lbl_Category.Location = new System.Drawing.Point(12, 88);
            this.lbl_Category.Name = "lbl_Category";
            this.lbl_Category.Size = new System.Drawing.Size(120, 20);
            this.lbl_Category.Text = "Categories :";
            // 
            // chkbox_Mails
            // 
            this.chkbox_Mails.Checked = true;
            this.chkbox_Mails.Location = new System.Drawing.Point(140, 86);
            this.chkbox_Mails.Name = "chkbox_Mails";
            this.chkbox_Mails.Size = new System.Drawing.Size(75, 22);
            this.chkbox_Mails.TabIndex = 3;
            this.chkbox_Mails.Text = "Mails";
            // 
            // chkBox_Cal
            // 
            this.chkBox_Cal.Checked = true;
            this.chkBox_Cal.Location = new System.Drawing.Point(220, 86);
            this.chkBox_Cal.Name = "chkBox_Cal";
            this.chkBox_Cal.Size = new System.Drawing.Size(90, 22);
            this.chkBox_Cal.TabIndex = 4;
            this.chkBox_Cal.Text = "Calendar";
            // 
            // chkBox_Contact
            // 
            this.chkBox_Contact.Checked = true;
            this.chkBox_Contact.Location = new System.Drawing.Point(320, 86);
            this.chkBox_Contact.Name = "chkBox_Contact";
            this.chkBox_Contact.Size = new System.Drawing.Size(90, 22);
            this.chkBox_Contact.TabIndex = 5;
            this.chkBox_Contact.Text = "Contacts";
            // 
            // pnlDateFilter
            // 
            this.pnlDateFilter.Controls.Add(this.lbl_datefilter);
            this.pnlDateFilter.Controls.Add(this.ChkBox_DTfilter);
            this.pnlDateFilter.Controls.Add(this.lbl_From);
            this.pnlDateFilter.Controls.Add(this.dtTimePick_From);
            this.pnlDateFilter.Controls.Add(this.lbl_To);
            this.pnlDateFilter.Controls.Add(this.dtTimePick_To);
            this.pnlDateFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDateFilter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDateFilter.Name = "pnlDateFilter";
            this.pnlDateFilter.TabIndex = 1;
            // 
            // lbl_datefilter
            // 
            this.lbl_datefilter.Location = new System.Drawing.Point(12, 12);
            this.lbl_datefilter.Name = "lbl_datefilter";
            this.lbl_datefilter.Size = new System.Drawing.Size(120, 20);
            this.lbl_datefilter.Text = "Date Filter :";
            // 
            // ChkBox_DTfilter
            // 
            this.ChkBox_DTfilter.Location = new System.Drawing.Point(140, 10);
            this.ChkBox_DTfilter.Name = "ChkBox_DTfilter";
            this.ChkBox_DTfilter.Size = new System.Drawing.Size(200, 22);
            this.ChkBox_DTfilter.TabIndex = 0;
            this.ChkBox_DTfilter.Text = "Apply date filter";
            this.ChkBox_DTfilter.CheckedChanged += new System.EventHandler(this.ChkBox_DTfilter_CheckedChanged);
            // 
            // lbl_From
            // 
            this.lbl_From.Location = new System.Drawing.Point(12, 46);
            this.lbl_From.Name = "lbl_From";
            this.lbl_From.Size = new System.Drawing.Size(40, 20);
            this.lbl_From.Text = "From :";
            // 
            // dtTimePick_From
            // 
            this.dtTimePick_From.Enabled = false;
            this.dtTimePick_From.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTimePick_From.Location = new System.Drawing.Point(60, 43);
            this.dtTimePick_From.Name = "dtTimePick_From";
            this.dtTimePick_From.Size = new System.Drawing.Size(140, 21);
            this.dtTimePick_From.TabIndex = 1;
            // 
            // lbl_To
            // 
            this.lbl_To.Location = new System.Drawing.Point(230, 46);
            this.lbl_To.Name = "lbl_To";
            this.lbl_To.Size = new System.Drawing.Size(30, 20);
            this.lbl_To.Text = "To :";
            // 
            // dtTimePick_To
            // 
            this.dtTimePick_To.Enabled = false;
            this.dtTimePick_To.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTimePick_To.Location = new System.Drawing.Point(270, 43);
            this.dtTimePick_To.Name = "dtTimePick_To";
            this.dtTimePick_To.Size = new System.Drawing.Size(140, 21);
            this.dtTimePick_To.TabIndex = 2;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btn_Start);
            this.pnlButtons.Controls.Add(this.btn_Cancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.TabIndex = 2;
            // 
            // btn_Start
            // 
            this.btn_Start.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Start.Location = new System.Drawing.Point(235, 10);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(90, 30);
            this.btn_Start.TabIndex = 0;
            this.btn_Start.Text = "Start";
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Cancel.Location = new System.Drawing.Point(335, 10);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 30);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // AdvanceSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(445, 250);
            this.Controls.Add(this.tblPanlMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvanceSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Advance Settings";
            this.tblPanlMain.ResumeLayout(false);
            this.pnlFormat.ResumeLayout(false);
            this.pnlDateFilter.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
