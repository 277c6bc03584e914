/*
 * Builds Station objects from pasted clipboard rows and merges parsed values into stations that
 * already exist. The constructor hands the station collection and service to the base class and
 * keeps the regulator collection. That collection is searched by name when a row names a
 * regulator. CreateFromClipboardData reads fixed column positions, and Update copies the editable
 * values, position included, onto an existing station.
 */
using ZaldeRex;
using GalroNo.Properties;
using IreneServices;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using UnitsConversion;

namespace GalroNo.ViewModel
{
	/// <summary>
	/// Convert Stations from the Clipboard into Station objects
	/// </summary>
	internal class ConvertStationFromClipBoard : ConvertFromClipBoardBase<IStation>
	{
		/// <summary>
		/// Fifteen columns at indices 0 to 14; the count must stay one above the last index.
		/// </summary>
		private const int FIELDCOUNT = 15;
		private const int STATION_CODE = 0;
		private const int STATION_NAME = 1;
		private const int STATION_STATE = 2;
		private const int STATION_QMAX = 3;
		private const int STATION_QMIN = 4;
		private const int STATION_CALC_Q = 5;
		private const int STATION_CALC_INLETPRESSURE = 6;
		private const int STATION_PSET = 7;
		private const int STATION_PINNOM = 8;
		private const int STATION_VP_REF = 9;
		private const int STATION_REGULATORNAME = 10;
		private const int STATION_CALC_LIMITED = 11;
		private const int STATION_POSITION_X = 12;
		private const int STATION_POSITION_Y = 13;
		private const int STATION_POSITION_CS = 14;

		private readonly ObservableCollection<IRegulator> _regulators;

		public ConvertStationFromClipBoard(ObservableCollection<IStation> stations, ObservableCollection<IRegulator> regulators, IIreneService ireneService)
			: base(ireneService, stations)
		{
			this.assetName = "Stations";
			this.fieldCount = FIELDCOUNT;

			this._regulators = regulators;
		}

		protected override IStation CreateFromClipboardData(string[] columns)
		{
			// The cast requires the active subgrid to be a SubGrid, because the next station index
			// is taken from that type; any other type fails with an InvalidCastException.
			var parentSubgrid = (SubGrid)GlobalActiveSubGrid.ActiveSubGrid;
			// Pressures and flows are converted through their unit types, while Vp_ref is read as
			// a plain double; every created station draws a new Idx from the parent subgrid.
			var station = new Station
			{
				Parent = parentSubgrid,
				Code = RemoveQuoteFromField(columns[STATION_CODE]),
				Name = columns[STATION_NAME],
				State = GetStationState(columns[STATION_STATE]),
				Qmax_m3h = GetValueInUnits(UnitType.FlowNorm, columns[STATION_QMAX], Resources.ERR_IncorrectValueForQmax),
				Qmin_m3h = GetValueInUnits(UnitType.FlowNorm, columns[STATION_QMIN], Resources.ERR_IncorrectValueForQmin),
				Pset_Pa = GetValueInUnits(UnitType.Pressure, columns[STATION_PSET], Resources.ERR_IncorrectValueForPset),
				Pinnom_Pa = GetValueInUnits(UnitType.Pressure, columns[STATION_PINNOM], Resources.ERR_IncorrectValueForPinnom),
				Vp_ref = GetDoubleValue(columns[STATION_VP_REF], Resources.ERR_IncorrectValueForVp_ref),
				Regulator = GetRegulatorByName(columns[STATION_REGULATORNAME]),

				// Position
				Position = ConvertPosition(columns[STATION_POSITION_X], columns[STATION_POSITION_Y], columns[STATION_POSITION_CS]),

				// GIS
				Idx = parentSubgrid.GetNextStationIdx()
			};

			return station;
		}

		protected override void Update(IStation originalStation, IStation station)
		{
			// Idx and Parent are not copied, so an updated station keeps its own index and
			// subgrid.
			originalStation.Code = station.Code;
			originalStation.Name = station.Name;
			originalStation.State = station.State;
			originalStation.Qmax_m3h = station.Qmax_m3h;
			originalStation.Qmin_m3h = station.Qmin_m3h;
			originalStation.Pset_Pa = station.Pset_Pa;
			originalStation.Pinnom_Pa = station.Pinnom_Pa;
			originalStation.Vp_ref = station.Vp_ref;
			originalStation.Regulator = station.Regulator;

			// Position
			originalStation.Position = station.Position;
		}

		private IRegulator GetRegulatorByName(string name)
		{
			// Empty or whitespace names mean no regulator. An unknown name also yields null, and
			// with duplicate names the first match in collection order wins.
			if (string.IsNullOrWhiteSpace(name)) return null;

			return this._regulators.Where(p => p.Name == name).FirstOrDefault();
		}
	}
}
