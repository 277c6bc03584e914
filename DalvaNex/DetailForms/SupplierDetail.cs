using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using ExtensionMethods;
using DalvaNex.Properties;

namespace DalvaNex.DetailForms
{
    public partial class SupplierDetail : DetailForm
    {
        /// <summary>
        /// Deze methode geeft aan of het aansluitpunt object zichtbaar is of niet.
        /// </summary>
        /// <returns>Indien het supplierdetail zichtbaar is wordt 'True' geretourneerd, anders wordt 'False' geretourneerd.</returns>
        public static bool IsVisible()
        {
            // Only one instance exists at a time. A closed form counts as not visible.
            if (_form == null)
                return false;
            else
                return _form.Visible;
        }
        private static SupplierDetail _form = null;
        private static System.Drawing.Point _location = System.Drawing.Point.Empty;

        /// <summary>
        /// Keeps the position of the closing form for the next instance and clears the
        /// single-instance reference.
        /// </summary>
        private static void FormIsClosing(object sender, FormClosingEventArgs e)
        {
            if (_form != null)
                _location = _form.Location;
            _form = null;
        }
        /// <summary>
        /// Hiermee kan het huidige formulier gesloten en dus afgebroken worden.
        /// </summary>
        public static void CloseTheForm()
        {
            if (_form != null)
                _form.Close();
        }
        /// <summary>
        /// Get een nieuwe 'SuppliereDetail' instantie terug. Indien een eerder 'SuppliereDetail' nog
        /// geopend staat zal ook deze dan eerst gesloten worden.
        /// </summary>
        /// <returns>Nieuwe instantie van een SuppliereDetail en indien al bestaande(een) 
        /// afsluiten</returns>
        public static SupplierDetail GetInstance(ProfileConsumer supplier, Form owner = null)
        {
            // The previous form must be closed before _form is replaced. Its FormIsClosing handler
            // sets _form to null, and would wipe the new instance if it ran afterwards.
            CloseTheForm();
            _form = new SupplierDetail(supplier, supplier.Parent.selectedGas);
            // Without an owner, the first open application form is used.
            if (owner == null )
                _form.Owner = Application.OpenForms[0];
            else
                _form.Owner = owner;
            _form.FormClosing += FormIsClosing;
            // On the first open _location is Point.Empty, so the form starts at 0,0. After that it
            // reopens where the last instance was closed.
            _form.Location = _location;
            return _form;
        }

        #region Datamembers

        /// <summary>
        /// The converters use the heating value of the gas selected when the form was opened. They
        /// do not follow a later change of gas while the form stays open.
        /// </summary>
        private readonly IEnergyConverter kw_m3h, kwhy_m3h, m3h_kw, m3h_kwhy;
        private readonly ViewOptions opt = ViewOptions.Instance;
        private ProfileConsumer OriginalSupplier { get; }
        private ProfileConsumer Supplier { get; }

        /// <summary>
        /// Lijst met alle weergegeven drukprofielen.
        /// </summary>
        private readonly IEnumerable<DrukProfile> _pressureProfiles; 

        /// <summary>
        /// Lijst met alle weergegeven debietprofielen.
        /// </summary>
        private readonly IEnumerable <DebietProfile> _flowProfiles;

        /// <summary>
        /// Lijst met alle aanwezige grootverbruikersspecificaties.
        /// </summary>
        private readonly IEnumerable<LargeCustomerDefinition> _largeCustomerDefinitions;

        /// <summary>
        /// Lijst met alle aansluitpunten.
        /// </summary>
        private readonly List<ProfileConsumer> profileConsumers;

        #endregion

        #region Constructors

        private void InitializeLargeCustomerDefinition()
        {
            cdefComboBox.SelectedItem = Supplier.Cdef;
        }

