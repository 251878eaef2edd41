/*
 * Shows a fixed welcome dialog with a logo, plus the product name and version from MessageClass.
 * It closes on Continue (also Enter, as AcceptButton) or when a Windows Forms timer fires,
 * whichever comes first. The timer starts in the constructor, stops in FormClosed, and lives in
 * the components container that Dispose frees.
 */
using System;
using System.Windows.Forms;

namespace Office365Backup.View
{
    /// <summary>
    /// Welcome window shown before the main window on every start but the first. It closes itself
    /// on Continue or after a few seconds, so an unattended start goes on.
    /// </summary>
    public class SysLoginScreen : Form
    {
        #region Variable Declaration

        private const int AUTO_CLOSE_MILLISECONDS = 5000;

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictBox_Logo;
        private Label lbl_ProductName;
        private Label lbl_Version;
        private Button btn_Continue;
        private Timer tmr_Close;

        #endregion

        /// <summary>
        /// Constructor: shows the product name and version and starts the closing timer.
        /// </summary>
        public SysLoginScreen()
        {
            InitializeComponent();
            lbl_ProductName.Text = MessageClass.CompanyName + " " + MessageClass.ProductName;
            lbl_Version.Text = "Version " + MessageClass.ProductVersion;
            // At 5000 ms the window closes itself five seconds after Start here, not after Show,
            // even if nobody clicks.
            tmr_Close.Interval = AUTO_CLOSE_MILLISECONDS;
            tmr_Close.Start();
        }

        #region Events

        private void btn_Continue_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tmr_Close_Tick(object sender, EventArgs e)
        {
            Close();
        }

        private void SysLoginScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer so it no longer ticks once the window is closed, whichever way the
            // close happened.
            tmr_Close.Stop();
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictBox_Logo = new System.Windows.Forms.PictureBox();
            this.lbl_ProductName = new System.Windows.Forms.Label();
            this.lbl_Version = new System.Windows.Forms.Label();
            this.btn_Continue = new System.Windows.Forms.Button();
            this.tmr_Close = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictBox_Logo
            // 
            this.pictBox_Logo.Image = global::Office365Backup.Properties.Resources.prinovex;
            this.pictBox_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pictBox_Logo.Location = new System.Drawing.Point(0, 20);
            this.pictBox_Logo.Name = "pictBox_Logo";
            this.pictBox_Logo.Size = new System.Drawing.Size(420, 70);
            this.pictBox_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictBox_Logo.TabStop = false;
            // 
            // lbl_ProductName
            // 
            this.lbl_ProductName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbl_ProductName.ForeColor = System.Drawing.Color.FromArgb(0, 78, 152);
            this.lbl_ProductName.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ProductName.Location = new System.Drawing.Point(0, 100);
            this.lbl_ProductName.Name = "lbl_ProductName";
            this.lbl_ProductName.Size = new System.Drawing.Size(420, 30);
            this.lbl_ProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_ProductName.UseMnemonic = false;
            // 
            // lbl_Version
            // 
            this.lbl_Version.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Version.Location = new System.Drawing.Point(0, 135);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(420, 20);
            this.lbl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Continue
            // 
            this.btn_Continue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btn_Continue.Location = new System.Drawing.Point(160, 180);
            this.btn_Continue.Name = "btn_Continue";
            this.btn_Continue.Size = new System.Drawing.Size(100, 30);
            this.btn_Continue.TabIndex = 0;
            this.btn_Continue.Text = "Continue";
            this.btn_Continue.Click += new System.EventHandler(this.btn_Continue_Click);
            // 
            // tmr_Close
            // 
            this.tmr_Close.Tick += new System.EventHandler(this.tmr_Close_Tick);
            // 
            // SysLoginScreen
            // 
            this.AcceptButton = this.btn_Continue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(420, 240);
            this.Controls.Add(this.pictBox_Logo);
            this.Controls.Add(this.lbl_ProductName);
            this.Controls.Add(this.lbl_Version);
            this.Controls.Add(this.btn_Continue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysLoginScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SysLoginScreen_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Logo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
