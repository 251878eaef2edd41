/*
 * A DotNetBar Metro dialog that shows one message with an icon and a set of buttons, and reports
 * the pressed button through DialogResult. After construction, a caller fills it with SetFeilds,
 * which reads the text, title parts, button choice and icon type from MessageClass.AlertParams.
 * setmessagebox can then switch on further buttons. Each click handler sets DialogResult to OK,
 * Yes, No or Cancel. Errors while filling the dialog are logged and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Metro;
using DevComponents.DotNetBar;
using Office365Backup.Properties;

namespace Office365Backup.View
{
	public class AlertMessage : MetroForm
	{
		#region Variable Declaration
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel2;
		private DevComponents.DotNetBar.ButtonX btnX_Close;
		private DevComponents.DotNetBar.ButtonX btnX_OK;
		private System.Windows.Forms.Panel panel1;
		private PictureBox pictBox;
		private ButtonX btnX_No;
		private ButtonX btnX_Yes;
		private string ClassName = "AlertMessage";
		private ButtonX btnx_Cancle;
		private Panel pnlImage;
		private LabelX lblX_Message;
		#endregion

		#region Function Declaration

		

		public AlertMessage()
		{
			InitializeComponent();
			// The caption comes from MessageClass's static names. SetFeilds later replaces Text
			// with the names carried in its parameters, but leaves TitleText unchanged.
			Text = MessageClass.CompanyName + " " + MessageClass.ProductName;
			this.TitleText = MessageClass.CompanyName + " " + MessageClass.ProductName;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				// This extended style makes Windows paint the form and its children together in
				// one double-buffered pass, which cuts flicker when buttons are shown or moved.
				cp.ExStyle |= 0x02000000;
				// WS_EX_COMPOSITED 
				return cp;
			}
		}

		internal void SetFeilds(MessageClass.AlertParams p_objAlertParams)
		{
			string l_Message;
			try
			{
                l_Message = p_objAlertParams.Message;

				Text = p_objAlertParams.CompanyName + " " + p_objAlertParams.ProductName;

                lblX_Message.Text = l_Message;
                // Any Choice other than these three leaves every button at the designer default,
                // which is visible.
                switch (p_objAlertParams.ChoiceButton)
				{
					case MessageClass.Choice.OK:
						// The x value 100 centres the single button by hand in panel2. Changing
						// panel2's size or the button size needs new coordinates here.
						btnX_OK.Location = new Point(100, 80);
						btnX_OK.Visible = true;

						btnX_Yes.Visible = false;
						btnX_No.Visible = false;
						btnX_Close.Visible = false;
						btnx_Cancle.Visible = false;
						break;
					case MessageClass.Choice.YESNO:
						btnX_Yes.Location = new Point(70, 80);
						btnX_No.Location = new Point(180, 80);

						btnX_OK.Visible = false;
						btnX_Yes.Visible = true;
						btnX_No.Visible = true;
						btnX_Close.Visible = false;
						btnx_Cancle.Visible = false;
						break;
					// OK and Cancle are moved up to y = 9, near the top of panel2. Close keeps
					// whatever visibility it already had.
					case MessageClass.Choice.OKCANCEL:
                        btnX_OK.Location = new Point(145, 9);
						btnX_OK.Visible = true;
                        btnx_Cancle.Location = new Point(255, 9);
						btnx_Cancle.Visible = true;
						btnX_Yes.Visible = false;
						btnX_No.Visible = false;
						break;
				}
				// An IconType not listed below keeps the designer's image, the yellow warning
				// triangle.
				pictBox.Visible = true;
				pictBox.SizeMode = PictureBoxSizeMode.StretchImage;
				switch (p_objAlertParams.ObjIconType)
				{
					case MessageClass.IconType.ERROR:
						pictBox.BackgroundImage = Resources.error_icon;
						break;
					case MessageClass.IconType.INFORMATION:
						pictBox.BackgroundImage = Resources.Info;
						break;
					case MessageClass.IconType.QUESTION:
						pictBox.BackgroundImage = Resources.question;
						break;
					case MessageClass.IconType.WARNING:
						pictBox.BackgroundImage = Resources.alert_triangle_yellow_1285;
						break;
				}
			}
			catch (Exception ex)
			{
				Office365Backup.Common.MessageConst.m_ExceptionLogger.LogError(ClassName, "SetFeilds()::", ex);
				Office365Backup.Common.MessageConst.m_ExceptionLogger.LogError(ClassName, "SetFeilds", "Stack Trace :: " + ex.StackTrace);

			}
		}

		/// <summary>
		/// Each true flag only makes its button visible, and a false flag leaves that button as it
		/// is. p_BtnCancle controls btnX_Close, not btnx_Cancle.
		/// </summary>
		internal void setmessagebox(bool p_BtnOK, bool p_BtnCancle, bool p_BtnYes, bool p_BtnNo, string p_Message)
		{
			try
			{
				if (p_BtnCancle)
				{
					btnX_Close.Visible = true;
				}
				if (p_BtnNo)
				{
					btnX_No.Visible = true;
				}
				if (p_BtnYes)
				{
					btnX_Yes.Visible = true;
				}
				if (p_BtnOK)
				{
					btnX_OK.Visible = true;
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Events

		void btnX_OK_Click(object sender, EventArgs e)
		{
			// On a form shown with ShowDialog, assigning DialogResult closes the form and becomes
			// ShowDialog's return value.
			DialogResult = DialogResult.OK;
		}

		void btnX_No_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.No;
		}

		void btnX_Yes_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Yes;
		}

		/// <summary>
		/// Both the Close and Cancle buttons are wired to this handler, so either one returns
		/// Cancel.
		/// </summary>
		void btnX_Close_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		void labelX1_Click(object sender, EventArgs e)
		{
		}

		void AlertMessage_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertMessage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.btnx_Cancle = new DevComponents.DotNetBar.ButtonX();
            this.lblX_Message = new DevComponents.DotNetBar.LabelX();
            this.btnX_No = new DevComponents.DotNetBar.ButtonX();
            this.btnX_Yes = new DevComponents.DotNetBar.ButtonX();
            this.btnX_Close = new DevComponents.DotNetBar.ButtonX();
            this.btnX_OK = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.17902F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.82098F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(523, 128);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.pnlImage);
            this.panel2.Controls.Add(this.btnx_Cancle);
            this.panel2.Controls.Add(this.lblX_Message);
            this.panel2.Controls.Add(this.btnX_No);
            this.panel2.Controls.Add(this.btnX_Yes);
            this.panel2.Controls.Add(this.btnX_Close);
            this.panel2.Controls.Add(this.btnX_OK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(89, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(434, 128);
            this.panel2.TabIndex = 2;
            // 
            // pnlImage
            // 
            this.pnlImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlImage.Location = new System.Drawing.Point(3, 3);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(76, 76);
            this.pnlImage.TabIndex = 7;
            this.pnlImage.Visible = false;
            // 
            // btnx_Cancle
            // 
            this.btnx_Cancle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnx_Cancle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnx_Cancle.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnx_Cancle.Location = new System.Drawing.Point(392, 118);
            this.btnx_Cancle.Name = "btnx_Cancle";
            this.btnx_Cancle.Size = new System.Drawing.Size(87, 35);
            this.btnx_Cancle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnx_Cancle.TabIndex = 6;
            this.btnx_Cancle.Text = "Cancle";
            this.btnx_Cancle.Click += new System.EventHandler(this.btnX_Close_Click);
            // 
            // lblX_Message
            // 
            this.lblX_Message.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lblX_Message.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblX_Message.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblX_Message.Location = new System.Drawing.Point(43, 26);
            this.lblX_Message.Name = "lblX_Message";
            this.lblX_Message.SingleLineColor = System.Drawing.Color.Black;
            this.lblX_Message.Size = new System.Drawing.Size(350, 40);
            this.lblX_Message.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.lblX_Message.TabIndex = 5;
            this.lblX_Message.Click += new System.EventHandler(this.labelX1_Click);
            // 
            // btnX_No
            // 
            this.btnX_No.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnX_No.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnX_No.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnX_No.Location = new System.Drawing.Point(272, 115);
            this.btnX_No.Name = "btnX_No";
            this.btnX_No.Size = new System.Drawing.Size(87, 35);
            this.btnX_No.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnX_No.TabIndex = 4;
            this.btnX_No.Text = "No";
            this.btnX_No.Click += new System.EventHandler(this.btnX_No_Click);
            // 
            // btnX_Yes
            // 
            this.btnX_Yes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnX_Yes.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnX_Yes.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnX_Yes.Location = new System.Drawing.Point(153, 115);
            this.btnX_Yes.Name = "btnX_Yes";
            this.btnX_Yes.Size = new System.Drawing.Size(87, 35);
            this.btnX_Yes.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnX_Yes.TabIndex = 3;
            this.btnX_Yes.Text = "Yes";
            this.btnX_Yes.Click += new System.EventHandler(this.btnX_Yes_Click);
            // 
            // btnX_Close
            // 
            this.btnX_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnX_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnX_Close.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnX_Close.Location = new System.Drawing.Point(275, 118);
            this.btnX_Close.Name = "btnX_Close";
            this.btnX_Close.Size = new System.Drawing.Size(87, 35);
            this.btnX_Close.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnX_Close.TabIndex = 2;
            this.btnX_Close.Text = "Close";
            this.btnX_Close.Click += new System.EventHandler(this.btnX_Close_Click);
            // 
            // btnX_OK
            // 
            this.btnX_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnX_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnX_OK.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.btnX_OK.Location = new System.Drawing.Point(150, 115);
            this.btnX_OK.Name = "btnX_OK";
            this.btnX_OK.Size = new System.Drawing.Size(87, 35);
            this.btnX_OK.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnX_OK.TabIndex = 1;
            this.btnX_OK.Text = "OK";
            this.btnX_OK.Click += new System.EventHandler(this.btnX_OK_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.pictBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(89, 128);
            this.panel1.TabIndex = 1;
            // 
            // pictBox
            // 
            this.pictBox.BackgroundImage = global::Office365Backup.Properties.Resources.alert_triangle_yellow_1285;
            this.pictBox.Location = new System.Drawing.Point(10, 24);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(74, 74);
            this.pictBox.TabIndex = 0;
            this.pictBox.TabStop = false;
            // 
            // AlertMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(523, 128);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AlertMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AlertMessage_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
