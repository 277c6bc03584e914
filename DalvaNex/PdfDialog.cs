/*
 * Collects the calculator's name and free-text remarks for a PDF page. The caller shows the dialog
 * and afterwards reads CalculatorName and Remarks, which return the current text of the two boxes.
 */
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Asks for the name of the calculator and the remarks printed on the PDF page.
    /// </summary>
    public class PdfDialog : Form
    {
        private readonly TextBox calculatorTextBox = new TextBox();
        /// <summary>
        /// AcceptsReturn makes Enter add a line break in the remarks instead of pressing a dialog
        /// button.
        /// </summary>
        private readonly TextBox remarksTextBox = new TextBox { Multiline = true, Height = 110, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };

        public PdfDialog()
        {
            DialogLayout.Dialog(this, "Export to PDF", 420, 230);
            TableLayoutPanel table = DialogLayout.Table(this);
            DialogLayout.Row(table, "Calculated by", calculatorTextBox);
            DialogLayout.Row(table, "Remarks", remarksTextBox);
            DialogLayout.Buttons(this, DialogLayout.Button("OK", DialogResult.OK), DialogLayout.Button("Cancel", DialogResult.Cancel));
            // The name is prefilled with the current user's login name and can be overwritten.
            calculatorTextBox.Text = System.Environment.UserName;
        }

        public string CalculatorName
        {
            get { return calculatorTextBox.Text; }
        }

        public string Remarks
        {
            get { return remarksTextBox.Text; }
        }
    }
}
