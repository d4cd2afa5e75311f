using System;
using System.Windows.Forms;

namespace Welledex.FinancialTools.Desktop
{
    // Mono draws no text on a button shorter than its text line: FormMain's 21-px buttons get a negative padding
    public static class MonoDisplay
    {
        /// <summary>
        /// The "Mono.Runtime" type exists only when running under Mono; the check runs once, at
        /// type initialisation.
        /// </summary>
        public static bool IsMono { get; } = Type.GetType("Mono.Runtime") != null;

        public static void ShowTextOf(Control parent)
        {
            if (!IsMono) return;
            foreach (Control control in parent.Controls)
            {
                if (control is Button button && button.Height < 23)
                    button.Padding = new Padding(0, -2, 0, -2);
                // Recursing reaches buttons inside panels and group boxes; buttons 23 px or taller
                // keep their padding.
                ShowTextOf(control);
            }
        }
    }
}
