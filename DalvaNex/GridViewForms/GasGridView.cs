using System.Collections.Generic;

namespace DalvaNex.GridViewForms
{
    /// <summary>
    /// The gases of the grid. A gas chosen by a subgrid is not deleted.
    /// </summary>
    public class GasGridView : CollectionGridView
    {
        private readonly Gases _gases;
        private readonly List<SubGrid> _gridSubGrids;

        public GasGridView(Gases gases, List<SubGrid> subGrids)
        {
            Text = "Gases";
            _gases = gases;
            _gridSubGrids = subGrids;
            AddTextColumn("Name", o => ((Gas)o).Name, (o, v) => ((Gas)o).Name = (string)v);
            AddNumberColumn("Density (kg/m³(n))", o => ((Gas)o).DichtheidNormaalCondities, (o, v) => ((Gas)o).DichtheidNormaalCondities = v, "F4");
            AddNumberColumn("Dynamic viscosity (Pa·s)", o => ((Gas)o).DynamischeViscositeit, (o, v) => ((Gas)o).DynamischeViscositeit = v, "E3");
            AddNumberColumn("Compressibility", o => ((Gas)o).compressibility, (o, v) => ((Gas)o).compressibility = v, "F4");
            AddNumberColumn("Cp (J/kg·K)", o => ((Gas)o).Cp, (o, v) => ((Gas)o).Cp = v, "F1");
            AddNumberColumn("K", o => ((Gas)o).K, (o, v) => ((Gas)o).K = v, "F3");
            AddNumberColumn("Hi (MJ/m³(n))", o => ((Gas)o).Hi, SetHi, "F3");
            ShowGridList(gases);
        }

        /// <summary>
        /// A new gas starts with the default values. When a gas with those values is listed
        /// already, that one is shown instead, with a message.
        /// </summary>
        protected override object NewItem()
        {
            Gas gas = Gas.FromDefaultGas();
            gas.Name = "New gas";
            int count = _gases.Count;
            Gas added = _gases.Add(gas);
            if (_gases.Count == count)
                System.Windows.Forms.MessageBox.Show(this, string.Format("{0} has the default values already; change that one or its values first.", added.Name), Text);
            return added;
        }

        /// <summary>
        /// The consumptions given in energy follow the heating value of the subgrids' gas.
        /// </summary>
        private void SetHi(object item, double hi)
        {
            Gas gas = (Gas)item;
            gas.Hi = hi;
            foreach (SubGrid subGrid in _gridSubGrids)
            {
                if (subGrid.selectedGas == gas)
                    EnergyTools.UpdateConsumptionValues(subGrid);
            }
        }

        protected override string CannotDelete(object item)
        {
            return _gridSubGrids.Exists(sg => sg.selectedGas == item)
                ? string.Format("{0} is used by a subgrid and is kept.", ((Gas)item).Name)
                : null;
        }
    }
}
