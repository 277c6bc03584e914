/*
 * Shows GreenPlus results: the constructor sets the view model as DataContext, then copies axis
 * labels, number formatters and titles from it onto the buffer chart axes and the object chart's
 * flow, pressure and power axes. A right-aligning cell style is built once and used by the column
 * handler, which also sets display formats for date and number columns.
 */
using GalroNo.ViewModel;
using LiveCharts.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace GalroNo.Calculation.GreenPlus
{
    /// <summary>
    /// Interaction logic for GreenPlusResultWindow.xaml
    /// </summary>
    public partial class GreenPlusResultWindow : Window
    {
        readonly Style rightStyle;

        public GreenPlusResultWindow(GreenPlusResultViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;

            BufferChartXAxis.Labels = viewModel.XaxisLabels;
            BufferChartYAxis.LabelFormatter = viewModel.FormatAsNumber;
            BufferChartYAxis.Title = viewModel.BufferChartYAxisTitle;

            ObjectChartXAxis.Title = GreenPlusResultViewModel.ObjectChartXaxisTitle;
            ObjectChartXAxis.Labels = viewModel.XaxisLabels;

            ObjectChartYaxisFlow.LabelFormatter = viewModel.FormatFlowAsNumber;
            ObjectChartYaxisFlow.Title = viewModel.ObjectChartYaxisFlowTitle;

            ObjectChartYAxisPressure.LabelFormatter = viewModel.FormatPressureAsNumber;
            ObjectChartYAxisPressure.Title = viewModel.ObjectChartYaxisPressureTitle;

            ObjectChartYAxisPower.LabelFormatter = viewModel.FormatPressureAsNumber;
            ObjectChartYAxisPower.Title = viewModel.ObjectChartYaxisPowerTitle;

            rightStyle = new Style { TargetType = typeof(DataGridCell) };
            rightStyle.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Right));
        }




        /// <summary>
        /// Runs once per generated column. DateTime shows day-month and 24-hour time, and double
        /// shows one decimal, right-aligned (12.345 becomes "12.3"). Other types keep defaults.
        /// </summary>
        private void dataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyType == typeof(DateTime))
            {
                (e.Column as DataGridTextColumn)!.Binding.StringFormat = "dd-MM HH:mm";
            }
            else if (e.PropertyType == typeof(double))
            {
                (e.Column as DataGridTextColumn)!.Binding.StringFormat = "0.0";
                (e.Column as DataGridTextColumn)!.CellStyle = rightStyle;
            }
        }
    }
}
