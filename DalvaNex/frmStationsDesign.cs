/*
 * The options table, the subgrid combo box, the results grid, SelectedSubGrid and AddRow are
 * inherited from CalculationRunForm. Each change of subgrid refills the station list with one
 * StationDesignData per station, and CheckInput stops a run when no station is ticked. Run copies
 * each tick into InDesign and passes every item, ticked or not, to StationDesign together with the
 * available types and the three entered values. It then reads the outcome back from the static
 * StationDesignResults and StationDesignStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static DalvaNex.SubGrid;

namespace DalvaNex
{
    /// <summary>
    /// Stations design: chooses for the checked stations of a subgrid the smallest station types
    /// (SubGrid.StationDesignTypes) with which the subgrid still meets the design temperature
    /// and the N-1 case (SubGrid.StationDesign). Each design found gives a row; the status line
    /// tells how the search ended.
    /// </summary>
    public class frmStationsDesign : CalculationRunForm
    {
        private readonly CheckedListBox stationsListBox = new CheckedListBox { CheckOnClick = true, Height = 120 };
        /// <summary>
        /// Temperatures range from -40 to 40 °C with one decimal; the defaults are -10 for design
        /// and -5 for N-1.
        /// </summary>
        private readonly NumericUpDown designTemperatureUpDown = new NumericUpDown { Minimum = -40, Maximum = 40, DecimalPlaces = 1, Value = -10 };
        private readonly NumericUpDown n1TemperatureUpDown = new NumericUpDown { Minimum = -40, Maximum = 40, DecimalPlaces = 1, Value = -5 };
        private readonly NumericUpDown n1FlowUpDown = new NumericUpDown { Minimum = 0, Maximum = 1000000, DecimalPlaces = 0, Value = 0 };
        private readonly CheckBox onPriceCheckBox = new CheckBox { Text = "Choose on price", AutoSize = true };

        public frmStationsDesign() : base("Stations design")
        {
            DialogLayout.Row(optionsTable, "Stations to design", stationsListBox);
            DialogLayout.Row(optionsTable, "Design temperature (°C)", designTemperatureUpDown);
            DialogLayout.Row(optionsTable, "N-1 temperature (°C)", n1TemperatureUpDown);
            DialogLayout.Row(optionsTable, "N-1 flow (m³/h)", n1FlowUpDown);
            DialogLayout.Row(optionsTable, null, onPriceCheckBox);
            ClientSize = new System.Drawing.Size(640, 560);
            resultsGridView.Columns.Add("design", "Design");
            resultsGridView.Columns.Add("types", "Station types");
            resultsGridView.Columns.Add("capacity", "Total capacity (m³/h)");
            resultsGridView.Columns.Add("cost", "Total cost");
            resultsGridView.Columns.Add("pmin", "Lowest pressure");
            resultsGridView.Columns.Add("ok", "OK");
            stationsListBox.FormattingEnabled = true;
            // The items stay StationDesignData objects; only their shown text is the station Code,
            // or the Name when Code is empty.
            stationsListBox.Format += (s, e) =>
            {
                Station st = ((StationDesignData)e.ListItem).St;
                e.Value = string.IsNullOrEmpty(st.Code) ? st.Name : st.Code;
            };
            subGridComboBox.SelectedIndexChanged += (s, e) => FillStations();
            MyGrid = ViewInterface.MyGrid;
        }

        private void FillStations()
        {
            stationsListBox.Items.Clear();
            if (SelectedSubGrid == null) return;
            foreach (Station station in SelectedSubGrid.Stations)
                stationsListBox.Items.Add(new StationDesignData(station) { InDesign = true }, true);
        }

        protected override bool CheckInput()
        {
            if (stationsListBox.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, "Check at least one station to design.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        protected override void Run(SubGrid subGrid)
        {
            List<StationDesignData> stations = new List<StationDesignData>();
            for (int i = 0; i < stationsListBox.Items.Count; i++)
            {
                StationDesignData data = (StationDesignData)stationsListBox.Items[i];
                // The tick at run time, not the InDesign set when filling, decides whether the
                // station is designed.
                data.InDesign = stationsListBox.GetItemChecked(i);
                stations.Add(data);
            }
            // Only types marked Available are offered to the design.
            List<StationDesignType> types = StationDesignTypes.Where(t => t.Available).ToList();
            Temperature designTemperature = new Temperature { Celsius = (double)designTemperatureUpDown.Value };
            Temperature n1Temperature = new Temperature { Celsius = (double)n1TemperatureUpDown.Value };
            Flow n1Flow = new Flow { m3h = (double)n1FlowUpDown.Value };
            StationDesign(MyGrid, subGrid, stations, types, designTemperature, n1Temperature, n1Flow, onPriceCheckBox.Checked);
            foreach (StationDesignResult result in StationDesignResults)
            {
                // Lists each station of the design, by Code or else Name, with the Id of its
                // chosen type, such as "A: T1, B: T2".
                string design = string.Join(", ", result.Design.Select(d => (string.IsNullOrEmpty(d.Key.Code) ? d.Key.Name : d.Key.Code) + ": " + d.Value.Id));
                // Index is shown plus one, so designs are numbered from 1.
                AddRow(result.Index + 1, design, result.TotCapacity.ToString("F0"), result.TotCost.ToString("F0"), result.MinPressure.ToString("F0"), result.Ok ? "yes" : "no");
            }
            // A last row carries the status text in the Station types column.
            AddRow(string.Empty, StationDesignStatus, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }
}
