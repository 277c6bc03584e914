using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DalvaNex;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The capacity calculation: the licence refuses it, and behind the check the steps of
    /// SubGrid.CapV4 solve a small grid to the pressures and flows worked out by hand.
    /// </summary>
    public class ModelCalculationTests
    {
        const Conversion.eCoordinateSystem RD = Conversion.eCoordinateSystem.EPSG28992;

        internal static GeoPointD At(double x, double y) => new GeoPointD(x, y, RD);

        internal static MaterialDiameter PE110()
        {
            return new MaterialDiameter
            {
                name = "PE 110", insideDiameter = new Length { mm = 100 }, roughness = new Length { mm = 0.01 },
                materialFamily = new MaterialFamily { name = "PE" }
            };
        }

        internal static Pipeline Pipe(SubGrid sg, MaterialDiameter md, string code, params GeoPointD[] pts)
        {
            var p = new Pipeline { Code = code, material = md };
            foreach (var pt in pts) p.AddCoordinate(pt);
            p.length.m = p.CalculateLength().m;
            sg.Add(p, false);
            return p;
        }

        internal static Station Station(SubGrid sg, string code, GeoPointD at, double pOutBar)
        {
            var s = new Station { Code = code, OriginalPosition = at };
            s.p.bar = pOutBar;
            s.pin.bar = 4;
            s.qmax.m3h = 10000;
            sg.Add(s, false);
            return s;
        }

        internal static Consumer Consumer(SubGrid sg, string code, GeoPointD at, double m3h)
        {
            // The subgrid's definition has the factor 1 at -12 °C and below, so the consumer
            // takes q on the design day.
            var c = new Consumer { Code = code, OriginalPosition = at, largeCustomerDefinition = sg.largeCustomerDefinitions[0] };
            c.q.m3h = m3h;
            sg.Add(c, false);
            return c;
        }

        /// <summary>
        /// A 100 mbar subgrid: two stations 2 km apart at 100 mbar, a consumer of 60 m³/h at
        /// 500 m from the first and one of 40 m³/h at the second.
        /// </summary>
        internal static Grid SmallGrid(out SubGrid sg)
        {
            var grid = new Grid();
            sg = new SubGrid { Municipality = "Test", NomPresId = "100 mbar" };
            sg.NominalPressure.mbar = 100;
            sg.minimalPressure.mbar = 25;
            sg.selectedGas = grid.Gases.Add(new Gas());
            grid.Add(sg);
            var md = PE110();
            sg.Add(md, false);
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            Station(sg, "S1", At(0, 0), 0.1);
            Station(sg, "S2", At(2000, 0), 0.1);
            Pipe(sg, md, "L1", At(0, 0), At(500, 0));
            Pipe(sg, md, "L2", At(500, 0), At(2000, 0));
            Consumer(sg, "C1", At(500, 0), 60);
            Consumer(sg, "C2", At(2000, 0), 40);
            return grid;
        }

        static object Call(SubGrid sg, string name, params object[] args)
        {
            var m = typeof(SubGrid).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                   .First(mi => mi.Name == name && mi.GetParameters().Length == args.Length);
            return m.Invoke(sg, args);
        }

        /// <summary>
        /// The steps CapV4 runs after the licence check, up to the first solve.
        /// </summary>
        internal static void Solve(Grid grid, SubGrid sg)
        {
            var options = grid.CapacityOptions;
            options.DayTemperature.Celsius = -12;
            Assert.NotEqual(0, Call(sg, "InitializeQuadtree", options));
            Call(sg, "InitializeStations");
            sg.SetDemand(new List<Station>(), DateTime.MinValue, options.DayTemperature, options);
            var args = new object[] { 2000, DateTime.MinValue, options.DayTemperature, options, false };
            Call(sg, "SolveHC", args);
        }

        /// <summary>
        /// Squared absolute pressure loss of a pipe (in Pa² times 1e-10) for a flow in m³/h, from the
        /// Colebrook-White friction factor at the Reynolds number of the flow.
        /// </summary>
        static double Loss(Grid grid, SubGrid sg, Pipeline p, double q)
        {
            Gas gas = sg.selectedGas;
            double d = p.material.insideDiameter.m, k = p.material.roughness.m;
            double re = Math.Max(Math.Abs(q) / 3600 * 4 / Math.PI / d * gas.DichtheidNormaalCondities / gas.DynamischeViscositeit, 100);
            double f = Math.Pow(-0.8685 * Math.Log((1.964 * Math.Log(re) - 3.8215) / re + k / 3.71 / d), -2);
            f = Math.Pow(-2 * Math.Log10(2.51 / re / Math.Sqrt(f) + k / 3.71 / d), -2);
            double w = Math.Pow(4 / Math.PI, 2) * gas.DichtheidNormaalCondities * 101325 * (grid.CapacityOptions.GasTemperature.Celsius / 273.15 + 1)
                       * f * gas.compressibility * p.length.m / Math.Pow(d, 5) * 1e-10 / 3600 / 3600;
            return w * Math.Abs(q) * q;
        }

        [Fact]
        public void CapacityCalculationIsRefusedByTheLicence()
        {
            SubGrid sg;
            var grid = SmallGrid(out sg);
            Assert.Throws<LicenseException>(() => grid.BasicCapacityCalculation(null));
        }

        [Fact]
        public void TwoStationsShareTheDemandSoThatThePressuresMeet()
        {
            SubGrid sg;
            var grid = SmallGrid(out sg);
            Solve(grid, sg);

            Pipeline l1 = sg.Pipelines.Single(p => p.Code == "L1"), l2 = sg.Pipelines.Single(p => p.Code == "L2");
            // All 100 m³/h is supplied; L2 carries what S2 gives beyond C2.
            double q1 = Math.Abs(l1.flow.m3h), q2 = Math.Abs(l2.flow.m3h);
            Assert.Equal(100, q1 + (q2 + 40), 1);
            // Both stations hold 100 mbar, so the loss from S1 to C1 equals the loss from S2 to C1.
            // The solver stops within its accuracy (1 % of the pressure span by default).
            Assert.InRange(Loss(grid, sg, l1, q1) / Loss(grid, sg, l2, q2), 0.99, 1.01);
            // The pressure at C1 follows from the loss along L1.
            double pAbs = Math.Sqrt(Math.Pow(10000 + 101325, 2) - Loss(grid, sg, l1, q1) * 1e10) - 101325;
            Assert.Equal(pAbs, Math.Min(l1.remainingPressure1.Pa, l1.remainingPressure2.Pa), 0);
            Assert.True(pAbs < 10000 && pAbs > 9000);
        }

        [Fact]
        public void AStationThatCannotDeliverItsMinimumIsLimitedToIt()
        {
            SubGrid sg;
            var grid = SmallGrid(out sg);
            Station s1 = sg.Stations[0], s2 = sg.Stations[1];
            s2.qmin.m3h = 80;
            Solve(grid, sg);
            // S2 feeds C2 and what of C1 comes its way, well under 80 m³/h.
            Assert.InRange(s2.calculatedCapacity.m3h, 40, 80);
            Assert.Equal(100, s1.calculatedCapacity.m3h + s2.calculatedCapacity.m3h, 1);

            var limited = (bool)Call(sg, "CheckLimits", grid.CapacityOptions, sg.Stations, new List<ProfileConsumer>());

            Assert.True(limited);
            Assert.Equal(DalvaNex.Station.eStationLimited.limitedMin, s2.Limited);
            Assert.Equal(DalvaNex.Station.eStationLimited.open, s1.Limited);
        }

        /// <summary>
        /// With temperature tails (the default) the CML temperature intervals cover every
        /// temperature, so each row of the interpolation matrix sums to 1: the last interval ended
        /// one step above the upper temperature, and rows above it lost their share.
        /// </summary>
        [Fact]
        public void CmlTemperatureIntervalsCoverEveryTemperature()
        {
            double[,] vs = CML.InterpolationMatrix(new CML.Settings());
            for (int i = 0; i < CML.DistributionLength; i++)
                Assert.Equal(1, Enumerable.Range(0, vs.GetLength(1)).Sum(j => vs[i, j]), 6);
        }

        /// <summary>
        /// A CML data file that holds another type than the simulation data is refused as it is
        /// read: Load made whatever type the file named.
        /// </summary>
        [Fact]
        public void CmlDataFileOfAnotherTypeIsRefused()
        {
            SubGrid sg;
            SmallGrid(out sg);
            var cmlm = new CML.CMLMultiple();
            cmlm.Initialize(sg);
            string file = Path.GetTempFileName();
            using (Stream s = File.Create(file)) new BinaryFormatter().Serialize(s, new Version(1, 0));

            MethodInfo load = typeof(CML.CMLMultiple).GetMethod("Load", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.IsType<SerializationException>(Assert.Throws<TargetInvocationException>(() => load.Invoke(cmlm, new object[] { file })).InnerException);
            File.Delete(file);
        }

        /// <summary>
        /// A subgrid whose minimal pressure equals its nominal pressure takes that pressure as the
        /// mean: it gave NaN, which the calculations took as the compressibility.
        /// </summary>
        [Fact]
        public void CompressibilityOfAnEqualPressureRangeIsANumber()
        {
            var gas = Gas.FromDefaultGas();
            gas.CalculateCompressibility(new Pressure { bar = 4 }, new Pressure { bar = 4 });
            Assert.Equal(1 - 0.0021 * new Pressure { bar = 4 }.bara, gas.compressibility, 9);
        }

        [Fact]
        public void ChoosingNoElementsGivesOneEmptyList()
        {
            Assert.Single(SubGrid.Perm(new List<int> { 1, 2 }, 0).Take(2));
        }

        /// <summary>
        /// A pipe in Design state has no nodes; an automatically connected profile consumer beside
        /// it is left unconnected.
        /// </summary>
        [Fact]
        public void AProfileConsumerBesideADesignPipeIsLeftUnconnected()
        {
            SubGrid sg;
            var grid = SmallGrid(out sg);
            sg.Pipelines.Single(p => p.Code == "L2").state = Pipeline.eState.Design;
            var pc = new ProfileConsumer { Code = "P1", OriginalPosition = At(1200, 1), state = ProfileConsumer.eConnectionState.Automatic };
            sg.Add(pc, false);
            Call(sg, "InitializeQuadtree", grid.CapacityOptions);

            sg.AddProfileConsumers(grid.CapacityOptions.DayTemperature, DateTime.MinValue, grid.CapacityOptions);

            Assert.False(pc.Autoconnected);
        }
    }
}
