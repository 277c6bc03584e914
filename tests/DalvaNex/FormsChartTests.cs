using System.Drawing;
using System.Linq;
using System.Reflection;
using DalvaNex;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace Tests
{
    /// <summary>
    /// The charts of the program's windows: the profile generation form opens with its chart,
    /// which its first chart mode sets up for the input data.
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
    }
}
