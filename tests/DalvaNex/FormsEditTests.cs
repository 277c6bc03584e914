using System;
using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.DetailForms;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editing objects on the map: a pipe lengthened by clicks, and a detail dialog.
    /// </summary>
    [Collection("Windows")]
    public class FormsEditTests
    {
        /// <summary>
        /// "Add length" scales the stored length by the drawn length: a pipe of 100 m drawn 80
        /// long and drawn on to 120 is 150 m (it was set to 0).
        /// </summary>
        [Fact]
        public void AddedLengthScalesTheStoredLength()
        {
            using (new Form1())
            {
                var sg = new SubGrid { NomPresId = "100 mbar" };
                ViewInterface.MyGrid.Add(sg);
                var cs = Conversion.DisplayCoordinateSystem;
                var pipe = new Pipeline { Parent = sg };
                pipe.AddCoordinate(new GeoPointD(0, 0, cs));
                pipe.AddCoordinate(new GeoPointD(80, 0, cs));
                pipe.length.m = 100;
                sg.Add(pipe, true);

                // As the map's add-length mode calls DrawInterface (internal): the pipe's end
                // is picked, a click adds a point, a right click ends.
                Type draw = typeof(Form1).Assembly.GetType("DalvaNex.DrawInterface");
                var dgType = draw.GetProperty("DgType");
                dgType.SetValue(null, Enum.Parse(dgType.PropertyType, "Pipeline"));
                draw.GetMethod("AddLengthPipe").Invoke(null, new object[] { pipe, new GeoPointD(80, 0, cs) });
                ViewInterface.MouseMode = ViewInterface.eMouseMode.addLengthPipe;
                draw.GetMethod("UpdateCoordinate").Invoke(null, new object[] { new PointD(120, 0), sg });
                draw.GetMethod("EndDigitizing").Invoke(null, new object[] { sg });

                Assert.Equal(150, pipe.length.m, 6);
                ViewInterface.MouseMode = ViewInterface.eMouseMode.select;
                ViewInterface.MyGrid.SubGrids.Remove(sg);
            }
        }

        /// <summary>
        /// The properties dialog of a supplier placed without an EAN closes on Cancel: Mono
        /// checked the empty EAN field on closing, though it never had the focus, and kept the
        /// dialog open.
        /// </summary>
        [Fact]
        public void SupplierDialogWithoutEanClosesOnCancel()
        {
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            new Grid().Add(subGrid);
            var supplier = new ProfileConsumer(10000) { Parent = subGrid };
            supplier.syc.m3y = -2000;

            using (var owner = new Form())
            using (SupplierDetail detail = SupplierDetail.GetInstance(supplier, owner))
            {
                detail.Show();
                ((Button)detail.Controls.Find("buttonCancel", true).Single()).PerformClick();
                Assert.False(detail.Visible);
            }
        }
    }
}
