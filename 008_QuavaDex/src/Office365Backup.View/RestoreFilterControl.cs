/*
 * A restore filter panel of category checkboxes, all of which start checked. Toggling Mails or
 * Calendar copies both boxes into m_ISMails and m_IsCalendars and raises eveActivateControl with
 * the pair. Unchecking Mails also clears and disables the folder-hierarchy box, and that box's own
 * handler then hides its explanatory label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Office365Backup.View
{
    public class RestoreFilterControl : UserControl
    {
        /// <summary>
        /// Subscribers always receive both flags together, so they see the full Mails and Calendar
        /// state rather than only the box that changed.
        /// </summary>
        internal delegate void ActivateControl(bool m_isMails, bool m_isCalendar);
        internal event ActivateControl eveActivateControl;
        /// <summary>
        /// Starts true to match the designer defaults of chk_Mails and chk_Cal, and is refreshed
        /// only when one of those two boxes changes.
        /// </summary>
        internal bool m_ISMails = true;
        internal bool m_IsCalendars = true;

        private IContainer components = null;
        private Panel pnl_Main1;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        internal CheckBox chk_Contact;
        internal CheckBox chk_Cal;
        internal CheckBox chk_Mails;
        internal GroupBox groupBoxCatagory;
        private PictureBox pictureBox6;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        internal CheckBox chk_Notes;
        internal CheckBox chk_Journal;
        internal CheckBox chk_Task;
        private Label lbl_FolderHierarchy;
        private CheckBox chk_FoldHirerchy;

        public RestoreFilterControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so it overrides the Black ForeColor that the
            // designer gives chk_Mails, chk_Cal and chk_Contact.
            this.groupBoxCatagory.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Notes.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Cal.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Contact.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Journal.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Mails.ForeColor = Color.FromArgb(0, 78, 152);
            chk_Task.ForeColor = Color.FromArgb(0, 78, 152);
            chk_FoldHirerchy.ForeColor = Color.FromArgb(0, 78, 152);
        }


        /// <summary>
        /// The Contacts, Notes, Journals and Task handlers are empty; those choices reach other
        /// code through the internal CheckBox fields.
        /// </summary>
        private void chkBox_Contact_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chk_Notes_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkBox_Journal_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkbox_Task_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkbox_Mails_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                m_ISMails = chk_Mails.Checked;
                m_IsCalendars = chk_Cal.Checked;
                if (eveActivateControl != null)
                {
                    eveActivateControl(m_ISMails,m_IsCalendars);
                }
                // If the box was checked, setting Checked to false raises
                // chk_FoldHirerchy_CheckedChanged, which hides the label; re-checking Mails only
                // re-enables the box and leaves it unchecked.
                if (chk_Mails.Checked == false)
                {
                    chk_FoldHirerchy.Checked = false;
                    chk_FoldHirerchy.Enabled = false;
                }
                else chk_FoldHirerchy.Enabled = true;
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Same flag sync as the Mails handler, but it leaves the folder-hierarchy option alone.
        /// </summary>
        private void chkBox_Cal_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                m_ISMails = chk_Mails.Checked;
                m_IsCalendars = chk_Cal.Checked;
                if (eveActivateControl != null)
                {
                    eveActivateControl(m_ISMails,m_IsCalendars);
                }
            }
            catch (Exception Ex)
            {

            }
        }

        private void chk_FoldHirerchy_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                lbl_FolderHierarchy.Visible = true;
            }
            else { lbl_FolderHierarchy.Visible = false; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: every category box starts checked, while chk_Notes and pictureBox6
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RestoreFilterControl));
            this.pnl_Main1 = new Panel();
            this.lbl_FolderHierarchy = new Label();
            this.chk_FoldHirerchy = new CheckBox();
            this.groupBoxCatagory = new GroupBox();
            this.pictureBox6 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.chk_Notes = new CheckBox();
            this.chk_Journal = new CheckBox();
            this.chk_Task = new CheckBox();
            this.pictureBox5 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.chk_Contact = new CheckBox();
            this.chk_Cal = new CheckBox();
            this.chk_Mails = new CheckBox();
            this.pnl_Main1.SuspendLayout();
            this.groupBoxCatagory.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Main1
            // 
            this.pnl_Main1.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.pnl_Main1.Controls.Add(this.lbl_FolderHierarchy);
            this.pnl_Main1.Controls.Add(this.chk_FoldHirerchy);
            this.pnl_Main1.Controls.Add(this.groupBoxCatagory);
            this.pnl_Main1.Dock = DockStyle.Fill;
            this.pnl_Main1.Location = new Point(0, 0);
            this.pnl_Main1.Margin = new Padding(0);
            this.pnl_Main1.Name = "pnl_Main1";
            this.pnl_Main1.Size = new Size(445, 277);
            this.pnl_Main1.TabIndex = 0;
            // 
            // lbl_FolderHierarchy
            // 
            this.lbl_FolderHierarchy.BackColor = Color.Transparent;
            this.lbl_FolderHierarchy.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FolderHierarchy.ForeColor = Color.Red;
            this.lbl_FolderHierarchy.Location = new Point(23, 191);
            this.lbl_FolderHierarchy.Name = "lbl_FolderHierarchy";
            this.lbl_FolderHierarchy.Size = new Size(395, 30);
            this.lbl_FolderHierarchy.TabIndex = 2;
            this.lbl_FolderHierarchy.Text = "This option will create folder with user name and  add PST folders to it. (For mail type folders)";
            // 
            // chk_FoldHirerchy
            // 
            this.chk_FoldHirerchy.AutoSize = true;
            this.chk_FoldHirerchy.BackColor = Color.Transparent;
            this.chk_FoldHirerchy.Checked = true;
            this.chk_FoldHirerchy.CheckState = CheckState.Checked;
            this.chk_FoldHirerchy.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_FoldHirerchy.Location = new Point(26, 167);
            this.chk_FoldHirerchy.Name = "chk_FoldHirerchy";
            this.chk_FoldHirerchy.Size = new Size(168, 18);
            this.chk_FoldHirerchy.TabIndex = 1;
            this.chk_FoldHirerchy.Text = "Create Folder Hierarchy";
            this.chk_FoldHirerchy.UseVisualStyleBackColor = false;
            this.chk_FoldHirerchy.CheckedChanged += new EventHandler(this.chk_FoldHirerchy_CheckedChanged);
            // 
            // groupBoxCatagory
            // 
            this.groupBoxCatagory.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.groupBoxCatagory.Controls.Add(this.pictureBox6);
            this.groupBoxCatagory.Controls.Add(this.pictureBox2);
            this.groupBoxCatagory.Controls.Add(this.pictureBox1);
            this.groupBoxCatagory.Controls.Add(this.chk_Notes);
            this.groupBoxCatagory.Controls.Add(this.chk_Journal);
            this.groupBoxCatagory.Controls.Add(this.chk_Task);
            this.groupBoxCatagory.Controls.Add(this.pictureBox5);
            this.groupBoxCatagory.Controls.Add(this.pictureBox4);
            this.groupBoxCatagory.Controls.Add(this.pictureBox3);
            this.groupBoxCatagory.Controls.Add(this.chk_Contact);
            this.groupBoxCatagory.Controls.Add(this.chk_Cal);
            this.groupBoxCatagory.Controls.Add(this.chk_Mails);
            this.groupBoxCatagory.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCatagory.Location = new Point(13, 17);
            this.groupBoxCatagory.Name = "groupBoxCatagory";
            this.groupBoxCatagory.Size = new Size(413, 127);
            this.groupBoxCatagory.TabIndex = 0;
            this.groupBoxCatagory.TabStop = false;
            this.groupBoxCatagory.Text = "Select Catagory";
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = Color.White;
            this.pictureBox6.BackgroundImage = ((Image)(resources.GetObject("pictureBox6.BackgroundImage")));
            this.pictureBox6.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox6.ForeColor = Color.Black;
            this.pictureBox6.Location = new Point(293, 84);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new Size(28, 19);
            this.pictureBox6.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox6.TabIndex = 19;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.White;
            this.pictureBox2.BackgroundImage = ((Image)(resources.GetObject("pictureBox2.BackgroundImage")));
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox2.ForeColor = Color.Black;
            this.pictureBox2.Location = new Point(149, 84);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(28, 19);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 18;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.BackgroundImage = ((Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox1.ForeColor = Color.Black;
            this.pictureBox1.Location = new Point(13, 84);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(28, 19);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // chk_Notes
            // 
            this.chk_Notes.AutoSize = true;
            this.chk_Notes.BackColor = Color.Transparent;
            this.chk_Notes.Checked = true;
            this.chk_Notes.CheckState = CheckState.Checked;
            this.chk_Notes.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Notes.Location = new Point(324, 86);
            this.chk_Notes.Name = "chk_Notes";
            this.chk_Notes.Size = new Size(61, 18);
            this.chk_Notes.TabIndex = 16;
            this.chk_Notes.Text = "Notes";
            this.chk_Notes.UseVisualStyleBackColor = false;
            this.chk_Notes.Visible = false;
            this.chk_Notes.CheckedChanged += new EventHandler(this.chk_Notes_CheckedChanged);
            // 
            // chk_Journal
            // 
            this.chk_Journal.AutoSize = true;
            this.chk_Journal.BackColor = Color.Transparent;
            this.chk_Journal.Checked = true;
            this.chk_Journal.CheckState = CheckState.Checked;
            this.chk_Journal.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Journal.Location = new Point(184, 86);
            this.chk_Journal.Name = "chk_Journal";
            this.chk_Journal.Size = new Size(77, 18);
            this.chk_Journal.TabIndex = 15;
            this.chk_Journal.Text = "Journals";
            this.chk_Journal.UseVisualStyleBackColor = false;
            this.chk_Journal.CheckedChanged += new EventHandler(this.chkBox_Journal_CheckedChanged);
            // 
            // chk_Task
            // 
            this.chk_Task.AutoSize = true;
            this.chk_Task.BackColor = Color.Transparent;
            this.chk_Task.Checked = true;
            this.chk_Task.CheckState = CheckState.Checked;
            this.chk_Task.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Task.Location = new Point(46, 86);
            this.chk_Task.Name = "chk_Task";
            this.chk_Task.Size = new Size(53, 18);
            this.chk_Task.TabIndex = 14;
            this.chk_Task.Text = "Task";
            this.chk_Task.UseVisualStyleBackColor = false;
            this.chk_Task.CheckedChanged += new EventHandler(this.chkbox_Task_CheckedChanged);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = Color.White;
            this.pictureBox5.BackgroundImage = global::Office365Backup.Properties.Resources.contact;
            this.pictureBox5.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox5.ForeColor = Color.Black;
            this.pictureBox5.Location = new Point(293, 32);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new Size(26, 19);
            this.pictureBox5.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox5.TabIndex = 13;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = Color.White;
            this.pictureBox4.BackgroundImage = global::Office365Backup.Properties.Resources.calender;
            this.pictureBox4.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox4.ForeColor = Color.Black;
            this.pictureBox4.Location = new Point(149, 32);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(28, 20);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 12;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.White;
            this.pictureBox3.BackgroundImage = global::Office365Backup.Properties.Resources.mail;
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox3.ForeColor = Color.Black;
            this.pictureBox3.Location = new Point(13, 32);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(28, 19);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 11;
            this.pictureBox3.TabStop = false;
            // 
            // chk_Contact
            // 
            this.chk_Contact.AutoSize = true;
            this.chk_Contact.BackColor = Color.White;
            this.chk_Contact.Checked = true;
            this.chk_Contact.CheckState = CheckState.Checked;
            this.chk_Contact.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Contact.ForeColor = Color.Black;
            this.chk_Contact.Location = new Point(324, 32);
            this.chk_Contact.Name = "chk_Contact";
            this.chk_Contact.Size = new Size(81, 18);
            this.chk_Contact.TabIndex = 10;
            this.chk_Contact.Text = "Contacts";
            this.chk_Contact.UseVisualStyleBackColor = false;
            this.chk_Contact.CheckedChanged += new EventHandler(this.chkBox_Contact_CheckedChanged);
            // 
            // chk_Cal
            // 
            this.chk_Cal.AutoSize = true;
            this.chk_Cal.BackColor = Color.White;
            this.chk_Cal.Checked = true;
            this.chk_Cal.CheckState = CheckState.Checked;
            this.chk_Cal.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Cal.ForeColor = Color.Black;
            this.chk_Cal.Location = new Point(184, 32);
            this.chk_Cal.Name = "chk_Cal";
            this.chk_Cal.Size = new Size(79, 18);
            this.chk_Cal.TabIndex = 9;
            this.chk_Cal.Text = "Calendar";
            this.chk_Cal.UseVisualStyleBackColor = false;
            this.chk_Cal.CheckedChanged += new EventHandler(this.chkBox_Cal_CheckedChanged);
            // 
            // chk_Mails
            // 
            this.chk_Mails.AutoSize = true;
            this.chk_Mails.BackColor = Color.White;
            this.chk_Mails.Checked = true;
            this.chk_Mails.CheckState = CheckState.Checked;
            this.chk_Mails.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chk_Mails.ForeColor = Color.Black;
            this.chk_Mails.Location = new Point(46, 32);
            this.chk_Mails.Name = "chk_Mails";
            this.chk_Mails.Size = new Size(56, 18);
            this.chk_Mails.TabIndex = 8;
            this.chk_Mails.Text = "Mails";
            this.chk_Mails.UseVisualStyleBackColor = false;
            this.chk_Mails.CheckedChanged += new EventHandler(this.chkbox_Mails_CheckedChanged);
            // 
            // RestoreFilterControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnl_Main1);
            this.Margin = new Padding(0);
            this.Name = "RestoreFilterControl";
            this.Size = new Size(445, 277);
            this.pnl_Main1.ResumeLayout(false);
            this.pnl_Main1.PerformLayout();
            this.groupBoxCatagory.ResumeLayout(false);
            this.groupBoxCatagory.PerformLayout();
            ((ISupportInitialize)(this.pictureBox6)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox5)).EndInit();
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
