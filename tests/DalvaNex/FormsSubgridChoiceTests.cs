using System.Windows.Forms;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's subgrid chooser follows the grid's subgrids: under Mono a list that grew
    /// after the chooser was filled threw when the active subgrid moved past the old items (as
    /// opening a grid of two subgrids, or moving objects to a new subgrid, does).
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
    }
}
