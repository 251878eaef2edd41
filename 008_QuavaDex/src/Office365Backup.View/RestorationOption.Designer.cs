namespace Office365Backup.View
{
    partial class RestorationOption 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestorationOption));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlBack_Main = new System.Windows.Forms.Panel();
            this.tblPnl = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_Settings = new System.Windows.Forms.Button();
            this.btn_Restore = new System.Windows.Forms.Button();
            this.btn_Back = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grpBox_Pstfolders = new System.Windows.Forms.GroupBox();
            this.chkBox_Select = new System.Windows.Forms.CheckBox();
            this.trView_Folders = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.dgView_PST = new System.Windows.Forms.DataGridView();
            this.Select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_Browse = new System.Windows.Forms.Panel();
            this.grpBOX_SelectFile = new System.Windows.Forms.GroupBox();
            this.lbl_SelectPST = new System.Windows.Forms.Label();
            this.txtBoxPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lbl_PSTPath = new System.Windows.Forms.Label();
            this.lnkLable_CSV = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBack_Main.SuspendLayout();
            this.tblPnl.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.grpBox_Pstfolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView_PST)).BeginInit();
            this.pnl_Browse.SuspendLayout();
            this.grpBOX_SelectFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBack_Main
            // 
            this.pnlBack_Main.Controls.Add(this.tblPnl);
            this.pnlBack_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack_Main.Location = new System.Drawing.Point(0, 0);
            this.pnlBack_Main.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack_Main.Name = "pnlBack_Main";
            this.pnlBack_Main.Size = new System.Drawing.Size(792, 573);
            this.pnlBack_Main.TabIndex = 0;
            // 
            // tblPnl
            // 
            this.tblPnl.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.tblPnl.ColumnCount = 1;
            this.tblPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPnl.Controls.Add(this.panel3, 0, 3);
            this.tblPnl.Controls.Add(this.panel2, 0, 2);
            this.tblPnl.Controls.Add(this.panel1, 0, 0);
            this.tblPnl.Controls.Add(this.pnl_Browse, 0, 1);
            this.tblPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPnl.Location = new System.Drawing.Point(0, 0);
            this.tblPnl.Name = "tblPnl";
            this.tblPnl.RowCount = 4;
            this.tblPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.51064F));
            this.tblPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.48936F));
            this.tblPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 338F));
            this.tblPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tblPnl.Size = new System.Drawing.Size(792, 573);
            this.tblPnl.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.btn_Settings);
            this.panel3.Controls.Add(this.btn_Restore);
            this.panel3.Controls.Add(this.btn_Back);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 496);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(792, 77);
            this.panel3.TabIndex = 3;
            // 
            // btn_Settings
            // 
            this.btn_Settings.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Settings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Settings.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Settings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Settings.Location = new System.Drawing.Point(515, 22);
            this.btn_Settings.Name = "btn_Settings";
            this.btn_Settings.Size = new System.Drawing.Size(96, 39);
            this.btn_Settings.TabIndex = 6;
            this.btn_Settings.Text = "Settings";
            this.btn_Settings.UseVisualStyleBackColor = false;
            this.btn_Settings.Visible = false;
            this.btn_Settings.Click += new System.EventHandler(this.btn_Settings_Click);
            // 
            // btn_Restore
            // 
            this.btn_Restore.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Restore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Restore.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Restore.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Restore.Location = new System.Drawing.Point(379, 22);
            this.btn_Restore.Name = "btn_Restore";
            this.btn_Restore.Size = new System.Drawing.Size(102, 39);
            this.btn_Restore.TabIndex = 5;
            this.btn_Restore.Text = "Restore";
            this.btn_Restore.UseVisualStyleBackColor = false;
            this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
            this.btn_Restore.MouseEnter += new System.EventHandler(this.btn_Back_MouseEnter);
            this.btn_Restore.MouseLeave += new System.EventHandler(this.btn_Back_Leave);
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Back.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Back.Location = new System.Drawing.Point(241, 22);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(100, 39);
            this.btn_Back.TabIndex = 4;
            this.btn_Back.Text = "Back";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            this.btn_Back.MouseEnter += new System.EventHandler(this.btn_Back_MouseEnter);
            this.btn_Back.MouseLeave += new System.EventHandler(this.btn_Back_Leave);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.grpBox_Pstfolders);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 158);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 338);
            this.panel2.TabIndex = 2;
            // 
            // grpBox_Pstfolders
            // 
            this.grpBox_Pstfolders.BackColor = System.Drawing.Color.Transparent;
            this.grpBox_Pstfolders.Controls.Add(this.chkBox_Select);
            this.grpBox_Pstfolders.Controls.Add(this.trView_Folders);
            this.grpBox_Pstfolders.Controls.Add(this.dgView_PST);
            this.grpBox_Pstfolders.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpBox_Pstfolders.ForeColor = System.Drawing.SystemColors.Desktop;
            this.grpBox_Pstfolders.Location = new System.Drawing.Point(16, 3);
            this.grpBox_Pstfolders.Name = "grpBox_Pstfolders";
            this.grpBox_Pstfolders.Size = new System.Drawing.Size(760, 332);
            this.grpBox_Pstfolders.TabIndex = 1;
            this.grpBox_Pstfolders.TabStop = false;
            this.grpBox_Pstfolders.Text = "Selct PST File Folders";
            // 
            // chkBox_Select
            // 
            this.chkBox_Select.BackColor = System.Drawing.Color.Transparent;
            this.chkBox_Select.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBox_Select.ForeColor = System.Drawing.SystemColors.Desktop;
            this.chkBox_Select.Location = new System.Drawing.Point(21, 21);
            this.chkBox_Select.Name = "chkBox_Select";
            this.chkBox_Select.Size = new System.Drawing.Size(78, 17);
            this.chkBox_Select.TabIndex = 1;
            this.chkBox_Select.Text = "Select All";
            this.chkBox_Select.UseVisualStyleBackColor = false;
            this.chkBox_Select.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // trView_Folders
            // 
            this.trView_Folders.CheckBoxes = true;
            this.trView_Folders.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trView_Folders.ImageIndex = 0;
            this.trView_Folders.ImageList = this.imgList;
            this.trView_Folders.ImeMode = System.Windows.Forms.ImeMode.On;
            this.trView_Folders.Location = new System.Drawing.Point(19, 24);
            this.trView_Folders.Margin = new System.Windows.Forms.Padding(20);
            this.trView_Folders.Name = "trView_Folders";
            this.trView_Folders.SelectedImageIndex = 0;
            this.trView_Folders.ShowNodeToolTips = true;
            this.trView_Folders.Size = new System.Drawing.Size(724, 290);
            this.trView_Folders.TabIndex = 5;
            this.trView_Folders.Visible = false;
            this.trView_Folders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trView_Folders_AfterCheck);
            this.trView_Folders.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.trView_Folders_NodeMouseHover);
            this.trView_Folders.MouseHover += new System.EventHandler(this.trView_Folders_MouseHover);
            // 
            // imgList
            // 
            this.imgList.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("folder16.ico"), (System.Drawing.Image)resources.GetObject("User_icon.png"), (System.Drawing.Image)resources.GetObject("PSTRootIcon.png") });
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "folder16.ico");
            this.imgList.Images.SetKeyName(1, "User_icon.png");
            this.imgList.Images.SetKeyName(2, "PSTRootIcon.png");
            // 
            // dgView_PST
            // 
            this.dgView_PST.AllowUserToAddRows = false;
            this.dgView_PST.AllowUserToDeleteRows = false;
            this.dgView_PST.AllowUserToResizeRows = false;
            this.dgView_PST.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgView_PST.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgView_PST.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView_PST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Select,
            this.UserID,
            this.FilePath});
            this.dgView_PST.GridColor = System.Drawing.Color.White;
            this.dgView_PST.Location = new System.Drawing.Point(4, 48);
            this.dgView_PST.Margin = new System.Windows.Forms.Padding(30);
            this.dgView_PST.Name = "dgView_PST";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.DodgerBlue;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgView_PST.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgView_PST.RowHeadersVisible = false;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.AliceBlue;
            this.dgView_PST.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgView_PST.Size = new System.Drawing.Size(752, 276);
            this.dgView_PST.TabIndex = 4;
            this.dgView_PST.Visible = false;
            this.dgView_PST.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_PST_CellEndEdit);
            this.dgView_PST.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_PST_CellValueChanged);
            this.dgView_PST.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_PST_RowValidated);
            this.dgView_PST.Validating += new System.ComponentModel.CancelEventHandler(this.dgView_PST_Validating);
            this.dgView_PST.Validated += new System.EventHandler(this.dgView_PST_Validated);
            // 
            // Select
            // 
            this.Select.HeaderText = "Select";
            this.Select.MinimumWidth = 30;
            this.Select.Name = "Select";
            this.Select.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Select.Width = 70;
            // 
            // UserID
            // 
            this.UserID.HeaderText = "User ID";
            this.UserID.Name = "UserID";
            this.UserID.ReadOnly = true;
            this.UserID.Width = 300;
            // 
            // FilePath
            // 
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.FilePath.DefaultCellStyle = dataGridViewCellStyle4;
            this.FilePath.HeaderText = "File Path";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            this.FilePath.Width = 370;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Office365Backup.Properties.Resources.Untitled11;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 53);
            this.panel1.TabIndex = 0;
            // 
            // pnl_Browse
            // 
            this.pnl_Browse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_Browse.BackgroundImage")));
            this.pnl_Browse.Controls.Add(this.grpBOX_SelectFile);
            this.pnl_Browse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Browse.Location = new System.Drawing.Point(0, 53);
            this.pnl_Browse.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Browse.Name = "pnl_Browse";
            this.pnl_Browse.Size = new System.Drawing.Size(792, 105);
            this.pnl_Browse.TabIndex = 1;
            // 
            // grpBOX_SelectFile
            // 
            this.grpBOX_SelectFile.BackColor = System.Drawing.Color.Transparent;
            this.grpBOX_SelectFile.Controls.Add(this.lbl_SelectPST);
            this.grpBOX_SelectFile.Controls.Add(this.txtBoxPath);
            this.grpBOX_SelectFile.Controls.Add(this.btnBrowse);
            this.grpBOX_SelectFile.Controls.Add(this.lbl_PSTPath);
            this.grpBOX_SelectFile.Controls.Add(this.lnkLable_CSV);
            this.grpBOX_SelectFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpBOX_SelectFile.ForeColor = System.Drawing.SystemColors.Desktop;
            this.grpBOX_SelectFile.Location = new System.Drawing.Point(16, 4);
            this.grpBOX_SelectFile.Name = "grpBOX_SelectFile";
            this.grpBOX_SelectFile.Size = new System.Drawing.Size(760, 98);
            this.grpBOX_SelectFile.TabIndex = 6;
            this.grpBOX_SelectFile.TabStop = false;
            this.grpBOX_SelectFile.Text = "Select File";
            // 
            // lbl_SelectPST
            // 
            this.lbl_SelectPST.AutoSize = true;
            this.lbl_SelectPST.BackColor = System.Drawing.Color.Transparent;
            this.lbl_SelectPST.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SelectPST.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbl_SelectPST.Location = new System.Drawing.Point(6, 23);
            this.lbl_SelectPST.Name = "lbl_SelectPST";
            this.lbl_SelectPST.Size = new System.Drawing.Size(214, 14);
            this.lbl_SelectPST.TabIndex = 6;
            this.lbl_SelectPST.Text = "Select PST File for Restoration:";
            // 
            // txtBoxPath
            // 
            this.txtBoxPath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxPath.Location = new System.Drawing.Point(116, 52);
            this.txtBoxPath.Name = "txtBoxPath";
            this.txtBoxPath.ReadOnly = true;
            this.txtBoxPath.Size = new System.Drawing.Size(507, 22);
            this.txtBoxPath.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.SystemColors.Window;
            this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBrowse.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnBrowse.Location = new System.Drawing.Point(638, 50);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(102, 29);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBrowse.MouseEnter += new System.EventHandler(this.btn_Back_MouseEnter);
            this.btnBrowse.MouseLeave += new System.EventHandler(this.btn_Back_Leave);
            // 
            // lbl_PSTPath
            // 
            this.lbl_PSTPath.AutoSize = true;
            this.lbl_PSTPath.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PSTPath.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PSTPath.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbl_PSTPath.Location = new System.Drawing.Point(6, 52);
            this.lbl_PSTPath.Name = "lbl_PSTPath";
            this.lbl_PSTPath.Size = new System.Drawing.Size(104, 14);
            this.lbl_PSTPath.TabIndex = 4;
            this.lbl_PSTPath.Text = "PST File Path: ";
            // 
            // lnkLable_CSV
            // 
            this.lnkLable_CSV.AutoSize = true;
            this.lnkLable_CSV.BackColor = System.Drawing.Color.Transparent;
            this.lnkLable_CSV.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkLable_CSV.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lnkLable_CSV.Location = new System.Drawing.Point(635, 23);
            this.lnkLable_CSV.Name = "lnkLable_CSV";
            this.lnkLable_CSV.Size = new System.Drawing.Size(105, 13);
            this.lnkLable_CSV.TabIndex = 2;
            this.lnkLable_CSV.TabStop = true;
            this.lnkLable_CSV.Text = "(Sample CSV File)";
            this.lnkLable_CSV.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // toolTip
            // 
            this.toolTip.ForeColor = System.Drawing.Color.Silver;
            this.toolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip_Popup);
            // 
            // RestorationOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBack_Main);
            this.Name = "RestorationOption";
            this.Size = new System.Drawing.Size(792, 573);
            this.pnlBack_Main.ResumeLayout(false);
            this.tblPnl.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.grpBox_Pstfolders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgView_PST)).EndInit();
            this.pnl_Browse.ResumeLayout(false);
            this.grpBOX_SelectFile.ResumeLayout(false);
            this.grpBOX_SelectFile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBack_Main;
        private System.Windows.Forms.TableLayoutPanel tblPnl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnl_Browse;
        private System.Windows.Forms.CheckBox chkBox_Select;
        private System.Windows.Forms.LinkLabel lnkLable_CSV;
        private System.Windows.Forms.DataGridView dgView_PST;
        private System.Windows.Forms.Button btn_Back;
        private System.Windows.Forms.Button btn_Restore;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lbl_PSTPath;
        private System.Windows.Forms.TextBox txtBoxPath;
        private System.Windows.Forms.TreeView trView_Folders;
        private System.Windows.Forms.GroupBox grpBox_Pstfolders;
        private System.Windows.Forms.GroupBox grpBOX_SelectFile;
        private System.Windows.Forms.Label lbl_SelectPST;
        internal System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btn_Settings;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Select;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePath;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
