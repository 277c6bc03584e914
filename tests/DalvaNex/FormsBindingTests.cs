using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.DetailForms;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The unit fields of a detail dialog: a text box bound through a nested member ("p.Pa")
    /// shows the value of the object the dialog edits, though the Designer typed its source.
    /// </summary>
    public class FormsBindingTests
    {
        [Fact]
        public void StationDetailShowsTheOutletPressureInTheChosenUnit()
        {
            var grid = new Grid();
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(subGrid);
            var station = new Station(new GeoPointD(155000.0, 463000.0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "S1" };
            subGrid.Add(station, false);
            station.p.Pa = 10000;

            using (var owner = new Form())
            using (StationDetail detail = StationDetail.GetInstance(station, owner))
            {
                detail.Show();
                TextBox outlet = (TextBox)detail.Controls.Find("pTextBox", true).Single();
                Assert.Equal(station.p.GetValueInUnit(ViewOptions.Instance.PressureUnits).ToString(), outlet.Text);
            }
        }
    }
}
