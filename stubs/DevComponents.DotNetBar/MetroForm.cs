// Stand-in for DevComponents.DotNetBar.Metro.MetroForm (commercial DotNetBar suite): a plain Form whose two
// title buttons (Help, e.g. "Buy", and Settings, e.g. "About Us") are ordinary buttons on a strip at the top
// of the window, shown per their *Visible flags, raising HelpButtonClick and SettingsButtonClick.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Metro
{
    /// <summary>
    /// Form with a title text and the Help and Settings title buttons.
    /// </summary>
    public class MetroForm : Form
    {
        #region Variables Declaration

        private readonly FlowLayoutPanel m_pnlTitleButtons;
        private readonly Button m_btnHelp;
        private readonly Button m_btnSettings;
        private bool m_bHelpButtonVisible;
        private bool m_bSettingsButtonVisible;

        #endregion

        #region Events

        /// <summary>Raised when the Help title button is clicked.</summary>
        public event EventHandler HelpButtonClick;

        /// <summary>Raised when the Settings title button is clicked.</summary>
        public event EventHandler SettingsButtonClick;

        #endregion

        /// <summary>
        /// Constructor: builds the (hidden) strip of title buttons.
        /// </summary>
        public MetroForm()
        {
            m_btnHelp = CreateTitleButton("btn_TitleHelp");
            m_btnHelp.Click += delegate(object sender, EventArgs e) { if (HelpButtonClick != null) HelpButtonClick(this, e); };
            m_btnSettings = CreateTitleButton("btn_TitleSettings");
            m_btnSettings.Click += delegate(object sender, EventArgs e) { if (SettingsButtonClick != null) SettingsButtonClick(this, e); };

            m_pnlTitleButtons = new FlowLayoutPanel();
            m_pnlTitleButtons.Name = "pnl_TitleButtons";
            m_pnlTitleButtons.Dock = DockStyle.Top;
            m_pnlTitleButtons.Height = 28;
            m_pnlTitleButtons.FlowDirection = FlowDirection.RightToLeft;
            m_pnlTitleButtons.Controls.Add(m_btnSettings);
            m_pnlTitleButtons.Controls.Add(m_btnHelp);
            Controls.Add(m_pnlTitleButtons);
            UpdateTitleButtons();
        }

        #region Properties

        /// <summary>Text of the title bar (the form's Text).</summary>
        public string TitleText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Text of the Help title button.</summary>
        public string HelpButtonText
        {
            get { return m_btnHelp.Text; }
            set { m_btnHelp.Text = value; }
        }

        /// <summary>Whether the Help title button shows.</summary>
        public bool HelpButtonVisible
        {
            get { return m_bHelpButtonVisible; }
            set { m_bHelpButtonVisible = value; UpdateTitleButtons(); }
        }

        /// <summary>Text of the Settings title button.</summary>
        public string SettingsButtonText
        {
            get { return m_btnSettings.Text; }
            set { m_btnSettings.Text = value; }
        }

        /// <summary>Whether the Settings title button shows.</summary>
        public bool SettingsButtonVisible
        {
            get { return m_bSettingsButtonVisible; }
            set { m_bSettingsButtonVisible = value; UpdateTitleButtons(); }
        }

        #endregion

        /// <summary>
        /// Puts the strip behind the derived form's controls, so that it docks first and a filling panel stays
        /// below it, and grows the window by the strip's height, so the designed client area keeps its size.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_pnlTitleButtons.SendToBack();
            if (m_bHelpButtonVisible || m_bSettingsButtonVisible)
            {
                ClientSize = new Size(ClientSize.Width, ClientSize.Height + m_pnlTitleButtons.Height);
            }
            base.OnLoad(e);
        }

        #region Private Methods

        private static Button CreateTitleButton(string p_strName)
        {
            Button l_btnTitle = new Button();
            l_btnTitle.Name = p_strName;
            l_btnTitle.AutoSize = true;
            l_btnTitle.FlatStyle = FlatStyle.Flat;
            l_btnTitle.Margin = new Padding(2);
            return l_btnTitle;
        }

        private void UpdateTitleButtons()
        {
            m_btnHelp.Visible = m_bHelpButtonVisible;
            m_btnSettings.Visible = m_bSettingsButtonVisible;
            m_pnlTitleButtons.Visible = m_bHelpButtonVisible || m_bSettingsButtonVisible;
        }

        #endregion
    }
}
