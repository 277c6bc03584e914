/*
 * Shows the large-customer definitions of one subgrid in a read-only grid, with a combo box to
 * choose the subgrid. The subGrids setter fills the combo's binding source. Each change of the
 * current subgrid goes through subGridsBindingSource_CurrentChanged into SelectedSubGrid, which
 * rebinds the grid to that subgrid's definition list. Editing and adding go through a modal
 * ConsumerDefinitionDetail dialog. Deleting skips definitions that are still referenced. Header
 * clicks sort the bound list in place, and the decimal buttons change the shared
 * ViewOptions.Decimals before reformatting the scaling-factor columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalvaNex.DetailForms;
using DalvaNex.Properties;

namespace DalvaNex.GridViewForms
{
    public partial class ConsumerDefinitionGridView : SubForm
    {
        /// <summary>
        /// The last sorted column and its direction are kept so that a second click on the same
        /// header flips the order; -1 means no column has been sorted yet, so the first click is
        /// ascending.
        /// </summary>
        private SortOrder sortorder;
        private int sortedcolumnidx = -1;

        private List<SubGrid> _subGrids;
        /// <summary>
        /// Write-only; assigning it rebinds the combo box, and setting Position raises
        /// CurrentChanged, which in turn loads the grid.
        /// </summary>
        public List<SubGrid> subGrids
        {
            set
            {
                _subGrids = value;
                subGridsBindingSource.DataSource = _subGrids;

                // set the combobox to the active subgrid.
                if (_subGrids.Count > 0)
                {
                    // The active subgrid is looked up through the first element's Parent. An empty
                    // list skips this step and leaves the binding source at its own default
                    // position.
                    subGridsBindingSource.Position = _subGrids.IndexOf(_subGrids[0].Parent.ActiveSubGrid);
                }
            }
        }
               
        private SubGrid _selectedSubGrid;
        /// <summary>
        /// Setting null binds the grid to null, which empties it rather than leaving the previous
        /// subgrid's rows.
        /// </summary>
        private SubGrid SelectedSubGrid
        {
            get { return _selectedSubGrid; }
            set
            {
                _selectedSubGrid = value;
                LargeCustomerDefinitions = _selectedSubGrid != null ? _selectedSubGrid.largeCustomerDefinitions : null;
            }
        }

        private List<LargeCustomerDefinition> _largeCustomerDefinitions;
        /// <summary>
        /// The field and the binding source hold the same list instance, so the in-place sort in
        /// the header-click handler reorders what the grid shows once the bindings are reset.
        /// </summary>
        private List<LargeCustomerDefinition> LargeCustomerDefinitions
        {
            set
            {
                this._largeCustomerDefinitions = value;
                this.largeCustomerDefinitionBindingSource.DataSource = _largeCustomerDefinitions;
            }
        }

        public ConsumerDefinitionGridView() : base()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the columns it styles only exist from then
            // on.
            this.SetDisplayStyles();
        }

        private void SetDisplayStyles()
        {
            ViewOptions vo = ViewOptions.Instance;
            DataGridViewCellStyle temperature = new DataGridViewCellStyle();
            temperature.Format = Temperature.Format(vo.TemperatureUnits);
            // Tmin and Tmax share one style object, so their format always matches.
            this.ColumnTmin.DefaultCellStyle = temperature;
            this.ColumnTmax.DefaultCellStyle = temperature;

            // set the column headers to contain the units.
            this.ColumnTmin.HeaderText = String.Format(Messages.ConsumerDefinitionGridView01, Temperature.UnitString(vo.TemperatureUnits));
            this.ColumnTmax.HeaderText = String.Format(Messages.ConsumerDefinitionGridView02, Temperature.UnitString(vo.TemperatureUnits));

            DataGridViewCellStyle scalingFactor = new DataGridViewCellStyle();
            // For example, Decimals = 2 gives "F2", so a factor of 1.5 is shown as 1.50.
            scalingFactor.Format = String.Format("F{0}", vo.Decimals);
            this.ColumnSfbase.DefaultCellStyle = scalingFactor;
            this.ColumnSfmax.DefaultCellStyle = scalingFactor;
        }

        private void subGridsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, which clears the grid through
            // SelectedSubGrid.
            this.SelectedSubGrid = (SubGrid)this.subGridsBindingSource.Current;
        }

        private void largeCustomerDefinitionDataGridView_DoubleClick(object sender, EventArgs e)
        {
            LargeCustomerDefinition originalItem = (LargeCustomerDefinition)this.largeCustomerDefinitionBindingSource.Current;
            if (originalItem != null)
            {
                // The dialog receives the bound object itself, not a copy made here. On OK, only
                // the current row is refreshed.
                using (ConsumerDefinitionDetail consumerDefinitionDetail = new ConsumerDefinitionDetail())
                {
                    consumerDefinitionDetail.Owner = this;
                    consumerDefinitionDetail.LargeCustomerDefinitionItem = originalItem;
                    if (consumerDefinitionDetail.ShowDialog() == DialogResult.OK)
                    {
                        this.largeCustomerDefinitionBindingSource.ResetCurrentItem();
                    }
                }
            }
        }

        /// <summary>
        /// Deleting happens only here, because the designer sets the navigator's built-in
        /// DeleteItem to null and disallows user row deletion.
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                foreach (DataGridViewRow selectedRow in largeCustomerDefinitionDataGridView.SelectedRows)
                {
                    LargeCustomerDefinition selectedItem = (LargeCustomerDefinition)selectedRow.DataBoundItem;

                    // A definition is removed only if no node consumer and no profile consumer of
                    // the selected subgrid refers to it. Referenced rows are skipped without any
                    // message.
                    bool notInNodeUse = !this.SelectedSubGrid.Consumers.Exists(nodeConsumer => nodeConsumer.largeCustomerDefinition == selectedItem);
                    bool notInProfileUse = !this.SelectedSubGrid.ProfileConsumers.Exists(prof => prof.Cdef != null && prof.Cdef == selectedItem);

                    if (notInNodeUse && notInProfileUse)
                    {
                        this.largeCustomerDefinitionBindingSource.Remove(selectedItem);
                    }
                }
            }
            finally
            {
                // This runs in finally, so the wait cursor is cleared even if a removal throws.
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonDecreaseDecimal_Click(object sender, EventArgs e)
        {
            ViewOptions vo = ViewOptions.Instance;
            // ViewOptions.Instance is shared, so the new precision also holds for any other view
            // that reads Decimals.
            vo.Decimals -= 1;
            DataGridViewCellStyle scalingFactor = new DataGridViewCellStyle();
            scalingFactor.Format = string.Format("F{0}", ViewOptions.Instance.Decimals);
            this.ColumnSfbase.DefaultCellStyle = scalingFactor;
            this.ColumnSfmax.DefaultCellStyle = scalingFactor;
            // ResetBindings(false) repaints the values with the new format; the list's structure
            // is unchanged.
            this.largeCustomerDefinitionBindingSource.ResetBindings(false);
        }

        private void buttonIncreaseDecimal_Click(object sender, EventArgs e)
        {
            ViewOptions vo = ViewOptions.Instance;
            vo.Decimals += 1;
            DataGridViewCellStyle scalingFactor = new DataGridViewCellStyle();
            scalingFactor.Format = string.Format("F{0}", ViewOptions.Instance.Decimals);
            this.ColumnSfbase.DefaultCellStyle = scalingFactor;
            this.ColumnSfmax.DefaultCellStyle = scalingFactor;
            this.largeCustomerDefinitionBindingSource.ResetBindings(false);
        }

        private void bindingNavigatorAddNewItem_Click(object sender, EventArgs e)
        {
            // The new item is passed to the dialog before it is added anywhere, so a cancelled
            // dialog simply discards it.
            LargeCustomerDefinition newItem = new LargeCustomerDefinition();
            using (ConsumerDefinitionDetail detail = new ConsumerDefinitionDetail() { LargeCustomerDefinitionItem = newItem })
            {
                detail.Owner = this;
                if (detail.ShowDialog() == DialogResult.OK)
                {
                    // The item is added through the subgrid rather than the binding source, which
                    // is why the bindings are reset afterwards so the grid shows it.
                    this.SelectedSubGrid.Add(newItem, true);
                    this.largeCustomerDefinitionBindingSource.ResetBindings(false);
                }
            }
        }

        private void largeCustomerDefinitionDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = this.largeCustomerDefinitionDataGridView.Columns[e.ColumnIndex];

            // Example: clicking Tmin gives ascending order, clicking Tmin again gives descending,
            // and then clicking Sfmax starts ascending again.
            if (e.ColumnIndex == sortedcolumnidx && sortorder == SortOrder.Ascending)
            {
                sortorder = SortOrder.Descending;
            }
            else
            {
                sortorder = SortOrder.Ascending;
            }
            sortedcolumnidx = e.ColumnIndex;

            // The property is chosen by the column's DataPropertyName. An unknown name leaves the
            // list as it is, and the reset below still runs.
            switch (column.DataPropertyName.ToLower())
            {
                case "name":
                    {
                        // The factor of 1 or -1 reverses the comparison for descending order.
                        // List.Sort is not stable, so rows with equal keys may change their
                        // relative order.
                        _largeCustomerDefinitions.Sort((LargeCustomerDefinition s1, LargeCustomerDefinition s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.name.CompareTo(s2.name));
                        break;
                    }
                case "sfmax":
                    {
                        _largeCustomerDefinitions.Sort((LargeCustomerDefinition s1, LargeCustomerDefinition s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.sfmax.CompareTo(s2.sfmax));
                        break;
                    }
                case "sfbase":
                    {
                        _largeCustomerDefinitions.Sort((LargeCustomerDefinition s1, LargeCustomerDefinition s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.sfbase.CompareTo(s2.sfbase));
                        break;
                    }
                case "tmin":
                    {
                        _largeCustomerDefinitions.Sort((LargeCustomerDefinition s1, LargeCustomerDefinition s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.tmin.CompareTo(s2.tmin));
                        break;
                    }
                case "tmax":
                    {
                        _largeCustomerDefinitions.Sort((LargeCustomerDefinition s1, LargeCustomerDefinition s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.tmax.CompareTo(s2.tmax));
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Needed because the sort reorders the underlying list without raising list-change
            // notifications.
            largeCustomerDefinitionBindingSource.ResetBindings(false);
        }
    }
}
