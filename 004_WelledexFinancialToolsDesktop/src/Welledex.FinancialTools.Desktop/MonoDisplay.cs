using System;
using System.Windows.Forms;

namespace Welledex.FinancialTools.Desktop
{
    /// <summary>
    /// Under Mono, a Button draws no text when the text's line is taller than the button's inner height; FormMain's
    /// buttons are 23 px in the designer and scale to 21 px with Mono's default font. There they get a negative
    /// vertical padding so their text shows.
    /// </summary>
    public static class MonoDisplay
    {
        public static bool IsMono { get; } = Type.GetType("Mono.Runtime") != null;

        public static void ShowTextOf(Control parent)
        {
            if (!IsMono) return;
            foreach (Control control in parent.Controls)
            {
                if (control is Button button && button.Height < 23)
                    button.Padding = new Padding(0, -2, 0, -2);
                ShowTextOf(control);
            }
        }
    }
}
