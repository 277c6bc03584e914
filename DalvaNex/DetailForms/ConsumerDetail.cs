/*
 * Lets the user edit a Consumer in a single, reusable dialog without touching the original until
 * the changes are confirmed. GetInstance closes any open copy and builds a new form whose controls
 * are bound to a clone of the consumer. Any PropertyChanged on the clone enables Apply. Apply and
 * OK push the clone's values back through UpdateOriginal, while Cancel just closes and drops them.
 * Flow and energy are converted with the heating value of the parent's selected gas.
 */
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaNex.Properties;
using ExtensionMethods;

namespace DalvaNex.DetailForms {
    public partial class ConsumerDetail : DetailForm {
        /// <summary>
        /// Both converters are fixed at construction from selectedGas.Hi, so a later change of gas
        /// only takes effect in a newly created form.
        /// </summary>
        private readonly IEnergyConverter kw_m3h;
        private readonly IEnergyConverter m3h_kw;
        /// <summary>
        /// At most one form is tracked. _location outlives it so the next instance opens where the
        /// last one was closed.
        /// </summary>
        private static ConsumerDetail _form = null;
        private static Point _location = Point.Empty;

        public static bool IsVisible() {
            return (_form != null && _form.Visible);
        }

        /// <summary>
        /// The position is saved before _form is cleared, because GetInstance reads _location after
        /// this handler has run.
        /// </summary>
        private static void FormIsClosing(object sender, FormClosingEventArgs e) {
            if (_form != null) {
                _location = _form.Location;
            }
            _form = null;
        }
        public static void CloseTheForm() {
            if (_form != null)
                _form.Close();

        }
        /// <summary>
        /// CloseTheForm runs first, and its FormClosing handler clears _form and saves the location
        /// before the new form is created. With no owner given, the first form in
        /// Application.OpenForms becomes the owner.
        /// </summary>
        public static ConsumerDetail GetInstance(Consumer consumer, Form owner = null) {
            CloseTheForm();
            _form = new ConsumerDetail(consumer, consumer.Parent.selectedGas);
            if (owner == null)
            {
                _form.Owner = Application.OpenForms[0];
            }
            else
            {
                _form.Owner = owner;
            }
            _form.FormClosing += FormIsClosing;
            _form.Location = _location;
            return _form;
        }
        /// <summary>
        /// OriginalConsumer is the live model object, and Consumer is the clone every control
        /// edits. Nothing reaches the original except through UpdateOriginal.
        /// </summary>
        private Consumer OriginalConsumer { get; }
        private Consumer Consumer { get; }
        private ViewOptions opt = ViewOptions.Instance;

        /// <summary>
        /// The order matters here. InitializeComponent must create the bindings that
        /// SetDatabindingUnits clears, and the converters and the clone must exist before
        /// SetCalculatedValues uses m3h_kw and Consumer.
        /// </summary>
        private ConsumerDetail(Consumer consumer, Gas selectedGas) {
            InitializeComponent();

            kw_m3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, selectedGas.Hi);
            m3h_kw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, selectedGas.Hi);

            SetDatabindingUnits();
            
            buttonApply.Enabled = false;
            OriginalConsumer = consumer;
            Consumer = consumer.Clone();
            SetCalculatedValues();

            //Bind the stuff
            largeCustomerDefinitionsBindingSource.DataSource = Consumer.Parent.largeCustomerDefinitions;
            nodeConsumerBindingSource.DataSource = Consumer;

