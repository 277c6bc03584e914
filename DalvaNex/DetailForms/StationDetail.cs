/*
 * Edit dialog for one station, kept to at most one open instance through a static slot that also
 * remembers where the last instance stood on screen. The constructor clones the station and binds
 * every control to the clone, so edits leave the original alone until Apply or OK copy the fields
 * back through UpdateOriginal inside BeginEdit/EndEdit. Any PropertyChanged on the clone enables
 * Apply, and OK uses that as its dirty flag. Flow fields bind either to kW properties or to unit
 * sub-properties depending on Settings.Default.UseEnergy, and UpdateOriginal converts between the
 * two with the gas's Hi so both stay consistent. The regulator, pressure profile and CML sections
 * are each switched on or off by a checkbox or button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConversionLibrary;
using ConversionLibrary.Energy;
using ExtensionMethods;
using DalvaNex.Properties;

namespace DalvaNex.DetailForms
{
	/// <summary>
	/// Formulier dat de details van het station laat zien en bewerken.
	/// </summary>
	public partial class StationDetail : DetailForm
	{
		/// <summary>
		/// The only instance currently open; set by GetInstance and cleared by FormIsClosing.
		/// </summary>
		private static StationDetail _form = null;
		/// <summary>
		/// Position saved from the last closed instance and applied to each new one; stays
		/// Point.Empty until some instance has closed.
		/// </summary>
		static Point _location = Point.Empty;

		/// <summary>
		/// Controleert of het formulier zichtbaar is.
		/// </summary>
		/// <returns></returns>
		public static bool IsVisible()
		{
			// Returns false when no instance exists.
			return _form?.Visible ?? false;
		}

		/// <summary>
		/// Attached to every instance created by GetInstance; saves the position for the next
		/// instance and empties the slot so IsVisible and CloseTheForm see no form.
		/// </summary>
		static void FormIsClosing(object sender, FormClosingEventArgs e)
		{
			if (_form != null)
				_location = _form.Location;

			_form = null;
		}

		/// <summary>
		/// Closes the station detail form.
		/// </summary>
		public static void CloseTheForm()
		{
			// Closing raises FormClosing, so FormIsClosing clears _form.
			_form?.Close();
		}

		/// <summary>
		/// Creates an instance of the StationDetail form, assigning the Station and owner.
		/// </summary>
		/// <param name="station">The station for which the properties are to be set.</param>
		/// <param name="owner">The owner form.</param>
		/// <returns>Returns an instance of the StationDetail form.</returns>
		public static StationDetail GetInstance(Station station, Form owner = null)
		{
			// Any open instance is closed first, so its position is stored before the new form
			// reads _location below.
			CloseTheForm();
			// station.Parent must be non-null; its selectedGas supplies the heating value for the
			// kW converters. Without an owner, the application's first open form is used.
			_form = new StationDetail(station, station.Parent.selectedGas)
			{
				Owner = owner ?? Application.OpenForms[0]
			};
			_form.FormClosing += FormIsClosing;
			_form.Location = _location;

			return _form;
		}

		/// <summary>
		/// Gets the original station for which the properties are displayed.
		/// </summary>
		Station OriginalStation { get; }
		/// <summary>
		/// Gets the station being edited.
		/// </summary>
		Station Station { get; }
		/// <summary>
		/// Converts kW to m3/h using the selected gas's Hi; UpdateOriginal uses it in energy mode.
		/// </summary>
		readonly ConversionLibrary.Energy.Converters.IEnergyConverter kw_m3h;
		/// <summary>
		/// Converts m3/h to kW; feeds the calculated capacity display and the energy values derived
		/// in flow mode.
		/// </summary>
		readonly ConversionLibrary.Energy.Converters.IEnergyConverter m3h_kw;
		/// <summary>
		/// The parent's regulator list, also the regulator combo's data source, so its SelectedItem
		/// is one of these objects.
		/// </summary>
		readonly List<Regulator> _regulators;
		readonly List<DrukProfile> _pressureProfiles; 

		/// <summary>
		/// Brings the checkbox and combo in line with the clone's profile. The check is set through
		/// SetCheckProgrmmaticaly with the handler passed in; if cbPressureProfile_CheckedChanged
		/// ran here, checking would force index 0 onto the station and unchecking would clear its
		/// profile.
		/// </summary>
		void InitializePressureProfile()
		{
			// With no profiles, both controls are disabled whatever the station holds.
			if (_pressureProfiles.Count > 0)
			{
				cbPressureProfile.Enabled = true;
				if(Station.PressureProfile == null)
				{
					cbxPressureProfile.Enabled = false;
					cbPressureProfile.SetCheckProgrmmaticaly(cbPressureProfile_CheckedChanged, false);
					cbxPressureProfile.SelectedIndex = -1;
				}
				else
				{
					cbxPressureProfile.Enabled = true;
					cbPressureProfile.SetCheckProgrmmaticaly(cbPressureProfile_CheckedChanged, true);
					cbxPressureProfile.SelectedItem = Station.PressureProfile;
				}
			}
			else
			{
				cbPressureProfile.Enabled = false;
				cbxPressureProfile.Enabled = false;
			}
		}

		/// <summary>
		/// Raised for every property change on the clone. When raised off the UI thread it returns
		/// without marshalling, so such changes do not enable Apply.
		/// </summary>
		private void ValueChanged(object sender, PropertyChangedEventArgs e)
		{
			if (buttonApply.InvokeRequired)
				return;

			buttonApply.Enabled = true;
		}

		/// <summary>
		/// Units and decimals are read when binding, labelling and formatting; after a unit change
		/// SetDatabindingUnits and SetLabels must run again.
		/// </summary>
		ViewOptions opt = ViewOptions.Instance;

		/// <summary>
		/// Opnieuw instantieren van de databinding.
		/// </summary>
		public void SetDatabindingUnits()
		{
			// Cleared first because adding a second Text binding to the same control property
			// throws.
			pTextBox.DataBindings.Clear();
			pinTextBox.DataBindings.Clear();
			qmaxTextBox.DataBindings.Clear();
			qminTextBox.DataBindings.Clear();

			// The binding path goes into a sub-property named after the unit enum value; a unit
			// named mbar would give "p.mbar".
			string propertyNamep = "p." + opt.PressureUnits.ToString();
			string propertyNamepin = "pin." + opt.PressureUnits.ToString();
			string propertyNameQmax = "qmax." + opt.FlowUnits.ToString();
			string propertyNameQmin = "qmin." + opt.FlowUnits.ToString();

			//Set the databindings
			pTextBox.DataBindings.Add("Text", stationBindingSource, propertyNamep, true);
			pinTextBox.DataBindings.Add("Text", stationBindingSource, propertyNamepin, true);

			// Energy mode binds straight to the kW properties and ignores FlowUnits.
			if (Settings.Default.UseEnergy)
			{
				qmaxTextBox.DataBindings.Add("Text", stationBindingSource, "Qmax_E", true);
				qminTextBox.DataBindings.Add("Text", stationBindingSource, "Qmin_E", true);

			}
			else
			{
				qmaxTextBox.DataBindings.Add("Text", stationBindingSource, propertyNameQmax, true);
				qminTextBox.DataBindings.Add("Text", stationBindingSource, propertyNameQmin, true);
			}
			
		}

		/// <summary>
		/// Creates new instance of the station detail form.
		/// </summary>
		/// <param name="station">The station for which the details are to be displayed.</param>
		private StationDetail(Station station, Gas selectedGas)
		{
			this.InitializeComponent();
			// A type stands in as the source so the grids have a schema; InitializeCMLData swaps
			// in the real CMLdata when present.
			this.stationDataTypeBindingSource.DataSource = typeof(CML.StationDataType);
			this.componentsBindingSource.FollowMemberOf("Components", this.componentsDataGridView);
			this.inspectionsBindingSource.FollowMemberOf("Inspections", this.inspectionsDataGridView);
			// Both converters read selectedGas.Hi, so selectedGas must be non-null.
			kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.Kilo, EnergyScale.Unit, selectedGas.Hi);
			m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.Unit, EnergyScale.Kilo, selectedGas.Hi);

			// Bindings are added before the clone becomes the data source; the assignment and
			// ResetBindings below make them show its values.
			SetDatabindingUnits();
			SetLabels();

			this.buttonApply.Enabled = false;
			// Lists every state value; the Text binding to "state" selects the matching entry.
			this.stateComboBox.DataSource = Enum.GetValues(typeof(Station.eStationState));
			if (!License.Instance.GreenPlusModule)
			{
				this.cbxPressureProfile.Visible = false;
				this.cbPressureProfile.Visible = false;
				this.lPressureProfile.Visible = false;
			}

			// Store local references
			_regulators = station.Parent.regulators;
			_pressureProfiles = station.Parent.DrukProfiles; 
			OriginalStation = station;
			// All edits go to this clone; OriginalStation changes only in UpdateOriginal.
			Station = station.Clone();

			this.regulatorBindingSource.DataSource = _regulators;
			this.profileBindingSource.DataSource = _pressureProfiles;
			stationBindingSource.DataSource = Station;

			stationBindingSource.ResetBindings(false);

			// Calculated values are taken once from the clone and are not refreshed while editing.
			SetCalculatedValues();
			if (_regulators.Count == 0)
			{
				cbxRegulator.Enabled = false;
				cbRegulator.Enabled = false;
			}
			else
			{
				cbxRegulator.Enabled = Station.regulator != null;
				// Same pattern as the profile: running rbRegulator_CheckedChanged here would
				// replace the station's regulator with the first in the list.
				cbRegulator.SetCheckProgrmmaticaly(rbRegulator_CheckedChanged, Station.regulator != null);
				cbxRegulator.SelectedItem = Station.regulator;
			}
			profileBindingSource.ResetBindings(false);
			InitializePressureProfile();
			InitializeCMLData();

			// Attach an event to detect changes to any value
			Station.PropertyChanged += ValueChanged;
		}

		private void SetLabels()
		{
			// Each label gets the current unit name; in energy mode qmax and qmin use a fixed
			// "kW".
			this.calculatedCapacityLabel.Text = string.Format(Messages.StationDetail3, Flow.UnitString(opt.FlowUnits));
			this.CalculatedPinLabel.Text = string.Format(Messages.StationDetail7, Pressure.UnitString(opt.PressureUnits));
			this.pCalcLabel.Text = string.Format(Messages.StationDetail6, Pressure.UnitString(opt.PressureUnits));
			this.labelQmaxn1.Text = string.Format(Messages.StationDetail8, Flow.UnitString(opt.FlowUnits));

			pLabel.Text = string.Format(Messages.StationDetail4, Pressure.UnitString(opt.PressureUnits));
			pinLabel.Text = string.Format(Messages.StationDetail5, Pressure.UnitString(opt.PressureUnits));

			if (Settings.Default.UseEnergy)
			{
				qmaxLabel.Text = string.Format(Messages.StationDetail1, "kW");
				qminLabel.Text = string.Format(Messages.StationDetail2, "kW");
			}
			else
			{
				qmaxLabel.Text = string.Format(Messages.StationDetail1, Flow.UnitString(opt.FlowUnits));
				qminLabel.Text = string.Format(Messages.StationDetail2, Flow.UnitString(opt.FlowUnits));
			}
		}

		private void InitializeCMLData()
		{
			// The button toggles between attaching and erasing, and the CML inputs are enabled
			// only while data is attached.
			bool cmlattached = Station.CMLdata != null;
			this.btnErase.Text = cmlattached ? Messages.CML_erase : Messages.CML_attach;
			if (cmlattached)
			{
				this.stationDataTypeBindingSource.DataSource = Station.CMLdata;
			}
			this.failRateTextBox.Enabled = cmlattached;
			this.downTimeTextBox.Enabled = cmlattached;
			this.inspectionsDataGridView.Enabled = cmlattached;
			this.componentsDataGridView.Enabled = cmlattached;

			if (Station.Parent.cmlResults != null)
			{
				// Results are matched by reference against OriginalStation, not the clone; no
				// match leaves both boxes empty. Decimals 2 gives format "F2", so 1.236 shows as
				// 1.24.
				CML.StationResult res = OriginalStation.Parent.cmlResults.Stations.Find(sre => sre.Idx == OriginalStation);
				this.tbML.Text = res == null ? string.Empty : res.ML.ToString("F" + opt.Decimals);
				this.tbCML.Text = res == null ? string.Empty : res.CML.ToString("F" + opt.Decimals);
			}
			else
			{
				this.tbML.Text = string.Empty;
				this.tbCML.Text = string.Empty;
			}
		}

		private void SetCalculatedValues()
		{
			calculatedCapacityTextBox.Text = Station.calculatedCapacity.ToString(Flow.Format(opt.FlowUnits));
			// Calculated capacity in m3/h shown converted to kW.
			fieldCalculatedCapacity_E.Text = m3h_kw.Convert(Station.calculatedCapacity.m3h).ToString($"F{ViewOptions.Instance.Decimals}");
			CalculatedPinField.Text = Station.calculatedPin.ToString(Pressure.Format(opt.PressureUnits));
			pCalcTextBox.Text = Station.Pcalc.ToString(Pressure.Format(opt.PressureUnits));
			fieldQmaxn1.Text = Station.QMaxn1.ToString(Flow.Format(opt.FlowUnits));
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void StationDetail_Shown(object sender, EventArgs e)
		{
			// Centred only when shown modally; otherwise the remembered Location stands.
			if (this.Modal)
				CenterToParent();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// An enabled Apply means the clone changed since opening or the last apply.
			if (this.buttonApply.Enabled)
			{
				UpdateOriginal();
				ViewInterface.RefreshViewinterface(false);
			}
			Close();
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			// UpdateOriginal writes to OriginalStation, not the clone, so Apply stays disabled
			// until the clone changes again.
			this.buttonApply.Enabled = false;
			UpdateOriginal();
			ViewInterface.RefreshViewinterface(false);
		}

		private void cbxRegulator_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Station.regulator = GetSelectedRegulator();
		}

		private void cbxPressureProfile_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Station.PressureProfile = GetSelectedPressureProfile();
		}

		/// <summary>
		/// Checking selects the first regulator; unchecking clears the selection, so
		/// GetSelectedRegulator returns null and the station loses its regulator.
		/// </summary>
		private void rbRegulator_CheckedChanged(object sender, EventArgs e)
		{
			if (cbRegulator.Checked && _regulators.Count > 0)
			{
				cbxRegulator.Enabled = true;
				cbxRegulator.SelectedIndex = 0;
			}
			else
			{
				cbxRegulator.Enabled = false;
				cbxRegulator.SelectedIndex = -1;
			}

			Station.regulator = GetSelectedRegulator();
		}

		/// <summary>
		/// With an empty list, unchecking the box re-enters this handler in the else branch, which
		/// clears the profile.
		/// </summary>
		private void cbPressureProfile_CheckedChanged(object sender, EventArgs e)
		{
			if (cbPressureProfile.Checked)
			{
				if (_pressureProfiles.Count == 0)
				{
					cbxPressureProfile.Enabled = false;
					cbPressureProfile.Enabled = false;
					cbPressureProfile.Checked = false;
				}
				else
				{
					cbxPressureProfile.Enabled = true;
					cbxPressureProfile.SelectedIndex = 0;
					Station.PressureProfile = GetSelectedPressureProfile();
				}
			}
			else
			{
				cbxPressureProfile.SelectedIndex = -1;
				cbxPressureProfile.Enabled = false;
				Station.PressureProfile = null;
			}
		}

		private void btnErase_Click(object sender, EventArgs e)
		{
			if (this.Station == null)
				return;
			if (this.Station.CMLdata == null)
			{
				this.Station.CMLdata = this.Station.Parent.Parent.CMLSettings.DefaultStations.Clone();
				this.failRateTextBox.Enabled = true;
				this.downTimeTextBox.Enabled = true;
				this.inspectionsDataGridView.Enabled = true;
				this.componentsDataGridView.Enabled = true;
				this.stationDataTypeBindingSource.DataSource = this.Station.CMLdata;
				this.btnErase.Text = Messages.CML_erase;
			}
			else
			{
				this.Station.CMLdata = null;
				this.failRateTextBox.Enabled = false;
				this.downTimeTextBox.Enabled = false;
				this.inspectionsDataGridView.Enabled = false;
				this.componentsDataGridView.Enabled = false;
				this.stationDataTypeBindingSource.DataSource = typeof(CML.StationDataType);
				this.btnErase.Text = Messages.CML_attach;
			}
			this.stationBindingSource.ResetBindings(false);
		}

		private DrukProfile GetSelectedPressureProfile()
		{
			// Returns null when nothing is selected.
			return (DrukProfile)cbxPressureProfile.SelectedItem;
		}

		private Regulator GetSelectedRegulator()
		{
			return (Regulator)cbxRegulator.SelectedItem;
		}

		/// <summary>
		/// Copies the clone field by field. CMLdata is cloned so the two stations never share it,
		/// while regulator and profile stay shared references. In energy mode the kW values lead
		/// and the m3/h flows are derived with Hi; otherwise the reverse.
		/// </summary>
		private void UpdateOriginal()
		{
			OriginalStation.BeginEdit();

			OriginalStation.Name = Station.Name;
			OriginalStation.Code = Station.Code;
			OriginalStation.regulator = Station.regulator;
			OriginalStation.Vp_refProc = Station.Vp_refProc;
			OriginalStation.State = Station.State;
			OriginalStation.CMLdata = Station.CMLdata?.Clone();
			OriginalStation.PressureProfile = Station.PressureProfile;
			OriginalStation.Limited = Station.Limited;

			if (Settings.Default.UseEnergy)
			{
				OriginalStation.Qmax_E = Station.Qmax_E;
				OriginalStation.Qmin_E = Station.Qmin_E;
				OriginalStation.qmax.m3h = kw_m3h.Convert(Station.Qmax_E);
				OriginalStation.qmin.m3h = kw_m3h.Convert(Station.Qmin_E);
			}
			else
			{
				OriginalStation.Qmax_E = m3h_kw.Convert(Station.qmax.m3h);
				OriginalStation.Qmin_E = m3h_kw.Convert(Station.qmin.m3h);
				OriginalStation.qmax.m3h = Station.qmax.m3h;
				OriginalStation.qmin.m3h = Station.qmin.m3h;
			}

			// Pressures are copied in mbar whatever unit is displayed.
			OriginalStation.p.mbar = Station.p.mbar;
			OriginalStation.pin.mbar = Station.pin.mbar;
			OriginalStation.EndEdit();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container's components before the base form.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Dispose

	}
}
