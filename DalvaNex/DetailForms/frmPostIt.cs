/*
 * Builds the post-it dialog in code with DialogLayout and fills the title, text and visibility
 * controls from the post-it. OK copies all three back, plus a new time stamp, inside one
 * BeginEdit/EndEdit pair. A modal dialog is closed by the DialogResult its buttons set. A modeless
 * one repaints the map and closes itself here.
 */
using System;
using System.Windows.Forms;
using DalvaNex.IreneObjects;

namespace DalvaNex.DetailForms
{
	/// <summary>
	/// Edits the texts of a post-it. Several can be open at once; they all carry the name
	/// "PostIt", by which ViewInterface.PropertiesDialogsHide closes them.
	/// </summary>
	public class frmPostIt : DetailForm
	{
		/// <summary>
		/// Without an owner, the first open form becomes the owner, so at least one form must
		/// already be open.
		/// </summary>
		public static frmPostIt GetInstance(PostIt postIt, Form owner = null)
		{
			return new frmPostIt(postIt)
			{
				Owner = owner ?? Application.OpenForms[0]
			};
		}

		private readonly PostIt _postIt;
		private readonly TextBox shortTextBox = new TextBox();
		private readonly TextBox fullTextBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 120, AcceptsReturn = true };
		private readonly CheckBox visibleCheckBox = new CheckBox { Text = "Visible on the map", AutoSize = true };

		private frmPostIt(PostIt postIt)
		{
			_postIt = postIt;
			Name = "PostIt";
			DialogLayout.Dialog(this, "Post-it", 380, 260);
			TableLayoutPanel table = DialogLayout.Table(this);
			DialogLayout.Row(table, "Title", shortTextBox);
			DialogLayout.Row(table, "Text", fullTextBox);
			DialogLayout.Row(table, null, visibleCheckBox);
			Button okButton = DialogLayout.Button("OK", DialogResult.OK);
			Button cancelButton = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Buttons(this, okButton, cancelButton);
			okButton.Click += okButton_Click;
			cancelButton.Click += cancelButton_Click;

			shortTextBox.Text = postIt.ShortText;
			fullTextBox.Text = postIt.FullText;
			visibleCheckBox.Checked = postIt.Visible;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The time stamp is renewed on every OK, even when no field changed.
			_postIt.BeginEdit();
			_postIt.ShortText = shortTextBox.Text;
			_postIt.FullText = fullTextBox.Text;
			_postIt.Visible = visibleCheckBox.Checked;
			_postIt.TimeStamp = DateTime.Now;
			_postIt.EndEdit();
			// When shown modal, the DialogResult set by the buttons closes the dialog. Only a
			// modeless dialog needs the repaint and the explicit Close.
			if (!Modal)
			{
				ViewInterface.Paint();
				Close();
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// A modal dialog is already closed by its Cancel result, so only a modeless one is
			// closed here.
			if (!Modal)
				Close();
		}
	}
}
