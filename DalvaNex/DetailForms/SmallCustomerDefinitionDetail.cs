 /*
  * Edits a small-customer definition on a clone, with the temperature and flow text boxes bound to
  * properties in the current view units. Settings.Default.UseEnergy decides whether the two flow
  * boxes edit energy values in kW or volume flows in the chosen flow unit. Clicking OK copies the
  * edited values back to the original. The side that was not edited is recalculated with kW↔m3h
  * converters built from the selected gas's Hi value, so the original ends up holding both
  * representations.
  */
 using System;

 using ConversionLibrary.Energy;
 using ConversionLibrary.Energy.Converters;
 using DalvaNex.Properties;

 namespace DalvaNex.DetailForms
{
   public partial class SmallCustomerDefinitionDetail : DetailForm
    {
        /// <summary>
        /// Converts kW to m3h using the gas's Hi value; UpdateOriginal uses it in energy mode.
        /// </summary>
        private readonly IEnergyConverter kw_m3h;
        /// <summary>
        /// The reverse conversion, used when flows are edited in volume units.
        /// </summary>
        private readonly IEnergyConverter m3h_kw;
        private readonly SmallCustomerDefinition originalValue;
        private SmallCustomerDefinition _smallCustomerDefinitionItem;

        private SmallCustomerDefinition SmallCustomerDefinitionItem
        {
            get { return _smallCustomerDefinitionItem; }
            set
            {
                _smallCustomerDefinitionItem = value;
                smallCustomerDefinitionBindingSource.DataSource = _smallCustomerDefinitionItem;
            }
        }
        
        /// <summary>
        /// A field initializer, so it is set before the constructor body calls SetDatabindingUnits.
        /// </summary>
        private ViewOptions opt = ViewOptions.Instance;
        
       public SmallCustomerDefinitionDetail(SmallCustomerDefinition smallCustomerDefinition, Gas selectedGas)
        {
           InitializeComponent();
           kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, selectedGas.Hi);
           m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, selectedGas.Hi);
           SetDatabindingUnits();
            // The original is kept only as the target of UpdateOriginal, and the bound controls
            // edit the clone.
            originalValue = smallCustomerDefinition;
            SmallCustomerDefinitionItem = originalValue.Clone();
        }

        private void SetDatabindingUnits()
        {

            // Appending the unit name to the property name binds the box to that unit's property
            // of the nested temperature.
            String tminpath = "tmin." + opt.TemperatureUnits;
            String tmaxpath = "tmax." + opt.TemperatureUnits;
            tminTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, tminpath);
            tminLabel.Text = String.Format(Messages.SmallCustomerDetail1, Temperature.UnitString(opt.TemperatureUnits));

            tmaxTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, tmaxpath);
            tmaxLabel.Text = String.Format(Messages.SmallCustomerDetail2, Temperature.UnitString(opt.TemperatureUnits));


            String qmaxpath = "qmax." + opt.FlowUnits;
            String qbasepath = "qbase." + opt.FlowUnits;

            // In energy mode the boxes bind to the kW properties and the labels show kW instead of
            // the flow unit.
            if (Settings.Default.UseEnergy)
            {
                qmaxTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, "Qmax_E");
                qmaxLabel.Text = String.Format(Messages.SmallCustomerDetail3, "kW");
                qbaseTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, "Qbase_E");
                qbaseLabel.Text = String.Format(Messages.SmallCustomerDetail4, "kW");
            }
            else
            {
                qmaxTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, qmaxpath);
                qmaxLabel.Text = String.Format(Messages.SmallCustomerDetail3, Flow.UnitString(opt.FlowUnits));
                qbaseTextBox.DataBindings.Add("Text", smallCustomerDefinitionBindingSource, qbasepath);
                qbaseLabel.Text = String.Format(Messages.SmallCustomerDetail4, Flow.UnitString(opt.FlowUnits)); ;

            }
        }

        /// <summary>
        /// Cancel has CausesValidation turned off and no handler, so closing with it leaves the
        /// original unchanged.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            UpdateOriginal();
        }

        private void UpdateOriginal()
        {

			originalValue.name = SmallCustomerDefinitionItem.name;
			// Temperatures are copied through Kelvin, so the unit that was displayed does not
			// matter.
			originalValue.tmax.Kelvin = SmallCustomerDefinitionItem.tmax.Kelvin;
			originalValue.tmin.Kelvin = SmallCustomerDefinitionItem.tmin.Kelvin;
            if (Settings.Default.UseEnergy)
            {
                // The edited kW values are stored, and the m3h flows are derived from them, so
                // both forms stay consistent.
                originalValue.Qmax_E = SmallCustomerDefinitionItem.Qmax_E;
                originalValue.Qbase_E = SmallCustomerDefinitionItem.Qbase_E;
                originalValue.qmax.m3h = kw_m3h.Convert(SmallCustomerDefinitionItem.Qmax_E);
                originalValue.qbase.m3h = kw_m3h.Convert(SmallCustomerDefinitionItem.Qbase_E);

            }
            else
            {
                // Volume mode does the reverse: the m3h flows are copied, and the kW values are
                // derived through the reverse converter.
                originalValue.qmax.m3h = SmallCustomerDefinitionItem.qmax.m3h;
                originalValue.qbase.m3h = SmallCustomerDefinitionItem.qbase.m3h;
                originalValue.Qmax_E = m3h_kw.Convert(SmallCustomerDefinitionItem.qmax.m3h);
                originalValue.Qbase_E = m3h_kw.Convert(SmallCustomerDefinitionItem.qbase.m3h);
            }
        }
    }
}
