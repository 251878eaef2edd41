/*
 * An empty user control, 478 by 445 pixels, whose only setup is designer-generated sizing and font
 * scaling. It has no child controls or logic of its own.
 */
using System.Windows.Forms;

namespace Office365Backup.View
{
	public class BackupFilterScreen : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public BackupFilterScreen()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BackupFilterScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BackupFilterScreen";
            this.Size = new System.Drawing.Size(478, 445);
            this.ResumeLayout(false);
        }
	}
}
