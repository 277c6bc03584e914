using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.DetailForms;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editing objects on the map: a pipe lengthened by clicks, and a detail dialog.
    /// </summary>
    [Collection("Windows")]
    public class FormsEditTests
    {
        /// <summary>
        /// "Add length" scales the stored length by the drawn length: a pipe of 100 m drawn 80
        /// long and drawn on to 120 is 150 m (it was set to 0).
        /// </summary>
        [Fact]
        public void AddedLengthScalesTheStoredLength()
        {
            using (new Form1())
            {
                var sg = new SubGrid { NomPresId = "100 mbar" };
                ViewInterface.MyGrid.Add(sg);
                var cs = Conversion.DisplayCoordinateSystem;
                var pipe = new Pipeline { Parent = sg };
                pipe.AddCoordinate(new GeoPointD(0, 0, cs));
                pipe.AddCoordinate(new GeoPointD(80, 0, cs));
                pipe.length.m = 100;
                sg.Add(pipe, true);

                // As the map's add-length mode calls DrawInterface (internal): the pipe's end
                // is picked, a click adds a point, a right click ends.
                Type draw = typeof(Form1).Assembly.GetType("DalvaNex.DrawInterface");
                var dgType = draw.GetProperty("DgType");
                dgType.SetValue(null, Enum.Parse(dgType.PropertyType, "Pipeline"));
                draw.GetMethod("AddLengthPipe").Invoke(null, new object[] { pipe, new GeoPointD(80, 0, cs) });
                ViewInterface.MouseMode = ViewInterface.eMouseMode.addLengthPipe;
                draw.GetMethod("UpdateCoordinate").Invoke(null, new object[] { new PointD(120, 0), sg });
                draw.GetMethod("EndDigitizing").Invoke(null, new object[] { sg });

                Assert.Equal(150, pipe.length.m, 6);
                ViewInterface.MouseMode = ViewInterface.eMouseMode.select;
                ViewInterface.MyGrid.SubGrids.Remove(sg);
            }
        }

        /// <summary>
        /// A supplier placed on the map and confirmed as its dialog opens gets the subgrid's first
        /// flow profile, which the export of the grid file reads; the annual supply typed in the
        /// dialog is read back from the file as typed (it came back 8760 times larger).
        /// </summary>
        [Fact]
        public void PlacedSupplierHasAProfileTheExportWritesAndItsAnnualSupplyReadsBack()
        {
            var profile = new DebietProfile { name = "Flow A" };
            SubGrid sg = Placed<SupplierDetail>("NewSupplier", dialog => dialog.Controls.Find("sycTextBox", true).Single(), "50000",
                subGrid => subGrid.Add(profile, false));

            Assert.Same(profile, sg.ProfileConsumers.Single().Profile);
            string xml;
            Grid read = ModelFileTests.SavedAndOpened(sg.Parent, out xml);
            Assert.Contains("<ProfileIdx>", xml);
            Assert.Equal(-50000, read.SubGrids.Single().ProfileConsumers.Single().syc.m3y, 6);
        }

        /// <summary>
        /// A consumer placed on the map with a flow typed in its dialog, with flow units and with
        /// energy units chosen, reads back from the file as set: the dialog took kW for m3/h and
        /// m3/h for kW, so a flow came back (3.6/Hi)² times the one set.
        /// </summary>
        [Fact]
        public void PlacedConsumerFlowTypedInItsDialogReadsBack()
        {
            FormsAssetsBulkTests.InFlowAndEnergyUnits(() =>
            {
                SubGrid sg = Placed<ConsumerDetail>("NewNodeConsumer", dialog => dialog.Controls.Find("field_q", true).Single(), "25",
                    subGrid => subGrid.Add(new LargeCustomerDefinition { name = "K1" }, false));

                Consumer set = sg.Consumers.Single(), read = ModelFileTests.SavedAndOpened(sg.Parent, out _).SubGrids.Single().Consumers.Single();
                Assert.Equal(new[] { set.q.m3h, set.Q_E }.Select(v => v.ToString("G12")), new[] { read.q.m3h, read.Q_E }.Select(v => v.ToString("G12")));
            });
        }

        /// <summary>
        /// A compressor placed on the map with the capacity typed beside its dialog's "Maximum
        /// capacity" is a compressor, as the Assets window's maximum capacity makes one: the
        /// caption stood beside the field of the other capacity, so it became a station.
        /// </summary>
        [Fact]
        public void PlacedCompressorWithItsMaximumCapacityIsACompressor()
        {
            SubGrid sg = Placed<CompressorDetail>("NewCompressor", dialog =>
            {
                // the field beside the caption
                Control caption = dialog.Controls.Find("qminLabel", true).Concat(dialog.Controls.Find("qmaxLabel", true))
                    .Single(c => c.Text.StartsWith("Maximum capacity"));
                return caption.Parent.Controls.OfType<TextBox>().Single(t => Math.Abs(t.Top - caption.Top) < 10);
            }, "500");

            Assert.True(sg.Stations.Single().IsCompressor());
        }

        /// <summary>
        /// Places an object on a subgrid of its own through DrawInterface's placing method, as the map
        /// does with the main window shown, and gives the subgrid: in the object's dialog, text is typed
        /// into the field that field finds and OK is clicked; another dialog (a message) is closed.
        /// </summary>
        static SubGrid Placed<TDialog>(string placing, Func<Form, Control> field, string text, Action<SubGrid> prepare = null) where TDialog : Form
        {
            using (var form = new Form1())
            using (var timer = new Timer { Interval = 50 })
            {
                var sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
                new Grid().Add(sg);
                prepare?.Invoke(sg);
                // The dialog takes the main window, the first open form, as its owner.
                form.Show();
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        if (dialog is TDialog)
                        {
                            // typed, then OK is clicked: the box loses the focus and writes its value
                            Control box = field(dialog), ok = dialog.Controls.Find("buttonOk", true).Single();
                            box.Focus();
                            box.Text = text;
                            ok.Focus();
                            ((Button)ok).PerformClick();
                        }
                        else dialog.Close();
                };
                timer.Start();
                typeof(Form1).Assembly.GetType("DalvaNex.DrawInterface").GetMethod(placing)
                    .Invoke(null, new object[] { new GeoPointD(1000, 2000, Conversion.DisplayCoordinateSystem), sg });
                return sg;
            }
        }

        /// <summary>
        /// The dialogs of a grid's objects show their captions whole in the widest units of the
        /// options (mbar, m³/h), with flow and with energy units: their .resx gave the calculated
        /// values, the N-1 capacity, the annual consumption and the supplier's maximum pressure
        /// labels the width of a shorter text.
        /// </summary>
        [Fact]
        public void DetailDialogsShowTheirLabelsWhole()
        {
            ViewOptions opt = ViewOptions.Instance;
            var units = Tuple.Create(opt.PressureUnits, opt.FlowUnits);
            opt.PressureUnits = Pressure.ePressureUnit.mbar;
            opt.FlowUnits = Flow.eFlowUnit.m3h;
            try
            {
                FormsAssetsBulkTests.InFlowAndEnergyUnits(() =>
                {
                    using (var form = new Form1())
                    {
                        SubGrid sg;
                        ModelCalculationTests.SmallGrid(out sg);
                        sg.Add(new DebietProfile { name = "Flow A" }, false);
                        Station compressor = ModelCalculationTests.Station(sg, "K1", ModelCalculationTests.At(500, 0), 0.1);
                        compressor.qmax.m3h = 0;
                        compressor.qmin.m3h = -10;
                        var pc = new ProfileConsumer(ModelCalculationTests.At(900, 0)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] };
                        var supplier = new ProfileConsumer(ModelCalculationTests.At(1700, 0)) { Code = "L1", Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] };
                        supplier.PeakConsumption.m3h = -10;
                        sg.Add(pc, false);
                        sg.Add(supplier, false);
                        form.Show();
                        foreach (Func<Form> open in new Func<Form>[] {
                            () => ConsumerDetail.GetInstance(sg.Consumers[0], form), () => StationDetail.GetInstance(sg.Stations[0], form),
                            () => CompressorDetail.GetInstance(compressor, form), () => ProfileConsumerDetail.GetInstance(pc, form),
                            () => SupplierDetail.GetInstance(supplier, form) })
                            using (Form dialog = open())
                            {
                                dialog.Show();
                                var controls = new Stack<Control>(new Control[] { dialog });
                                while (controls.Count > 0)
                                {
                                    Control c = controls.Pop();
                                    foreach (Control k in c.Controls) controls.Push(k);
                                    if (c is Label label)
                                        Assert.True(label.Width >= label.PreferredWidth, dialog.GetType().Name + "." + label.Name + ": '" + label.Text + "' cut short");
                                }
                                dialog.Close();
                            }
                    }
                });
            }
            finally
            {
                opt.PressureUnits = units.Item1;
                opt.FlowUnits = units.Item2;
            }
        }

        /// <summary>
        /// Undo after an object's dialog was confirmed puts the old value back: the map leaves an
        /// edit open on the selected object after the dialog's OK, and dropping the selection
        /// after the undo cancelled that edit, which wrote the dialog's value back.
        /// </summary>
        [Fact]
        public void UndoAfterADialogEditRestoresTheOldValue()
        {
            using (var form = new Form1())
            {
                UndoRedo.Instance.Clear();
                var sg = new SubGrid { NomPresId = "100 mbar" };
                ViewInterface.MyGrid.Add(sg);
                var node = new HeightNode { Parent = sg, OriginalPosition = new GeoPointD(1000, 2000, Conversion.DisplayCoordinateSystem) };
                node.height.m = 7.5;
                sg.Add(node, true);
                ViewInterface.SelectedItems.Add(node);
                ViewInterface.SelectionValid = true;

                using (HeightNodeDetail detail = HeightNodeDetail.GetInstance(node, form))
                {
                    detail.Show();
                    TableLayoutPanel fields = detail.Controls.OfType<TableLayoutPanel>().Single();
                    fields.Controls.OfType<TextBox>().Last().Text = "9";
                    detail.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }
                Assert.Equal(9, node.height.m);
                typeof(Form1).GetMethod("undo_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.Equal(7.5, node.height.m);
                UndoRedo.Instance.Clear();
                ViewInterface.MyGrid.SubGrids.Remove(sg);
            }
        }
    }
}
