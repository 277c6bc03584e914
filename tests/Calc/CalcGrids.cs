using System.Collections.Generic;
using ZaldeRex;
using ZaldeRex.Enums;

namespace Tests.Calc
{
    /// <summary>
    /// Small grids for the calculation tests, built with ZaldeRex's builders: one 100 mbar sub grid, fed
    /// by station S1 in a, pipeline P1 (a to b, 1000 m, 100 mm) and consumer C1 in b.
    /// </summary>
    internal static class CalcGrids
    {
        public static readonly GeoPointD A = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992);
        public static readonly GeoPointD B = new GeoPointD(156000, 463000, eCoordinateSystem.EPSG28992);

        public static Grid OnePipe(double q_m3h = 100, double diameter_m = 0.1)
        {
            var grid = new Grid();
            grid.CapacityOptions = new CapacityOptionsBuilder().UseDefaults().Build();
            var gas = new GasBuilder().UseDefaultGas().Build();
            grid.Gases.Add(gas);
            var sg = new SubGridBuilder().UseDefaults().WithNomPresId("100mbar").WithNominalPressure_Pa(10000).WithMinimalPressure_Pa(2000).Build();
            sg.Gas = gas;
            sg.Parent = grid;
            sg.Bounds = new GeoRectangleD(new List<GeoPointD> { A, B });
            grid.SubGrids.Add(sg);

            // A flat definition: the demand does not depend on the temperature.
            var lcd = new LargeCustomerDefinitionBuilder().WithParent(sg).WithIdx(1).WithName("Flat").WithSfmax(1).WithSfbase(1).WithTminCelsius(-12).WithTmaxCelsius(18).Build();
            sg.LargeCustomerDefinitions.Add(lcd);
            var pe = new MaterialDiameter { Idx = 2, Name = $"PE {diameter_m * 1000}", Family = sg.Families[0], Diameter_m = diameter_m, Roughness_m = 1e-5 };
            sg.Materials.Add(pe);

            var coordinates = new List<GeoPointD> { A, B };
            sg.Add(new Pipeline { Idx = 1, Code = "P1", Material = pe, Length_m = 1000, State = ePipelineState.In_Service, Coordinates = coordinates, Bounds = new GeoRectangleD(coordinates) });
            sg.Add(new Station { Idx = 1, Code = "S1", Position = A, Pset_Pa = 10000, Qmax_m3h = 1000, State = eStationState.Open });
            sg.Add(new Consumer { Idx = 1, Code = "C1", Position = B, LargeCustomerDefinition = lcd, Q_m3h = q_m3h });
            return grid;
        }
    }
}
