/*
 * A small dialog for picking a restore date range with two pickers. OK, or Enter through
 * AcceptButton, sets m_IsSet and closes. Cancel, Escape or closing the window leave the flag
 * unchanged. The caller then reads the picker values.
 */
using System;
using System.Windows.Forms;

namespace Office365Backup.View
{
    /// <summary>
    /// Date range for a restore (opened by the restore screen's Settings button). OK sets m_IsSet.
    /// </summary>
    public class DateFilterOption : Form
    {
        #region Variable Declaration

        /// <summary>
        /// Only OK turns this true.
        /// </summary>
        internal bool m_IsSet = false;

        private Label lbl_From;
        internal DateTimePicker dtPicker_From;
        private Label lbl_To;
        internal DateTimePicker dtPicker_TO;
        private Button btn_OK;
        private Button btn_Cancel;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public DateFilterOption()
        {
            InitializeComponent();
        }

        #region Events

        private void btn_OK_Click(object sender, EventArgs e)
        {
            m_IsSet = true;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbl_From = new System.Windows.Forms.Label();
            this.dtPicker_From = new System.Windows.Forms.DateTimePicker();
            this.lbl_To = new System.Windows.Forms.Label();
            this.dtPicker_TO = new System.Windows.Forms.DateTimePicker();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_From
            // 
            this.lbl_From.Location = new System.Drawing.Point(12, 18);
            this.lbl_From.Name = "lbl_From";
            this.lbl_From.Size = new System.Drawing.Size(50, 20);
            this.lbl_From.Text = "From :";
            // 
            // dtPicker_From
            // 
            this.dtPicker_From.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPicker_From.Location = new System.Drawing.Point(70, 15);
            this.dtPicker_From.Name = "dtPicker_From";
            this.dtPicker_From.Size = new System.Drawing.Size(140, 21);
            this.dtPicker_From.TabIndex = 0;
            // 
            // lbl_To
            // 
            this.lbl_To.Location = new System.Drawing.Point(12, 52);
            this.lbl_To.Name = "lbl_To";
            this.lbl_To.Size = new System.Drawing.Size(50, 20);
            this.lbl_To.Text = "To :";
            // 
            // dtPicker_TO
            // 
            this.dtPicker_TO.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPicker_TO.Location = new System.Drawing.Point(70, 49);
            this.dtPicker_TO.Name = "dtPicker_TO";
            this.dtPicker_TO.Size = new System.Drawing.Size(140, 21);
            this.dtPicker_TO.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(40, 90);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(80, 28);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(130, 90);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(80, 28);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // DateFilterOption
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(230, 130);
            this.Controls.Add(this.lbl_From);
            this.Controls.Add(this.dtPicker_From);
            this.Controls.Add(this.lbl_To);
            this.Controls.Add(this.dtPicker_TO);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateFilterOption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Date Filter";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
