/*
 * Holds a named series of timestamped temperatures, with lookup by time or by a wrapping index,
 * plus shallow, deep and field copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    public class YearTemperature
    {
        public int idx;
        SubGrid _parent;
        string _name;

        public SubGrid Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        public bool Active { get; set; }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        List<YearTemperatureValue> _yearTemperatureValues = new List<YearTemperatureValue>();
        public List<YearTemperatureValue> YearTemperatureValues { get { return _yearTemperatureValues; } }

        /// <summary>
        /// The shallow clone shares the value list with this instance; DeepClone gives the clone a
        /// list of new entries.
        /// </summary>
        public YearTemperature ShallowClone()
        {
            return (YearTemperature)this.MemberwiseClone();
        }
        public YearTemperature DeepClone()
        {
            YearTemperature clone = ShallowClone();
            clone._yearTemperatureValues = YearTemperatureValues.Select(x => new YearTemperatureValue() { Temperature = new Temperature() { Kelvin = x.Temperature.Kelvin }, UTC = x.UTC }).ToList();
            return clone;
        }

        public void CopyTo(YearTemperature destination)
        {
            destination._name = this._name;
            // The destination gets this same list instance, so later edits made through either
            // object appear in both.
            destination._yearTemperatureValues = this._yearTemperatureValues;
        }

        public YearTemperatureValue FindByUTC(DateTime dt)
        {
            // Returns the first value within 29 minutes either side, or null if none; 10:00
            // matches 10:28 but not 10:29.
            return _yearTemperatureValues.Find(delegate(YearTemperatureValue ytv) {return (ytv.UTC - dt).Duration().TotalMinutes < 29;});
        }

        public YearTemperatureValue FindByIndex(int i)
        {
            // Wraps around the list: with 24 entries, index 25 gives entry 1; an empty list throws
            // on division by zero.
            return _yearTemperatureValues[i % _yearTemperatureValues.Count];
        }
    }
}
