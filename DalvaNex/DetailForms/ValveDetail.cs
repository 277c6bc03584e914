/*
 * Edits one valve's name, code and state in a dialog, keeping at most one instance in the static
 * _form field. GetInstance opens each instance where the last one closed. The state list holds
 * every Valve.eState value, with the valve's current state selected. UpdateValve makes no checks,
 * so OK and Apply write the three fields as one edit and then refresh the views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvaNex.DetailForms
{
	/// <summary>
	/// Shows and edits one valve: name, code and state (opened or closed). One form is open at a
	/// time; OK and Apply write the values to the valve as one edit (one undo step).
	/// </summary>
	public class ValveDetail : DetailForm
	{
		private static ValveDetail _form = null;
		static Point _location = Point.Empty;

		public static bool IsVisible()
		{
			return _form?.Visible ?? false;
		}

		public static void CloseTheForm()
		{
			_form?.Close();
		}

		/// <summary>
		/// Saves the closing form's position for the next GetInstance call and clears _form.
		/// </summary>
		static void FormIsClosing(object sender, FormClosingEventArgs e)
		{
			if (_form != null)
				_location = _form.Location;
			_form = null;
		}

		public static ValveDetail GetInstance(Valve valve, Form owner = null)
		{
			// Closing the open valve form runs FormIsClosing first, so its position is saved
			// before the new form takes it.
			CloseTheForm();
			_form = new ValveDetail(valve)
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

		private readonly Valve _valve;
		private readonly TextBox nameTextBox = new TextBox();
		private readonly TextBox codeTextBox = new TextBox();
		private readonly ComboBox stateComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Button applyButton = DialogLayout.Button("Apply");

		private ValveDetail(Valve valve)
		{
			_valve = valve;
			DialogLayout.Dialog(this, "Valve", 340, 160);
			TableLayoutPanel table = DialogLayout.Table(this);
			DialogLayout.Row(table, "Name", nameTextBox);
			DialogLayout.Row(table, "Code", codeTextBox);
			DialogLayout.Row(table, "State", stateComboBox);
			Button okButton = DialogLayout.Button("OK", DialogResult.OK);
			Button cancelButton = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Buttons(this, okButton, cancelButton, applyButton);
			okButton.Click += okButton_Click;
			cancelButton.Click += cancelButton_Click;
			applyButton.Click += applyButton_Click;

			nameTextBox.Text = valve.Name;
			codeTextBox.Text = valve.Code;
			// The items are the boxed enum values themselves, so the cast in UpdateValve gets back
			// the selected state.
			foreach (Valve.eState state in Enum.GetValues(typeof(Valve.eState)))
				stateComboBox.Items.Add(state);
			stateComboBox.SelectedItem = valve.state;
		}

		private bool UpdateValve()
		{
			// Name, code and state change between BeginEdit and EndEdit, so together they make a
			// single edit.
			_valve.BeginEdit();
			_valve.Name = nameTextBox.Text;
			_valve.Code = codeTextBox.Text;
			_valve.state = (Valve.eState)stateComboBox.SelectedItem;
			_valve.EndEdit();
			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (!UpdateValve())
			{
				DialogResult = DialogResult.None;
				return;
			}
			// A modeless form refreshes the views and closes itself here. A modal one closes
			// through the OK button's result.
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
			if (UpdateValve())
				ViewInterface.RefreshViewinterface(false);
		}
	}
}
