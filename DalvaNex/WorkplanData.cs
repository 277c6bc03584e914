/*
 * Holds a named set of workplans with its parent grid, timestamp, comments and tolerance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace DalvaNex
{
    public class WorkplanData
    {
        public Grid Parent { get; set; }
        public DateTime Timestamp { get; set; }
        public String Name { get; set; }
        public String Comments { get; set; }
        public double Tolerance { get; set; }
        public List<Workplan> Workplans { get; set; }

        /// <summary>
        /// Resets only the name, comments and workplan list, keeping timestamp, tolerance and
        /// parent; Workplans must already be assigned.
        /// </summary>
        public void Clear()
        {
            Name = String.Empty;
            Comments = String.Empty;
            Workplans.Clear();
        }
    }
}
