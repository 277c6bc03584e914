/*
 * Edits one pipeline in a dialog, keeping at most one instance in the static _form field.
 * GetInstance closes any earlier instance, whose FormClosing handler saves its position and clears
 * the field, then builds a new form at that saved position. The constructor copies the pipeline's
 * values into the controls. UpdatePipeline checks the length and the material before it writes
 * anything, and the OK and Apply handlers call it and refresh the views when it succeeds.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DalvaNex.DetailForms
{
	/// <summary>
	/// Shows and edits one pipeline: name, code, material, state, year and length. One form is
	/// open at a time; OK and Apply write the values to the pipeline as one edit (one undo step).
	/// </summary>
	public class PipelineDetail : DetailForm
	{
		private static PipelineDetail _form = null;
		/// <summary>
		/// Position of the last closed instance, shared by every instance. Point.Empty means no
		/// position has been saved yet, so a form closed at exactly (0,0) leaves the next one at
		/// its default start position.
		/// </summary>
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
		/// Runs for the closing instance. It saves that form's position for the next one and clears
		/// _form, so IsVisible then returns false and CloseTheForm does nothing.
		/// </summary>
		static void FormIsClosing(object sender, FormClosingEventArgs e)
		{
			if (_form != null)
				_location = _form.Location;
			_form = null;
		}

		/// <summary>
		/// The earlier instance is closed before the new one is made. Without an owner argument,
		/// the first form in Application.OpenForms owns the dialog.
		/// </summary>
		public static PipelineDetail GetInstance(Pipeline pipeline, Form owner = null)
		{
			CloseTheForm();
			_form = new PipelineDetail(pipeline)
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

		private readonly Pipeline _pipeline;
		private readonly ViewOptions opt = ViewOptions.Instance;
		private readonly TextBox nameTextBox = new TextBox();
		private readonly TextBox codeTextBox = new TextBox();
		private readonly ComboBox materialComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly ComboBox stateComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		/// <summary>
		/// The constructor clamps the pipeline's year into this range, because NumericUpDown.Value
		/// throws on a value outside Minimum to Maximum.
		/// </summary>
		private readonly NumericUpDown yearUpDown = new NumericUpDown { Minimum = 1800, Maximum = 2200 };
		private readonly TextBox lengthTextBox = new TextBox();
		private readonly Button applyButton = DialogLayout.Button("Apply");

		private PipelineDetail(Pipeline pipeline)
		{
			_pipeline = pipeline;
			DialogLayout.Dialog(this, "Pipeline", 380, 240);
			TableLayoutPanel table = DialogLayout.Table(this);
			DialogLayout.Row(table, "Name", nameTextBox);
			DialogLayout.Row(table, "Code", codeTextBox);
			DialogLayout.Row(table, "Material", materialComboBox);
			DialogLayout.Row(table, "State", stateComboBox);
			DialogLayout.Row(table, "Year", yearUpDown);
			DialogLayout.Row(table, string.Format("Length ({0})", Length.UnitString(opt.LengthUnits)), lengthTextBox);
			Button okButton = DialogLayout.Button("OK", DialogResult.OK);
			Button cancelButton = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Buttons(this, okButton, cancelButton, applyButton);
			okButton.Click += okButton_Click;
			cancelButton.Click += cancelButton_Click;
			applyButton.Click += applyButton_Click;

			nameTextBox.Text = pipeline.Name;
			codeTextBox.Text = pipeline.Code;
			// Materials come from the parent. A pipeline without a parent leaves the list empty,
			// and UpdatePipeline then refuses to save.
			if (pipeline.Parent != null)
			{
				materialComboBox.DisplayMember = "name";
				materialComboBox.Items.AddRange(pipeline.Parent.materials.ToArray());
			}
			materialComboBox.SelectedItem = pipeline.material;
			// If the current material is not in the list, the first one is selected, and OK writes
			// that material.
			if (materialComboBox.SelectedIndex < 0 && materialComboBox.Items.Count > 0)
				materialComboBox.SelectedIndex = 0;
			foreach (Pipeline.eState state in Enum.GetValues(typeof(Pipeline.eState)))
				stateComboBox.Items.Add(state);
			stateComboBox.SelectedItem = pipeline.state;
			// For example, a year of 1750 shows as 1800 and 2300 shows as 2200, and OK writes that
			// clamped year back.
			yearUpDown.Value = Math.Max(yearUpDown.Minimum, Math.Min(yearUpDown.Maximum, pipeline.year));
			// With Decimals at 2, a length of 12.3456 shows as 12.35, and OK with the text
			// unchanged writes back 12.35.
			lengthTextBox.Text = pipeline.length.GetValueInUnit(opt.LengthUnits).ToString("F" + opt.Decimals);
		}

		/// <summary>
		/// Writes the fields to the pipeline. An empty, invalid or negative length is refused with
		/// a message and nothing is written.
		/// </summary>
		private bool UpdatePipeline()
		{
			double length;
			// Parsing uses the current culture, so where the decimal separator is a comma, "1,5"
			// reads as 1.5.
			if (!double.TryParse(lengthTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out length) || length < 0)
			{
				MessageBox.Show(this, "The length must be a number of zero or more.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				lengthTextBox.Focus();
				return false;
			}
			if (materialComboBox.SelectedItem == null)
			{
				MessageBox.Show(this, "Choose a material.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Both checks run before BeginEdit, so a refused entry leaves the pipeline untouched.
			_pipeline.BeginEdit();
			_pipeline.Name = nameTextBox.Text;
			_pipeline.Code = codeTextBox.Text;
			_pipeline.material = (MaterialDiameter)materialComboBox.SelectedItem;
			_pipeline.state = (Pipeline.eState)stateComboBox.SelectedItem;
			_pipeline.year = (int)yearUpDown.Value;
			_pipeline.length.SetValueInUnit(length, opt.LengthUnits);
			_pipeline.EndEdit();
			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (!UpdatePipeline())
			{
				// Setting DialogResult to None keeps a modal dialog open, which the OK button's
				// own result would otherwise close.
				DialogResult = DialogResult.None;
				return;
			}
			// Only a modeless form refreshes the views and closes itself here. A modal one closes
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
			if (UpdatePipeline())
				ViewInterface.RefreshViewinterface(false);
		}
	}
}
