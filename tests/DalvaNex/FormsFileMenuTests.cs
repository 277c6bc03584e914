using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The File menu of the main window.
    /// </summary>
    [Collection("Windows")]
    public class FormsFileMenuTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void ClosedGridLeavesAnEmptyGridThatCountsAsUnchanged()
        {
            using (var form = new Form1())
            {
                // A grid as opening a file leaves it: its hash is stored, so it counts as unchanged.
                SubGrid sg;
                ViewInterface.MyGrid = ModelCalculationTests.SmallGrid(out sg);
                typeof(Form1).GetField("calculatedHash", Private).SetValue(form, GridTools.GetHashOfGrid(ViewInterface.MyGrid));

                typeof(Form1).GetMethod("closeToolStripMenuItem_Click", Private).Invoke(form, new object[] { form, EventArgs.Empty });

                // The next open asks to save only a changed grid; the empty one after Close is not.
                Assert.Empty(ViewInterface.MyGrid.SubGrids);
                Assert.False((bool)typeof(Form1).GetMethod("IsGridChanged", Private).Invoke(form, null));
            }
        }

        /// <summary>
        /// File > New on a changed grid that has no file: Yes to saving it, then Cancel in Save As
        /// keeps the grid.
        /// </summary>
        [Fact]
        public void CancelledSaveAsAfterYesKeepsTheChangedGrid()
        {
            using (var form = new Form1())
            using (var timer = new Timer { Interval = 50 })
            {
                SubGrid sg;
                var grid = ModelCalculationTests.SmallGrid(out sg);
                ViewInterface.MyGrid = grid;
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        Button yes = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes");
                        if (yes != null) yes.PerformClick(); else dialog.Close();
                    }
                };
                timer.Start();
                typeof(Form1).GetMethod("newToolStripMenuItem_Click", Private).Invoke(form, new object[] { form, EventArgs.Empty });
                timer.Stop();

                Assert.Same(grid, ViewInterface.MyGrid);
                Assert.Single(grid.SubGrids);
            }
        }

        /// <summary>
        /// File > Open reads the grid file into the window, and its log window shows each step in
        /// full (its label kept the width of an empty text, so only a letter showed), the count of
        /// the validation as the lines read (it called them messages).
        /// </summary>
        [Fact]
        public void OpenedGridFileIsReadAndItsStepsShowInFull()
        {
            SubGrid sg;
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            new XMLExport(file, ModelCalculationTests.SmallGrid(out sg), false);
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;
            var cut = new System.Collections.Generic.List<string>();
            var shown = new System.Collections.Generic.HashSet<string>();
            using (var form = new Form1())
            using (var timer = new Timer { Interval = 10 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Label step in Application.OpenForms.OfType<XMLLogForm>().SelectMany(f => f.Controls.OfType<Label>()))
                    {
                        shown.Add(step.Text);
                        if (step.Width < step.PreferredWidth) cut.Add(step.Text);
                    }
                };
                timer.Start();
                typeof(Form1).GetMethod("DoImport", Private).Invoke(form, new object[] { false, new[] { file } });
                timer.Stop();
                Form1.mainXMLfile?.Close();
                Form1.mainXMLfile = null;
                int lines = System.IO.File.ReadAllLines(file).Length;
                System.IO.File.Delete(file);

                Assert.Equal(sg.Pipelines.Count, ViewInterface.MyGrid.SubGrids.Single().Pipelines.Count);
                Assert.Empty(cut);
                Assert.Contains(lines + " lines read", shown);
            }
        }

        [Fact]
        public void GridFileDraggedOntoTheWindowIsAcceptedAsMonoDeliversIt()
        {
            using (var form = new Form1())
            {
                // Mono's X11 drop offers the file list and the name of the first file as a string.
                var data = new DataObject();
                data.SetData(DataFormats.FileDrop, new[] { "/data/net.xml" });
                data.SetData("FileName", "/data/net.xml");
                var drag = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
                typeof(Form1).GetMethod("Form1_DragEnter", Private).Invoke(form, new object[] { form, drag });
                Assert.Equal(DragDropEffects.All, drag.Effect);

                // Any other file is refused.
                data.SetData(DataFormats.FileDrop, new[] { "/data/net.pdf" });
                data.SetData("FileName", "/data/net.pdf");
                typeof(Form1).GetMethod("Form1_DragEnter", Private).Invoke(form, new object[] { form, drag });
                Assert.Equal(DragDropEffects.None, drag.Effect);
            }
        }
        /// <summary>
        /// Ctrl+O, the shortcut that File > Open shows, asks first whether to close the open grid
        /// as Open does (it went straight to the file dialog and read the file into that grid).
        /// </summary>
        [Fact]
        public void CtrlOAsksToCloseTheOpenGridAsOpenDoes()
        {
            using (var form = new Form1())
            using (var timer = new Timer { Interval = 50 })
            {
                SubGrid sg;
                ViewInterface.MyGrid = ModelCalculationTests.SmallGrid(out sg);
                typeof(Form1).GetField("calculatedHash", Private).SetValue(form, GridTools.GetHashOfGrid(ViewInterface.MyGrid));
                bool asked = false;
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        Button no = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "No");
                        asked |= no != null;
                        if (no != null) no.PerformClick(); else dialog.Close();
                    }
                };
                timer.Start();
                typeof(Form1).GetMethod("Form1_KeyUp", Private).Invoke(form, new object[] { form, new KeyEventArgs(Keys.Control | Keys.O) });
                timer.Stop();

                Assert.True(asked);
            }
        }
    }
}
