// Stand-in for the DevComponents DotNetBar controls ButtonX, LabelX, CheckBoxX, TextBoxX and their ElementStyle
// (commercial suite). Each derives from the Windows Forms control and adds only the members QuavaDex sets;
// the DotNetBar look (colour tables, styles, rounded corners) is kept as plain values and not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Enums

    /// <summary>Colour tables of a ButtonX.</summary>
    public enum eButtonColor { OrangeWithBackground }

    /// <summary>Corner shapes of an element style.</summary>
    public enum eCornerType { Square }

    /// <summary>Visual styles of the DotNetBar controls.</summary>
    public enum eDotNetBarStyle { StyleManagerControlled, Office2010 }

    #endregion

    /// <summary>
    /// Style of a control's background or border, as the designers set it.
    /// </summary>
    public class ElementStyle
    {
        /// <summary>Corner shape.</summary>
        public eCornerType CornerType { get; set; }

        /// <summary>Name of the style class (e.g. "TextBoxBorder").</summary>
        public string Class { get; set; }
    }

    /// <summary>
    /// A push button with a DotNetBar colour table and style.
    /// </summary>
    public class ButtonX : Button
    {
        /// <summary>Colour table of the button.</summary>
        public eButtonColor ColorTable { get; set; }

        /// <summary>Visual style of the button.</summary>
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>
    /// A label with a DotNetBar background style.
    /// </summary>
    public class LabelX : Label
    {
        /// <summary>
        /// Styles set here are only stored and never drawn, unlike DotNetBar, which paints from
        /// them.
        /// </summary>
        private readonly ElementStyle m_BackgroundStyle = new ElementStyle();

        /// <summary>Background style; designers set its members.</summary>
        public ElementStyle BackgroundStyle { get { return m_BackgroundStyle; } }

        /// <summary>Colour of the single line under the text.</summary>
        public Color SingleLineColor { get; set; }

        /// <summary>Visual style of the label.</summary>
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A check box with a DotNetBar background style and text colour.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        private readonly ElementStyle m_BackgroundStyle = new ElementStyle();

        /// <summary>Background style; designers set its members.</summary>
        public ElementStyle BackgroundStyle { get { return m_BackgroundStyle; } }

        /// <summary>Visual style of the check box.</summary>
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Colour of the text (the control's ForeColor).</summary>
        public Color TextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }

    /// <summary>
    /// A text box with a DotNetBar border style.
    /// </summary>
    public class TextBoxX : TextBox
    {
        private readonly ElementStyle m_Border = new ElementStyle();

        /// <summary>Border style; designers set its members.</summary>
        public ElementStyle Border { get { return m_Border; } }
    }
}
