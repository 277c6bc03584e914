/*
 * Edits a CapacityOptions object in place. The constructor copies each flag into a check box and
 * each number, as current-culture G6 text, into a text box. The OK click parses those texts in the
 * same culture, checks each against the options' own limit settings in a fixed order, and stops at
 * the first failure with the dialog left open. Only when every read passes are the flags and
 * numbers copied back, so Cancel leaves the object as it was. The two temperature boxes take part
 * only when the form was built with them.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Edits the capacity options of a grid that the operations and GreenPlus forms use. Values
    /// are written to the options only on OK; an empty or out-of-range number is refused with a
    /// message. The temperatures are offered only when withTemperatures is set.
    /// </summary>
    public class AdvancedCapacityOptionsForm : DetailForm
    {
        /// <summary>
        /// This is the instance the caller passed in, and okButton_Click writes straight into it,
        /// so the caller sees the new values without copying them back.
        /// </summary>
        private readonly CapacityOptions _options;
        /// <summary>
        /// Fixed at construction. The constructor and okButton_Click both branch on it, so when it
        /// is false the temperature boxes are never shown, read or written.
        /// </summary>
        private readonly bool _withTemperatures;
        private readonly CheckBox allSubGridsCheckBox = new CheckBox { Text = "Calculate all subgrids", AutoSize = true };
        private readonly CheckBox externalDemandCheckBox = new CheckBox { Text = "Pass on the demand of lower subgrids", AutoSize = true };
        private readonly CheckBox externalPressureCheckBox = new CheckBox { Text = "Use the pressure of higher subgrids", AutoSize = true };
        private readonly CheckBox projectedCheckBox = new CheckBox { Text = "Include projected pipelines", AutoSize = true };
        private readonly CheckBox heightCheckBox = new CheckBox { Text = "Use heights", AutoSize = true };
        private readonly CheckBox regulatorsCheckBox = new CheckBox { Text = "Use regulators", AutoSize = true };
        private readonly CheckBox stationLimitsCheckBox = new CheckBox { Text = "Use station limits", AutoSize = true };
        private readonly TextBox accuracyTextBox = new TextBox();
        private readonly TextBox refHeightTextBox = new TextBox();
        private readonly TextBox profileToleranceTextBox = new TextBox();
        private readonly TextBox connectivityToleranceTextBox = new TextBox();
        /// <summary>
        /// These two boxes always exist but are added to the table only with temperatures;
        /// otherwise they stay empty and must not be read.
        /// </summary>
        private readonly TextBox dayTemperatureTextBox = new TextBox();
        private readonly TextBox gasTemperatureTextBox = new TextBox();

        public AdvancedCapacityOptionsForm(CapacityOptions options, bool withTemperatures)
        {
            _options = options;
            _withTemperatures = withTemperatures;
            // A larger last size value (420 instead of 360) is passed when the two temperature
            // rows are added.
            DialogLayout.Dialog(this, "Capacity calculation options", 420, withTemperatures ? 420 : 360);
            TableLayoutPanel table = DialogLayout.Table(this);
            DialogLayout.Row(table, null, allSubGridsCheckBox).Checked = options.UseAllSubgrids;
            DialogLayout.Row(table, null, externalDemandCheckBox).Checked = options.UseExternalDemand;
            DialogLayout.Row(table, null, externalPressureCheckBox).Checked = options.UseExternalPressure;
            DialogLayout.Row(table, null, projectedCheckBox).Checked = options.UseProjected;
            DialogLayout.Row(table, null, heightCheckBox).Checked = options.UseHeight;
            DialogLayout.Row(table, null, regulatorsCheckBox).Checked = options.UseRegulators;
            DialogLayout.Row(table, null, stationLimitsCheckBox).Checked = options.UseStationLimits;
            // Lengths are shown through their m member and accuracy as a plain number, all in G6.
            // A value with more than six significant digits is rounded in the box, and OK then
            // writes the rounded value back: 0.0001234567 shows and returns as 0.000123457.
            DialogLayout.Row(table, "Accuracy", accuracyTextBox).Text = Format(options.Accuracy);
            DialogLayout.Row(table, "Reference height (m)", refHeightTextBox).Text = Format(options.RefHeight.m);
            DialogLayout.Row(table, "Profile tolerance (m)", profileToleranceTextBox).Text = Format(options.ProfileTolerance.m);
            DialogLayout.Row(table, "Connection tolerance (m)", connectivityToleranceTextBox).Text = Format(options.ConnectivityTolerance.m);
            if (withTemperatures)
            {
                DialogLayout.Row(table, "Outside temperature (°C)", dayTemperatureTextBox).Text = Format(options.DayTemperature.Celsius);
                DialogLayout.Row(table, "Gas temperature (°C)", gasTemperatureTextBox).Text = Format(options.GasTemperature.Celsius);
            }
            if (License.Instance.IsDemo)
            {
                // As in the capacity form, the demo cannot use regulators.
                regulatorsCheckBox.Checked = false;
                // The box is disabled as well as unchecked, so in the demo OK always writes false
                // to UseRegulators, even when the stored options had it on.
                regulatorsCheckBox.Enabled = false;
            }
            Button okButton = DialogLayout.Button("OK", DialogResult.OK);
            DialogLayout.Buttons(this, okButton, DialogLayout.Button("Cancel", DialogResult.Cancel));
            // The OK button carries DialogResult.OK, so any click would close the form; the
            // handler undoes that when a value is refused.
            okButton.Click += okButton_Click;
        }

        private static string Format(double value)
        {
            // This uses the same culture as the parse in Read, so a culture with a decimal comma
            // both shows and reads 1,5.
            return value.ToString("G6", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads a number within the limits of its setting; on failure shows why and focuses the
        /// field.
        /// </summary>
        private bool Read(TextBox textBox, DoubleSettingsItem limits, string name, out double value)
        {
            // NumberStyles.Float takes a sign, a decimal point, an exponent and surrounding white
            // space, but no thousands separator, and an empty text fails to parse. The bounds are
            // inclusive: with limits 0 to 10, the value 10 passes and 10.0001 fails.
            if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                || value < limits.MinValue || value > limits.MaxValue)
            {
                MessageBox.Show(this, string.Format("{0} must be a number from {1} to {2}.", name, limits.MinValue, limits.MaxValue),
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Focus goes back to the refused box so the user can correct it at once.
                textBox.Focus();
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The temperatures start at 0 because C# needs them assigned, and their Read calls may
            // never run.
            double accuracy, refHeight, profileTolerance, connectivityTolerance, dayTemperature = 0, gasTemperature = 0;
            // The || chain stops at the first failed read, so only one message appears and later
            // boxes go unchecked; this order is the order in which errors are reported. With
            // _withTemperatures false, each guarded read is skipped and its value stays 0, and
            // that value is never written.
            if (!Read(accuracyTextBox, _options.AccuracySettings, "The accuracy", out accuracy)
                || !Read(refHeightTextBox, _options.ReferenceAltitudeSettings, "The reference height", out refHeight)
                || !Read(profileToleranceTextBox, _options.MaxProfileDistanceSettings, "The profile tolerance", out profileTolerance)
                || !Read(connectivityToleranceTextBox, _options.ConnectionToleranceSettings, "The connection tolerance", out connectivityTolerance)
                || (_withTemperatures && !Read(dayTemperatureTextBox, _options.OutsideTemperatureSettings, "The outside temperature", out dayTemperature))
                || (_withTemperatures && !Read(gasTemperatureTextBox, _options.GasTemperatureSettings, "The gas temperature", out gasTemperature)))
            {
                // Setting DialogResult back to None keeps the dialog open after the OK button set
                // it; nothing has been written to the options at this point.
                DialogResult = DialogResult.None;
                return;
            }
            // This point is reached only after every read passed, so the options change all
            // together or not at all.
            _options.UseAllSubgrids = allSubGridsCheckBox.Checked;
            _options.UseExternalDemand = externalDemandCheckBox.Checked;
            _options.UseExternalPressure = externalPressureCheckBox.Checked;
            _options.UseProjected = projectedCheckBox.Checked;
            _options.UseHeight = heightCheckBox.Checked;
            _options.UseRegulators = regulatorsCheckBox.Checked;
            _options.UseStationLimits = stationLimitsCheckBox.Checked;
            _options.Accuracy = accuracy;
            // Lengths go back through their m member and temperatures through Celsius, the same
            // units the boxes were filled from.
            _options.RefHeight.m = refHeight;
            _options.ProfileTolerance.m = profileTolerance;
            _options.ConnectivityTolerance.m = connectivityTolerance;
            if (_withTemperatures)
            {
                _options.DayTemperature.Celsius = dayTemperature;
                _options.GasTemperature.Celsius = gasTemperature;
            }
        }
    }
}
