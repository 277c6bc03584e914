using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DalvaNex.DetailForms
{
	/// <summary>
	/// Shows and edits one height node: name, code and height. One form is open at a time; OK and
	/// Apply write the values to the node as one edit (one undo step).
	/// </summary>
	public class HeightNodeDetail : DetailForm
	{
		private static HeightNodeDetail _form = null;
		static Point _location = Point.Empty;

		public static bool IsVisible()
		{
			return _form?.Visible ?? false;
		}

		public static void CloseTheForm()
		{
			_form?.Close();
		}

		static void FormIsClosing(object sender, FormClosingEventArgs e)
		{
			if (_form != null)
				_location = _form.Location;
			_form = null;
		}

		public static HeightNodeDetail GetInstance(HeightNode node, Form owner = null)
		{
			CloseTheForm();
			_form = new HeightNodeDetail(node)
			{
				Owner = owner ?? Application.OpenForms[0]
			};
			_form.FormClosing += FormIsClosing;
			if (_location != Point.Empty)
			{
				_form.StartPosition = FormStartPosition.Manual;
				_form.Location = _location;
			}
			return _form;
		}

		private readonly HeightNode _node;
		private readonly ViewOptions opt = ViewOptions.Instance;
		private readonly TextBox nameTextBox = new TextBox();
		private readonly TextBox codeTextBox = new TextBox();
		private readonly TextBox heightTextBox = new TextBox();
		private readonly Button applyButton = DialogLayout.Button("Apply");

		private HeightNodeDetail(HeightNode node)
		{
			_node = node;
			DialogLayout.Dialog(this, "Height node", 340, 160);
			TableLayoutPanel table = DialogLayout.Table(this);
			DialogLayout.Row(table, "Name", nameTextBox);
			DialogLayout.Row(table, "Code", codeTextBox);
			DialogLayout.Row(table, string.Format("Height ({0})", Length.UnitString(opt.LengthUnits)), heightTextBox);
			Button okButton = DialogLayout.Button("OK", DialogResult.OK);
			Button cancelButton = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Buttons(this, okButton, cancelButton, applyButton);
			okButton.Click += okButton_Click;
			cancelButton.Click += cancelButton_Click;
			applyButton.Click += applyButton_Click;

			nameTextBox.Text = node.Name;
			codeTextBox.Text = node.Code;
			heightTextBox.Text = node.height.GetValueInUnit(opt.LengthUnits).ToString("F" + opt.Decimals);
		}

		/// <summary>
		/// Writes the fields to the node. An empty or invalid height is refused with a message and
		/// nothing is written; heights below the reference level are allowed.
		/// </summary>
		private bool UpdateNode()
		{
			double height;
			if (!double.TryParse(heightTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out height))
			{
				MessageBox.Show(this, "The height must be a number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				heightTextBox.Focus();
				return false;
			}
			_node.BeginEdit();
			_node.Name = nameTextBox.Text;
			_node.Code = codeTextBox.Text;
			_node.height.SetValueInUnit(height, opt.LengthUnits);
			_node.EndEdit();
			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (!UpdateNode())
			{
				DialogResult = DialogResult.None;
				return;
			}
			if (!Modal)
			{
				ViewInterface.RefreshViewinterface(false);
				Close();
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// A modal dialog closes through its DialogResult; a modeless one is closed here.
			if (!Modal)
				Close();
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			if (UpdateNode())
				ViewInterface.RefreshViewinterface(false);
		}
	}
}
