/*
 * Handles the main window's toolbar, menu, status strip and canvas key events. Most handlers
 * change state held by shared singletons or by the static ViewInterface, then call
 * ViewInterface.Paint so the canvas shows the change. Every mouse-mode button first calls
 * SetMouseMode and then toggleMode, which works out each button's checked state from the current
 * mode. A change of the sub-grid combo box's current item sets the active sub-grid, then refreshes
 * the status strip, the legends and the menus. The operations toolbar passes its actions to
 * MyOperationsForm, and a static helper geocodes a request URL into a WGS84 point.
 */
#define pro
#define REMOVE_HELD_INFORMATION

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using ExtensionMethods;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using DalvaNex.Properties;
using DalvaNex.IreneObjects;
using DalvaNex.GeoObjects;
using System.Resources;
using DalvaNex.GridViewForms;
using Enumerable = System.Linq.Enumerable;
using Newtonsoft.Json;
using System.Net;

namespace DalvaNex
{
	public partial class Form1 : Form
	{
		#region static methods

		/// <summary>
		/// Gets requestUrl, reads the JSON body into a GeoResponse and turns the first usable
		/// location into a point, passing longitude before latitude. Any failure is shown in a
		/// message box, written to the console and returned as GeoPointD.Invalid, so a caller only
		/// needs to test for Invalid.
		/// </summary>
		private static GeoPointD MakeRequest(string requestUrl)
		{

			try
			{
				var httpWebRequest = WebRequest.Create(requestUrl) as HttpWebRequest;
				using (var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
				{
					// A non-OK status is raised as an exception so that the shared catch below
					// reports it like any other failure.
					if (httpWebResponse.StatusCode != HttpStatusCode.OK)
						throw new Exception(String.Format(
						"Server error (HTTP {0}: {1}). ",
						httpWebResponse.StatusCode,
						httpWebResponse.StatusDescription));

					string jsonResponse = null;
					using (var streamReader = httpWebResponse.GetResponseStream())
					using (var reader = new StreamReader(streamReader))
					{
						jsonResponse = reader.ReadToEnd();
					}
					var geoResponse = JsonConvert.DeserializeObject<GeoResponse>(jsonResponse);
					if (geoResponse.Status == "OK")
					{
						// Only the first address component of a result is reached before
						// returning, so a result with no components is passed over. Example: for
						// results [A with 0 components, B with 2], B's location is returned. If no
						// result has any components, the method returns Invalid.
						foreach (var result in geoResponse.Results)
						{
							foreach (var addrComp in result.Address_Components)
							{
								return new GeoPointD(result.Geometry.Location.Lng, result.Geometry.Location.Lat, Conversion.eCoordinateSystem.WGS84);
							}
						}
						return GeoPointD.Invalid;
					}
					else if (geoResponse.Status == "ZERO_RESULTS")
					{
						return GeoPointD.Invalid;
					}
					else
					{
						// Any other status, such as a request the service rejects, is raised with
						// its error text so the catch shows it to the user.
						throw new Exception(String.Format("JSON response failed, status is '{0}' \r\n\r\nError Message:\r\n{1}"
							, geoResponse.Status
							, geoResponse.Error_Message));
					}
				}

			}
			catch (Exception ex)
			{
				// MessageBox.Show is modal, so the calling thread waits here until the user
				// dismisses the message.
				MessageBox.Show(ex.Message);
				Console.WriteLine(ex.Message);
				return GeoPointD.Invalid;
			}

		}
		#endregion
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutBox AboutBoxDialog = new AboutBox();
			AboutBoxDialog.ShowDialog();
		}

		private void redo_Click(object sender, EventArgs e)
		{
			// Selection and property dialogs are dropped because the selected object may no longer
			// exist after the undo or redo. That is done first: dropping them cancels the edit a
			// dialog left open on the selected object, which would put back its values over the
			// ones the undo or redo restored.
			ViewInterface.SelectionValid = false;
			ViewInterface.PropertiesDialogsHide();
			UndoRedo.Instance.Redo(1);
			ViewInterface.Paint();
		}

