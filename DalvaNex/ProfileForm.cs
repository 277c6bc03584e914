using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Capacity calculation over a day of the profiles: for every hour of the chosen day the
    /// demand follows the profiles at that hour (and, when chosen, the year temperature), and the
    /// subgrid is calculated with SubGrid.CapV4. Each hour gives a row with the temperature, the
    /// profile demand, the supply of the stations and the lowest pressure in the pipelines.
    /// </summary>
    public class ProfileForm : CalculationRunForm
    {
        private readonly DateTimePicker dayPicker = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly CheckBox yearTemperatureCheckBox = new CheckBox { Text = "Use the year temperatures", AutoSize = true, Checked = true };

        public ProfileForm() : base("Profile calculation")
        {
            DialogLayout.Row(optionsTable, "Day", dayPicker);
            DialogLayout.Row(optionsTable, null, yearTemperatureCheckBox);
            dayPicker.Value = DateTime.Today;
            resultsGridView.Columns.Add("hour", "Hour");
            resultsGridView.Columns.Add("temperature", "Temperature (°C)");
            resultsGridView.Columns.Add("demand", "Profile demand (m³/h)");
            resultsGridView.Columns.Add("supply", "Station supply (m³/h)");
            resultsGridView.Columns.Add("pmin", "Lowest pressure (mbar)");
            resultsGridView.Columns.Add("result", "Result");
        }

        protected override void Run(SubGrid subGrid)
        {
            CapacityOptions options = MyGrid.CapacityOptions;
            DateTime day = dayPicker.Value.Date;
            bool useYearTemperature = yearTemperatureCheckBox.Checked;
            for (int hour = 0; hour < 24 && !StopRequested; hour++)
            {
                DateTime time = day.AddHours(hour);
                Temperature temperature = useYearTemperature ? subGrid.DayTemperature(options.DayTemperature, time) : options.DayTemperature;
                int result = subGrid.CapV4(options, null, new List<Station>(), true, true, time, temperature);
                double demand = subGrid.TotalProfileConsumption(time, useYearTemperature, options.DayTemperature).m3h;
                double supply = subGrid.Stations.Sum(s => s.calculatedCapacity.m3h);
                double pmin = subGrid.Pipelines.Count == 0 ? 0.0 : subGrid.Pipelines.Min(p => Math.Min(p.remainingPressure1.mbar, p.remainingPressure2.mbar));
                AddRow(time.ToString("HH:mm"), temperature.Celsius.ToString("F1"), demand.ToString("F1"), supply.ToString("F1"), pmin.ToString("F1"),
                       result == 0 ? "OK" : "Code " + result);
            }
        }
    }
}
