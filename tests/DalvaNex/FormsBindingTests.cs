using System.Linq;
using System.Reflection;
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

        /// <summary>
        /// A profile consumer being placed (no timestamp yet) opens its dialog: the definitions list
        /// (a lazy sequence) and the timestamp picker (MinValue is below its range) threw under Mono.
        /// </summary>
        [Fact]
        public void NewProfileConsumerOpensItsDialog()
        {
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            new Grid().Add(subGrid);
            var pc = new ProfileConsumer { Parent = subGrid };

            using (var owner = new Form())
            using (ProfileConsumerDetail detail = ProfileConsumerDetail.GetInstance(pc, owner))
            {
                detail.Show();
                var picker = (DateTimePicker)detail.Controls.Find("timeStampDateTimePicker", true).Single();
                Assert.Equal(System.DateTime.Today, picker.Value.Date);
                Assert.NotEmpty(((ComboBox)detail.Controls.Find("cdefComboBox", true).Single()).Items);
            }
        }

        /// <summary>
        /// The reliability lists of a station's dialog (sources the Designer chained to CMLdata)
        /// show the values of the station's components, and empty when the data is erased.
        /// </summary>
        [Fact]
        public void StationDetailListsAndErasesTheComponentsOfItsReliabilityData()
        {
            var grid = new Grid();
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(subGrid);
            var station = new Station(new GeoPointD(155000.0, 463000.0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "S2" };
            subGrid.Add(station, false);
            station.CMLdata = grid.CMLSettings.DefaultStations.Clone();

            using (var owner = new Form())
            using (StationDetail detail = StationDetail.GetInstance(station, owner))
            {
                detail.Show();
                DataGridView components = (DataGridView)detail.Controls.Find("componentsDataGridView", true).Single();
                Assert.Equal(station.CMLdata.Components.Length, components.Rows.Count);
                Assert.Equal(station.CMLdata.Components[2].Id, components.Rows[2].Cells[0].FormattedValue);

                Button erase = (Button)detail.Controls.Find("btnErase", true).Single();
                Control page = erase.Parent;
                while (!(page is TabPage))
                    page = page.Parent;
                ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                erase.PerformClick();
                Assert.All(components.Rows.Cast<DataGridViewRow>(), row => Assert.True(row.IsNewRow));
            }
        }

        /// <summary>
        /// A source the Designer chained to another (DataMember "profileValues") lists that
        /// member of the profile the dialog edits; setting the profile used to throw.
        /// </summary>
        [Fact]
        public void ProfileDetailListsTheHourlyValuesOfItsProfile()
        {
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            new Grid().Add(subGrid);
            var profile = new DebietProfile { Parent = subGrid, name = "P1" };
            profile.DayDefinitions.Add(new ProfileDay());
            profile.profileValues.Add(new ProfileValue());
            profile.profileValues.Add(new ProfileValue());

            using (var detail = new ProfileDetail { Item = profile })
            {
                detail.Show();
                DataGridView values = (DataGridView)detail.Controls.Find("dataGridView1", true).Single();
                Assert.Equal(2, values.Rows.Count);
                Assert.Same(profile.profileValues[1], values.Rows[1].DataBoundItem);
            }
        }

        /// <summary>
        /// A letter typed into a calculation field of the options keeps the value, as on Windows:
        /// Mono drops the formatting the field is bound with, and its binding threw instead.
        /// </summary>
        [Fact]
        public void OptionsCalculationFieldKeepsTheValueWhenTheTextDoesNotParse()
        {
            using (var options = new OptionsForm(new Grid()))
            {
                options.Show();
                var edited = (CapacityOptions)typeof(OptionsForm).GetField("_capacityOptions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
                double before = edited.ConnectivityTolerance.m;
                TextBox tolerance = (TextBox)options.Controls.Find("toleranceTextBox", true).Single();
                var page = (TabPage)options.Controls.Find("tabPageCalculation", true).Single();
                ((TabControl)page.Parent).SelectedTab = page;
                tolerance.Text = "0.1a";
                Assert.Equal(before, edited.ConnectivityTolerance.m);
                tolerance.Text = "0.25";
                Assert.Equal(0.25, edited.ConnectivityTolerance.GetValueInUnit(ViewOptions.Instance.LengthUnits), 6);
            }
        }

        /// <summary>
        /// The same in the capacity calculation window, which binds its fields before it loads.
        /// </summary>
        [Fact]
        public void CapacityFormFieldKeepsTheValueWhenTheTextDoesNotParse()
        {
            var grid = new Grid();
            using (var form = new CalculateCapacityForm { MyGrid = grid })
            {
                form.Show();
                double before = grid.CapacityOptions.ConnectivityTolerance.m;
                ((TextBox)form.Controls.Find("toleranceTextBox", true).Single()).Text = "0.1a";
                Assert.Equal(before, grid.CapacityOptions.ConnectivityTolerance.m);
            }
        }

        /// <summary>
        /// A field bound two members deep ("Climate.Tavg.celsius") shows the subgrid's climate.
        /// </summary>
        [Fact]
        public void SubGridDetailShowsTheClimateAverageTemperature()
        {
            var grid = new Grid();
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(subGrid);

            using (var detail = new SubGridDetail(grid.Gases, grid.SubGrids) { SubGridItem = subGrid })
            {
                detail.Show();
                TextBox tavg = (TextBox)detail.Controls.Find("edtTavg", true).Single();
                Assert.Equal(subGrid.Climate.Tavg.GetValueInUnit(ViewOptions.Instance.TemperatureUnits).ToString(), tavg.Text);
            }
        }
    }
}