		/// <summary>
		/// Follows the same order as redo_Click, for the reasons given there, with Undo in place of
		/// Redo.
		/// </summary>
		private void undo_Click(object sender, EventArgs e)
		{
			ViewInterface.SelectionValid = false;
			ViewInterface.PropertiesDialogsHide();
			UndoRedo.Instance.Undo(1);
			ViewInterface.Paint();
		}

		private void reportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Report Rapport;
			Rapport = new Report();
			Rapport.ShowForm();
		}

		/// <summary>
		/// Opens at the current background colour. If the user cancels, the setting is left as it
		/// was and no repaint happens.
		/// </summary>
		private void setBackgroundColorToolStripButton_Click(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = DrawSettings.Instance.BackgroundColor;

			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				DrawSettings.Instance.BackgroundColor = dialog.Color;
				ViewInterface.Paint();
			}
		}

		private void increaseLineWidthToolStripButton_Click(object sender, EventArgs e)
		{
			// Changes the line sizes used for every drawn object, not just the selection.
			DrawSettings.Instance.IncreaseAllLineSizes();
			ViewInterface.Paint();
		}

		private void decreaseLineWidhtToolStripButton_Click(object sender, EventArgs e)
		{
			DrawSettings.Instance.DecreaseAllLineSizes();
			ViewInterface.Paint();
		}

		private void increaseFontSizeToolStripButton_Click(object sender, EventArgs e)
		{
			DrawSettings.Instance.IncreaseFontSize();
			ViewInterface.Paint();
		}

		private void decreaseFontSizeToolStripButton_Click(object sender, EventArgs e)
		{
			DrawSettings.Instance.DecreaseFontSize();
			ViewInterface.Paint();
		}

		/// <summary>
		/// Raises the number of decimals by one. The themes are synced and updated before Paint, so
		/// the labels drawn in this repaint already use the new precision.
		/// </summary>
		private void increaseDecimalPrecisionToolStripButton_Click(object sender, EventArgs e)
		{
			ViewOptions viewOptionsDialog = ViewOptions.Instance;
			viewOptionsDialog.Decimals += 1;
			ViewInterface.SyncThemes();
			ViewInterface.UpdateActiveThemes();
			ViewInterface.Paint();
		}

		/// <summary>
		/// Lowers the number of decimals by one, then runs the same refresh steps as the increase
		/// handler.
		/// </summary>
		private void decreaseDecimalPrecisionToolStripButton_Click(object sender, EventArgs e)
		{
			ViewOptions viewOptionsDialog = ViewOptions.Instance;
			viewOptionsDialog.Decimals -= 1;
			ViewInterface.SyncThemes();
			ViewInterface.UpdateActiveThemes();
			ViewInterface.Paint();
		}

		/// <summary>
		/// Keeps the combo box in step with the grid by moving the binding source to the index of
		/// the grid's active sub-grid in SubGrids.
		/// </summary>
		private void Grid_ActiveSubgridChanged(object sender, EventArgs e)
		{
			selectActiveGridToolStripComboBox.ComboBox.ChangeBoundList(() =>
				subGridsBindingSource.Position = ViewInterface.MyGrid.SubGrids.IndexOf(ViewInterface.MyGrid.ActiveSubGrid));
		}

		/// <summary>
		/// Does nothing while resettingBindings is true, so rebinding the list does not change the
		/// active sub-grid. Otherwise the newly current sub-grid becomes active, or the status is
		/// reset and menus are disabled when there is none. The canvas is repainted in both cases.
		/// </summary>
		private void subGridsBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (resettingBindings == false)
			{
				if (subGridsBindingSource.Current != null)
				{
					var newGrid = (SubGrid)subGridsBindingSource.Current;
					// Theme limits depend on nominal pressure, so they are invalidated only when
					// it changes. Example: switching between two sub-grids that are both at the
					// same pressure keeps the limits. Coming from no active sub-grid always counts
					// as a change.
					var changedPressure = (ViewInterface.ActiveSubgrid != null)
						? ViewInterface.ActiveSubgrid.NominalPressure != newGrid.NominalPressure
						: true;

					// Set before the status and legend refresh, because those read
					// ViewInterface.ActiveSubgrid.
					ViewInterface.ActiveSubgrid = newGrid;
					if (changedPressure)
						ViewInterface.InvalidateThemeLimits();

					nomPresIdtoolstripstatuslabel.Text = ViewInterface.ActiveSubgrid.Municipality;
					UpdateStatus();
					ResetActiveLegenda();
					EnableMenus(true);
				}
				else
				{
					ResetStatus();
					EnableMenus(false);
				}
				ViewInterface.Paint();
			}
		}

		/// <summary>
		/// Resets the pipe, Knoop, station and consume legends together, so none of them keeps
		/// values from the sub-grid that was active before.
		/// </summary>
		private static void ResetActiveLegenda()
		{
			ViewInterface.PipeLegenda.ResetLegenda();
			ViewInterface.KnoopLegenda.ResetLegenda();
			ViewInterface.StationLegenda.ResetLegenda();
			ViewInterface.ConsumeLegenda.ResetLegenda();
		}

		private void UpdateStatus()
		{
			// Returns without change when called from a thread other than the status strip's.
			if (statusStrip1.InvokeRequired) return;

			// With no active sub-grid, every counter shows zero.
			if (ViewInterface.ActiveSubgrid == null)
			{
				nomPresIdtoolstripstatuslabel.BackColor = SystemColors.Control;
				numberOfPipesToolStripStatusLabel.Text = String.Format(Messages.Form116, 0);
				numberOfNodeConsumersToolStripStatusLabel.Text = String.Format(Messages.Form117, 0);
				numberOfProfileConsumersToolStripStatusLabel.Text = String.Format(Messages.Form118, 0);
				numberOfStationsToolStripStatusLabel.Text = String.Format(Messages.Form119, 0);
				numberOfValvesToolStripStatusLabel.Text = String.Format(Messages.Form120, 0);
			}
			else
			{
				// Sets the label colour from the calculation state. It is Control with no results,
				// red when the results are invalid, yellow with a message when the capacity check
				// finds errors, and green when it finds none.
				if (ViewInterface.ActiveSubgrid.CalculationResults)
				{
					if (ViewInterface.ActiveSubgrid.ValidCalculationResults)
					{
						// The capacity check runs over the whole MyGrid, not only the active
						// sub-grid.
						var capaErrors = Validators.CalcResultValidator.CheckCapaResults(ViewInterface.MyGrid);
						if (capaErrors.Count > 0)
						{
							nomPresIdtoolstripstatuslabel.BackColor = Color.Yellow;
							nomPresIdtoolstripstatuslabel.Text = Messages.CalculateCapacityForm33;
						}
						else
						{
							nomPresIdtoolstripstatuslabel.BackColor = Color.Green;
							nomPresIdtoolstripstatuslabel.Text = "";
						}
					}
					else
					{
						nomPresIdtoolstripstatuslabel.BackColor = Color.Red;
						nomPresIdtoolstripstatuslabel.Text = "";
					}
				}
				else
				{
					nomPresIdtoolstripstatuslabel.BackColor = SystemColors.Control;
					nomPresIdtoolstripstatuslabel.Text = "";
				}

				numberOfPipesToolStripStatusLabel.Text = String.Format(Messages.Form116, ViewInterface.ActiveSubgrid.Pipelines.Count);
				numberOfNodeConsumersToolStripStatusLabel.Text = String.Format(Messages.Form117, ViewInterface.ActiveSubgrid.Consumers.Count);
				numberOfProfileConsumersToolStripStatusLabel.Text = String.Format(Messages.Form118, ViewInterface.ActiveSubgrid.ProfileConsumers.Count);
				numberOfStationsToolStripStatusLabel.Text = String.Format(Messages.Form119, ViewInterface.ActiveSubgrid.Stations.Count);
				numberOfValvesToolStripStatusLabel.Text = String.Format(Messages.Form120, ViewInterface.ActiveSubgrid.Valves.Count);
			}
		}

		/// <summary>
		/// Gives the same zero counts as UpdateStatus with no active sub-grid, and also clears the
		/// label text. Unlike UpdateStatus, it has no thread check.
		/// </summary>
		private void ResetStatus()
		{
			nomPresIdtoolstripstatuslabel.Text = string.Empty;
			nomPresIdtoolstripstatuslabel.BackColor = SystemColors.Control;
			numberOfPipesToolStripStatusLabel.Text = String.Format(Messages.Form116, 0);
			numberOfNodeConsumersToolStripStatusLabel.Text = String.Format(Messages.Form117, 0);
			numberOfProfileConsumersToolStripStatusLabel.Text = String.Format(Messages.Form118, 0);
			numberOfStationsToolStripStatusLabel.Text = String.Format(Messages.Form119, 0);
			numberOfValvesToolStripStatusLabel.Text = String.Format(Messages.Form120, 0);
		}

		private void changeGridColorToolStripButton_Click(object sender, EventArgs e)
		{
			// Focus for the picture box is turned off while the colour dialog is open. It is
			// turned back on afterwards, even when nothing is active or the user cancels.
			ViewInterface.PictureBoxCanHaveFocus = false;

			if (ViewInterface.ActiveSubgrid != null)
			{
				colorDialog1.Color = ViewInterface.ActiveSubgrid.color;

				DialogResult result = colorDialog1.ShowDialog();
				if (result == DialogResult.OK)
				{
					//update het kleur van het grid en van de themakleuren.
					ViewInterface.ActiveSubgrid.color = colorDialog1.Color;
					// Theme colours are updated from the new grid colour before the repaint.
					// PaintButtons then redraws the toolbar buttons.
					ViewInterface.UpdateActiveThemes();
					ViewInterface.Paint();
					PaintButtons();
				}
			}

			ViewInterface.PictureBoxCanHaveFocus = true;
		}

		/// <summary>
		/// Changes only ToolStripButton items of the general toolbar. Combo boxes, drop-downs and
		/// separators there keep their state.
		/// </summary>
		private void toggleButtons(bool enable)
		{
			foreach (var o in toolStripGeneral.Items)
			{
				if (o is ToolStripButton)
				{
					ToolStripButton tsb = (ToolStripButton)o;
					tsb.Enabled = enable;
				}
			}
		}

		/// <summary>
		/// Reads the mode once and checks each mode button only if it matches, so at most one of
		/// them is checked. Modes with no button here, such as moveObject, addLengthPipe or
		/// drawBypass, leave them all unchecked. btnShowMarkedObjects follows MarkObjects, not the
		/// mode.
		/// </summary>
		public void toggleMode()
		{
			var m = ViewInterface.MouseMode;
			selectToolStripButton.Checked = m == ViewInterface.eMouseMode.select;
			tsbPan.Checked = m == ViewInterface.eMouseMode.pan;
			tsbZoonIn.Checked = m == ViewInterface.eMouseMode.zoom;
			tsbZoomOut.Checked = m == ViewInterface.eMouseMode.zoomOut;
			placePipeToolStripButton.Checked = m == ViewInterface.eMouseMode.drawPipe;
			placeStationToolStripButton.Checked = m == ViewInterface.eMouseMode.drawStation;
			placeCompressorToolStripButton.Checked = m == ViewInterface.eMouseMode.drawCompressor;
			placeValveToolStripButton.Checked = m == ViewInterface.eMouseMode.drawValve;
			placeProfileConsumerToolStripButton.Checked = m == ViewInterface.eMouseMode.drawProfileCs;
			placeSupplierToolStripButton.Checked = m == ViewInterface.eMouseMode.drawSupplier;
			placeConsumerToolStripButton.Checked = m == ViewInterface.eMouseMode.drawConsumer;
			placeHeightNodeToolStripButton.Checked = m == ViewInterface.eMouseMode.drawHeightNode;
			btnShowMarkedObjects.Checked = ViewInterface.MarkObjects;
			postitToolStripButton.Checked = m == ViewInterface.eMouseMode.drawPostIt;
		}

		private void selectToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
			toggleMode();
		}

		private void panDrawingToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.pan);
			// Panning chosen from the toolbar clears ResetSelectMode after the mode switch.
			ViewInterface.panning.ResetSelectMode = false;
			toggleMode();
		}

		private void zoomInToolStripButton_Click(Object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.zoom);
			toggleMode();
		}

		private void zoomOutToolStripButton_Click(Object sender, EventArgs e)
		{
			// Zooms out one step right away around the picture box centre, then stays in zoomOut
			// mode. The centre uses integer division, so a width of 801 gives x = 400.
			ViewInterface.Zoom(-1, new PointD((pictureBox1.Width) / 2, (pictureBox1.Height) / 2));
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.zoomOut);
			toggleMode();
		}

		private void fitViewToolStripButton_Click(object sender, EventArgs e)
		{
			// Shows a wait cursor while FitView runs.
			Cursor = Cursors.WaitCursor;
			ViewInterface.FitView();
			Cursor = Cursors.Default;
		}

		private void previousViewToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.ViewHistoryBack();
		}

		private void NextViewToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.ViewHistoryForward();
		}

		private void snapToolStripButton_Click(object sender, EventArgs e)
		{
			// Reads the button's Checked state as the click has left it, so the snap setting
			// follows the button.
			ViewInterface.SnapMode = snapToolStripButton.Checked;
		}

		private void placePipeToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawPipe);
			toggleMode();
		}

		private void placeStationToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawStation);
			toggleMode();
		}

		private void placeCompressorToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawCompressor);
			toggleMode();
		}

		private void placeValveToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawValve);
			toggleMode();
		}

		private void placeProfileConsumerToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawProfileCs);
			toggleMode();
		}

		private void placeSupplierToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawSupplier);
			toggleMode();
		}

		private void placeNodeConsumerToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawConsumer);
			toggleMode();
		}

		private void placeHeightToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawHeightNode);
			toggleMode();
		}

		private void placePostIt(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawPostIt);
			toggleMode();
		}

		/// <summary>
		/// Swaps the operations toolbar back out for the calculate toolbar and enables the main
		/// menu again. OpenOperations does the reverse.
		/// </summary>
		public void CloseOperations()
		{
			toolStripOperations.Visible = false;
			menuStrip1.Enabled = true;
			toolStripCalculate.Visible = true;
		}

		public void OpenOperations()
		{
			toolStripOperations.Visible = true;
			toolStripCalculate.Visible = false;
			menuStrip1.Enabled = false;
			tsbtnOpTimeshift.DropDownItems.Clear();
			// Rebuilds the time-shift list from the TimeSpan items in cbLookAhead. Each label
			// shows whole hours and two-digit minutes, so 1.5 hours gives "1:30" and 25 h 5 min
			// gives "25:05". Any item that is not a TimeSpan makes Cast throw.
			tsbtnOpTimeshift.DropDownItems.AddRange((from x in MyOperationsForm.cbLookAhead.Items.Cast<TimeSpan>()
													 select new ToolStripLabel() {
														 Text = Math.Floor(x.TotalHours) + x.Minutes.ToString(@"\:00"),
														 Tag = x
													 }).ToArray());
			// Selects the first entry by calling the click handler directly, so the Tag holds a
			// TimeSpan before tsbtnOpNow_Click reads it. An empty cbLookAhead makes
			// DropDownItems[0] throw.
			tsbtnOpTimeshift_DropDownItemClicked(null, new ToolStripItemClickedEventArgs(tsbtnOpTimeshift.DropDownItems[0]));
		}

		#region Operations

		private void tsbtnOpTimeshift_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The Tag carries the chosen TimeSpan that tsbtnOpNow_Click adds to the current time.
			tsbtnOpTimeshift.Text = e.ClickedItem.Text;
			tsbtnOpTimeshift.Tag = e.ClickedItem.Tag;
		}

		/// <summary>
		/// One handler serves all operations menu items. _ptStart and _ptEnd are turned into world
		/// points: most actions use only the end point, while pipeline and bypass actions run from
		/// start to end. Each branch checks the sender, so one click adds the action that matches
		/// its item.
		/// </summary>
		private void tsmiOperations_Click(object sender, EventArgs e)
		{
			var aPt = new GeoPointD(ViewInterface.ToWorldCoordinates(ViewInterface._ptStart), Conversion.DisplayCoordinateSystem);
			var bPt = new GeoPointD(ViewInterface.ToWorldCoordinates(ViewInterface._ptEnd), Conversion.DisplayCoordinateSystem);
			if (sender == tsmiOpPlaceWorkplan) MyOperationsForm.PlaceWorkplan(bPt);

			if (sender == tsmiOpSplitPipeline) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.SplitPipeline);
			if (sender == tsmiOpConstructStation) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.ConstructStation);
			if (sender == tsmiOpConstructValve) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.ConstructValve);
			if (sender == tsmiOpConstructConsumer) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.ConstructConsumer);
			if (sender == tsmiOpConstructProfileConsumer) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.ConstructProfileConsumer);
			if (sender == tsmiOpConstructPipeline)
				MyOperationsForm.AddAction(aPt, WorkplanAction.eActionDescriptor.ConstructPipeline, bPt);
			if (sender == tsmiOpBypass)
			{
				// If start and end are less than 100 apart, a bypass is drawn interactively from
				// the start point instead. Example: a distance of 40 switches to drawBypass mode,
				// while 250 adds the bypass right away between the two points.
				if (aPt.Distance(bPt) < 100)
				{
					ViewInterface.SetMouseMode(ViewInterface.eMouseMode.drawBypass);
					DrawInterface.UpdateCoordinate(ViewInterface.ToWorldCoordinates(ViewInterface._ptStart), ViewInterface.ActiveSubgrid);
					toggleMode();
				}
				else
					MyOperationsForm.AddAction(aPt, WorkplanAction.eActionDescriptor.BypassBuild, bPt);
			}
			if (sender == tsmiOpLeak) MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.LeakBuild);
			// Blocking needs a selected object. A Pipeline gets a gasbag action, and any other
			// object is passed to AddWorkplanActions.
			if (sender == tsmiOpBlock && ViewInterface.SelectedItm != null)
			{
				if (ViewInterface.SelectedItm is Pipeline)
					MyOperationsForm.AddAction(bPt, WorkplanAction.eActionDescriptor.GasbagBuild);
				else
					MyOperationsForm.AddWorkplanActions(bPt);
			}
			ViewInterface.Paint();
		}

		private void tsbtnOpAdvanced_Click(Object sender, EventArgs e)
		{
			MyOperationsForm.Visible = !MyOperationsForm.Visible;
		}

		private void tsbtnOpClose_Click(Object sender, EventArgs e)
		{
			MyOperationsForm.Close();
		}

		private void tsbtnOpStart_Click(Object sender, EventArgs e)
		{
			// Each click inverts the repeater checkbox on the operations form, so this one button
			// turns the repeater on and off.
			MyOperationsForm.cbRepeaterOn.Checked = !MyOperationsForm.cbRepeaterOn.Checked;
		}

		private void tsbtnOpNow_Click(Object sender, EventArgs e)
		{
			// The calculation time is now plus the chosen look-ahead. Example: at 10:00 with
			// "1:30" selected, it starts for 11:30.
			MyOperationsForm.StartCalculation(DateTime.Now+(TimeSpan)tsbtnOpTimeshift.Tag);
		}

		private void tsbtnOpClear_Click(object sender, EventArgs e)
		{
			// Passes null, where SelectedItemDelete passes the selected object.
			MyOperationsForm.RemoveActions(null);
		}
		#endregion

		#region Keyboard Handling

		private void pictureBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Keys are ignored while the view is blocked. Only select mode handles keys; in every
			// other mode they do nothing.
			if (ViewInterface.IsBlocked) return;

			switch (ViewInterface.MouseMode)
      {
				case ViewInterface.eMouseMode.select:
							keyHandling_Select(sender, e);
					break;

			}
		}

    /// <summary>
    /// Each key is checked on its own: Escape drops the selection, Return opens its properties, and
    /// Delete removes it. Ctrl+Y and Ctrl+Z redo and undo one step only when the stack allows it.
    /// Modifiers must be exactly Control, so Ctrl+Shift+Z does nothing.
    /// </summary>
    private void keyHandling_Select(object sender, PreviewKeyDownEventArgs e)
		{
			var k = e.KeyCode;
			if (k == Keys.Escape)
			{
				ViewInterface.SelectionValid = false;
				ViewInterface.Paint();
			}
			if (k == Keys.Return)
			{
				ViewInterface.SelectionProperties(true);
				// Focus goes back to the picture box after the properties open, so later keys
				// still reach this handler.
				pictureBox1.Focus();
			}
			if (k == Keys.Delete)
			{
				SelectedItemDelete();
			}
			if (k == Keys.Y && e.Modifiers == Keys.Control)
			{
				UndoRedo redo = UndoRedo.Instance;
				if (redo.IsRedoPossible())
				{
					redo_Click(sender, e);
				}
			}
			if (k == Keys.Z)
			{
				if (e.Modifiers == Keys.Control)
				{
					UndoRedo undo = UndoRedo.Instance;
					if (undo.IsUndoPossible())
					{
						undo_Click(sender, e);
					}
				}
			}
		}


		#endregion

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ViewInterface.SelectionValid)
				SelectedItemDelete();
		}

		/// <summary>
		/// Leak, Gasbag and Bypass objects are removed through the operations form's actions, and
		/// all other objects through the grid. The selection and properties are cleared and the
		/// canvas repainted even when no valid selection existed.
		/// </summary>
		private void SelectedItemDelete()
		{
			if (ViewInterface.SelectionValid == true)
			{
				if (ViewInterface.SelectedItm is Leak || ViewInterface.SelectedItm is Gasbag || ViewInterface.SelectedItm is Bypass)
					MyOperationsForm.RemoveActions(ViewInterface.SelectedItm);
				else
					ViewInterface.MyGrid.RemoveObject(ViewInterface.SelectedItm);
			}
			ViewInterface.SelectionValid = false;
			ViewInterface.SelectionProperties(false);
			ViewInterface.Paint();
		}

		private void moveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Move mode is entered only when something is selected.
			if (ViewInterface.SelectionValid == true)
			{
				ViewInterface.SetMouseMode(ViewInterface.eMouseMode.moveObject);
				toggleMode();
			}
		}

		private void addLengthToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.addLengthPipe);
			toggleMode();
		}

		private void splitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Splits the selected pipeline at the world point under _ptStart. Nothing happens if
			// the selection is not a Pipeline.
			if (ViewInterface.SelectedItm is Pipeline)
				DrawInterface.SplitPipe((Pipeline)ViewInterface.SelectedItm, new GeoPointD(ViewInterface.ToWorldCoordinates(ViewInterface._ptStart), Conversion.DisplayCoordinateSystem));
		}

		private void editPointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FutureFeature();
		}

		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ViewInterface.SelectionValid == true)
			{
				ViewInterface.SelectionProperties(true);
				pictureBox1.Focus();
			}
		}

		private void bedrijfsmiddelenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewAssetsForm();
		}

		private void toNewSubgridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveToNewSubgrid moveToSubGridDialog = new MoveToNewSubgrid(ViewInterface.ActiveSubgrid, true);
			moveToSubGridDialog.Owner = this;
			moveToSubGridDialog.ShowDialog();
			SynchronizeActiveNetComboBox();

			EnableMenus(ViewInterface.ActiveSubgrid != null);
			ViewInterface.Paint();
		}

		private void deleteFenceObjectsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Runs DeleteFenceObjects(true) only while tsbSelectieOpheffen is enabled. The handler
			// below calls it with false and without that check.
			if (tsbSelectieOpheffen.Enabled)
			{
				ViewInterface.ActiveSubgrid.DeleteFenceObjects(true);
				ViewInterface.Paint();
			}
		}

		private void removeObjectsOutsideFenceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewInterface.ActiveSubgrid.DeleteFenceObjects(false);
			ViewInterface.Paint();
		}

		private void LabelTSB_Click(object sender, EventArgs e)
		{
			//ToolstripButtons influencing idLabels;
			IDLabelSettings idLabelSettings = IDLabelSettings.Instance;
			// All eight label settings are copied on every click, so one click on any label button
			// brings every setting back in step with its button.
			idLabelSettings.ShowPipeID = pipeLabelTSB.Checked;
			idLabelSettings.ShowStationID = stationLabelTSB.Checked;
			idLabelSettings.ShowValveID = valveLabelTSB.Checked;
			idLabelSettings.ShowConsumerID = consumerLabelTSB.Checked;
			idLabelSettings.ShowProfileConsumerID = profileConsumerTSB.Checked;
			idLabelSettings.ShowHeightNodeID = heightNodeLabelTSB.Checked;
			idLabelSettings.ShowWorkplanLabel = workplanLabelTSB.Checked;
			idLabelSettings.ShowPostItLabel = postItLabelTSB.Checked;
			ViewInterface.Paint();
		}

		private void flowDirectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewInterface.ShowFlowDirection = flowDirectionPToolStripMenuItem.Checked;
			ViewInterface.Paint();
		}

		private void pipeResultTexttoolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.ShowPipeResultsText = textPToolStripButton.Checked;
			ViewInterface.Paint();
		}

		private void legendaToolStripButton_Click(object sender, EventArgs e)
		{
			// Legend buttons only change visibility and return focus to the picture box. Unlike
			// the result-text buttons, they do not call Paint here.
			ViewInterface.PipeLegenda.Visible = legendaToolStripButton.Checked;
			pictureBox1.Focus();
		}

		private void legendaKToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.KnoopLegenda.Visible = legendaKToolStripButton.Checked;
			pictureBox1.Focus();
		}

		private void textKToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.ShowKnoopResultsText = textKToolStripButton.Checked;
			ViewInterface.Paint();
		}

		private void textSToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.ShowStationResultsText = textSToolStripButton.Checked;
			ViewInterface.Paint();
		}

		private void legendaSToolStripButton_Click(object sender, EventArgs e)
		{
			ViewInterface.StationLegenda.Visible = legendaSToolStripButton.Checked;
			pictureBox1.Focus();
		}

		private void searchToolStripTextBox_Click(object sender, EventArgs e)
		{
			// Turns off focus for the picture box when the search box is clicked.
			ViewInterface.PictureBoxCanHaveFocus = false;
		}

		private void searchToolStripTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Return in the search box runs the search button's handler, passing the key event as
			// its arguments.
			if (e.KeyCode == Keys.Return)
				searchToolStripButton_Click(sender, e);
		}

		private void tsbScale_Click(object sender, EventArgs e)
		{
			// Reads tsbGridLines.Checked rather than the sender, and stores it in the shared label
			// settings.
			IDLabelSettings.Instance.ShowGridLines = tsbGridLines.Checked;
			ViewInterface.Paint();
		}
	}
}
