namespace Office365Backup.View
{
    partial class LoginFormControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginFormControl));
            this.panel2 = new System.Windows.Forms.Panel();
            this.tablePanel_login = new System.Windows.Forms.TableLayoutPanel();
            this.bgWorker_Login = new System.ComponentModel.BackgroundWorker();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictBox_Process = new System.Windows.Forms.PictureBox();
            this.buttonX_Login = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictBox_Error = new System.Windows.Forms.PictureBox();
            this.lblX_ErrorMSG = new DevComponents.DotNetBar.LabelX();
            this.lbl_UserImpersonationMsg = new System.Windows.Forms.Label();
            this.panel_Loginheader = new System.Windows.Forms.Panel();
            this.panel_login = new System.Windows.Forms.Panel();
            this.chkBox_Impersonation = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX_signIN = new DevComponents.DotNetBar.LabelX();
            this.textBox_username = new System.Windows.Forms.TextBox();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.btn_Close = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.tablePanel_login.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Process)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Error)).BeginInit();
            this.panel_login.SuspendLayout();
            this.pnl_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tablePanel_login);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(341, 330);
            this.panel2.TabIndex = 1;
            // 
            // tablePanel_login
            // 
            this.tablePanel_login.BackColor = System.Drawing.Color.White;
            this.tablePanel_login.ColumnCount = 1;
            this.tablePanel_login.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanel_login.Controls.Add(this.panel3, 0, 4);
            this.tablePanel_login.Controls.Add(this.panel1, 0, 3);
            this.tablePanel_login.Controls.Add(this.panel_Loginheader, 0, 1);
            this.tablePanel_login.Controls.Add(this.panel_login, 0, 2);
            this.tablePanel_login.Controls.Add(this.pnl_top, 0, 0);
            this.tablePanel_login.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel_login.Location = new System.Drawing.Point(0, 0);
            this.tablePanel_login.Margin = new System.Windows.Forms.Padding(0);
            this.tablePanel_login.Name = "tablePanel_login";
            this.tablePanel_login.RowCount = 5;
            this.tablePanel_login.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tablePanel_login.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.64532F));
            this.tablePanel_login.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76.35468F));
            this.tablePanel_login.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tablePanel_login.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tablePanel_login.Size = new System.Drawing.Size(341, 330);
            this.tablePanel_login.TabIndex = 0;
            // 
            // bgWorker_Login
            // 
            this.bgWorker_Login.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_Login_DoWork);
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.pictBox_Process);
            this.panel3.Controls.Add(this.buttonX_Login);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 279);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(341, 51);
            this.panel3.TabIndex = 11;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // pictBox_Process
            // 
            this.pictBox_Process.Image = ((System.Drawing.Image)(resources.GetObject("pictBox_Process.Image")));
            this.pictBox_Process.InitialImage = null;
            this.pictBox_Process.Location = new System.Drawing.Point(227, 8);
            this.pictBox_Process.Margin = new System.Windows.Forms.Padding(0);
            this.pictBox_Process.Name = "pictBox_Process";
            this.pictBox_Process.Size = new System.Drawing.Size(34, 37);
            this.pictBox_Process.TabIndex = 6;
            this.pictBox_Process.TabStop = false;
            this.pictBox_Process.Visible = false;
            this.pictBox_Process.Click += new System.EventHandler(this.pictBox_Process_Click);
            // 
            // buttonX_Login
            // 
            this.buttonX_Login.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX_Login.BackColor = System.Drawing.Color.CornflowerBlue;
            this.buttonX_Login.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX_Login.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonX_Login.Location = new System.Drawing.Point(112, 8);
            this.buttonX_Login.Name = "buttonX_Login";
            this.buttonX_Login.Size = new System.Drawing.Size(95, 37);
            this.buttonX_Login.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX_Login.TabIndex = 4;
            this.buttonX_Login.Text = "Sign in";
            this.buttonX_Login.Click += new System.EventHandler(this.buttonX_Login_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.pictBox_Error);
            this.panel1.Controls.Add(this.lblX_ErrorMSG);
            this.panel1.Controls.Add(this.lbl_UserImpersonationMsg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 223);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 56);
            this.panel1.TabIndex = 10;
            // 
            // pictBox_Error
            // 
            this.pictBox_Error.Image = global::Office365Backup.Properties.Resources.ICN_SONY_STAT_NOTIFY_ERROR;
            this.pictBox_Error.InitialImage = null;
            this.pictBox_Error.Location = new System.Drawing.Point(26, 15);
            this.pictBox_Error.Margin = new System.Windows.Forms.Padding(0);
            this.pictBox_Error.Name = "pictBox_Error";
            this.pictBox_Error.Size = new System.Drawing.Size(32, 28);
            this.pictBox_Error.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBox_Error.TabIndex = 9;
            this.pictBox_Error.TabStop = false;
            this.pictBox_Error.Visible = false;
            this.pictBox_Error.Click += new System.EventHandler(this.pictBox_Error_Click);
            // 
            // lblX_ErrorMSG
            // 
            this.lblX_ErrorMSG.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblX_ErrorMSG.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX_ErrorMSG.ForeColor = System.Drawing.Color.Red;
            this.lblX_ErrorMSG.Location = new System.Drawing.Point(71, 3);
            this.lblX_ErrorMSG.Name = "lblX_ErrorMSG";
            this.lblX_ErrorMSG.Size = new System.Drawing.Size(247, 53);
            this.lblX_ErrorMSG.TabIndex = 8;
            this.lblX_ErrorMSG.Visible = false;
            // 
            // lbl_UserImpersonationMsg
            // 
            this.lbl_UserImpersonationMsg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserImpersonationMsg.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lbl_UserImpersonationMsg.Location = new System.Drawing.Point(68, 3);
            this.lbl_UserImpersonationMsg.Name = "lbl_UserImpersonationMsg";
            this.lbl_UserImpersonationMsg.Size = new System.Drawing.Size(250, 53);
            this.lbl_UserImpersonationMsg.TabIndex = 7;
            this.lbl_UserImpersonationMsg.Visible = false;
            // 
            // panel_Loginheader
            // 
            this.panel_Loginheader.BackgroundImage = global::Office365Backup.Properties.Resources.loginHeader;
            this.panel_Loginheader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel_Loginheader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Loginheader.Location = new System.Drawing.Point(0, 20);
            this.panel_Loginheader.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Loginheader.Name = "panel_Loginheader";
            this.panel_Loginheader.Size = new System.Drawing.Size(341, 48);
            this.panel_Loginheader.TabIndex = 1;
            // 
            // panel_login
            // 
            this.panel_login.BackColor = System.Drawing.Color.White;
            this.panel_login.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.panel_login.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_login.Controls.Add(this.chkBox_Impersonation);
            this.panel_login.Controls.Add(this.labelX_signIN);
            this.panel_login.Controls.Add(this.textBox_username);
            this.panel_login.Controls.Add(this.textBox_Password);
            this.panel_login.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_login.Location = new System.Drawing.Point(0, 68);
            this.panel_login.Margin = new System.Windows.Forms.Padding(0);
            this.panel_login.Name = "panel_login";
            this.panel_login.Size = new System.Drawing.Size(341, 155);
            this.panel_login.TabIndex = 0;
            this.panel_login.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_login_Paint);
            // 
            // chkBox_Impersonation
            // 
            this.chkBox_Impersonation.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkBox_Impersonation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBox_Impersonation.Location = new System.Drawing.Point(71, 113);
            this.chkBox_Impersonation.Name = "chkBox_Impersonation";
            this.chkBox_Impersonation.Size = new System.Drawing.Size(210, 23);
            this.chkBox_Impersonation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkBox_Impersonation.TabIndex = 3;
            this.chkBox_Impersonation.Text = "Application Impersonation";
            this.chkBox_Impersonation.TextColor = System.Drawing.SystemColors.HotTrack;
            this.chkBox_Impersonation.CheckedChanged += new System.EventHandler(this.checkBoxX1_CheckedChanged);
            // 
            // labelX_signIN
            // 
            this.labelX_signIN.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX_signIN.Location = new System.Drawing.Point(26, 8);
            this.labelX_signIN.Name = "labelX_signIN";
            this.labelX_signIN.Size = new System.Drawing.Size(210, 23);
            this.labelX_signIN.TabIndex = 4;
            this.labelX_signIN.Text = "Sign in with your Office365 account.";
            // 
            // textBox_username
            // 
            this.textBox_username.Location = new System.Drawing.Point(26, 42);
            this.textBox_username.Name = "textBox_username";
            this.textBox_username.Size = new System.Drawing.Size(292, 21);
            this.textBox_username.TabIndex = 1;
            this.textBox_username.Text = "User Name";
            this.textBox_username.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox_username_MouseClick);
            this.textBox_username.Leave += new System.EventHandler(this.textBox_username_Leave);
            // 
            // textBox_Password
            // 
            this.textBox_Password.Location = new System.Drawing.Point(26, 83);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.Size = new System.Drawing.Size(292, 21);
            this.textBox_Password.TabIndex = 2;
            this.textBox_Password.Text = "Password";
            this.textBox_Password.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox_Password_MouseClick);
            this.textBox_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Password_KeyPress);
            this.textBox_Password.Validated += new System.EventHandler(this.textBox_Password_Validated);
            // 
            // pnl_top
            // 
            this.pnl_top.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.pnl_top.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnl_top.Controls.Add(this.btn_Close);
            this.pnl_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_top.Location = new System.Drawing.Point(0, 0);
            this.pnl_top.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_top.Name = "pnl_top";
            this.pnl_top.Size = new System.Drawing.Size(341, 20);
            this.pnl_top.TabIndex = 2;
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImage")));
            this.btn_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Close.Location = new System.Drawing.Point(305, 1);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(21, 18);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            this.btn_Close.MouseEnter += new System.EventHandler(this.btn_Close_MouseEnter);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            // 
            // LoginFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "LoginFormControl";
            this.Size = new System.Drawing.Size(341, 330);
            this.TabIndexChanged += new System.EventHandler(this.LoginFormControl_TabIndexChanged);
            this.TabStopChanged += new System.EventHandler(this.LoginFormControl_TabStopChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoginFormControl_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LoginFormControl_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LoginFormControl_KeyUp);
            this.panel2.ResumeLayout(false);
            this.tablePanel_login.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Process)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox_Error)).EndInit();
            this.panel_login.ResumeLayout(false);
            this.panel_login.PerformLayout();
            this.pnl_top.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tablePanel_login;
        private System.Windows.Forms.Panel panel_Loginheader;
        private System.Windows.Forms.Panel panel_login;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkBox_Impersonation;
        private DevComponents.DotNetBar.LabelX labelX_signIN;
        private DevComponents.DotNetBar.ButtonX buttonX_Login;
        private System.Windows.Forms.TextBox textBox_username;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.ComponentModel.BackgroundWorker bgWorker_Login;
        private System.Windows.Forms.PictureBox pictBox_Process;
        private System.Windows.Forms.Label lbl_UserImpersonationMsg;
        private DevComponents.DotNetBar.LabelX lblX_ErrorMSG;
        private System.Windows.Forms.PictureBox pictBox_Error;
        private System.Windows.Forms.Panel pnl_top;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
    }
}
