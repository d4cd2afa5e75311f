// Stand-in for the commercial DevExpress WinForms controls: LabelControl, SimpleButton, TextEdit, PanelControl and
// XtraMessageBox, built on the plain WinForms Label, Button, TextBox, Panel and MessageBox.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// TextEdit builds its RepositoryItemTextEdit with itself as owner. At EndInit the font is the
    /// only appearance setting passed on to the control, and only when UseFont is set and a font is
    /// given. Alignment, colours, masks and panel initialisation are stored or ignored.
    /// </summary>
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }
}

namespace DevExpress.Data.Mask
{
    public class RegExpMaskManager { }
}

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class SimpleButton : Button { }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The mask settings are kept, not enforced.</summary>
    public class MaskSettings
    {
        public System.Collections.Generic.Dictionary<string, object> Values { get; } = new System.Collections.Generic.Dictionary<string, object>();
        public void Set(string name, object value) => Values[name] = value;
    }

    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextEdit owner;
        public RepositoryItemTextEdit(TextEdit owner) { this.owner = owner; }
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public void BeginInit() { }
        public void EndInit()
        {
            if (Appearance.Options.UseFont && Appearance.Font != null) owner.Font = Appearance.Font;
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }
        public RepositoryItemTextEdit Properties { get; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}
