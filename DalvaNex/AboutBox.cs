/*
 * Builds a fixed-border About dialog through DialogLayout: the product name in bold 12-point type,
 * the executing assembly's version and whether the licence is a demo, closed by a single OK button
 * that returns DialogResult.OK.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Shows the program's name, version and licence state.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            DialogLayout.Dialog(this, "About DalvaNex", 380, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            TableLayoutPanel table = DialogLayout.Table(this);
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The title label keeps the form's own font family and changes only the size and
            // style.
            DialogLayout.Row(table, null, new Label { Text = Application.ProductName, AutoSize = true, Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) });
            DialogLayout.Row(table, "Version", new Label { Text = assembly.GetName().Version.ToString(), AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
            DialogLayout.Row(table, "Licence", new Label { Text = License.Instance.IsDemo ? "Demo" : "Licensed", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
            DialogLayout.Buttons(this, DialogLayout.Button("OK", DialogResult.OK));
        }
    }
}
