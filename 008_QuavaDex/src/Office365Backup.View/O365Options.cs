/*
 * The first screen after sign-in, where the user picks backup or restore. Next stores that choice
 * in the static MessageClass.IsBackupMailBox flag and then raises eve_LoadNextControl, so the main
 * form can show the next screen. Backup is checked by default.
 */
using System;
using System.Windows.Forms;
using Office365Backup.Common;

namespace Office365Backup.View
{
    /// <summary>
    /// Options screen shown after sign-in: the user chooses Backup (Office 365 mailboxes to PST/EML)
    /// or Restore (PST files into Office 365 mailboxes), then goes on with Next.
    /// </summary>
    public class O365Options : UserControl
    {
        #region Variable Declaration

        /// <summary>Raised by Next, once MessageClass.IsBackupMailBox holds the choice.</summary>
        public delegate void LoadNextControl();
        /// <summary>
        /// With no subscriber, Next stores the choice and nothing else happens.
        /// </summary>
        public event LoadNextControl eve_LoadNextControl;

        internal string m_UserID = null;
        internal string m_Password = null;

        private Panel pnl_Header;
        private GroupBox grpBox_Options;
        internal RadioButton rdo_Backup;
        internal RadioButton rdo_Restore;
        internal Button btn_Next;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public O365Options()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Next: keeps the chosen operation and asks the main form for the next screen.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before the event is raised, because the screens loaded next, such as
                // AdvanceSettings, choose their layout from this flag.
                MessageClass.IsBackupMailBox = rdo_Backup.Checked;
                if (eve_LoadNextControl != null)
                    eve_LoadNextControl();
            }
            catch (Exception ex)
            {
                // An exception is logged and the user stays on this screen.
                MessageConst.m_ExceptionLogger.LogError("O365Options", "btn_Next_Click", ex);
            }
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnl_Header = new System.Windows.Forms.Panel();
            this.grpBox_Options = new System.Windows.Forms.GroupBox();
            this.rdo_Backup = new System.Windows.Forms.RadioButton();
            this.rdo_Restore = new System.Windows.Forms.RadioButton();
            this.btn_Next = new System.Windows.Forms.Button();
            this.grpBox_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Header
            // 
            this.pnl_Header.BackgroundImage = global::Office365Backup.Properties.Resources.header_office365_backup;
            this.pnl_Header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnl_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Header.Name = "pnl_Header";
            this.pnl_Header.Size = new System.Drawing.Size(792, 60);
            // 
            // grpBox_Options
            // 
            this.grpBox_Options.BackColor = System.Drawing.Color.Transparent;
            this.grpBox_Options.Controls.Add(this.rdo_Backup);
            this.grpBox_Options.Controls.Add(this.rdo_Restore);
            this.grpBox_Options.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.grpBox_Options.ForeColor = System.Drawing.Color.FromArgb(0, 78, 152);
            this.grpBox_Options.Location = new System.Drawing.Point(196, 170);
            this.grpBox_Options.Name = "grpBox_Options";
            this.grpBox_Options.Size = new System.Drawing.Size(400, 150);
            this.grpBox_Options.TabIndex = 0;
            this.grpBox_Options.TabStop = false;
            this.grpBox_Options.Text = "Select an operation";
            // 
            // rdo_Backup
            // 
            this.rdo_Backup.Checked = true;
            this.rdo_Backup.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rdo_Backup.Location = new System.Drawing.Point(30, 40);
            this.rdo_Backup.Name = "rdo_Backup";
            this.rdo_Backup.Size = new System.Drawing.Size(350, 24);
            this.rdo_Backup.TabIndex = 0;
            this.rdo_Backup.TabStop = true;
            this.rdo_Backup.Text = "Backup Office 365 mailboxes to PST / EML";
            // 
            // rdo_Restore
            // 
            this.rdo_Restore.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rdo_Restore.Location = new System.Drawing.Point(30, 90);
            this.rdo_Restore.Name = "rdo_Restore";
            this.rdo_Restore.Size = new System.Drawing.Size(350, 24);
            this.rdo_Restore.TabIndex = 1;
            this.rdo_Restore.Text = "Restore PST files into Office 365 mailboxes";
            // 
            // btn_Next
            // 
            this.btn_Next.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Next.Location = new System.Drawing.Point(680, 520);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(90, 30);
            this.btn_Next.TabIndex = 1;
            this.btn_Next.Text = "Next";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // O365Options
            // 
            this.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.grpBox_Options);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.pnl_Header);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "O365Options";
            this.Size = new System.Drawing.Size(792, 573);
            this.grpBox_Options.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
