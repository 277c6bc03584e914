/*
 * Shows the assets of the chosen sub-grid as DataSet tables bound to one data grid per asset type,
 * filtered by the optional polygon fence on the map, and links grid rows to the map through
 * selection, zoom and colour marking. GetInstance keeps a single instance, and assigning subGrids
 * sets Subgrid, which rebuilds every binding source through SetBindingSources and listens for
 * pipeline list changes. Toggling the fence or the inside/outside choice rebuilds the tables, and
 * undo, redo and the end of a calculation reload every grid. The search dialog, FindNext and the
 * tab handler share foundRows, indexFound, oldSearchString and dgvSearched as one search state.
 * Consumers can also be pasted from tab-separated clipboard text.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using DgvFilterPopup;
using ExtensionMethods;
using DalvaNex.GeoObjects;

namespace DalvaNex.GridViewForms
{
	/// <summary>
	/// This <see cref="Form"/> handles the assets operations in IRENE. It shows the system's assets as list views in separate tabs. One for each type of asset: pipelines, stations, compressors,
	/// small and large customers, producers, valves, height nodes and postits. Furthermore it describes the operations on these assets.
	/// Only one instance of this form is allowed, through the use of the singleton pattern, because the form contains a lot of data of the system at hand.
	/// This form is opened on the tab "Beheer" from <see cref="Form1"/>.
	/// </summary>
	public partial class AssetsForm : Form
	{
	    /// <summary>
	    /// Do paste if clipboard contains text with valid customers.
	    /// </summary>
	    private void PasteConsumersFromClipboard()
	    {
	        // Without text on the clipboard nothing happens. Each line is split on tabs and read
	        // as code, name, definition name, load at column 3, pressure at 6 and the two
	        // coordinates at 7 and 8.
	        if (Clipboard.ContainsText())
	        {
	            // Both converters are built once per paste from the current sub-grid's gas heating
	            // value Hi, so every pasted row is converted with the same gas.
	            SubGrid subgrid = (SubGrid) subGridsBindingSource.Current;

	            var convEnergyToFlow = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWatt, EnergyScale.Cubic_meterPerHour,
	                subgrid.selectedGas.Hi);
	            var convFlowToEnergy = EnergyConverterFactory.CreateConvertor(EnergyScale.Cubic_meterPerHour, EnergyScale.KiloWatt,
	                subgrid.selectedGas.Hi);

	            // A trailing newline produces a last empty row; splitting it on tabs gives one
	            // column, so the check below skips it without a warning.
	            string[] rows = Clipboard.GetText(TextDataFormat.Text).Split('\n');
	            int addedCount = 0;
	            foreach (string row in rows)
	            {
	                string[] cols = row.Split('\t');
	                int colsLength = cols.Length;
	                try
	                {
	                    // A row with three to eight columns passes this check but reads a column
	                    // past its end further down, which throws IndexOutOfRangeException and
	                    // ends in the warning handler, the same as a bad number.
	                    if (colsLength < 3) // require at least 3 columns: name/q/largecustomerdefinition
	                        continue;

	                    // Parent is set first because the definition lookup goes through
	                    // consumer.Parent.
	                    var consumer = new Consumer {Parent = subgrid};
	                    
                        consumer.Code = cols[0];
                        consumer.Name = cols[1];

                        // The definition name must match exactly one entry's name in the
                        // sub-grid's list; with no match the row becomes a FormatException so the
                        // user is warned instead of a consumer being added without a definition.
                        consumer.largeCustomerDefinition = consumer.Parent.largeCustomerDefinitions.Find(cdef => cdef.name == cols[2]);
                        if (consumer.largeCustomerDefinition == null)
	                        throw new FormatException(string.Format(Properties.Messages.ConsumerGridView03, cols[2]));

	                    // A blank column 3 leaves q and Q_E at their defaults. Otherwise the
	                    // column is read as energy in kW when UseEnergy is set and flow is
	                    // derived from it, or as flow in the view's flow units with energy derived
	                    // from m3h.
	                    if (!string.IsNullOrWhiteSpace(cols[3]))
	                    {
	                        if (Properties.Settings.Default.UseEnergy)
	                        {
	                            // it's energy
	                            consumer.Q_E = Convert.ToDouble(cols[3]);
	                            consumer.q.m3h = convEnergyToFlow.Convert(consumer.Q_E);
	                        }
	                        else
	                        {
	                            // it's flow
	                            consumer.q.SetValueInUnit(Convert.ToDouble(cols[3]), viewOptions.FlowUnits);
	                            // The flow is stored in the view's units first, then its m3/h
	                            // value is converted so Q_E describes the same load.
	                            consumer.Q_E = convFlowToEnergy.Convert(consumer.q.m3h);
	                        }
	                    }

	                    // pressure is at 6
	                    if (!string.IsNullOrWhiteSpace(cols[6]))
                            consumer.P.SetValueInUnit(Convert.ToDouble(cols[6]), viewOptions.PressureUnits);

	                    consumer.OriginalPosition = new GeoPointD(Convert.ToDouble(cols[7]),Convert.ToDouble(cols[8]),Conversion.DisplayCoordinateSystem);
	                    // The count grows only after Add returns, so the final total leaves out
	                    // skipped and rejected rows.
	                    consumer.Parent.Add(consumer, false);
	                    addedCount++;
	                }
	                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
	                {
	                    // The warning quotes the failing row; OK goes on with the next row, Cancel
	                    // stops the loop, and consumers already added stay in the sub-grid.
	                    string errorMsg = string.Format(Properties.Messages.ConsumerGridView04,row);
	                    if (
	                        MessageBox.Show(errorMsg, Properties.Messages.MessageboxCaptionWarning, MessageBoxButtons.OKCancel) ==
	                        DialogResult.Cancel)
	                        break;
	                }
	            }

	            // The summary, reload and redraw also run after Cancel, so the grid and map show
	            // the rows added before stopping.
	            MessageBox.Show(string.Format(Properties.Messages.ConsumerGridView06, addedCount));

	            ReloadConsumers((SubGrid) subGridsBindingSource.Current);
	            RefreshDrawing();

	        }
	    }

        /// <summary>
		/// <inheritdoc cref="Control.Click"/>
		/// Used to select an already selected consumer if only one consumer is shown.
		/// </summary>
		private void dgvConsumers_Click(object sender, EventArgs e)
		{
            // Clicking the only row does not change the selection, so SelectionChanged would not
            // fire; calling its handler directly runs the selection handling again.
            if (dgvConsumers.RowCount == 1)
                dgvConsumers_SelectionChanged(sender, e);
        }

		/// <summary>
		/// Gets the only instance of this <see cref="Form"/>, due to the singleton pattern. This instance will be created, when it does not exist yet.
		/// </summary>
		/// <param name="owner">This <see cref="Form"/> will be made modal to the specified owner, when shown.</param>
		/// <returns>The only instance of this <see cref="AssetsForm"/></returns>
		public static AssetsForm GetInstance(Form owner)
		{
            // singleton pattern is used for this form. The method first checks if the the static field instance already references an instance of itself. In that case,
            // that instance is returned. Otherwise, a new instance of itself is created. Furthermore, the created instance will be assigned to the static field and the
            // created instance will then be returned from the method.
            if (openForm == null)
			{
				// The owner is used only when the instance is created; later calls with another
				// owner return the existing form unchanged.
				openForm = new AssetsForm { Owner = owner };
				// On close the form is detached from Form1's calculation events and the sub-grid's
				// pipeline event so they no longer call into it, then disposed, and the static
				// field is cleared so the next GetInstance builds a fresh form.
				openForm.FormClosed += (s, e) =>
				{
                    if (openForm.Owner is Form1 form1)
                    {
                        form1.CalculationStarted -= openForm.calculatingStarted;
                        form1.CalculationStopped -= openForm.calculatingStopped;
                    }
					if (openForm.Subgrid != null)
						openForm.Subgrid.PipelinesListChanged -= openForm.UpdateViewPipelines;
					openForm.Dispose();
					openForm = null;				
				};
			}
            // Both a new and an existing instance are brought to front; showing the form is left
            // to the caller.
            openForm.BringToFront();
			return openForm;
		}

		/// <summary>
		/// Gets the current <see cref="SubGrid"/> of the <see cref="BindingSource"/> <see cref="subGridsBindingSource"/> being show in this <see cref="AssetsForm"/>.
		/// </summary>
		private SubGrid CurrentSubGrid => (SubGrid) subGridsBindingSource.Current;

        #region fields

        /// <summary>
        /// Write-only. The list feeds the combo box's binding source, and the position moves to the
        /// ActiveSubGrid of the first entry's Parent. An empty list only changes the data source
        /// and leaves Subgrid as it was.
        /// </summary>
        public List<SubGrid> subGrids
		{
			set
			{
				_subGrids = value; // make sure this instance has the specified list.
				subGridsBindingSource.DataSource = _subGrids;
				if (_subGrids.Count > 0)
				{
					comboBox1.ChangeBoundList(() => subGridsBindingSource.Position = _subGrids.IndexOf(_subGrids[0].Parent.ActiveSubGrid));
					// CurrentChanged is hooked only in Load, so before then moving the position
					// would not update Subgrid; it is set directly here as well, and the setter
					// ignores a repeat of the same value.
					Subgrid = _subGrids[0].Parent.ActiveSubGrid;
				}
			}
		}
		private System.Windows.Forms.DataGridViewCellStyle decimalStyle = new DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle integerStyle = new DataGridViewCellStyle();
		private ViewOptions viewOptions = ViewOptions.Instance; // Moet voor alle grid tabblaadjes getoond worden...

		/// <summary>
		/// Starts true, so once the fence filter is switched on it keeps objects inside the polygon
		/// until fieldInside is changed.
		/// </summary>
		bool _insideSelection = true;
		/// <summary>
		/// Last searched text; searching the same text again steps to the next hit instead of
		/// searching anew, and closing the dialog clears it.
		/// </summary>
		string oldSearchString = string.Empty;
		List<int> headerclicks = new List<int>();
		#endregion fields

		/// <summary>
		/// Creates a new instance of the <see cref="AssetsForm"/> and sets up the form's components.
		/// </summary>
		private AssetsForm()
		{
			InitializeComponent();

            try
            {
                // Any failure while extracting the icon is swallowed, and the form keeps its
                // designer icon.
                Icon = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location); // icon used for exe, but Visual Studio does not provide for an icon in the top ribbon.
            }
            catch { /* something wrong with determining location, ignore */ }
            // A new post-it time stamp defaults to the moment the form is created.
            fieldPostItTimeStamp.Value = DateTime.Now;

			// setup the number styles used in the grid views
			integerStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // request the count item format from Messages
            SetCountItemFormat();

            // setup the decimal style
            SetDecimals();

			// sets up the showed columns in the grid views. This must be done for all type of assets transported in SubGrid instances.
			SetPipelineColumns();
			SetSmallCustomerColumns();
			SetStationColumns();
			SetValveColumns();
			SetConsumerColumns();
			SetProfileConsumerColumns();
			SetHeightColumns();
			SetCompressorColumns();
			SetSupplierColumns();
			SetPostItColumns();

			// Each state combo lists all values of its enum; compressors reuse the station states
			// and suppliers reuse the profile consumer connection states.
			cbxPipelineState.DataSource = Enum.GetValues(typeof(Pipeline.eState));
			cbxStationState.DataSource = Enum.GetValues(typeof(Station.eStationState));
			cbxValveState.DataSource = Enum.GetValues(typeof(Valve.eState));
			cbxProfileConsumerState.DataSource = Enum.GetValues(typeof(ProfileConsumer.eConnectionState));
			CompressorStatusField.DataSource = Enum.GetValues(typeof(Station.eStationState));
            SupplierConnectionStateField.DataSource = Enum.GetValues(typeof(ProfileConsumer.eConnectionState));

            // additional settings, not related to the grid views
            chkUsePolyFence.Checked = ViewInterface.FenceValid;
			// A fence needs more than two points to enclose an area, so with fewer the checkbox is
			// disabled; the inside/outside choices are enabled only when the box is both checked
			// and enabled.
			chkUsePolyFence.Enabled = (ViewInterface.Fence.Count > 2);
			fieldInside.Enabled = chkUsePolyFence.Checked && chkUsePolyFence.Enabled;
			fieldOutside.Enabled = chkUsePolyFence.Checked && chkUsePolyFence.Enabled;
		}


		/// <summary>
		/// Refresh of the mapping data.
		/// </summary>
		private void RefreshDrawing()
		{
			ViewInterface.UpdateActiveThemes(); // affects shown hi/lo setting icons for stations
			ViewInterface.Paint();
		}

        /// <summary>
        /// Sets the formats of the count item for all dgv binding sources.
        /// </summary>
        private void SetCountItemFormat()
        {
            // One format string is shared by the count labels of all nine navigators, so changing
            // CountFormat in Messages changes every count label.
            string countItemFormat = Properties.Messages.CountFormat;

            pipelineBindingNavigator.CountItemFormat = countItemFormat;
            valveBindingNavigator.CountItemFormat = countItemFormat;
            stationBindingNavigator.CountItemFormat = countItemFormat;
            heightNodeBindingNavigator.CountItemFormat = countItemFormat;
            profileConsumerBindingNavigator.CountItemFormat = countItemFormat;
            nodeConsumerBindingNavigator.CountItemFormat = countItemFormat;
            suppliersBindingNavigator.CountItemFormat = countItemFormat;
            compressorBindingNavigator.CountItemFormat = countItemFormat;
            postItsBindingNavigator.CountItemFormat = countItemFormat;
        }

		private void AssetsForm_Load(object sender, EventArgs e)
		{
			// From here on, choosing another sub-grid in comboBox1 moves the binding source and
			// reassigns Subgrid, which rebuilds all tables.
			subGridsBindingSource.CurrentChanged += new EventHandler(subGridsBindingSource_CurrentChanged);

			SetFilterManagers();
			this.ShowCustomDates();

			ViewInterface.ShowMarkingMultipleSelection = true;

			// The unique-id button is shown only when the licence is not a demo licence; otherwise
			// it keeps its designer visibility.
			if (!License.Instance.IsDemo)
			{
				btnUniqueId.Show();
			}
		}

		private void SetFilterManagers()
		{
			// One filter manager per grid; DeactivateFilters treats the same nine fields.
			filterManager1 = new DgvFilterManager(dgvPipelines, true);
			filterManager2 = new DgvFilterManager(dgvStations, true);
			filterManager3 = new DgvFilterManager(dgvValves, true);
			filterManager4 = new DgvFilterManager(dgvConsumers, true);
			filterManager5 = new DgvFilterManager(dgvProfileConsumers, true);
			filterManager6 = new DgvFilterManager(dgvHeights, true);
			filterManager7 = new DgvFilterManager(dgvCompressors, true);
			filterManager8 = new DgvFilterManager(dgvSuppliers, true);
			filterManager9 = new DgvFilterManager(dgvPostIts, true);
		}

		private void DeactivateFilters()
		{
			// SetBindingSources can run, through the subGrids setter, before Load has created the
			// managers, so each one is checked for null.
			if (filterManager1 != null) filterManager1.ActivateAllFilters(false);
			if (filterManager2 != null) filterManager2.ActivateAllFilters(false);
			if (filterManager3 != null) filterManager3.ActivateAllFilters(false);
			if (filterManager4 != null) filterManager4.ActivateAllFilters(false);
			if (filterManager5 != null) filterManager5.ActivateAllFilters(false);
			if (filterManager6 != null) filterManager6.ActivateAllFilters(false);
			if (filterManager7 != null) filterManager7.ActivateAllFilters(false);
			if (filterManager8 != null) filterManager8.ActivateAllFilters(false);
			if (filterManager9 != null) filterManager9.ActivateAllFilters(false);
		}

		private void SetBindingSources(bool deactivateFilters)
		{
			SubGrid subgrid = Subgrid;
			if (subgrid != null)
			{
				// The fence flag is combined with FenceValid in every call, so a checked box has
				// no effect while the fence is invalid.
				DataSet dataset = IreneDataTables.TablePipelines(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.Pipelines);
                // The small-customer grid is a detail of the pipeline grid: its source is
                // pipelineBindingSource with member "consumers", so it follows the current
                // pipeline row. The pipeline table is set inside ChangeBoundList, together with
                // the two grids.
                smallCustomersBindingSource.DataMember = "consumers";
				smallCustomersBindingSource.ChangeBoundList(() => pipelineBindingSource.DataSource = dataset.Tables[0], dgvPipelines, dgvSmallCustomers);
                smallCustomersBindingSource.DataSource = pipelineBindingSource;

				stationBindingSource.DataSource = IreneDataTables.TableStations(subgrid.UpdateStationFeed(_usePolyFence && ViewInterface.FenceValid, _insideSelection));
				compressorBindingSource.DataSource = IreneDataTables.TableCompressors(subgrid.SelectCompressors(_usePolyFence && ViewInterface.FenceValid, _insideSelection));
				valveBindingSource.DataSource = IreneDataTables.TableValves(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.Valves);
				nodeConsumerBindingSource.DataSource = IreneDataTables.TableConsumers(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.Consumers);
				// Profile consumers are split by IsSupplier, so each appears in exactly one of the
				// profile-consumer and supplier grids.
				profileConsumerBindingSource.DataSource =
					IreneDataTables.TableProfileConsumers(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.ProfileConsumers.Where(pc => !pc.IsSupplier()));
				supplierBindingSource.DataSource =
					IreneDataTables.TableSuppliers(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.ProfileConsumers.Where(pc => pc.IsSupplier()));
				heightNodeBindingSource.DataSource = IreneDataTables.TableHeightNodes(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.HeightNodes);
                // Post-its come from the sub-grid's Parent, as in ReloadAll, not from the sub-grid
                // itself.
                postItsBindingSource.DataSource = IreneDataTables.TablePostIts(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.Parent.PostIts);
                
				regulatorBindingSource.DataSource = subgrid.regulators;
				// Under Mono the box would start with no definition chosen, and Apply would then write none.
				cbxConsumerDefinition.ChangeBoundList(() => largeCustomerDefinitionsBindingSource.DataSource = subgrid.largeCustomerDefinitions);
				// A list, because Mono's BindingSource resets the enumerator, which a LINQ sequence refuses. Under Mono
				// both boxes would start with no definition chosen, as the consumers' box did.
				cbxProfileConsumerDefinition.ChangeBoundList(() => SupplierConsumerDefinitionField.ChangeBoundList(() =>
					largeCustDefProfileBindingSource.DataSource = subgrid.LargeCustDefAsset().ToList()));
				profileBindingSource.DataSource = subgrid.DebietProfiles;
				CompressorPressureProfileField.DataSource = subgrid.DrukProfiles;
				SupplierPressureProfileField.DataSource = subgrid.DrukProfiles;

				// Column filters are cleared only when called with true, on a sub-grid change;
				// fence and inside/outside toggles keep them.
				if (deactivateFilters)
					DeactivateFilters();

				// The chosen material and the pipeline material and diameter edits are cleared
				// because they may refer to the previous tables.
				selectedMaterial = null;
				edtPipelineMaterial.Text = string.Empty;
				edtPipelineDiameter.Text = string.Empty;
			}
		}

		public SubGrid Subgrid
		{
			get { return _subgrid; }
			private set
			{
				// Assigning the same sub-grid rebuilds nothing. The old sub-grid is unhooked
				// before the swap, so only the current one's pipeline changes reach
				// UpdateViewPipelines; a null value leaves the tables as they were, because
				// SetBindingSources does nothing then.
				if (_subgrid != value)
				{
					if (_subgrid != null)
						_subgrid.PipelinesListChanged -= UpdateViewPipelines;
					_subgrid = value;
					SetBindingSources(true);
					if (_subgrid != null)
						_subgrid.PipelinesListChanged += UpdateViewPipelines;
				}
			}
		}

		private void UpdateViewPipelines(object sender, EventArgs e)
		{
			// A change to the pipeline list reloads only the pipeline grid.
			ReloadPipelines(Subgrid);
		}

		private void subGridsBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// With no current item, `as` yields null and Subgrid becomes null.
			Subgrid = subGridsBindingSource.Current as SubGrid;
		}

		private void SetDecimals()
		{
            // For example, Decimals 3 gives "F3", which shows 12.5 as 12.500.
            decimalStyle.Format = string.Format("F{0}",ViewOptions.Instance.Decimals);
            decimalStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

		private void IncreaseDecimals(object sender, EventArgs e)
		{
            ViewOptions viewOptions = ViewOptions.Instance;
			// decimalStyle is changed in place, so columns sharing it pick up the new format once
			// the bindings reset and the values are read again.
			viewOptions.Decimals++;
			SetDecimals();
			ResetAllBindings(false);
		}

		/// <summary>
		/// Passing false tells the grids that only values changed, not columns, so columns and
		/// filters stay as they are.
		/// </summary>
		private void ResetAllBindings(bool metaDataChanged)
		{
			// refresh all
			pipelineBindingSource.ResetBindings(metaDataChanged);
			stationBindingSource.ResetBindings(metaDataChanged);
			compressorBindingSource.ResetBindings(metaDataChanged);
			valveBindingSource.ResetBindings(metaDataChanged);
			nodeConsumerBindingSource.ResetBindings(metaDataChanged);
			profileConsumerBindingSource.ResetBindings(metaDataChanged);
			supplierBindingSource.ResetBindings(metaDataChanged);
			heightNodeBindingSource.ResetBindings(metaDataChanged);
			postItsBindingSource.ResetBindings(metaDataChanged);
		}

		private void DecreaseDecimals(object sender, EventArgs e)
		{
            ViewOptions viewOptions = ViewOptions.Instance;
			// Mirror of IncreaseDecimals, one digit fewer.
			viewOptions.Decimals--;
			SetDecimals();
			ResetAllBindings(false);
		}

		private static void ZoomToSelected(IreneObject selectedItem)
		{
			// A null item is ignored; otherwise it becomes the map selection and the map zooms to
			// it.
			if (selectedItem != null)
			{
				ViewInterface.SelectedItm = selectedItem;
				ViewInterface.ZoomToObject(selectedItem);
			}
		}

		private void RequiredField(object sender, CancelEventArgs e)
		{
			// Skipped when the form's DialogResult is Cancel, so leaving by cancel is not held up
			// by an empty required combo; any error goes to the shared epPipeline provider.
			if (sender is ComboBox && DialogResult != DialogResult.Cancel)
			{
				ComboBox comboBox = (ComboBox)sender;
                comboBox.IsRequired(sender, e,epPipeline);
			}
		}

		private void SetValidation(Control setControl, CheckBox chkBox, ErrorProvider ep)
		{
			// An unchecked field is disabled, left out of validation and its old error cleared; a
			// checked field gets focus, so it is validated when the user leaves it.
			setControl.Enabled = chkBox.Checked;
			setControl.CausesValidation = chkBox.Checked;
			if (!chkBox.Checked)
				ep.SetError(setControl, string.Empty);
			else
				setControl.Focus();
		}

		private void SaveGridViewState(DataGridView dgv, BindingSource bs)
		{
			// Only one state is held in fields, so a second save before a restore overwrites the
			// first. An unsorted grid stores a null column, and the restore then skips sorting.
			oldColumn = dgv.SortedColumn;
			direction = dgv.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			oldPos = bs.Position;
		}

		private void RestoreGridViewState(DataGridView dgv, BindingSource bs)
		{
			if (oldColumn != null)
				dgv.Sort(oldColumn, direction);
			// The position is restored by index after sorting, so it points at whatever row now
			// sits at that index.
			bs.Position = oldPos;
		}


		private void chkUsePolyFence_CheckedChanged(object sender, EventArgs e)
		{
			// The tables are rebuilt without clearing the column filters.
			_usePolyFence = chkUsePolyFence.Checked;
			fieldInside.Enabled = _usePolyFence;
			fieldOutside.Enabled = _usePolyFence;
			SetBindingSources(false);
		}

		private void SetPanelCheckedItem(Panel pnl, CheckBox chk)
		{
			// set all controls from parent having the correct tag to the appropriate value
			foreach (Control control in pnl.Controls)
				if ((control.Tag != null) && (control.Tag.ToString() == chk.Tag.ToString()))
					if ((control is ComboBox) || (control is TextBox) || (control is DateTimePicker))
						SetValidation(control, chk, epPipeline);
		}

		private void ItemValidated(object sender, EventArgs e)
		{
			if (sender is Control)
			{
				Control control = (Control)sender;
				// Once a control passes validation, its error on the shared provider is cleared.
				epPipeline.SetError(control, string.Empty);
			}
		}

		private bool IsValid(System.Windows.Forms.Control.ControlCollection controls)
		{
			// A copy: Mono's GetError adds an error icon beside a control the first time it is
			// asked, into the very collection being read, which then never ends.
			foreach (Control control in controls.Cast<Control>().ToList())
				if (epPipeline.GetError(control) != "")
					return false;
			// True only when no control in the collection has an error text; controls inside child
			// containers are not checked.
			return true;
		}

		private void CopyToClipBoard(DataGridView dataGridView)
		{
			// change mode
			dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;

			// copy data to clipboard
			if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
			{
				try
				{
					// ExternalException is thrown when the clipboard cannot be opened; the user
					// gets a message and nothing is copied.
					Clipboard.SetDataObject(dataGridView.GetClipboardContent());
				}
				catch (System.Runtime.InteropServices.ExternalException)
				{
					MessageBox.Show(Properties.Messages.ConsumerGridView02);
				}
			}
		}

		private void ReloadAll(SubGrid subgrid)
		{
			// Every grid is reloaded; post-its come from the sub-grid's Parent.
			ReloadPipelines(subgrid);
			ReloadStations(subgrid);
			ReloadCompressors(subgrid);
			ReloadValves(subgrid);
			ReloadConsumers(subgrid);
			ReloadProfileConsumers(subgrid);
			ReloadSuppliers(subgrid);
			ReloadHeightNodes(subgrid);
			ReloadPostIts(subgrid.Parent);
		}

		private void btnColorObjects_Click(object sender, EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				SubGrid sg = (SubGrid)subGridsBindingSource.Current;

				if (sender == btnColorPipeline)
				{
					// The "This" column of each row holds the model object the row was built from;
					// only selected rows are marked with the chosen colour.
					foreach (DataGridViewRow dgvr in dgvPipelines.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorStation)
				{
					foreach (DataGridViewRow dgvr in dgvStations.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorCompressors)
				{
					foreach (DataGridViewRow dgvr in dgvCompressors.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorValve)
				{
					foreach (DataGridViewRow dgvr in dgvValves.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorConsumer)
				{
					foreach (DataGridViewRow dgvr in dgvConsumers.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorProfileConsumer)
				{
					foreach (DataGridViewRow dgvr in dgvProfileConsumers.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorSupplier)
				{
					foreach (DataGridViewRow dgvr in dgvSuppliers.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorHeightNodes)
				{
					foreach (DataGridViewRow dgvr in dgvHeights.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}
				else if (sender == btnColorPostIts)
				{
					foreach (DataGridViewRow dgvr in dgvPostIts.SelectedRows)
						ViewInterface.AddMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"], colorDialog1.Color);
				}

				// Marking is switched on and only selections and markings are repainted, not the
				// whole map.
				ViewInterface.MarkObjects = true;
				ViewInterface.PaintSelectionsAndMarkings();
			}
		}

        private void btnSelectMarks_Click(object sender, EventArgs e)
		{
			SubGrid sg = (SubGrid)subGridsBindingSource.Current;

			// Only the pipeline button is matched here; each pipeline row is selected exactly when
			// its object is marked.
			if (sender == btnSelectMarkedPipelines)
				foreach (DataGridViewRow dgvr in dgvPipelines.Rows)
					dgvr.Selected = ViewInterface.IsMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"]);
		}

		private void btnRemoveMarkings_Click(object sender, EventArgs e)
		{
			// Clears the marks of every asset type, not just the current tab's.
			ViewInterface.ClearMarkedObjectList();
			ViewInterface.PaintSelectionsAndMarkings();
		}

		private void AssetsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Reverses the flag set in Load and closes an open search dialog along with the form.
			ViewInterface.ShowMarkingMultipleSelection = false;

			if (searchDlg != null)
				searchDlg.Close();
		}

		private void fieldInside_CheckedChanged(object sender, EventArgs e)
		{
			// Checked keeps objects inside the fence, unchecked keeps those outside; the rebuild
			// keeps the column filters.
			_insideSelection = fieldInside.Checked;
			SetBindingSources(false);
		}

		private void AssetsForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Undo and redo go one step, then every grid and the map are reloaded, since a step
			// can change any asset type.
			SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
			UndoRedo ur = UndoRedo.Instance;
			switch (e.KeyCode)
			{
				case Keys.F3:
					FindNext();
					break;
				// The modifier must be exactly Control, so Ctrl+Shift+F does nothing here.
				case Keys.F:
					if(e.Modifiers == Keys.Control)
						PerformSearch();
					break;
				case Keys.Y:
					if (e.Modifiers == Keys.Control && ur.IsRedoPossible())
					{
						ur.Redo(1);
						ReloadAll(subgrid);
						RefreshDrawing();
					}
					break;
				case Keys.Z:
					if (e.Modifiers == Keys.Control && ur.IsUndoPossible())
					{
						ur.Undo(1);
						ReloadAll(subgrid);
						RefreshDrawing();
					}
					break;
				default:
					break;
			}
		}

		internal void calculatingStarted(object sender, EventArgs e)
		{
			// The whole form is disabled while a calculation runs; calculatingStopped reloads the
			// results before enabling it again.
			Enabled = false;
		}

		internal void calculatingStopped(object sender, EventArgs e)
		{
			ReloadAll(Subgrid);
			Enabled = true;
		}

		private Form SearchDialog(DataGridView dgv)
		{
			// dgvSearched is shared with FindNext, so the dialog and F3 always work on this one
			// grid.
			dgvSearched = dgv;
			Form searchdlg = new Form()
			{
				Width = 500,
				Height = 142,
				Text = Properties.Messages.SearchDialog1
			};

			Label label = new Label() { Left = 10, Top = 20, Text = Properties.Messages.SearchDialog2, Width = 100 };
			TextBox inputBox = new TextBox() { Left = 150, Top = 20, Width = 300 };
			Button searchButton = new Button() { Text = Properties.Messages.SearchDialog3, Left = 350, Width = 100, Top = 70 };
			// The click handler captures the text box and grid, so each press searches the current
			// text in this grid.
			searchButton.Click += (sender, e) => SearchString(inputBox.Text, dgv);

			searchdlg.KeyPreview = true;
			// KeyPreview lets F3 pressed in any dialog control reach FindDialog_KeyDown.
			searchdlg.KeyDown += this.FindDialog_KeyDown;
			
			searchdlg.Controls.Add(searchButton);
			searchdlg.Controls.Add(label);
			searchdlg.Controls.Add(inputBox);
			searchdlg.Owner = this;
			searchdlg.MaximizeBox = false;
			searchdlg.MinimizeBox = false;
			searchdlg.FormBorderStyle = FormBorderStyle.FixedSingle;
			searchdlg.StartPosition = FormStartPosition.Manual;
			// For example, a form at (100,50) of size 800x600 puts the dialog at (400,508),
			// aligning its right and bottom edges with the form's.
			Point p = new Point(this.Location.X + (this.Width - 500), this.Location.Y + (this.Height - 142));
			searchdlg.Location = p;
			searchdlg.ActiveControl = inputBox;
			searchdlg.AcceptButton = searchButton;
			// Closing the dialog resets the shared search state, so the next search starts from
			// scratch.
			searchdlg.FormClosed += delegate (object @a, FormClosedEventArgs @b)
			{
                searchDlg.Dispose();
                searchDlg = null;
                foundRows = null;
                indexFound = 0;
                oldSearchString = string.Empty;
            };
			// Shown modeless with this form as owner, so it stays above the form while the grid
			// remains usable.
			searchdlg.Show();

			return searchdlg;
		}

		private void FindDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3)
				FindNext();
		}

		private void SearchString(string search, DataGridView dgv)
		{
			// Empty text is ignored and keeps the previous results.
			if (search == string.Empty)
				return;

			// Repeating the same text steps to the next hit, as F3 does.
			if (oldSearchString == search)
			{
				FindNext();
				return;
			}

			oldSearchString = search;
			indexFound = 0;
			foundRows = new HashSet<int>();
			// Full-row selection makes moving CurrentCell highlight the whole matching row.
			dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			try
			{
				// Only string-typed cells are compared, case-insensitive in the current culture,
				// and the inner loop stops at the first matching cell, so each row is recorded
				// once.
				foreach (DataGridViewRow dr in dgv.Rows)
					foreach (DataGridViewCell dc in dr.Cells)
						if (dc.ValueType == typeof(string) && dc.Value.ToString().IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0)
						{
							foundRows.Add(dr.Index);
							break;
						}

				// For example, if "ab" matches rows 2 and 5, foundRows is {2,5} and the cursor
				// moves to the first cell of row 2.
				if (foundRows.Count > 0)
					dgv.CurrentCell = dgv.Rows[foundRows.First()].Cells[0];
			}
			catch (Exception err)
			{
				// An error shows its message; rows found before it stay in foundRows.
				MessageBox.Show(err.Message);
			}
		}

		private void FindNext()
		{
			if (foundRows != null && foundRows.Count > 0)
			{
                // Wraps around: with hits {2,5} and indexFound 1, the increment reaches 2, equals
                // the count, and resets to 0, back to row 2.
                if (++indexFound == foundRows.Count)
					indexFound = 0;
				dgvSearched.CurrentCell = dgvSearched.Rows[foundRows.ElementAt(indexFound)].Cells[0];
			}
		}

		private void PerformSearch()
		{
            // Any open dialog is closed and rebuilt, so the dialog always targets the grid on the
            // current tab.
            if (searchDlg != null)
            {
                searchDlg.Close();
                searchDlg = null;
            }

			// Grids take part by having Tag "1"; the first one on the tab is searched, and with
			// none no dialog opens.
			IEnumerable<DataGridView> DataGridViewList = GetGridViewsOnTab();
			if (DataGridViewList.Count() > 0)
				searchDlg = SearchDialog(DataGridViewList.FirstOrDefault());
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An open search dialog follows the tab switch to the new tab's grid.
			if (searchDlg != null)
				PerformSearch();

			IEnumerable<DataGridView> DataGridViewList = GetGridViewsOnTab();
			if (DataGridViewList.Count() > 0)
				DataGridViewList.FirstOrDefault().Select(); // give focus to datagrid on this tab so Ctrl-F can be used
		}

		private IEnumerable<DataGridView> GetGridViewsOnTab()
		{
			// Only direct children of the tab page are found, not grids nested inside panels.
			return tabControl1.SelectedTab.Controls.OfType<DataGridView>().Where(gv => (string)gv.Tag == "1");
		}

        private void SelectMarks_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor even if a selection throws.
                Cursor = Cursors.WaitCursor;

                // Each button matches at most one branch, so only the grid for the pressed button
                // is changed.
                if (sender == btnSelectMarkedPipelines)
                    SelectPipelines();
                if (sender == btnSelectMarkedStations)
                    SelectStations();
                if (sender == btnSelectMarkedValves)
                    SelectValves();
                if (sender == btnSelectMarkedConsumers)
                    SelectConsumers();
                if (sender == btnSelectMarkedProfileConsumers)
                    SelectProfileConsumers();
                if (sender == btnSelectMarkedHeights)
                    SelectHeights();
                if (sender == btnSelectMarkedCompressors)
                    SelectCompressors();
                if (sender == btnSelectMarkedSuppliers)
                    SelectSuppliers();
                if (sender == btnSelectMarkedPostIts)
                    SelectPostIts();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void SelectObjects(DataGridView dgv)
        {
            // Each row is selected exactly when its object is in the marked list, so rows that are
            // not marked lose their selection.
            dgv.Enabled = false;

            foreach (DataGridViewRow dgvr in dgv.Rows)
                dgvr.Selected = ViewInterface.IsMarkedObject((IreneObject)((DataRowView)dgvr.DataBoundItem).Row["This"]);
            
            dgv.Enabled = true;
        }
	}
}
