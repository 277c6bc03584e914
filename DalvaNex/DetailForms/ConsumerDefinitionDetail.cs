/*
 * A dialog that edits a LargeCustomerDefinition. Assigning the item keeps the caller's object and
 * binds the form to a clone. OK pushes pending edits into that clone and copies them back to the
 * original, so Cancel leaves the original untouched. The constructor rebuilds the temperature
 * bindings for the unit and decimal settings in ViewOptions. Validation handlers do nothing once
 * DialogResult is Cancel, and closing with any other result validates every child control.
 */
using System.Windows.Forms;
using ExtensionMethods;
using DalvaNex.Properties;

namespace DalvaNex.DetailForms
{
    public partial class ConsumerDefinitionDetail : DetailForm
    {
        public ConsumerDefinitionDetail()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads the bindings the designer adds
            // to sfmaxTextBox and sfbaseTextBox.
            SetDatabindingUnits();
        }

        private readonly ViewOptions opt = ViewOptions.Instance;

        private void SetDatabindingUnits()
        {
            tminTextBox.DataBindings.Clear();
            tmaxTextBox.DataBindings.Clear();
            // The path points at a property of tmin named after the current unit setting, so the
            // box shows the value already in that unit.
            var tBindPath = "tmin." + opt.TemperatureUnits;
            var tmaxBindPath = "tmax." + opt.TemperatureUnits;
            string tFmt;
            // The format has at least two decimals: Decimals 0 or 1 gives "F2", and Decimals 3
            // gives "F3". It applies only to sfmax and sfbase, because both temperatures use the
            // fixed "F1".
            if (opt.Decimals < 2)
            {
                tFmt = $"F{2}";
            }
            else
            {
                tFmt = $"F{opt.Decimals}";
            }

            var fFmt = "F1";
            tminTextBox.DataBindings.Add(new Binding("Text", largeCustomerDefinitionBindingSource, tBindPath, true, DataSourceUpdateMode.OnValidation, null, fFmt));
            tminLabel.Text = string.Format(Messages.ConsumerDefinitionDetail01, Temperature.UnitString(opt.TemperatureUnits));
            tmaxTextBox.DataBindings.Add(new Binding("Text", largeCustomerDefinitionBindingSource, tmaxBindPath, true, DataSourceUpdateMode.OnValidation, null, fFmt));
            tmaxLabel.Text = string.Format(Messages.ConsumerDefinitionDetail02, Temperature.UnitString(opt.TemperatureUnits));
            Binding b;
            // Index 0 is the binding the designer created, so only its format string changes.
            b = sfmaxTextBox.DataBindings[0];
            b.FormatString = tFmt;
            b = sfbaseTextBox.DataBindings[0];
            b.FormatString = tFmt;
        }

        public LargeCustomerDefinition LargeCustomerDefinitionItem
        {
            get { return _largeCustomerDefinitionItem; }
            set
            {
                // The form edits and binds the clone, and the original changes only in
                // buttonOk_Click.
                originalValue = value;
                _largeCustomerDefinitionItem = originalValue.Clone();
                largeCustomerDefinitionBindingSource.DataSource = _largeCustomerDefinitionItem;
            }
        }

        private LargeCustomerDefinition originalValue;
        private LargeCustomerDefinition _largeCustomerDefinitionItem;

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // EndEdit commits any edit still pending in the bound controls to the clone before it
            // is copied back.
            largeCustomerDefinitionBindingSource.EndEdit();
            _largeCustomerDefinitionItem.CopyTo(originalValue);
        }

        private void NumberValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Skipping validation on Cancel lets the cancel button close the form even when a
            // field holds bad input.
            if ((sender is TextBox) && (DialogResult != DialogResult.Cancel))
            {
                var control = ((TextBox)sender);
                control.NumberValidation(sender, e, errorProvider1);
            }
        }

        private void YearValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((sender is TextBox) && (DialogResult != DialogResult.Cancel))
            {
                var control = ((TextBox)sender);
                control.YearValidation(sender, e, errorProvider1);
            }
        }
        private void ValidateIt(object sender, System.EventArgs e)
        {
            if (sender is Control)
            {
                var control = (Control)sender;
                errorProvider1.SetError(control, string.Empty);
            }
        }

        private void IsValid(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Focus may move while ValidateChildren runs. Afterwards the form stays in
            // EnablePreventFocusChange, not the designer's setting.
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            if (!ValidateChildren())
            {
                e.Cancel = true;
            }
            AutoValidate = AutoValidate.EnablePreventFocusChange;
        }

        /// <summary>
        /// The call in the FormClosing handler uses this overload, and a failed check sets e.Cancel
        /// so the form stays open.
        /// </summary>
        private void IsValid(object sender, FormClosingEventArgs e)
        {
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            if (!ValidateChildren())
            {
                e.Cancel = true;
            }
            AutoValidate = AutoValidate.EnablePreventFocusChange;
        }

        private void RequiredField(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((sender is ComboBox) && (DialogResult != DialogResult.Cancel))
            {
                var control = ((ComboBox)sender);
                control.IsRequired(sender, e, errorProvider1);
            }
            if ((sender is TextBox) && (DialogResult != DialogResult.Cancel))
            {
                var control = ((TextBox)sender);
                control.IsRequired(sender, e, errorProvider1);
            }
        }
       
        private void ConsumerDefinitionDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs on close for any result except Cancel.
            if (this.DialogResult != System.Windows.Forms.DialogResult.Cancel)
            {
                IsValid(sender, e);
            }
        }
    }
}
