using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaNex;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace Tests
{
    /// <summary>
    /// The charts of the program's windows: the profile generation form opens with its chart,
    /// which its first chart mode sets up for the input data, and the GreenPlus buffer chart
    /// opens before its series has points.
    /// </summary>
    public class FormsChartTests
    {
        [Fact]
        public void GenerateProfileFormOpensWithItsInputChart()
        {
            using (var form = new frmGenerateProfile())
            {
                form.Show();
                var chart = (Chart)typeof(frmGenerateProfile).GetField("chGenprof", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                chart.DrawToBitmap(new Bitmap(chart.Width, chart.Height), chart.ClientRectangle);

                Assert.Equal(new[] { "Series1", "Series2", "Series3", "Series4" }, chart.Series.Select(s => s.Name));
                Assert.Equal("Input Data", chart.Titles[0].Text);
                Assert.Equal(new[] { true, true, false, false }, chart.Series.Select(s => s.Enabled));
                Assert.Equal("Q", chart.Series[0].LegendText);
            }
        }

        /// <summary>
        /// The GreenPlus buffer chart opens on results that had no hours when they were bound and
        /// got their first hour in place since, as during a calculation: no point is charted yet.
        /// </summary>
        [Fact]
        public void GreenPlusBufferChartOpensWithoutChartedHours()
        {
            SubGrid sg;
            Grid grid = ModelCalculationTests.SmallGrid(out sg);
            sg.greenPlusResults = new GreenPlus.Results();
            using (var main = new Form1())
            using (var form = new frmGreenPlus { MyGrid = grid, Owner = main })
            {
                form.Show();
                sg.greenPlusResults.Hours.Add(new GreenPlus.HourlyResult { HourlyData = new CapacityResult { TimeStamp = new System.DateTime(2020, 1, 1) }, Temp = new Temperature(), TempMin = new Temperature(), TempMax = new Temperature() });
                var tabs = (TabControl)typeof(frmGreenPlus).GetField("tabControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                tabs.SelectedIndex = 1;

                var chart = (Chart)typeof(frmGreenPlus).GetField("chResults", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.True(chart.Series["Qbuffer"].Enabled);
            }
        }
    }
}
