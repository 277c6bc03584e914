using System.Linq;
using DalvaNex;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The edit history of the map: a station drawn, moved and deleted, each step undone and
    /// redone. It runs with the windows, which edit through the same history.
    /// </summary>
    [Collection("Windows")]
    public class ModelUndoRedoTests
    {
        [Fact]
        public void UndoAndRedoRestoreTheStateBeforeAndAfterEachStep()
        {
            // The main window hands ViewInterface its picture box and sets up legends and pick list.
            using (new Form1())
            {
                UndoRedo history = UndoRedo.Instance;
                history.Clear();
                var sg = new SubGrid { NomPresId = "100 mbar" };
                ViewInterface.MyGrid.Add(sg);
                var cs = Conversion.DisplayCoordinateSystem;

                // Drawn as DrawInterface.NewStation adds it once its dialog is confirmed.
                var station = new Station { Parent = sg, OriginalPosition = new GeoPointD(1000, 2000, cs), Code = "S1" };
                sg.Add(station, true);
                // DrawInterface.Move (internal), as the map's move mode calls it when the mouse is let go.
                typeof(Form1).Assembly.GetType("DalvaNex.DrawInterface").GetMethod("Move")
                             .Invoke(null, new object[] { station, new PointD(1300, 2400) });
                ViewInterface.MyGrid.RemoveObject(station);
                Assert.Empty(sg.Stations);
                Assert.Equal(3, history.UndoDescriptions().Count);

                history.Undo(1);
                Assert.Same(station, sg.Stations.Single());
                Assert.Equal(new GeoPointD(1300, 2400, cs), station.OriginalPosition);
                history.Undo(1);
                Assert.Equal(new GeoPointD(1000, 2000, cs), station.OriginalPosition);
                history.Undo(1);
                Assert.Empty(sg.Stations);
                Assert.False(history.IsUndoPossible());

                history.Redo(1);
                Assert.Same(station, sg.Stations.Single());
                Assert.Equal(new GeoPointD(1000, 2000, cs), station.OriginalPosition);
                history.Redo(1);
                Assert.Equal(new GeoPointD(1300, 2400, cs), station.OriginalPosition);
                history.Redo(1);
                Assert.Empty(sg.Stations);
                Assert.False(history.IsRedoPossible());
                history.Clear();
            }
        }
    }
}
