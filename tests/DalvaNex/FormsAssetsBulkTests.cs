using System;
using System.Reflection;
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

        static void ApplyBulkPipeline()
        {
            var grid = new Grid();
            var sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(sg);
            grid.ActiveSubGrid = sg;
            var pipe = new Pipeline { Parent = sg, material = new MaterialDiameter { name = "PE 110", materialFamily = new MaterialFamily { name = "PE" } }, year = 1970 };
            pipe.AddCoordinate(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992));
            pipe.AddCoordinate(new GeoPointD(300, 400, Conversion.eCoordinateSystem.EPSG28992));
            sg.Pipelines.Add(pipe);

            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            Func<object, string, object> field = (o, name) => typeof(AssetsForm).GetField(name, flags).GetValue(o);
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                ViewInterface.FitView();
                typeof(Form1).GetMethod("ViewAssetsForm", flags).Invoke(main, null);
                AssetsForm form = AssetsForm.GetInstance(main);
                try
                {
                    // the button lies on its page, where it was laid out
                    var page = (TabPage)field(form, "tabPage1");
                    var apply = (Button)field(form, "btnApplyBulkPipeline");
                    Assert.True(apply.Left < page.ClientSize.Width && apply.Top < page.ClientSize.Height, apply.Bounds + " off " + page.ClientSize);

                    ((DataGridView)field(form, "dgvPipelines")).Rows[0].Selected = true;
                    ((CheckBox)field(form, "chkPipelineYear")).Checked = true;
                    ((TextBox)field(form, "edtPipelineYear")).Text = "1995";
                    typeof(AssetsForm).GetMethod("btnApplyBulkPipeline_Click", flags).Invoke(form, new object[] { apply, EventArgs.Empty });
                    Assert.Equal(1995, pipe.year);
                }
                finally
                {
                    form.Close();
                }
            }
        }

        static void ApplyBulkConsumerDefinition()
        {
            var grid = new Grid();
            var sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(sg);
            grid.ActiveSubGrid = sg;
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            sg.Add(new LargeCustomerDefinition { name = "K2" }, false);
            var consumer = new Consumer { Code = "C1", OriginalPosition = new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992), largeCustomerDefinition = sg.largeCustomerDefinitions[1] };
            sg.Add(consumer, false);

            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            Func<object, string, object> field = (o, name) => typeof(AssetsForm).GetField(name, flags).GetValue(o);
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                typeof(Form1).GetMethod("ViewAssetsForm", flags).Invoke(main, null);
                AssetsForm form = AssetsForm.GetInstance(main);
                try
                {
                    ((DataGridView)field(form, "dgvConsumers")).Rows[0].Selected = true;
                    ((CheckBox)field(form, "chkConsumerDefinition")).Checked = true;
                    typeof(AssetsForm).GetMethod("btnApplyBulkConsumer_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.Same(sg.largeCustomerDefinitions[0], consumer.largeCustomerDefinition);
                }
                finally
                {
                    form.Close();
                }
            }
        }

        static void ApplyBulkProfileConsumerDefinition()
        {
            var grid = new Grid();
            var sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(sg);
            grid.ActiveSubGrid = sg;
            sg.Add(new LargeCustomerDefinition { name = "K1" }, false);
            var consumer = new ProfileConsumer(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0] };
            var supplier = new ProfileConsumer(new GeoPointD(9, 0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "S1", Cdef = sg.largeCustomerDefinitions[0] };
            supplier.PeakConsumption.m3h = -10;
            sg.Add(consumer, false);
            sg.Add(supplier, false);

            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            Func<object, string, object> field = (o, name) => typeof(AssetsForm).GetField(name, flags).GetValue(o);
            using (var main = new Form1())
            {
                ViewInterface.MyGrid = grid;
                typeof(Form1).GetMethod("ViewAssetsForm", flags).Invoke(main, null);
                AssetsForm form = AssetsForm.GetInstance(main);
                try
                {
                    ((DataGridView)field(form, "dgvProfileConsumers")).Rows[0].Selected = true;
                    ((CheckBox)field(form, "chkProfileConsumerDefinition")).Checked = true;
                    typeof(AssetsForm).GetMethod("btnApplyBulkProfileConsumer_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                    ((DataGridView)field(form, "dgvSuppliers")).Rows[0].Selected = true;
                    ((CheckBox)field(form, "chkSupplierConsumerDef")).Checked = true;
                    typeof(AssetsForm).GetMethod("uxApplySupplierBulk_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.Same(grid.LCdefProfileConsumer, consumer.Cdef);
                    Assert.Same(grid.LCdefProfileConsumer, supplier.Cdef);
                }
                finally
                {
                    form.Close();
                }
            }
        }
    }
}
