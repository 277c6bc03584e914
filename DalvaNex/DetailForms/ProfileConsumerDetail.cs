/*
 * Edits a working clone of a profile consumer, with the controls bound to the clone, and copies
 * the clone's fields back to the original only on Apply or OK. A static slot holds the latest
 * instance. GetInstance closes any open instance, builds a new one whose unit converters use the
 * parent's selected gas, and places it at the remembered location. Closing stores that location
 * and clears the slot. Any PropertyChanged on the clone enables Apply. With UseEnergy set,
 * consumption binds to the kWh/y and kW properties, otherwise to volume units, and UpdateOriginal
 * derives the other set by conversion so both sets change together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ExtensionMethods;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;

using DalvaNex.Properties;

using static DalvaNex.ProfileConsumer;

namespace DalvaNex.DetailForms
{
    public partial class ProfileConsumerDetail : DetailForm
    {
        #region Static

        /// <summary>
        /// Current instance, or null once its FormClosing has run; IsVisible and CloseTheForm read
        /// it.
        /// </summary>
        static ProfileConsumerDetail _form = null;
        /// <summary>
        /// Location of the last closed instance, given to each new one; Point.Empty until an
        /// instance has closed.
        /// </summary>
        static System.Drawing.Point _location = System.Drawing.Point.Empty;

        public static bool IsVisible()
        {
            return _form?.Visible ?? false;
        }

        /// <summary>
        /// Subscribed in GetInstance. It saves the position before clearing the slot so the next
        /// instance opens where this one closed.
        /// </summary>
        static void FormIsClosing(object sender, FormClosingEventArgs e)
        {
            if (_form != null) _location = _form.Location;
            _form = null;
        }

        public static void CloseTheForm()
        {
            if (_form != null)
                _form.Close();
        }

        /// <summary>
        /// CloseTheForm runs first, while _form still points at the old instance, so its closing
        /// handler stores that instance's location. Without an owner argument, the first open form
        /// of the application becomes the owner, so at least one form must be open. The caller
        /// shows the returned form.
        /// </summary>
        public static ProfileConsumerDetail GetInstance(ProfileConsumer profileConsumer, Form owner = null)
        {
            CloseTheForm();

            _form = new ProfileConsumerDetail(profileConsumer, profileConsumer.Parent.selectedGas);

            if (owner == null) _form.Owner = Application.OpenForms[0];
            else _form.Owner = owner;

            _form.FormClosing += FormIsClosing;
            _form.Location = _location;
            return _form;
        }
        #endregion

        readonly ViewOptions opt = ViewOptions.Instance;
        /// <summary>
        /// The four converters are fixed at construction from the gas's Hi. Changing the selected
        /// gas later does not affect an open form.
        /// </summary>
        readonly ConversionLibrary.Energy.Converters.IEnergyConverter kw_m3h;
        readonly ConversionLibrary.Energy.Converters.IEnergyConverter kwhy_m3h;
        readonly ConversionLibrary.Energy.Converters.IEnergyConverter m3h_kw;
        readonly ConversionLibrary.Energy.Converters.IEnergyConverter m3h_kwhy;

        /// <summary>
        /// The model object from the parent's list, written only by UpdateOriginal.
        /// </summary>
        private ProfileConsumer OriginalProfileConsumer { get; }
        /// <summary>
        /// Clone that all controls bind to, so edits stay off the model until Apply or OK.
        /// </summary>
        private ProfileConsumer ProfileConsumer { get;  }

        /// <summary>
        /// Sibling consumers searched for a duplicate EAN code during validation.
        /// </summary>
        readonly List<ProfileConsumer> profileConsumers;

        private ProfileConsumerDetail(ProfileConsumer profileConsumer, Gas selectedGas)
        {
            InitializeComponent();

            kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, selectedGas.Hi);
            kwhy_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kWhy, EnergyScale.m3h, selectedGas.Hi);
            m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, selectedGas.Hi);
            m3h_kwhy = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kWhy, selectedGas.Hi);

            SetDatabindingUnits();

            // Apply starts disabled, and only ValueChanged enables it.
            buttonApply.Enabled = false;

            stateComboBox.DataSource = Enum.GetValues(typeof(eConnectionState));

            // The button that calls GenerateEAN appears only when the code is blank.
            button1.Visible = string.IsNullOrWhiteSpace(profileConsumer.Code);
            UpdatePipeLineIDField(profileConsumer.state);
            pipelineIdTextBox.ReadOnly = profileConsumer.state == eConnectionState.Automatic;           
            
            // Replaces the designer's data source, so cbProf lists the parent's profiles.
            profileBindingSource.DataSource = profileConsumer.Parent.DebietProfiles;
            largeCustomerDefinitionsBindingSource.DataSource = new List<LargeCustomerDefinition>(profileConsumer.Parent.LargeCustDefAsset());

            profileConsumers = profileConsumer.Parent.ProfileConsumers;

            OriginalProfileConsumer = profileConsumer;

            ProfileConsumer = profileConsumer.Clone();

            // A timestamp never set (DateTime.MinValue) lies below the picker's range: the picker shows today instead.
            timeStampDateTimePicker.DataBindings["Value"].Format += (s, e) => { if (e.Value is DateTime && (DateTime)e.Value < DateTimePicker.MinimumDateTime) e.Value = DateTime.Now; };
            // Assigning the clone here pushes its values into every bound control. The Format
            // handler above is attached first, so the first display of the timestamp already goes
            // through it.
            profileConsumerBindingSource.DataSource = ProfileConsumer;
            
            cdefComboBox.SelectedItem = ProfileConsumer.Cdef;

            // With no profile and at least one available, the first profile is chosen and written
            // to the clone. This runs before the PropertyChanged subscription, so it does not
            // enable Apply.
            if (ProfileConsumer.Profile == null && profileBindingSource.List.Count > 0)
            {
                cbProf.SelectedIndex = 0;
                ProfileConsumer.Profile = (DebietProfile)cbProf.SelectedItem;
            }
            else cbProf.SelectedItem = ProfileConsumer.Profile;

            // Computed once here; nothing on this form refreshes it later.
            SetCalculatedValues();
            ProfileConsumer.PropertyChanged += ValueChanged;
        }
        /// <summary>
        /// Converts the calculated flow from m3/h to kW with the gas's Hi and shows it with
        /// ViewOptions.Decimals decimals, e.g. 2 gives format "F2" and 12.3456 shows as 12.35.
        /// </summary>
        private void SetCalculatedValues()
        {
            fieldCalcQ_E.Text = m3h_kw.Convert(ProfileConsumer.Qcalc.m3h).ToString($"F{ViewOptions.Instance.Decimals}");
        }
        /// <summary>
        /// ByPipeline shows the pipeline ID box and makes it editable. Every other state hides it
        /// and makes it read-only.
        /// </summary>
        private void UpdatePipeLineIDField(eConnectionState eConnectionState)
        {
            if (eConnectionState == eConnectionState.ByPipeline)
            {
                pipelineIdTextBox.ReadOnly = false;
                pipelineIdTextBox.Visible = true; 
                pipelineIdLabel.Visible = true; 
            }
            else
            {
                pipelineIdTextBox.ReadOnly = true;
                pipelineIdTextBox.Visible = false;
                pipelineIdLabel.Visible = false;
            }
        }
        /// <summary>
        /// Returns without change when raised off the UI thread. Otherwise any property change on
        /// the clone enables Apply.
        /// </summary>
        private void ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (buttonApply.InvokeRequired) return;
            buttonApply.Enabled = true;
        }

        /// <summary>
        /// Existing bindings are cleared first because WinForms throws when a second binding
        /// targets the same control property.
        /// </summary>
        private void SetDatabindingUnits()
        {
            sycTextBox.DataBindings.Clear(); 
            peakConsumptionTextBox.DataBindings.Clear(); 
            textBoxCalcP.DataBindings.Clear(); 
            textBoxCalcQ.DataBindings.Clear();

            // Binding paths reach into sub-objects by unit name, e.g. FlowUnits m3h gives
            // "PeakConsumption.m3h". Each unit enum name must therefore match a property of the
            // flow or pressure object.
            var syc = @"syc.m3y";
            var peak = @"PeakConsumption." + opt.FlowUnits.ToString();
            var p = @"P." + opt.PressureUnits.ToString();
            var calcq = @"Qcalc." + opt.FlowUnits.ToString();
            var format = $"F{ViewOptions.Instance.Decimals}";

            // Energy mode binds the text boxes to the kWh/y and kW properties. Volume mode binds
            // annual consumption in m3/y and peak in the chosen flow unit.
            if (Settings.Default.UseEnergy)
            {
                sycTextBox.DataBindings.Add("Text", profileConsumerBindingSource, "SYC_E", true);
                sycLabel.Text = string.Format(Messages.ProfileConsumerDetail1, "kWh/y");
                peakConsumptionTextBox.DataBindings.Add("Text", profileConsumerBindingSource, "Peak_E", true);
                peakConsumptionLabel.Text = string.Format(Messages.ProfileConsumerDetail2, "kW");
            }
            else
            {
                sycTextBox.DataBindings.Add("Text", profileConsumerBindingSource, syc, true);
                sycLabel.Text = string.Format(Messages.ProfileConsumerDetail1, Flow.UnitString(Flow.eFlowUnit.m3y));
                peakConsumptionTextBox.DataBindings.Add("Text", profileConsumerBindingSource, peak, true);
                peakConsumptionLabel.Text = string.Format(Messages.ProfileConsumerDetail2, opt.UnitFlow);
            }
            // Calculated pressure and flow are display-only: DataSourceUpdateMode.Never keeps
            // typed text from reaching the clone.
            textBoxCalcP.DataBindings.Add("Text", profileConsumerBindingSource, p, true, DataSourceUpdateMode.Never, null, format);
            calculatedPressureLabel.Text = string.Format(Messages.ProfileConsumerDetail3, Pressure.UnitString(opt.PressureUnits));
            textBoxCalcQ.DataBindings.Add("Text", profileConsumerBindingSource, calcq, true, DataSourceUpdateMode.Never, null, format);
            calculatedFlowLabel.Text = string.Format(Messages.ProfileConsumerDetail4, Flow.UnitString(opt.FlowUnits));
        }

        /// <summary>
        /// Writes back only while Apply is enabled, meaning the clone changed since the form opened
        /// or since the last Apply. The view is refreshed before closing.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
            {
                UpdateOriginal();
                ViewInterface.RefreshViewinterface(false);
            }
            Close();
        }

        /// <summary>
        /// Disables Apply before copying, so only later edits enable it again.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            buttonApply.Enabled = false;
            UpdateOriginal();
            ViewInterface.RefreshViewinterface(false);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void ProfileConsumerDetail_Shown(object sender, EventArgs e)
        {
            // Only a form opened with ShowDialog is centred; a modeless one keeps the location set
            // in GetInstance.
            if (Modal)
                CenterToParent();
        }

        #region Sources
        /// <summary>
        /// SelectionChangeCommitted fires on user choice, not when the constructor sets
        /// SelectedItem, so only user picks write here.
        /// </summary>
        private void cbProf_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ProfileConsumer.Profile = GetSelectedProfile();
        }

        /// <summary>
        /// Writes the chosen large-customer definition to the clone, which enables Apply through
        /// PropertyChanged.
        /// </summary>
        private void cdefComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ProfileConsumer.Cdef = GetSelectedLargeCustomerDefinition();
        }
        #endregion

        /// <summary>
        /// Only shows or hides the pipeline ID box; the state itself reaches the clone through the
        /// stateComboBox binding.
        /// </summary>
        private void stateComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdatePipeLineIDField(GetSelectedState());
        }

        /// <summary>
        /// The EAN18 format check runs first. Only if it passes does the duplicate check search the
        /// sibling list, passing the original so it is not counted as its own duplicate. Cancelling
        /// keeps focus in the box with all text selected and an error shown.
        /// </summary>
        private void eanTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox control)
            {
                control.EAN18Validation(sender, e, errorProvider1);

                if (!e.Cancel && SubGrid.EANExists(profileConsumers, ProfileConsumer.Code, OriginalProfileConsumer))
                {
                    e.Cancel = true;
                    control.Select(0, control.Text.Length);
                    errorProvider1.SetError(control, Messages.ProfileConsumerDetail5);
                }
            }
        }

        /// <summary>
        /// Clears the error icon once the value has passed validation.
        /// </summary>
        private void eanTextBox_Validated(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                errorProvider1.SetError(control, string.Empty);
            }
        }

        /// <summary>
        /// Generates the code on the clone, not the original, so it is saved only through Apply or
        /// OK.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ProfileConsumer.GenerateEAN();
        }

        #region Selection methods
        DebietProfile GetSelectedProfile()
        {
            return (DebietProfile)cbProf.SelectedItem;
        }

        LargeCustomerDefinition GetSelectedLargeCustomerDefinition()
        {
            return (LargeCustomerDefinition)cdefComboBox.SelectedItem;
        }

        eConnectionState GetSelectedState()
        {
            return (eConnectionState)stateComboBox.SelectedItem;
        }
        #endregion

        /// <summary>
        /// Copies the clone's fields to the original between BeginEdit and EndEdit. In energy mode,
        /// kWh/y and kW are copied and the volume values are converted from them. In volume mode,
        /// m3/y and m3/h are copied and the energy values are converted from the clone's m3/h
        /// figures. Pmax is copied in mbar in both modes.
        /// </summary>
        private void UpdateOriginal()
        {
            OriginalProfileConsumer.BeginEdit();
            OriginalProfileConsumer.Code = ProfileConsumer.Code;
            OriginalProfileConsumer.Name = ProfileConsumer.Name;
            OriginalProfileConsumer.Profile = ProfileConsumer.Profile;   
            OriginalProfileConsumer.Cdef = ProfileConsumer.Cdef;

            OriginalProfileConsumer.timeStamp = ProfileConsumer.timeStamp;
            OriginalProfileConsumer.state = ProfileConsumer.state;
            OriginalProfileConsumer.Connection = ProfileConsumer.Connection;
            OriginalProfileConsumer.pipelineId = ProfileConsumer.pipelineId;
            OriginalProfileConsumer.Autoconnected = ProfileConsumer.Autoconnected;
            OriginalProfileConsumer.Sidx = ProfileConsumer.Sidx;

            if (Settings.Default.UseEnergy)
            {
                OriginalProfileConsumer.SYC_E = ProfileConsumer.SYC_E;
                OriginalProfileConsumer.Peak_E = ProfileConsumer.Peak_E;
                OriginalProfileConsumer.syc.m3h = kwhy_m3h.Convert(ProfileConsumer.SYC_E);
                OriginalProfileConsumer.PeakConsumption.m3h = kw_m3h.Convert(ProfileConsumer.Peak_E);
            }   
            else
            {
                OriginalProfileConsumer.syc.m3y = ProfileConsumer.syc.m3y;
                OriginalProfileConsumer.PeakConsumption.m3h = ProfileConsumer.PeakConsumption.m3h;
                OriginalProfileConsumer.SYC_E = m3h_kwhy.Convert(ProfileConsumer.syc.m3h);
                OriginalProfileConsumer.Peak_E = m3h_kw.Convert(ProfileConsumer.PeakConsumption.m3h);
            }
            OriginalProfileConsumer.Pmax.mbar = ProfileConsumer.Pmax.mbar;

            OriginalProfileConsumer.EndEdit();
        }
    }
}
