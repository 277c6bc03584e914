using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.GridViewForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The collection windows of the Collections menu: a grid view opened on the grid's subgrids
    /// lists the collection of the active subgrid, and another subgrid's when that is chosen.
    /// </summary>
    public class FormsCollectionsTests
    {
        static MaterialDiameter Material(string name)
        {
            return new MaterialDiameter { name = name, materialFamily = new MaterialFamily { name = "PE" } };
        }

        static string[] Listed(DataGridView table)
        {
            return table.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        [Fact]
        public void MaterialGridViewListsTheMaterialsOfTheChosenSubgrid()
        {
            var grid = new Grid();
            var low = new SubGrid { NomPresId = "100 mbar" };
            low.NominalPressure.Pa = 10000;
            var high = new SubGrid { NomPresId = "4 bar" };
            high.NominalPressure.Pa = 400000;
            grid.Add(low);
            grid.Add(high);
            grid.ActiveSubGrid = high;
            low.Add(Material("PE 63"), false);
            high.Add(Material("PE 110"), false);
            high.Add(Material("PE 160"), false);

            using (var view = new MaterialGridView())
            {
                view.subGrids = grid.SubGrids;
                view.Show();
                DataGridView table = view.Controls.OfType<DataGridView>().Single();
                Assert.Equal(new[] { "PE 110", "PE 160" }, Listed(table));

                ToolStripComboBox chooser = view.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single();
                chooser.SelectedItem = low;
                Assert.Equal(new[] { "PE 63" }, Listed(table));
            }
        }

        /// <summary>
        /// Unticking a flow profile's By days shows the count of its hourly values at once (the row
        /// kept the Hours of its days, 0, until the window was opened again).
        /// </summary>
        [Fact]
        public void ProfileGridViewShowsTheHoursOfTheChosenMode()
        {
            var grid = new Grid();
            var subGrid = new SubGrid { NomPresId = "100 mbar" };
            grid.Add(subGrid);
            grid.ActiveSubGrid = subGrid;
            var profile = new DebietProfile { Parent = subGrid, name = "P1" };
            profile.profileValues.Add(new ProfileValue());
            subGrid.DebietProfiles.Add(profile);

            using (var view = new ProfileGridView())
            {
                view.subGrids = grid.SubGrids;
                view.Show();
                DataGridView table = view.Controls.OfType<DataGridView>().Single();
                Assert.Equal(0.0, table.Rows[0].Cells[2].Value);

                table.Rows[0].Cells[1].Value = false;

                Assert.False(profile.UseDays);
                Assert.Equal(1.0, table.Rows[0].Cells[2].Value);
            }
        }
    }
}
