/*
 * A dialog that shows progress text in a label and collects error lines in a read-only text box
 * while a long operation runs. Clicking Cancel disables the button and sets UserClosing for any
 * code that reads it.
 */
using System;
using System.Windows.Forms;
using DalvaNex.Properties;

namespace DalvaNex
{
    public partial class XMLLogForm : SubForm
    {
        public bool UserClosing;

        public XMLLogForm()
        {
            InitializeComponent();
            label1.Text = String.Empty;
            DialogResult = DialogResult.Cancel;
        }

        public void UpdateProgress(int count)
        {
            SetProgressMessage(string.Format(Messages.XMLLogForm1, count));
        }

        public void SetProgressMessage(string message)
        {
            label1.Text = message;
            // DoEvents lets the label repaint while the caller keeps the UI thread busy.
            Application.DoEvents();
        }
        
        public void AddError(string message)
        {
            // Calls from a worker thread are sent to the UI thread, and the same two appends run
            // there.
            if (InvokeRequired)
                Invoke(new Action(() =>
                {
                    richTextBox1.AppendText(message);
                    richTextBox1.AppendText(Environment.NewLine);
                }));
            else
            {
                richTextBox1.AppendText(message);
                richTextBox1.AppendText(Environment.NewLine);
            }
        }

        public string[] GetText()
        {
            return richTextBox1.Lines;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            UserClosing = true;
        }
    }
}
