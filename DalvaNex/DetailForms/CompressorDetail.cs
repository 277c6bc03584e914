/*
 * Opens an edit dialog for a compressor station and writes changes back only when Apply or OK is
 * pressed. GetInstance keeps at most one instance open through the static _form and reopens it at
 * the last closed position. The constructor clones the station, flips the sign of its flow values,
 * and binds the controls to that copy. Property changes on the copy enable Apply. UpdateOriginal
 * then copies the edited fields back, flipping the signs again and deriving the flow values of the
 * other unit through converters built from the selected gas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using ExtensionMethods;

namespace DalvaNex.DetailForms
{
	public partial class CompressorDetail : DetailForm
	{
		/// <summary>
		/// Flow converters between kW and m³/h, built once per form from the heating value of the
		/// selected gas. UpdateOriginal and SetCalculatedValues use them to keep the energy and
		/// volume flows consistent.
		/// </summary>
		private readonly IEnergyConverter kw_m3h;
		private readonly IEnergyConverter m3h_kw;
		private readonly List<DrukProfile> _pressureProfiles;
		private ViewOptions opt = ViewOptions.Instance;
		/// <summary>
		/// The one open instance, or null after it closes. GetInstance replaces it and
		/// FormIsClosing clears it.
		/// </summary>
		private static CompressorDetail _form = null;
		/// <summary>
		/// Position of the last closed instance. GetInstance applies it to the next form, starting
		/// from Point.Empty before any form has closed.
		/// </summary>
		private static Point _location = Point.Empty;

		public static bool IsVisible() { return _form?.Visible ?? false; }
		/// <summary>
		/// Runs on FormClosing of the current instance: it remembers the location, then drops the
		/// static reference so IsVisible reports false.
		/// </summary>
		private static void FormIsClosing(object sender, FormClosingEventArgs e)
		{
			if (_form != null)
				_location = _form.Location;
			_form = null;
		}

		public static void CloseTheForm()
		{
			if (_form != null) _form.Close();
		}

		/// <summary>
		/// Closes any open instance first, so the dialog never exists twice. It then builds a fresh
		/// form for the given station and restores the remembered position. The caller decides
		/// whether to show it modal or modeless.
		/// </summary>
		public static CompressorDetail GetInstance(Station compressor, Form owner = null)
		{
			CloseTheForm();
			_form = new CompressorDetail(compressor, compressor.Parent.selectedGas);
			// Without an explicit owner, the first open application form becomes the owner.
			if (owner == null)
				_form.Owner = Application.OpenForms[0];
			else
				_form.Owner = owner;

			_form.FormClosing += new FormClosingEventHandler(FormIsClosing);
			_form.Location = _location;
			return _form;
		}
		private Station OriginalCompressor { get; }
		private Station Compressor { get; }

		/// <summary>
		/// Order matters here: the converters must exist before SetCalculatedValues. The binding
		/// sources get their data only after the clone is prepared. PropertyChanged is subscribed
		/// last, so that setup does not enable Apply.
		/// </summary>
		private CompressorDetail(Station compressor, Gas selectedGas)
		{
			InitializeComponent();
			// A type as data source lets the CML grids and text boxes bind their columns before
			// any CML data is attached.
			stationDataTypeBindingSource.DataSource = typeof(CML.StationDataType);
			componentsBindingSource.FollowMemberOf("Components", componentsDataGridView);
			inspectionsBindingSource.FollowMemberOf("Inspections", inspectionsDataGridView);
			kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, selectedGas.Hi);
			m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, selectedGas.Hi);
			SetDatabindingUnits();
			SetLabels();
            buttonApply.Enabled = false;
            stateComboBox.DataSource = Enum.GetValues(typeof(Station.eStationState));
			if (!License.Instance.GreenPlusModule)
            {
                cbxPressureProfile.Visible = false;
                cbPressureProfile.Visible = false;
                lPressureProfile.Visible = false;
			}
            _pressureProfiles = compressor.Parent.DrukProfiles;
            OriginalCompressor = compressor;
            Compressor = compressor.Clone();
            // The copy shows flows with the opposite sign, for example a stored qmax of -500 m³/h
            // appears as 500. UpdateOriginal multiplies by -1 again when writing back.
            Compressor.qmax.m3h *= -1;
            Compressor.qmin.m3h *= -1;
            Compressor.Qmax_E  *= -1;
            Compressor.Qmin_E  *= -1;
            Compressor.calculatedCapacity.m3h *= -1;

            profileBindingSource.DataSource = _pressureProfiles;
            stationBindingSource.DataSource = Compressor;
            stationBindingSource.ResetBindings(false);
            SetCalculatedValues();
			// With no pressure profiles there is nothing to choose, so both profile controls are
			// disabled.
			if (_pressureProfiles.Count == 0)
			{
				cbxPressureProfile.Enabled = false;
				cbPressureProfile.Enabled = false;
			}
			profileBindingSource.ResetBindings(false);
			InitializePressureProfile();
			InitializeCMLData();
            ((INotifyPropertyChanged) Compressor).PropertyChanged += ValueChanged;
        }
		/// <summary>
		/// Resets Apply to disabled. It returns without change when called off the UI thread, where
		/// touching the button is not allowed.
		/// </summary>
		private void CompressorRestored(object sender, EventArgs e)
        {
            if (buttonApply.InvokeRequired) return;
            buttonApply.Enabled = false;
        }

		/// <summary>
		/// Any property change on the edit copy marks the form as having pending changes.
		/// buttonOk_Click relies on this flag to decide whether to write back.
		/// </summary>
		private void ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (buttonApply.InvokeRequired) return;
            buttonApply.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the bindings whose property paths depend on the chosen units. With
        /// PressureUnits "bar", for example, pTextBox binds to "p.bar". Existing bindings are
        /// cleared first because a control cannot bind Text twice.
        /// </summary>
        public void SetDatabindingUnits()
        {
            pTextBox.DataBindings.Clear();
            pinTextBox.DataBindings.Clear();
            qmaxTextBox.DataBindings.Clear();
            qminTextBox.DataBindings.Clear();
            string p_binding = $"p.{opt.PressureUnits}";
            string pin_binding = $"pin.{opt.PressureUnits}";
            string qmin_binding = $"qmin.{opt.FlowUnits}";
            string qmax_binding = $"qmax.{opt.FlowUnits}";

            pTextBox.DataBindings.Add("Text", stationBindingSource, p_binding, true);
            pinTextBox.DataBindings.Add("Text", stationBindingSource, pin_binding, true);
            // In energy mode, the flow boxes edit Qmin_E and Qmax_E, shown in kW, instead of a
            // unit property of qmin and qmax.
            if (Properties.Settings.Default.UseEnergy)
            {
                qminTextBox.DataBindings.Add("Text", stationBindingSource, "Qmin_E", true);
                qmaxTextBox.DataBindings.Add("Text", stationBindingSource, "Qmax_E", true);
            }
            else
            {
                qminTextBox.DataBindings.Add("Text", stationBindingSource, qmin_binding, true);
                qmaxTextBox.DataBindings.Add("Text", stationBindingSource, qmax_binding, true);
            }
        }

        /// <summary>
        /// Fills the unit placeholders in the resource texts so labels match the units used by
        /// SetDatabindingUnits and SetCalculatedValues.
        /// </summary>
        private void SetLabels()
        {
            calculatedCapacityLabel.Text = string.Format(Properties.Messages.CompressorDetail3, Flow.UnitString(opt.FlowUnits));
            CalculatedPinLabel.Text = string.Format(Properties.Messages.CompressorDetail7, Pressure.UnitString(opt.PressureUnits));
            pCalcLabel.Text = string.Format(Properties.Messages.CompressorDetail6, Pressure.UnitString(opt.PressureUnits));
            labelQmaxn1.Text = string.Format(Properties.Messages.CompressorDetail8, Flow.UnitString(opt.FlowUnits));
            pLabel.Text = string.Format(Properties.Messages.CompressorDetail4, Pressure.UnitString(opt.PressureUnits));
            pinLabel.Text = string.Format(Properties.Messages.CompressorDetail5, Pressure.UnitString(opt.PressureUnits));
			if (Properties.Settings.Default.UseEnergy)
            {
                qmaxLabel.Text = string.Format(Properties.Messages.CompressorDetail1, "kW");
                qminLabel.Text = string.Format(Properties.Messages.CompressorDetail2, "kW");
            }
            else
            {
                qmaxLabel.Text = string.Format(Properties.Messages.CompressorDetail1, Flow.UnitString(opt.FlowUnits));
                qminLabel.Text = string.Format(Properties.Messages.CompressorDetail2, Flow.UnitString(opt.FlowUnits));
            }
        }

        /// <summary>
        /// Calculated values are shown read-only and filled once from the copy. The kW capacity is
        /// converted from the already negated m³/h value.
        /// </summary>
        private void SetCalculatedValues()
        {
            calculatedCapacityTextBox.Text = Compressor.calculatedCapacity.ToString(Flow.Format(opt.FlowUnits));
            fieldCalculatedCapacity_E.Text = m3h_kw.Convert(Compressor.calculatedCapacity.m3h).ToString($"F{ViewOptions.Instance.Decimals}");
            CalculatedPinField.Text = Compressor.calculatedPin.ToString(Pressure.Format(opt.PressureUnits));
            pCalcTextBox.Text = Compressor.Pcalc.ToString(Pressure.Format(opt.PressureUnits));
            fieldQmaxn1.Text = Compressor.QMaxn1.ToString(Flow.Format(opt.FlowUnits));
        }

		/// <summary>
		/// The check box mirrors whether the station has a profile. When it does, the combo box
		/// selects that profile instead of the first entry.
		/// </summary>
		private void InitializePressureProfile()
        {
            if (_pressureProfiles.Count > 0)
            {
                cbPressureProfile.Enabled = true;
                if (Compressor.PressureProfile == null)
                {
                    cbxPressureProfile.Enabled = false;
                    cbPressureProfile.SetCheckProgrmmaticaly(cbPressureProfile_CheckedChanged, false);
                    cbxPressureProfile.SelectedIndex = -1;
                }
                else
				{
					cbxPressureProfile.Enabled = true;
					cbPressureProfile.SetCheckProgrmmaticaly(cbPressureProfile_CheckedChanged, true);
                    cbxPressureProfile.SelectedItem = Compressor.PressureProfile;
                }
            }
            else
            {
                cbPressureProfile.Enabled = false;
                cbxPressureProfile.Enabled = false;
            }
		}

        /// <summary>
        /// Enables the CML inputs and sets the button text depending on whether CML data is
        /// attached. It also fills the result boxes.
        /// </summary>
        private void InitializeCMLData()
        {
            bool l_bCmlData = Compressor.CMLdata != null;
            btnErase.Text = l_bCmlData ? Properties.Messages.CML_erase : Properties.Messages.CML_attach;
            if (l_bCmlData)
            {
                stationDataTypeBindingSource.DataSource = Compressor.CMLdata;
            }

            failRateTextBox.Enabled = l_bCmlData;
            downTimeTextBox.Enabled = l_bCmlData;
            inspectionsDataGridView.Enabled = l_bCmlData;
            componentsDataGridView.Enabled = l_bCmlData;

            if (Compressor.Parent.cmlResults != null)
            {
                // The search matches result entries against the original station, not the edit
                // copy. When no entry matches, the boxes stay empty.
                CML.StationResult l_sRes = OriginalCompressor.Parent.cmlResults.Stations.Find(sre => sre.Idx == OriginalCompressor);
                tbML. Text = l_sRes == null ? string.Empty : l_sRes.ML. ToString("F" + opt.Decimals);
                tbCML.Text = l_sRes == null ? string.Empty : l_sRes.CML.ToString("F" + opt.Decimals);
            }
            else
            {
                tbML. Text = string.Empty;
                tbCML.Text = string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

		private void buttonCancel_Click(object sender, EventArgs e)
        {
			this.Close();
        }

		/// <summary>
		/// Centering only happens for modal display; a modeless form keeps the position set by
		/// GetInstance.
		/// </summary>
		private void CompressorDetail_Shown(object sender, EventArgs e)
        {
			if (Modal)
                this.CenterToParent();
        }

        /// <summary>
        /// Writes back only when Apply is still enabled, meaning unsaved changes exist. Either way
        /// the form closes.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
			{
				UpdateOriginal();
				ViewInterface.RefreshViewinterface(false);
			}
			this.Close();
        }

		/// <summary>
		/// Apply is disabled before writing, so a later OK without new edits does not write again.
		/// </summary>
		private void buttonApply_Click(object sender, EventArgs e)
		{
			buttonApply.Enabled = false;
			UpdateOriginal();
			ViewInterface.RefreshViewinterface(false);
		}

		private void cbxPressureProfile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Compressor.PressureProfile = GetSelectedPressureProfile();
        }

		private Profile GetSelectedPressureProfile()
		{
			return (Profile)cbxPressureProfile.SelectedItem;
		}

		/// <summary>
		/// Checking selects the first profile. Unchecking clears the selection, so the cast in
		/// GetSelectedPressureProfile yields null and the station's profile is removed.
		/// </summary>
		private void cbPressureProfile_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPressureProfile.Checked && cbxPressureProfile.Items.Count > 0)
            {
                cbxPressureProfile.Enabled = true;
                cbxPressureProfile.SelectedIndex = 0;
            }
            else
            {
                cbxPressureProfile.Enabled = false;
                cbxPressureProfile.SelectedIndex = -1;
            }
            Compressor.PressureProfile = GetSelectedPressureProfile();
        }

        /// <summary>
        /// Toggles between attaching and removing CML data on the copy. Attaching clones the
        /// project's default station CML data, so edits don't change the defaults. Removing
        /// restores the type placeholder so the bindings still have a schema.
        /// </summary>
        private void btnErase_Click(object sender, EventArgs e)
        {
            if (Compressor == null)
                return;

            if (Compressor.CMLdata == null)
            {
                Compressor.CMLdata = Compressor.Parent.Parent.CMLSettings.DefaultStations.Clone();

                failRateTextBox.Enabled = true;
                downTimeTextBox.Enabled = true;
                inspectionsDataGridView.Enabled = true;
                componentsDataGridView.Enabled = true;

                stationDataTypeBindingSource.DataSource = Compressor.CMLdata;
                btnErase.Text = Properties.Messages.CML_erase;
            }
            else
            {
                Compressor.CMLdata = null;

                failRateTextBox.Enabled = false;
                downTimeTextBox.Enabled = false;
                inspectionsDataGridView.Enabled = false;
                componentsDataGridView.Enabled = false;

                stationDataTypeBindingSource.DataSource = typeof(CML.StationDataType);
                btnErase.Text = Properties.Messages.CML_attach;
            }

            stationBindingSource.ResetBindings(false);
        }

		/// <summary>
		/// Copies fields from the edit copy inside BeginEdit/EndEdit. CMLdata is cloned so the
		/// original and the copy never share one object.
		/// </summary>
		private void UpdateOriginal()
		{
            OriginalCompressor.BeginEdit();
            OriginalCompressor.Name = Compressor.Name;
            OriginalCompressor.Code = Compressor.Code;
            OriginalCompressor.regulator  = Compressor.regulator;
            OriginalCompressor.Vp_refProc = Compressor.Vp_refProc;
            OriginalCompressor.State = Compressor.State;
            OriginalCompressor.CMLdata = Compressor.CMLdata?.Clone();
            OriginalCompressor.PressureProfile = Compressor.PressureProfile;
            OriginalCompressor.Limited = Compressor.Limited;
            // The unit being edited is the master: in energy mode m³/h is derived from kW. For
            // example, a shown Qmax_E of 100 is stored as -100, and qmax.m3h becomes the negated
            // conversion of 100 kW.
            if (Properties.Settings.Default.UseEnergy)
            {
                OriginalCompressor.Qmax_E = Compressor.Qmax_E * -1;
                OriginalCompressor.Qmin_E = Compressor.Qmin_E * -1;
                OriginalCompressor.qmax.m3h = kw_m3h.Convert(Compressor.Qmax_E) * -1;
                OriginalCompressor.qmin.m3h = kw_m3h.Convert(Compressor.Qmin_E) * -1;
            }
            else
            {
                OriginalCompressor.Qmax_E = m3h_kw.Convert(Compressor.qmax.m3h) * -1;
                OriginalCompressor.Qmin_E = m3h_kw.Convert(Compressor.qmin.m3h) * -1;
                OriginalCompressor.qmax.m3h = Compressor.qmax.m3h * -1;
                OriginalCompressor.qmin.m3h = Compressor.qmin.m3h * -1;
            }
            // Pressures are copied through mbar, so the choice of display unit has no effect on
            // what is stored.
            OriginalCompressor.p.mbar = Compressor.p.mbar;
            OriginalCompressor.pin.mbar = Compressor.pin.mbar;
            OriginalCompressor.EndEdit();
        }
    }
}
