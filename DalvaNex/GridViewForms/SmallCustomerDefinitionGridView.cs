/*
 * Lists the small-customer definitions of one sub-grid, chosen in a drop-down, in a read-only
 * grid. The subGrids setter fills the drop-down's binding source, and its CurrentChanged handler
 * sets SelectedSubGrid. That setter rebinds the grid to the chosen sub-grid's own definition list.
 * Toolbar buttons add a definition through a detail dialog, delete definitions that no pipeline
 * consumer uses, and change the decimal places of two columns. Column-header clicks sort the bound
 * list in place. The add, edit and delete handlers read SelectedSubGrid, which is set only from
 * the drop-down's current item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalvaNex.DetailForms;
using DalvaNex.Properties;

namespace DalvaNex.GridViewForms
{
    public partial class SmallCustomerDefinitionGridView : SubForm
    {
        /// <summary>
        /// Starts as None and pairs with sortedcolumnidx = -1, so the first header click always
        /// sorts ascending.
        /// </summary>
        private SortOrder sortorder;
        private List<SubGrid> _subGrids;
        private SubGrid _selectedSubGrid;
        private List<SmallCustomerDefinition> _smallCustomerDefinitions;

        /// <summary>
        /// Write-only setter that replaces the drop-down's list. The current item then moves to the
        /// index of the first sub-grid's Parent.ActiveSubGrid.
        /// </summary>
        public List<SubGrid> subGrids
        {
            set
            {
                _subGrids = value;
                subGridsBindingSource.DataSource = _subGrids;
                // The check keeps _subGrids[0] from being read when the list is empty, which
                // leaves the drop-down with no current item.
                if (_subGrids.Count>0)
                {
                    subGridsBindingSource.Position = _subGrids.IndexOf(_subGrids[0].Parent.ActiveSubGrid);
                }
            }
        }

        private SubGrid SelectedSubGrid
        {
            get { return _selectedSubGrid; }
            set { _selectedSubGrid = value;
            // A null value, as when no sub-grid is current, shows an empty list. The grid binds
            // to the sub-grid's own list, so sorting and removing here change that list.
            SmallCustomerDefinitions = _selectedSubGrid?.smallCustomerDefinitions ?? new List<SmallCustomerDefinition>();
            }
        }


        /// <summary>
        /// The list is also kept in a field, so the header-click sort works on the same list the
        /// grid shows.
        /// </summary>
        private List<SmallCustomerDefinition> SmallCustomerDefinitions
        {
            set
            {
                _smallCustomerDefinitions = value;
                smallCustomerDefinitionBindingSource.DataSource = _smallCustomerDefinitions;
            }
        }

        /// <summary>
        /// Index of the column last sorted; -1 means no column has been sorted yet.
        /// </summary>
        private int sortedcolumnidx = -1;

        public SmallCustomerDefinitionGridView()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because it changes columns that
            // InitializeComponent creates.
            SetDisplayStyles();
        }

        /// <summary>
        /// Builds the grid's formats and header texts from the unit settings that
        /// ViewOptions.Instance holds when the form is built. Header texts come from message
        /// templates filled with the unit string. The two _E columns use a fixed-point format with
        /// ViewOptions.Instance.Decimals digits: for example, Decimals = 2 gives "F2", so 3.14159
        /// shows as 3.14.
        /// </summary>
        private void SetDisplayStyles()
        {
            ViewOptions viewOptions = ViewOptions.Instance;
            // Tmin and Tmax share one style object, and Qmax and Qbase share the flowStyle object
            // below.
            var temperatureStyle = new DataGridViewCellStyle
                                       {
                                           Format = Temperature.Format(viewOptions.TemperatureUnits)
                                       };
            columnTmin.DefaultCellStyle = temperatureStyle;
            columnTmax.DefaultCellStyle = temperatureStyle;
            columnTmin.HeaderText = 
                string.Format(Messages.SmallCustomerDefinitionGridView1, Temperature.UnitString(viewOptions.TemperatureUnits));
            columnTmax.HeaderText =
                string.Format(Messages.SmallCustomerDefinitionGridView2, Temperature.UnitString(viewOptions.TemperatureUnits));

            var flowStyle = new DataGridViewCellStyle
            {
                Format = Flow.Format(viewOptions.FlowUnits)
            };
            columnQmax.DefaultCellStyle = flowStyle;
            columnQbase.DefaultCellStyle = flowStyle;
            columnQmax.HeaderText =
                string.Format(Messages.SmallCustomerDefinitionGridView3, Flow.UnitString(viewOptions.FlowUnits));
            columnQbase.HeaderText =
                string.Format(Messages.SmallCustomerDefinitionGridView4, Flow.UnitString(viewOptions.FlowUnits));

            // Edits the columns' existing DefaultCellStyle; the decimal buttons later rewrite this
            // same Format property.
            columnQmax_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
            columnQbase_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
        }



        private void subGridsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            SelectedSubGrid = (SubGrid)subGridsBindingSource.Current;
        }

        private void smallCustomerDefinitionDataGridView_DoubleClick(object sender, EventArgs e)
        {
            // Current is null when the bound list is empty, so a double-click then does nothing.
            if (smallCustomerDefinitionBindingSource.Current == null) return;
            using (var smallCustomerDefinitionDetail =
                new SmallCustomerDefinitionDetail((SmallCustomerDefinition) smallCustomerDefinitionBindingSource.Current,
                    SelectedSubGrid.selectedGas))
            {
            smallCustomerDefinitionDetail.Owner = this;
            if (smallCustomerDefinitionDetail.ShowDialog() == DialogResult.OK)
            {
                    // The dialog edits the bound object itself, so only the current row needs
                    // redrawing once the result is OK.
                    smallCustomerDefinitionBindingSource.ResetCurrentItem();
                }
            }
        }

        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                //Remove only if not in use.
                foreach (DataGridViewRow row in smallCustomerDefinitionDataGridView.SelectedRows)
                {
                    SmallCustomerDefinition selectedItem = (SmallCustomerDefinition)row.DataBoundItem;
                    // Checks every consumer of every pipeline in the selected sub-grid for a
                    // smallCustomerDefinition that equals (==) this item. A definition in use is
                    // skipped without any message.
                    bool inUse = SelectedSubGrid.Pipelines.Exists(pipeLine =>
                        pipeLine.consumers.Any(smallCustomer =>
                            smallCustomer.smallCustomerDefinition == selectedItem));
                    if (!inUse)
                    {
                        // Removing through the binding source also removes the item from the
                        // underlying list, which is the sub-grid's own list.
                        smallCustomerDefinitionBindingSource.Remove(selectedItem);
                    }
                }
            }
            finally
            {
                // Runs in finally, so the cursor goes back to normal even if a removal throws.
                Cursor = Cursors.Default;
            }
        }

        private void buttonDecreaseDecimal_Click(object sender, EventArgs e)
        {
            // The count lives on ViewOptions.Instance rather than in this form.
            // ResetBindings(false) then redraws the values in the new format without re-reading
            // the column schema.
            ViewOptions.Instance.Decimals--;
            columnQmax_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
            columnQbase_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
            smallCustomerDefinitionBindingSource.ResetBindings(false);
        }

        private void buttonIncreaseDecimal_Click(object sender, EventArgs e)
        {
            ViewOptions.Instance.Decimals++;
            columnQmax_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
            columnQbase_E.DefaultCellStyle.Format = $"F{ViewOptions.Instance.Decimals}";
            smallCustomerDefinitionBindingSource.ResetBindings(false);
        }

        private void bindingNavigatorAddNewItem_Click(object sender, EventArgs e)
        {
            // Parent is set before the dialog opens, so the dialog's edits apply to a definition
            // already tied to the selected sub-grid.
            var smallCustomerDefinition = new SmallCustomerDefinition {Parent = SelectedSubGrid};
            using (var smallCustomerDefinitionDetail =
                new SmallCustomerDefinitionDetail(smallCustomerDefinition, SelectedSubGrid.selectedGas))
            {
                smallCustomerDefinitionDetail.Owner = this;
                if (smallCustomerDefinitionDetail.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result adds the new definition; on cancel it is dropped. The item
                    // is added to the sub-grid, not through the binding source, so ResetBindings
                    // is needed to show it.
                    SelectedSubGrid.Add(smallCustomerDefinition, true);
                    smallCustomerDefinitionBindingSource.ResetBindings(false);
                }
            }
        }

        private void smallCustomerDefinitionDataGridView_ColumnHeaderMouseClick(object sender, 
            DataGridViewCellMouseEventArgs e)
        {
            var newColumn = smallCustomerDefinitionDataGridView.Columns[e.ColumnIndex];
            // A second click on the column that is sorted ascending flips it to descending; any
            // other click sorts ascending. For example: qmax, qmax, qmax gives ascending,
            // descending, ascending, and a later click on tmin gives ascending again.
            if (e.ColumnIndex == sortedcolumnidx && sortorder == SortOrder.Ascending)
            {
                sortorder = SortOrder.Descending;
            }
            else
            {
                sortorder = SortOrder.Ascending;
            }
            sortedcolumnidx = e.ColumnIndex;
            // Matches the lower-cased DataPropertyName. A name not listed here leaves the order as
            // it is, but the grid is still refreshed.
            switch (newColumn.DataPropertyName.ToLower())
            {
                case "name":
                    // The ±1 factor reverses each comparison for descending order. The sort acts
                    // on the sub-grid's own list, so the new order stays in that list.
                    _smallCustomerDefinitions.Sort(
                        (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.name.CompareTo(s2.name));
                    break;
                case "qmax":
                    _smallCustomerDefinitions.Sort(
                       (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.qmax.CompareTo(s2.qmax));
                    break;
                case "qbase":
                    _smallCustomerDefinitions.Sort(
                       (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.qbase.CompareTo(s2.qbase));
                    break;
                case "qmax_e":
                    _smallCustomerDefinitions.Sort(
                        (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.Qmax_E.CompareTo(s2.Qmax_E));
                    break;
                case "qbase_e":
                    _smallCustomerDefinitions.Sort(
                   (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.Qbase_E.CompareTo(s2.Qbase_E));
                    break;
                case "tmin":
                    _smallCustomerDefinitions.Sort(
                       (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.tmin.CompareTo(s2.tmin));
                    break;
                case "tmax":
                    _smallCustomerDefinitions.Sort(
                       (s1, s2) => (sortorder == SortOrder.Ascending ? 1 : -1) * s1.tmax.CompareTo(s2.tmax));
                    break;
            }
            smallCustomerDefinitionBindingSource.ResetBindings(false);
        }
    }
}
