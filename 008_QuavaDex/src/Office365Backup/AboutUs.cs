/*
 * Fills and shows an About dialog. AboutUsParams carries the product name, version, web site,
 * company and year; SetFields copies them into labels; clicking the link passes its text to
 * MessageClass.OpenLink. The form holds no data until SetFields runs, so a caller must call it
 * before showing the box.
 */
using System;
using System.Windows.Forms;
using Office365Backup.Common;

namespace Office365Backup
{
    /// <summary>
    /// What the About box shows.
    /// </summary>
    public class AboutUsParams
    {
        /// <summary>Product name ("&amp;" doubled, for a label with mnemonics).</summary>
        public string ProductName { get; set; }

        /// <summary>Product version, e.g. 1.1.0.0.</summary>
        public string ProductVersion { get; set; }

        /// <summary>Address of the product's web site.</summary>
        public string ProductWebSite { get; set; }

        /// <summary>Company name.</summary>
        public string CompanyName { get; set; }

        /// <summary>Copyright year.</summary>
        public string Year { get; set; }
    }

    /// <summary>
    /// About box ("About Us" title button of the main window): product, version, web site and company.
    /// </summary>
    public class AboutUs : Form
    {
        #region Variable Declaration

        private Label lbl_ProductName;
        private Label lbl_Version;
        private LinkLabel lnkLbl_WebSite;
        private Label lbl_Copyright;
        private Button btn_OK;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public AboutUs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the given product details.
        /// </summary>
        /// <param name="p_objAboutUsParams">Product, version, web site, company and year.</param>
        public void SetFields(AboutUsParams p_objAboutUsParams)
        {
            // The argument itself must not be null. A null member only leaves its label empty, or
            // part of the composed text blank.
            lbl_ProductName.Text = p_objAboutUsParams.ProductName;
            lbl_Version.Text = "Version " + p_objAboutUsParams.ProductVersion;
            // The link click passes this same label text on, so what is shown is exactly what gets
            // opened.
            lnkLbl_WebSite.Text = p_objAboutUsParams.ProductWebSite;
            lbl_Copyright.Text = "Copyright \u00A9 " + p_objAboutUsParams.Year + " " + p_objAboutUsParams.CompanyName + ". All rights reserved.";
        }

        #region Events

        private void lnkLbl_WebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any failure while opening the link is logged and swallowed, so the dialog stays
                // open and no exception reaches the user.
                MessageClass.OpenLink(lnkLbl_WebSite.Text);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("AboutUs", "lnkLbl_WebSite_LinkClicked", ex);
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // OK is also the AcceptButton, so Enter closes the box the same way.
            Close();
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbl_ProductName = new System.Windows.Forms.Label();
            this.lbl_Version = new System.Windows.Forms.Label();
            this.lnkLbl_WebSite = new System.Windows.Forms.LinkLabel();
            this.lbl_Copyright = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_ProductName
            // 
            this.lbl_ProductName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_ProductName.ForeColor = System.Drawing.Color.FromArgb(0, 78, 152);
            this.lbl_ProductName.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ProductName.Location = new System.Drawing.Point(20, 20);
            this.lbl_ProductName.Name = "lbl_ProductName";
            this.lbl_ProductName.Size = new System.Drawing.Size(368, 24);
            this.lbl_ProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Version
            // 
            this.lbl_Version.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Version.Location = new System.Drawing.Point(20, 52);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new System.Drawing.Size(368, 20);
            this.lbl_Version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkLbl_WebSite
            // 
            this.lnkLbl_WebSite.BackColor = System.Drawing.Color.Transparent;
            this.lnkLbl_WebSite.Location = new System.Drawing.Point(20, 78);
            this.lnkLbl_WebSite.Name = "lnkLbl_WebSite";
            this.lnkLbl_WebSite.Size = new System.Drawing.Size(368, 20);
            this.lnkLbl_WebSite.TabIndex = 1;
            this.lnkLbl_WebSite.TabStop = true;
            this.lnkLbl_WebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLbl_WebSite_LinkClicked);
            // 
            // lbl_Copyright
            // 
            this.lbl_Copyright.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Copyright.Location = new System.Drawing.Point(20, 104);
            this.lbl_Copyright.Name = "lbl_Copyright";
            this.lbl_Copyright.Size = new System.Drawing.Size(368, 20);
            this.lbl_Copyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(155, 138);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(90, 30);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // AboutUs
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Office365Backup.Properties.Resources.index;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 185);
            this.Controls.Add(this.lbl_ProductName);
            this.Controls.Add(this.lbl_Version);
            this.Controls.Add(this.lnkLbl_WebSite);
            this.Controls.Add(this.lbl_Copyright);
            this.Controls.Add(this.btn_OK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutUs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About Us";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
