/*
 * Checks a calculated grid's results and returns any problems found as warnings. Each subgrid goes
 * through two checks in turn, and both add to one shared list. So the errors come out grouped by
 * subgrid, with pipeline warnings before station warnings inside each group. A grid with no
 * subgrids gives back an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex.Validators
{
    public static class CalcResultValidator
    {
        private const string dts = "dd-MMM-yyyy HH:mm"; 

        public static IList<GridError> CheckCapaResults(Grid grid)
        {
            List<GridError> errors = new List<GridError>();
            foreach (SubGrid subGrid in grid.SubGrids)
            {
                TestForUnconnected(errors, subGrid);
                TestStationInputPressure(errors, subGrid);
            }
            return errors;
        }

        private static void TestForUnconnected(IList<GridError> errors, SubGrid subGrid)
        {
            // Only pipelines with both end nodes set and a positive diameter are checked. One is
            // reported when its first node's residual pressure equals exactly -1e9.
            var query = subGrid.Pipelines.Where(p =>
                (p.knp1 != null) && (p.knp2 !=null) &&
                p.diameter.m > 0 && p.knp1.Restdruk.Pa == -1e9);
            foreach (Pipeline pl in query)
                errors.Add(new GridError(GridErrorLevel.Warning, pl.Position, string.Format(Properties.Messages.ValidatorCalcRes01, pl.Code, pl.Parent.NomPresId)));
        }

        private static void TestStationInputPressure(IList<GridError> errors, SubGrid subGrid)
        {
            // A station is flagged when either its pin or its p is above calculatedPin. For
            // example, pin 2 bar against calculatedPin 1.8 bar gives a warning.
            var query = subGrid.Stations.Where(s => (s.pin > s.calculatedPin) || (s.p > s.calculatedPin));
            foreach (Station st in query)
                errors.Add(new GridError(GridErrorLevel.Warning, st.Position, string.Format(Properties.Messages.ValidatorCalcRes02,
                    st.Code, st.Parent.NomPresId, st.calculatedPin.ToString(Pressure.FormatWithUnit(ViewOptions.Instance.PressureUnits)), 
                    st.pin.ToString(Pressure.FormatWithUnit(ViewOptions.Instance.PressureUnits)),
                    st.p.ToString(Pressure.FormatWithUnit(ViewOptions.Instance.PressureUnits)))));
        }
    }
}
