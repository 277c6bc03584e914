using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    /// <summary>
    /// Pipeline N-1 check: the subgrid is calculated once as it is and then once for every
    /// pipeline in service with that pipeline taken out, with SubGrid.CapV4 at the day
    /// temperature of the options. Each case gives a row with the supply of the stations and the
    /// lowest pressure; the states and results of the subgrid are restored afterwards.
    /// </summary>
    public class frmPipeCapacity : CalculationRunForm
    {
        public frmPipeCapacity() : base("Pipeline capacity (N-1)")
        {
            resultsGridView.Columns.Add("pipeline", "Pipeline out of service");
            resultsGridView.Columns.Add("supply", "Station supply (m³/h)");
            resultsGridView.Columns.Add("pmin", "Lowest pressure (mbar)");
            resultsGridView.Columns.Add("result", "Result");
        }

        protected override void Run(SubGrid subGrid)
        {
            CapacityOptions options = MyGrid.CapacityOptions;
            List<Station> sinks = new List<Station>();
            subGrid.SaveResults();
            try
            {
                Calculate(subGrid, options, sinks, "(none)");
                foreach (Pipeline pipeline in subGrid.Pipelines.Where(p => p.state == Pipeline.eState.InService).ToList())
                {
                    if (StopRequested) break;
                    pipeline.state = Pipeline.eState.OutOfService;
                    try
                    {
                        Calculate(subGrid, options, sinks, string.IsNullOrEmpty(pipeline.Name) ? pipeline.Idx.ToString() : pipeline.Name);
                    }
                    finally
                    {
                        pipeline.state = Pipeline.eState.InService;
                    }
                }
            }
            finally
            {
                subGrid.RestoreResults(true);
            }
        }

        private void Calculate(SubGrid subGrid, CapacityOptions options, List<Station> sinks, string name)
        {
            int result = subGrid.CapV4(options, null, sinks, true, true, DateTime.MinValue, options.DayTemperature);
            double supply = subGrid.Stations.Sum(s => s.calculatedCapacity.m3h);
            double pmin = subGrid.Pipelines.Where(p => p.state == Pipeline.eState.InService)
                                           .Select(p => Math.Min(p.remainingPressure1.mbar, p.remainingPressure2.mbar))
                                           .DefaultIfEmpty(0.0).Min();
            AddRow(name, supply.ToString("F1"), pmin.ToString("F1"), result == 0 ? "OK" : "Code " + result);
        }
    }
}
