/*
 * Shows a small borderless, taskbar-less white window with a centred busy image above a "Please
 * wait..." caption. It has no control box, and Alt+F4 is blocked, so it goes away only when code
 * closes it.
 */
using System.Windows.Forms;

namespace Office365Backup.View
{
    /// <summary>
    /// Small borderless "please wait" window with a busy image, shown modally while folders or a PST
    /// are read; the caller closes it when its worker completes. The user cannot close it.
    /// </summary>
    public class ProgressImage : Form
    {
        #region Variable Declaration

        private PictureBox pictBox_Loading;
        private Label lbl_Wait;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProgressImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Swallows Alt+F4, so only the caller closes the window.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Alt+F4 as handled, so it never reaches the default close; every
            // other key goes to the base handler.
            if (keyData == (Keys.Alt | Keys.F4))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pictBox_Loading = new System.Windows.Forms.PictureBox();
            this.lbl_Wait = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Loading)).BeginInit();
            this.SuspendLayout();
            // 
            // pictBox_Loading
            // 
            this.pictBox_Loading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictBox_Loading.Image = global::Office365Backup.Properties.Resources.loading;
            this.pictBox_Loading.Name = "pictBox_Loading";
            this.pictBox_Loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictBox_Loading.TabStop = false;
            // 
            // lbl_Wait
            // 
            this.lbl_Wait.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl_Wait.Name = "lbl_Wait";
            this.lbl_Wait.Size = new System.Drawing.Size(160, 24);
            this.lbl_Wait.Text = "Please wait...";
            this.lbl_Wait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(160, 90);
            this.ControlBox = false;
            this.Controls.Add(this.pictBox_Loading);
            this.Controls.Add(this.lbl_Wait);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProgressImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Loading)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
