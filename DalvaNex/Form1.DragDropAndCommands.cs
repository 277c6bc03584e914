/*
 * Holds the main form's handlers for drawing the placement toolbar icons, drag-and-drop, theme
 * menus, keyboard shortcuts, closing, fence files and the capacity calculation. Most handlers
 * change state on the shared ViewInterface (grid, fence, themes, legends) and then call
 * ViewInterface.Paint so the map shows the change. Drag-and-drop either moves a dragged Workplan
 * to the drop point or passes dropped files to OpenFiles. The quick calculation runs CapacityWork
 * on a worker thread while the UI thread keeps pumping messages, and reports the integer
 * CalcResult that the worker leaves behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using ConversionLibrary;
using DalvaNex.GeoObjects;
using DalvaNex.GridViewForms;
using DalvaNex.Properties;
using EGIS.ShapeFileLib;

namespace DalvaNex
{
    public partial class Form1 : Form
    {
        #region Paint Buttons
        /// <summary>
        /// Renders an icon for a placement button into a new bitmap the size of the button,
        /// choosing the shape by the button's Tag string. Each shape is stroked in black and then
        /// again over the same path in its item color at the same width. A null Tag falls through
        /// to the default case and leaves a blank image.
        /// </summary>
        private void DrawButton_Paint(ToolStripButton tsb)
        {
            Rectangle rect = new Rectangle(new Point(0, 0), tsb.Size);
            // Shrinks the drawing area by 20% of each dimension on every side. For a 24x24 button,
            // (int)(-4.8) is -4, so rect becomes X=4, Y=4, 16x16.
            rect.Inflate((int) (-rect.Width*.2), (int) (-rect.Height*.2));

            // Corners in the order top-left, bottom-right, top-right, bottom-left, so drawing them
            // as a polygon gives two triangles that cross in the middle (the valve shape).
            Point[] points = new Point[4];
            points[0] = rect.Location;
            points[1] = new Point(rect.X + rect.Width, rect.Y + rect.Height);
            points[2] = new Point(rect.X + rect.Width, rect.Y);
            points[3] = new Point(rect.X, rect.Y + rect.Height);

            // Upward-pointing triangle with its apex at the top center, used for the height node
            // icon.
            PointF[] p = new PointF[3];
            p[0] = new PointF(rect.X, rect.Y + rect.Height);
            p[1] = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
            p[2] = new PointF(rect.X + .5f*rect.Width, rect.Y);

            // Five-sided outline: left middle, top center, right middle, bottom right, bottom
            // left, forming a rectangle with a pointed roof, shared by the consumer, profile
            // consumer and supplier icons.
            Point[] consumer = new Point[5];
            consumer[0] = new Point(rect.X, rect.Y + (int) (.5*rect.Height));
            consumer[1] = new Point(rect.X + (int) (.5*rect.Width), rect.Y);
            consumer[2] = new Point(rect.X + rect.Width, rect.Y + (int) (.5*rect.Height));
            consumer[3] = new Point(rect.X + rect.Width, rect.Y + rect.Height);
            consumer[4] = new Point(rect.X, rect.Y + rect.Height);

            Image img = new Bitmap(tsb.Width, tsb.Height);
            Graphics g = Graphics.FromImage(img);
            String tag = (String) tsb.Tag;
            Pen p1 = new Pen(Color.Black, 2);
            Brush b = new SolidBrush(Color.AliceBlue);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            switch (tag)
            {
                case "pipe":
                    g.DrawLine(p1, new Point(rect.Bottom, rect.Right), new Point(rect.Top, rect.Left));
                    // The pipe icon takes the color of the active subgrid when there is one, so it
                    // has to be redrawn whenever the active subgrid changes.
                    if (ViewInterface.ActiveSubgrid != null)
                    {
                        p1 = new Pen(ViewInterface.ActiveSubgrid.color, 2);
                    }
                    g.DrawLine(p1, new Point(rect.Bottom, rect.Right), new Point(rect.Top, rect.Left));

                    b = new SolidBrush(p1.Color);
                    break;

                case "station":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawRectangle(p1, rect);
                    p1 = new Pen(DrawSettings.Instance.StationOpenColor, 2);
                    g.DrawRectangle(p1, rect);

                    b = new SolidBrush(p1.Color);
                    break;

                case "compressor":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawRectangle(p1, rect);
                    p1 = new Pen(Color.OrangeRed, 2);
                    g.DrawRectangle(p1, rect);

                    b = new SolidBrush(p1.Color);
                    break;

                case "valve":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawPolygon(p1, points);
                    p1 = new Pen(DrawSettings.Instance.ValveOpenColor, 2);
                    g.DrawPolygon(p1, points);
                    break;

                case "consumer":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawPolygon(p1, consumer);

                    b = new SolidBrush(p1.Color);
                    // The consumer shape is filled as well as outlined, first in black and then in
                    // the configured consumer color, unlike the profile consumer and supplier
                    // shapes, which are only outlined.
                    g.FillPolygon(b, consumer);

                    p1 = new Pen(DrawSettings.Instance.ConsumerColor, 2);
                    g.DrawPolygon(p1, consumer);

                    b = new SolidBrush(p1.Color);
                    g.FillPolygon(b, consumer);
                    break;

                case "profileconsumer":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawPolygon(p1, consumer);
                    p1 = new Pen(DrawSettings.Instance.ProfileConsumerColor, 2);
                    g.DrawPolygon(p1, consumer);
                    break;

                case "supplier":
                    p1 = new Pen(Color.Black, 2);
                    g.DrawPolygon(p1, consumer);
                    p1 = new Pen(Color.OrangeRed, 2);
                    g.DrawPolygon(p1, consumer);
                    break;

                case "heightnode":
                    p1 = new Pen(DrawSettings.Instance.HeightNodeColor, 2);
                    g.DrawPolygon(p1, p);

                    b = new SolidBrush(p1.Color);
                    g.FillPolygon(b, p);
                    break;

                default:
                    p1 = new Pen(Color.Black);
                    b = new SolidBrush(p1.Color);
                    break;
            }

            p1.Dispose();
            b.Dispose();

            // The button keeps the bitmap as its image, so the bitmap is not disposed here.
            tsb.Image = img;
        }

        /// <summary>
        /// Regenerates all eight placement icons. It has to run again after any change to the
        /// DrawSettings colors or to the active subgrid, because the icons are baked bitmaps.
        /// </summary>
        private void PaintButtons()
        {
            DrawButton_Paint(placePipeToolStripButton);
            DrawButton_Paint(placeStationToolStripButton);
            DrawButton_Paint(placeCompressorToolStripButton);
            DrawButton_Paint(placeValveToolStripButton);
            DrawButton_Paint(placeConsumerToolStripButton);
            DrawButton_Paint(placeProfileConsumerToolStripButton);
            DrawButton_Paint(placeSupplierToolStripButton);
            DrawButton_Paint(placeHeightNodeToolStripButton);
        }

        #endregion

        private void pictureBox1_ClientSizeChanged(object sender, EventArgs e)
        {
            ViewInterface.Paint();
        }

        private void tiCountTime_Tick(object sender, EventArgs e)
        {
            // Shows elapsed time as minutes and two-digit seconds, e.g. 65 seconds gives Minutes 1
            // and Seconds 5, shown as "1:05".
            tsslCoor.Text = string.Format("{0:#0}:{1:00}", timecount.Elapsed.Minutes, timecount.Elapsed.Seconds);
        }

        private void Form1_DragOver(object sender, DragEventArgs e)
        {
            // Runs the same check as DragEnter, so the allowed effect is worked out again on every
            // mouse move during the drag.
            Form1_DragEnter(sender, e);
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // The new Workplan is only used for its runtime type, which is the format key under
            // which a Workplan dragged inside the program is stored.
            var wp = new Workplan();
            if (e.Data.GetData(wp.GetType()) != null)
            {
                // Drag is binnen de tool
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                string[] files;
                if (CheckDragDropFilename(out files, e))
                {
                    e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Always fills filenames from the FileDrop data, even when it returns false. It returns
        /// true only when Copy is allowed, a "FileName" entry is present whose first element is a
        /// string, and at least one dropped path ends in .iuf, .xml or .irene, compared
        /// case-insensitively. For example, ["a.XML", "b.txt"] returns true, and both paths are
        /// then handed on.
        /// </summary>
        protected bool CheckDragDropFilename(out string[] filenames, DragEventArgs e)
        {
            var b = false;

            filenames = (string[]) e.Data.GetData(DataFormats.FileDrop);

            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // The "as Array" cast yields null when the entry is missing or is not an array,
                // which leaves the string case below as the only other way to pass.
                var fileDropObject = e.Data.GetData("FileName") as Array;
                // Mono's X11 drop gives the name as a plain string instead of in an array.
                if (e.Data.GetData("FileName") is string fileName)
                    fileDropObject = new[] { fileName };
                if (fileDropObject != null)
                {
                    if (fileDropObject.GetValue(0) is String)
                    {
                        // The fileName is a valid string type                         
                        foreach (var f in filenames)
                        {
                            var ext = Path.GetExtension(f).ToLower();
                            if ((ext == ".iuf") || (ext == ".xml") || (ext == ".irene"))
                            {
                                b = true;
                            }
                        }
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Opens the assets window only when the grid has at least one subgrid. It connects the
        /// window's handlers to CalculationStarted and CalculationStopped and hands it the live
        /// SubGrids collection.
        /// </summary>
        private void ViewAssetsForm()
        {
            if (ViewInterface.MyGrid.SubGrids.Count > 0)
            {
                AssetsForm form = AssetsForm.GetInstance(this);
                form.StartPosition = FormStartPosition.Manual;

                var myScreen = Screen.FromControl(this);
                // Picks the first screen that is not the one showing this form, and falls back to
                // the same screen on a single-monitor setup. The window is then placed 120 pixels
                // in from the top-left of that screen's working area.
                var otherScreen = Screen.AllScreens.FirstOrDefault(s => !s.Equals(myScreen));
                otherScreen = otherScreen ?? myScreen;

                // Display on other screen if present
                form.Location = new Point(otherScreen.WorkingArea.Left + 120, otherScreen.WorkingArea.Top + 120);


                form.subGrids = ViewInterface.MyGrid.SubGrids;
                CalculationStarted += form.calculatingStarted;
                CalculationStopped += form.calculatingStopped;
                form.Show();
            }
        }

        /// <summary>
        /// Toggles the selection button. The fence counts as valid exactly when the button ends up
        /// checked, and the fence is always marked closed.
        /// </summary>
        private void selectieOpheffenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbSelectieOpheffen.Checked = !tsbSelectieOpheffen.Checked;
            selectieOpheffenToolStripMenuItem.Checked = tsbSelectieOpheffen.Checked;
            ViewInterface.FenceValid = tsbSelectieOpheffen.Checked;
            ViewInterface.FenceClosed = true;
            ViewInterface.PropertiesDialogsHide();
            EnableMenus(true);
            toggleMode();
            ViewInterface.Paint();
        }

        /// <summary>
        /// Turns the selection on only when the fence has more than two points, the fewest that can
        /// enclose an area. With two or fewer points nothing changes, not even the check marks.
        /// </summary>
        private void selectionActivate()
        {
            if (ViewInterface.Fence.Count() > 2)
            {
                ViewInterface.FenceValid = true;
                tsbSelectieOpheffen.Checked = true;
                selectieOpheffenToolStripMenuItem.Checked = tsbSelectieOpheffen.Checked;
                EnableMenus(true);
                toggleMode();
                ViewInterface.Paint();
            }
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            var wp = new Workplan();

            // Converts the drop point from screen coordinates to picture-box client coordinates,
            // then to world coordinates, and wraps it as a point in the display coordinate system.
            // It is computed before the branch but only used for a dragged Workplan.
            var gp =
                new GeoPointD(
                    ViewInterface.ToWorldCoordinates(
                        (PointD) pictureBox1.PointToClient(new Point(e.X, e.Y))),
                    Conversion.DisplayCoordinateSystem);

            if (e.Data.GetData(wp.GetType()) != null)
            {
                // Drag is binnen de tool
                wp = (Workplan) e.Data.GetData(wp.GetType());
                // Moves the dragged Workplan by setting its position to the drop point. Only a
                // repaint follows, no import.
                wp.OriginalPosition = gp;
                ViewInterface.Paint();
            }
            else
            {
                string[] files;
                if (CheckDragDropFilename(out files, e))
                {
                    // The environment is refreshed only when OpenFiles reports success, so a
                    // failed import leaves the views as they were.
                    if (OpenFiles(files, false, null))
                    {
                        UpdateEnvironmentAfterImport(false);
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
        }

        // Handel clicked toolstripmenu hier af
        private void theme_Click(object sender, EventArgs e)
        {
            // The cursor from before is restored in the finally block, so every early return and
            // any exception still resets it.
            var cur = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                var tsmi = sender as ToolStripMenuItem;
                if (tsmi == null)
                {
                    return;
                }
                // A menu item whose Tag is null makes GetType throw here, which the finally block
                // does not catch. Only items tagged with a Theme get past this check.
                if (tsmi.Tag.GetType() != typeof(Theme))
                {
                    return;
                }

                var th = (Theme) tsmi.Tag;
                var state = tsmi.Checked ? Theme.eState.Active : Theme.eState.Inactive;

                // Returns the resulting state. The click has already flipped the check mark
                // (CheckOnClick), so when the state equals the mark from before the click,
                // nothing changed and no redraw is needed.
                var thState = ViewInterface.SetThemeState(th.ThemeCategory, state);
                if (!tsmi.Checked == thState)
                {
                    return;
                }

                // Check marks of all items in the same drop-down are reset from each Theme's
                // State, so they show the state after SetThemeState and not only the clicked
                // item's.
                SetCheckForActiveThemes(tsmi.OwnerItem as ToolStripDropDownButton);

                // Theme categories are grouped in blocks of 20 by their integer value, and n picks
                // the group: 0 pipes, 1 stations, 2 the Knoop legend, 3 consumers. For example, a
                // category value of 45 gives n = 2.
                var n = (int) th.ThemeCategory/20;
                // When the theme was switched off, the group's "None" theme is shown and given to
                // the legend in its place.
                if (thState == false)
                {
                    if (n == 0)
                    {
                        th = ViewInterface.ThemeByIdx(Theme.eThemeCategory.LNone);
                    }
                    if (n == 1)
                    {
                        th = ViewInterface.ThemeByIdx(Theme.eThemeCategory.SNone);
                    }
                    if (n == 2)
                    {
                        th = ViewInterface.ThemeByIdx(Theme.eThemeCategory.ENone);
                    }
                    if (n == 3)
                    {
                        th = ViewInterface.ThemeByIdx(Theme.eThemeCategory.CNone);
                    }
                }
                // Limits are recomputed when they are marked invalid, or when both are zero, which
                // is taken as never having been set.
                if ((!th.ValidLimits) || (th.MinValue == 0 && th.MaxValue == 0))
                {
                    ViewInterface.ResetLimits(th);
                }

                ViewInterface.UpdateTheme(th);
                if (n == 0)
                {
                    ViewInterface.PipeLegenda.th = th;
                }
                if (n == 1)
                {
                    ViewInterface.StationLegenda.th = th;
                }
                if (n == 2)
                {
                    ViewInterface.KnoopLegenda.th = th;
                }
                if (n == 3)
                {
                    ViewInterface.ConsumeLegenda.th = th;
                }

                // All four legends are invalidated, not only the changed one, so each redraws
                // against the current theme state.
                ViewInterface.PipeLegenda.Invalidate();
                ViewInterface.StationLegenda.Invalidate();
                ViewInterface.KnoopLegenda.Invalidate();
                ViewInterface.ConsumeLegenda.Invalidate();
                ViewInterface.Paint();
            }
            finally
            {
                Cursor = cur;
            }
        }

        private static void SetCheckForActiveThemes(ToolStripDropDownButton parent)
        {
            if (parent != null)
            {
                foreach (var o in parent.DropDownItems)
                {
                    var toolStripMenuItem = o as ToolStripMenuItem;
                    if (toolStripMenuItem != null)
                    {
                        var thm = toolStripMenuItem.Tag as Theme;
                        if (thm != null)
                        {
                            toolStripMenuItem.Checked = (thm.State == Theme.eState.Active);
                        }
                    }
                }
            }
        }

        private void toolstripmenuitem_CheckedChanged(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem) sender;
            if (tsmi.Checked)
            {
                // The drop-down's caption follows whichever item is checked, which shows the
                // selected theme on the button itself.
                tsmi.OwnerItem.Text = tsmi.Text;
            }
        }

        private void removeResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clicking the items through PerformClick runs the full theme_Click path, including
            // legend and repaint. Flow direction is clicked only while it is shown, because each
            // click toggles it.
            themeLNoneToolStripMenuItem.PerformClick();
            theme40ToolStripMenuItem.PerformClick();
            theme20ToolStripMenuItem.PerformClick();
            if (ViewInterface.ShowFlowDirection)
            {
                flowDirectionPToolStripMenuItem.PerformClick();
            }
        }

        private void samenvoegenDeelnettenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The log is written only if the log directory exists. File.CreateText overwrites any
            // earlier log of the same name, and a null writer is passed to the join dialog when
            // there is no directory.
            String path = Directories.Instance.LogDir;
            StreamWriter sw = null;
            if (Directory.Exists(path))
            {
                sw = File.CreateText(path + "\\" + LogName);
                sw.WriteLine(DateTime.Now + " " + Messages.Form012);
            }
            try
            {
                var join = new JoinSubGrids
                    {Owner = this, _grid = ViewInterface.MyGrid, _log = sw};
                join.ShowDialog();
            }
            finally
            {
                // The end marker is written and the file closed even if the join dialog throws.
                if (sw != null)
                {
                    sw.WriteLine(DateTime.Now + " " + Messages.Form015);
                    sw.Close();
                }
            }
            // Joining can add or remove subgrids, so the active-net combo box is rebuilt
            // afterwards. The status bar counts the active subgrid, which may now hold more.
            SynchronizeActiveNetComboBox();
            UpdateStatus();

            ViewInterface.Paint();
        }

        private void toolTipToolStripButton_Click(object sender, EventArgs e)
        {
            ViewInterface.ToolTipMode = toolTipToolStripButton.Checked;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsaved changes are detected by comparing a hash of the current grid with
            // calculatedHash. An empty grid is never asked about.
            if (ViewInterface.MyGrid.SubGrids.Count > 0)
            {
                String tmp = GridTools.GetHashOfGrid(ViewInterface.MyGrid);
                if (tmp != calculatedHash)
                {
                    DialogResult dialresult =
                        MessageBox.Show(new Form {TopMost = true},
                            Messages.Form138, Messages.MessageboxCaptionSave,
                            MessageBoxButtons.YesNoCancel);
                    // Cancel stops the close only when the user started it. For other close
                    // reasons, such as a system shutdown, the form still closes.
                    if ((e.CloseReason == CloseReason.UserClosing) && (dialresult == DialogResult.Cancel))
                    {
                        e.Cancel = true;
                    }
                    if (dialresult == DialogResult.Yes)
                    {
                        // With a known main file, Yes exports through an XMLExport built on the
                        // grid. Without one, the user gets Save As, and cancelling that also keeps
                        // a user-started close open.
                        if (mainXMLfile != null)
                        {
                            var x = new XMLExport(ViewInterface.MyGrid, true);
                        }
                        else if (SaveFileAs() == false && e.CloseReason == CloseReason.UserClosing)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            // The map-mode handler is detached only when the close goes ahead. Toolstrip locations
            // and user settings are saved in both cases.
            if (!e.Cancel)
            {
                BackgroundOptions.Instance.MapModeChanged -= MapModeOptionChanged;
            }
            SaveToolStripLocations();
            SaveUserSettings();
        }

        private void showPipeResultsToolStripDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            // Only the LLooptijd and LVoeding items are gated, enabled by the license for the
            // active subgrid's pipeline count. The other listed categories are left alone. Every
            // tagged item is cast to Theme, so any other Tag type throws.
            foreach (var o1 in showPipeResultsToolStripDropDownButton.DropDownItems)
            {
                if (o1 is ToolStripMenuItem)
                {
                    var tsmi = (ToolStripMenuItem) o1;
                    if (tsmi.Tag != null)
                    {
                        var th = (Theme) tsmi.Tag;
                        switch (th.ThemeCategory)
                        {
                            case Theme.eThemeCategory.LNone:
                                break;
                            case Theme.eThemeCategory.LMaterial:
                                break;
                            case Theme.eThemeCategory.LDiameters:
                                break;
                            case Theme.eThemeCategory.LSpeed:
                                break;
                            case Theme.eThemeCategory.LSpeedFlow:
                                break;
                            case Theme.eThemeCategory.LFlowSpeed:
                                break;
                            case Theme.eThemeCategory.LPressure:
                                break;
                            case Theme.eThemeCategory.LDrukGradient:
                                break;
                            case Theme.eThemeCategory.LFlow:
                                break;
                            case Theme.eThemeCategory.LState:
                                break;
                            case Theme.eThemeCategory.LCML:
                                break;
                            case Theme.eThemeCategory.LML:
                                break;
                            case Theme.eThemeCategory.LAge:
                                break;
                            case Theme.eThemeCategory.LDesignDifference:
                                break;
                            case Theme.eThemeCategory.LLooptijd:
                                tsmi.Enabled =
                                    License.Instance.IsGreenEnabled(ViewInterface.ActiveSubgrid.Pipelines.Count());
                                // A theme that is checked but no longer licensed is unchecked, so
                                // a disabled item cannot stay selected.
                                if (tsmi.Checked && !tsmi.Enabled)
                                {
                                    tsmi.Checked = false;
                                }
                                break;
                            case Theme.eThemeCategory.LVoeding:
                                tsmi.Enabled =
                                    License.Instance.IsGreenEnabled(ViewInterface.ActiveSubgrid.Pipelines.Count());
                                if (tsmi.Checked && !tsmi.Enabled)
                                {
                                    tsmi.Checked = false;
                                }
                                break;
                        }
                    }
                }
            }
        }

        private void bedrijfsinstellingenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dia = new CompanySettingsForm())
            {
                dia.Owner = this;
                dia.ShowDialog();
                // The company settings can change the DrawSettings colors, so the toolbar icons
                // are redrawn after the dialog closes.
                PaintButtons();
            }
        }

        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            // With Ctrl held: C copies the map image, O imports, S saves, Y redoes, and Z undoes
            // or redoes when Shift is also held.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        CopyImageToClipboard();
                        break;

                    case Keys.O:
                        importToolStripMenuItem_Click(sender, EventArgs.Empty);
                        break;

                    case Keys.S:
                        saveXmlToolStripMenuItem_Click(sender, EventArgs.Empty);
                        break;

                    case Keys.Y:
                        redo_Click(sender, EventArgs.Empty);
                        break;

                    case Keys.Z:
                        if (e.Shift)
                        {
                            redo_Click(sender, EventArgs.Empty);
                            break;
                        }
                        undo_Click(sender, EventArgs.Empty);
                        break;
                }
            }
        }

        private void CopyImageToClipboard()
        {
            // Renders the picture box, including whatever was last painted on it, into a bitmap of
            // its own size, then replaces the clipboard contents with that bitmap.
            var pic = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            pictureBox1.DrawToBitmap(pic, new Rectangle(new Point(0, 0), pic.Size));
            Clipboard.Clear();
            Clipboard.SetImage(pic);
        }

        /// <summary>
        /// Runs on the worker thread started by btnQuickCalculate_Click. It receives the log
        /// writer, which may be null, as its argument. CalcResult starts at -1 so that an aborted
        /// run reads as stopped. The first failed check sets 4, 5 or 6 and stops. Otherwise the
        /// calculation's own return code is stored.
        /// </summary>
        private void CapacityWork(object o)
        {
            var _log = o as StreamWriter;

            CalcResult = -1;
            //Eerst alle Regelafsluiterstanden omzetten naar de juiste Kv
            if (!ViewInterface.MyGrid.CheckRegulatorValvePositionFlowTables(_log))
            {
                CalcResult = 4;
                return;
            }

            // Daarna de leidinginlaatdrukken controleren
            if (!ViewInterface.MyGrid.CheckStationInletPressures(_log))
            {
                CalcResult = 5;
                return;
            }

            // Controleren of de diameters van alle leidingen wel in de gewenste eenheden staat
            if (!ViewInterface.MyGrid.CheckPipelineMaterialDiameters(_log))
            {
                CalcResult = 6;
                return;
            }

            // Dan de berekeningsresultaten wegschrijven
            CalcResult = ViewInterface.MyGrid.BasicCapacityCalculation(_log);
        }

        private void btnQuickCalculate_Click(object sender, EventArgs e)
        {
            // Start and stop notifications always come in pairs. Every branch below, including the
            // abort and the early returns, ends with calculatingStopped.
            calculatingStarted(sender, e);

            btnQuickCalculate.Image = Resources.Stop;

            // While a run is in progress, the message loop below lets this handler be entered
            // again. That second entry finds the thread running, aborts it and sets CalcResult
            // back to -1.
            if ((t != null) && (t.ThreadState == ThreadState.Running))
            {
                t.Abort();
                btnQuickCalculate.Checked = false;
                btnQuickCalculate.Image = Resources.Run;
                CalcResult = -1;

                calculatingStopped(sender, e);

                UpdateStatus();
            }
            else
            {
                if (ViewInterface.MyGrid.SubGrids.Count <= 0)
                {
                    btnQuickCalculate.Checked = false;
                    btnQuickCalculate.Image = Resources.Run;

                    calculatingStopped(sender, e);

                    UpdateStatus();
                    return;
                }
                if (ViewInterface.ActiveSubgrid == null)
                {
                    btnQuickCalculate.Checked = false;
                    btnQuickCalculate.Image = Resources.Run;

                    calculatingStopped(sender, e);

                    UpdateStatus();
                    return;
                }
                try
                {
                    // Throws a LicenseException when the network size is not allowed, which skips
                    // the run and goes to the catch block below.
                    License.Instance.CanStartCapacityCalculation(ViewInterface.ActiveSubgrid.Pipelines.Count,
                        ViewInterface.ActiveSubgrid.Stations.Count, ViewInterface.MyGrid.SubGrids.Count);

                    String path = Directories.Instance.LogDir;
                    StreamWriter sw = null;
                    // The log file is created only if the directory exists and the current Windows
                    // user has write-data rights on it. Otherwise the run goes ahead without a
                    // log.
                    if (Directory.Exists(path) &&
                        FileTools.CheckAccess(WindowsIdentity.GetCurrent(), path, FileSystemRights.WriteData))
                    {
                        sw = File.CreateText(path + "\\" + LogName);
                        sw.WriteLine(DateTime.Now + " " + Messages.Form012);
                    }

                    t = new Thread(CapacityWork);
                    // The worker thread gets the UI culture of the starting thread, so messages
                    // written from the worker use the same language as the form.
                    t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; //use UI culture of starting thread
                    tiCountTime.Enabled = true;
                    timecount.Reset();
                    // Calling the tick handler straight after the reset shows "0:00" at once
                    // instead of waiting for the first timer tick.
                    tiCountTime_Tick(null, null);
                    timecount.Start();
                    try
                    {
                        t.Start(sw);

                        // The UI thread spins here, pumping messages with Application.DoEvents, so
                        // the form stays responsive and the button can be clicked again to stop.
                        // Join then returns at once, because the thread is already dead.
                        while (t.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        t.Join();
                    }
                    finally
                    {
                        // Limits, themes and the map are refreshed even when the run was aborted
                        // or the worker threw, so partial results are shown consistently.
                        ViewInterface.ResetActiveLimits();
                        ViewInterface.UpdateActiveThemes();
                        ViewInterface.Paint();

                        tiCountTime.Enabled = false;
                        timecount.Stop();
                        tiCountTime_Tick(null, null);
                        // The status text is the final elapsed time plus a space. The cases below
                        // either append to it or replace it with an error message.
                        tsslCoor.Text += " ";

                        switch (CalcResult)
                        {
                            case -1:
                                tsslCoor.Text += Messages.CalculateCapacityForm02;
                                break;

                            case 0:
                                // On success the tick is shown again, which overwrites the
                                // trailing space and leaves only the elapsed time.
                                tiCountTime_Tick(null, null);
                                break;

                            case 1:
                                tsslCoor.Text = Messages.CalculateCapacityForm03;
                                MessageBox.Show(Messages.CalculateCapacityForm03, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            case 2:
                                tsslCoor.Text = Messages.CalculateCapacityForm04;
                                MessageBox.Show(Messages.CalculateCapacityForm04, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            case 3:
                                tsslCoor.Text = Messages.CalculateCapacityForm05;
                                MessageBox.Show(Messages.CalculateCapacityForm05, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            case 4:
                                tsslCoor.Text = Messages.CalculateCapacityForm25;
                                MessageBox.Show(Messages.License01, Messages.MessageboxCaptionError, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                                break;

                            case 5:
                                tsslCoor.Text = Messages.CalculateCapacityForm28;
                                MessageBox.Show(Messages.CalculateCapacityForm28, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            case 6:
                                tsslCoor.Text = Messages.CalculateCapacityForm29;
                                MessageBox.Show(Messages.CalculateCapacityForm29, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            case 7:
                                tsslCoor.Text = Messages.CalculateCapacityForm31;
                                MessageBox.Show(Messages.CalculateCapacityForm31, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;

                            default:
                                // Any code outside -1 to 7 shows a generic message with the number
                                // filled into the status text.
                                tsslCoor.Text = String.Format(Messages.CalculateCapacityForm30, CalcResult);
                                MessageBox.Show(Messages.CalculateCapacityForm30, Messages.MessageboxCaptionError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                break;
                        }
                        if (sw != null)
                        {
                            // The log ends with the final status text, so the outcome is recorded
                            // next to the calculation output.
                            sw.WriteLine(tsslCoor.Text);
                            sw.WriteLine(DateTime.Now + " " + Messages.Form015);
                            sw.Close();
                        }
                    }
                }
                catch (LicenseException ex)
                {
                    MessageBox.Show(ex.Message, Messages.License01, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                finally
                {
                    btnQuickCalculate.Image = Resources.Run;
                    btnQuickCalculate.Checked = false;
                    calculatingStopped(sender, e);
                    UpdateStatus();
                }
            }
        }

        private void FenceSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The suggested fence file name is the main file's name without its extension, with
            // "fence" as the default extension.
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(MainXMLFileName);
            saveFileDialog1.DefaultExt = "fence";
            saveFileDialog1.Filter = Messages.FileDialog06;
            saveFileDialog1.FilterIndex = 1;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                XMLExport.SaveTrailXML(saveFileDialog1.FileName, ViewInterface.Fence);
            }
        }

        private void FenceImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = Messages.FileDialog10 + "|" + Messages.FileDialog01 + "|" +
                                     Messages.FileDialog06;
            // FilterIndex counts from 1, so this preselects the third entry of the combined filter
            // string.
            openFileDialog1.FilterIndex = 3;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // ReadTrail is called before the fence is cleared. If it throws, the old fence
                    // stays as it was, and selectionActivate below checks that old fence again.
                    IList<GeoPointD> list = XmlImport.ReadTrail(openFileDialog1.FileName);
                    ViewInterface.Fence.Clear();
                    ViewInterface.Fence.AddRange(list);
                    // Each imported point is converted to the display coordinate system, the
                    // system the mouse and drop handlers use for fence points.
                    ViewInterface.Fence =
                        ViewInterface.Fence.ConvertAll(gp => gp.ToCS(Conversion.DisplayCoordinateSystem));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                selectionActivate();
            }
        }

        private void btnShowMarkedObjects_Click(object sender, EventArgs e)
        {
            ViewInterface.MarkObjects = btnShowMarkedObjects.Checked;
            // The button is set from the property read back, so it shows the value ViewInterface
            // actually kept.
            btnShowMarkedObjects.Checked = ViewInterface.MarkObjects;
            ViewInterface.Paint();
        }

        private void switchPressureUnit_ButtonClick(object sender, EventArgs e)
        {
            Pressure.ePressureUnit prevunit = ViewOptions.Instance.PressureUnits;
            // The checked item marks the unit to switch to, not the current one. Choosing it makes
            // it the current unit and unchecks it, and the item for the previous unit becomes
            // checked. With units A (current) and B checked, one click sets B and checks A, and
            // the next click sets A again.
            foreach (ToolStripMenuItem item in switchPressureUnit.DropDown.Items)
            {
                if (item.Checked)
                {
                    ViewOptions.Instance.PressureUnits = (Pressure.ePressureUnit) item.Tag;
                    item.Checked = false;
                    switchPressureUnit.Text = item.Name;
                }
                if (prevunit == (Pressure.ePressureUnit) item.Tag)
                {
                    item.Checked = true;
                }
            }

            ViewInterface.RefreshThemes();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancel in the save prompt keeps the current grid. Any other answer resets the
            // environment and the title.
            if (SaveChanges() == DialogResult.Cancel)
            {
                return;
            }

            InitializeEnvironment();
            UpdateTitle();
        }

        private void CopyScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyImageToClipboard();
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsslCoor)
            {
                // Each click clears the coordinate text and flips ShowDegrees between degree
                // display and the other coordinate display.
                tsslCoor.Text = string.Empty;
                ShowDegrees ^= true;
            }
        }

        private void financeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frmfinance = new frmFinance {MyGrid = ViewInterface.MyGrid})
            {
                frmfinance.ShowDialog();
            }
        }

        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a middle-button double-click fits the view to the grid. Other buttons are
            // ignored here.
            if (e.Button == MouseButtons.Middle)
            {
                ViewInterface.FitView();
            }
        }

        private void stationsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            using (var frm = new frmStationCapacity {MyGrid = ViewInterface.MyGrid})
            {
                frm.ShowDialog();
            }
        }
    }
}
