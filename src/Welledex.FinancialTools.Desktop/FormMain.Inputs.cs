using System;
using System.Linq;
using System.Windows.Forms;

namespace Welledex.FinancialTools.Desktop
{
    public partial class FormMain
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MonoDisplay.ShowTextOf(this);
            // Both id lists get Ctrl+V, Delete and a paste/remove context menu.
            AddIdInput(this.textBoxInquiryByReferenceId);
            AddIdInput(this.listBoxFactorNumbers);
        }

        private static void AddIdInput(ListBox list)
        {
            list.SelectionMode = SelectionMode.One;
            list.KeyDown += (sender, e) =>
            {
                // Handled stops the key from reaching the list's own handling.
                if (e.Control && e.KeyCode == Keys.V) { PasteIds(list, Clipboard.GetText()); e.Handled = true; }
                else if (e.KeyCode == Keys.Delete) { RemoveSelectedId(list); e.Handled = true; }
            };
            var menu = new ContextMenuStrip();
            menu.Items.Add("Paste (one id per line)", null, (sender, e) => PasteIds(list, Clipboard.GetText()));
            menu.Items.Add("Remove", null, (sender, e) => RemoveSelectedId(list));
            list.ContextMenuStrip = menu;
        }

        private static void PasteIds(ListBox list, string text)
        {
            // Splits on CR and LF, trims, and skips blanks and ids already present: " A1\r\n\r\n
            // A2 \nA1" adds A1 and A2 once each.
            foreach (var id in (text ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                // The comparison is case-sensitive, so a1 and A1 both stay; Cast<string> holds
                // because only strings are added.
                if (!list.Items.Cast<string>().Contains(id))
                    list.Items.Add(id);
            }
        }

        private static void RemoveSelectedId(ListBox list)
        {
            var index = list.SelectedIndex;
            if (index < 0) return;
            list.Items.RemoveAt(index);
            // Selection stays at the same index or moves to the new last item: removing index 2 of
            // 3 selects index 1.
            if (list.Items.Count > 0) list.SelectedIndex = Math.Min(index, list.Items.Count - 1);
        }
    }
}
