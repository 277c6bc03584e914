using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.DetailForms;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that open windows run alone: Mono's drawing libraries are not safe to use from
    /// parallel test threads.
    /// </summary>
    [CollectionDefinition("Windows", DisableParallelization = true)]
    public class WindowsCollection
    {
    }

    /// <summary>
    /// The main window and the windows and controls written for it: Form1 builds its menus and
    /// tool strips, a detail dialog writes what is entered into its object, the map colour menu
    /// keeps one choice, the company settings keep their default gas, and the GreenPlus particle
    /// film is written as a GIF.
    /// </summary>
    [Collection("Windows")]
    public class FormsMainWindowTests
    {
        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void MainWindowHasItsMenusToolStripsAndCalculationChoices()
        {
            using (var form = new Form1())
            {
                Assert.Equal(new[] { "&File", "&Calculate", "&Analyze", "C&ollections", "&Extra", "&Help" },
                             form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));

                var container = Field<ToolStripContainer>(form, "toolStripContainer1");
                Assert.Equal(6, container.TopToolStripPanel.Controls.OfType<ToolStrip>().Count());

                // The calculation items choose their form by Tag, "1" to "9", one each.
                var calculate = Field<ToolStripMenuItem>(form, "calculateToolStripMenuItem");
                var tags = calculate.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Tag as string).Where(t => t != null).OrderBy(t => t);
                Assert.Equal(Enumerable.Range(1, 9).Select(i => i.ToString()), tags);

                // Every theme item carries its theme, which the theme and legend handlers read.
                var pipes = Field<ToolStripDropDownButton>(form, "showPipeResultsToolStripDropDownButton");
                Assert.All(pipes.DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.CheckOnClick && i.Name.StartsWith("th")),
                           i => Assert.IsType<Theme>(i.Tag));
            }
        }

        /// <summary>
        /// The pressure unit button switches the unit and stays on its toolbar with the new unit's
        /// name (under Mono the strip kept its size, so 'bar' after 'Pa' went to the overflow).
        /// </summary>
        [Fact]
        public void PressureUnitButtonSwitchesTheUnitAndStaysOnItsToolbar()
        {
            var unit = ViewOptions.Instance.PressureUnits;
            using (var form = new Form1())
            {
                form.Show();
                var button = Field<ToolStripSplitButton>(form, "switchPressureUnit");
                // its click, as on a toolbar that a grid has enabled
                typeof(Form1).GetMethod("switchPressureUnit_ButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                             .Invoke(form, new object[] { button, System.EventArgs.Empty });
                Application.DoEvents();
                Assert.NotEqual(unit, ViewOptions.Instance.PressureUnits);
                Assert.Equal(ViewOptions.Instance.PressureUnits.ToString(), button.Text);
                Assert.Equal(ToolStripItemPlacement.Main, button.Placement);
            }
            ViewOptions.Instance.PressureUnits = unit;
        }

        [Fact]
        public void ThemeChosenInTheResultMenuBecomesActiveAndGoesToTheLegend()
        {
            using (var form = new Form1())
            {
                var diameter = Field<ToolStripMenuItem>(form, "theme11ToolStripMenuItem");
                Assert.Same(ViewInterface.ThemeByIdx(Theme.eThemeCategory.LDiameters), diameter.Tag);
                // A click flips the check mark first (CheckOnClick), then runs the handler.
                diameter.Checked = true;
                typeof(Form1).GetMethod("theme_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                             .Invoke(form, new object[] { diameter, System.EventArgs.Empty });
                Assert.Same(diameter.Tag, ViewInterface.ActivePipeTheme());
                Assert.Same(diameter.Tag, ViewInterface.PipeLegenda.th);

                // an upper limit typed in the legend and confirmed with Enter becomes the theme's
                // (Mono's Validate did nothing, so it waited for the focus to leave the box)
                form.Show();
                Legenda legend = ViewInterface.PipeLegenda;
                legend.Show();
                var upper = (TextBox)legend.Controls.Find("txtUpperLimit", true).Single();
                upper.Focus();
                upper.Text = "321";
                typeof(Legenda).GetMethod("txtUpperLimit_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                               .Invoke(legend, new object[] { upper, new KeyEventArgs(Keys.Return) });
                Assert.Equal(321, ((Theme)diameter.Tag).MaxValue);
                legend.Hide();
            }
        }

        /// <summary>
        /// A click in zoom-in mode enlarges the map by one step and the Zoom out button shrinks it
        /// back: 100 pixels span a fifth less of the world, then as much as before.
        /// </summary>
        [Fact]
        public void ZoomInClickEnlargesTheMapAndZoomOutShrinksItBack()
        {
            using (var form = new Form1())
            {
                SubGrid sg;
                ViewInterface.MyGrid = ModelCalculationTests.SmallGrid(out sg);
                ViewInterface.FitView();
                double metres = ViewInterface.ToWorld(100.0);
                System.Action<string, System.EventArgs> call = (name, e) =>
                    typeof(Form1).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { form, e });

                call("zoomInToolStripButton_Click", System.EventArgs.Empty);
                var click = new MouseEventArgs(MouseButtons.Left, 1, 200, 150, 0);
                call("pictureBox1_MouseDown", click);
                call("pictureBox1_MouseUp", click);
                Assert.Equal(metres / 1.2, ViewInterface.ToWorld(100.0), 3);

                call("zoomOutToolStripButton_Click", System.EventArgs.Empty);
                Assert.Equal(metres, ViewInterface.ToWorld(100.0), 3);
                ViewInterface.MouseMode = ViewInterface.eMouseMode.select;
            }
        }

        [Fact]
        public void PipelineDialogWritesWhatIsEnteredIntoThePipeline()
        {
            var grid = new Grid();
            var sg = new SubGrid { NomPresId = "100 mbar" };
            grid.Add(sg);
            var pe = new MaterialDiameter { name = "PE 110", materialFamily = new MaterialFamily { name = "PE" } };
            var steel = new MaterialDiameter { name = "St 100", materialFamily = new MaterialFamily { name = "St" } };
            sg.Add(pe, false);
            sg.Add(steel, false);
            var pipe = new Pipeline { Parent = sg, material = pe };
            pipe.AddCoordinate(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992));
            pipe.AddCoordinate(new GeoPointD(300, 400, Conversion.eCoordinateSystem.EPSG28992));

            using (var owner = new Form())
            using (var dialog = PipelineDetail.GetInstance(pipe, owner))
            using (var timer = new Timer { Interval = 50 })
            {
                var boxes = dialog.Controls.OfType<TableLayoutPanel>().Single().Controls;
                var ok = dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK");
                // Filled in and confirmed once shown, as when a new pipe is drawn (a modal dialog);
                // a length that is no number is refused, and the dialog stays open for a second try.
                dialog.Shown += (s, e) =>
                {
                    boxes.OfType<TextBox>().First().Text = "Main street";
                    boxes.OfType<ComboBox>().First().SelectedItem = steel;
                    boxes.OfType<TextBox>().Last().Text = "abc";
                    timer.Start();
                    ok.PerformClick();
                };
                bool retried = false;
                timer.Tick += (s, e) =>
                {
                    // The refusal's message is closed, then the length mended and confirmed.
                    Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != dialog);
                    if (message != null)
                        message.Close();
                    else if (!retried)
                    {
                        retried = true;
                        boxes.OfType<TextBox>().Last().Text = (123.5).ToString();
                        ok.PerformClick();
                    }
                    else
                        dialog.Close();
                };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog(owner));
            }
            Assert.Equal("Main street", pipe.Name);
            Assert.Same(steel, pipe.material);
            Assert.Equal(123.5, pipe.length.GetValueInUnit(ViewOptions.Instance.LengthUnits), 6);
        }

        [Fact]
        public void MapColourChosenInTheBackgroundMenuIsTheOneTickedAndUsed()
        {
            using (var form = new Form1())
            {
                var grey = Field<ToolStripRadioButtonMenuItem>(form, "tsrbGreyScaleMap");
                grey.PerformClick();
                Assert.Equal(DynamicMap.MapColor.GreyScale, ViewInterface.PreferedColor);
                Assert.Equal(new[] { grey }, grey.Owner.Items.OfType<ToolStripMenuItem>().Where(i => i.Checked));
                // Clicking the chosen item again keeps it chosen.
                grey.PerformClick();
                Assert.True(grey.Checked);
            }
        }

        /// <summary>
        /// A lock and a density set on the default gas tab of the company settings are written with
        /// the calculation settings: the settings opened again show them and the options lock the
        /// density (both went to a gas that was dropped, so the lock came back unticked and the
        /// density was lost).
        /// </summary>
        [Fact]
        public void DefaultGasLockAndDensitySetInCompanySettingsAreKept()
        {
            // the company settings in a folder of the test's own (Settings is internal to the program)
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(Form1).Assembly.GetType("DalvaNex.Properties.Settings").GetProperty("Default").GetValue(null);
            object companyDir = settings["CompanySettings"], density = settings["GasDefault_Density"];
            string dir = Path.Combine(Path.GetTempPath(), "dnx-company-" + System.Guid.NewGuid().ToString("N"));
            settings["CompanySettings"] = dir;
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            try
            {
                using (var form = new CompanySettingsForm())
                {
                    form.Show();
                    Control box = form.Controls.Find("dichtheidTextBox", true).Single();
                    // on the default gas tab, chosen
                    ((TabControl)box.Parent.Parent).SelectedTab = (TabPage)box.Parent;
                    ((CheckBox)form.Controls.Find("checkBoxReadOnlyDefaultGasDensity", true).Single()).Checked = true;
                    box.Text = (0.9).ToString();
                    box.DataBindings[0].WriteValue();
                    // what OK does for the calculation settings (the whole of it also writes the folders)
                    typeof(CompanySettingsForm).GetMethod("UpdateCapacitySettings", flags).Invoke(form, null);
                    var options = (BindingSource)typeof(CompanySettingsForm).GetField("capacityOptionsBindingSource", flags).GetValue(form);
                    ((CapacityOptions)options.DataSource).SaveToFile();
                }
                using (var form = new CompanySettingsForm())
                {
                    Assert.True(((CheckBox)form.Controls.Find("checkBoxReadOnlyDefaultGasDensity", true).Single()).Checked);
                    Assert.Equal((0.9).ToString(), form.Controls.Find("dichtheidTextBox", true).Single().Text);
                }
                using (var options = new OptionsForm(new Grid()))
                    Assert.False(options.Controls.Find("dichtheidTextBox", true).Single().Enabled);
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
                // The settings opened again saved them with the test's folder.
                settings["CompanySettings"] = companyDir;
                settings["GasDefault_Density"] = density;
                settings.Save();
            }
        }

        /// <summary>
        /// The first row of the Markings window as it opens, and a row the user starts by ticking
        /// Favourite, have the defaults, Use ticked, Pipeline and red, and the started row keeps its
        /// tick (Mono raises no DefaultValuesNeeded and shows no values in the new row, so its edits
        /// began from none: on opening, the first row became a record unticked and without an object).
        /// </summary>
        [Fact]
        public void MarkingRowStartedByTheUserGetsTheDefaults()
        {
            using (var form = new Form1())
            {
                form.Show();
                typeof(Form1).GetMethod("markeringenToolStripMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                             .Invoke(form, new object[] { form, System.EventArgs.Empty });
                var queries = Field<frmMarkQueries>(form, "dynamicQueriesForm").Controls.OfType<DataGridView>().Single();
                DataGridViewRow first = queries.Rows[0];
                Assert.Equal(new object[] { true, "Pipeline" }, new[] { first.Cells[0].Value, first.Cells[1].Value });
                Assert.Equal(Color.Red, first.Cells[3].Style.BackColor);
                // the user ticks Favourite in the new row
                queries.CurrentCell = queries.Rows[queries.NewRowIndex].Cells[4];
                DataGridViewRow row = queries.CurrentRow;
                queries.BeginEdit(true);
                ((DataGridViewCheckBoxCell)queries.CurrentCell).EditingCellFormattedValue = true;
                queries.NotifyCurrentCellDirty(true);
                queries.EndEdit();
                Assert.Equal(new object[] { true, "Pipeline", true }, new[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[4].Value });
                Assert.Equal(Color.Red, row.Cells[3].Style.BackColor);
            }
        }

        [Fact]
        public void ParticleFilmIsWrittenAsAGifOfOneFullLoop()
        {
            string file = Path.GetTempFileName();
            using (var main = new Form1())
            using (var form = new frmGreenPlus { MyGrid = ViewInterface.MyGrid, Owner = main })
            {
                T Get<T>(string name) => (T)typeof(frmGreenPlus).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                // A film of two steps, at its last one; the export was chosen (btnProduceGIF_Click).
                var particle = new GreenPlus.Particle { Locations = new GreenPlus.PTLocation[2] };
                Get<BindingSource>("greenPlus_SettingsPTBindingSource").DataSource = new GreenPlus.SettingsPT { Particles = new ConcurrentBag<GreenPlus.Particle> { particle }, Tsim = 1 };
                Get<SaveFileDialog>("saveGIFDialog").FileName = file;
                Get<Button>("btnProduceGIF").Enabled = false;
                // The first wrap of the loop starts the GIF, the second writes it.
                for (int i = 0; i < 3; i++)
                    typeof(frmGreenPlus).GetMethod("tmrDisplayLoop_Tick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { null, System.EventArgs.Empty });
                Assert.True(Get<Button>("btnProduceGIF").Enabled);
            }
            using (var gif = Image.FromFile(file))
                Assert.Equal(2, gif.GetFrameCount(FrameDimension.Time));
            File.Delete(file);
        }
    }
}
