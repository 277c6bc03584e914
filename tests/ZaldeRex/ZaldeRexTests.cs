using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZaldeRex;

namespace Tests.ZaldeRexModel
{
    public class ZaldeRexTests
    {
        [Fact]
        public void ConvertsBetweenRdWgs84AndWebMercatorAndMeasuresDistances()
        {
            // The origin of the Dutch grid (Amersfoort) lies at 5.38721 E, 52.15517 N.
            var rd = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992);
            var wgs = rd.ToCS(eCoordinateSystem.WGS84);
            Assert.Equal(5.38721, wgs.X, 4);
            Assert.Equal(52.15517, wgs.Y, 4);
            var web = rd.ToCS(eCoordinateSystem.EPSG3857);
            Assert.Equal(wgs.X * 20037508.34 / 180, web.X, 0);
            var back = web.ToCS(eCoordinateSystem.EPSG28992);
            Assert.Equal(155000, back.X, 0);
            Assert.Equal(463000, back.Y, 0);

            // 3 and 4 m apart on the grid: 5 m; measured through web mercator about the same.
            var rd2 = new GeoPointD(155003, 463004, eCoordinateSystem.EPSG28992);
            Assert.Equal(5000, Conversion.Distance_mm(rd, rd2), 6);
            Assert.InRange(Conversion.Distance_mm(web, rd2.ToCS(eCoordinateSystem.EPSG3857)), 4950, 5050);
            Assert.Equal(10000, new List<GeoPointD> { rd, rd2, rd }.Distance_mm(), 6);
        }

        [Fact]
        public void GridBuiltWithTheBuildersDeepClonesEqual()
        {
            var grid = new Grid();
            var sg = new SubGridBuilder().UseDefaults().WithNomPresId("100mbar").Build();
            sg.Parent = grid;
            grid.SubGrids.Add(sg);
            sg.FlowProfiles.Add(FlowProfileBuilder.CreateDefault().WithIdx(1).WithParent(sg).Build());
            var scd = new SmallCustomerDefinitionBuilder().UseDefaults().WithIdx(1).WithParent(sg).Build();
            scd.FlowProfile = sg.FlowProfiles[0];
            sg.SmallCustomerDefinitions.Add(scd);
            var a = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992);
            var b = new GeoPointD(155100, 463000, eCoordinateSystem.EPSG28992);
            var c = new GeoPointD(155100, 463100, eCoordinateSystem.EPSG28992);
            var p1 = new Pipeline { Idx = 1, Code = "P1", Material = sg.Materials[0], Coordinates = new List<GeoPointD> { a, b } };
            var p2 = new Pipeline { Idx = 2, Code = "P2", Material = sg.Materials[0], Coordinates = new List<GeoPointD> { b, c } };
            sg.Add(p1);
            sg.Add(p2);

            // The nodes of the calculation network: the pipes meet in b.
            var qt = new QuadTree(eCoordinateSystem.EPSG28992, sg) { Tolerance = 500 };
            foreach (var p in sg.Pipelines)
            {
                p.Calc.Node1 = qt.AddFromPipe(p.Coordinates.First());
                p.Calc.Node2 = qt.AddFromPipe(p.Coordinates.Last());
                p.Calc.Node1.lp.Add(p);
                p.Calc.Node2.lp.Add(p);
            }
            sg.Result.Qtree = qt;
            Assert.Equal(3, qt.Count);
            Assert.Same(p1.Calc.Node2, p2.Calc.Node1);

            var clone = (Grid)grid.DeepClone();
            var csg = clone.SubGrids.Single();
            Assert.NotSame(sg, csg);
            Assert.Equal("100mbar", csg.NomPresId);
            var cp1 = csg.Pipelines.Single(p => p.Idx == 1);
            var cp2 = csg.Pipelines.Single(p => p.Idx == 2);
            Assert.NotSame(p1, cp1);
            Assert.Equal(p1.Coordinates, cp1.Coordinates);
            Assert.Same(csg.Materials[0], cp1.Material);
            Assert.Equal(sg.Materials[0].Name, cp1.Material.Name);
            Assert.Equal(sg.FlowProfiles[0].Sf(new System.DateTime(2026, 1, 5, 8, 0, 0), 0), csg.FlowProfiles[0].Sf(new System.DateTime(2026, 1, 5, 8, 0, 0), 0));
            Assert.Same(csg.FlowProfiles[0].DayDefinitions[0], csg.FlowProfiles[0].Days[0]);
            Assert.NotSame(sg.FlowProfiles[0].Days[0], csg.FlowProfiles[0].Days[0]);
            Assert.Same(csg.FlowProfiles[0], csg.SmallCustomerDefinitions[0].FlowProfile);

