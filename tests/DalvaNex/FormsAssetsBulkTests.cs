using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.GeoObjects;
using DalvaNex.GridViewForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The assets window's bulk edit: the values ticked in a tab's panel are written to the rows
    /// chosen in its table by the tab's apply button.
    /// </summary>
    [Collection("Windows")]
    public class FormsAssetsBulkTests
    {
        [Fact]
        public void ApplyBulkPipelineWritesTheTickedYearToTheChosenPipeline()
        {
            RunAlone(ApplyBulkPipeline);
        }

        /// <summary>
        /// The consumers tab shows the subgrid's first definition, as on Windows, and Apply writes
        /// it: under Mono the box started with none chosen, Apply wrote null, saved as LCidx 0.
        /// </summary>
        [Fact]
        public void ApplyBulkConsumerWritesTheShownDefinition()
        {
            RunAlone(ApplyBulkConsumerDefinition);
        }

        /// <summary>
        /// The profile consumers and suppliers tabs show the first definition, as on Windows, and Apply
        /// writes it: under Mono both boxes started with none chosen, Apply wrote null, and the save threw.
        /// </summary>
        [Fact]
        public void ApplyBulkProfileConsumerAndSupplierWriteTheShownDefinition()
        {
            RunAlone(ApplyBulkProfileConsumerDefinition);
        }

        /// <summary>
        /// A flow set by the bulk apply of the consumers, compressors, profile consumers, stations and
        /// suppliers, saved and opened again, is the flow set, with flow units and with energy units
        /// chosen: the apply wrote the energy values in MJ/h, W, GJ/h and kW (for kWh/y), where the
        /// file is read in kW and kWh/y. The totals line of each tab gives the chosen rows'
        /// calculated flow in kW (it took m3/h for W), and each figure rounded with its unit (the
        /// lines of stations, suppliers and profile consumers gave flows without a unit, a yearly
        /// amount in kWh and unrounded figures).
        /// </summary>
        [Fact]
        public void BulkAppliedFlowsReadBackAfterSaveAndOpen()
        {
            InFlowAndEnergyUnits(() => RunAlone(ApplyBulkFlowsSaveAndOpen));
        }

        /// <summary>
        /// Converting a pipe's two small customers on a pipe of two 300 m legs places them at a third
        /// and two thirds of its length (the second was put at its end).
        /// </summary>
        [Fact]
        public void ConvertedSmallCustomersLieEvenlyAlongThePipe()
        {
            RunAlone(ConvertSmallCustomers);
        }

        /// <summary>
        /// Runs body with flow units, then with energy units chosen, and puts the choice back.
        /// </summary>
        internal static void InFlowAndEnergyUnits(Action body)
        {
            // The Options window's energy units (Settings is internal to the program).
            Type settings = typeof(Form1).Assembly.GetType("DalvaNex.Properties.Settings");
            object chosen = settings.GetProperty("Default").GetValue(null);
            PropertyInfo useEnergy = settings.GetProperty("UseEnergy");
            object was = useEnergy.GetValue(chosen);
            try
            {
                foreach (bool energy in new[] { false, true })
                {
                    useEnergy.SetValue(chosen, energy);
                    body();
                }
            }
            finally
            {
                // Form1 saved the settings as it closed.
                useEnergy.SetValue(chosen, was);
                settings.GetMethod("Save").Invoke(chosen, null);
            }
        }

        // On a thread of its own, so a check of the panel that never ends fails the test.
        static void RunAlone(ThreadStart body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the bulk apply did not end");
            if (failure != null) throw new Exception("bulk apply", failure);
        }

        /// <summary>
        /// A grid of one subgrid (100 mbar), the active one.
        /// </summary>
        static Grid OneSubGrid(out SubGrid sg)
        {
            var grid = new Grid();
            sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(sg);
            grid.ActiveSubGrid = sg;
            return grid;
        }

        /// <summary>
        /// Opens the assets window on the grid through Form1's own handler, hands use the window and a
        /// reader of its fields, and closes it.
        /// </summary>
        internal static void InAssetsWindow(Grid grid, Action<AssetsForm, Func<string, object>> use)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                ViewInterface.FitView();
                typeof(Form1).GetMethod("ViewAssetsForm", flags).Invoke(main, null);
                AssetsForm form = AssetsForm.GetInstance(main);
                try
                {
                    use(form, name => typeof(AssetsForm).GetField(name, flags).GetValue(form));
                }
                finally
                {
                    form.Close();
                }
            }
        }

        static void Click(AssetsForm form, string handler, object sender = null)
        {
            typeof(AssetsForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new[] { sender, EventArgs.Empty });
        }

        static void ApplyBulkPipeline()
        {
            SubGrid sg;
            Grid grid = OneSubGrid(out sg);
            var pipe = new Pipeline { Parent = sg, material = new MaterialDiameter { name = "PE 110", materialFamily = new MaterialFamily { name = "PE" } }, year = 1970 };
            pipe.AddCoordinate(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992));
            pipe.AddCoordinate(new GeoPointD(300, 400, Conversion.eCoordinateSystem.EPSG28992));
            sg.Pipelines.Add(pipe);

            InAssetsWindow(grid, (form, field) =>
            {
                // the button lies on its page, where it was laid out
                var page = (TabPage)field("tabPage1");
                var apply = (Button)field("btnApplyBulkPipeline");
                Assert.True(apply.Left < page.ClientSize.Width && apply.Top < page.ClientSize.Height, apply.Bounds + " off " + page.ClientSize);

                ((DataGridView)field("dgvPipelines")).Rows[0].Selected = true;
                ((CheckBox)field("chkPipelineYear")).Checked = true;
                ((TextBox)field("edtPipelineYear")).Text = "1995";
                Click(form, "btnApplyBulkPipeline_Click", apply);
                Assert.Equal(1995, pipe.year);
            });
        }

        static void ApplyBulkConsumerDefinition()
        {
            SubGrid sg;
            Grid grid = OneSubGrid(out sg);
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            sg.Add(new LargeCustomerDefinition { name = "K2" }, false);
            var consumer = new Consumer { Code = "C1", OriginalPosition = new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992), largeCustomerDefinition = sg.largeCustomerDefinitions[1] };
            sg.Add(consumer, false);

            InAssetsWindow(grid, (form, field) =>
            {
                ((DataGridView)field("dgvConsumers")).Rows[0].Selected = true;
                ((CheckBox)field("chkConsumerDefinition")).Checked = true;
                Click(form, "btnApplyBulkConsumer_Click");
                Assert.Same(sg.largeCustomerDefinitions[0], consumer.largeCustomerDefinition);
            });
        }

        static void ApplyBulkFlowsSaveAndOpen()
        {
            SubGrid sg;
            Grid grid = OneSubGrid(out sg);
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            sg.Add(new DebietProfile { name = "Flow A" }, false);
            ModelCalculationTests.Consumer(sg, "C1", ModelCalculationTests.At(0, 0), 10);
            Station compressor = ModelCalculationTests.Station(sg, "K1", ModelCalculationTests.At(500, 0), 0.1);
            compressor.qmax.m3h = 0;
            compressor.qmin.m3h = -10;
            var pc = new ProfileConsumer(ModelCalculationTests.At(900, 0)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] };
            sg.Add(pc, false);
            ModelCalculationTests.Station(sg, "S1", ModelCalculationTests.At(1300, 0), 0.1);
            var supplier = new ProfileConsumer(ModelCalculationTests.At(1700, 0)) { Code = "L1", Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] };
            supplier.PeakConsumption.m3h = -10;
            sg.Add(supplier, false);
            // calculated flows of 100 m3/h (supplied and compressed flows are negative)
            sg.Consumers[0].Qcalc.m3h = pc.Qcalc.m3h = sg.Stations[1].calculatedCapacity.m3h = 100;
            compressor.calculatedCapacity.m3h = supplier.Qcalc.m3h = -100;

            InAssetsWindow(grid, (form, field) =>
            {
                ((DataGridView)field("dgvConsumers")).Rows[0].Selected = true;
                ((CheckBox)field("chkConsumerQ")).Checked = true;
                ((TextBox)field("edtConsumerQ")).Text = "0.02";
                Click(form, "btnApplyBulkConsumer_Click");
                ((DataGridView)field("dgvCompressors")).Rows[0].Selected = true;
                ((CheckBox)field("chkCompressorMaxCapacity")).Checked = true;
                ((TextBox)field("CompressorMaxCapacityField")).Text = "0.5";
                Click(form, "uxApplyCompressorBulk_Click");
                ((DataGridView)field("dgvProfileConsumers")).Rows[0].Selected = true;
                ((CheckBox)field("chkProfileConsumerPeak")).Checked = true;
                ((TextBox)field("edtProfileConsumerPeak")).Text = "0.01";
                ((CheckBox)field("chkProfileConsumerSYC")).Checked = true;
                ((TextBox)field("edtProfileConsumerSYC")).Text = "1000";
                Click(form, "btnApplyBulkProfileConsumer_Click");
                ((DataGridView)field("dgvStations")).Rows[0].Selected = true;
                ((CheckBox)field("chkStationQmax")).Checked = true;
                ((TextBox)field("edtStationQmax")).Text = "0.5";
                Click(form, "btnApplyBulkStation_Click");
                ((DataGridView)field("dgvSuppliers")).Rows[0].Selected = true;
                ((CheckBox)field("chkSupplierAnnualSupply")).Checked = true;
                ((TextBox)field("SupplierAnnualSupplyField")).Text = "1000";
                Click(form, "uxApplySupplierBulk_Click");
                // each tab's totals line gives the chosen row's calculated flow in kW too, and shows
                // the whole line (it was cut after its first words)
                foreach (Label totals in new[] { "lblConsumerTotals", "lblCompressorTotals", "lblProfileConsumerTotals", "lblStationTotals", "lblSupplierTotals" }.Select(name => (Label)field(name)))
                {
                    Assert.Equal(100 * sg.selectedGas.Hi / 3.6, double.Parse(Regex.Match(totals.Text, @"\(([^ ]+) kW\)$").Groups[1].Value), 0);
                    Assert.True(totals.Width >= totals.PreferredWidth, totals.Text);
                    Assert.Matches(@"^\d+ [a-z ]+, [a-z ]+ \d[\d,]* (m\u00b3/h|kW)(, annual \d[\d,]* (m\u00b3/y|kWh/y))?, calculated \d[\d,]* m\u00b3/h \(\d[\d,]* kW\)$", totals.Text);
                }
            });
            Func<SubGrid, double[]> flows = s => new[] {
                s.Consumers[0].q.m3h, s.Consumers[0].Q_E, s.Stations[0].qmin.m3h, s.Stations[0].Qmin_E,
                s.ProfileConsumers[0].PeakConsumption.m3h, s.ProfileConsumers[0].Peak_E, s.ProfileConsumers[0].syc.m3y, s.ProfileConsumers[0].SYC_E,
                s.Stations[1].qmax.m3h, s.Stations[1].Qmax_E, s.ProfileConsumers[1].syc.m3y, s.ProfileConsumers[1].SYC_E };
            double[] set = flows(sg);

            // File > Save, then File > Open
            double[] read = flows(ModelFileTests.SavedAndOpened(grid, out _).SubGrids.Single());
            Assert.Equal(set.Select(v => v.ToString("G12")), read.Select(v => v.ToString("G12")));
        }

        static void ConvertSmallCustomers()
        {
            SubGrid sg;
            Grid grid = OneSubGrid(out sg);
            sg.Add(new DebietProfile { name = "Flow A" }, false);
            var pipe = new Pipeline { Parent = sg, material = new MaterialDiameter { name = "PE 110", materialFamily = new MaterialFamily { name = "PE" } } };
            foreach (double x in new[] { 0, 300, 600 })
                pipe.AddCoordinate(ModelCalculationTests.At(x, 0));
            var definition = new SmallCustomerDefinition { name = "W1" };
            definition.qmax.m3h = 2;
            pipe.AddSmallCustomer(new SmallCustomer { smallCustomerDefinition = definition, count = 2 });
            sg.Pipelines.Add(pipe);

            InAssetsWindow(grid, (form, field) =>
            {
                ((DataGridView)field("dgvPipelines")).Rows[0].Selected = true;
                Click(form, "btnConvertLC_Click");
            });
            Assert.Equal(new[] { 200.0, 400.0 }, sg.ProfileConsumers.Select(pc => Math.Round(pc.OriginalPosition.X)));
        }

        static void ApplyBulkProfileConsumerDefinition()
        {
            SubGrid sg;
            Grid grid = OneSubGrid(out sg);
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            var consumer = new ProfileConsumer(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0] };
            var supplier = new ProfileConsumer(new GeoPointD(9, 0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "S1", Cdef = sg.largeCustomerDefinitions[0] };
            supplier.PeakConsumption.m3h = -10;
            sg.Add(consumer, false);
            sg.Add(supplier, false);

            InAssetsWindow(grid, (form, field) =>
            {
                ((DataGridView)field("dgvProfileConsumers")).Rows[0].Selected = true;
                ((CheckBox)field("chkProfileConsumerDefinition")).Checked = true;
                Click(form, "btnApplyBulkProfileConsumer_Click");
                ((DataGridView)field("dgvSuppliers")).Rows[0].Selected = true;
                ((CheckBox)field("chkSupplierConsumerDef")).Checked = true;
                Click(form, "uxApplySupplierBulk_Click");
                Assert.Same(grid.LCdefProfileConsumer, consumer.Cdef);
                Assert.Same(grid.LCdefProfileConsumer, supplier.Cdef);
            });
        }
    }
}
