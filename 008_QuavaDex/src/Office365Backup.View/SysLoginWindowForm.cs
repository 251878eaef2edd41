using System;
using System.Windows.Forms;
using Office365Backup.Common;

namespace Office365Backup.View
{
    /// <summary>
    /// Modal, borderless window that hosts the sign-in control (which has its own close button).
    /// The main form closes it after a successful sign-in; closed any other way before that,
    /// it asks the main form to close the application.
    /// </summary>
    public class SysLoginWindowForm : Form
    {
        #region Variable Declaration

        /// <summary>Raised when the window is closed before sign-in; returns false to keep it open.</summary>
        public delegate bool CloseAppplication(bool p_Close);
        /// <summary>
        /// With several subscribers, only the last one's return value decides.
        /// </summary>
        public event CloseAppplication eveClose;

        /// <summary>The main window that opened the sign-in window.</summary>
        internal Form m_objSysMainForm = null;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public SysLoginWindowForm()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Closing before sign-in: the main form decides (it asks whether to close the application).
        /// </summary>
        private void SysLoginWindowForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Once IsAuthenticated is true, or when no handler is attached, the window closes
                // without asking.
                if (!MessageClass.IsAuthenticated && eveClose != null)
                {
                    e.Cancel = !eveClose(false);
                }
            }
            catch (Exception ex)
            {
                // If the handler throws, the error is logged and e.Cancel keeps its value, so the
                // window closes unless something else cancelled it.
                MessageConst.m_ExceptionLogger.LogError("SysLoginWindowForm", "SysLoginWindowForm_FormClosing", ex);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SysLoginWindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 330);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysLoginWindowForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sign in";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SysLoginWindowForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
