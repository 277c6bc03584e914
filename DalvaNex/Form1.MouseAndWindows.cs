/*
 * Turns mouse input on pictureBox1 into map actions and opens the grid-settings dialogs and
 * calculation windows. What a mouse event does depends on the shared ViewInterface.MouseMode and
 * on the modifier keys. MouseDown records _ptStart, resets _ptEnd to the (-1,-1) sentinel and sets
 * _mouseDown. MouseMove uses those values for rubber-band rectangles, live panning, drag-and-drop,
 * snapping, tooltips and the coordinate readout. MouseUp finishes the gesture in MouseUpButtonLeft
 * or MouseUpButtonRight. Of the calculation windows, one is kept open at a time, except
 * frmStationCapacity. While a calculation runs, ViewInterface.IsBlocked makes MouseDown and
 * MouseUp ignore all input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalvaNex.IreneObjects;
using ExtensionMethods;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    public partial class Form1 : Form
    {
        #region [Picturbox Event Handlers]
        /// <summary>
        /// Runs on every pointer move. It updates the drag gesture, then snapping, then the tooltip
        /// and the temporary pipe line, and finally the coordinate text in the status bar.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            // Skips the whole handler when the position matches the last one handled, so repeated
            // events at the same pixel do no work.
            if (point.Equals(_prevPoint)){ return;}
            _prevPoint = point;
            if (_mouseDown)
            {
                //if left button down and screen to move than pan
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left && ModifierKeys == Keys.None && ViewInterface.MouseMode != ViewInterface.eMouseMode.pan)
                    ViewInterface.panning.EnablePanning(point);

                // Ctrl plus a drag in select mode starts drag-and-drop only after the pointer
                // leaves dragBoxFromMouseDown. That box is set in MouseDown and is empty unless
                // the selection was valid. The data is the world point of the mouse-down position,
                // not of the current one.
                if (ViewInterface.MouseMode == ViewInterface.eMouseMode.select &&
                    ModifierKeys == Keys.Control &&
                    dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    pictureBox1.DoDragDrop(new GeoPointD(ViewInterface.ToWorldCoordinates(ViewInterface._ptStart), DalvaNex.Conversion.DisplayCoordinateSystem),
                        DragDropEffects.Copy | DragDropEffects.Move);
                }
                else if (ViewInterface.MouseMode == ViewInterface.eMouseMode.zoom)
                {
                    // _ptEnd.X of -1 means no end point since MouseDown. Otherwise
                    // PaintTempRectangle runs once with the old end point before _ptEnd moves, and
                    // once more afterwards.
                    if (ViewInterface._ptEnd.X != -1)
                        ViewInterface.PaintTempRectangle();
                    // The bounds are strict, so a pointer at x or y of 0, or outside the box,
                    // leaves _ptEnd at its last inside position.
                    if (e.X < pictureBox1.Width && e.Y < pictureBox1.Height && e.X > 0 && e.Y > 0)
                        ViewInterface._ptEnd = new PointD(e.X, e.Y);
                    ViewInterface.PaintTempRectangle();
                }
                else if (ViewInterface.MouseMode == ViewInterface.eMouseMode.select && ModifierKeys == Keys.Shift)
                {
                    if (ViewInterface._ptEnd.X != -1)
                        ViewInterface.PaintTempRectangle();
                    if (e.X < pictureBox1.Width && e.Y < pictureBox1.Height && e.X > 0 && e.Y > 0)
                        ViewInterface._ptEnd = new PointD(e.X, e.Y);
                    ViewInterface.PaintTempRectangle();
                }
                else if (ViewInterface.MouseMode == ViewInterface.eMouseMode.pan && (e.X < pictureBox1.Width && e.Y < pictureBox1.Height) && e.X > 0 && e.Y > 0 )
                {
                    ViewInterface._ptEnd = new PointD(e.X, e.Y);
                    ViewInterface.PanWithoutHistory();
                }
            }
            // Snapping is applied in the placement and move modes, and while a polygon fence is
            // open with more than two vertices. It only happens when SnapMode is on.
            if (ViewInterface.MouseMode == ViewInterface.eMouseMode.addLengthPipe || placePipeToolStripButton.Checked ||
                placeStationToolStripButton.Checked || placeValveToolStripButton.Checked ||
                placeProfileConsumerToolStripButton.Checked || placeCompressorToolStripButton.Checked ||
                placeSupplierToolStripButton.Checked || placeConsumerToolStripButton.Checked ||
                placeHeightNodeToolStripButton.Checked ||
                ViewInterface.MouseMode == ViewInterface.eMouseMode.moveObject ||
                (!ViewInterface.FenceClosed && ViewInterface.Fence.Count > 2))
            {
                if (ViewInterface.SnapMode)
                    ViewInterface.Snap(point);
            }
            // The tooltip starts empty and is set on every move, so an empty string clears it
            // whenever nothing applies.
            string toolTip = "";
            if (ViewInterface.MouseMode == ViewInterface.eMouseMode.addLengthPipe || placePipeToolStripButton.Checked ||
                ViewInterface.MouseMode == ViewInterface.eMouseMode.drawBypass)
            {
                // While drawing a pipe, the length from the digitized pipe to the snapped pointer
                // is shown. A length of 0 m or less leaves the text empty.
                Length length = DrawInterface.PipeDrawingLength(new GeoPointD(ViewInterface.CurrentSnapPointWorld(point), 
                                                                    DalvaNex.Conversion.DisplayCoordinateSystem));
                if (length.m > 0)
                {
                    toolTip = length.ToString(Length.FormatWithUnit(ViewOptions.Instance.LengthUnits));
                }
            } 
            // In tooltip mode, an item found under the pointer replaces the pipe-length text.
            if(ViewInterface.ToolTipMode)
            {
                IToolTip itt = ViewInterface.GetToolTipItem(point);
                if (itt != null) { toolTip = itt.ToolTip(); }
            }
          tp.SetToolTip(pictureBox1, toolTip);
            if (ViewInterface.MouseMode == ViewInterface.eMouseMode.drawPipe ||
                ViewInterface.MouseMode == ViewInterface.eMouseMode.addLengthPipe ||
                ViewInterface.MouseMode == ViewInterface.eMouseMode.drawBypass)
            {
                // Between clicks of pipe digitizing, a temporary line is drawn from the last
                // digitized vertex to the pointer. The cast through Point gives _ptStart whole
                // pixel coordinates.
                if (DrawInterface.IsDigitizing && !_mouseDown)
                {
                    ViewInterface._ptStart = (PointD)(Point)ViewInterface.ToScreenCoordinates(DrawInterface.Pipe.Coordinates.Last().P);
                    ViewInterface.PaintTempLine(point);
                }
            }
            // Without mxWorld there is no world transform, so the coordinate readout is skipped.
            if (ViewInterface.mxWorld == null) return;
            GeoPointD cp = new GeoPointD(ViewInterface.ToWorldCoordinates(point), 
                Conversion.DisplayCoordinateSystem);
            // The readout is in WGS84 degrees when ShowDegrees is set, otherwise in the display
            // coordinate system.
            if (ShowDegrees)
            {
                tsslCoor.Text = Conversion.AsDegree(cp.ToCS(Conversion.eCoordinateSystem.WGS84).P);
            }
            else
            {
                tsslCoor.Text = Conversion.AsMeter(cp.ToCS(Conversion.DisplayCoordinateSystem).P);
            }
        }

        /// <summary>
        /// Wheel with no modifier zooms at the pointer, Ctrl pans vertically and Shift pans
        /// horizontally. Other modifier combinations do nothing.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ViewInterface.mxWorld == null) return;
            // Delta is 120 per notch. With 3 scroll lines, one notch up gives 120*3/120 = 3 and
            // two notches down give -6. Integer division makes a small delta of 30 give 90/120 =
            // 0.
            int clicks = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            // The wait cursor is shown only for the duration of the zoom or pan call, which runs
            // on the UI thread.
            Cursor = Cursors.WaitCursor;
            if (ModifierKeys == Keys.None)
                ViewInterface.Zoom(clicks,new PointD(e.X,e.Y));
            else if (ModifierKeys == Keys.Control)
                ViewInterface.PanWheelVertical(clicks);
            else if (ModifierKeys == Keys.Shift)
                ViewInterface.PanWheelHorizontal(clicks);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// A click lets the picture box take focus from then on, so later MouseEnter events also
        /// give it focus.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            ViewInterface.PictureBoxCanHaveFocus = true;
            pictureBox1.Focus();
        }
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (!ViewInterface.PictureBoxCanHaveFocus) return;
            pictureBox1.Focus();
        }
        /// <summary>
        /// Starts a gesture. It stores the start point, marks the end point as unset with (-1,-1)
        /// and prepares the pan box. In select mode it selects the items under the pointer right
        /// away.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // IsBlocked is set by calculatingStarted, so no gesture begins while a calculation
            // runs.
            if (ViewInterface.IsBlocked) return;
            _mouseDown = true;
            PointD point = new PointD(e.X, e.Y);
            ViewInterface._ptEnd = new PointD(-1, -1);
            ViewInterface._ptStart = point;
            ViewInterface.panning.UpdatePanBox(point);
            if (ViewInterface.MouseMode == ViewInterface.eMouseMode.select)
                ViewInterface.SelectedItems = ViewInterface.Select(e.Location);
            // The drag box is cleared first, so only a left button with Ctrl over a valid
            // selection arms drag-and-drop.
            dragBoxFromMouseDown = Rectangle.Empty;
            if (e.Button == MouseButtons.Left && ViewInterface.MouseMode == ViewInterface.eMouseMode.select && ModifierKeys == Keys.Control && ViewInterface.SelectionValid)
            {
                Size dragSize = SystemInformation.DragSize;
                // The box is centred on the click. With a DragSize of 4x4 at (100,50) it spans
                // (98,48) to (102,52).
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),e.Y - (dragSize.Height / 2)), dragSize);
            }
        }

        /// <summary>
        /// Ends a gesture. The shared gesture state is reset before the mxWorld check, so it is
        /// cleared even when no world is loaded.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (ViewInterface.IsBlocked) return;
            _mouseDown = false;
            ViewInterface.panning.ResetPanBox();
            dragBoxFromMouseDown = Rectangle.Empty;
            // A release outside the box leaves _ptEnd at the last value MouseMove stored, or
            // (-1,-1) if the pointer never moved inside the box.
            if (pictureBox1.ClientRectangle.Contains(e.Location))
                ViewInterface._ptEnd = e.Location;
            if (ViewInterface.mxWorld == null) return;
            // Any button other than the right one, the middle button included, takes the
            // left-button path.
            if(e.Button == MouseButtons.Right)
                MouseUpButtonRight(e);
            else
                MouseUpButtonLeft(e);
        }

        /// <summary>
        /// Finishes a left-button gesture according to MouseMode. It then syncs the clear-selection
        /// button and menu item with FenceValid and enables the menus.
        /// </summary>
        private void MouseUpButtonLeft(MouseEventArgs e)
        {
            switch (ViewInterface.MouseMode)
            {
                case ViewInterface.eMouseMode.select:
                    // Shift-drag builds a rectangular fence from _ptStart and _ptEnd, but only if
                    // they are more than 5 pixels apart.
                    if (ModifierKeys == Keys.Shift)
                    {
                        if (ViewInterface._ptStart.Distance(ViewInterface._ptEnd) > 5)
                        {
                            ViewInterface.RectangleFence();
                            ViewInterface.Paint();
                        }
                    }
                    else if (ModifierKeys == Keys.Alt)
                    {
                        if(ViewInterface.FenceClosed)
                        {
                            ViewInterface.Fence.Clear();
                            ViewInterface.FenceClosed = false;
                        }
                        ViewInterface.Fence.Add(new GeoPointD(ViewInterface.ToWorldCoordinates(e.Location), 
                            DalvaNex.Conversion.DisplayCoordinateSystem));
                        ViewInterface.FenceValid = true;
                        ViewInterface.Paint();
                        // The fence closes when it has more than two vertices and the new click is
                        // within 5 pixels of the first one. The closing click is added as a vertex
                        // first. After A and B, a click 3 px from A makes three vertices and calls
                        // FenceReady. The first click alone is at distance 0 but has a count of 1,
                        // so it does not close.
                        System.Drawing.Point p = (System.Drawing.Point)ViewInterface.ToScreenCoordinates(ViewInterface.Fence.First().P);
                        if (ViewInterface.Fence.Count > 2 && e.Location.Distance(p) < 5)
                        {
                            ViewInterface.FenceReady();
                        }
                    }
                    else
                    {
                        ViewInterface.SelectLeftBtn(e.Location);
                        toggleMode();
                        pictureBox1.Focus();
                    }
                    break;
                // Move-object mode ends the move with the same left-button select step as a plain
                // click.
                case ViewInterface.eMouseMode.moveObject:
                    ViewInterface.SelectLeftBtn(e.Location);
                    toggleMode();
                    pictureBox1.Focus();
                    break;
                case ViewInterface.eMouseMode.zoom:
                    double difx = ViewInterface._ptStart.X - ViewInterface._ptEnd.X;
                    double dify = ViewInterface._ptStart.Y - ViewInterface._ptEnd.Y;
                    // Both axes must move more than 5 pixels to count as a box. Start (10,10) to
                    // end (50,60) zooms to that box. A drag of (100,3) is treated as a click.
                    if (Math.Abs(difx) > 5 && Math.Abs(dify) > 5)
                        ViewInterface.ZoomBox();
                    else
                    {
                        //No box, zoom in on clicked position
                        PointD pcenter =
                            new PointD(ViewInterface._ptStart.X - (difx / 2), ViewInterface._ptStart.Y - (dify / 2));

                        ViewInterface.Zoom(1, pcenter);
                    }
                    break;
                case ViewInterface.eMouseMode.zoomOut:
                    ViewInterface.Zoom(-1, e.Location);
                    break;
                // Pan mode commits the pan that MouseMove showed live.
                case ViewInterface.eMouseMode.pan:
                    ViewInterface.Pan(ViewInterface.panning.ResetSelectMode);
                    break;
                // A one-shot point pick. It raises OnMouseLeftClicked and returns to select mode.
                case ViewInterface.eMouseMode.getPoint:
                    OnMouseLeftClicked(e);
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    break;
                case ViewInterface.eMouseMode.drawBypass:
                    // The bypass start is read from the first pipe vertex before EndDigitizing
                    // runs. The end is the release point converted to world coordinates. Both go
                    // to the operations form as a BypassBuild action.
                    GeoPointD start = DrawInterface.Pipe.Coordinates[0];
                    GeoPointD end = new GeoPointD(ViewInterface.ToWorldCoordinates(e.Location), DalvaNex.Conversion.DisplayCoordinateSystem);
                    DrawInterface.EndDigitizing(ViewInterface.ActiveSubgrid);
                    MyOperationsForm.AddAction(start, WorkplanAction.eActionDescriptor.BypassBuild, end);
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    ViewInterface.Paint();
                    break;
                default:
                    // In the other modes, a click moving less than 5 pixels places the current
                    // digitizing position at the snapped point and adds it to the drawn item. A
                    // longer drag pans instead.
                    if (ViewInterface._ptEnd.Distance(ViewInterface._ptStart) < 5)
                    {
                        DrawInterface.position = new GeoPointD(ViewInterface.CurrentSnapPointWorld(e.Location),
                            DalvaNex.Conversion.DisplayCoordinateSystem);
                        ViewInterface.PaintDigitizedItem();
                        DrawInterface.UpdateCoordinate(ViewInterface.CurrentSnapPointWorld(e.Location), ViewInterface.ActiveSubgrid);
                        ViewInterface.Paint();
                    }
                    else
                    {
                        ViewInterface.Pan(ViewInterface.panning.ResetSelectMode);
                    }
                    break;
            }
            tsbSelectieOpheffen.Checked = ViewInterface.FenceValid;
            selectieOpheffenToolStripMenuItem.Checked = tsbSelectieOpheffen.Checked;
            EnableMenus(true);
        }

        /// <summary>
        /// Finishes a right-button gesture. Mostly it ends the current tool and goes back to select
        /// or to the previous mode.
        /// </summary>
        private void MouseUpButtonRight(MouseEventArgs e)
        {
            switch (ViewInterface.MouseMode)
            {
                case ViewInterface.eMouseMode.select:
                    // The context menu needs screen coordinates, so the click point is converted
                    // from picture box coordinates. Selections are then repainted.
                    pictureContextMenuStrip.Show(pictureBox1.PointToScreen(e.Location));
                    ViewInterface.PaintSelectionsAndMarkings();
                    break;
                case ViewInterface.eMouseMode.moveObject:
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    toggleMode();
                    break;
                case ViewInterface.eMouseMode.zoom:
                case ViewInterface.eMouseMode.zoomOut:
                case ViewInterface.eMouseMode.pan:
                    // Zoom and pan tools go back to the mode in use before them. _ptEnd gets the
                    // sentinel again so no stale rectangle end remains.
                    ViewInterface.SetMouseMode(ViewInterface.LastMode);
                    toggleMode();
                    ViewInterface._ptEnd = new PointD(-1, -1);
                    break;
                case ViewInterface.eMouseMode.drawStation:
                case ViewInterface.eMouseMode.drawValve:
                case ViewInterface.eMouseMode.drawProfileCs:
                case ViewInterface.eMouseMode.drawConsumer:
                case ViewInterface.eMouseMode.drawHeightNode:
                case ViewInterface.eMouseMode.drawCompressor:
                case ViewInterface.eMouseMode.drawSupplier:
                case ViewInterface.eMouseMode.drawPostIt:
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    toggleMode();
                    break;
                // With digitized points, a right click finishes the pipe and leaves drawPipe mode
                // as it is. Only a right click with no coordinates goes back to select.
                case ViewInterface.eMouseMode.drawPipe:
                    if (DrawInterface.Pipe.Coordinates.Count() > 0)
                    {
                        ViewInterface.Paint();
                        DrawInterface.EndDigitizing(ViewInterface.ActiveSubgrid);
                        ViewInterface.UpdateActiveThemes();
                        ViewInterface.Paint();
                    }
                    else
                    {
                        ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                        toggleMode();
                    }
                    break;
                // Unlike drawPipe, addLengthPipe always ends digitizing and goes back to select on
                // a right click.
                case ViewInterface.eMouseMode.addLengthPipe:
                    ViewInterface.Paint();
                    DrawInterface.EndDigitizing(ViewInterface.ActiveSubgrid);
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    toggleMode();
                    ViewInterface.Paint();
                    break;
                case ViewInterface.eMouseMode.editPipePoints:
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    toggleMode();
                    break;
                // Bypass, split and point-pick tools end any digitizing in progress before going
                // back to select.
                case ViewInterface.eMouseMode.drawBypass:
                case ViewInterface.eMouseMode.splitPipe:
                case ViewInterface.eMouseMode.getPoint:
                    DrawInterface.EndDigitizing(ViewInterface.ActiveSubgrid);
                    ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
                    toggleMode();
                    break;
            }
        }


        #endregion
        #region [Button Event Handlers]

        /// <summary>
        /// Opens the gas settings as a modal dialog owned by this form. Property dialogs are hidden
        /// first. The using block disposes the dialog once it closes.
        /// </summary>
        private void gasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.GasGridView gasGridView = new DalvaNex.GridViewForms.GasGridView(ViewInterface.MyGrid.Gases, ViewInterface.MyGrid.SubGrids))
            {
                gasGridView.Owner = this;
                ViewInterface.PropertiesDialogsHide();
                gasGridView.ShowDialog();
            }
        }

        /// <summary>
        /// After subgrid settings are edited, the active subgrid may have been removed or hidden,
        /// so a visible one is chosen again. The combobox is then rebound, all tracked calculation
        /// forms are closed and the view is redrawn.
        /// </summary>
        private void viewSubgridSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.SubGridGridView subGridGridView = new DalvaNex.GridViewForms.SubGridGridView())
            {
                subGridGridView.Owner = this;
                subGridGridView.subGrids = ViewInterface.MyGrid.SubGrids;
                subGridGridView.ShowDialog();
                // The three checks cover a null, a hidden and a deleted active subgrid. The last
                // two return false for null, so the first check handles that case.
                if (ViewInterface.ActiveSubgrid == null || IsActiveSubgridHidden() || IsActiveSubgridDeleted())
                {
                    ChangeActiveSubgrid();
                }
                SynchronizeActiveNetComboBox();
                CloseCalculationForms(null);
                // Menus are enabled only if a subgrid is still active, which is not the case when
                // none is visible.
                EnableMenus((ViewInterface.ActiveSubgrid != null));
                ViewInterface.UpdateActiveThemes();
                ViewInterface.Paint();
                PaintButtons();
            }
        }

        /// <summary>
        /// Reports whether the active subgrid is no longer in MyGrid.SubGrids. A null active
        /// subgrid counts as not deleted.
        /// </summary>
        private static bool IsActiveSubgridDeleted()
        {
            if (ViewInterface.ActiveSubgrid == null)
            {
                return false;
            }
            return !ViewInterface.MyGrid.SubGrids.Contains(ViewInterface.ActiveSubgrid);
        }

        /// <summary>
        /// Reports whether the active subgrid is hidden. A null active subgrid counts as not
        /// hidden.
        /// </summary>
        private static bool IsActiveSubgridHidden()
        {
            if (ViewInterface.ActiveSubgrid == null)
            {
                return false;
            }
            return !ViewInterface.ActiveSubgrid.IsVisible;
        }
        /// <summary>
        /// The first visible subgrid in list order becomes active. When every subgrid is hidden or
        /// the list is empty, the active subgrid becomes null.
        /// </summary>
        private static void ChangeActiveSubgrid()
        {
            List<SubGrid> visibleSubGrids = ViewInterface.MyGrid.SubGrids.Where(s => s.IsVisible).ToList();
            if (visibleSubGrids.Count > 0)
            {
                ViewInterface.ActiveSubgrid = visibleSubGrids.First();
            }
            else
            {
                ViewInterface.ActiveSubgrid = null;
            }
        }

        /**
         * <summary>Actives subGrid combobox in CML and operations is synchronized with the active subgrid.</summary>
         */
        private void SynchronizeActiveNetComboBox()
        {
            // resettingBindings stays raised while the binding source is rebuilt. The finally
            // block lowers it again even if rebinding throws.
            resettingBindings = true;
            try
            {
                selectActiveGridToolStripComboBox.ComboBox.ChangeBoundList(() =>
                {
                    subGridsBindingSource.ResetBindings(false);
                    if (ViewInterface.ActiveSubgrid != null && ViewInterface.MyGrid.SubGrids.Count > 0)
                    {
                        // The binding position is the list index of the active subgrid, so the
                        // combobox shows the same subgrid as the view.
                        subGridsBindingSource.Position = ViewInterface.MyGrid.SubGrids.IndexOf(ViewInterface.ActiveSubgrid);
                    }
                });
            }
            finally
            {
                resettingBindings = false;
            }
        }


        /// <summary>
        /// Opens the materials dialog modally for all subgrids and enables the menus again when it
        /// closes.
        /// </summary>
        private void viewMaterialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.MaterialGridView materialGridView = new DalvaNex.GridViewForms.MaterialGridView())
            {
                materialGridView.Owner = this;
                materialGridView.subGrids = ViewInterface.MyGrid.SubGrids;
                ViewInterface.PropertiesDialogsHide();
                materialGridView.ShowDialog();
                EnableMenus(true);
                
            }
        }

        /// <summary>
        /// Opens the regulator settings modally for all subgrids. Property dialogs are hidden
        /// first.
        /// </summary>
        private void viewRegulatorSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.RegulatorGridView regulatorGridView = new DalvaNex.GridViewForms.RegulatorGridView())
            {
                regulatorGridView.Owner = this;
                regulatorGridView.subGrids = ViewInterface.MyGrid.SubGrids;
                ViewInterface.PropertiesDialogsHide();
                regulatorGridView.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the small-customer definitions modally for all subgrids.
        /// </summary>
        private void viewSmallCustomerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.SmallCustomerDefinitionGridView smallCustomerDefinitionGridView = new DalvaNex.GridViewForms.SmallCustomerDefinitionGridView())
            {
                smallCustomerDefinitionGridView.Owner = this;
                smallCustomerDefinitionGridView.subGrids = ViewInterface.MyGrid.SubGrids;
                ViewInterface.PropertiesDialogsHide();
                smallCustomerDefinitionGridView.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the consumer definitions modally and enables the menus again afterwards.
        /// </summary>
        private void viewConsumerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.ConsumerDefinitionGridView consumerDefinitionGridView = new DalvaNex.GridViewForms.ConsumerDefinitionGridView())
            {
                consumerDefinitionGridView.Owner = this;
                consumerDefinitionGridView.subGrids = ViewInterface.MyGrid.SubGrids;
                ViewInterface.PropertiesDialogsHide();
                consumerDefinitionGridView.ShowDialog();
                EnableMenus(true);
            }
        }

        /// <summary>
        /// Here property dialogs are hidden before the profile dialog is created, not between
        /// creating and showing it.
        /// </summary>
        private void profielenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewInterface.PropertiesDialogsHide();
            using (DalvaNex.GridViewForms.ProfileGridView pgv = new DalvaNex.GridViewForms.ProfileGridView())
            {
                pgv.Owner = this;
                pgv.subGrids = ViewInterface.MyGrid.SubGrids;
                pgv.ShowDialog();
                EnableMenus(true);
            }
        }

        /// <summary>
        /// Opens the pressure profile grid modally for all subgrids and enables the menus again
        /// when it closes.
        /// </summary>
        private void drukProfielenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewInterface.PropertiesDialogsHide();
            using (DalvaNex.GridViewForms.DrukProfileGridView pgv = new DalvaNex.GridViewForms.DrukProfileGridView())
            {
                pgv.Owner = this;
                pgv.subGrids = ViewInterface.MyGrid.SubGrids;
                pgv.ShowDialog();
                EnableMenus(true);
            }

        }

        /// <summary>
        /// Opens the profile generator modally with all subgrids and enables the menus again
        /// afterwards.
        /// </summary>
        private void generatePressureProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewInterface.PropertiesDialogsHide();
            using (frmGenerateProfile pgv = new frmGenerateProfile())
            {
                pgv.Owner = this;
                pgv.MySubGrids = ViewInterface.MyGrid.SubGrids;
                pgv.ShowDialog();
                EnableMenus(true);
            }

        }

        /// <summary>
        /// After year temperatures are edited, an open frmGreenPlus rebinds its temperature list so
        /// it shows the changes.
        /// </summary>
        private void yearTemperaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DalvaNex.GridViewForms.YearTemperatureGridView ytgv = new DalvaNex.GridViewForms.YearTemperatureGridView())
            {
                ytgv.Owner = this;
                ytgv.subGrids = ViewInterface.MyGrid.SubGrids;
                ytgv.ShowDialog();
                if (MyGreenPlusForm != null)
                {
                    MyGreenPlusForm.yearTemperaturesBindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Shows MyErrorConditions without blocking and reuses the existing instance. Grid is
        /// assigned on every call so it points at the current grid.
        /// </summary>
        private void storingsetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyErrorConditions.Owner = this;
            MyErrorConditions.Grid = ViewInterface.MyGrid;
            MyErrorConditions.Show();
        }

        #endregion
        #region [ Calculation Forms ]

        /// <summary>
        /// Opens a calculation window chosen by the menu item's Tag string, "1" to "9". It does
        /// nothing when the grid has no subgrids.
        /// </summary>
        private void calculateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolItem = sender as ToolStripMenuItem;
            if (ViewInterface.MyGrid.SubGrids.Count <= 0) return;
            try
            {
                // An unknown Tag shows message Form013 instead of opening a form.
                switch (toolItem.Tag.ToString())
                {
                    case "1":
                        ShowCapacityCalculationForm();
                        break;
                    case "2":
                        ShowDesignForm();
                        break;
                    case "3":
                        ShowProfileCalculationForm();
                        break;
                    case "4":
                        ShowCMLCalculationForm();
                        break;
                    case "5":
                        ShowOperationsForm();
                        break;
                    case "6":
                        ShowGreenPlusCalculationForm();
                        break;
                    case "7":
                        ShowN1CalculationForm();
                        break;
                    case "8":
                        ShowPipeCapacityForm();
                        break;
                    case "9":
                        ShowStationDesignForm();
                        break;
                    default:
                        MessageBox.Show(Properties.Messages.Form013);
                        break;
                }
            } finally
            {
                // The subgrid combobox is synced in finally, so it runs even if opening the form
                // throws.
                SynchronizeActiveNetComboBox();
            }

        }

        /**
         * <summary>Closes all calculation forms. Except the one to stay.</summary>
         * <param name="frm">The form to stay open.</param>
         */
        private void CloseCalculationForms(System.Windows.Forms.Form frm)
        {
            // Each reference is set to null when CleanupForm returns true. That also happens for a
            // form that is already disposed, so stale references are dropped. Passing null keeps
            // none of them.
            if(CleanupForm(MyGreenPlusForm, frm))
            {
                MyGreenPlusForm = null;
            }
            if (CleanupForm(MyOperationsForm, frm))
            {
                MyOperationsForm = null;
            }
            if (CleanupForm(MyCMLForm, frm))
            {
                MyCMLForm = null;
            }
            if (CleanupForm(profileForm, frm))
            {
                profileForm = null;
            }
            if (CleanupForm(designForm, frm))
            {
                designForm = null;
            }
            if (CleanupForm(calculateCapacityForm, frm))
            {
                calculateCapacityForm = null;
            }
            
        }
        /**
         * <summary>Closes form if form is not null and not the form to stay open.</summary>
         * <param name="toClean">The form to close.</param>
         * <param name="toStay">The form to stay open.</param>
         * <returns>True if form has been closed.</returns>
         */
        private bool CleanupForm(Form toClean, Form toStay)
        {
            // if form is not associated with current form (i.e. calculation form)
            if(toClean != null && toClean != toStay)
            {
                // Close is skipped for a disposed form, but the method still returns true so the
                // caller drops the reference.
                if (!toClean.IsDisposed)
                {
                    toClean.Close();
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Each Show method follows the same steps: create the form if missing or disposed and
        /// subscribe its events once, or else give the existing one the current grid; close the
        /// other tracked forms; show it. Opening this form after the CML form closes MyCMLForm and
        /// sets it to null.
        /// </summary>
        private void ShowGreenPlusCalculationForm()
        {
            if (MyGreenPlusForm == null || MyGreenPlusForm.IsDisposed)
            {
                MyGreenPlusForm = new frmGreenPlus
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                // Event handlers are attached only when the form is created, so a reused form is
                // not subscribed twice.
                MyGreenPlusForm.Calculating += calculatingStarted;
                MyGreenPlusForm.CalculatingStopped += calculatingStopped;
                MyGreenPlusForm.CalculationResultsChange += calculationResultsChanged;
            }
            else
            {
                MyGreenPlusForm.MyGrid = ViewInterface.MyGrid;
                // A reused frmGreenPlus also rebuilds its tabs for the newly assigned grid.
                MyGreenPlusForm.RefreshTabs();
            }
            CloseCalculationForms(MyGreenPlusForm);
            MyGreenPlusForm.Show();
        }

        /// <summary>
        /// Follows the same create-or-reuse steps. This form's reference is not among those that
        /// CloseCalculationForms clears.
        /// </summary>
        private void ShowN1CalculationForm()
        {
            if (MyN1CalculationForm == null || MyN1CalculationForm.IsDisposed)
            {
                MyN1CalculationForm = new frmStationCapacity
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                MyN1CalculationForm.Calculating += calculatingStarted;
                MyN1CalculationForm.CalculatingStopped += calculatingStopped;
                MyN1CalculationForm.CalculationResultsChange += calculationResultsChanged;
            }
            else
            {
                MyN1CalculationForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(MyN1CalculationForm);
            MyN1CalculationForm.Show();
        }

        /// <summary>
        /// The operations form is shown and then hidden right away, so it ends invisible. It is
        /// still reached through MyOperationsForm, for example by AddAction in the bypass case of
        /// MouseUpButtonLeft.
        /// </summary>
        private void ShowOperationsForm()
        {
            if (MyOperationsForm == null || MyOperationsForm.IsDisposed)
            {
                MyOperationsForm = new OperationsForm
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                MyOperationsForm.SubGridCalculated += SubGridChanged;
                MyOperationsForm.Calculating += calculatingStarted;
                MyOperationsForm.CalculatingStopped += calculatingStopped;
            }
            else
            {
                MyOperationsForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(MyOperationsForm);
            MyOperationsForm.Show();
            MyOperationsForm.Hide();
        }

        /// <summary>
        /// Opens the CML calculation window, creating it if needed, and closes the other tracked
        /// calculation forms.
        /// </summary>
        private void ShowCMLCalculationForm()
        {
            if (MyCMLForm == null || MyCMLForm.IsDisposed)
            {
                MyCMLForm = new CMLForm
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                MyCMLForm.SubGridCalculated += SubGridChanged;
                MyCMLForm.Calculating += calculatingStarted;
                MyCMLForm.CalculatingStopped += calculatingStopped;
            }
            else
            {
                MyCMLForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(MyCMLForm);
            MyCMLForm.Show();
        }

        /**
         * <summary>Shows the Profile Calculation Form</summary>
         */
        private void ShowProfileCalculationForm()
        {
            if (profileForm == null || profileForm.IsDisposed)
            {
                profileForm = new ProfileForm
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                profileForm.SubGridCalculated += SubGridChanged;
                profileForm.Calculating += calculatingStarted;
                profileForm.CalculatingStopped += calculatingStopped;
            }
            else
            {
                profileForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(profileForm);
            profileForm.Show();
        }

        /**
         * <summary>Shows the Design calculation form</summary>
         */
        private void ShowDesignForm()
        {
            if (designForm == null || designForm.IsDisposed)
            {
                designForm = new DesignForm
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                designForm.SubGridCalculated += SubGridChanged;
                designForm.Calculating += calculatingStarted;
                designForm.CalculatingStopped += calculatingStopped;
            }
            else
            {
                designForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(designForm);
            designForm.Show();
        }

        /**
         * <summary>Shows the capacity calculation form</summary>
         */
        private void ShowCapacityCalculationForm()
        {
            if (calculateCapacityForm == null || calculateCapacityForm.IsDisposed)
            {
                calculateCapacityForm = new CalculateCapacityForm
                {
                    MyGrid = ViewInterface.MyGrid,
                    Owner = this
                };
                calculateCapacityForm.SubGridCalculated += SubGridChanged;
                calculateCapacityForm.Calculating += calculatingStarted;
                calculateCapacityForm.CalculatingStopped += calculatingStopped;
            }
            else
            {
                calculateCapacityForm.MyGrid = ViewInterface.MyGrid;
            }
            CloseCalculationForms(calculateCapacityForm);
            calculateCapacityForm.Show();
        }


        /// <summary>
        /// Pipe capacity and station design are modal dialogs that are disposed on close. They are
        /// not tracked, so CloseCalculationForms never touches them.
        /// </summary>
        private void ShowPipeCapacityForm()
        {
            using (frmPipeCapacity frmPipeCapacity = new frmPipeCapacity { MyGrid = ViewInterface.MyGrid })
            {
                frmPipeCapacity.ShowDialog();
            }
        }

        private void ShowStationDesignForm()
        {
            using (System.Windows.Forms.Form StationsDesignForm = new frmStationsDesign())
            {
                StationsDesignForm.ShowDialog();
            }
        }

        /// <summary>
        /// Calculation forms call this after new results. It refreshes the status, updates themes
        /// and redraws. The Message argument is not read here.
        /// </summary>
        public void calculationResultsChanged(string Message)
        {
            UpdateStatus();
            ViewInterface.UpdateActiveThemes();
            ViewInterface.Paint();
        }

        public event EventHandler CalculationStarted;
 
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null.
        /// </summary>
        private void OnCalculationStarted(EventArgs e)
        {
            EventHandler handler = CalculationStarted;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler CalculationStopped;

        private void OnCalculationStopped(EventArgs e)
        {
            EventHandler handler = CalculationStopped;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Locks the UI for a running calculation. IsBlocked makes the mouse handlers ignore input,
        /// and the toolbar and menus are disabled before Form1's own subscribers are told.
        /// </summary>
        private void calculatingStarted(object sender, EventArgs e)
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ViewInterface.IsBlocked = true;
            toolStripGeneral.Enabled = false;
            DisableAllMenus(true);
            // Notify Form1 there are subscribers
            OnCalculationStarted(e);
        }

        /// <summary>
        /// The reverse of calculatingStarted. Subscribers are told first, then the view is
        /// refreshed and input is unblocked.
        /// </summary>
        private void calculatingStopped(object sender, EventArgs e)
        {
            // Notify Form1 there are subscribers
            OnCalculationStopped(e);

            Cursor = System.Windows.Forms.Cursors.Default;
            ViewInterface.RefreshViewinterface(true);
            ViewInterface.IsBlocked = false;
            toolStripGeneral.Enabled = true;
            DisableAllMenus(false);
        }
        #endregion

        /// <summary>
        /// A Cancel from the save prompt aborts the reset. Otherwise the environment is
        /// reinitialized, the title updated and the File menu closed.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveChanges() == DialogResult.Cancel)
            {
                return;
            }
            InitializeEnvironment();
            UpdateTitle();
            fileToolStripMenuItem.HideDropDown();
        }
    }

}
