namespace Office365Backup.View
{
    partial class AddImpersonatedUsers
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddImpersonatedUsers));
            this.pnl_main = new System.Windows.Forms.Panel();
            this.tblPanel_main = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grpBox_select = new System.Windows.Forms.GroupBox();
            this.dgView_SearchResult = new System.Windows.Forms.DataGridView();
            this.dgView_Users = new System.Windows.Forms.DataGridView();
            this.txtboxSearch = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.chkBox_SelectAll = new System.Windows.Forms.CheckBox();
            this.grpBox_tree = new System.Windows.Forms.GroupBox();
            this.trView_Folders = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnl_middle = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.linkLable_Samplecsv = new System.Windows.Forms.LinkLabel();
            this.lbl_MailboxName = new System.Windows.Forms.Label();
            this.btn_BrowseCSV = new System.Windows.Forms.Button();
            this.txtBoxCSV = new System.Windows.Forms.TextBox();
            this.lbl_CSVpath = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Back = new System.Windows.Forms.Button();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.lbl_destiPath = new System.Windows.Forms.Label();
            this.btn_Export = new System.Windows.Forms.Button();
            this.txtbox_Destination = new System.Windows.Forms.TextBox();
            this.btn_serach = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnl_main.SuspendLayout();
            this.tblPanel_main.SuspendLayout();
            this.panel4.SuspendLayout();
            this.grpBox_select.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView_SearchResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgView_Users)).BeginInit();
            this.grpBox_tree.SuspendLayout();
            this.pnl_middle.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_main
            // 
            this.pnl_main.Controls.Add(this.tblPanel_main);
            this.pnl_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_main.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnl_main.Location = new System.Drawing.Point(0, 0);
            this.pnl_main.Name = "pnl_main";
            this.pnl_main.Size = new System.Drawing.Size(792, 573);
            this.pnl_main.TabIndex = 0;
            // 
            // tblPanel_main
            // 
            this.tblPanel_main.BackColor = System.Drawing.Color.White;
            this.tblPanel_main.ColumnCount = 1;
            this.tblPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPanel_main.Controls.Add(this.panel4, 0, 2);
            this.tblPanel_main.Controls.Add(this.pnl_middle, 0, 1);
            this.tblPanel_main.Controls.Add(this.panel1, 0, 0);
            this.tblPanel_main.Controls.Add(this.pnl_Bottom, 0, 3);
            this.tblPanel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPanel_main.Location = new System.Drawing.Point(0, 0);
            this.tblPanel_main.Margin = new System.Windows.Forms.Padding(0);
            this.tblPanel_main.Name = "tblPanel_main";
            this.tblPanel_main.RowCount = 4;
            this.tblPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.76119F));
            this.tblPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.23881F));
            this.tblPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 338F));
            this.tblPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblPanel_main.Size = new System.Drawing.Size(792, 573);
            this.tblPanel_main.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grpBox_select);
            this.panel4.Controls.Add(this.btn_serach);
            this.panel4.Controls.Add(this.txtboxSearch);
            this.panel4.Controls.Add(this.chkBox_SelectAll);
            this.panel4.Controls.Add(this.grpBox_tree);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 134);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(792, 338);
            this.panel4.TabIndex = 0;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4_Paint);
            // 
            // grpBox_select
            // 
            this.grpBox_select.Controls.Add(this.dgView_SearchResult);
            this.grpBox_select.Controls.Add(this.dgView_Users);
            this.grpBox_select.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpBox_select.ForeColor = System.Drawing.SystemColors.Desktop;
            this.grpBox_select.Location = new System.Drawing.Point(28, 39);
            this.grpBox_select.Name = "grpBox_select";
            this.grpBox_select.Size = new System.Drawing.Size(752, 296);
            this.grpBox_select.TabIndex = 4;
            this.grpBox_select.TabStop = false;
            this.grpBox_select.Text = "Select Folders";
            // 
            // dgView_SearchResult
            // 
            this.dgView_SearchResult.AllowUserToAddRows = false;
            this.dgView_SearchResult.AllowUserToDeleteRows = false;
            this.dgView_SearchResult.BackgroundColor = System.Drawing.Color.White;
            this.dgView_SearchResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView_SearchResult.GridColor = System.Drawing.Color.White;
            this.dgView_SearchResult.Location = new System.Drawing.Point(5, 20);
            this.dgView_SearchResult.Margin = new System.Windows.Forms.Padding(7);
            this.dgView_SearchResult.Name = "dgView_SearchResult";
            this.dgView_SearchResult.RowHeadersVisible = false;
            this.dgView_SearchResult.Size = new System.Drawing.Size(742, 264);
            this.dgView_SearchResult.TabIndex = 5;
            this.dgView_SearchResult.Visible = false;
            // 
            // dgView_Users
            // 
            this.dgView_Users.AllowUserToAddRows = false;
            this.dgView_Users.AllowUserToDeleteRows = false;
            this.dgView_Users.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.MidnightBlue;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgView_Users.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgView_Users.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView_Users.GridColor = System.Drawing.Color.White;
            this.dgView_Users.Location = new System.Drawing.Point(24, 33);
            this.dgView_Users.Margin = new System.Windows.Forms.Padding(7);
            this.dgView_Users.Name = "dgView_Users";
            this.dgView_Users.RowHeadersVisible = false;
            this.dgView_Users.Size = new System.Drawing.Size(725, 175);
            this.dgView_Users.TabIndex = 3;
            this.dgView_Users.Visible = false;
            this.dgView_Users.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_Users_CellValidated);
            this.dgView_Users.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_Users_CellValidated);
            this.dgView_Users.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_Users_RowValidated);
            this.dgView_Users.Validated += new System.EventHandler(this.dgView_Users_Validated);
            // 
            // txtboxSearch
            // 
            // 
            // 
            // 
            this.txtboxSearch.Border.Class = "TextBoxBorder";
            this.txtboxSearch.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtboxSearch.BackColor = System.Drawing.Color.White;
            this.txtboxSearch.ForeColor = System.Drawing.Color.Black;
            this.txtboxSearch.Location = new System.Drawing.Point(450, 12);
            this.txtboxSearch.Name = "txtboxSearch";
            this.txtboxSearch.Size = new System.Drawing.Size(260, 21);
            this.txtboxSearch.TabIndex = 4;
            this.txtboxSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtboxSearch_MouseClick);
            this.txtboxSearch.TextChanged += new System.EventHandler(this.textBoxX1_TextChanged);
            this.txtboxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtboxSearch_KeyPress);
            this.txtboxSearch.MouseLeave += new System.EventHandler(this.txtboxSearch_MouseLeave);
            this.txtboxSearch.Validated += new System.EventHandler(this.txtboxSearch_Validated);
            // 
            // chkBox_SelectAll
            // 
            this.chkBox_SelectAll.Checked = true;
            this.chkBox_SelectAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBox_SelectAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBox_SelectAll.ForeColor = System.Drawing.SystemColors.Desktop;
            this.chkBox_SelectAll.Location = new System.Drawing.Point(30, 11);
            this.chkBox_SelectAll.Name = "chkBox_SelectAll";
            this.chkBox_SelectAll.Size = new System.Drawing.Size(123, 21);
            this.chkBox_SelectAll.TabIndex = 6;
            this.chkBox_SelectAll.Text = "Select All Users";
            this.chkBox_SelectAll.UseVisualStyleBackColor = true;
            this.chkBox_SelectAll.CheckedChanged += new System.EventHandler(this.chkBox_SelectAll_CheckedChanged);
            // 
            // grpBox_tree
            // 
            this.grpBox_tree.Controls.Add(this.trView_Folders);
            this.grpBox_tree.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpBox_tree.ForeColor = System.Drawing.SystemColors.Desktop;
            this.grpBox_tree.Location = new System.Drawing.Point(17, 3);
            this.grpBox_tree.Name = "grpBox_tree";
            this.grpBox_tree.Size = new System.Drawing.Size(763, 335);
            this.grpBox_tree.TabIndex = 9;
            this.grpBox_tree.TabStop = false;
            this.grpBox_tree.Text = "Select Folders";
            // 
            // trView_Folders
            // 
            this.trView_Folders.CheckBoxes = true;
            this.trView_Folders.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trView_Folders.ImageIndex = 0;
            this.trView_Folders.ImageList = this.imageList;
            this.trView_Folders.Location = new System.Drawing.Point(11, 19);
            this.trView_Folders.Margin = new System.Windows.Forms.Padding(7);
            this.trView_Folders.Name = "trView_Folders";
            this.trView_Folders.SelectedImageIndex = 0;
            this.trView_Folders.Size = new System.Drawing.Size(742, 306);
            this.trView_Folders.TabIndex = 4;
            this.trView_Folders.Visible = false;
            this.trView_Folders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trView_Folders_AfterCheck);
            this.trView_Folders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trView_Folders_AfterSelect);
            this.trView_Folders.Validated += new System.EventHandler(this.trView_Folders_Validated);
            // 
            // imageList
            // 
            this.imageList.Images.AddRange(new System.Drawing.Image[] { (System.Drawing.Image)resources.GetObject("folder.png"), (System.Drawing.Image)resources.GetObject("user.png") });
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder.png");
            this.imageList.Images.SetKeyName(1, "user.png");
            // 
            // pnl_middle
            // 
            this.pnl_middle.Controls.Add(this.panel3);
            this.pnl_middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_middle.Location = new System.Drawing.Point(0, 64);
            this.pnl_middle.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_middle.Name = "pnl_middle";
            this.pnl_middle.Size = new System.Drawing.Size(792, 70);
            this.pnl_middle.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.linkLable_Samplecsv);
            this.panel3.Controls.Add(this.lbl_MailboxName);
            this.panel3.Controls.Add(this.btn_BrowseCSV);
            this.panel3.Controls.Add(this.txtBoxCSV);
            this.panel3.Controls.Add(this.lbl_CSVpath);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(792, 70);
            this.panel3.TabIndex = 1;
            // 
            // linkLable_Samplecsv
            // 
            this.linkLable_Samplecsv.AutoSize = true;
            this.linkLable_Samplecsv.Location = new System.Drawing.Point(30, 41);
            this.linkLable_Samplecsv.Name = "linkLable_Samplecsv";
            this.linkLable_Samplecsv.Size = new System.Drawing.Size(63, 13);
            this.linkLable_Samplecsv.TabIndex = 12;
            this.linkLable_Samplecsv.TabStop = true;
            this.linkLable_Samplecsv.Text = "Sample CSV";
            this.linkLable_Samplecsv.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLable_Samplecsv_LinkClicked);
            // 
            // lbl_MailboxName
            // 
            this.lbl_MailboxName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_MailboxName.Location = new System.Drawing.Point(25, 28);
            this.lbl_MailboxName.Name = "lbl_MailboxName";
            this.lbl_MailboxName.Size = new System.Drawing.Size(635, 23);
            this.lbl_MailboxName.TabIndex = 7;
            // 
            // btn_BrowseCSV
            // 
            this.btn_BrowseCSV.BackColor = System.Drawing.SystemColors.Window;
            this.btn_BrowseCSV.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_BrowseCSV.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_BrowseCSV.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_BrowseCSV.Location = new System.Drawing.Point(684, 18);
            this.btn_BrowseCSV.Name = "btn_BrowseCSV";
            this.btn_BrowseCSV.Size = new System.Drawing.Size(79, 33);
            this.btn_BrowseCSV.TabIndex = 11;
            this.btn_BrowseCSV.Text = "Browse";
            this.btn_BrowseCSV.UseVisualStyleBackColor = false;
            this.btn_BrowseCSV.Click += new System.EventHandler(this.btn_BrowseCSV_Click);
            this.btn_BrowseCSV.MouseEnter += new System.EventHandler(this.btn_Export_MouseEnter);
            this.btn_BrowseCSV.MouseLeave += new System.EventHandler(this.btn_Back_MouseLeave);
            // 
            // txtBoxCSV
            // 
            this.txtBoxCSV.BackColor = System.Drawing.Color.White;
            this.txtBoxCSV.Location = new System.Drawing.Point(139, 20);
            this.txtBoxCSV.Name = "txtBoxCSV";
            this.txtBoxCSV.ReadOnly = true;
            this.txtBoxCSV.Size = new System.Drawing.Size(521, 21);
            this.txtBoxCSV.TabIndex = 10;
            // 
            // lbl_CSVpath
            // 
            this.lbl_CSVpath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CSVpath.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbl_CSVpath.Location = new System.Drawing.Point(25, 18);
            this.lbl_CSVpath.Name = "lbl_CSVpath";
            this.lbl_CSVpath.Size = new System.Drawing.Size(105, 23);
            this.lbl_CSVpath.TabIndex = 9;
            this.lbl_CSVpath.Text = "CSV File Path:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 64);
            this.panel1.TabIndex = 2;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Back);
            this.pnl_Bottom.Controls.Add(this.btn_Browse);
            this.pnl_Bottom.Controls.Add(this.lbl_destiPath);
            this.pnl_Bottom.Controls.Add(this.btn_Export);
            this.pnl_Bottom.Controls.Add(this.txtbox_Destination);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 472);
            this.pnl_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(792, 101);
            this.pnl_Bottom.TabIndex = 3;
            // 
            // btn_Back
            // 
            this.btn_Back.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Back.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Back.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Back.Location = new System.Drawing.Point(247, 50);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(100, 39);
            this.btn_Back.TabIndex = 3;
            this.btn_Back.Text = "Back";
            this.btn_Back.UseVisualStyleBackColor = false;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            this.btn_Back.MouseEnter += new System.EventHandler(this.btn_Back_MouseEnter);
            this.btn_Back.MouseLeave += new System.EventHandler(this.btn_Back_MouseLeave);
            // 
            // btn_Browse
            // 
            this.btn_Browse.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Browse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Browse.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Browse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Browse.Location = new System.Drawing.Point(684, 11);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(79, 33);
            this.btn_Browse.TabIndex = 2;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = false;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            this.btn_Browse.MouseEnter += new System.EventHandler(this.btn_Browse_MouseEnter);
            this.btn_Browse.MouseLeave += new System.EventHandler(this.btn_Browse_MouseLeave);
            // 
            // lbl_destiPath
            // 
            this.lbl_destiPath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_destiPath.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbl_destiPath.Location = new System.Drawing.Point(25, 11);
            this.lbl_destiPath.Name = "lbl_destiPath";
            this.lbl_destiPath.Size = new System.Drawing.Size(115, 23);
            this.lbl_destiPath.TabIndex = 3;
            this.lbl_destiPath.Text = "Destination Path:";
            // 
            // btn_Export
            // 
            this.btn_Export.BackColor = System.Drawing.SystemColors.Window;
            this.btn_Export.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Export.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Export.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_Export.Location = new System.Drawing.Point(378, 50);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(100, 39);
            this.btn_Export.TabIndex = 2;
            this.btn_Export.Text = "Export";
            this.btn_Export.UseVisualStyleBackColor = false;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            this.btn_Export.MouseEnter += new System.EventHandler(this.btn_Export_MouseEnter);
            this.btn_Export.MouseLeave += new System.EventHandler(this.btn_Export_MouseLeave);
            // 
            // txtbox_Destination
            // 
            this.txtbox_Destination.BackColor = System.Drawing.Color.White;
            this.txtbox_Destination.Location = new System.Drawing.Point(145, 11);
            this.txtbox_Destination.Name = "txtbox_Destination";
            this.txtbox_Destination.ReadOnly = true;
            this.txtbox_Destination.Size = new System.Drawing.Size(521, 21);
            this.txtbox_Destination.TabIndex = 0;
            // 
            // btn_serach
            // 
            this.btn_serach.BackColor = System.Drawing.SystemColors.Window;
            this.btn_serach.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_serach.BackgroundImage")));
            this.btn_serach.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_serach.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_serach.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btn_serach.Location = new System.Drawing.Point(722, 12);
            this.btn_serach.Name = "btn_serach";
            this.btn_serach.Size = new System.Drawing.Size(29, 24);
            this.btn_serach.TabIndex = 8;
            this.btn_serach.UseVisualStyleBackColor = false;
            this.btn_serach.Click += new System.EventHandler(this.btn_serach_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::Office365Backup.Properties.Resources.Untitled11;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 64);
            this.panel2.TabIndex = 0;
            // 
            // AddImpersonatedUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnl_main);
            this.Name = "AddImpersonatedUsers";
            this.Size = new System.Drawing.Size(792, 573);
            this.pnl_main.ResumeLayout(false);
            this.tblPanel_main.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.grpBox_select.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgView_SearchResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgView_Users)).EndInit();
            this.grpBox_tree.ResumeLayout(false);
            this.pnl_middle.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_main;
        private System.Windows.Forms.TableLayoutPanel tblPanel_main;
        private System.Windows.Forms.Panel pnl_middle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dgView_Users;
        private DevComponents.DotNetBar.Controls.TextBoxX txtboxSearch;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TreeView trView_Folders;
        private System.Windows.Forms.GroupBox grpBox_select;
        internal System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel pnl_Bottom;
        private System.Windows.Forms.TextBox txtbox_Destination;
        private System.Windows.Forms.Button btn_Back;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.Label lbl_destiPath;
        private System.Windows.Forms.CheckBox chkBox_SelectAll;
        internal System.Windows.Forms.Label lbl_MailboxName;
        private System.Windows.Forms.DataGridView dgView_SearchResult;
        private System.Windows.Forms.Button btn_serach;
        private System.Windows.Forms.Button btn_BrowseCSV;
        private System.Windows.Forms.TextBox txtBoxCSV;
        private System.Windows.Forms.Label lbl_CSVpath;
        private System.Windows.Forms.GroupBox grpBox_tree;
        internal System.Windows.Forms.LinkLabel linkLable_Samplecsv;
    }
}
