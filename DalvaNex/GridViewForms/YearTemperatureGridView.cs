using System;
using System.Collections;
using System.Collections.Generic;

namespace DalvaNex.GridViewForms
{
    /// <summary>
    /// The year temperature series of a subgrid; a double click lists the series' values
    /// (time and temperature), which can be edited, added and deleted there.
    /// </summary>
    public class YearTemperatureGridView : CollectionGridView
    {
        public YearTemperatureGridView()
        {
            Text = "Year temperatures";
            AddTextColumn("Name", o => ((YearTemperature)o).Name, (o, v) => ((YearTemperature)o).Name = (string)v);
            AddBoolColumn("Active", o => ((YearTemperature)o).Active, SetActive);
            AddNumberColumn("Values", o => ((YearTemperature)o).YearTemperatureValues.Count, null, "F0");
        }

        /// <summary>
        /// A subgrid uses one series at a time: making one active makes the others inactive.
        /// </summary>
        private void SetActive(object item, bool active)
        {
            if (active)
            {
                foreach (YearTemperature other in SelectedSubGrid.yearTemperatures)
                    other.Active = false;
            }
            ((YearTemperature)item).Active = active;
            BeginInvoke(new System.Action(RefreshRows));
        }

        protected override IList ListOf(SubGrid subGrid)
        {
            return subGrid.yearTemperatures;
        }

        protected override object NewItem()
        {
            return new YearTemperature { Parent = SelectedSubGrid, Name = "New year temperatures" };
        }

        protected override void EditItem(object item)
        {
            YearTemperature yearTemperature = (YearTemperature)item;
            using (ValuesView values = new ValuesView(yearTemperature.YearTemperatureValues) { Owner = this, Text = yearTemperature.Name })
            {
                values.ShowDialog();
            }
            RefreshRows();
        }

        /// <summary>
        /// The values of one series: time (UTC) and temperature in °C.
        /// </summary>
        private class ValuesView : CollectionGridView
        {
            private readonly List<YearTemperatureValue> _values;

            public ValuesView(List<YearTemperatureValue> values)
            {
                _values = values;
                AddTextColumn("Time (UTC)", o => ((YearTemperatureValue)o).UTC.ToString("yyyy-MM-dd HH:mm"), (o, v) =>
                {
                    DateTime time;
                    if (DateTime.TryParse((string)v, out time))
                        ((YearTemperatureValue)o).UTC = time;
                    else
                        System.Windows.Forms.MessageBox.Show(this, string.Format("'{0}' is not a date and time.", v), Text);
                });
                AddNumberColumn("Temperature (°C)", o => ((YearTemperatureValue)o).TemperatureByCelsius, (o, v) => ((YearTemperatureValue)o).TemperatureByCelsius = v, "F1");
                ShowGridList(values);
            }

            protected override object NewItem()
            {
                // A new value follows the last one by an hour, at the last temperature.
                YearTemperatureValue last = _values.Count > 0 ? _values[_values.Count - 1] : null;
                YearTemperatureValue value = new YearTemperatureValue { Temperature = new Temperature() };
                value.UTC = last == null ? new DateTime(DateTime.UtcNow.Year, 1, 1) : last.UTC.AddHours(1);
                value.TemperatureByCelsius = last == null ? 10.0 : last.TemperatureByCelsius;
                return value;
            }
        }
    }
}
