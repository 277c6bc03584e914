/*
 * Moves a fenced selection of one subgrid's objects into a newly created subgrid of the same grid.
 * The dialog asks for a name and a municipality, both prefilled from the source. The click handler
 * checks the name and the selection, then calls NewSubGrid to build the target with copies of the
 * source's definitions. Each object is then removed from the source, pointed at those copies by
 * Relink and added to the target. Finally both subgrids recompute their bounds and the target
 * becomes the active subgrid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Moves the objects inside (or outside) the fence of a subgrid into a new subgrid. The new
    /// subgrid gets the pressures, gas and colour of the old one and copies of its definitions
    /// (materials, regulators, customer definitions, profiles, year temperatures); the moved
    /// objects are linked to those copies.
    /// </summary>
    public class MoveToNewSubgrid : Form
    {
        private readonly SubGrid _subGrid;
        /// <summary>
        /// It is only passed on to GetSelection.
        /// </summary>
        private readonly bool _insideFence;
        private readonly TextBox nameTextBox = new TextBox();
        private readonly TextBox municipalityTextBox = new TextBox();

        public MoveToNewSubgrid(SubGrid subGrid, bool insideFence)
        {
            _subGrid = subGrid;
            _insideFence = insideFence;
            DialogLayout.Dialog(this, "Move to a new subgrid", 380, 115);
            TableLayoutPanel table = DialogLayout.Table(this);
            // The default name is the source's name plus " (2)", so "North" becomes "North (2)".
            DialogLayout.Row(table, "Name of the new subgrid", nameTextBox).Text = subGrid.NomPresId + " (2)";
            DialogLayout.Row(table, "Municipality", municipalityTextBox).Text = subGrid.Municipality;
            Button okButton = DialogLayout.Button("Move", DialogResult.OK);
            DialogLayout.Buttons(this, okButton, DialogLayout.Button("Cancel", DialogResult.Cancel));
            okButton.Click += okButton_Click;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(nameTextBox.Text))
            {
                MessageBox.Show(this, "Enter a name for the new subgrid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult to None cancels the OK button's own result and keeps the
                // dialog open, so the user can correct the input.
                DialogResult = DialogResult.None;
                return;
            }
            List<Pipeline> pipelines;
            List<ProfileConsumer> profileConsumers;
            List<Consumer> consumers;
            List<Station> stations;
            List<Valve> valves;
            List<HeightNode> heightNodes;
            _subGrid.GetSelection(out pipelines, out profileConsumers, out consumers, out stations, out valves, out heightNodes, true, _insideFence);
            // An empty selection across all six kinds is refused before anything is created, so no
            // empty subgrid is added to the grid.
            if (pipelines.Count + profileConsumers.Count + consumers.Count + stations.Count + valves.Count + heightNodes.Count == 0)
            {
                MessageBox.Show(this, "The fence holds no objects of the active subgrid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.None;
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // The target and its definition copies must exist before any object moves, because
                // Relink looks definitions up in the target's lists.
                SubGrid target = NewSubGrid();
                // The lists are copied first: the selection may be the subgrid's own lists.
                List<object> moved = new List<object>();
                moved.AddRange(pipelines);
                moved.AddRange(stations);
                moved.AddRange(valves);
                moved.AddRange(consumers);
                moved.AddRange(profileConsumers);
                moved.AddRange(heightNodes);
                foreach (object item in moved)
                {
                    // Each object is removed, relinked and only then added, so it reaches the
                    // target already pointing at the target's definitions.
                    _subGrid.Remove(item, false);
                    Relink(item, target);
                    target.Add(item, false);
                }
                // Both subgrids recompute their bounds once all moves are done, since one lost
                // objects and the other gained them.
                _subGrid.ResetBounds();
                target.ResetBounds();
                ViewInterface.MyGrid.ActiveSubGrid = target;
            }
            finally
            {
                // The cursor is restored even when a move throws; the exception itself is not
                // caught here.
                Cursor = Cursors.Default;
            }
        }

        private SubGrid NewSubGrid()
        {
            Grid grid = _subGrid.Parent;
            SubGrid target = new SubGrid
            {
                Parent = grid,
                NomPresId = nameTextBox.Text,
                Municipality = municipalityTextBox.Text,
                selectedGas = _subGrid.selectedGas,
                color = _subGrid.color
            };
            target.NominalPressure.Pa = _subGrid.NominalPressure.Pa;
            target.minimalPressure.Pa = _subGrid.minimalPressure.Pa;
            // Each definition becomes a new object filled by CopyTo, and Relink later finds these
            // objects by name.
            foreach (MaterialDiameter md in _subGrid.materials)
            {
                MaterialDiameter copy = new MaterialDiameter();
                md.CopyTo(copy);
                target.Add(copy, false);
            }
            foreach (Regulator rg in _subGrid.regulators)
            {
                Regulator copy = new Regulator();
                rg.CopyTo(copy);
                target.Add(copy, false);
            }
            foreach (SmallCustomerDefinition sd in _subGrid.smallCustomerDefinitions)
            {
                SmallCustomerDefinition copy = new SmallCustomerDefinition();
                sd.CopyTo(copy);
                target.Add(copy, false);
            }
            foreach (LargeCustomerDefinition ld in _subGrid.largeCustomerDefinitions)
            {
                LargeCustomerDefinition copy = new LargeCustomerDefinition();
                ld.CopyTo(copy);
                target.Add(copy, false);
            }
            foreach (DebietProfile dp in _subGrid.DebietProfiles)
                target.Add(dp.Clone(), false);
            foreach (DrukProfile dp in _subGrid.DrukProfiles)
                target.Add(dp.Clone(), false);
            foreach (YearTemperature yt in _subGrid.yearTemperatures)
                target.Add(yt.DeepClone(), false);
            // The target joins the grid only after its definition lists are filled.
            grid.Add(target);
            return target;
        }

        /// <summary>
        /// Points the object's definitions at the copies in the target with the same name.
        /// </summary>
        private static void Relink(object item, SubGrid target)
        {
            // Valves and height nodes match no branch and keep their links unchanged.
            if (item is Pipeline pipeline)
            {
                // The lookup matches by name: with two definitions of the same name the first in
                // the target list wins, and a definition with no match becomes null.
                pipeline.material = Same(target.materials, pipeline.material, md => md.name);
                // The small customers on a moved pipeline are relinked along with it.
                foreach (SmallCustomer customer in pipeline.consumers)
                    customer.smallCustomerDefinition = Same(target.smallCustomerDefinitions, customer.smallCustomerDefinition, sd => sd.name);
            }
            else if (item is Station station)
            {
                station.regulator = Same(target.regulators, station.regulator, rg => rg.name);
                // A pressure profile that is not a DrukProfile becomes null through the as cast,
                // and Same returns null for it.
                station.PressureProfile = Same(target.DrukProfiles, station.PressureProfile as DrukProfile, dp => dp.name);
            }
            else if (item is Consumer consumer)
            {
                consumer.largeCustomerDefinition = Same(target.largeCustomerDefinitions, consumer.largeCustomerDefinition, ld => ld.name);
            }
            else if (item is ProfileConsumer profileConsumer)
            {
                profileConsumer.Profile = Same(target.DebietProfiles, profileConsumer.Profile, dp => dp.name);
                profileConsumer.PressureProfile = Same(target.DrukProfiles, profileConsumer.PressureProfile, dp => dp.name);
            }
        }

        private static T Same<T>(List<T> list, T definition, Func<T, string> name) where T : class
        {
            // A null definition stays null; otherwise names are compared with ordinal,
            // case-sensitive ==, so "Steel" does not match "steel".
            return definition == null ? null : list.Find(d => name(d) == name(definition));
        }
    }
}