            // The clone's nodes are its own and join its own pipelines.
            var node = cp1.Calc.Node2;
            Assert.NotSame(p1.Calc.Node2, node);
            Assert.Same(node, cp2.Calc.Node1);
            Assert.Equal(new[] { cp1, cp2 }, node.lp);
            Assert.Same(node, csg.Result.Qtree.Find(b));
        }

        [Fact]
        public void ConsumerWithoutLargeCustomerDefinitionDeepClones()
        {
            var grid = new Grid();
            var sg = new SubGridBuilder().UseDefaults().Build();
            sg.Parent = grid;
            grid.SubGrids.Add(sg);
            sg.Add(new Consumer { Idx = 1, Code = "C1", Position = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992), Q_m3h = 5 });

            var c1 = ((Grid)grid.DeepClone()).SubGrids.Single().Consumers.Single();
            Assert.Equal(5, c1.Q_m3h);
            Assert.Null(c1.LargeCustomerDefinition);
        }

        [Fact]
        public void IreneColorReadsAHashPrefixedHexString()
        {
            var c = ZaldeRex.Model.IreneColor.FromHexString("#FF33B5E5");
            Assert.Equal(new byte[] { 0xFF, 0x33, 0xB5, 0xE5 }, new[] { c.A, c.R, c.G, c.B });
            Assert.Equal("#FF33B5E5", c.ToHexString());
        }

        [Fact]
        public void QuadTreeJoinsPointsWithinToleranceOnly()
        {
            // Tolerance 1000 mm: a box of 2 x 2 m around the point.
            var qt = new QuadTree(eCoordinateSystem.EPSG28992, null) { Tolerance = 1000 };
            var n = qt.AddFromPipe(new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992));
            Assert.Same(n, qt.AddFromPipe(new GeoPointD(155000.4, 462999.6, eCoordinateSystem.EPSG28992)));
            Assert.Equal(2, n.np);
            var far = qt.AddFromStation(new GeoPointD(155003, 463000, eCoordinateSystem.EPSG28992));
            Assert.NotSame(n, far);
            qt.AddFromValve(new GeoPointD(154950, 463050, eCoordinateSystem.EPSG28992));
            // A point given in another system is found after conversion.
            Assert.Same(far, qt.Find(new GeoPointD(155003, 463000, eCoordinateSystem.EPSG28992).ToCS(eCoordinateSystem.WGS84)));
            Assert.Equal(new[] { n, far }, qt.FindAll(new GeoRectangleD(154990, 462990, 20, 20, eCoordinateSystem.EPSG28992)));
            Assert.Null(qt.Find(new GeoPointD(155100, 463100, eCoordinateSystem.EPSG28992)));
        }

        [Fact]
        public void TemperatureCurvesAndPolygonTests()
        {
            var hour = new ProfileHour(8) { Sfmax = 1.0, Sfbase = 0.2, Tmin_Celsius = -10, Tmax_Celsius = 20 };
            Assert.Equal(0.6, hour.Sf(5), 10);
            Assert.Equal(1.0, hour.Sf(-20), 10);
            var scd = new SmallCustomerDefinition { Qmax_m3h = 10, Qbase_m3h = 2, Tmin_Celsius = -12, Tmax_Celsius = 18 };
            Assert.Equal(6, scd.Q(3), 10);
            Assert.Equal(2, scd.Q(25), 10);
            var lcd = new LargeCustomerDefinition { Sfmax = 1, Sfbase = 0.1 };
            Assert.Equal(0.55, lcd.Sf(3), 10);

            var square = new List<GeoPointD> { new(0, 0, eCoordinateSystem.EPSG28992), new(10, 0, eCoordinateSystem.EPSG28992), new(10, 10, eCoordinateSystem.EPSG28992), new(0, 10, eCoordinateSystem.EPSG28992) };
            Assert.True(GeoUtils.InPoly(new GeoPointD(5, 5, eCoordinateSystem.EPSG28992), square));
            Assert.False(GeoUtils.InPoly(new GeoPointD(15, 5, eCoordinateSystem.EPSG28992), square));
            Assert.True(GeoUtils.Crossing(new[] { square[0], square[2] }, new[] { square[1], square[3] }));
            Assert.False(GeoUtils.Crossing(new[] { square[0], square[1] }, new[] { square[3], square[2] }));
            var mid = GeoUtils.PointAtDistanceFromFirstCoordinate(square.ToArray(), 15);
            Assert.Equal(10, mid.X, 9);
            Assert.Equal(5, mid.Y, 9);
        }

        [Fact]
        public void TemperatureChancesDeepCloneCopiesEveryHour()
        {
            var chances = ZaldeRex.Model.IreneGreen.TemperatureChancesBuilder.CreateDefault().Build();
            var clone = chances.DeepClone();
            Assert.Equal(chances.Name, clone.Name);
            Assert.Equal(24, clone.Count);
            // The clone's hours are its own: changing one leaves the original as it was.
            clone.Chances[8].Mean_Celsius = 30;
            Assert.Equal(30, clone.GetMean_Celsius(8));
            Assert.Equal(11.21089814, chances.GetMean_Celsius(8), 8);
        }
    }
}
