/*
 * Shows the regulators of one sub-grid in a read-only grid, with a drop-down to pick the sub-grid.
 * Assigning subGrids fills the drop-down source; its current-item change sets SelectedSubGrid,
 * which swaps the list bound to the grid, so rows reach the grid through the chain subGrids,
 * SelectedSubGrid, regulators. Double-click edits and the add button creates a regulator through a
 * modal RegulatorDetail dialog, delete removes selected regulators no station uses, and the
 * decimal buttons change the shared ViewOptions precision and rebind. Column headers and number
 * formats come from the ViewOptions units.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using DalvaNex.DetailForms;
using DalvaNex.Properties;

namespace DalvaNex.GridViewForms
{
    public partial class RegulatorGridView : SubForm
    {
        List<SubGrid> _subGrids;
        public List<SubGrid> subGrids
        {
            set
            {
                _subGrids = value;
                this.subGridsBindingSource.DataSource = _subGrids;
                if (_subGrids.Count > 0)
                {
                    // Positions on the parent's active sub-grid, read from the first entry's
                    // Parent. The position change raises CurrentChanged, which loads that
                    // sub-grid's regulators. An empty list skips this step.
                    this.subGridsBindingSource.Position = _subGrids.IndexOf(_subGrids[0].Parent.ActiveSubGrid);
                }
            }
        }

        SubGrid _selectedSubGrid;
        SubGrid SelectedSubGrid
        {
            get { return _selectedSubGrid; }
            set
            {
                _selectedSubGrid = value;
                // A null selection clears the grid instead of leaving the previous sub-grid's
                // rows.
                this.regulators = _selectedSubGrid != null ? _selectedSubGrid.regulators : null;
            }
        }

        List<Regulator> _regulators;
        List<Regulator> regulators
        {
            set
            {
                _regulators = value;
                this.regulatorBindingSource.DataSource = this._regulators;
            }
        }

        ViewOptions opt = ViewOptions.Instance;
        public RegulatorGridView()
        {
            InitializeComponent();

            SetUnits();
        }

        /// <summary>
        /// Called only from the constructor here, so unit changes in ViewOptions made later do not
        /// update these headers or formats.
        /// </summary>
        void SetUnits()
        {
            ViewOptions opt = ViewOptions.Instance;
            this.columnKG.HeaderText = string.Format(Messages.RegulatorGridView1, "-");
            this.columnVpAC.HeaderText = string.Format(Messages.RegulatorGridView2, "%");
            this.columnAC.HeaderText = string.Format(Messages.RegulatorGridView6, "%");
            DataGridViewCellStyle regularRegulatorStyle = new DataGridViewCellStyle();
            regularRegulatorStyle.Format = Flow.Format(opt.FlowUnits);
            DataGridViewCellStyle regularPressureStyle = new DataGridViewCellStyle();
            regularPressureStyle.Format = Pressure.Format(opt.PressureUnits);
            this.columnNominalCapacity.DefaultCellStyle = regularRegulatorStyle;
            this.columnNominalCapacity.HeaderText = string.Format(Messages.RegulatorGridView3, Flow.UnitString(ViewOptions.Instance.FlowUnits));
            this.columnInletPressure.DefaultCellStyle = regularPressureStyle;
            this.columnInletPressure.HeaderText = string.Format(Messages.RegulatorGridView4, Pressure.UnitString(ViewOptions.Instance.PressureUnits));
            // Both pressure columns share one style object, so changing its format affects both.
            this.columnOutletPressure.DefaultCellStyle = regularPressureStyle;
            this.columnOutletPressure.HeaderText = string.Format(Messages.RegulatorGridView5, Pressure.UnitString(ViewOptions.Instance.PressureUnits));
        }

        private void subGridsBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            SelectedSubGrid = (SubGrid)this.subGridsBindingSource.Current;
        }

        private void regulatorDataGridView_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.regulatorBindingSource.Current == null) return;
            using (RegulatorDetail regulatorDetail = new RegulatorDetail())
            {
                regulatorDetail.Owner = this;
                regulatorDetail.RegulatorItem = this.regulatorBindingSource.Current as Regulator;
                if (regulatorDetail.ShowDialog() == DialogResult.OK)
                {
                    // Only the edited row is refreshed; on Cancel nothing is redrawn.
                    this.regulatorBindingSource.ResetCurrentItem();
                }
            }
        }

        /// <summary>
        /// DeleteItem is null on the navigator, so this handler alone decides what is removed. A
        /// regulator referenced by any station of the selected sub-grid is kept without notice. The
        /// finally block restores the cursor even if a cast or removal throws.
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                foreach (DataGridViewRow selectedRow in this.regulatorDataGridView.SelectedRows)
                {
                    Regulator selectedItem = (Regulator)selectedRow.DataBoundItem;
                    bool inUse = SelectedSubGrid.Stations.Exists(station => selectedItem == station.regulator);
                    if (!inUse) this.regulatorBindingSource.Remove(selectedItem);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonDecreaseDecimal_Click(object sender, System.EventArgs e)
        {
            ViewOptions opt = ViewOptions.Instance;
            opt.Decimals--;
            // ResetBindings(false) makes the grid re-read every item so values are redrawn with
            // the changed setting.
            this.regulatorBindingSource.ResetBindings(false);
        }

        private void buttonIncreaseDecimal_Click(object sender, System.EventArgs e)
        {
            ViewOptions opt = ViewOptions.Instance;
            opt.Decimals++;
            this.regulatorBindingSource.ResetBindings(false);
        }

        private void bindingNavigatorAddNewItem_Click(object sender, System.EventArgs e)
        {
            // AddNewItem is null on the navigator, so no blank row is created; the regulator joins
            // the sub-grid only when the dialog returns OK.
            Regulator regulator = new Regulator();
            using (RegulatorDetail regulatorDetail = new RegulatorDetail() { RegulatorItem = regulator })
            {
                regulatorDetail.Owner = this;
                if (regulatorDetail.ShowDialog() == DialogResult.OK)
                {
                    this.SelectedSubGrid.Add(regulator, true);
                    this.regulatorBindingSource.ResetBindings(false);
                }
            }
        }
    }
}
