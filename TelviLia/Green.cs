/*
 * Runs a time-stepped gas network calculation over a grid's subgrids, stores a snapshot per step
 * as hourly results, and can build a text report from them. GreenPlusCalc first validates subgrids
 * with GreenPlusCheck, then resets every subgrid's GreenResults. It then dispatches on the
 * settings' calculation type to CalculateBasic, CalculateJump or CalculateBounds, each of which
 * steps from GreenSettings.Start toward End by TimeStepSize hours and runs CapacityCalc.CalcGrid
 * per step. These steps change shared model state (CapacityOptions.DateTime and
 * DayTemperature_Celsius, component ErrorState, supplier peak flow and Pmax) and put it back
 * afterwards, so the calls must keep their order. CalculateBasic ends with CalcBuffering, which
 * groups connected pipes into buffers and, in parallel per buffer, shifts the stored hourly flows
 * and pressures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnitsConversion;

namespace TelviLia
{
	/// <summary>
	/// Stateless apart from the three static fields near the end, which hold one supplier's values
	/// between SaveSupplierValues and RestoreSupplierValues.
	/// </summary>
	public static class Green
	{
		/// <summary>
		/// GreenPlusCalc
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="supplier"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		/// <returns>foutmelding</returns>
		public static int GreenPlusCalc(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ZaldeRex.IProfileConsumer supplier, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// The progress sink is optional; every Report call in this file is guarded by a null
			// check.
			if (calculationInfo != null)
				calculationInfo.Report(Properties.Messages.Green_Calc03);
			// r keeps the largest check code over the checked subgrids. For example, results of 0,
			// 204 and 201 give r = 204, and 0 means every checked subgrid passed.
			int r = 0;
			if (grd.CapacityOptions.UseAllSubgrids)
			{
				// With UseAllSubgrids every subgrid is validated; otherwise only the active
				// subgrid is.
				foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
				{
					int returnvalue = GreenPlusCheck(grd.GreenSettings, sg, errors, calculationInfo);
					r = Math.Max(r, returnvalue);
				}
			}
			else
			{
				int returnvalue = GreenPlusCheck(grd.GreenSettings, activesubgrid, errors, calculationInfo);
				r = Math.Max(r, returnvalue);
			}

			// A failed check stops the run before any results are cleared, so earlier GreenResults
			// stay as they were, and the caller gets 1000.
			if (r != 0)
			{
				if (calculationInfo != null)
					calculationInfo.Report(Properties.Messages.Green_Info01);
				return 1000;
			}

			#region init resultaat
			// Results are cleared for every subgrid, even those outside the calculation scope, and
			// station ErrorState is reset from each station's State.
			foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
				InitializeGreenPlusResults((ZaldeRex.SubGrid)sg);
			#endregion

			#region calculate
			// Any calculation type not listed here falls through to the Basic calculation.
			switch (grd.GreenSettings.GreenPlusCalculationtype)
			{
				case ZaldeRex.Green.eGreenPlusCalculationType.SingleCalcBounds:
					CalculateBounds(grd, activesubgrid, errors, calculationInfo, token);
					break;
				case ZaldeRex.Green.eGreenPlusCalculationType.SingleCalcJump:
					// CalculateJump returns 1000 when no supplier is given; that code is passed
					// straight back and the results get no timestamp.
					int retval = CalculateJump(grd, activesubgrid, supplier, errors, calculationInfo, token);
					if (retval != 0)
					{
						return retval;
					}
					break;
				case ZaldeRex.Green.eGreenPlusCalculationType.Basic:
				default:
					r = 0;
					CalculateBasic(grd, activesubgrid, errors, calculationInfo, token);
					break;
			}
			#endregion calculate

			// Stamps the in-scope subgrids' results with the current clock time, one value shared
			// by all of them.
			SetTimeStampOnResults(grd, activesubgrid);

			if (r == 0)
			{
				if (calculationInfo != null)
					calculationInfo.Report(Properties.Messages.Green_Status02);
			}
			else if (calculationInfo != null)
				calculationInfo.Report(Properties.Messages.Green_Status03);

			return r;
		}

		/// <summary>
		/// Fault scenario holding four component lists. A single flat index runs through them in
		/// the order Stations, Consumers, StationMOPs, CustomerMOPs, and ErrorCount is their
		/// combined length.
		/// </summary>
		public class ErrorCondition : ZaldeRex.Green.IErrorCondition
		{
			#region IErrorCondition implementation

			public int Idx { get; set; }

			public string Id { get; set; }

			public bool Active { get; set; }

			/// <summary>
			/// ErrorCount
			/// </summary>
			public uint ErrorCount
			{
				// Sum of the four list counts, cast to uint; it is the upper bound (exclusive) of
				// valid indexes for ErrorId.
				get => (uint)(Stations.Count + Consumers.Count + StationMOPs.Count + CustomerMOPs.Count);
			}

			/// <summary>
			/// The lists start out empty rather than null, so ErrorCount, ErrorId and the apply
			/// methods work on a new instance without further setup.
			/// </summary>
			public IList<ZaldeRex.IStation> Stations
			{
				get;
				set;
			} = new List<ZaldeRex.IStation>();


			public IList<ZaldeRex.IProfileConsumer> Consumers 
			{ 
				get;
				set;
			} = new List<ZaldeRex.IProfileConsumer>();

			public IList<ZaldeRex.IStation> StationMOPs 
			{ 
				get;
				set;
			} = new List<ZaldeRex.IStation>();

			public IList<ZaldeRex.IProfileConsumer> CustomerMOPs 
			{ 
				get;
				set;
			} = new List<ZaldeRex.IProfileConsumer>();


			/// <summary>
			/// ErrorId
			/// </summary>
			/// <param name="i"></param>
			public string ErrorId(int i)
			{
				// Negative indexes give an empty string. Otherwise the index is reduced by each
				// list's count until it falls inside one. Example: 2 stations and 3 consumers with
				// i = 4 gives 4 - 2 = 2, so Consumers[2].Name. An index past all four lists also
				// gives an empty string.
				if (i < 0)
					return string.Empty;

				if (i < Stations.Count)
					return Stations[i].Name;
				else
					i -= Stations.Count;
				if (i < Consumers.Count)
					return Consumers[i].Name;
				else
					i -= Consumers.Count;
				if (i < StationMOPs.Count)
					return StationMOPs[i].Name;
				else
					i -= StationMOPs.Count;
				if (i < CustomerMOPs.Count)
					return CustomerMOPs[i].Name;

				return string.Empty;
			}

			/// <summary>
			/// ApplyAllErrors
			/// </summary>
			public void ApplyAllErrors()
			{
				// Stations and consumers are marked Station_Unavailable, and both MOP lists
				// MOP_Unavailable, so the next CalcGrid treats them as out of service.
				foreach (ZaldeRex.IStation st in Stations)
				{
					st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.Station_Unavailable;
				}
				foreach (ZaldeRex.IProfileConsumer pc in Consumers)
				{
					pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.Station_Unavailable;
				}
				foreach (ZaldeRex.IStation st in StationMOPs)
				{
					st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.MOP_Unavailable;
				}
				foreach (ZaldeRex.IProfileConsumer pc in CustomerMOPs)
				{
					pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.MOP_Unavailable;
				}
			}

			/// <summary>
			/// UnApplyAllErrors 
			/// </summary>
			public void UnApplyAllErrors()
			{
				// Sets every listed component to NoRestriction rather than to the state it had
				// before ApplyAllErrors, so any earlier restriction is lost.
				foreach (ZaldeRex.IStation st in Stations)
				{
					st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
				}
				foreach (ZaldeRex.IProfileConsumer pc in Consumers)
				{
					pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
				}
				foreach (ZaldeRex.IStation st in StationMOPs)
				{
					st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
				}
				foreach (ZaldeRex.IProfileConsumer pc in CustomerMOPs)
				{
					pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
				}
			}

			#endregion IErrorCondition implementation
		}

		/// <summary>
		/// Output of one run for one subgrid: hourly snapshots in Hours and fault-scenario results
		/// in ErrorConditionData. GreenPlusCalc sets TimeStamp to the clock time after the
		/// calculation.
		/// </summary>
		public class Results : ZaldeRex.Green.IResults
		{
			#region IResults implementation

			public DateTime TimeStamp { get; set; }

			public string Comment { get; set; }

			/// <summary>
			/// AreHoursAvailable
			/// </summary>
			public bool AreHoursAvailable() => Hours.Count > 0;

			/// <summary>
			/// AreErrorConditionsAvailable
			/// </summary>
			public bool AreErrorConditionsAvailable() => ErrorConditionData.Count > 0;

			/// <summary>
			/// Entries are appended in step order by SaveResults and InitResults. CalcBuffering
			/// relies on this list order and treats the list as cyclic.
			/// </summary>
			public IList<ZaldeRex.Green.IHourlyResult> Hours
			{
				get;
				set;
			} = new List<ZaldeRex.Green.IHourlyResult>();
			public IList<ZaldeRex.Green.IErrorResult> ErrorConditionData
			{
				get;
				set;
			} = new List<ZaldeRex.Green.IErrorResult>();



			#endregion IResults Result 
		}

		/// <summary>
		/// Calculation parameters read through grd.GreenSettings. CalcBasic, CalcJump and
		/// CalcBounds are derived from GreenPlusCalculationtype, so at most one of them is true.
		/// </summary>
		public class Settings : ZaldeRex.Green.ISettings
		{
			#region IGreenSettings implementation

			public ZaldeRex.Green.eGreenPlusCalculationType GreenPlusCalculationtype { get; set; }

			/// <summary>
			/// CalcBasic
			/// </summary>
			public bool CalcBasic => GreenPlusCalculationtype == ZaldeRex.Green.eGreenPlusCalculationType.Basic;

			/// <summary>
			/// CalcJump
			/// </summary>
			public bool CalcJump => GreenPlusCalculationtype == ZaldeRex.Green.eGreenPlusCalculationType.SingleCalcJump;

			/// <summary>
			/// CalcBounds
			/// </summary>
			public bool CalcBounds => GreenPlusCalculationtype == ZaldeRex.Green.eGreenPlusCalculationType.SingleCalcBounds;

			/// <summary>
			/// ApplyErrorCondition
			/// </summary>
			public bool ApplyErrorCondition { get; set; }

			/// <summary>
			/// Supplier
			/// </summary>
			public ZaldeRex.IProfileConsumer Supplier { get; set; }

			/// <summary>
			/// SupplierEAN
			/// </summary>
			public long SupplierEAN { get; set; } = -1;

			/// <summary>
			/// SupplierSubgridIndex
			/// </summary>
			public int SupplierSubGridIdx { get; set; } = -1;


			/// <summary>
			/// Qbefore_m3h
			/// </summary>
			public double Qbefore_m3h { get; set; }

			/// <summary>
			/// Qafter_m3h
			/// </summary>
			public double Qafter_m3h { get; set; }

			/// <summary>
			/// Timestep in uren, 1 of 24
			/// </summary>
			public int TimeStepSize { get; set; }

			/// <summary>
			/// Startdatum en tijd
			/// </summary>
			public DateTime Start { get; set; }

			/// <summary>
			/// StartDay
			/// </summary>
			public int StartDay => Start.DayOfYear;

			/// <summary>
			/// StartHour
			/// </summary>
			public int StartHour => Start.Hour;

			/// <summary>
			/// Einddatum en tijd
			/// </summary>
			public DateTime End { get; set; }

			/// <summary>
			/// LastDay
			/// </summary>
			public int LastDay
			{
				// Gives the last day of the period. An End at exactly midnight on a later day does
				// not count that day. Example: Start 1 Jan 00:00 and End 2 Jan 00:00 give day 1,
				// while End 2 Jan 06:00 gives day 2.
				get
				{
					if (End.TimeOfDay > TimeSpan.Zero || End.DayOfYear == Start.DayOfYear)
						return End.DayOfYear;
					else
						return End.DayOfYear - 1;
				}
			}

			/// <summary>
			/// Temperaturen
			/// </summary>
			public ZaldeRex.Green.IYearTemperatures Temperatures { get; set; }

			/// <summary>
			/// UseDayTemperatures
			/// </summary>
			public bool UseDayTemperatures { get; set; }

			/// <summary>
			/// UseDefaultDayTemperatures
			/// </summary>
			public bool UseDefaultDayTemperatures { get; set; }

			/// <summary>
			/// UseErrorByComponent
			/// </summary>
			public bool UseErrorByComponent { get; set; }

			/// <summary>
			/// Together with UpperTemperature_Celsius and TemperatureIntervals this sets the
			/// temperature grid scanned by BoundsCalculation. The defaults of -12 to 18 in 30
			/// intervals give 31 points, 1 °C apart.
			/// </summary>
			public double LowerTemperature_Celsius { get; set; }

			/// <summary>
			/// UpperTemperature_Celsius
			/// </summary>
			public double UpperTemperature_Celsius { get; set; }

			/// <summary>
			/// TemperatureIntervals
			/// </summary>
			public int TemperatureIntervals { get; set; }

			#endregion IGreenSettings implementation

			#region Constructor

			/// <summary>
			/// Sets a one-day period from 1 January of the current local year. TimeStepSize is left
			/// at 0. The time loops add TimeStepSize hours per step, so it must be set to a
			/// positive value before any calculation.
			/// </summary>
			public Settings()
			{
				Supplier = null;
				Qbefore_m3h = 0.0;
				Qafter_m3h = 0.0;
				Start = new DateTime(DateTime.Now.Year, 1, 1);
				End = Start.AddDays(1);
				UseDefaultDayTemperatures = true;
				Temperatures = null;
				LowerTemperature_Celsius = -12.0;
				UpperTemperature_Celsius = 18.0;
				TemperatureIntervals = 30;
			}

			/// <summary>
			/// CleanUp
			/// </summary>
			public void CleanUp()
			{
				// Resets the same fields as the constructor and also sets the calculation type
				// back to Basic. TimeStepSize, ApplyErrorCondition, UseDayTemperatures,
				// UseErrorByComponent and the supplier EAN and subgrid index keep their values.
				GreenPlusCalculationtype = ZaldeRex.Green.eGreenPlusCalculationType.Basic;
				Supplier = null;
				Qbefore_m3h = 0.0;
				Qafter_m3h = 0.0;
				Start = new DateTime(DateTime.Now.Year, 1, 1);
				End = Start.AddDays(1);
				UseDefaultDayTemperatures = true;
				Temperatures = null;
				LowerTemperature_Celsius = -12.0;
				UpperTemperature_Celsius = 18.0;
				TemperatureIntervals = 30;
			}

			#endregion Constructor
		}

		#region Private methods

		#region CalcGreen

		/// <summary>
		/// CalculateBasic
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		private static void CalculateBasic(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// The unit singleton is used only to format the per-step progress text in the user's
			// temperature unit.
			UnitsConversion.Units units = UnitsConversion.Units.Instance;
			// Throttles progress reporting through UpdateProgressLimited so that fast steps do not
			// flood the progress sink.
			Stopwatch swProgress = new Stopwatch();
			swProgress.Start();

			// Clears the node trees from any earlier calculation before the first step.
			RemoveExistingQtrees(grd);

			DateTime tStart = grd.GreenSettings.Start;
			// Steps stop one second before End, so End itself is not calculated. Example: Start
			// 00:00 and End 00:00 the next day with a step of 1 hour give 24 steps, from 00:00 to
			// 23:00; with a step of 24 hours they give one step.
			for (DateTime dt = tStart; dt < grd.GreenSettings.End - TimeSpan.FromSeconds(1); dt += TimeSpan.FromHours(grd.GreenSettings.TimeStepSize))
			{
				// The message uses the grid-level day temperature as it stands here, which is the
				// fixed value and not the per-step temperature that BasicCalculation derives.
				string sMessage = string.Format(Properties.Messages.Green_Info06,
					UnitsConversion.Units.Convert(units.DegreesCelsius, units.TemperatureUserUnit, grd.CapacityOptions.DayTemperature_Celsius),
					units.TemperatureUserUnit.Abbreviation,
					IreneGreenPlus.Converters.HourlyTimeStampToStringConverter.ConvertToString(dt));
				UpdateProgressLimited(calculationInfo, sMessage, swProgress);

				// Every step is logged at Debug level in the error queue, even when the progress
				// report for that step was throttled away.
				errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Debug, ZaldeRex.GeoPointD.Invalid, sMessage));
				BasicCalculation(grd, activesubgrid, dt, errors, calculationInfo, token);
			}
			//Buffercalculation
			CalcBuffering(grd, activesubgrid, errors, calculationInfo);
		}

		/// <summary>
		/// Removes the node trees so the next CalcGrid starts fresh; subgrids without a Result are
		/// skipped.
		/// </summary>
		private static void RemoveExistingQtrees(ZaldeRex.IGrid grd)
		{
			foreach (var sg in grd.SubGrids.Where(sg => sg.Result is not null))
			{
				sg.Result!.Qtree = null;
			}
		}

		/// <summary>
		/// UpdateProgressLimited
		/// </summary>
		/// <param name="calculationInfo"></param>
		/// <param name="message"></param>
		/// <param name="swProgress"></param>
		private static void UpdateProgressLimited(IProgress<string> calculationInfo, string message, Stopwatch swProgress)
		{
			// Reports only when more than 10 ms have passed since the last restart; messages
			// within that window are dropped, not queued. The stopwatch restarts even when there
			// is no progress sink.
			if (swProgress.ElapsedMilliseconds > 10) //aanroep nu elke 10 milliseconden.
			{
				if (calculationInfo != null)
					calculationInfo.Report(message);
				swProgress.Restart();
			}
		}

		/// <summary>
		/// CalculateJump
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="supplier"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		/// <returns>retval</returns>
		private static int CalculateJump(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ZaldeRex.IProfileConsumer supplier, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// The trees are cleared before the supplier check, so a missing supplier still leaves
			// them null.
			RemoveExistingQtrees(grd);

			// Without a supplier nothing is calculated; two messages are reported and 1000 is
			// returned to GreenPlusCalc.
			if (supplier is null)
			{
				if (calculationInfo != null)
					calculationInfo.Report(Properties.Messages.Green_Calc07);
				if (calculationInfo != null)
					calculationInfo.Report(Properties.Messages.Green_Info01);
				return 1000;
			}

			// Uses the same stepping rule as CalculateBasic: TimeStepSize hours per step, stopping
			// one second before End.
			for (DateTime dt = grd.GreenSettings.Start; dt < grd.GreenSettings.End - TimeSpan.FromSeconds(1); dt += TimeSpan.FromHours(grd.GreenSettings.TimeStepSize))
			{
				if (calculationInfo != null)
					calculationInfo.Report(string.Format(Properties.Messages.Green_Info04, dt));

				// Each step returns the buffer time that JumpCalculation computed and saved; its
				// hours go into the progress message.
				TimeSpan Tbuffer = JumpCalculation(grd, activesubgrid, supplier, (dt == grd.GreenSettings.Start), dt, errors, calculationInfo, token);

				if (calculationInfo != null)
					calculationInfo.Report(string.Format(Properties.Messages.Green_Info05, dt, Tbuffer.TotalHours));
			}
			return 0;
		}

		/// <summary>
		/// CalculateBounds
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		private static void CalculateBounds(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// Clears stale node trees; BoundsCalculation then recalculates the grid many times per
			// step.
			RemoveExistingQtrees(grd);

			for (DateTime dt = grd.GreenSettings.Start; dt < grd.GreenSettings.End - TimeSpan.FromSeconds(1); dt += TimeSpan.FromHours(grd.GreenSettings.TimeStepSize))
			{
				// Item1 is the upper temperature bound found for this step and Item2 the lower
				// bound; both go into the progress message.
				Tuple<double, double> minmaxT = BoundsCalculation(grd, activesubgrid, dt, errors, calculationInfo, token);

				if (calculationInfo != null)
					calculationInfo.Report(string.Format(Properties.Messages.Green_Info03, dt.DayOfYear.ToString("0"), dt.ToString("HH:mm"), minmaxT.Item1, minmaxT.Item2));
			}
		}

		/// <summary>
		/// BasicCalculation
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="dt"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		private static void BasicCalculation(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, DateTime dt, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)		
		{
			// Keeps the caller's fixed day temperature so the grid setting can be restored at the
			// end and passed on to SaveResults.
			double savedTemperature_Celsius = grd.CapacityOptions.DayTemperature_Celsius;

			// CalcGrid reads the step time from the grid options, so it must be set before the
			// calculation.
			grd.CapacityOptions.DateTime = dt;
			// The temperature is taken from the active subgrid's year temperatures and then
			// applies to the whole grid.
			grd.CapacityOptions.DayTemperature_Celsius = DayTemperature(grd, savedTemperature_Celsius, activesubgrid, dt);

			// With UseAllSubgrids off, the loop breaks after the active subgrid. Subgrids listed
			// before it are still visited, and with UseExternalDemand their error conditions are
			// applied too. Example: subgrids A, B (active), C give A and B, not C.
			foreach (var sg in grd.SubGrids)
			{
				if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid) || grd.CapacityOptions.UseExternalDemand)
				{
					if ((grd.GreenSettings.ApplyErrorCondition) && (sg.ActiveErrorCondition is not null))
					{
						ApplyActiveErrorCondition(sg, dt, calculationInfo);
					}
				}
				if ((!grd.CapacityOptions.UseAllSubgrids) && (sg == activesubgrid))
					break;
			}

			// A single grid-wide calculation covers all subgrids, with the error conditions
			// applied above.
			CapacityCalc.CalcGrid(grd, grd.CapacityOptions, activesubgrid, true, null, null, token);

			// Mirrors the first loop. In-scope subgrids get their error condition removed and a
			// snapshot saved. Earlier out-of-scope subgrids get station flows copied back from
			// their stored hour for dt, if there is one. SingleOrDefault throws if two stored
			// hours share that timestamp.
			foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
			{
				if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid) || (grd.CapacityOptions.UseExternalDemand))
				{
					// Resets the step time only after CalcGrid has run, so that later grid
					// calculations outside this loop do not use a stale time.
					grd.CapacityOptions.DateTime = DateTime.MinValue;

					if (grd.GreenSettings.ApplyErrorCondition && (sg.ActiveErrorCondition is not null))
					{
						UnApplyActiveErrorCondition(sg);
					}
				}
				else
				{
					ZaldeRex.Green.IHourlyResult hrB = sg.GreenResults?.Hours.SingleOrDefault(x => x.TimeStamp == dt);
					if (hrB is not null)
						foreach (var item in hrB.HourlyData.StationResults!)
						{
							item.Key.Calc.Q_m3h = item.Value.Q_m3h;
						}
				}
				if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid) || (grd.CapacityOptions.UseExternalDemand))
				{
					// Stores a full copy of the subgrid state at this step; the temperature is
					// re-derived from the saved fixed value.
					SaveResults(grd, savedTemperature_Celsius, sg, dt);
				}
				if ((!grd.CapacityOptions.UseAllSubgrids) && (sg == activesubgrid))
					break;

			}
			// Puts back the day temperature replaced at the start, so the next step and later
			// callers see the original value.
			grd.CapacityOptions.DayTemperature_Celsius = savedTemperature_Celsius;
		}

		/// <summary>
		/// JumpCalculation
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="supplier"></param>
		/// <param name="InitQ"></param>
		/// <param name="dt"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		/// <returns>Tbuffer</returns>
		private static TimeSpan JumpCalculation(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ZaldeRex.IProfileConsumer supplier, bool InitQ, DateTime dt, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// Throttles the step-end messages; the step-start messages go straight to the sink.
			Stopwatch swProgress = new Stopwatch();
			swProgress.Start();
			TimeSpan Tbuffer = TimeSpan.Zero;
			// Copies the supplier's Qsyc, Qpeak and Pmax into the shared static fields. The loops
			// below overwrite these values, and RestoreSupplierValues at the end puts them back.
			SaveSupplierValues(supplier);

			// Local copies of the settings' flows. For a supplier both are clamped to at most
			// -0.01. Example: Qafter 5 and Qbefore -20 become -0.01 and -20.
			double Qafter_m3h = grd.GreenSettings.Qafter_m3h;
			double Qbefore_m3h = grd.GreenSettings.Qbefore_m3h;
			ZaldeRex.Enums.eGreenState stateAfter = ZaldeRex.Enums.eGreenState.Station_Unavailable;
			ZaldeRex.Enums.eGreenState stateBefore = ZaldeRex.Enums.eGreenState.Station_Unavailable;
			double PmaxHigh_Pa = 0.0;
			double PmaxLow_Pa = 0.0;
			double QcalcAfter_m3h = 0.0;
			double QcalcBefore_m3h = 0.0;
			double Vbefore_m3 = 0.0;
			double Vafter_m3 = 0.0;
			double savedTemperature_Celsius = grd.CapacityOptions.DayTemperature_Celsius;

			if (supplier.IsSupplier)
			{
				Qafter_m3h = Math.Min(-0.01, Qafter_m3h);
				Qbefore_m3h = Math.Min(-0.01, Qbefore_m3h);
			}
			// Equal flows need no calculation. The method returns zero without saving a result,
			// and the supplier has not been changed yet.
			if (Qbefore_m3h == Qafter_m3h)
				return Tbuffer;

			// Pass 0 calculates with the after flow and pass 1 with the before flow. Each pass
			// sets the supplier's peak flow and zeroes its yearly volume. That field needs the
			// concrete ProfileConsumer type, so the cast throws for other implementations.
			for (int step = 0; step < 2; step++)
			{
				if (step == 0)
				{
					if (calculationInfo != null)
						calculationInfo.Report(string.Format(Properties.Messages.Green_Info07, dt));
					swProgress.Restart();
					supplier.Qpeak_m3h = Qafter_m3h;
					((ZaldeRex.ProfileConsumer)supplier).Qsyc_m3y = 0.0;
				}
				else
				{
					if (calculationInfo != null)
						calculationInfo.Report(string.Format(Properties.Messages.Green_Info08, dt));
					swProgress.Restart();
					supplier.Qpeak_m3h = Qbefore_m3h;
					((ZaldeRex.ProfileConsumer)supplier).Qsyc_m3y = 0.0;
				}

				ZaldeRex.ISubGrid supplierSubGrid;
				// In pass 1, or when the settings' Qbefore is not below Qafter, this loop runs
				// once. Only pass 0 with Qbefore below Qafter repeats, bisecting the supplier's
				// Pmax until the minimum network pressure meets the tolerance.
				while (true)
				{
					// The temperature is recomputed on each pass from the saved value, and the
					// step time is set again, because the loop below resets it to MinValue.
					grd.CapacityOptions.DayTemperature_Celsius = DayTemperature(grd, savedTemperature_Celsius, activesubgrid, dt);
					grd.CapacityOptions.DateTime = dt;
					foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
					{
						if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
						{
							// ApplyActiveErrorCondition does nothing for subgrids without an
							// active condition, so no null check is needed here.
							if (grd.GreenSettings.ApplyErrorCondition)
								ApplyActiveErrorCondition(sg, dt, null);
						}
					}

					CapacityCalc.CalcGrid(grd, grd.CapacityOptions, activesubgrid, true, null, null, token);

					foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
					{
						if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
						{
							grd.CapacityOptions.DateTime = DateTime.MinValue;
							if (grd.GreenSettings.ApplyErrorCondition)
								UnApplyActiveErrorCondition(sg);
						}
					}

					supplierSubGrid = supplier.Calc.Parent;
					// QcalcAfter is captured only on the first pass of step 0. Rising flow uses
					// the computed supplier flow; otherwise the profile consumption at the
					// supplier subgrid's temperature is used.
					if ((step == 0) && (QcalcAfter_m3h == 0.0))
					{
						if (grd.GreenSettings.Qbefore_m3h < grd.GreenSettings.Qafter_m3h)
							QcalcAfter_m3h = supplier.Calc.Q_m3h;
						else
							QcalcAfter_m3h = ProfileConsumerExtension.Consumption(supplier, dt, DayTemperature(grd, savedTemperature_Celsius, supplierSubGrid, dt));
					}

					if ((step != 0) || !(grd.GreenSettings.Qbefore_m3h < grd.GreenSettings.Qafter_m3h))
						break;

					// Pressures are compared as squared absolute values via P_P2; Pmin2 is the
					// lowest valid pipe pressure in the supplier's subgrid.
					double Pmin2 = P_P2(MinCalcP_Pa(supplierSubGrid));
					// If the after flow pushes the minimum below the subgrid limit, the supplier
					// falls back to the before flow and bisection starts between its Pmax and the
					// limit. Example: Pmax 800000 and limit 200000 give a new Pmax of 500000.
					if ((supplier.Qpeak_m3h == Qafter_m3h) && (Pmin2 < P_P2(supplierSubGrid.MinimalPressure_Pa)))
					{
						supplier.Qpeak_m3h = Qbefore_m3h;
						PmaxHigh_Pa = supplier.Pmax_Pa;
						PmaxLow_Pa = supplierSubGrid.MinimalPressure_Pa;
						supplier.Pmax_Pa = 0.5 * (PmaxHigh_Pa + PmaxLow_Pa);
					}
					else
					{
						// Still at the after flow with the pressure limit met means no bisection
						// is needed.
						if (supplier.Qpeak_m3h == Qafter_m3h)
							break;
						// Converged once the squared minimum is within 10 × Accuracy% of the
						// squared span from minimal to nominal pressure. Example: Accuracy 1
						// allows 10% of that span. Pmax is then set back to the statically saved
						// original.
						if (!(Math.Abs(Pmin2 - P_P2(supplierSubGrid.MinimalPressure_Pa)) > 10.0 * grd.CapacityOptions.Accuracy / 100.0 * (P_P2(supplierSubGrid.NominalPressure_Pa) - P_P2(supplierSubGrid.MinimalPressure_Pa))))
						{
							supplier.Pmax_Pa = oldPmax;
							break;
						}
						// Narrows the bracket: too low a minimum raises the low bound, otherwise
						// the high bound comes down, and the next Pmax is the midpoint.
						if (Pmin2 < P_P2(supplierSubGrid.MinimalPressure_Pa))
							PmaxLow_Pa = supplier.Pmax_Pa;
						else
							PmaxHigh_Pa = supplier.Pmax_Pa;
						supplier.Pmax_Pa = 0.5 * (PmaxHigh_Pa + PmaxLow_Pa);
					}
				}

				// After pass 0, records the line-pack volume and state of the supplier's subgrid
				// for the after flow; a supplier that is not at StateLimit is reported.
				if (step == 0)
				{
					// Line pack is summed over every pipe in the supplier's subgrid, using the
					// pressures just computed and the grid gas temperature.
					Vafter_m3 = supplierSubGrid.Pipelines.Sum(p => PipeGasVolume(p, p.Calc.P1_Pa, p.Calc.P2_Pa, grd.CapacityOptions.GasTemperature_Celsius));
					stateAfter = supplier.Calc.State;
					if (stateAfter != ZaldeRex.Enums.eGreenState.StateLimit)
						UpdateProgressLimited(calculationInfo, string.Format(Properties.Messages.Green_Calc05, supplier.Name, supplierSubGrid.Municipality, dt), swProgress);
				}
				else
				{
					// Pass 1 records the computed flow, the volume and the state under the before
					// flow.
					QcalcBefore_m3h = supplier.Calc.Q_m3h;
					Vbefore_m3 = supplierSubGrid.Pipelines.Sum(p => PipeGasVolume(p, p.Calc.P1_Pa, p.Calc.P2_Pa, grd.CapacityOptions.GasTemperature_Celsius));
					stateBefore = supplier.Calc.State;
					if (stateBefore == ZaldeRex.Enums.eGreenState.StateLimit)
						UpdateProgressLimited(calculationInfo, string.Format(Properties.Messages.Green_Calc06, supplier.Name, supplierSubGrid.Municipality, dt), swProgress);
				}
			}

			// Buffer time is the volume difference divided by the flow difference. Example: Vafter
			// 1000, Vbefore 800, QcalcBefore 30 and QcalcAfter 10 give 200 / 20 = 10 h. Equal
			// flows give infinity or NaN, which TimeSpan.FromHours rejects with an exception.
			if (grd.GreenSettings.Qbefore_m3h > grd.GreenSettings.Qafter_m3h)
			{
				Tbuffer = TimeSpan.FromHours((Vafter_m3 - Vbefore_m3) / (QcalcBefore_m3h - QcalcAfter_m3h));
				// These overrides are checked in order, so a before-state of StateLimit gives zero
				// even when the after-state set 1200 h.
				if (stateAfter != ZaldeRex.Enums.eGreenState.StateLimit)
					Tbuffer = TimeSpan.FromHours(1200);
				if (stateBefore == ZaldeRex.Enums.eGreenState.StateLimit)
					Tbuffer = TimeSpan.Zero;
			}
			else
			{
				Tbuffer = TimeSpan.FromHours((Vafter_m3 - Vbefore_m3) / (QcalcBefore_m3h - QcalcAfter_m3h));
				// PmaxLow equals the subgrid minimal pressure when bisection started and no later
				// pass raised the low bound; the 1200 h value is then used.
				if (PmaxLow_Pa == supplier.Calc.Parent.MinimalPressure_Pa)
					Tbuffer = TimeSpan.FromHours(1200);
			}

			// Restores temperature and supplier before saving, so the snapshot holds the computed
			// flows while the model returns to its original inputs. The result is stored on the
			// active subgrid.
			grd.CapacityOptions.DayTemperature_Celsius = savedTemperature_Celsius;
			RestoreSupplierValues(supplier);
			SaveResults(grd, savedTemperature_Celsius, activesubgrid, dt, Tbuffer);
			return Tbuffer;
		}

		/// <summary>
		/// bepaal eerst de laagste temperatuur waarvoor de minimale druk op alle nodes wordt gehaald
		/// bepaal daarna, van grote naar kleine temperaturen, de temperatuur waarvoor geen invoeders beperkt worden
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="dt"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <param name="token"></param>
		public static Tuple<double, double> BoundsCalculation(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, DateTime dt, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo, CancellationToken token)
		{
			// The flag is forced off for the scan and restored in the finally block, even when
			// CalcGrid throws or is cancelled.
			bool OriginalUseDefaultDayTemperatures = grd.GreenSettings.UseDefaultDayTemperatures;

			// TemperatureIntervals + 1 evenly spaced points from lower to upper. Example: -12 to
			// 18 with 30 intervals gives -12, -11, …, 18. With 0 intervals the single entry is 0.0
			// / 0, which is NaN.
			double[] temperatures = new double[grd.GreenSettings.TemperatureIntervals + 1];
			for (int i = 0, imax = temperatures.Length; i < imax; i++)
			{
				temperatures[i] = grd.GreenSettings.LowerTemperature_Celsius + (grd.GreenSettings.UpperTemperature_Celsius - grd.GreenSettings.LowerTemperature_Celsius) * i / (imax - 1);
			}
			// Phase one scans upward from iMinT for the first temperature where all minimum
			// pressures hold. Phase two scans downward from iMaxT for the first temperature with
			// no restricted suppliers.
			int iMinT = 0;
			int iMaxT = temperatures.Length - 1;
			try
			{
				grd.GreenSettings.UseDefaultDayTemperatures = false;
				// The step time is set once for every pass and is not reset by this method.
				grd.CapacityOptions.DateTime = dt;
				int iT = iMinT;
				bool foundBoth = false;
				bool ready = false;

				// Adds a placeholder hour for dt to each in-scope subgrid, bounded by the full
				// temperature range, with an empty snapshot that SaveResults later replaces.
				foreach (var sg in grd.SubGrids)
				{
					if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
						InitResults(sg, dt, temperatures[iMinT], temperatures[iMaxT]);
				}

				//Dictionaries ter ondersteuning van juiste vaststellen resultaten
				Dictionary<Guid, bool> doneMinT = new Dictionary<Guid, bool>();
				// Tracks per subgrid whether each bound is settled. Every subgrid is added, so two
				// subgrids with the same Uid would make Add throw.
				Dictionary<Guid, bool> doneMaxT = new Dictionary<Guid, bool>();
				foreach (var sg in grd.SubGrids) 
				{ 
					doneMinT.Add(sg.Uid, false);
					doneMaxT.Add(sg.Uid, false);
				}

				do
				{
					if (calculationInfo is not null)
						calculationInfo.Report(string.Format(Properties.Messages.Green_Info09, dt.DayOfYear.ToString("0"), dt.ToString("HH:mm"), temperatures[iT]));

					// Station inlet pressures are reset to nominal so that values from the
					// previous temperature do not carry over.
					InitializeCalcPin(grd);

					bool minPressuresOk = true;
					bool stateOK = true;

					foreach (var sg in grd.SubGrids)
					{
						if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid) || (grd.CapacityOptions.UseExternalDemand))
						{
							// The error condition is applied only to the active subgrid, even when
							// all subgrids are in scope.
							if ((grd.GreenSettings.ApplyErrorCondition) && (sg == activesubgrid)) // toepassen fout conditie
							{
								ApplyActiveErrorCondition(sg, dt, null);
							}

							// This is one grid-wide value, so it is the same for every in-scope
							// subgrid.
							grd.CapacityOptions.DayTemperature_Celsius = temperatures[iT];
						}
					}

					CapacityCalc.CalcGrid(grd, grd.CapacityOptions, activesubgrid, true, null, null, token);

					foreach (var sg in grd.SubGrids)
					{
						// opheffen fout conditie
						if (grd.GreenSettings.ApplyErrorCondition)
						{
							// Removal runs for every subgrid that has an active condition, also
							// outside the scope, and sets those components to NoRestriction.
							UnApplyActiveErrorCondition(sg);
						}
						// Phase two stores a full snapshot once a subgrid's suppliers run
						// unrestricted at this temperature. At the lowest index it is stored
						// regardless, so the scan cannot go below index 0.
						if (foundBoth)
						{
							if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
								if (!doneMaxT[sg.Uid])
								{
									if (NoRestrictedSuppliers(sg, dt, temperatures[iT]))
									{
										// The last hour is the entry for dt added by InitResults
										// in this call, so its TempMin_Celsius is the lower bound
										// settled in phase one.
										SaveResults(sg, dt, temperatures[iT], sg.GreenResults.Hours.LastOrDefault().TempMin_Celsius);
										doneMaxT[sg.Uid] = true;
									}
									else
									{
										stateOK = false;
									}
									if (iT == 0)
									{
										SaveResults(sg, dt, temperatures[iT], sg.GreenResults.Hours.LastOrDefault().TempMin_Celsius);
										doneMaxT[sg.Uid] = true;
									}
								}
						}
						else
						{
							if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
							{
								if (!doneMinT[sg.Uid])
								{
									// Phase one writes the first passing temperature as the lower
									// bound. At the top index the subgrid is saved with full-range
									// bounds and marked done, even when its pressures still fail.
									if (MinPressuresOk(sg))
									{
										var res = sg.GreenResults.Hours.Where(gr => gr.TimeStamp.Equals(dt)).FirstOrDefault();
										if (res is not null)
											res.TempMin_Celsius = temperatures[iT];
										doneMinT[sg.Uid] = true;
									}
									else
									{
										minPressuresOk = false;
									}
									if (iT == iMaxT)
									{
										SaveResults(sg, dt, temperatures[iMinT], temperatures[iT]);
										doneMinT[sg.Uid] = true;
									}
								}
							}
						}
						if ((!grd.CapacityOptions.UseAllSubgrids) && (sg == activesubgrid))
							break;
					}

					// Phase two steps down one index while any unsettled subgrid is restricted,
					// otherwise it stops with iMaxT at this index. Phase one moves up until all
					// pass or the top is reached, then switches to phase two at iMaxT.
					if (foundBoth)
					{
						if (!stateOK && iT != 0)
						{
							iT--;
							if (iT < 0)
								iT = 0;
						}
						else
						{
							ready = true;
							iMaxT = iT;
						}
					}
					else
					{
						if ((minPressuresOk) || (iT == iMaxT))
						{
							foundBoth = true;
							iMinT = iT;
							iT = iMaxT;
						}
						else
						{
							if (iT == iMaxT)
							{
								foundBoth = true;
								ready = true;
								break;
							}
							else
							{
								// Example trace on -12..18: pressures fail at -12 and -11 and pass
								// at -10, so iMinT = 2; then suppliers are restricted at 18 and 17
								// and clear at 16, so the result is (16, -10).
								iT++;
							}
						}
					}
				}
				while (!foundBoth || !ready);
			}
			finally
			{
				// Restores the caller's choice between default and year temperatures.
				grd.GreenSettings.UseDefaultDayTemperatures = OriginalUseDefaultDayTemperatures;
			}

			// Item1 is the upper bound (temperatures[iMaxT]) and Item2 the lower bound.
			return new Tuple<double, double>(temperatures[iMaxT], temperatures[iMinT]);
		}

		/// <summary>
		/// Every subgrid is cast to the concrete SubGrid type, so any other implementation makes
		/// Cast throw before any stamp is written.
		/// </summary>
		private static void SetTimeStampOnResults(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid)
		{
			DateTime dt = DateTime.Now;
			foreach (var sg in grd.SubGrids.Cast<ZaldeRex.SubGrid>())
			{
				if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
					sg.GreenResults.TimeStamp = dt;
			}

		}

		#endregion CalcGreen



		#region GreenPlusCheck

		/// <summary>
		/// GreenPlusCheck
		/// </summary>
		/// <param name="gs"></param>
		/// <param name="sg"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <returns>fout</returns>
		public static int GreenPlusCheck(ZaldeRex.Green.ISettings gs, ZaldeRex.ISubGrid sg, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Each check receives the current code and returns either it or its own code, so the
			// last failing check wins, not the highest. Example: 201 from the days check plus 207
			// from station limits gives 207.
			int fout = 0;

			// Profile and temperature checks run only when the subgrid uses at least one profile.
			List<ZaldeRex.IProfile> UsedProfiles = GetUsedProfiles(sg);
			if (UsedProfiles.Count != 0)
			{
				fout = CheckBasedOnDays(fout, UsedProfiles, errors, calculationInfo);

				fout = CheckZeroDays(fout, UsedProfiles, errors, calculationInfo);

				fout = CheckSelectedYearTemperatures(gs, sg, fout, errors, calculationInfo);

			}

			//check fouten in de presentatie waarop gerekend wordt
			fout = CheckPresenceErrorConditions(sg, fout, errors, calculationInfo);

			//check stationvoorwaarden
			fout = CheckStationLimits(sg, fout, errors, calculationInfo);

			if (fout != 0)
			{
				// A summary error naming the subgrid is logged once, whatever the number of
				// failing checks.
				var logedError = string.Format(Properties.Messages.Green_Check01, sg.NomPresId, sg.Municipality);
				if (calculationInfo != null)
					calculationInfo.Report(logedError);
				errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, ZaldeRex.GeoPointD.Invalid, logedError));
			}
			return fout;
		}

		/// <summary>
		/// CheckStationLimits
		/// </summary>
		/// <param name="sg"></param>
		/// <param name="r"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <returns>r</returns>
		private static int CheckStationLimits(ZaldeRex.ISubGrid sg, int r, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Only stations in the OK state are checked. They fail when Qmin exceeds Qmax, or when
			// both are equal and within ±0.00001 of zero. Example: Qmin = Qmax = 0 fails, while
			// Qmin = Qmax = 5 passes.
			foreach (ZaldeRex.IStation stat in sg.Stations)
			{
				if (stat.State == ZaldeRex.Enums.eStationState.OK)
				{
					if (stat.Qmin_m3h > stat.Qmax_m3h || (stat.Qmin_m3h == stat.Qmax_m3h && stat.Qmax_m3h <= 0.00001 && stat.Qmax_m3h >= -0.00001))
					{
						r = 207;
						var logedError = string.Format(Properties.Messages.Green_Check02, stat.Name);
						if (calculationInfo != null)
							calculationInfo.Report(logedError);
						errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, stat.Position, logedError));
					}
				}
			}

			return r;
		}

		/// <summary>
		/// CheckPresenceErrorConditions
		/// </summary>
		/// <param name="sg"></param>
		/// <param name="r"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <returns>retval</returns>
		private static int CheckPresenceErrorConditions(ZaldeRex.ISubGrid sg, int r, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Each active condition fails if any listed station is not OK or any listed consumer
			// is already restricted. Consumer states are read as earlier runs left them, since
			// this runs before the results reset.
			foreach (ZaldeRex.Green.IErrorCondition ec in sg.ErrorConditions.Where(x => x.Active == true))
			{
				int returnvalue = 0;
				if (ec.Stations.Any(s => s.State != ZaldeRex.Enums.eStationState.OK))
					returnvalue = 204;
				if (ec.StationMOPs.Any(s => s.State != ZaldeRex.Enums.eStationState.OK))
					returnvalue = 204;
				if (ec.Consumers.Any(c => c.Calc.ErrorState != ZaldeRex.Enums.eGreenState.NoRestriction))
					returnvalue = 204;
				if (ec.CustomerMOPs.Any(c => c.Calc.ErrorState != ZaldeRex.Enums.eGreenState.NoRestriction))
					returnvalue = 204;
				if (returnvalue != 0)
				{
					r = returnvalue;
					var logedError = string.Format(Properties.Messages.Green_Check03, ec.Id);
					if (calculationInfo != null)
						calculationInfo.Report(logedError);
					errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, ZaldeRex.GeoPointD.Invalid, logedError));
				}
			}

			return r;
		}

		/// <summary>
		/// controleer dat we wel temperaturen hebben
		/// </summary>
		/// <param name="gs"></param>
		/// <param name="sg"></param>
		/// <param name="r"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		private static int CheckSelectedYearTemperatures(ZaldeRex.Green.ISettings gs, ZaldeRex.ISubGrid sg, int r, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// With year temperatures in use, a missing or empty set is an error. Otherwise
			// DayTemperature would fall back to the fixed temperature without notice.
			if (!gs.UseDefaultDayTemperatures)
			{
				if ((sg.ActiveYearTemperature == null) || (sg.ActiveYearTemperature.YearTemperatureValues.Count == 0))
				{
					r = 205;
					if (calculationInfo != null)
						calculationInfo.Report(string.Format(Properties.Messages.Green_Check05, sg.NomPresId, sg.Municipality));
					var logedError = string.Format(Properties.Messages.Green_Check05, sg.NomPresId, sg.Municipality);
					if (calculationInfo != null)
						calculationInfo.Report(logedError);
					errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, ZaldeRex.GeoPointD.Invalid, logedError));
				}
			}
			return r;
		}

		/// <summary>
		/// CheckZeroDays
		/// </summary>
		/// <param name="r"></param>
		/// <param name="UsedProfiles"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		/// <returns>retval</returns>
		private static int CheckZeroDays(int r, IList<ZaldeRex.IProfile> UsedProfiles, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Every used profile must have at least one day entry.
			if (!UsedProfiles.All(pr => pr.Days.Count > 0))
			{
				r = 203;
				var logedError = Properties.Messages.Green_Check09;
				if (calculationInfo != null)
					calculationInfo.Report(logedError);
				errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, ZaldeRex.GeoPointD.Invalid, logedError));
			}
			return r;
		}

		/// <summary>
		/// is een profielverloop volgens dagen gedefinieerd voor alle profielen
		/// </summary>
		/// <param name="r"></param>
		/// <param name="UsedProfiles"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		private static int CheckBasedOnDays(int r, List<ZaldeRex.IProfile> UsedProfiles, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Every used profile must have UseDays set.
			if (!UsedProfiles.All(pr => pr.UseDays == true))
			{
				r = 201;
				var logedError = Properties.Messages.Green_Check11;
				if (calculationInfo != null)
					calculationInfo.Report(logedError);
				errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Error, ZaldeRex.GeoPointD.Invalid, logedError));
			}
			return r;
		}

		/// <summary>
		/// GetUsedProfiles
		/// </summary>
		/// <param name="sg"></param>
		/// <returns>UsedProfiles</returns>
		private static List<ZaldeRex.IProfile> GetUsedProfiles(ZaldeRex.ISubGrid sg)
		{
			// Collects distinct flow and pressure profiles of consumers plus station pressure
			// profiles. Because Contains prevents duplicates, null is added at most once, so the
			// single Remove(null) clears it.
			List<ZaldeRex.IProfile> UsedProfiles = new List<ZaldeRex.IProfile>();
			foreach (ZaldeRex.IProfileConsumer pc in sg.ProfileConsumers)
			{
				if (!UsedProfiles.Contains(pc.FlowProfile))
				{
					UsedProfiles.Add(pc.FlowProfile);
				}
				if (!UsedProfiles.Contains(pc.PressureProfile))
				{
					UsedProfiles.Add(pc.PressureProfile);
				}
			}
			foreach (ZaldeRex.IStation st in sg.Stations)
			{
				if (!UsedProfiles.Contains(st.PressureProfile))
				{
					UsedProfiles.Add(st.PressureProfile);
				}
			}
			UsedProfiles.Remove(null);
			return UsedProfiles;
		}

		#endregion GreenPlusCheck

		#region InitBuffers

		/// <summary>
		/// InitBuffers
		/// </summary>
		/// <param name="sg"></param>
		/// <param name="progress"></param>
		/// <param name="token"></param>
		public static void InitBuffers(ZaldeRex.ISubGrid sg, IProgress<string> progress, CancellationToken token)
		{
			// Splits the pipes into connected groups through shared nodes; each group gets a
			// three-element array whose element 0 ends up as the group's geometric volume.
			token.ThrowIfCancellationRequested();

			var sgr = sg.Result;
			IList<double[]> Buffers = sgr.Buffers;
			IList<ZaldeRex.IPipeline> plines = sg.Pipelines;

			// The list is cleared first. With no pipelines it stays empty and node buffer
			// references are left as they were.
			Buffers.Clear();
			if (plines.Count == 0)
				return;

			// Node references are cleared so that groups from an earlier run do not count as
			// already visited.
			if (sgr.Qtree is not null)
			{
				foreach (ZaldeRex.knp node in sgr?.Qtree)
					node.buffer = null;
			}
			// Pipes without Node1 are never used as seeds and never get a volume.
			ZaldeRex.IPipeline pp = plines.Where(pp => pp.Calc.Node1 is not null).FirstOrDefault();
			while (pp is not null)
			{
				token.ThrowIfCancellationRequested();

				double[] buffer = new double[3];
				Buffers.Add(buffer);

				// Flood fill: both end nodes get this group's array, and any neighbouring pipe
				// that still has an unassigned end is queued. Node2 is expected to be set whenever
				// Node1 is.
				HashSet<ZaldeRex.IPipeline> todoPipelines = new HashSet<ZaldeRex.IPipeline>() { pp };
				while (todoPipelines.Count > 0)
				{
					pp = todoPipelines.First();
					pp.Calc.Node1.buffer = buffer;
					pp.Calc.Node2.buffer = buffer;
					todoPipelines.Remove(pp);
					todoPipelines.UnionWith(pp.Calc.Node1.lp.FindAll(p => p.Calc.Node1.buffer == null || p.Calc.Node2.buffer == null));
					todoPipelines.UnionWith(pp.Calc.Node2.lp.FindAll(p => p.Calc.Node1.buffer == null || p.Calc.Node2.buffer == null));
				};
				// The next group starts from any pipe whose Node1 is still unassigned; the loop
				// ends when none is left.
				pp = plines.Where(p => ((p.Calc.Node1 is not null) && (p.Calc.Node1.buffer == null))).FirstOrDefault();
			}

			// Both ends share one array, so adding through Node1 sums each pipe into its group.
			// Example: two 100 m pipes of 0.1 m diameter give 2 × 100 × 0.01 = 2, times π/4 ≈
			// 1.571 m³.
			foreach (ZaldeRex.IPipeline p in plines.Where(p => p.Calc.Node1 is not null))
				p.Calc.Node1.buffer[0] += p.Length_m * Math.Pow(p.Material.Diameter_m, 2);
			foreach (double[] buffer in Buffers)
				buffer[0] *= Math.PI / 4;
		}

		/// <summary>
		/// Guards the per-hour fields Equilibrium and Qbuffer_m3, which every parallel buffer
		/// worker in CalcBuffering writes.
		/// </summary>
		private static object _bufferLock = new object();

		/// <summary>
		/// CalcBuffering
		/// </summary>
		/// <param name="sg"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		public static void CalcBuffering(ZaldeRex.ISubGrid sg, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			string s = string.Format(Properties.Messages.Green_Info12, sg.NomPresId);
			if (calculationInfo != null)
				calculationInfo.Report(s);
			errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Debug, ZaldeRex.GeoPointD.Invalid, s));

			Stopwatch swProgress = new Stopwatch();
			swProgress.Start();

			// Buffers are rebuilt from the current topology before use; this call cannot be
			// cancelled.
			InitBuffers(sg, calculationInfo, CancellationToken.None);

			// A buffer is excluded when any stored hour has an invalid P1 pressure on one of its
			// pipes. Such a buffer is only warned about and is skipped in the parallel pass.
			Dictionary<double[], bool> buffersOk = new Dictionary<double[], bool>();
			foreach (double[] buffer in sg.Result.Buffers)
				buffersOk[buffer] = true;
			foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours)
			{
				foreach (var item in hr.HourlyData.MainResults!)
				{
					if ((item.Key.Calc.Node1 is not null) && (item.Value.P1_Pa == ZaldeRex.Constants.InvalidPressure))
						buffersOk[item.Key.Calc.Node1.buffer] = false;
				}
			}

			foreach (var item in buffersOk)
			{
				if (!item.Value)
				{
					s = string.Format(Properties.Messages.Green_Calc01, sg.NomPresId, sg.Municipality, item.Key[0]);
					UpdateProgressLimited(calculationInfo, s, swProgress);
					errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Warning, ZaldeRex.GeoPointD.Invalid, s));
				}
			}

			// One worker per valid buffer. Each writes only to result entries whose node is in its
			// own buffer, and shared hour fields are written under _bufferLock.
			Parallel.ForEach(buffersOk.Where(kv => kv.Value).Select(kv => kv.Key), 
			buffer =>
			{
				// Per-buffer arrays indexed like GreenResults.Hours.
				double[] Qbuffer = new double[sg.GreenResults.Hours.Count];
				double[] Qpipe = new double[sg.GreenResults.Hours.Count];
				double[] Qpeer = new double[sg.GreenResults.Hours.Count];
				for (int j = 0; j < sg.GreenResults!.Hours.Count; j++)
				{
					// Line pack per hour: the sum of (P1 + P2) × 1e-5 × D² × L, times π/8, which
					// is mean pressure times geometric volume. Example: one 100 m pipe with D 0.1
					// m and 200000 Pa at both ends gives 4 × 0.01 × 100 × π/8 ≈ 1.571.
					Qpipe[j] = sg.GreenResults.Hours[j].HourlyData.MainResults!.Where(kv => (kv.Key.Calc.Node1 is not null) && (kv.Key.Calc.Node1.buffer == buffer)).Sum(kb => (kb.Value.P1_Pa + kb.Value.P2_Pa) * 0.00001 * Math.Pow(kb.Key.Material.Diameter_m, 2) * kb.Key.Length_m);
					Qpipe[j] *= Math.PI / 8;
				}

				//f Ploss = Plin(kNm²) - Plout(kNm²) = 1/2 f L/D ρQ²/A² (zie norm 24.2.9)
				for (int i = 0; i < 2 * sg.GreenResults.Hours.Count; i++)
				{
					int idxhrA = i % sg.GreenResults!.Hours.Count;
					int idxhrB = (i + 1) % sg.GreenResults!.Hours.Count;
					ZaldeRex.Green.IHourlyResult hrB = sg.GreenResults.Hours[idxhrB];

					var stations = hrB.HourlyData.StationResults?.Where(sr => sr.Value.State == ZaldeRex.Enums.eStationLimited.NoRestriction && sr.Key.Calc.Node is not null && sr.Key.Calc.Node.buffer == buffer).ToDictionary(kv => kv.Key, kv => kv.Value);
					// Qpeer is the flow of unrestricted stations minus that of suppliers at
					// StateLimit, both restricted to this buffer.
					var consumers = hrB.HourlyData.ProfileConsumerResults?.Where(su => su.Key.Calc.IsConnected && su.Key.Calc.Node.buffer == buffer && su.Key.IsSupplier && (su.Value.State == ZaldeRex.Enums.eGreenState.StateLimit)).ToDictionary(kv => kv.Key, kv => kv.Value);
					Qpeer[idxhrB] = stations.Sum(st => st.Value.Q_m3h) - consumers.Sum(su => su.Value.Q_m3h);
					// Carries the buffered volume forward by the change in line pack between the
					// two hours.
					Qbuffer[idxhrB] = Qbuffer[idxhrA] + Qpipe[idxhrA] - Qpipe[idxhrB];
					// A deficit is reduced by the room left up to station Qmax and supplier
					// consumption, and stays at most 0. A surplus is reduced by station Qmin and
					// stays at least 0. Example: a surplus of 5 with an adjusted Qpeer of 3 gives
					// 2.
					if (Qbuffer[idxhrB] < 0)
					{
						Qpeer[idxhrB] -= stations.Sum(st => st.Key.Qmax_m3h) - consumers.Sum(su => ProfileConsumerExtension.Consumption(su.Key, hrB.TimeStamp, hrB.Temp_Celsius));
						Qbuffer[idxhrB] = Math.Min(0, Qbuffer[idxhrB] - Qpeer[idxhrB]);
					}
					else
					{
						Qpeer[idxhrB] -= stations.Sum(st => st.Key.Qmin_m3h);
						Qbuffer[idxhrB] = Math.Max(0, Qbuffer[idxhrB] - Qpeer[idxhrB]);
					}
				}

				//Update;
				int iT = 0;
				foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours)
				{
					if (Qbuffer[iT] != 0)
					{
						lock (_bufferLock)
							hr.Equilibrium = false;
						// Converts the buffered volume into a pressure shift over the buffer's
						// geometric volume, with a 1e5 bar-to-Pa factor. The same shift is added
						// to every pipe, station and consumer pressure in that buffer.
						double p = Qbuffer[iT] / buffer[0] * 1e5;
						foreach (var p1 in hr.HourlyData.MainResults!.Where(kv => kv.Key.Calc.Node1 is not null && kv.Key.Calc.Node1.buffer == buffer))
						{
							p1.Value.P1_Pa += p;
							p1.Value.P2_Pa += p;
						}
						foreach (var p2 in hr.HourlyData.StationResults!.Where(s => (s.Key.Calc.Node is not null) && (s.Key.Calc.Node.buffer == buffer)))
							p2.Value.P_Pa += p;
						foreach (var p3 in hr.HourlyData.NodeConsumerResults!.Where(c => (c.Key.Calc.Node is not null) && (c.Key.Calc.Node.buffer == buffer)))
							p3.Value.P_Pa += p;
						foreach (var p4 in hr.HourlyData.ProfileConsumerResults!.Where(c => (c.Key.Calc.Node is not null) && (c.Key.Calc.Node.buffer == buffer)))
						{
							// Suppliers whose pressure is within 1e-4 Pa of their setpoint for the
							// hour are not shifted.
							if ((p4.Key.IsSupplier) && (Math.Abs(p4.Value.P_Pa - ProfileConsumerExtension.Pset(p4.Key, sg.GreenResults.Hours[iT].TimeStamp, sg.GreenResults.Hours[iT].Temp_Celsius)) < 1e-4))
								continue;
							p4.Value.P_Pa += p;
						}

					}
					else
					{
						lock (_bufferLock)
							hr.Equilibrium = true;
					}
					// Lowest pipe pressure in this buffer after the shift; headroom above the
					// subgrid minimum, times volume and 1e-5, is added to the hour's buffered
					// volume. Example: 2 m³ with 100000 Pa headroom adds 2.
					double minP = hr.HourlyData.MainResults!.Where(kv => (kv.Key.Calc.Node1 is not null) && (kv.Key.Calc.Node1.buffer == buffer)).Min(k => Math.Min(k.Value.P1_Pa, k.Value.P2_Pa));
					double Pbuf = Math.Max(0, minP - sg.MinimalPressure_Pa);
					lock (_bufferLock)
						hr.Qbuffer_m3 += buffer[0] * Pbuf * 1e-5;
					//Hint aan buren in behoefte
					int loIdx = iT % sg.GreenResults.Hours.Count;
					int hiIdx = (iT + 1) % sg.GreenResults.Hours.Count;
					if (Qpeer[hiIdx] != 0)
					{
						ZaldeRex.Green.IHourlyResult hrB = sg.GreenResults.Hours[hiIdx];
						var stations = hrB.HourlyData.StationResults?.Where(sr => sr.Value.State == ZaldeRex.Enums.eStationLimited.NoRestriction && sr.Key.Calc.Node is not null && sr.Key.Calc.Node.buffer == buffer).ToDictionary(kv => kv.Key, kv => kv.Value);
						var consumers = hrB.HourlyData.ProfileConsumerResults?.Where(su => su.Key.IsSupplier && su.Key.Calc.IsConnected && (su.Value.State == ZaldeRex.Enums.eGreenState.StateLimit) && (su.Key.Calc.Node.buffer == buffer)).ToDictionary(kv => kv.Key, kv => kv.Value);
						double difQ = -(Qpipe[hiIdx] + Qbuffer[hiIdx] - Qpipe[loIdx] - Qbuffer[loIdx]) / Qpeer[hiIdx];
						if (!(Math.Abs(difQ) < 0.0001))
						{
							if (Qpeer[hiIdx] < 0)
							{
								foreach (var st in stations)
								{
									// Example: Q 10, Qmax 30 and difQ 0.5 give 10 - 0.5 × (10 -
									// 30) = 20. A difQ above 0.9999 also switches the station
									// state.
									st.Value.Q_m3h -= (difQ * (st.Value.Q_m3h - st.Key.Qmax_m3h));
									if (difQ > 0.9999)
										st.Value.State = ZaldeRex.Enums.eStationLimited.StateRestriction;
								}
								foreach (var su in consumers)
								{
									su.Value.Q_m3h -= (difQ * (su.Value.Q_m3h - ProfileConsumerExtension.Consumption(su.Key, hrB.TimeStamp, hrB.Temp_Celsius)));
									if (difQ > 0.9999)
										su.Value.State = ZaldeRex.Enums.eGreenState.NoRestriction;
								}
							}
							else
							{
								foreach (var kv in stations)
								{
									kv.Value.Q_m3h -= difQ * (kv.Value.Q_m3h - kv.Key.Qmin_m3h);
									if (difQ > 0.9999)
										kv.Value.State = ZaldeRex.Enums.eStationLimited.DemandRestriction;
								}
								foreach (var su in consumers)
								{
									su.Value.Q_m3h -= difQ * su.Value.Q_m3h;
									if (difQ > 0.9999)
										su.Value.State = ZaldeRex.Enums.eGreenState.Station_Unavailable;
								}
							}
						}
					}
					iT++;
				}
			});

			// The completion message starts with the local clock time.
			s = string.Format(DateTime.Now.ToString() + Properties.Messages.Green_Calc02 + sg.NomPresId);
			if (calculationInfo != null)
				calculationInfo.Report(s);
			errors.Enqueue(new ZaldeRex.GridError(ZaldeRex.GridErrorLevel.Debug, ZaldeRex.GeoPointD.Invalid, s));
		}

		#endregion InitBuffers

		/// <summary>
		/// InitializeGreenPlusResults
		/// </summary>
		/// <param name="sg"></param>
		private static void InitializeGreenPlusResults(ZaldeRex.ISubGrid sg)
		{
			// Creates the container on first use, then empties both lists. Station error states
			// are derived from each station's configured State.
			if (sg.GreenResults is null)
			{
				sg.GreenResults = new Results();
			}

			sg.GreenResults.ErrorConditionData.Clear();
			sg.GreenResults.Hours.Clear();
			foreach (ZaldeRex.IStation station in sg.Stations)
			{
				station.Calc.ErrorState = (station.State == ZaldeRex.Enums.eStationState.OK) ? ZaldeRex.Enums.eGreenState.NoRestriction : ZaldeRex.Enums.eGreenState.Station_Unavailable;
			}
		}

		/// <summary>
		/// ApplyActiveErrorCondition
		/// </summary>
		/// <param name="sg"></param>
		/// <param name="dt"></param>
		/// <param name="calculationInfo"></param>
		private static void ApplyActiveErrorCondition(ZaldeRex.ISubGrid sg, DateTime dt, IProgress<string> calculationInfo)
		{
			// Does nothing when the subgrid has no active condition; otherwise applies it and
			// reports the time and the condition id.
			if (sg.ActiveErrorCondition is not null)
			{
				ApplyAllErrors(sg.ActiveErrorCondition);
				if (calculationInfo != null)
					calculationInfo.Report(string.Format(Properties.Messages.Green_Info02, sg.NomPresId, dt, sg.ActiveErrorCondition.Id));
			}
		}

		/// <summary>
		/// UnApplyActiveErrorCondition
		/// </summary>
		/// <param name="sg"></param>
		private static void UnApplyActiveErrorCondition(ZaldeRex.ISubGrid sg)
		{
			if (sg.ActiveErrorCondition is not null)
			{
				UnApplyAllErrors(sg.ActiveErrorCondition);
			}
		}

		/// <summary>
		/// One saved slot for the whole process. Each SaveSupplierValues must be followed by
		/// RestoreSupplierValues for the same supplier before another save, and JumpCalculation
		/// also reads oldPmax mid-run.
		/// </summary>
		private static double oldSyc;
		private static double oldPeak;
		private static double oldPmax;

		/// <summary>
		/// SaveSupplierValues
		/// </summary>
		/// <param name="supplier"></param>
		private static void SaveSupplierValues(ZaldeRex.IProfileConsumer supplier)
		{
			// Needs the concrete ProfileConsumer type for Qsyc_m3y; any other implementation makes
			// the cast throw.
			ZaldeRex.ProfileConsumer su = (ZaldeRex.ProfileConsumer)supplier;
			oldSyc = su.Qsyc_m3y;
			oldPeak = su.Qpeak_m3h;
			oldPmax = su.Pmax_Pa;
		}

		/// <summary>
		/// RestoreSupplierValues
		/// </summary>
		/// <param name="supplier"></param>
		private static void RestoreSupplierValues(ZaldeRex.IProfileConsumer supplier)
		{
			ZaldeRex.ProfileConsumer su = (ZaldeRex.ProfileConsumer)supplier;
			su.Qsyc_m3y = oldSyc;
			su.Qpeak_m3h = oldPeak;
			su.Pmax_Pa = oldPmax;
		}

		#endregion Private methods

		#region Public methods

		/// <summary>
		/// Appends a snapshot whose temperature is derived from the fixed value through
		/// DayTemperature, with zero buffer time and zero bounds.
		/// </summary>
		private static void SaveResults(ZaldeRex.IGrid grd, double fixedTemperature_celcius, ZaldeRex.ISubGrid sg, DateTime dt)
		{
			SaveResults(sg, dt, DayTemperature(grd, fixedTemperature_celcius, sg, dt), TimeSpan.Zero, 0, 0);
		}

		private static void SaveResults(ZaldeRex.IGrid grd, double fixedTemperature_celcius, ZaldeRex.ISubGrid sg, DateTime dt, TimeSpan Tbuffer)
		{
			SaveResults(sg, dt, DayTemperature(grd, fixedTemperature_celcius, sg, dt), Tbuffer, 0, 0);
		}

		/// <summary>
		/// Placeholder without network data; BoundsCalculation later fills or replaces it.
		/// </summary>
		private static void InitResults(ZaldeRex.ISubGrid sg, DateTime dt, double TempMax_Celsius, double TempMin_Celsius)
		{
			InitResults(sg, dt, 0, TimeSpan.Zero, TempMax_Celsius, TempMin_Celsius);
		}

		private static void InitResults(ZaldeRex.ISubGrid sg, DateTime dt, double DayTemp_Celsius, TimeSpan Tbuffer, double TempMax_Celsius, double TempMin_Celsius)
		{
			ZaldeRex.Green.Green.HourlyResult newResult = new ZaldeRex.Green.Green.HourlyResult()
			{
				Equilibrium = false,
				HourlyData = new ZaldeRex.SubGridResult() { TimeStamp = dt },
				Tbuffer = Tbuffer,
				Temp_Celsius = DayTemp_Celsius,
				TempMax_Celsius = TempMax_Celsius,
				TempMin_Celsius = TempMin_Celsius,
			};
			sg.GreenResults.Hours.Add(newResult);
		}

		/// <summary>
		/// Replaces the entry with timestamp dt in place, giving it a fresh snapshot and the new
		/// bounds. If no entry exists, one is appended with the day temperature set to the upper
		/// bound.
		/// </summary>
		private static void SaveResults(ZaldeRex.ISubGrid sg, DateTime dt, double TempMax_Celsius, double TempMin_Celsius)
		{
			ZaldeRex.Green.IHourlyResult existingResult = sg.GreenResults.Hours.Where(gr => gr.TimeStamp.Equals(dt)).FirstOrDefault();
			if (existingResult == null)
			{
				SaveResults(sg, dt, TempMax_Celsius, TimeSpan.Zero, TempMax_Celsius, TempMin_Celsius);
			}
			else
			{
				existingResult.Temp_Celsius = TempMax_Celsius;
				existingResult.TempMin_Celsius = TempMin_Celsius;
				existingResult.TempMax_Celsius = TempMax_Celsius;
				existingResult.HourlyData = ZaldeRex.SubGridResult.CreateCopyFromSubGrid(sg);	
				existingResult.TimeStamp = dt;
			}
		}

		/// <summary>
		/// Always appends. Repeated calls for the same dt leave several entries with that
		/// timestamp, which makes the SingleOrDefault lookup in BasicCalculation throw.
		/// </summary>
		private static void SaveResults(ZaldeRex.ISubGrid subgrid, DateTime dt, double DayTemp_Celsius, TimeSpan Tbuffer, double TempMax_Celsius, double TempMin_Celsius)
		{
			ZaldeRex.Green.Green.HourlyResult newResult = new ZaldeRex.Green.Green.HourlyResult()
			{
				Equilibrium = false,
				HourlyData = ZaldeRex.SubGridResult.CreateCopyFromSubGrid(subgrid),
				Tbuffer = Tbuffer,
				Temp_Celsius = DayTemp_Celsius,
				TempMax_Celsius = TempMax_Celsius,
				TempMin_Celsius = TempMin_Celsius,
				TimeStamp = dt
			};
			subgrid.GreenResults.Hours.Add(newResult);
		}

		/// <summary>
		/// Every node of the last calculated tree with np other than 0 must have a valid pressure
		/// at or above the subgrid minimum; nodes with np of 0 are skipped.
		/// </summary>
		public static bool MinPressuresOk(ZaldeRex.ISubGrid subgrid)
			=> subgrid.Result.Qtree.All(n => (n.np == 0) || ((n.P_Pa != ZaldeRex.Constants.InvalidPressure) && (n.P_Pa >= subgrid.MinimalPressure_Pa)));

		/// <summary>
		/// Compares profile consumption with the computed flow by exact equality for each supplier
		/// that is not unavailable; a subgrid without such suppliers passes.
		/// </summary>
		public static bool NoRestrictedSuppliers(ZaldeRex.ISubGrid subgrid, DateTime dt, double temp_Celsius) 
			=> subgrid.ProfileConsumers.Where(s => s.IsSupplier && (s.Calc.State != ZaldeRex.Enums.eGreenState.Station_Unavailable)).All(c => ProfileConsumerExtension.Consumption(c, dt, temp_Celsius) == c.Calc.Q_m3h);

		/// <summary>
		/// CalcBuffering
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="activesubgrid"></param>
		/// <param name="errors"></param>
		/// <param name="calculationInfo"></param>
		public static void CalcBuffering(ZaldeRex.IGrid grd, ZaldeRex.ISubGrid activesubgrid, ConcurrentQueue<ZaldeRex.IGridError> errors, IProgress<string> calculationInfo)
		{
			// Buffers the in-scope subgrids one after another; each call runs its own parallel
			// pass.
			foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
			{
				if ((grd.CapacityOptions.UseAllSubgrids) || (sg == activesubgrid))
					CalcBuffering(sg, errors, calculationInfo);
			}
		}

		/// <summary>
		/// Mean pressure 2/3 × (p1 + p2 - p1·p2/(p1 + p2)), scaled by T0/(t + T0), times geometric
		/// volume. Example: equal ends of 2 give (4 - 1) × 2/3 = 2. A zero sum gives 0, which
		/// avoids dividing by zero.
		/// </summary>
		public static double PipeGasVolume(ZaldeRex.IPipeline p, double p1_Pa, double p2_Pa, double t_Celsius)
		{
			Units u = Units.Instance;
			double p1bara = UnitsConversion.Units.Convert(u.Pascal, u.BarAbsolute, p1_Pa);
			double p2bara = UnitsConversion.Units.Convert(u.Pascal, u.BarAbsolute, p2_Pa);
			double Pmbara = ((p1bara + p2bara) == 0) ? 0 : ((p1bara + p2bara) - (p1bara * p2bara) / (p1bara + p2bara)) * (2.0 / 3.0) * (ZaldeRex.Constants.T0_K / (t_Celsius + ZaldeRex.Constants.T0_K));

			return (Math.PI / 4) * Math.Pow(p.Material.Diameter_m, 2) * p.Length_m * Pmbara;
		}

		/// <summary>
		/// InitializeCalcPin
		/// </summary>
		/// <param name="grd"></param>
		public static void InitializeCalcPin(ZaldeRex.IGrid grd)
		{
			// Resets inlet pressure to nominal for every station in every subgrid, regardless of
			// scope.
			foreach (ZaldeRex.ISubGrid sg in grd.SubGrids)
			{
				foreach (ZaldeRex.IStation st in sg.Stations)
				{
					st.Calc.Pin_Pa = st.Pinnom_Pa;
				}
			}
		}

		/// <summary>
		/// MinCalcP_Pa
		/// </summary>
		/// <param name="sg"></param>
		/// <returns>r</returns>
		public static double MinCalcP_Pa(ZaldeRex.ISubGrid sg)
		{
			// Lowest end pressure over pipes whose two ends are both valid; double.MaxValue when
			// none qualify.
			double r = double.MaxValue;
			foreach (ZaldeRex.IPipeline p in sg.Pipelines)
			{
				if ((p.Calc.P1_Pa != ZaldeRex.Constants.InvalidPressure) && (p.Calc.P2_Pa != ZaldeRex.Constants.InvalidPressure))
				{
					if (p.Calc.P1_Pa < r)
						r = p.Calc.P1_Pa;
					if (p.Calc.P2_Pa < r)
						r = p.Calc.P2_Pa;
				}
			}
			return r;
		}

		/// <summary>
		/// P_P2
		/// </summary>
		/// <param name="p_Pa"></param>
		/// <returns>p_Pa + 101325)^2</returns>
		public static double P_P2(double p_Pa) => Math.Pow(p_Pa + ZaldeRex.Constants.P0_Pa, 2);

		/// <summary>
		/// DayTemperature
		/// </summary>
		/// <param name="grd"></param>
		/// <param name="FixedTemperature_celcius"></param>
		/// <param name="sg"></param>
		/// <param name="dt"></param>
		/// <returns>FixedTemperature_celcius</returns>
		public static double DayTemperature(ZaldeRex.IGrid grd, double FixedTemperature_celcius, ZaldeRex.ISubGrid sg, DateTime dt)
		{
			// Uses the fixed value when defaults are on or no year values exist. Otherwise the
			// index is the day, or the hour of the year, modulo the value count. Example: 1 Feb
			// 10:00 by hour gives 31 × 24 + 10 = 754.
			int dayCount = (sg.ActiveYearTemperature is not null) ? sg.ActiveYearTemperature.YearTemperatureValues.Count : 1;
			if (grd.GreenSettings.UseDefaultDayTemperatures)
			{
				return FixedTemperature_celcius;
			}
			else
			{
				if ((sg.ActiveYearTemperature == null) || (sg.ActiveYearTemperature.YearTemperatureValues.Count == 0))
				{
					return FixedTemperature_celcius;
				}
				else
				{
					if (grd.GreenSettings.UseDayTemperatures)
					{
						return sg.ActiveYearTemperature.YearTemperatureValues[(dt.DayOfYear - 1) % dayCount].T_Celsius;
					}
					else
					{
						return sg.ActiveYearTemperature.YearTemperatureValues[((dt.DayOfYear - 1) * 24 + dt.Hour) % dayCount].T_Celsius;
					}
				}
			}
		}

		/// <summary>
		/// CompressionPower
		/// </summary>
		/// <param name="Q"></param>
		/// <param name="Pin"></param>
		/// <param name="Tin"></param>
		/// <param name="Pout"></param>
		/// <param name="G"></param>
		/// <returns>Q * Pin * G.Dens * Tin * G.Cp * (Math.Pow(Pout / Pin, 1 - 1 / G.K) - 1)</returns>
		public static double CompressionPower(double Q, double Pin, double Tin, double Pout, ZaldeRex.IGas G)
			=> (Q * Pin * G.Dens * Tin * G.Cp * (Math.Pow(Pout / Pin, 1 - 1 / G.K) - 1));

		/// <summary>
		/// GreenPlusReport
		/// </summary>
		/// <param name="sg"></param>
		/// <returns>lijst met informatie - aan te passen door opgeroepene</returns>
		public static List<string> GreenPlusReport(ZaldeRex.ISubGrid sg)
		{
			// Builds report lines only when there are hourly or error-condition results. Building
			// may also rebuild the subgrid's buffers and node buffer references.
			List<string> lijst = new List<string>();
			if (sg.GreenResults != null && sg.GreenResults.Hours.Count + sg.GreenResults.ErrorConditionData.Count > 0)
			{
				lijst.Add($"{sg.NomPresId} ({sg.Municipality})");
				lijst.Add($"Geen Green+ resultaten dd {sg.GreenResults.TimeStamp}");

				if (sg.GreenResults.Hours.Count > 0)
				{

					lijst.Add($"Resultaten per uur"); // verslaglegging
					lijst.Add($"Datum     Temp    Qtot    Btot");
					lijst.Add($"           °C      m³n/h   m³n");

					foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours.ToList())
					{
						// The hour is zero-padded by hand to two digits; temperature, total
						// station flow and buffered volume follow.
						lijst.Add($"Dag {hr.TimeStamp.DayOfYear} - {((hr.TimeStamp.Hour >= 10) ? $"{hr.TimeStamp.Hour}" : $"0{hr.TimeStamp.Hour}")}:00 {hr.Temp_Celsius:000.0} " +
							$"{hr.HourlyData.StationResults?.Sum(s => s.Value.Q_m3h):000000.0} {hr.Qbuffer_m3:000000.0}");
					}
				}

				if (sg.GreenResults.ErrorConditionData.Count > 0)
				{

					lijst.Add($"Resultaten voor uitzonderingssituaties");
					lijst.Add($"SetId       Component      Qtot[m³n / h]");

					foreach (ZaldeRex.Green.IErrorResult er in sg.GreenResults.ErrorConditionData)
					{
						// An ErrorNo of 0 is printed as All; any other value is passed to ErrorId
						// as the flat index into the condition's lists.
						lijst.Add($"{er.ErrorConditionData.Id:10} {((er.ErrorNo == 0) ? "All" : ErrorId((int)er.ErrorNo, er.ErrorConditionData)):10} {er.HourlyData.StationResults?.Sum(s => s.Value.Q_m3h):000000.0}");
					}
				}

				if (sg.GreenResults.Hours.Count > 0)
				{
					if (sg.Result.Qtree?.Count > 0)
					{
						// Extreme pressures come from the last calculated tree, not from the
						// stored hours.
						double minP = sg.Result.Qtree.Min(n => n.P_Pa);
						double maxP = sg.Result.Qtree.Max(n => n.P_Pa);
						lijst.Add($"Max {maxP} en min {minP} netdruk.");
					}
				}

				List<ZaldeRex.IProfile> UsedProfiles = GetUsedProfiles(sg);

				if (UsedProfiles.Count != 0)
				{
					lijst.Add("Gebruikte profielen");
					foreach (ZaldeRex.IProfile profile in UsedProfiles)
					{
						lijst.Add($"{profile.Name} {profile.HourCount}");
					}
				}

				if (sg.GreenResults.Hours.Count > 0)
				{
					Units u = Units.Instance;
					ZaldeRex.IGas gas = sg.Gas;
					double gasT_Kelvin = UnitsConversion.Units.Convert(u.DegreesCelsius, u.DegreesKelvin, sg.Result.Parent.CapacityOptions.GasTemperature_Celsius);
					// Power per compressor per hour: flow in m³/s, P_Pa and Pin_Pa in bar absolute
					// as the two pressures, and gas temperature in kelvin; the result is negated
					// and divided by 1000.
					foreach (ZaldeRex.IStation station in sg.Stations.Where(cs => cs.IsCompressor))
					{
						lijst.Add($"Compressor: {station.Name}");
						foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours.ToList())
						{
							ZaldeRex.IStationResult stationResult = hr.HourlyData.StationResults?[station];
							double E_kW = (stationResult is not null) ? -CompressionPower(UnitsConversion.Units.Convert(u.CubicMetersPerHour, u.CubicMetersPerSecond, stationResult.Q_m3h), UnitsConversion.Units.Convert(u.Pascal, u.BarAbsolute, stationResult.P_Pa), gasT_Kelvin, UnitsConversion.Units.Convert(u.Pascal, u.BarAbsolute, stationResult.Pin_Pa), gas) / 1000.0 : 0;
							lijst.Add($"{hr.TimeStamp:dd-MM HH:mm} {E_kW:000000.0}");
						}
					}
				}

				if (sg.GreenResults.Hours.Count > 0)
				{
					// Feed-in consumers are those with a negative yearly volume or peak flow; node
					// consumers count when their current computed flow is negative.
					foreach (ZaldeRex.IProfileConsumer pc in sg.ProfileConsumers.Where(pc => ((ZaldeRex.ProfileConsumer)pc).Qsyc_m3y < 0 || pc.Qpeak_m3h < 0))
					{
						lijst.Add($"Invoeder: {pc.Name}");
						foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours.ToList())
						{
							if (hr.HourlyData.ProfileConsumerResults.TryGetValue(pc, out var result))
							{
								lijst.Add($"{hr.TimeStamp:dd-MM HH:mm} {result.Q_m3h:000000.0}");
							}
						}
					}
					foreach (ZaldeRex.INodeConsumer nc in sg.Consumers.Where(c => c.Calc.Q_m3h < 0))
					{
						lijst.Add($"Invoeder: {nc.Name}");
						foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours.ToList())
						{
							if (hr.HourlyData.NodeConsumerResults.TryGetValue(nc, out var result))
							{
								lijst.Add($"{hr.TimeStamp:dd-MM HH:mm} {result.Q_m3h:000000.0}");
							}
						}
					}
				}

				if (sg.GreenResults.Hours.Count > 0)
				{
					foreach (ZaldeRex.IStation station in sg.Stations.Where(x => x.IsStation))
					{
						lijst.Add($"Station: {station.Name}");
						foreach (ZaldeRex.Green.IHourlyResult hr in sg.GreenResults.Hours.ToList())
						{
							if (hr.HourlyData.StationResults.TryGetValue(station, out ZaldeRex.IStationResult stationResult))
							{
								lijst.Add($"{hr.TimeStamp:dd-MM HH:mm} {stationResult.Q_m3h:000000.0}");
							}
						}
					}
				}

				//netcapaciteiten berekenen
				if (sg.Result.Buffers.Count == 0)
				{
					if (sg.Result.Qtree is not null)
						CapacityCalc.NodesFromValves(sg.Result.Qtree, sg, sg.Result.Parent.Gasbags, null, CancellationToken.None);
					InitBuffers(sg, null, CancellationToken.None);
				}

				lijst.Add("");
				lijst.Add("Buffervolumes (m³n op eerste tijdstap, wanneer aanwezig)");
				lijst.Add("m³       m³n");
				foreach (double[] buffer in sg.Result.Buffers)
				{
					// Numbers each buffer by its list position and prints elements 0 and 1.
					lijst.Add($"{sg.Result.Buffers.IndexOf(buffer):000} {buffer[0]:000000.0} {buffer[1]:0000000.0}");
				}


			}
			else
			{
				lijst.Add("Geen Green+ resultaten aanwezig.");
			}

			return lijst;
		}

		/// <summary>
		/// ErrorId
		/// </summary>
		/// <param name="i"></param>
		/// <param name="errorCondition"></param>
		/// <returns>string.Empty</returns>
		private static string ErrorId(int i, ZaldeRex.Green.IErrorCondition errorCondition)
		{
			// Same flat-index lookup as ErrorCondition.ErrorId, but usable for any
			// IErrorCondition.
			if (i < 0)
				return string.Empty;

			if (i < errorCondition.Stations.Count)
				return errorCondition.Stations[i].Name;
			else
				i -= errorCondition.Stations.Count;
			if (i < errorCondition.Consumers.Count)
				return errorCondition.Consumers[i].Name;
			else
				i -= errorCondition.Consumers.Count;
			if (i < errorCondition.StationMOPs.Count)
				return errorCondition.StationMOPs[i].Name;
			else
				i -= errorCondition.StationMOPs.Count;
			if (i < errorCondition.CustomerMOPs.Count)
				return errorCondition.CustomerMOPs[i].Name;

			return string.Empty;
		}

		/// <summary>
		/// InitBuffers
		/// </summary>
		/// <param name="sg"></param>
		public static void InitBuffers(ZaldeRex.SubGrid sg)
		{
			// Same grouping as the other InitBuffers, without progress or cancellation. It needs a
			// non-null tree, and First() throws when no pipeline has Node1.
			sg.Result.Buffers.Clear();
			if (sg.Pipelines.Count == 0)
				return;

			foreach (ZaldeRex.knp node in sg.Result.Qtree.Cast<ZaldeRex.knp>())
				node.buffer = null;
			var pp = sg.Pipelines.Where(pp => pp.Calc.Node1 is not null).First();
			while (pp is not null)
			{
				double[] buffer = new double[3];
				sg.Result.Buffers.Add(buffer);

				HashSet<ZaldeRex.IPipeline> todoPipelines = new HashSet<ZaldeRex.IPipeline>() { pp };
				while (todoPipelines.Count > 0)
				{
					pp = todoPipelines.First();
					pp.Calc.Node1.buffer = buffer;
					pp.Calc.Node2.buffer = buffer;
					todoPipelines.Remove(pp);
					todoPipelines.UnionWith(pp.Calc.Node1.lp.FindAll(p => p.Calc.Node1.buffer == null || p.Calc.Node2.buffer == null));
					todoPipelines.UnionWith(pp.Calc.Node2.lp.FindAll(p => p.Calc.Node1.buffer == null || p.Calc.Node2.buffer == null));
				};
				pp = sg.Pipelines.ToList().Find(p => p.Calc.Node1 is not null && p.Calc.Node1.buffer == null);
			}

			foreach (ZaldeRex.IPipeline p in sg.Pipelines)
			{
				if (p.Calc.Node1 is not null)
					p.Calc.Node1.buffer[0] += p.Length_m * Math.Pow(p.Material.Diameter_m, 2);
			}
			foreach (double[] buffer in sg.Result.Buffers)
				buffer[0] *= Math.PI / 4;
		}

		/// <summary>
		/// ApplyAllErrors
		/// </summary>
		/// <param name="errorCondition"></param>
		public static void ApplyAllErrors(ZaldeRex.Green.IErrorCondition errorCondition)
		{
			// Used by ApplyActiveErrorCondition; marks stations and consumers Station_Unavailable
			// and both MOP lists MOP_Unavailable.
			foreach (ZaldeRex.IStation st in errorCondition.Stations)
			{
				st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.Station_Unavailable;
			}

			foreach (ZaldeRex.IProfileConsumer pc in errorCondition.Consumers)
			{
				pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.Station_Unavailable;
			}
			foreach (ZaldeRex.IStation st in errorCondition.StationMOPs)
			{
				st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.MOP_Unavailable;
			}
			foreach (ZaldeRex.IProfileConsumer pc in errorCondition.CustomerMOPs)
			{
				pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.MOP_Unavailable;
			}
		}

		/// <summary>
		/// UnApplyAllErrors 
		/// </summary>
		/// <param name="errorCondition"></param>
		public static void UnApplyAllErrors(ZaldeRex.Green.IErrorCondition errorCondition)
		{
			// Sets every listed component to NoRestriction, whatever its state was before the
			// condition was applied.
			foreach (ZaldeRex.IStation st in errorCondition.Stations)
			{
				st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
			}
			foreach (ZaldeRex.IProfileConsumer pc in errorCondition.Consumers)
			{
				pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
			}
			foreach (ZaldeRex.IStation st in errorCondition.StationMOPs)
			{
				st.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
			}
			foreach (ZaldeRex.IProfileConsumer pc in errorCondition.CustomerMOPs)
			{
				pc.Calc.ErrorState = ZaldeRex.Enums.eGreenState.NoRestriction;
			}
		}

		#endregion Public methods
	}
}
