/*
 * Drives the main form's menus, toolbars and saved layout from the state held in ViewInterface,
 * License.Instance and the application settings. Theme menu items are paired with theme
 * categories, and the static initializers give each category its starting state; the CML and ML
 * categories are touched only under the CML licence. EnableMenus is the central switch: it forces
 * everything off when no subgrid is active, combines the fence, post-it count and licence flags
 * for each item, and hands the drawing buttons to EnableDrawMenus and its one-button helpers.
 * Toolstrip positions are written to user settings as a location plus a panel name, and Form1_Load
 * reads them back before the recent-file menu and environment are set up.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ConversionLibrary;
using DgvFilterPopup;
using ExtensionMethods;
using Newtonsoft.Json.Linq;
using EGIS.ShapeFileLib;
using Message = DalvaNex.Properties.Messages;

namespace DalvaNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Pairs each station theme menu item with its category through SetThemeToolStrip. In this
        /// file this list is the only link between these items and their categories, so a new
        /// station category needs a line here.
        /// </summary>
        private void SetThemeToolStripForStations()
        {
            SetThemeToolStrip(theme20ToolStripMenuItem, Theme.eThemeCategory.SNone);
            SetThemeToolStrip(theme21ToolStripMenuItem, Theme.eThemeCategory.SFlow);
            SetThemeToolStrip(theme22ToolStripMenuItem, Theme.eThemeCategory.SLimited);
            SetThemeToolStrip(theme23ToolStripMenuItem, Theme.eThemeCategory.SState);
            SetThemeToolStrip(theme24ToolStripMenuItem, Theme.eThemeCategory.SOutletPressure);
            SetThemeToolStrip(theme25ToolStripMenuItem, Theme.eThemeCategory.SCML);
            SetThemeToolStrip(theme26ToolStripMenuItem, Theme.eThemeCategory.SML);
            SetThemeToolStrip(theme27ToolStripMenuItem, Theme.eThemeCategory.SInletPressure);
            SetThemeToolStrip(themeInletPressureToLowTSMI, Theme.eThemeCategory.SInletPressureToLow);
        }

        /// <summary>
        /// Node counterpart of the station pairing. theme67 belongs to the node group even though
        /// its number lies outside the 40s used by the other node items.
        /// </summary>
        private void SetThemeToolStripForNodes()
        {
            SetThemeToolStrip(theme40ToolStripMenuItem, Theme.eThemeCategory.ENone);
            SetThemeToolStrip(theme41ToolStripMenuItem, Theme.eThemeCategory.ENodes);
            SetThemeToolStrip(theme42ToolStripMenuItem, Theme.eThemeCategory.ETolerance);
            SetThemeToolStrip(theme43ToolStripMenuItem, Theme.eThemeCategory.ECML);
            SetThemeToolStrip(theme44ToolStripMenuItem, Theme.eThemeCategory.EML);
            SetThemeToolStrip(theme67ToolStripMenuItem, Theme.eThemeCategory.ENumberOfConsumers);
        }

        /// <summary>
        /// Pipeline counterpart. The item numbers do not follow the category order (theme0 is
        /// material, theme1ToolStripMenuItem1 is speed), so match items by the category on each
        /// line, not by number.
        /// </summary>
        private void SetThemeToolStripForPipelines()
        {
            SetThemeToolStrip(themeLNoneToolStripMenuItem, Theme.eThemeCategory.LNone);
            SetThemeToolStrip(theme0ToolStripMenuItem, Theme.eThemeCategory.LMaterial);
            SetThemeToolStrip(theme11ToolStripMenuItem, Theme.eThemeCategory.LDiameters);
            SetThemeToolStrip(theme1ToolStripMenuItem1, Theme.eThemeCategory.LSpeed);
            SetThemeToolStrip(theme12ToolStripMenuItem1, Theme.eThemeCategory.LSpeedFlow);
            SetThemeToolStrip(theme2ToolStripMenuItem1, Theme.eThemeCategory.LLooptijd);
            SetThemeToolStrip(theme3ToolStripMenuItem1, Theme.eThemeCategory.LVoeding);
            SetThemeToolStrip(theme4ToolStripMenuItem, Theme.eThemeCategory.LPressure);
            SetThemeToolStrip(theme5ToolStripMenuItem, Theme.eThemeCategory.LDrukGradient);
            SetThemeToolStrip(theme6ToolStripMenuItem, Theme.eThemeCategory.LFlow);
            SetThemeToolStrip(theme13ToolStripMenuItem1, Theme.eThemeCategory.LFlowSpeed);
            SetThemeToolStrip(theme7ToolStripMenuItem, Theme.eThemeCategory.LState);
            SetThemeToolStrip(theme8ToolStripMenuItem, Theme.eThemeCategory.LCML);
            SetThemeToolStrip(theme9ToolStripMenuItem, Theme.eThemeCategory.LML);
            SetThemeToolStrip(theme10ToolStripMenuItem, Theme.eThemeCategory.LAge);
            SetThemeToolStrip(thDesignDifferenceToolStripMenuItem, Theme.eThemeCategory.LDesignDifference);
        }

        /// <summary>
        /// Sets the starting states for consumer themes. The none category is the one Active theme
        /// and every other consumer category starts Inactive. The method is static and uses only
        /// the shared ViewInterface themes, not this form.
        /// </summary>
        private static void InitializeStateOfConsumerThemes()
        {
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CNone).State = Theme.eState.Active;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CGVConsumption).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CProfileConsumerConsumption).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CProfileConsumer).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CTotalConsumption).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CProfileConsumerSYC).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.CProfileConsumerPeak).State = Theme.eState.Inactive;
        }

        /// <summary>
        /// Station themes start with none Active. Inlet pressure is set Invisible rather than
        /// Inactive, and Form1_Load hides any menu item whose Tag theme is in that state.
        /// </summary>
        private static void InitializeStateOfStationThemes()
        {
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SNone).State = Theme.eState.Active;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SFlow).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SLimited).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SState).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SOutletPressure).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SInletPressure).State = Theme.eState.Invisible;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.SInletPressureToLow).State = Theme.eState.Inactive;

            // Without the CML licence the CML and ML categories are not assigned here at all, so
            // they keep whatever state they already had. The two separate checks behave the same
            // as one combined check.
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.SCML).State = Theme.eState.Inactive;
            }
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.SML).State = Theme.eState.Inactive;
            }
        }

        /// <summary>
        /// Node themes follow the same pattern: none is Active, the rest are Inactive, and CML/ML
        /// are set only under the CML licence.
        /// </summary>
        private static void InitializeStateOfNodeThemes()
        {
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.ENone).State = Theme.eState.Active;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.ENodes).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.ETolerance).State = Theme.eState.Inactive;

            // As with stations, the CML and ML node themes stay untouched when the licence lacks
            // the CML module.
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.ECML).State = Theme.eState.Inactive;
            }
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.EML).State = Theme.eState.Inactive;
            }
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.ENumberOfConsumers).State = Theme.eState.Inactive;
        }

        /// <summary>
        /// Pipeline themes follow the same rule. Every category not tied to a licence, including
        /// design difference, is set Inactive, while CML and ML depend on the licence.
        /// </summary>
        private static void InitializeStateOfPipelineThemes()
        {
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LNone).State = Theme.eState.Active;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LMaterial).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LDiameters).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LSpeed).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LSpeedFlow).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LFlowSpeed).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LLooptijd).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LVoeding).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LPressure).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LDrukGradient).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LFlow).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LState).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LAge).State = Theme.eState.Inactive;
            ViewInterface.ThemeByIdx(Theme.eThemeCategory.LDesignDifference).State = Theme.eState.Inactive;
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.LCML).State = Theme.eState.Inactive;
            }
            if (License.Instance.CmlModule)
            {
                ViewInterface.ThemeByIdx(Theme.eThemeCategory.LML).State = Theme.eState.Inactive;
            }
        }

        /// <summary>
        /// Builds one menu item per ePressureUnit value. Each item is named and labelled with the
        /// enum name and carries the enum value itself in Tag. All items share
        /// switchPressureUnit_DropDownItemClicked as their click handler.
        /// </summary>
        private void InitializePressureUnitDropDownBox()
        {
            ToolStripDropDown dropDown = new ToolStripDropDown();

            foreach (Pressure.ePressureUnit unit in Enum.GetValues(typeof(Pressure.ePressureUnit)))
            {
                // The item for bar is the one that starts checked.
                ToolStripMenuItem item = new ToolStripMenuItem(unit.ToString())
                {
                    Name = unit.ToString(),
                    Tag = unit,
                    Checked = unit == Pressure.ePressureUnit.bar
                };
                item.Click += switchPressureUnit_DropDownItemClicked;
                switchPressureUnit.DropDown.Items.Add(item);
            }
            // The button caption shows the unit currently held in ViewOptions, using the same enum
            // name as the items.
            switchPressureUnit.Text = ViewOptions.Instance.PressureUnits.ToString();
        }

        /// <summary>
        /// Any change of the current view refreshes the back and forward buttons, because both
        /// depend on the position in the view history.
        /// </summary>
        private void ViewInterface_ViewChanged(object sender, EventArgs e)
        {
            EnableViewHistoryButtons();
        }

        /// <summary>
        /// Each button mirrors whether UndoRedo.Instance reports that a step is possible in its
        /// direction.
        /// </summary>
        private void UnDo_EnableDisableUndoRedoFeature(object sender, EventArgs e)
        {
            UndoRedo undoRedo = UndoRedo.Instance;
            btnUndoX.Enabled = undoRedo.IsUndoPossible() ? true : false;
            btnRedoX.Enabled = undoRedo.IsRedoPossible() ? true : false;
        }

        /// <summary>
        /// Only the main menu strip is switched here: passing true turns it off. The toolbars keep
        /// their state, and toggleMode runs afterwards, as it does in EnableMenus.
        /// </summary>
        public void DisableAllMenus(bool disable)
        {
            menuStrip1.Enabled = !disable;
            toggleMode();
        }

        /// <summary>
        /// Central enable pass for menus and toolbars. The incoming flag is ANDed with the presence
        /// of an active subgrid, so EnableMenus(true) with no subgrid still disables everything the
        /// flag controls. Licence-bound items take Visible from the licence alone and Enabled from
        /// both the licence and the flag.
        /// </summary>
        public void EnableMenus(bool enable)
        {
            enable = enable && ViewInterface.ActiveSubgrid != null;

            License license = License.Instance;

            PaintButtons();
            EnableViewHistoryButtons();
            // A fence needs more than two points, that is at least three, before clearing the
            // selection is offered. Two points cannot enclose an area.
            tsbSelectieOpheffen.Enabled = enable && (ViewInterface.Fence.Count > 2); // enkel actief als er een fence is gedefinieerd
            // Checked follows FenceValid, which is a separate condition from the point count. The
            // fence save item and the fence-object items further down read this value.
            tsbSelectieOpheffen.Checked = enable && ViewInterface.FenceValid; // checked als er een fence is gedefinieerd
            workplanLabelTSB.Visible = enable && license.OpsModule;

            // Save is also blocked for a read-only file, while Save As stays available.
            saveToolStripMenuItem.Enabled = enable && !IsReadOnly;
            saveAsToolStripMenuItem.Enabled = enable;
            exportNaarESRIshapeToolStripMenuItem.Enabled = enable;
            postItsToolStripMenuItem.Enabled = enable;
            // The post-it save and remove items need at least one post-it. postItsChanged keeps
            // these two items in step when the collection changes later.
            savePostItsToolStripMenuItem.Enabled = enable && (ViewInterface.MyGrid.PostIts.Count > 0);
            FenceToolStripMenuItem.Enabled = enable;
            // These fence items read tsbSelectieOpheffen after it was set above, so they already
            // include the enable flag. Moving the toolbar lines below them would make them read
            // stale values.
            FenceSaveToolStripMenuItem.Enabled = tsbSelectieOpheffen.Checked;
            reportToolStripMenuItem.Enabled = enable && license.RapModule;
            collectionsToolStripMenuItem.Enabled = enable;
            removeAllPostItsToolStripMenuItem.Enabled = enable && (ViewInterface.MyGrid.PostIts.Count > 0);
            selectieOpheffenToolStripMenuItem.Enabled = enable && tsbSelectieOpheffen.Enabled;
            selectieOpheffenToolStripMenuItem.Checked = tsbSelectieOpheffen.Checked;
            deleteFenceObjectsToolStripMenuItem.Enabled = tsbSelectieOpheffen.Checked && tsbSelectieOpheffen.Enabled;
            removeObjectsOutsideFenceToolStripMenuItem.Enabled = tsbSelectieOpheffen.Checked && tsbSelectieOpheffen.Enabled;
            moveToNewSubgridToolStripMenuItem.Enabled = tsbSelectieOpheffen.Checked && tsbSelectieOpheffen.Enabled;
            calculateToolStripMenuItem.Enabled = enable;
            // Pattern for licence-bound items: Visible shows whether the feature is licensed at
            // all, and Enabled also needs an active subgrid. Example: with N1StationCapacity
            // licensed and no active subgrid, the item is shown but greyed out.
            stationCapacityToolStripMenuItem.Visible = license.N1StationCapacity;
            stationCapacityToolStripMenuItem.Enabled = enable && license.N1StationCapacity;
            calculateDimensionsToolStripMenuItem.Enabled = enable && license.DsModule;
            calculateProfileToolStripMenuItem.Enabled = enable && license.CprModule;
            calculateCMLToolStripMenuItem.Enabled = enable && license.CmlModule;
            operationsToolStripMenuItem.Enabled = enable && license.OpsModule;
            greenPlusToolStripMenuItem.Enabled = enable && license.GreenPlusModule;
            // Station design and finance follow the same split between visible and enabled as
            // station capacity.
            stationOntwerpToolStripMenuItem.Visible = license.StationDesign;
            stationOntwerpToolStripMenuItem.Enabled = enable && license.StationDesign;
            analyzeToolStripMenuItem.Enabled = enable;
            financeToolStripMenuItem.Visible = license.FinanceModule;
            financeToolStripMenuItem.Enabled = enable && license.FinanceModule;
            viewMaterialsToolStripMenuItem.Enabled = enable;
            // Regulator settings stay disabled on a demo licence even when a grid is loaded.
            viewRegulatorSettingsToolStripMenuItem.Enabled = enable && !license.IsDemo;
            viewSmallCustomerSettingsToolStripMenuItem.Enabled = enable;
            viewConsumerSettingsToolStripMenuItem.Enabled = enable;
            gasToolStripMenuItem.Enabled = enable;
            viewProfilesToolStripMenuItem.Enabled = enable;
            yearTemperaturesToolStripMenuItem.Enabled = enable;
            // Storing sets and pressure-profile generation are both tied to the GreenPlus licence,
            // like the GreenPlus menu above.
            storingsetsToolStripMenuItem.Visible = license.GreenPlusModule;
            storingsetsToolStripMenuItem.Enabled = enable && license.GreenPlusModule;
            generatePressureProfileToolStripMenuItem.Visible = license.GreenPlusModule;
            generatePressureProfileToolStripMenuItem.Enabled = enable && license.GreenPlusModule;
            // The administrator item is only shown or hidden here; this method does not set its
            // Enabled state.
            toolStripMenuItemAdministrator.Visible = license.Administrator;

            // These three toolbars are switched as whole blocks, unlike the individual menu items
            // above.
            toolStripResults.Enabled = enable;
            toolStripGridSelection.Enabled = enable;
            toolStripCalculate.Enabled = enable;

            // The drawing buttons receive the already reduced flag, so a missing subgrid turns
            // them off as well.
            EnableDrawMenus(enable);
            // When the menus go off, each of the four legend buttons is unchecked and its legend
            // hidden, so button and legend always agree.
            if (!enable)
            {
                legendaToolStripButton.Checked = false;
                ViewInterface.PipeLegenda.Visible = false;
                legendaSToolStripButton.Checked = false;
                ViewInterface.StationLegenda.Visible = false;
                legendaKToolStripButton.Checked = false;
                ViewInterface.KnoopLegenda.Visible = false;
                legendaConsumerToolStripButton.Checked = false;
                ViewInterface.ConsumeLegenda.Visible = false;
            }
            // toggleMode is called last, after all enable and check states have been set.
            toggleMode();
        }

        /// <summary>
        /// Back is possible when the index is past the first entry, and forward when it is before
        /// the last. Example: three stored views at index 2 enable back and disable forward. An
        /// empty history at index 0 gives Count()-1 = -1, so both buttons stay off.
        /// </summary>
        private void EnableViewHistoryButtons()
        {
            tsbPreviousView.Enabled = ViewInterface.CurrentViewIdx > 0;
            tsbNextView.Enabled = ViewInterface.CurrentViewIdx < (ViewInterface.ViewHistory.Count() - 1);
        }

        /// <summary>
        /// The EnablePlace helpers each set a single toolbar button; EnableDrawMenus decides the
        /// value each one receives.
        /// </summary>
        private void EnablePlacePipe(bool enable)
        {
            placePipeToolStripButton.Enabled = enable;
        }

        private void EnablePlaceStation(bool enable)
        {
            placeStationToolStripButton.Enabled = enable;
        }

        private void EnablePlaceCompressor(bool enable)
        {
            placeCompressorToolStripButton.Enabled = enable;
        }

        private void EnablePlaceValve(bool enable)
        {
            placeValveToolStripButton.Enabled = enable;
        }

        private void EnablePlaceProfileConsumer(bool enable)
        {
            placeProfileConsumerToolStripButton.Enabled = enable;
        }

        private void EnablePlaceSupplier(bool enable)
        {
            placeSupplierToolStripButton.Enabled = enable;
        }

        private void EnablePlaceConsumer(bool enable)
        {
            placeConsumerToolStripButton.Enabled = enable;
        }

        private void EnablePlaceHeightNode(bool enable)
        {
            placeHeightNodeToolStripButton.Enabled = enable;
        }

        private void EnablePlacePostIt(bool enable)
        {
            postitToolStripButton.Enabled = enable;
        }

        /// <summary>
        /// Decides each drawing button from what the active subgrid already contains. The subgrid
        /// null check is repeated here, so the method does not rely on its caller having checked
        /// it; with false or no subgrid, every button goes off.
        /// </summary>
        private void EnableDrawMenus(bool enable)
        {
            if (enable && (ViewInterface.ActiveSubgrid != null))
            {
                EnablePlacePipe(ViewInterface.ActiveSubgrid.materials.Count > 0);         // enable when at leat one material is defined
                EnablePlaceStation(enable);
                EnablePlaceCompressor(enable);
                EnablePlaceValve(enable);
                EnablePlaceProfileConsumer(ViewInterface.ActiveSubgrid.HasProfiles());  // enable when at leat one profile is defined
                // Suppliers share the profile condition with profile consumers. Stations,
                // compressors, valves, height nodes and post-its need nothing beyond an active
                // subgrid.
                EnablePlaceSupplier(ViewInterface.ActiveSubgrid.HasProfiles());
                EnablePlaceConsumer(ViewInterface.ActiveSubgrid.largeCustomerDefinitions.Count > 0); // enable when at leat one predefined customer-profile is defined
                EnablePlaceHeightNode(enable);
                EnablePlacePostIt(enable);
            }
            else
            {
                EnablePlacePipe(false);
                EnablePlaceStation(false);
                EnablePlaceCompressor(false);
                EnablePlaceValve(false);
                EnablePlaceProfileConsumer(false);
                EnablePlaceSupplier(false);
                EnablePlaceConsumer(false);
                EnablePlaceHeightNode(false);
                EnablePlacePostIt(false);
            }
        }

        /// <summary>
        /// The numbers are positions in the toolbar's image list, so reordering that list changes
        /// which icon each button shows. Buttons not listed here are left as they are.
        /// </summary>
        private void SetImagesForToolStrip()
        {
            selectToolStripButton.ImageIndex = 21;
            placePipeToolStripButton.ImageIndex = 9;
            placeStationToolStripButton.ImageIndex = 14;
            placeValveToolStripButton.ImageIndex = 0;
            placeProfileConsumerToolStripButton.ImageIndex = 13;
            placeHeightNodeToolStripButton.ImageIndex = 4;
            searchToolStripButton.ImageIndex = 31;
        }

        /// <summary>
        /// sets checkbox in menus in the toolStrip to the setting
        /// </summary>
        private void SetTSBChecked()
        {
            // Each label item both shows the stored value and is locked when that setting is
            // read-only. The grid-lines button only takes the value.
            IDLabelSettings idLabelSettings = IDLabelSettings.Instance;

            SetTSBToolStripMenuItem(pipeLabelTSB, idLabelSettings.ShowPipeIDSettings);
            SetTSBToolStripMenuItem(stationLabelTSB, idLabelSettings.ShowStationIDSettings);
            SetTSBToolStripMenuItem(valveLabelTSB, idLabelSettings.ShowValveIDSettings);
            SetTSBToolStripMenuItem(profileConsumerTSB, idLabelSettings.ShowProfileConsumerIDSettings);
            SetTSBToolStripMenuItem(heightNodeLabelTSB, idLabelSettings.ShowHeightNodeIDSettings);
            SetTSBToolStripMenuItem(consumerLabelTSB, idLabelSettings.ShowConsumerIDSettings);
            SetTSBToolStripMenuItem(workplanLabelTSB, idLabelSettings.ShowWorkplanLabelSettings);
            tsbGridLines.Checked = idLabelSettings.ShowGridLines;
            SetTSBToolStripMenuItem(postItLabelTSB, idLabelSettings.ShowPostItLabelSettings);
        }

        /// <summary>
        /// Maps one boolean setting onto a menu item: Checked follows Value, and a ReadOnly setting
        /// disables the item so the user cannot toggle it.
        /// </summary>
        private void SetTSBToolStripMenuItem(ToolStripMenuItem item, BoolSettingsItem setting)
        {
            item.Checked = setting.Value;
            item.Enabled = !setting.ReadOnly;
        }

        /// <summary>
        /// Calculation value changes and subgrid changes both just refresh the status display
        /// through UpdateStatus.
        /// </summary>
        private void CalculationValueChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateStatus();
        }

        private void SubGridChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateStatus();
        }

        #region form-events

        /// <summary>
        /// Runs the startup sequence in order: bind the subgrids, show or hide the theme items,
        /// restore the toolbar layout, load and show the recent-file list, then call
        /// InitializeEnvironment and UpdateStatus.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            subGridsBindingSource.DataSource = ViewInterface.MyGrid.SubGrids;
            // get all visible themes and adjust the visibility of the menuitem

            themeLNoneToolStripMenuItem.Visible = ((Theme)themeLNoneToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            // Each cast needs a Theme in the item's Tag at this point. A Tag of another type
            // throws InvalidCastException, and a null Tag fails on .State. Only Invisible hides an
            // item; Active and Inactive themes stay listed.
            theme0ToolStripMenuItem.Visible = ((Theme)theme0ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme4ToolStripMenuItem.Visible = ((Theme)theme4ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme5ToolStripMenuItem.Visible = ((Theme)theme5ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme6ToolStripMenuItem.Visible = ((Theme)theme6ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme7ToolStripMenuItem.Visible = ((Theme)theme7ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme8ToolStripMenuItem.Visible = ((Theme)theme8ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme9ToolStripMenuItem.Visible = ((Theme)theme9ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme10ToolStripMenuItem.Visible = ((Theme)theme10ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme1ToolStripMenuItem1.Visible = ((Theme)theme1ToolStripMenuItem1.Tag).State != Theme.eState.Invisible;
            theme2ToolStripMenuItem1.Visible = ((Theme)theme2ToolStripMenuItem1.Tag).State != Theme.eState.Invisible;
            theme3ToolStripMenuItem1.Visible = ((Theme)theme3ToolStripMenuItem1.Tag).State != Theme.eState.Invisible;

            theme40ToolStripMenuItem.Visible = ((Theme)theme40ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme41ToolStripMenuItem.Visible = ((Theme)theme41ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme42ToolStripMenuItem.Visible = ((Theme)theme42ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme43ToolStripMenuItem.Visible = ((Theme)theme43ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme44ToolStripMenuItem.Visible = ((Theme)theme44ToolStripMenuItem.Tag).State != Theme.eState.Invisible;

            theme20ToolStripMenuItem.Visible = ((Theme)theme20ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme21ToolStripMenuItem.Visible = ((Theme)theme21ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme22ToolStripMenuItem.Visible = ((Theme)theme22ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme23ToolStripMenuItem.Visible = ((Theme)theme23ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme24ToolStripMenuItem.Visible = ((Theme)theme24ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme25ToolStripMenuItem.Visible = ((Theme)theme25ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme26ToolStripMenuItem.Visible = ((Theme)theme26ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme27ToolStripMenuItem.Visible = ((Theme)theme27ToolStripMenuItem.Tag).State != Theme.eState.Invisible;

            theme60ToolStripMenuItem.Visible = ((Theme)theme60ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme61ToolStripMenuItem.Visible = ((Theme)theme61ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme62ToolStripMenuItem.Visible = ((Theme)theme62ToolStripMenuItem.Tag).State != Theme.eState.Invisible;
            theme63ToolStripMenuItem.Visible = ((Theme)theme63ToolStripMenuItem.Tag).State != Theme.eState.Invisible;

            // Saved toolbar panels and positions are applied before the container's strips are
            // grown and before the recent-file list is loaded and turned into a menu.
            RestoreToolStripLocations();
            toolStripContainer1.GrowStripsWithItems();
            LoadRecentList();
            UpdateMRUMenu();

            InitializeEnvironment();
            UpdateStatus();
        }

        /// <summary>
        /// Stores the location of each of the six toolbars and the name of the container panel it
        /// sits in, then persists the user settings with Save. A strip outside a container panel
        /// stores an empty panel name, which on restore keeps its current parent.
        /// </summary>
        private void SaveToolStripLocations()
        {
            DalvaNex.Properties.Settings.Default.toolStripGeneralLocation = this.toolStripGeneral.Location;
            DalvaNex.Properties.Settings.Default.toolStripGeneralParent = GetToolStripParentName(this.toolStripGeneral);

            DalvaNex.Properties.Settings.Default.toolStripViewLocation = this.toolStripView.Location;
            DalvaNex.Properties.Settings.Default.toolStripViewParent = GetToolStripParentName(this.toolStripView);

            DalvaNex.Properties.Settings.Default.toolStripGridSelectionLocation = this.toolStripGridSelection.Location;
            DalvaNex.Properties.Settings.Default.toolStripGridSelectionParent = GetToolStripParentName(this.toolStripGridSelection);

            DalvaNex.Properties.Settings.Default.toolStripCalculateLocation = this.toolStripCalculate.Location;
            DalvaNex.Properties.Settings.Default.toolStripCalculateParent = GetToolStripParentName(this.toolStripCalculate);

            DalvaNex.Properties.Settings.Default.toolStripResultsLocation = this.toolStripResults.Location;
            DalvaNex.Properties.Settings.Default.toolStripResultsParent = GetToolStripParentName(this.toolStripResults);

            DalvaNex.Properties.Settings.Default.toolStripOperationsLocation = this.toolStripOperations.Location;
            DalvaNex.Properties.Settings.Default.toolStripOperationsParent = GetToolStripParentName(this.toolStripOperations);

            DalvaNex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Stores the preferred map colour as the integer value of its enum and saves straight
        /// away.
        /// </summary>
        private void SaveUserSettings()
        {
            DalvaNex.Properties.Settings.Default.LastUsedMapColor = (int)ViewInterface.PreferedColor;
            DalvaNex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reverses SaveToolStripLocations. Layout is suspended so all the moves are applied
        /// together in ResumeLayout(true). Dock is cleared first because a docked strip gets its
        /// position from docking and would ignore the stored Location.
        /// </summary>
        private void RestoreToolStripLocations()
        {
            this.toolStripContainer1.SuspendLayout();
            this.toolStripGeneral.Dock = DockStyle.None;
            this.toolStripCalculate.Dock = DockStyle.None;
            this.toolStripResults.Dock = DockStyle.None;
            this.toolStripView.Dock = DockStyle.None;
            this.toolStripGridSelection.Dock = DockStyle.None;
            this.toolStripOperations.Dock = DockStyle.None;

            // Parent is set before Location because the location is relative to the new panel. An
            // empty or unknown saved name yields null, and ?? then keeps the current parent; the
            // saved Location is still applied there.
            toolStripCalculate.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripCalculateParent) ?? toolStripCalculate.Parent;
            toolStripCalculate.Location = DalvaNex.Properties.Settings.Default.toolStripCalculateLocation;

            toolStripGridSelection.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripGridSelectionParent) ?? toolStripGridSelection.Parent;
            toolStripGridSelection.Location = DalvaNex.Properties.Settings.Default.toolStripGridSelectionLocation;

            toolStripView.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripViewParent) ?? toolStripView.Parent;
            toolStripView.Location = DalvaNex.Properties.Settings.Default.toolStripViewLocation;

            toolStripResults.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripResultsParent) ?? toolStripResults.Parent;
            toolStripResults.Location = DalvaNex.Properties.Settings.Default.toolStripResultsLocation;

            toolStripGeneral.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripGeneralParent) ?? toolStripGeneral.Parent;
            toolStripGeneral.Location = DalvaNex.Properties.Settings.Default.toolStripGeneralLocation;

            toolStripOperations.Parent = GetToolStripParentByName(this.toolStripContainer1, DalvaNex.Properties.Settings.Default.toolStripOperationsParent) ?? toolStripOperations.Parent;
            toolStripOperations.Location = DalvaNex.Properties.Settings.Default.toolStripOperationsLocation;

            this.toolStripContainer1.ResumeLayout(true);
        }

        /// <summary>
        /// Translates a strip's parent into one of four fixed names. These strings must match those
        /// in GetToolStripParentByName exactly, or restored strips stay where they are. Example: a
        /// strip in its container's left panel saves "LeftToolStripPanel", which restores as
        /// container.LeftToolStripPanel.
        /// </summary>
        private string GetToolStripParentName(ToolStrip toolStrip)
        {
            string parentName = string.Empty;
            ToolStripPanel panel = toolStrip.Parent as ToolStripPanel;

            // A strip that is not in a ToolStripPanel, or whose panel is not inside a
            // ToolStripContainer, yields an empty name.
            if (panel == null)
            {
                return parentName;
            }

            ToolStripContainer container = panel.Parent as ToolStripContainer;

            if (container == null)
            {
                return parentName;
            }

            if (panel == container.LeftToolStripPanel)
            {
                return "LeftToolStripPanel";
            }
            else if (panel == container.RightToolStripPanel)
            {
                return "RightToolStripPanel";
            }
            else if (panel == container.TopToolStripPanel)
            {
                return "TopToolStripPanel";
            }
            else if (panel == container.BottomToolStripPanel)
            {
                return "BottomToolStripPanel";
            }

            return parentName;
        }

        /// <summary>
        /// Inverse lookup on the given container. Any other text, including an empty string,
        /// returns null so the caller keeps the existing parent.
        /// </summary>
        private ToolStripPanel GetToolStripParentByName(ToolStripContainer container, string parentName)
        {
            if (parentName == "LeftToolStripPanel")
            {
                return container.LeftToolStripPanel;
            }
            else if (parentName == "RightToolStripPanel")
            {
                return container.RightToolStripPanel;
            }
            else if (parentName == "TopToolStripPanel")
            {
                return container.TopToolStripPanel;
            }
            else if (parentName == "BottomToolStripPanel")
            {
                return container.BottomToolStripPanel;
            }

            return null;
        }

        /// <summary>
        /// Keeps the two post-it items in step with the collection on every change, without waiting
        /// for the next EnableMenus pass.
        /// </summary>
        private void postItsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            savePostItsToolStripMenuItem.Enabled = ViewInterface.MyGrid.PostIts.Count > 0;
            removeAllPostItsToolStripMenuItem.Enabled = ViewInterface.MyGrid.PostIts.Count > 0;
        }

        /// <summary>
        /// Shows the Form011 resource text in a message box.
        /// </summary>
        private static void FutureFeature()
        {
            MessageBox.Show(Message.Form011);
        }

        /// <summary>
        /// On close, the form detaches its ActiveSubgridChanged handler so the grid no longer holds
        /// a reference to this form, and it closes mainXMLfile. Each step is skipped when its
        /// object is null.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //  unbind event
            if (ViewInterface.MyGrid != null)
            {
                ViewInterface.MyGrid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
            }
            if (mainXMLfile != null)
            {
                mainXMLfile.Close();
            }
        }
        #endregion form-events

        #region pictureBoxEvents

        /// <summary>
        /// A new bitmap the size of the picture box becomes the total image. The guard matters
        /// because the Bitmap constructor throws for a zero width or height.
        /// </summary>
        private void pictureBox1_Resize(object sender, EventArgs e)
        {
            if ((pictureBox1.Width > 0) && (pictureBox1.Height > 0))
            {
                ViewInterface.TotalImage = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            }
        }

        /// <summary>
        /// Pressing Return opens the properties of the current selection, but only when the
        /// selection is valid and the mouse is in select mode. Focus is then put back on the
        /// picture box after the call.
        /// </summary>
        private void pbxKeyUp(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;

            if (key == Keys.Return)
            {
                if (ViewInterface.SelectionValid)
                {
                    if (ViewInterface.MouseMode == ViewInterface.eMouseMode.select)
                    {
                        ViewInterface.SelectionProperties(true);
                        pictureBox1.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Raised for left clicks through OnMouseLeftClicked.
        /// </summary>
        public event MouseEventHandler MouseLeftClicked;

        /// <summary>
        /// The null-conditional invoke reads the handler list once. Raising the event with no
        /// subscribers does nothing, and a handler removed between the check and the call cannot
        /// cause a null call.
        /// </summary>
        private void OnMouseLeftClicked(MouseEventArgs e)
        {
            MouseLeftClicked?.Invoke(this, e);
        }
        #endregion pictureBoxEvents
    }
}
