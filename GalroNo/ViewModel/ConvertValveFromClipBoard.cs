/*
 * Converts pasted clipboard rows into Valve objects and copies parsed values onto existing valves;
 * each row holds six columns: code, name, state, then the X, Y and CS position columns.
 */
using ZaldeRex;
using GalroNo.Properties;
using IreneServices;
using System;
using System.Collections.ObjectModel;

namespace GalroNo.ViewModel
{
	/// <summary>
	/// Convert Valves from the Clipboard into Valve objects
	/// </summary>
	internal class ConvertValveFromClipBoard : ConvertFromClipBoardBase<IValve>
	{
		/// <summary>
		/// Six columns at indices 0 to 5; the count stays one above the last index.
		/// </summary>
		private const int FIELDCOUNT = 6;
		private const int VALVE_CODE = 0;
		private const int VALVE_NAME = 1;
		private const int VALVE_STATE = 2;
		// GIS
		private const int VALVE_POSITION_X = 3;
		private const int VALVE_POSITION_Y = 4;
		private const int VALVE_POSITION_CS = 5;

		public ConvertValveFromClipBoard(ObservableCollection<IValve> valves, IIreneService ireneService)
			: base(ireneService, valves)
		{
			this.assetName = "Valves";
			this.fieldCount = FIELDCOUNT;
		}

		protected override IValve CreateFromClipboardData(string[] columns)
		{
			// New valves attach to the active subgrid; the code column passes through
			// RemoveQuoteFromField while the name is used unchanged.
			var valve = new Valve
			{
				Parent = GlobalActiveSubGrid.ActiveSubGrid,
				Code = RemoveQuoteFromField(columns[VALVE_CODE]),
				Name = columns[VALVE_NAME],
				State = GetValveState(columns[VALVE_STATE]),

				// GIS
				Position = ConvertPosition(columns[VALVE_POSITION_X], columns[VALVE_POSITION_Y], columns[VALVE_POSITION_CS])
			};

			return valve;
		}

		protected override void Update(IValve originalItem, IValve newItem)
		{
			// Parent is left unchanged; only code, name, state and position are copied.
			originalItem.Code = newItem.Code;
			originalItem.Name = newItem.Name;
			originalItem.State = newItem.State;

			// GIS
			originalItem.Position = newItem.Position;
		}
	}
}