        private void InitializeFlowProfile()
        {
            // With no flow profiles, or no profile on the supplier, the combo shows no selection.
            if (_flowProfiles.Count() > 0)
            {
                if (Supplier.Profile == null)
                {
                    cbProf.SelectedIndex = -1;
                }
                else
                    cbProf.SelectedItem = Supplier.Profile;
            }
            else
            {
                cbProf.SelectedIndex = -1;
            }
        }

        private void InitializePressureProfile()
        {
            // Without pressure profiles, both the checkbox and the combo are disabled.
            if (_pressureProfiles.Count() > 0)
            {
                UsePressureProfileField.Enabled = true;
                if (Supplier.PressureProfile == null)
                {
                    cbPprof.Enabled = false;
                    // The checkbox is set to match whether the supplier already has a pressure
                    // profile.
                    UsePressureProfileField.SetCheckProgrmmaticaly(UsePressureProfileField_CheckedChanged, false);
                    cbPprof.SelectedIndex = -1;
                }
                else
                {
                    cbPprof.Enabled = true;
                    UsePressureProfileField.SetCheckProgrmmaticaly(UsePressureProfileField_CheckedChanged, true);
                    cbPprof.SelectedItem = Supplier.PressureProfile;
                }
            }
            else
            {
                UsePressureProfileField.Enabled = false;
                cbPprof.Enabled = false;
            }
        }

