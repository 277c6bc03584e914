/*
 * Tests the calculation library on the one-pipe grid that CalcGrids.OnePipe builds fresh for each
 * test: licence refusal, XML save and load with schema validation, grid validation messages,
 * workplan actions and the subgrid hash. The workplan tests follow one order. They add a workplan
 * to grid.Workplans and set CapacityOptions.DateTime after some ScheduledAt offsets. They call
 * CreateResultDictionary, then Operations.CalcGrid, which builds the actions due at that time.
 * Operations.Build_UndoAll then takes the built changes off again. Since nothing is shared between
 * tests, a change made to one grid cannot leak into another test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using TelviLia;
using Xunit;
using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Operations;

namespace Tests.Calc
{
    public class TelviLiaTests
    {
        [Fact]
        public void CalculateIsRefusedByTheLicence()
        {
            var grid = CalcGrids.OnePipe();
            var errors = new ConcurrentQueue<IGridError>();

            // Both Calculate overloads are expected to give -1 once CheckLicense is false; the
            // null Node1 below shows that no calculation nodes were attached.
            Assert.False(TelviLia.TelviLia.CheckLicense(grid, false));
            Assert.Equal(-1, TelviLia.TelviLia.Calculate(grid, false, errors));
            Assert.Equal(-1, TelviLia.TelviLia.Calculate(grid, null, errors, null, CancellationToken.None));
            // Nothing was calculated.
            Assert.Null(grid.SubGrids[0].Pipelines[0].Calc.Node1);
        }
    
        [Fact]
        public void SavedGridLoadsAsTheSameGridAndValidates()
        {
            var grid = CalcGrids.OnePipe();
            // The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder;
            // the finally block removes it with everything written inside.
            var dir = Path.Combine(Path.GetTempPath(), "calc-xml-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "grid.xml");
                // The writer is disposed before the file is read, so the text read back is
                // complete; returning it lets two saves be compared as plain strings.
                string Save(IGrid g, string path)
                {
                    using (var xw = XmlWriter.Create(path, XmlExport.Settings))
                        TelviLia.TelviLia.Save(g, xw);
                    return File.ReadAllText(path);
                }
                string saved = Save(grid, file);

                var errors = new ConcurrentQueue<IGridError>();
                // The schema is looked up under the test binary's directory, so the xsd must be
                // copied next to the test assembly.
                string xsd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelviLia", "xsd", "IUF_XML.xsd");
                IGrid loaded;
                using (var xr = XmlReader.Create(file))
                    TelviLia.TelviLia.Load(xr, xsd, errors, out loaded);

                Assert.Empty(errors);
                var sg = loaded.SubGrids.Single();
                Assert.Equal("100mbar", sg.NomPresId);
                Assert.Equal(new[] { CalcGrids.A, CalcGrids.B }, sg.Pipelines.Single().Coordinates);
                Assert.Equal(0.1, sg.Pipelines.Single().Material.Diameter_m);
                // The 9 is the number of decimal places compared, not a tolerance in m3/h.
                Assert.Equal(1000, sg.Stations.Single().Qmax_m3h, 9);
                // Same, not Equal: the loaded consumer must point to the very definition object in
                // the loaded subgrid, not to an equal copy.
                Assert.Same(sg.LargeCustomerDefinitions.Single(), sg.Consumers.Single().LargeCustomerDefinition);
                // Saving the loaded grid writes the same file.
                Assert.Equal(saved, Save(loaded, Path.Combine(dir, "again.xml")));
                // Also under a locale whose time separator is a point, the timestamps are written as XML.
                ModelExportTests.UnderCulture("fi-FI", () => Assert.Equal(saved, Save(loaded, Path.Combine(dir, "fi.xml"))));

                // A file out of the schema's order is refused, and Load then gives an empty grid.
                File.WriteAllText(file, saved.Replace("<Settings>", "<Unknown />\n  <Settings>"));
                // The inserted element breaks the element order the schema requires, so Validate
                // is expected to return a nonzero count.
                using (var xr = XmlReader.Create(file))
                    Assert.NotEqual(0, new XMLValidate(xsd).Validate(xr, errors));
                // The errors queue was empty after the load, so any entry found here comes from
                // this validation.
                Assert.Contains(errors, e => e.Severity == GridErrorLevel.error);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ValidationFindsTheFaultsOfAFaultyGrid()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            // S1 stands away from the pipeline, and a second pipeline has a material without diameter.
            sg.Stations[0].Position = new GeoPointD(155000, 463500, eCoordinateSystem.EPSG28992);
            // Diameter zero with its own Idx and name "None" is what the Grid04 message below is
            // expected to name.
            var zero = new MaterialDiameter { Idx = 3, Name = "None", Family = sg.Families[0], Diameter_m = 0 };
            sg.Materials.Add(zero);
            var c = new List<GeoPointD> { CalcGrids.B, new GeoPointD(156000, 464000, eCoordinateSystem.EPSG28992) };
            // Bounds is computed from the same coordinate list, so the new pipeline's extent
            // matches its trajectory.
            sg.Add(new Pipeline { Idx = 2, Code = "P2", Material = zero, Length_m = 1000, Coordinates = c, Bounds = new GeoRectangleD(c) });
            var errors = new ConcurrentQueue<IGridError>();

            Validator.CheckGrid(grid, true, false, errors);

            var messages = errors.Select(e => e.Message).ToList();
            // The messages are compared as formatted text, so the resource format strings and
            // their argument order must stay as the validator uses them.
            Assert.Contains(string.Format(TelviLia.Properties.Messages.Grid36, "S1", sg.Municipality), messages);
            Assert.Contains(string.Format(TelviLia.Properties.Messages.Grid04, "None", sg.Municipality), messages);
            Assert.Contains(TelviLia.Properties.Messages.Grid09, messages);
            // The sound grid has none of these faults.
            errors = new ConcurrentQueue<IGridError>();
            Validator.CheckGrid(CalcGrids.OnePipe(), true, false, errors);
            // Only Warning and Error severities count here; entries of other levels may still be
            // reported for the sound grid.
            Assert.DoesNotContain(errors, e => e.Severity == GridErrorLevel.Warning || e.Severity == GridErrorLevel.Error);
        }

        [Fact]
        public void WorkplanIsBuiltForTheCalculationAndUndone()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var station = sg.Stations[0];
            // Action times are offsets from StartDate: the capacity change is due at +2 h and the
            // closing at +20 h, so a calculation at +3 h builds only the first.
            var start = new DateTime(2026, 1, 5);
            var wp = new Workplan { Parent = sg, Code = "WP1", Name = "Less capacity", Status = eWorkplanState.Active, StartDate = start, Duration = TimeSpan.FromDays(1), Position = CalcGrids.A };
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.A) { Ad = eActionDescriptor.SetStationCapacity, ActionData = 400.0, ScheduledAt = TimeSpan.FromHours(2) });
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.A) { Ad = eActionDescriptor.SetStationState, ActionData = eStationState.Closed, ScheduledAt = TimeSpan.FromHours(20) });
            grid.Workplans.Add(wp);
            var settings = grid.CapacityOptions;
            settings.DateTime = start.AddHours(3);
            var errors = new ConcurrentQueue<IGridError>();

            // Every workplan test calls this before CalcGrid.
            TelviLia.TelviLia.CreateResultDictionary(grid);
            int result = Operations.CalcGrid(grid, settings, null, errors, 2.25, null);

            Assert.Equal(0, result);
            // The action is built for the calculation and stays until it is undone; the capacity
            // factor is taken off again after the calculation.
            Assert.Equal(400, station.Qmax_m3h, 9);
            // One stack entry: at +3 h only the capacity action is due, and the closing at +20 h
            // is not yet built.
            Assert.Single(grid.BuildUnbuildStack);
            // Undo restores the station's original 1000 m3/h and empties the stack, so the next
            // calculation starts from the unchanged grid.
            Operations.Build_UndoAll(grid);
            Assert.Equal(1000, station.Qmax_m3h, 9);
            Assert.Empty(grid.BuildUnbuildStack);

            // Before the action's time nothing is built.
            settings.DateTime = start.AddHours(1);
            // At +1 h no action is due, so Qmax keeps 1000.
            Operations.CalcGrid(grid, settings, null, errors, 2.25, null);
            Assert.Equal(1000, station.Qmax_m3h, 9);

            // The workplans saved by XMLExportOperations read back with XmlImport.
            var sw = new StringWriter();
            using (var xw = XmlWriter.Create(sw, XMLExportOperations.Settings))
                XMLExportOperations.Save(xw, new WorkplanData { Parent = grid, Name = "Plans", Workplans = { wp } });
            var read = new WorkplanData { Parent = grid };
            using (var xr = XmlReader.Create(new StringReader(sw.ToString()), XmlImport.Settings))
                XmlImport.ReadWorkplanData(xr, read);
            var loaded = read.Workplans.Single();
            // The import resolves the workplan's parent to the existing subgrid object of grid,
            // not to a new one.
            Assert.Same(sg, loaded.Parent);
            Assert.Equal(wp.EndDate, loaded.EndDate);
            // Index 1 relies on the import keeping the actions in their saved order.
            var closing = loaded.Actions[1];
            Assert.Equal(eActionDescriptor.SetStationState, closing.Ad);
            Assert.Equal(eStationState.Closed, closing.ActionData);
            Assert.Equal(TimeSpan.FromHours(20), closing.ScheduledAt);
        }

        [Fact]
        public void AssetsConstructedByAWorkplanJoinTheSubGridUntilUndone()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var start = new DateTime(2026, 1, 5);
            var wp = new Workplan { Parent = sg, Code = "WP1", Name = "Extension", Status = eWorkplanState.Active, StartDate = start, Duration = TimeSpan.FromDays(1), Position = CalcGrids.B };
            // All three construct actions are due at +2 h, so the calculation at +3 h builds each
            // of them.
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.A) { Ad = eActionDescriptor.ConstructValve, ActionData = new WorkplanAction.ConstructValveData { Id = "V2" }, ScheduledAt = TimeSpan.FromHours(2) });
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.B) { Ad = eActionDescriptor.ConstructConsumer, ActionData = new WorkplanAction.ConstructConsumerData { Id = "C2", LCdef = sg.LargeCustomerDefinitions[0], Q_m3h = 50 }, ScheduledAt = TimeSpan.FromHours(2) });
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.B) { Ad = eActionDescriptor.ConstructProfileConsumer, ActionData = new WorkplanAction.ConstructProfileConsumerData { Id = "PC2" }, ScheduledAt = TimeSpan.FromHours(2) });
            grid.Workplans.Add(wp);
            grid.CapacityOptions.DateTime = start.AddHours(3);

            TelviLia.TelviLia.CreateResultDictionary(grid);
            Assert.Equal(0, Operations.CalcGrid(grid, grid.CapacityOptions, null, new ConcurrentQueue<IGridError>(), 2.25, null));

            // C2 takes its 50 m3/h from S1 besides C1's 100.
            Assert.Equal(150, sg.Stations[0].Calc.Q_m3h, 3);
            Assert.Equal("V2", sg.Valves.Single().Name);
            // C1 keeps Idx 1 and the constructed C2 is numbered 2.
            Assert.Equal(new[] { 1, 2 }, sg.Consumers.Select(c => c.Idx));
            Assert.Equal("PC2", sg.ProfileConsumers.Single().Name);
            Operations.Build_UndoAll(grid);
            Assert.Empty(sg.Valves);
            Assert.Single(sg.Consumers);
            Assert.Empty(sg.ProfileConsumers);
        }

        [Fact]
        public void PipelineConstructedByAWorkplanIsCalculatedUntilUndone()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var start = new DateTime(2026, 1, 5);
            var wp = new Workplan { Parent = sg, Code = "WP1", Name = "Extension", Status = eWorkplanState.Active, StartDate = start, Duration = TimeSpan.FromDays(1), Position = CalcGrids.B };
            var end = new GeoPointD(156000, 463500, eCoordinateSystem.EPSG28992);
            // The trajectory lists only the far end point; the action's own position at B is where
            // the new pipeline meets P1, as the node check below shows.
            var data = new WorkplanAction.ConstructPipelineData { Id = "P2", MatDiam = sg.Pipelines[0].Material, L_m = 500, Trajectory = new List<GeoPointD> { end }, Consumers = new List<Tuple<ISmallCustomerDefinition, double>>() };
            wp.Actions.Add(new WorkplanAction(wp, CalcGrids.B) { Ad = eActionDescriptor.ConstructPipeline, ActionData = data, ScheduledAt = TimeSpan.FromHours(2) });
            grid.Workplans.Add(wp);
            grid.CapacityOptions.DateTime = start.AddHours(3);

            TelviLia.TelviLia.CreateResultDictionary(grid);
            // Again CalcGrid is expected to return 0.
            Assert.Equal(0, Operations.CalcGrid(grid, grid.CapacityOptions, null, new ConcurrentQueue<IGridError>(), 2.25, null));

            Assert.Equal(new[] { 1, 2 }, sg.Pipelines.Select(p => p.Idx));
            // P2 joins the calculation network at b.
            Assert.Same(sg.Pipelines[0].Calc.Node2, sg.Pipelines[1].Calc.Node1);
            Operations.Build_UndoAll(grid);
            Assert.Single(sg.Pipelines);
        }

        [Fact]
        public void ConsumerClosedAndReopenedByAWorkplanGetsItsDemandBack()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var consumer = sg.Consumers[0];
            var start = new DateTime(2026, 1, 5);
            var wp = new Workplan { Parent = sg, Code = "WP1", Name = "Closure", Status = eWorkplanState.Active, StartDate = start, Duration = TimeSpan.FromDays(1), Position = CalcGrids.B };
            // The helper adds the closing at +2 h and the reopening at +4 h; the calculation time
            // of +5 h lies after both.
            Operations.AddWorkplanActions(wp, consumer, TimeSpan.FromHours(2), TimeSpan.FromHours(4));
            grid.Workplans.Add(wp);
            grid.CapacityOptions.DateTime = start.AddHours(5);

            TelviLia.TelviLia.CreateResultDictionary(grid);
            // The return value of CalcGrid is not checked here; only the consumer's demand after
            // it is.
            Operations.CalcGrid(grid, grid.CapacityOptions, null, new ConcurrentQueue<IGridError>(), 2.25, null);

            // Closed at 2:00 and open again at 4:00, so at 5:00 C1 takes its 100 m3/h.
            Assert.Equal(100, consumer.Q_m3h, 9);
        }

        [Fact]
        public void SubGridHashChangesWithTheModel()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            // The hash is taken before the length changes from its built value to 2000; any equal
            // hash afterwards would fail the test.
            string hash = GridTools.GetHashForSubGrid(grid, sg);
            sg.Pipelines[0].Length_m = 2000;
            Assert.NotEqual(hash, GridTools.GetHashForSubGrid(grid, sg));
        }
    }
}
