using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.IreneObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Operations: a workplan action built into the grid changes its pipelines, and unbuilding it
    /// puts them back; the operations form opens, lists the plans and closes; the map's construct
    /// items add their own kind of action; the operations and CML windows show the licence's
    /// refusal of their calculation as a warning.
    /// </summary>
    [Collection("Windows")]
    public class ModelOperationsTests
    {
        [Fact]
        public void GasbagBuildSplitsThePipeWithAClosedValveAndUnbuildRestoresIt()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var wp = new Workplan { MyGrid = grid };
            grid.Workplans.Add(wp);
            Pipeline l2 = sg.Pipelines.Single(p => p.Code == "L2");
            var action = new WorkplanAction(wp, ModelCalculationTests.At(1200, 0))
            {
                Ad = WorkplanAction.eActionDescriptor.GasbagBuild,
                ActionData = true
            };

            Operations.Build(grid, action);

            var gasbag = Assert.IsType<Gasbag>(action.Asset);
            Assert.Same(gasbag, grid.Gasbags.Single());
            Assert.DoesNotContain(l2, sg.Pipelines);
            Assert.Equal(3, sg.Pipelines.Count);
            Assert.Equal(700, gasbag.Pipe1.length.m, 0);
            Assert.Equal(800, gasbag.Pipe2.length.m, 0);
            Assert.Equal(Valve.eState.Closed, sg.Valves.Single().state);
            Assert.Equal(1200, sg.Valves.Single().OriginalPosition.X, 6);

            Operations.Unbuild(grid);

            Assert.Empty(grid.BuildUnbuildStack);
            Assert.Empty(grid.Gasbags);
            Assert.Contains(l2, sg.Pipelines);
            Assert.Equal(2, sg.Pipelines.Count);
            Assert.Empty(sg.Valves);
        }

        /// <summary>
        /// A consumer disconnected by a workplan gets its demand back when the plan connects it
        /// again (it stayed at zero).
        /// </summary>
        [Fact]
        public void ConsumerStateActionsDisconnectAndReconnectTheDemand()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var wp = new Workplan { MyGrid = grid };
            grid.Workplans.Add(wp);
            Consumer c1 = sg.Consumers.Single(c => c.Code == "C1");
            foreach (bool connected in new[] { false, true })
            {
                Operations.Build(grid, new WorkplanAction(wp, c1.Position) { Asset = c1, Ad = WorkplanAction.eActionDescriptor.ConsumerState, ActionData = connected });
                Assert.Equal(connected ? 60 : 0, c1.q.m3h, 6);
            }
        }

        /// <summary>
        /// An operations calculation the licence refuses puts back the station capacities it scaled.
        /// </summary>
        [Fact]
        public void RefusedOperationsCalculationLeavesTheStationCapacities()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            double[] before = sg.GetStations().Select(s => s.qmax.m3h).ToArray();
            var wpd = new WorkplanData { Parent = grid, Workplans = new List<Workplan>() };
            Assert.Throws<LicenseException>(() => Operations.GridOpCapacityCalculation(grid, wpd, StreamWriter.Null, DateTime.Today, new Temperature(), 2.25));
            Assert.Equal(before, sg.GetStations().Select(s => s.qmax.m3h));
        }

        /// <summary>
        /// Form1's own handler of the operations menu item (the licence keeps the item disabled)
        /// opens the form with the plans of the grid's workplan file, a start date chosen is written
        /// into the plan, a calculation the licence refuses is not reported as completed, and the
        /// toolbar closes it. Under Mono the plans grid threw while first filled (and added an empty
        /// plan), and closing validated the hidden value box, which threw.
        /// </summary>
        [Fact]
        public void OperationsFormOpensWithTheWorkplanFileAndCloses()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var wp = new Workplan { MyGrid = grid, Code = "WP1", Name = "Works", Status = Workplan.eWorkplanState.wsApproved, StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(1) };
            wp.Actions.Add(new WorkplanAction(wp, ModelCalculationTests.At(0, 0)) { Ad = WorkplanAction.eActionDescriptor.StationState, ActionData = Station.eStationState.closed });
            string dir = Path.Combine(Path.GetTempPath(), "dnx-ops-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            XMLExport.SaveWorkplanData(Path.Combine(dir, "grid.ioml"), new WorkplanData { Parent = grid, Workplans = new List<Workplan> { wp } });

            string mainFile = Form1.MainXMLFileName;
            var errors = new List<Exception>();
            ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += record;
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            try
            {
                using (var main = new Form1())
                {
                    ViewInterface.MyGrid = grid;
                    Form1.MainXMLFileName = Path.Combine(dir, "grid.xml");
                    object item = typeof(Form1).GetField("operationsToolStripMenuItem", flags).GetValue(main);
                    typeof(Form1).GetMethod("calculateToolStripMenuItem_Click", flags).Invoke(main, new[] { item, EventArgs.Empty });
                    var form = (OperationsForm)typeof(Form1).GetField("MyOperationsForm", flags).GetValue(main);
                    typeof(Form1).GetMethod("tsbtnOpAdvanced_Click", flags).Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.True(form.Visible);
                    Assert.Equal(new[] { "****", "WP1" }, grid.Workplans.Select(w => w.Code));
                    Assert.Single(grid.Workplans[1].Actions);

                    // A start date chosen for the plan is written into it (Mono's blank picker wrote no date).
                    ((BindingSource)typeof(OperationsForm).GetField("workplanBindingSource", flags).GetValue(form)).Position = 1;
                    var start = (DateTimePicker)form.Controls.Find("dtpStart", true).Single();
                    Control page = start;
                    while (!(page is TabPage))
                        page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    start.Value = DateTime.Today.AddDays(3);
                    start.DataBindings[0].WriteValue();
                    Assert.Equal(DateTime.Today.AddDays(3), grid.Workplans[1].StartDate.Date);

                    Assert.Single(ClosingMessageBoxes(() => typeof(Form1).GetMethod("tsbtnOpNow_Click", flags).Invoke(main, new object[] { null, EventArgs.Empty })));
                    Assert.Equal("The calculation did not finish.", ((ToolStripStatusLabel)typeof(OperationsForm).GetField("tsslStatus", flags).GetValue(form)).Text);

                    typeof(Form1).GetMethod("tsbtnOpClose_Click", flags).Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.True(form.IsDisposed);
                }
                Assert.Empty(errors);
            }
            finally
            {
                Application.ThreadException -= record;
                Form1.MainXMLFileName = mainFile;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The construct items of the map's operations menu add an action that builds their own
        /// object to the chosen plan (the valve, consumer and profile consumer items added a
        /// station).
        /// </summary>
        [Fact]
        public void ConstructItemsOfTheOperationsMenuAddTheirOwnAction()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            sg.Add(new DebietProfile { name = "Flow A" }, false);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                object item = typeof(Form1).GetField("operationsToolStripMenuItem", flags).GetValue(main);
                typeof(Form1).GetMethod("calculateToolStripMenuItem_Click", flags).Invoke(main, new[] { item, EventArgs.Empty });
                var form = (OperationsForm)typeof(Form1).GetField("MyOperationsForm", flags).GetValue(main);
                // a plan of the subgrid, chosen in the form
                var wp = new Workplan { MyGrid = grid, Parent = sg, Code = "WP1" };
                grid.Workplans.Add(wp);
                var plans = (BindingSource)typeof(OperationsForm).GetField("workplanBindingSource", flags).GetValue(form);
                plans.ResetBindings(false);
                plans.Position = grid.Workplans.IndexOf(wp);

                foreach (var construct in new[] { "Valve", "Consumer", "ProfileConsumer" })
                {
                    typeof(Form1).GetMethod("tsmiOperations_Click", flags).Invoke(main, new[] { typeof(Form1).GetField("tsmiOpConstruct" + construct, flags).GetValue(main), EventArgs.Empty });
                    Assert.Equal("Construct" + construct, wp.Actions.Last().Ad.ToString());
                }

                typeof(Form1).GetMethod("tsbtnOpClose_Click", flags).Invoke(main, new object[] { null, EventArgs.Empty });
            }
        }

        /// <summary>
        /// Form1's own handler of the CML menu item (the licence keeps the item disabled) opens the CML
        /// window, whose calculation the licence refuses on the worker thread: the refusal is shown as the
        /// licence warning, the status says the calculation did not finish (it gave the text of a
        /// finished run) and the window stays in use (the refusal was unhandled there and ended the program).
        /// </summary>
        [Fact]
        public void CmlWindowShowsTheLicenceRefusalAsAWarning()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                object item = typeof(Form1).GetField("calculateCMLToolStripMenuItem", flags).GetValue(main);
                typeof(Form1).GetMethod("calculateToolStripMenuItem_Click", flags).Invoke(main, new[] { item, EventArgs.Empty });
                var form = (CMLForm)typeof(Form1).GetField("MyCMLForm", flags).GetValue(main);
                var calc = (Button)form.Controls.Find("btnCalc", true).Single();

                Assert.Equal(new[] { "Licence: There is no licence for the capacity calculation." }, ClosingMessageBoxes(calc.PerformClick));
                Assert.Equal("The calculation did not finish.", ((ToolStripStatusLabel)typeof(CMLForm).GetField("statuslabel", flags).GetValue(form)).Text);
                Assert.True(calc.Enabled);
                form.Close();
            }
        }

        /// <summary>
        /// Runs <paramref name="run"/>, closing each message box it shows, and gives their captions and texts.
        /// </summary>
        internal static List<string> ClosingMessageBoxes(Action run)
        {
            var shown = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                run();
            }
            return shown;
        }
    }
}
