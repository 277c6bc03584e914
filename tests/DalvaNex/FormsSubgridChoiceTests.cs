using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's subgrid chooser follows the grid's subgrids: under Mono a list that grew
    /// after the chooser was filled threw when the active subgrid moved past the old items (as
    /// opening a grid of two subgrids, or moving objects to a new subgrid, does). The assets
    /// window's subgrid box shows the chosen subgrid's pipelines and their small customers.
    /// </summary>
    [Collection("Windows")]
    public class FormsSubgridChoiceTests
    {
        [Fact]
        public void ChooserShowsAnAddedSubgridThatBecomesActive()
        {
            using (var form = new Form1())
            {
                form.Show();
                var chooser = ((ToolStripComboBox)typeof(Form1).GetField("selectActiveGridToolStripComboBox",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form)).ComboBox;
                Grid grid = ViewInterface.MyGrid;
                grid.Add(new SubGrid { NomPresId = "100 mbar" });
                grid.Add(new SubGrid { NomPresId = "8 bar" });

                grid.ActiveSubGrid = grid.SubGrids[1];

                Assert.Equal(2, chooser.Items.Count);
                Assert.Equal(1, chooser.SelectedIndex);
                Assert.Same(grid.SubGrids[1], ViewInterface.ActiveSubgrid);
            }
        }

        /// <summary>
        /// Under Mono leaving a subgrid without pipelines threw 'list position' (the small customers read the pipeline at
        /// the old, empty list's place) and then showed the customers' rows blank; leaving the second pipeline for a
        /// subgrid of one threw in the table. The box opened blank on the first subgrid.
        /// </summary>
        [Fact]
        public void AssetsWindowSwitchesBetweenSubgridsWithAndWithoutPipelines()
        {
            SubGrid sg;
            Grid grid = ModelCalculationTests.SmallGrid(out sg);
            var definition = new SmallCustomerDefinition { id = 1, name = "W1" };
            sg.Pipelines[0].consumers.Add(new SmallCustomer { smallCustomerDefinition = definition, count = 3 });
            sg.Pipelines[1].consumers.Add(new SmallCustomer { smallCustomerDefinition = definition, count = 7 });
            sg.Pipelines[1].consumers.Add(new SmallCustomer { smallCustomerDefinition = definition, count = 9 });
            grid.Add(new SubGrid { NomPresId = "8 bar", selectedGas = sg.selectedGas });
            grid.Add(new SubGrid { NomPresId = "1 bar", selectedGas = sg.selectedGas });
            ModelCalculationTests.Pipe(grid.SubGrids[2], sg.Pipelines[0].material, "L3", ModelCalculationTests.At(0, 0), ModelCalculationTests.At(9, 0));

            FormsAssetsBulkTests.InAssetsWindow(grid, (form, field) =>
            {
                var box = (ComboBox)field("comboBox1");
                var pipelines = (DataGridView)field("dgvPipelines");
                var customers = (DataGridView)field("dgvSmallCustomers");
                Assert.Equal(new object[] { 0, "100 mbar" }, new object[] { box.SelectedIndex, box.Text });
                box.SelectedIndex = 1;
                box.SelectedIndex = 0;
                Assert.Equal(2, pipelines.Rows.Count);
                pipelines.CurrentCell = pipelines.Rows[1].Cells[0];
                Assert.Equal(new object[] { 7.0, 9.0 }, customers.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                box.SelectedIndex = 2;
                Assert.Equal(new[] { 1, 0 }, new[] { pipelines.Rows.Count, customers.Rows.Count });
                box.SelectedIndex = 1;
                Assert.Equal(new[] { 0, 0 }, new[] { pipelines.Rows.Count, customers.Rows.Count });
            });
        }
    }
}