        private SupplierDetail(ProfileConsumer supplier, Gas selectedGas)
        {
            // Deze aanroep is vereist voor de Windows Form-ontwerpen.
            InitializeComponent();

            //converters.
            kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, selectedGas.Hi);
            kwhy_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kWhy, EnergyScale.m3h, selectedGas.Hi);
            m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, selectedGas.Hi);
            m3h_kwhy = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kWhy, selectedGas.Hi);

            SetDatabindingUnits();
            // Apply starts disabled; only a property change on the copy enables it.
            buttonApply.Enabled = false;
            stateComboBox.DataSource = Enum.GetValues(typeof(ProfileConsumer.eConnectionState));

            //Bewaar de originele supplier.
            OriginalSupplier = supplier;

            //Maak een kopie met back up functionaliteit
            Supplier = supplier.Clone();
            // The copy holds the consumption, peak and calculated flow with their sign inverted,
            // so the user edits them with the opposite sign. UpdateOriginal multiplies by -1 again
            // when writing back. Any new signed quantity needs the same inversion on both sides,
            // or its sign flips on every Apply.
            Supplier.PeakConsumption.m3h = Supplier.PeakConsumption.m3h * (-1);
            Supplier.syc.m3y = Supplier.syc.m3y * (-1);
            Supplier.Peak_E = Supplier.Peak_E * (-1);
            Supplier.SYC_E = Supplier.SYC_E * (-1);
            Supplier.Qcalc.m3h = Supplier.Qcalc.m3h * (-1);//Op negatief zetten

            //button1 is only visible when the ean number is empty.
            button1.Visible = string.IsNullOrWhiteSpace(Supplier.Code);

            // The pipeline field is set from the loaded state before the state combo is filled.
            UpdatePipeLineIDField(Supplier.state);

            _pressureProfiles = supplier.Parent.DrukProfiles;
            _flowProfiles = supplier.Parent.DebietProfiles; 
            _largeCustomerDefinitions = supplier.Parent.LargeCustDefAsset().ToList();
            profileConsumers = supplier.Parent.ProfileConsumers;

           //Stel de databindings in op de kopie
            profileBindingSource.DataSource = _flowProfiles;
            pProfileBindingSource.DataSource = _pressureProfiles;
            largeCustomerDefinitionsBindingSource.DataSource = _largeCustomerDefinitions;
            // A timestamp never set (DateTime.MinValue) lies below the picker's range: the picker shows today instead.
            timeStampDateTimePicker.DataBindings["Value"].Format += (s, e) => { if (e.Value is DateTime && (DateTime)e.Value < DateTimePicker.MinimumDateTime) e.Value = DateTime.Now; };
            profileConsumerBindingSource.DataSource = Supplier;
            // Forces the controls to reread the copy now that it is the data source.
            profileConsumerBindingSource.ResetBindings(false);
            //Initialiseer het large customer definition combo.
            InitializeLargeCustomerDefinition();
            //Initialiseer het flow profile combo.
            InitializeFlowProfile();
            //Initialiseer het pressure profile checkbox en combobox.
            InitializePressureProfile();
            SetCalculatedValues();

            //Eventhandler zodat apply knop actief wordt bij wijzigingen
            Supplier.PropertyChanged += ValueChanged;
        }

        private void SetCalculatedValues()
{
            // The calculated flow is shown converted to kW. It is set once when the form is built,
            // not through a binding.
            fieldCalcQ_E.Text = m3h_kw.Convert(Supplier.Qcalc.m3h).ToString(string.Format("F{0}", ViewOptions.Instance.Decimals));
        }
        #endregion

        /// <summary>
        /// EventHandler zodat apply knop actief wordt bij wijziging in aansluitpunten eigenschappen
        /// </summary>
        private void ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change raised from another thread is ignored rather than touching the button off
            // the UI thread.
            if (buttonApply.InvokeRequired)
                return;
            buttonApply.Enabled = true;
        }

        private void SetDatabindingUnits()
        {
            // Bindings are cleared first because Windows Forms rejects a second binding on the
            // same property. This keeps the method safe to call again after a unit change.
            sycTextBox.DataBindings.Clear();
            peakConsumptionTextBox.DataBindings.Clear();
            textBoxCalcP.DataBindings.Clear();
            textBoxCalcQ.DataBindings.Clear();
            tbPmax.DataBindings.Clear();

            string sycMember = "syc.m3y";
            // The member path follows the chosen unit. For example, a FlowUnits of m3h binds to
            // "PeakConsumption.m3h".
            string peakConMember = "PeakConsumption." + opt.FlowUnits;
            string calcPressMember = "P." + opt.PressureUnits;
            string calcFlowMember = "Qcalc." + opt.FlowUnits;
            string pMaxMember = "Pmax." + opt.PressureUnits;
            // For Decimals = 2 this gives "F2", so 12.345 shows as "12.35".
            string stringFormat = string.Format("F{0}", ViewOptions.Instance.Decimals);

            // In energy mode the consumption fields bind to SYC_E and Peak_E with fixed kWh/y and
            // kW labels. Otherwise they bind to the volume members in the configured units.
            if (Properties.Settings.Default.UseEnergy)
            {
                //Bind the field and its label.
                sycTextBox.DataBindings.Add("Text",profileConsumerBindingSource, "SYC_E", true);
                sycLabel.Text = string.Format(Messages.SupplierDetail1,
                                              "kWh/y");
                //Bind the field and its label.
                peakConsumptionTextBox.DataBindings.Add("Text", profileConsumerBindingSource, "Peak_E", true);
                peakConsumptionLabel.Text = string.Format(Messages.SupplierDetail2,
                                                          "kW");
            }
            else
            {
                //Bind the field and its label.
                sycTextBox.DataBindings.Add("Text",
                    profileConsumerBindingSource,
                    sycMember,
                    true);
                sycLabel.Text = string.Format(Messages.SupplierDetail1,
                                              Flow.UnitString(Flow.eFlowUnit.m3y));
                //Bind the field and its label.
                peakConsumptionTextBox.DataBindings.Add("Text",
                    profileConsumerBindingSource,
                    peakConMember,
                    true);
                peakConsumptionLabel.Text = string.Format(Messages.SupplierDetail2,
                                                          opt.UnitFlow);
            }

            //Bind the field and its label (calculated pressure).
            textBoxCalcP.DataBindings.Add("Text",
                profileConsumerBindingSource,
                calcPressMember,
                true, DataSourceUpdateMode.Never, null, stringFormat);
            calculatedPressureLabel.Text = string.Format(Messages.ProfileConsumerDetail3,
                                                         Pressure.UnitString(opt.PressureUnits));
            
            //Bind the field and its label (calculated flow).
            textBoxCalcQ.DataBindings.Add("Text",
                profileConsumerBindingSource,
                calcFlowMember,
                true, DataSourceUpdateMode.Never, null, stringFormat);
            calculatedFlowLabel.Text = string.Format(Messages.SupplierDetail4,
                                                     Flow.UnitString(opt.FlowUnits));
            //Bind the field and its label.
            tbPmax.DataBindings.Add("Text",
                profileConsumerBindingSource,
                pMaxMember,
                true);
            lPmax.Text = string.Format(Messages.ProfileConsumerDetail6,Pressure.UnitString(opt.PressureUnits));
        }

        #region Eventhandlers
        /// <summary>
        /// update het originele aansluitpunt als die veranderd is
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An enabled Apply means there are unapplied changes. Only then is the original
            // written and the view refreshed.
            if (buttonApply.Enabled)
            {
                UpdateOriginal();
                ViewInterface.RefreshViewinterface(false);
            }
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void SupplierDetail_Shown(object sender, EventArgs e)
        {
            // A modal form is centred on its parent; otherwise the stored location applies.
            if (Modal)
                CenterToParent();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Disabled first, so Apply stays off until the copy changes again.
            buttonApply.Enabled = false;
            UpdateOriginal();
            ViewInterface.RefreshViewinterface(false);
        }

        ///<summary>
        /// Update de geselecteerde FlowProfile
        ///</summary>
        private void cbProf_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Supplier.Profile = GetSelectedFlowProfile();
        }

        ///<summary>
        /// Update het geselecteerde PressureProfile
        ///</summary>
        private void cbPprof_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Supplier.PressureProfile = GetSelectedPressureProfile();
        }

        /// <summary>
        /// Update de geselecteerde specificatie van de grootverbruiker.
        /// </summary>
        private void cdefComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Supplier.Cdef = GetSelectedLargeCustomerDefinition();
        }

        /// <summary>
        /// Update het geselecteerde state van het geselecteerde aansluitpunt
        /// </summary>
        private void stateComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdatePipeLineIDField(GetSelectedState());
        }

        #endregion


        /// <summary>
        /// Haal het geselecteerde debiet profiel op.
        /// </summary>
        private DebietProfile GetSelectedFlowProfile()
        {
            return (DebietProfile)cbProf.SelectedItem;
        }

        /// <summary>
        /// Haal het geselecteerde druk profiel op.
        /// </summary>
        private DrukProfile GetSelectedPressureProfile()
        {
            return (DrukProfile)(cbPprof.SelectedItem);
        }

        /// <summary>
        /// Haal de geselecteerde grootverbruikersspecificatie op.
        /// </summary>
        private LargeCustomerDefinition GetSelectedLargeCustomerDefinition()
        {
            return (LargeCustomerDefinition)cdefComboBox.SelectedItem;
        }

        /// <summary>
        /// Haal het geselecteerde state op
        /// </summary>
        private ProfileConsumer.eConnectionState GetSelectedState()
        {
            return (ProfileConsumer.eConnectionState)stateComboBox.SelectedItem;
        }

        /// <summary>
        /// Verberg of toon de bijbehorende uiteelementen van het pipelineId element
        /// </summary>
        /// <param name="eConnectionState">State van het geladen aansluitpunt</param>
        private void UpdatePipeLineIDField(ProfileConsumer.eConnectionState eConnectionState)
        {
            // The pipeline id can be seen and edited only for the ByPipeline state.
            if (eConnectionState == ProfileConsumer.eConnectionState.ByPipeline)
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

        #region Validation events

        private void eanTextBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            tb.EAN18Validation(sender, e, errorProvider1);

            // The uniqueness check runs only after the format check has passed. A duplicate code
            // cancels validation, so focus stays in the box with the text selected.
            if (e.Cancel == false && SubGrid.EANExists(profileConsumers, Supplier.Code, OriginalSupplier))
            {
                e.Cancel = true;
                tb.Select(0, tb.Text.Length);
                this.errorProvider1.SetError(tb,
                                             Messages.ProfileConsumerDetail5);
            }
        }

        private void eanTextBox_Validated(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
                return;

            // Clears the error mark once the code has validated.
            this.errorProvider1.SetError(control, string.Empty);
        }

        /// <summary>
        /// Disable of toon de bijbehorende uiteelementen van drukprofiel.
        /// </summary>
        private void UsePressureProfileField_CheckedChanged(object sender, EventArgs e)
        {
            if (UsePressureProfileField.Checked)
            {
                // A check with no pressure profiles available is undone, and both controls are
                // disabled.
                if (_pressureProfiles.Count() == 0)
                {
                    cbPprof.Enabled = false;
                    UsePressureProfileField.Enabled = false;
                    UsePressureProfileField.Checked = false;
                }
                else
                {
                    //Nothing was selected so select the first profile.
                    cbPprof.SelectedIndex = 0;
                    cbPprof.Enabled = true;
                    Supplier.PressureProfile = GetSelectedPressureProfile();
                }
            }
            else
            {
                // Unchecking removes the pressure profile from the copy.
                cbPprof.SelectedIndex = -1;
                cbPprof.Enabled = false;
                Supplier.PressureProfile = null;
            }
        }
        #endregion

        /// <summary>
        /// Update het originele aansluitpunt met de waarden van de kopie.
        /// </summary>
        private void UpdateOriginal()
        {
            // All writes sit between BeginEdit and EndEdit, so the original is updated as one
            // edit.
            OriginalSupplier.BeginEdit();
            OriginalSupplier.Code = Supplier.Code;
            OriginalSupplier.Name = Supplier.Name;
            OriginalSupplier.Profile = Supplier.Profile;
            OriginalSupplier.PressureProfile = Supplier.PressureProfile;
            OriginalSupplier.Cdef = Supplier.Cdef;
            OriginalSupplier.timeStamp = Supplier.timeStamp;
            OriginalSupplier.state = Supplier.state;
            OriginalSupplier.Connection = Supplier.Connection;
            OriginalSupplier.pipelineId = Supplier.pipelineId;
            OriginalSupplier.Autoconnected = Supplier.Autoconnected;
            OriginalSupplier.Sidx = Supplier.Sidx;
            if (Properties.Settings.Default.UseEnergy)
            {
                // In energy mode the kWh/y and kW values are what the user edited. The volume
                // values on the original are derived from them with the converters, so both unit
                // sets stay consistent. Each written value is inverted again to restore the
                // original sign.
                OriginalSupplier.SYC_E = Supplier.SYC_E*(-1);
                OriginalSupplier.syc.m3h = kwhy_m3h.Convert(Supplier.SYC_E) * (-1);

                OriginalSupplier.Peak_E = Supplier.Peak_E*(-1);
                OriginalSupplier.PeakConsumption.m3h = kw_m3h.Convert(Supplier.Peak_E)*(-1);
            }
            else
            {
                // In volume mode the roles are swapped: the m3 values are the edited source and
                // the energy values are derived from them. Example: a copy holding 100 in
                // PeakConsumption.m3h writes -100 to the original, and Peak_E gets the kW
                // conversion of 100, inverted.
                OriginalSupplier.SYC_E = m3h_kwhy.Convert(Supplier.syc.m3h) * (-1);
                OriginalSupplier.syc.m3y = Supplier.syc.m3y * (-1);

                OriginalSupplier.Peak_E = m3h_kw.Convert(Supplier.PeakConsumption.m3h) * (-1);
                OriginalSupplier.PeakConsumption.m3h = Supplier.PeakConsumption.m3h * (-1);
            }

            // Pmax is not part of the sign inversion and is copied as it stands.
            OriginalSupplier.Pmax.mbar = Supplier.Pmax.mbar;
            OriginalSupplier.EndEdit();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Supplier.GenerateEAN();
        }
    }
}