            Consumer.PropertyChanged += ValueChanged;
            
        }

        private void SetCalculatedValues() {
            // Computed once from the clone's Qcalc in m3/h. With Decimals = 2, the value is
            // formatted as "F2".
            field_CalcQ_E.Text = m3h_kw.Convert(this.Consumer.Qcalc.m3h).ToString("F" + ViewOptions.Instance.Decimals);
        }

        private void RequiredField(object sender, CancelEventArgs e) {
            // Validation is skipped while DialogResult is Cancel, so a required-field error does
            // not block cancelling.
            if (DialogResult != DialogResult.Cancel) {
                if (sender is ComboBox) {
                    (sender as ComboBox).IsRequired(sender, e, errorProvider1);
                }
                if (sender is TextBox) {
                    (sender as TextBox).IsRequired(sender, e, errorProvider1);
                }
            }
        }
        private void ValueChanged(object sender, PropertyChangedEventArgs e) {
            // Events raised off the UI thread are ignored instead of touching the button from the
            // wrong thread.
            if (buttonApply.InvokeRequired) {
                return;
            }
            buttonApply.Enabled = true;
        }


        /// <summary>
        /// Replaces the designer's bindings with paths chosen from the current unit options. An
        /// exception is shown in a message box, and fields not yet bound stay empty.
        /// </summary>
        private void SetDatabindingUnits() {
            try {
                field_q.DataBindings.Clear();
                field_CalcP.DataBindings.Clear();
                field_CalcQ.DataBindings.Clear();
                field_Code.DataBindings.Clear();
                field_Name.DataBindings.Clear();

                var decs = "F" + ViewOptions.Instance.Decimals;

                field_Code.DataBindings.Add("Text", nodeConsumerBindingSource, "Code");
                field_Name.DataBindings.Add("Text", nodeConsumerBindingSource, "Name");

                // The member path is built from the unit. For example, a FlowUnits of m3h gives
                // "q.m3h".
                var b = $"q.{opt.FlowUnits}";
                // In energy mode the flow box edits Q_E in kW. Otherwise it edits q in the chosen
                // flow unit, and the label follows the same choice.
                if (Settings.Default.UseEnergy)
                {
                    field_q.DataBindings.Add("Text", nodeConsumerBindingSource, "Q_E");
                    qLabel.Text = string.Format(Messages.ConsumerDetail01, "kW");
                }
                else
                {
                    field_q.DataBindings.Add("Text", nodeConsumerBindingSource, b);
                    qLabel.Text = string.Format(Messages.ConsumerDetail01, Flow.UnitString(opt.FlowUnits));
                }

                b = $"P.{opt.PressureUnits}";
                field_CalcP.DataBindings.Add("Text", nodeConsumerBindingSource, b, true, DataSourceUpdateMode.OnPropertyChanged, null, decs);
                pCalculatedLabel.Text = string.Format(Messages.ConsumerDetail03 ,Pressure.UnitString(opt.PressureUnits));

                b = "Qcalc." + opt.FlowUnits;
                field_CalcQ.DataBindings.Add("Text", nodeConsumerBindingSource, b, true, DataSourceUpdateMode.OnPropertyChanged, null, decs);
                qCalculatedLabel.Text = string.Format(Messages.ConsumerDetail02, Flow.UnitString(opt.FlowUnits));

            } catch (Exception e) {
                MessageBox.Show(e.Message);
            }
        }
        #region Control eventhandlers

        private void buttonOk_Click(object sender, EventArgs e) {
            // An enabled Apply means unsaved edits, so OK writes them back only then.
            if (buttonApply.Enabled) {
                UpdateOriginal();
                ViewInterface.RefreshViewinterface(false);
            }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void ConsumerDetail_Shown(object sender, EventArgs e) {
            if (Modal) {
                CenterToParent();
            }
        }


        private void buttonApply_Click(object sender, EventArgs e) {
            // Apply disables itself first, and any later edit re-enables it through ValueChanged.
            buttonApply.Enabled = false;
            UpdateOriginal();
            ViewInterface.RefreshViewinterface(false);
        }
        #endregion Control eventhandlers

        public void RefreshBinding(){
            // Makes the bound controls re-read every property of the clone.
            nodeConsumerBindingSource.ResetCurrentItem();
        }

        private void nameComboBox1_SelectionChangeCommitted(object sender, EventArgs e) {
            Consumer.largeCustomerDefinition = GetSelectedLargeCustomerDefinition();
        }

        private void UpdateOriginal() {
            // Both Q_E and q.m3h are written: the edited quantity is copied and the other is
            // derived with a converter, which keeps the two consistent. The writes sit between
            // BeginEdit and EndEdit.
            OriginalConsumer.BeginEdit();
            OriginalConsumer.Code = Consumer.Code;
            OriginalConsumer.Name = Consumer.Name;
            if (Settings.Default.UseEnergy)
            {
                
                OriginalConsumer.Q_E = Consumer.Q_E;
                OriginalConsumer.q.m3h = kw_m3h.Convert(Consumer.Q_E);
            }
            else
            {
                
                OriginalConsumer.Q_E = m3h_kw.Convert(Consumer.q.m3h);
                OriginalConsumer.q.m3h = Consumer.q.m3h;
            }
         
            // The definition object is copied by reference and is shared with the clone.
            OriginalConsumer.largeCustomerDefinition = Consumer.largeCustomerDefinition;
            OriginalConsumer.EndEdit();
        }

        private LargeCustomerDefinition GetSelectedLargeCustomerDefinition() {
            // SelectedItem holds entries from the large-customer definitions list, and the cast
            // yields null when nothing is selected.
            return (LargeCustomerDefinition) nameComboBox1.SelectedItem;
        }
    }
}
