using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DalvaNex.Properties;

namespace DalvaNex
{
    /// <summary>
    /// Base of the calculation forms that have no Designer file: a subgrid chooser above a
    /// results table, with Calculate, Stop and Close. The derived form runs its calculation on a
    /// worker thread and adds rows as results come in. The licence is checked before the worker
    /// starts; its refusal is shown as a message.
    /// </summary>
    public abstract class CalculationRunForm : SubForm
    {
        public event PropertyChangedEventHandler SubGridCalculated;
        public event EventHandler Calculating;
        public event EventHandler CalculatingStopped;

        protected readonly TableLayoutPanel optionsTable;
        protected readonly DataGridView resultsGridView = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        protected readonly ComboBox subGridComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NomPresId" };
        private readonly Button calculateButton = DialogLayout.Button("Calculate");
        private readonly Button stopButton = DialogLayout.Button("Stop");
        private readonly Label statusLabel = new Label { AutoSize = true, Margin = new Padding(3, 8, 3, 3) };
        private Thread _worker;
        private volatile bool _stop;
        private Grid _grid;

        protected CalculationRunForm(string title)
        {
            Text = title;
            ClientSize = new Size(640, 420);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            optionsTable = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            optionsTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            optionsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            DialogLayout.Row(optionsTable, "Subgrid", subGridComboBox);
            Button closeButton = DialogLayout.Button("Close");
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { calculateButton, stopButton, closeButton, statusLabel });
            stopButton.Enabled = false;
            Controls.Add(resultsGridView);
            Controls.Add(optionsTable);
            Controls.Add(buttons);
            calculateButton.Click += calculateButton_Click;
            stopButton.Click += (s, e) => _stop = true;
            closeButton.Click += (s, e) => Close();
            subGridComboBox.SelectionChangeCommitted += (s, e) =>
            {
                if (_grid != null && SelectedSubGrid != null) _grid.ActiveSubGrid = SelectedSubGrid;
            };
        }

        public Grid MyGrid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                subGridComboBox.Items.Clear();
                if (value == null) return;
                subGridComboBox.Items.AddRange(value.SubGrids.ToArray());
                subGridComboBox.SelectedItem = value.ActiveSubGrid;
            }
        }

        protected SubGrid SelectedSubGrid
        {
            get { return subGridComboBox.SelectedItem as SubGrid; }
        }

        /// <summary>
        /// True once Stop was pressed; the derived calculation ends at its next step.
        /// </summary>
        protected bool StopRequested
        {
            get { return _stop; }
        }

        /// <summary>
        /// Checks the form's own fields before the run; shows a message and returns false when
        /// one is wrong.
        /// </summary>
        protected virtual bool CheckInput() { return true; }

        /// <summary>
        /// The calculation, run on the worker thread. Rows are added through AddRow.
        /// </summary>
        protected abstract void Run(SubGrid subGrid);

        protected void AddRow(params object[] values)
        {
            if (InvokeRequired)
                Invoke(new Action(() => resultsGridView.Rows.Add(values)));
            else
                resultsGridView.Rows.Add(values);
        }

        private void calculateButton_Click(object sender, EventArgs e)
        {
            SubGrid subGrid = SelectedSubGrid;
            if (subGrid == null || !CheckInput()) return;
            try
            {
                License.Instance.CanStartCapacityCalculation(subGrid.Pipelines.Count, subGrid.Stations.Count, _grid.SubGrids.Count);
            }
            catch (LicenseException ex)
            {
                MessageBox.Show(this, ex.Message, Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            resultsGridView.Rows.Clear();
            _stop = false;
            calculateButton.Enabled = false;
            stopButton.Enabled = true;
            statusLabel.Text = "Calculating ...";
            Calculating?.Invoke(this, EventArgs.Empty);
            Exception failure = null;
            _worker = new Thread(() =>
            {
                try
                {
                    Run(subGrid);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            _worker.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            _worker.Start();
            // The form keeps painting and Stop stays clickable while the worker runs.
            while (!_worker.Join(100))
                Application.DoEvents();
            calculateButton.Enabled = true;
            stopButton.Enabled = false;
            statusLabel.Text = failure != null ? failure.Message : (_stop ? "Stopped." : "Ready.");
            SubGridCalculated?.Invoke(this, new PropertyChangedEventArgs(Text));
            CalculatingStopped?.Invoke(this, EventArgs.Empty);
            if (failure is LicenseException)
                MessageBox.Show(this, failure.Message, Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (failure != null)
                MessageBox.Show(this, failure.Message, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A running calculation is stopped first; the form closes when it has ended.
            e.Cancel = _worker != null && _worker.IsAlive;
            _stop = true;
            base.OnFormClosing(e);
        }
    }
}
