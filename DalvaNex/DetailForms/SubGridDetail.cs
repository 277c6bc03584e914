/*
 * Edits a sub-grid in a dialog: the SubGridItem setter keeps the caller's object and binds a clone
 * to the controls, so edits stay off the original until OK copies them back field by field.
 * Pressure and temperature boxes are bound at run time to properties named after the units chosen
 * in ViewOptions. Validation runs through the form's Validating and FormClosing handlers unless
 * the dialog was cancelled. If "apply to all" is ticked, the chosen gas is then pushed to every
 * sub-grid in the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DalvaNex.Properties;
using ConversionLibrary;

namespace DalvaNex.DetailForms
{
    using ExtensionMethods;

    public partial class SubGridDetail : DetailForm
    {
        /// <summary>
        /// Sub-grids that receive the chosen gas on close when the apply-to-all box is ticked.
        /// </summary>
        private readonly IList<SubGrid> _subGrids;
        private bool gasApplyToAll;
        /// <summary>
        /// Caller's object; only buttonOk_Click and the apply-to-all loop write to it.
        /// </summary>
        private SubGrid originalValue;
        private SubGrid _subGridItem;

        public SubGrid SubGridItem
        {
            get { return _subGridItem; }
            // Must be set before the form loads, and never with null, because Clone and the Load
            // handler both read it.
            set
            {
                originalValue = value;
                _subGridItem = originalValue.Clone(); // just in case don't want to be updated
                button1.BackColor = _subGridItem.color;
                visibleField.Checked = _subGridItem.IsVisible;
                subGridBindingSource.DataSource = _subGridItem;
                SetPressureValues();
                // Selecting the gas raises gasBindingSource_CurrentChanged, which stores the same
                // gas and hides lblGasChanged because it equals the original's gas.
                nameComboBox.SelectedItem = SubGridItem.selectedGas;
            }
        }

        private void SetPressureValues()
        {
            // Binding paths end in the unit's enum name, so a property with that name must exist
            // on the pressure object.
            string np = "minimalPressure." + opt.PressureUnits.ToString();
            string mp = "NominalPressure." + opt.PressureUnits.ToString();
            nominalPressureTextBox.DataBindings.Add(new Binding("Text", subGridBindingSource, mp, true));
            nominalPressureLabel.Text = string.Format(Messages.SubGridDetail1, Pressure.UnitString(opt.PressureUnits));
            hPaTextBox.DataBindings.Add(new Binding("Text", subGridBindingSource, np, true));
            minimalPressureLabel.Text = string.Format(Messages.SubGridDetail2, Pressure.UnitString(opt.PressureUnits));
        }

        private IList<Gas> Gases
        {
            set { gasBindingSource.DataSource = value; }
        }


        private ViewOptions opt = ViewOptions.Instance;

        public SubGridDetail(IList<Gas> gases, IList<SubGrid> subGrids)
        {
            InitializeComponent();
            _subGrids = subGrids;
            Gases = gases;
            SetDatabindingUnits();
        }

        private void SetDatabindingUnits() {
            // Clearing removes the designer's Celsius bindings before they are rebound in the
            // units below.
            edtTamp.DataBindings.Clear();
            edtTavg.DataBindings.Clear();
            edtTrms.DataBindings.Clear();
            edtTdig.DataBindings.Clear();
            // Tamp and Trms are always shown in kelvin; only Tavg and Tdig follow the chosen unit.
            celsiusLabel.Text = String.Format("Tamp[{0}]", Temperature.UnitString(Temperature.eTemperatureUnit.kelvin));
            celsiusLabel1.Text = String.Format("Tavg[{0}]", opt.UnitTemperature);
            celsiusLabel2.Text = String.Format("Trms[{0}]", Temperature.UnitString(Temperature.eTemperatureUnit.kelvin));
            celsiusLabel3.Text = String.Format("Tdig[{0}]", opt.UnitTemperature);
            // For kelvin this gives the path "Climate.Tamp.kelvin".
            string tamp = "Climate.Tamp." + Temperature.eTemperatureUnit.kelvin.ToString();
            string tavg = "Climate.Tavg." + opt.TemperatureUnits.ToString();
            string trms = "Climate.Trms." + Temperature.eTemperatureUnit.kelvin.ToString();
            string tdig = "Climate.Tdig." + opt.TemperatureUnits.ToString();
            edtTamp.DataBindings.AddNested("Text", subGridBindingSource, tamp);
            edtTavg.DataBindings.AddNested("Text", subGridBindingSource, tavg);
            edtTrms.DataBindings.AddNested("Text", subGridBindingSource, trms);
            edtTdig.DataBindings.AddNested("Text", subGridBindingSource, tdig);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult result = colorDialog1.ShowDialog();

            // Cancelling the colour dialog leaves both the button and the clone unchanged.
            if (result == DialogResult.OK)
            {
                button1.BackColor = colorDialog1.Color;
                _subGridItem.color = colorDialog1.Color;
            }
        }

        private void gasBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var gas = gasBindingSource.Current as Gas;
            // The constructor's Gases assignment raises this while SubGridItem is still null, so
            // the null check is needed.
            if (gas != null && SubGridItem != null)
            {
                SubGridItem.selectedGas = gas;
                lblGasChanged.Visible = gas != originalValue.selectedGas;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // EndEdit pushes pending control edits into the clone before its fields are copied.
            subGridBindingSource.EndEdit();
            originalValue.color = _subGridItem.color;
            originalValue.Municipality = _subGridItem.Municipality;
            originalValue.NomPresId = _subGridItem.NomPresId;
            originalValue.NominalPressure.Pa = _subGridItem.NominalPressure.Pa;
            originalValue.minimalPressure.Pa = _subGridItem.minimalPressure.Pa;
            // Consumption values are recalculated only when the gas actually changed.
            if (originalValue.selectedGas != _subGridItem.selectedGas)
            {
                originalValue.selectedGas = _subGridItem.selectedGas;
                EnergyTools.UpdateConsumptionValues(originalValue);
            }
            originalValue.Info = _subGridItem.Info;
            originalValue.IsVisible = visibleField.Checked;
        }

        private void RequiredField(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Skipped on cancel, so an empty required field does not block closing the dialog.
            if (sender is ComboBox && DialogResult != DialogResult.Cancel)
            {
                var comboBox = (ComboBox)sender;
                comboBox.IsRequired(sender, e, errorProvider1);
            }

            if (sender is TextBox && DialogResult != DialogResult.Cancel)
            {
                var textBox = (TextBox)sender;
                textBox.IsRequired(sender, e, errorProvider1);
            }
        }

        private void IsValid(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Focus changes are allowed while ValidateChildren runs over every child; afterwards
            // focus stays on an invalid field.
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            if (!ValidateChildren())
                e.Cancel = true;

            AutoValidate = AutoValidate.EnablePreventFocusChange;
        }

        private void SubGridDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
            {
                // FormClosingEventArgs is a CancelEventArgs, so a failed validation cancels the
                // close.
                IsValid(sender, e);
                if (gasApplyToAll && !e.Cancel) {
                    var gas = gasBindingSource.Current as Gas;
                    if (gas != null)
                    {
                        // Each sub-grid gets the gas and its consumption values recalculated,
                        // whether or not its gas changed.
                        foreach (var subgrid in _subGrids) {
                            subgrid.selectedGas = gas;
                            EnergyTools.UpdateConsumptionValues(subgrid); 
                        }
                    }
                }
            }
        }

        private void nominalPressureTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Checked against a minimum of 0 by the shared extension, which reports through
            // errorProvider1.
            nominalPressureTextBox.MinNumberValidation(sender, e, errorProvider1, 0);
        }

        private void hPaTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            hPaTextBox.MinNumberValidation(sender, e, errorProvider1, 0);
        }
   
        private void SubGridDetail_Load(object sender, EventArgs e)
        {
            // Without CML results the Results tab is removed instead of bound to an empty source.
            if (SubGridItem.cmlResults == null) {
                this.tabControl2.TabPages.Remove(this.tpCMLResults);
            } else {
                resultsBindingSource.DataSource = SubGridItem.cmlResults;
            }
        }

        private void fldGasApplyToAll_CheckedChanged(object sender, EventArgs e)
        {
            // Flips on each change; it starts false and the checkbox starts unchecked, so the two
            // match.
            gasApplyToAll = !gasApplyToAll;
        }
    }
}
