/*
 * Runs a sub-grid's capacity calculation, a customer-minutes-lost (CML) analysis built on it, and
 * the saving and restoring of calculation results. CapV4 can rebuild the quadtree and set demand
 * first. It then repeats a hydraulic solve (SolveHC) followed by limit checks on stations and
 * suppliers until no limit changes or an iteration cap is hit. Each check edits node demand
 * (TotaalVerbruik) and fixed node pressure (Restdruk), and the next solve reads those values.
 * CMLCalculation builds the quadtree, counts customers per node and runs climate, station and main
 * scenarios that re-run CapV4 after SetDemand. GetCapacityResult, SetCapacityResult and
 * RetrieveCapacityResult copy values between the live objects and a CapacityResult whose
 * dictionaries are keyed by those same objects.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using DalvaNex.Properties;

namespace DalvaNex
{
	public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
	{
		/// <summary>
		/// Marker compared with node Restdruk and supplier P to mean no pressure is set. The tests
		/// use exact equality, so the marker must be assigned as this exact value and never
		/// computed.
		/// </summary>
		private const double NoPressureValue = -1e9;

		/// <summary>
		///  Calculation of capacity with internal 
		/// </summary>
		/// <param name="capaOptions">Options for capacity calculations</param>
		/// <param name="Sinks">Station Sinks</param>
		/// <param name="InitDemand">reinitialize the demand</param>
		/// <param name="InitQt">reinitialize the quadtree</param>
		/// <param name="dt"><b>Part of bi-directional communication with GreenPlus</b>, calculate the demand for supplyers at date-time <param name="dt"/></param>
		/// <param name="t"><b>Part of bi-directional communication with GreenPlus</b>, set temperature of gas to <param name="t"/> 
		/// if <b>InitDemand==true</b></param>
		/// <returns>0 is OK, 1 capacity terminates because iterations are reached because of station supplying to much, 
		/// 3 terminates iteration limitation</returns>
		public int CapV4(CapacityOptions capaOptions, StreamWriter LogFile, List<Station> Sinks, bool InitDemand, 
		                 bool InitQt, DateTime dt, Temperature t)
		{
			// True when the current outer pass changed any station or supplier limit. A false
			// value at the stationlim label ends the loop with success.
			bool laststationlim = false;
			
			// Passes the counts of pipelines, stations and sibling sub-grids to the license check
			// before any calculation work starts.
			License.Instance.CanStartCapacityCalculation(Pipelines.Count(), Stations.Count(), Parent.SubGrids.Count());

			// Both counters are members, so their values stay readable after return. itertotal
			// sums inner solver iterations over all outer passes, and iterlimit counts the outer
			// limit passes.
			iterlimit = 0;
			itertotal = 0;
			if (InitQt) {
					this.ClearResults();
					Parent.CalcInfo = Messages.SubGrid02;
					// A zero return from InitializeQuadtree ends the call at once with result 0.
					// In that case no solve runs and the result flags set at the end are not
					// touched.
					if ( InitializeQuadtree(capaOptions) == 0 ) {
						Parent.CalcInfo = string.Format(Messages.SubGrid16, itertotal);
						return 0;
					}
					GreenPlus2.InitBuffers(this);
			}

			// change all stations
			InitializeStations();
			
			// set consumption for all sinks =====================================
			if (InitDemand) {
				Parent.CalcInfo = Messages.SubGrid13;
				this.SetDemand(Sinks, dt, t, capaOptions);
			}
			
			// Only connected suppliers take part. The list is built once, so every state change
			// made in the loop acts on these same objects.
			List<ProfileConsumer> Suppliers = GetSuppliers().Where(s => s.Connected).ToList();
			// Each supplier's current state starts from its initial state, except that an initial
			// exceedMOP becomes limitedMaxPressure. The first solve therefore treats such
			// suppliers as pressure-fixed.
			Suppliers.ForEach( pc => { pc.cState = pc.iState == GreenPlus.eState.exceedMOP ? GreenPlus.eState.limitedMaxPressure : pc.iState; } );
			
			// calculate as long as active stations exceed limits
			Parent.CalcInfo = "Checking connectivity";

			bool hasOscillatingDemand;
			do { // do until limitations of station are fullfilled
				Parent.CalcInfo = string.Format(Messages.SubGrid05, iterlimit);
				Parent.CalcInfo = "Starting iterations";
				// SolveHC returns the iterations it used. hasOscillatingDemand from the last pass
				// is reported in CalcInfo after success.
				itertotal += SolveHC(iterMax, dt, t, capaOptions, out hasOscillatingDemand);

				// The inner budget is shared by all outer passes. For example, with IterInnerMax
				// 1000 and 400 iterations per pass, the third pass reaches 1200 and returns 1.
				if (itertotal >= IterInnerMax) return 1;		// no solution found, max iterations reached
				laststationlim = false;							// last iteration there was no new limitation

				if (capaOptions.UseStationLimits || capaOptions.UseRegulators) {
					// Violations are checked here only when no supplier is still in exceedMOP or
					// in the supplying state.
					if (Suppliers.All(su => su.iState != GreenPlus.eState.exceedMOP && su.cState != GreenPlus.eState.supplying)) 
					{
					    laststationlim = CheckLimits(capaOptions, Stations, Suppliers);
						// A violation skips buffer handling and SetStationLimits/SetSupplierLimits
						// for this pass and goes straight to the next solve.
						if (laststationlim) goto stationlim;
					}
				}
				
				// After a fresh quadtree, buffers are built once more now that a solve has run.
				// Clearing InitQt makes later passes skip this step.
				if (InitQt)  {
					GreenPlus2.InitBuffers(this);
					InitQt = false;
				}
				
				if (Buffers.Count > 0) {
					// Buffer repair runs only when some station or connected supplier node is left
					// with no pressure after the solve.
					if (Stations.Any(s => s.node != null && s.node.Restdruk.Pa == NoPressureValue) || Suppliers.Any(pc => pc.Connected && pc.Node.Restdruk.Pa == NoPressureValue)) {
						foreach (double[] bb in Buffers) {
							// A buffer none of whose nodes has a pressure has nothing fixing its
							// pressure. The repair depends on the sign of the buffer's summed
							// demand.
							if (!(qt.Any(n => n.buffer==bb && n.Restdruk.Pa != NoPressureValue) )) {
								double totc = qt.Sum(n => n.buffer==bb ? n.TotaalVerbruik.m3h : 0.0);
								// With positive net demand, stations in the buffer held at minimum
								// are reopened with qmin added back. Suppliers allowed to supply
								// but currently notSupplying become pressure-fixed at Pset, which
								// gives the buffer a pressure source.
								if (totc > 0.0) {
									foreach (Station s in Stations) {
										if ( s.node != null && s.node.buffer == bb && s.State != Station.eStationState.closed && s.Limited == Station.eStationLimited.limitedMin) {
											s.node.TotaalVerbruik.m3h += s.qmin.m3h;
											s.Limited = Station.eStationLimited.open;
											s.node.Restdruk.Pa = s.p.Pa;
											laststationlim = true;
										}
									}
									foreach (ProfileConsumer pc in Suppliers) {
										if (pc.Node.buffer == bb && pc.iState != GreenPlus.eState.notSupplying && pc.cState == GreenPlus.eState.notSupplying) {
											pc.cState = GreenPlus.eState.limitedMaxPressure;
											pc.Node.Restdruk.Pa = pc.Pset(dt, t).Pa;
											laststationlim = true;
										}
									}
								}
								else {
									// With zero or negative net demand, stations held at maximum
									// are reopened with calculatedQmax added back. Supplying
									// suppliers remove their consumption and become pressure-fixed
									// at Pset.
									foreach (Station s in Stations) {
										if (s.node != null && s.node.buffer == bb && s.State != Station.eStationState.closed && s.Limited == Station.eStationLimited.limitedMax) {
											s.node.TotaalVerbruik.m3h += s.calculatedQmax.m3h;
											s.Limited = Station.eStationLimited.open;
											s.node.Restdruk.Pa = s.p.Pa;
											laststationlim = true;
										}
									}
									foreach (ProfileConsumer pc in Suppliers) {
										if (pc.Connected && pc.Node.buffer == bb && pc.iState != GreenPlus.eState.notSupplying && pc.cState == GreenPlus.eState.supplying) {
											pc.Node.TotaalVerbruik.m3h -= pc.Consumption(dt,t).m3h;
											pc.cState = GreenPlus.eState.limitedMaxPressure;
											pc.Node.Restdruk.Pa = pc.Pset(dt, t).Pa;
											laststationlim = true;
										}
									}
								}
							}
						}
						if (laststationlim) goto stationlim;
					}
				}

				// sink limits should be processed first, followed by source limits
				laststationlim |= SetStationLimits(capaOptions, LogFile);
				laststationlim |= SetSupplierLimits(capaOptions, dt, t, Suppliers);

stationlim:		if (!laststationlim) goto EindeIteraties;		// no (new) limitation in last iteration, leave the do-loop
				++iterlimit;
			} while (iterlimit < iterbegrensMax);
			
			Parent.CalcInfo = string.Format(Messages.SubGrid14, itertotal, iterlimit);
			
			return 3;	// no solution found, max iterations reached

EindeIteraties:
			Parent.CalcInfo = Messages.SubGrid15;
			
			// On success, each pipeline's speed is set to its maximum velocity at the configured
			// gas temperature.
			foreach (Pipeline p in Pipelines)
				p.speed.ms = p.CalculateMaxVelocity(capaOptions.GasTemperature);

			foreach (Station s in Sinks) {
				// A sink with no quadtree node at its position keeps its input pressure pin as its
				// calculated inlet pressure.
				knp n = qt.Find(s.Position.P);
				if (n == null) 	s.calculatedPin.Pa = s.pin.Pa;
				else		    s.calculatedPin.Pa = n.Restdruk.Pa;
			}

			Parent.CalcInfo = string.Format(Messages.CalculateCapacityForm32, itertotal, iterlimit);
			if (hasOscillatingDemand) Parent.CalcInfo += Messages.SubGrid18;
			if (LogFile != null) {
				foreach (Consumer c in Consumers)
					if (c.node == null) LogFile.WriteLine(string.Format(Messages.SubGrid19, c.Code, c.Position));
				if (capaOptions.UseExternalDemand)
					foreach (Station s in Sinks) {
						// Logs sinks whose calculated inlet pressure is below pin. Sinks that have
						// a regulator are skipped when external pressure is in use.
						if ((s.calculatedPin < s.pin)) {
							if (s.regulator==null || !capaOptions.UseExternalPressure) {
								LogFile.WriteLine(Messages.SubGrid24, s.Code, s.Parent.Municipality, s.Parent.NomPresId);
							}
						}
					}
			}
			_calculationResults = true;
			ValidCalculationResults = true;
			return 0;
		}
		
		/// <summary>
		/// Returns true when an open station falls below its minimum flow or a pressure-fixed
		/// supplier has positive calculated flow. The affected objects are switched so that the
		/// next solve treats them differently.
		/// </summary>
		private bool CheckLimits( CapacityOptions capaOptions, List<Station> Stations, List<ProfileConsumer> Suppliers)
		{
			bool limViol = false;
			bool regulated;
			Pressure plowlim = new Pressure();
			Pressure phighlim = new Pressure();
			
			// check stations
			foreach (Station s in Stations) {
				// Only open stations whose node has a solved pressure are checked.
				if ((s.node != null) && (s.node.Restdruk.Pa != NoPressureValue) && (s.Limited== Station.eStationLimited.open)) {
					regulated = capaOptions.UseRegulators && (s.regulator != null);
					if (regulated) {
						plowlim.Pa = s.regulator.PoutS(1.0,s.Vp_ref,s.calculatedPin,s.p).Pa;
						phighlim.Pa = s.regulator.PoutS(0.0,s.Vp_ref,s.calculatedPin,s.p).Pa;
					} else {
						plowlim.Pa = s.p.Pa;
						phighlim.Pa = s.p.Pa;
					}
					// Regulated stations use a minimum of zero flow and unregulated ones use qmin.
					// For example, an unregulated station at 5 m3h with qmin 10 becomes
					// limitedMin, and its node demand drops by 10.
					if (s.calculatedCapacity < (regulated ? new Flow() : s.qmin)) {
						s.Limited = Station.eStationLimited.limitedMin;
						if (!regulated && s.qmin.m3h != 0.0) s.node.TotaalVerbruik.m3h -= s.qmin.m3h;
						limViol = true;
					}
				}
			}
			
			// check suppliers
			foreach (ProfileConsumer pc in Suppliers) {
				// A supplier held at its pressure limit that still delivers positive flow is
				// switched to notSupplying.
				if ((pc.cState == GreenPlus.eState.limitedMaxPressure) && (pc.Qcalc.m3h > 0.0)) {
					pc.cState = GreenPlus.eState.notSupplying;
					limViol = true;
				}
			}
			return limViol;
		}

  		/// <summary>
  		/// Returns true when any station changed limit state. Open stations are clamped to their
  		/// maximum or minimum flow, and limited stations whose node pressure has crossed their
  		/// pressure band are reopened.
  		/// </summary>
  		private bool SetStationLimits(CapacityOptions capaOptions, StreamWriter LogFile)
		{
			bool limViol = false;
			bool regulated;
  			bool applyStationLimit = false;
			Pressure plowlim = new Pressure();
			Pressure phighlim = new Pressure();
			Flow noFlow = new Flow();

			foreach (Station s in Stations) {
				if ((s.node != null) && (s.Limited != Station.eStationLimited.closed)) { 
					regulated = (capaOptions.UseRegulators && (s.regulator != null));
					// Flow limits apply only when station limits are on and the station either has
					// a regulator or regulators are not in use.
					applyStationLimit = capaOptions.UseStationLimits && (s.regulator != null || !capaOptions.UseRegulators);
					if ( regulated ) {
						// The regulator's PoutS at 1.0 gives the lower pressure bound and at 0.0
						// the upper bound. Unregulated stations use the set pressure p for both
						// bounds.
						plowlim.Pa = s.regulator.PoutS(1.0, s.Vp_ref, s.calculatedPin, s.p).Pa;
						phighlim.Pa = s.regulator.PoutS(0.0, s.Vp_ref, s.calculatedPin, s.p).Pa;
					} else {
						plowlim.Pa = s.p.Pa;
						phighlim.Pa = s.p.Pa;
					}
					
					// A station whose node has no pressure is handled only when flow limits do not
					// apply to it.
					if (s.node.Restdruk.Pa != NoPressureValue || !applyStationLimit) {
						if (s.Limited == Station.eStationLimited.open) {
							if (applyStationLimit) {
								// Capacity above the maximum (QmaxR if regulated, else Qmax) is
								// clamped to that maximum, and node demand is reduced by the
								// clamped amount, which fixes the flow for the next solve.
								if (s.calculatedCapacity > (regulated ? s.regulator.QmaxR(s.calculatedPin,s.p) : s.Qmax(s.calculatedPin,regulated)) ) {
									s.Limited = Station.eStationLimited.limitedMax;
									s.calculatedCapacity.m3h = (regulated ? s.regulator.QmaxR(s.calculatedPin,s.p).m3h : s.Qmax(s.calculatedPin,regulated).m3h);
									s.node.TotaalVerbruik.m3h -= s.calculatedCapacity.m3h;
									limViol = true;
								}
							}
							// Capacity below the minimum is clamped to zero (regulated) or qmin
							// (unregulated), and node demand is reduced by the same amount.
							if (s.calculatedCapacity < (regulated ? noFlow : s.qmin)) {
								s.Limited = Station.eStationLimited.limitedMin;
								s.calculatedCapacity.m3h = (regulated ? 0.0 : s.qmin.m3h);
								s.node.TotaalVerbruik.m3h -= s.calculatedCapacity.m3h;
								limViol = true;
							}
						} else if (s.Limited == Station.eStationLimited.limitedMin) {
							// A station held at minimum reopens when node pressure falls below the
							// lower bound. Its minimum is added back, and node pressure is fixed
							// at the upper bound.
							if (s.node.Restdruk < plowlim) {
								s.Limited = Station.eStationLimited.open;
								s.node.TotaalVerbruik.m3h += (regulated ? noFlow.m3h : s.qmin.m3h);
								s.node.Restdruk.Pa = phighlim.Pa;
								limViol = true;
							}
						} else if (s.Limited == Station.eStationLimited.limitedMax) {
							// A station held at maximum reopens when node pressure rises above the
							// upper bound. Its maximum flow is added back to node demand.
							if (s.node.Restdruk > phighlim ) {
								s.Limited = Station.eStationLimited.open;
								s.node.TotaalVerbruik.m3h += (regulated ? s.regulator.QmaxR(s.calculatedPin,s.p).m3h : s.Qmax(s.calculatedPin,regulated).m3h);
								s.node.Restdruk.Pa = phighlim.Pa;
								if (LogFile != null) LogFile.WriteLine(string.Format(Messages.SubGrid28, iterlimit, s.Code, s.Limited));
								limViol = true;
							}
						}
					}
				}
			}
			return limViol;
		}

 		/// <summary>
 		/// Returns true when any supplier changed state. Suppliers are visited from highest to
 		/// lowest pressure, and acceptedPressure holds the highest bara at which a supplying
 		/// supplier was switched to pressure-fixed. With pressures 8, 8 and 7 bara, both 8s switch
 		/// and the 7 does not, because 7 &lt; 8.
 		/// </summary>
 		private bool SetSupplierLimits(CapacityOptions capaOptions, DateTime dt, Temperature t, List<ProfileConsumer> Suppliers)
		{
			bool limViol = false;
			double acceptedPressure = 0.0;
			foreach (ProfileConsumer pcSupplier in Suppliers.OrderByDescending(ps => ps.P.Pa)) {
				if (pcSupplier.P.Pa == NoPressureValue) continue;											// not in use
				switch (pcSupplier.cState) {
					case GreenPlus.eState.exceedMOP:				// calculatedCapacity too high, should be solved during hydraulic calculation
						break;
					case GreenPlus.eState.notSupplying:		        // not supplying, check if higher pressure is possible
						// A non-supplying supplier that is allowed to supply and sits below Pset
						// is raised to Pset and its node pressure fixed there.
						if (pcSupplier.iState != GreenPlus.eState.notSupplying && pcSupplier.P.Pa != NoPressureValue && pcSupplier.P < pcSupplier.Pset(dt, t)) {
							pcSupplier.cState = GreenPlus.eState.limitedMaxPressure;
							pcSupplier.P = pcSupplier.Pset(dt,t);
							pcSupplier.Node.Restdruk.Pa = pcSupplier.P.Pa;
							limViol = true;
						}
						break;
					case GreenPlus.eState.limitedMaxPressure:	    // calculatedCapacity too low, check if more calculatedCapacity is possible
						// When calculated flow is below the profile consumption, the supplier
						// switches to supplying at that consumption, which is added to node
						// demand.
						if (pcSupplier.Qcalc < pcSupplier.Consumption(dt,t)) {
							pcSupplier.cState = GreenPlus.eState.supplying;
							pcSupplier.Qcalc.m3h = pcSupplier.Consumption(dt, t).m3h;
							pcSupplier.Node.TotaalVerbruik.m3h += pcSupplier.Qcalc.m3h;
							limViol = true;
						}
        				// Positive Qcalc then moves the supplier to notSupplying with zero flow.
        				if (pcSupplier.Qcalc.m3h > 0.0) {
        					pcSupplier.cState = GreenPlus.eState.notSupplying;
							pcSupplier.Qcalc.m3h = 0.0;
							limViol = true;
        				}
						break;
					case GreenPlus.eState.supplying:			    // normal mode, check pressure against the set pressure
						// A supplying supplier is pressure-fixed when station limits are on, its
						// pressure is not below Pset, and it is not an initial exceedMOP supplier
						// below NominalPressure.
						if (!(pcSupplier.iState == GreenPlus.eState.exceedMOP && pcSupplier.P < NominalPressure)
						    && !(pcSupplier.P < pcSupplier.Pset(dt, t))
						    && capaOptions.UseStationLimits) {
							
						 if (pcSupplier.P.bara >= acceptedPressure) {
						 	acceptedPressure = pcSupplier.P.bara;
						    pcSupplier.cState = GreenPlus.eState.limitedMaxPressure;
						    pcSupplier.Node.TotaalVerbruik.m3h -= pcSupplier.Consumption(dt, t).m3h;
						    pcSupplier.P.Pa = pcSupplier.Pset(dt, t).Pa;
						    pcSupplier.Node.Restdruk.Pa = pcSupplier.P.Pa;
						    limViol = true;
						 }
						}
						break;
				}
			}
			return limViol;
		}

		public Temperature DayTemperature(Temperature tdefault, DateTime dt)
		{
			// Returns a Clone of tdefault, with its Kelvin value replaced by the first
			// year-temperature series' value at dt when one is found.
			Temperature clone = tdefault.Clone();
			if (yearTemperatures.Count == 0)
				return clone;
			
			YearTemperatureValue value = yearTemperatures[0].FindByUTC(dt);
			if (value != null)
				clone.Kelvin = value.Temperature.Kelvin;
			return clone;
		}
		
  		/// <summary>
  		/// Uses the default day temperature when configured, and 0 °C when there is no active
  		/// series. Otherwise it indexes the series by day or by hour. For example, 2 February 10:00
  		/// gives day index 32 or hour index 32*24+10 = 778.
  		/// </summary>
  		public Temperature DayTemperature(GreenPlus.Settings greenPlusSettings, DateTime dt)
  		{
			if (greenPlusSettings.UseDefaultDayTemperatures) 
				return Parent.CapacityOptions.DayTemperature;
			if (ActiveYearTemperature == null || ActiveYearTemperature.YearTemperatureValues.Count == 0)
				return new Temperature() { Celsius = 0 };
			if (greenPlusSettings.UseDayTemperatures)
				return ActiveYearTemperature.FindByIndex( dt.DayOfYear - 1).Temperature;
			return ActiveYearTemperature.FindByIndex( ((dt.DayOfYear-1) * 24)+ dt.Hour).Temperature;
  		}

  		/// <summary>
  		/// Sums every profile consumer's consumption at dt. The temperature comes from
  		/// DayTemperature when useYearTemp is set, and is tdefault otherwise.
  		/// </summary>
  		public Flow TotalProfileConsumption(DateTime dt, bool useYearTemp, Temperature tdefault)
  		{
  			double c = 0.0;
			Temperature tactual = useYearTemp ? DayTemperature(tdefault, dt) : tdefault;
  			foreach (ProfileConsumer pc in ProfileConsumers)
  				c += pc.Consumption(dt,tactual).m3h;
  			return new Flow() { m3h = c };
  		}
  		
  		public CapacityResult SavedResults {
  			get {
  				return this._savedResults;
  			}
  		}

		public void SaveResults()
		{
			this._savedResults = GetCapacityResult();
		}
		
		/// <summary>
		/// Restores the saved snapshot if one exists. Passing setNull drops the snapshot, so it can
		/// be restored only once.
		/// </summary>
		public void RestoreResults(bool setNull)
		{
			if (this._savedResults != null) {
				SetCapacityResult(this._savedResults);
				if (setNull)
					this._savedResults = null;
			}
		}
		
		/// <summary>
		/// Builds a snapshot keyed by the live pipelines, stations and consumers, with each value
		/// taken through Clone(). SetCapacityResult and RetrieveCapacityResult depend on those keys
		/// still being the same objects.
		/// </summary>
		public CapacityResult GetCapacityResult()
		{
			CapacityResult result = new CapacityResult() { Parent = this };
			result.MainResults = Pipelines.ToDictionary( p => p,
			                                            p => new MainResult { P1 = p.remainingPressure1.Clone(), P2 = p.remainingPressure2.Clone(), Q = p.flow.Clone() });
			result.StationResults = Stations.ToDictionary(s => s,
			                                             s => new StationResult { P = s.Pcalc.Clone(), Q = s.calculatedCapacity.Clone(), Ss = s.Limited, 
			                                             	Pin = s.calculatedPin.Clone(), StationState = s.State, GreenPlusState = s.iState} );
			result.ProfileConsumerResults = ProfileConsumers.ToDictionary(pc => pc,
			                                                             pc => new ProfileConsumerResult {P = pc.P.Clone(), Q = pc.Qcalc.Clone(), Cs = pc.cState});
			result.NodeConsumerResults = Consumers.ToDictionary(nc => nc,
			                                                   nc => new NodeConsumerResult { P = nc.P.Clone(), Q = nc.Qcalc.Clone()});
			return result;
		}
		
		/// <summary>
		/// Restore a previous calculated result from the CapacityResult, should not remove changed values like SetLate and SetVelocity
		/// </summary>
		public void SetCapacityResult(CapacityResult cr)
		{
			bool currentValidState = ValidCalculationResults;
			// Values are written into the existing pressure and flow objects, not replaced, so
			// other holders of those references see the restored values. Node consumer pressure is
			// not restored here.
			foreach (var kvp in cr.MainResults) {
				kvp.Key.remainingPressure1.Pa = kvp.Value.P1.Pa;
				kvp.Key.remainingPressure2.Pa = kvp.Value.P2.Pa;
				kvp.Key.flow.m3h = kvp.Value.Q.m3h;
			}
			
			// Stations also get their iState and State back, which RetrieveCapacityResult does not
			// capture.
			foreach (var kvp in cr.StationResults) {
				kvp.Key.Pcalc.bar = kvp.Value.P.bar;
				kvp.Key.calculatedCapacity.m3h = kvp.Value.Q.m3h;
				kvp.Key.Limited = kvp.Value.Ss;
				kvp.Key.calculatedPin.bar = kvp.Value.Pin.bar;
				kvp.Key.iState = kvp.Value.GreenPlusState;
				kvp.Key.State = kvp.Value.StationState;
			}
			
			foreach(var kvp in cr.NodeConsumerResults) {
				kvp.Key.Qcalc.m3h = kvp.Value.Q.m3h;
			}
			
			foreach(var kvp in cr.ProfileConsumerResults) {
				kvp.Key.Qcalc.m3h = kvp.Value.Q.m3h;
				kvp.Key.cState = kvp.Value.Cs;
			}
			
			ValidCalculationResults = currentValidState;		// if CalculationResults was not valid before, it should stay invalid
		}
		
		/// <summary>
		///  Copies the current calculation results of this SubGrid into the given CapacityResult
		/// </summary>
		public void RetrieveCapacityResult(CapacityResult cr)
		{
			// Only entries already present in cr are refreshed. Objects added to the grid after cr
			// was built are left out.
			foreach (var kvp in cr.MainResults) {
				kvp.Value.P1.Pa = kvp.Key.remainingPressure1.Pa;
				kvp.Value.P2.Pa = kvp.Key.remainingPressure2.Pa;
				kvp.Value.Q.m3h = kvp.Key.flow.m3h;
			}
			
			foreach (var kvp in cr.StationResults) {
				kvp.Value.Q.m3h = kvp.Key.calculatedCapacity.m3h;
				kvp.Value.P.Pa = kvp.Key.Pcalc.Pa;
				kvp.Value.Ss = kvp.Key.Limited;
			}
			
			foreach(var kvp in cr.NodeConsumerResults) {
				kvp.Value.Q.m3h = kvp.Key.Qcalc.m3h;
				kvp.Value.P.Pa = kvp.Key.P.Pa;
			}
			
			foreach(var kvp in cr.ProfileConsumerResults) {
				kvp.Value.Q.m3h = kvp.Key.Qcalc.m3h;
				kvp.Value.P.Pa = kvp.Key.P.Pa;
				kvp.Value.Cs = kvp.Key.cState;
			}
		}

		/// <summary>
		/// Customer minutes lost calculation for climate, stations and mains
		/// </summary>
		/// <returns>0 is OK, 1 nothing to calculate or quadtree could not be initialized</returns>
		public int CMLCalculation(CML.Settings CMLSettings, List<Station> Sinks, StreamWriter LogFile, Station s, Pipeline p)
		{
			// Returns 1 when no CML part is enabled or the quadtree cannot be built, and 0
			// otherwise.
			if (!CMLSettings.UseClimate && !CMLSettings.UseStations && !CMLSettings.UseMains)
				return 1;
			
			if (cmlResults == null)
				cmlResults = new CML.Results();
			
			Parent.CMLInfo = string.Format(Messages.CMLInfo01, Municipality, NomPresId);
			if (LogFile != null)
				LogFile.WriteLine(DateTime.Now.ToString("hh:mm ") + Parent.CMLInfo);
			
			ClearResults();
			if (InitializeQuadtree(CMLSettings.CapacitySettings) == 0) {
				Parent.CMLInfo = string.Format(Messages.CMLInfo03, Municipality, NomPresId);
				return 1;
			}
			CMLInitResults(cmlResults, CMLSettings.CapacitySettings);
			
			// Climate runs only for whole-grid runs, meaning no single station or main was given.
			if (CMLSettings.UseClimate && s == null && p == null)
				CMLClimate(CMLSettings, Sinks, LogFile);
			
			if ((CMLSettings.UseStations && p == null) || s != null) {
				// A given station from another sub-grid, or none, leads to running every station
				// of this grid.
				if (s == null || s.Parent != this) {
					foreach (Station station in Stations) {
						Parent.CMLInfo = string.Format(Messages.CMLInfo05, Municipality, NomPresId, station.Code, Stations.IndexOf(station), Stations.Count);
						CMLStation(CMLSettings, Sinks, LogFile, station);
					}
				} else {
					CMLStation(CMLSettings, Sinks, LogFile, s);
				}
			}
			
			if ((CMLSettings.UseMains && s == null) || p != null) {
				double[] ptemp = CMLSettings.Ptempintervals(Climate, true);
				int idx = 0;
				// ptemp is indexed in step with Temperatures(), so both must yield the same count.
				// Demand is reset for each temperature before any main is processed.
				foreach (Temperature temp in CMLSettings.Temperatures()) {
					CMLSettings.CapacitySettings.DayTemperature.Celsius = temp.Celsius;
					SetDemand(Sinks, DateTime.MinValue, temp, CMLSettings.CapacitySettings);
					if (p == null || p.Parent != this) {
						for (int i = 0; i < Pipelines.Count; i++) {
							// Each main is processed while holding a lock on Parent.
							lock (Parent) {
								CMLMain(CMLSettings, Sinks, LogFile, Pipelines[i], ptemp[idx]);
							}
						}
					} else {
						CMLMain(CMLSettings, Sinks, LogFile, p, ptemp[idx]);
					}
					idx++;
				}
			}
			
			// A final capacity run with fresh demand at LowerTemperature leaves the grid with
			// regular results. ValidCalculationResults reflects that run, but the method still
			// returns 0.
			int capResult = CapV4(CMLSettings.CapacitySettings, null, Sinks, true, false, DateTime.MinValue, CMLSettings.LowerTemperature);
			ValidCalculationResults = (capResult == 0);
			
			Parent.CMLInfo = string.Format(Messages.CMLInfo03, Municipality, NomPresId);
			if (LogFile != null)
				LogFile.WriteLine(DateTime.Now.ToString("hh:mm ") + Parent.CMLInfo);
			return 0;
		}

		private void CMLCalcCap(CapacityOptions capacitySettings, List<Station> Sinks, bool UseIterativeCutoff, Temperature t)
		{
			// Every node's f is reset to 1 before the run.
			foreach (knp n in qt)
				n.f = 1.0;
			
			// Iterative cutoff re-runs CapV4 without resetting demand. Each round sets f to 0 on
			// nodes below CMLpminmin and repeats until a round cuts off no new node.
			if (UseIterativeCutoff) {
				bool cutoff;
				do {
					CapV4(capacitySettings, null, Sinks, false, false, DateTime.MinValue, t);
					cutoff = false;
					foreach (knp n in qt) {
						if (n.Restdruk < CMLpminmin && n.f != 0.0) {
							n.f = 0.0;
							cutoff = true;
						}
					}
				} while (cutoff);
			} else {
				CapV4(capacitySettings, null, Sinks, true, false, DateTime.MinValue, t);
			}
			
			// Finally, every node below CMLpmin is marked with f = 0.
			foreach (knp n in qt)
				if (n.Restdruk < CMLpmin) n.f = 0.0;
		}

		public void CMLInitResults(CML.Results cmlResults, CapacityOptions capacitySettings)
		{
			// The result lists are rebuilt from scratch. Mains use the same state filter as the
			// customer count, so Design and OutOfService mains are excluded, and Projected ones
			// are too unless UseProjected is set.
			cmlResults.Nodes = new List<CML.NodeResult>(qt.Count);
			DetermineNumberOfCustomersOnNode(capacitySettings);
			foreach (knp n in qt)
				cmlResults.Nodes.Add(new CML.NodeResult() { Pos = n.gp, Second = n.second, Customers = n.nc });
			
			cmlResults.Stations = new List<CML.StationResult>(Stations.Count);
			foreach (Station s in Stations)
				cmlResults.Stations.Add(new CML.StationResult() { Idx = s, ML = 0.0, CML = 0.0 });
			
			cmlResults.Mains = new List<CML.MainResult>(Pipelines.Count);
			foreach (Pipeline p in Pipelines) {
				if (p.state != Pipeline.eState.Design && p.state != Pipeline.eState.OutOfService) {
					if (p.state != Pipeline.eState.Projected || capacitySettings.UseProjected)
						cmlResults.Mains.Add(new CML.MainResult() { Idx = p, ML = 0.0, CML = 0.0, Ncust1 = p.knp1.nc, Ncust2 = p.knp2.nc });
				}
			}
		}

		public void DetermineNumberOfCustomersOnNode(CapacityOptions capacitySettings)
		{
			// Counts are reset first, then added from pipes, consumers and profile consumers in
			// that order.
			ResetNumberOfCustomersOnNode();
			DetermineNumberOfCustomersFromPipe(capacitySettings.UseProjected);
			DetermineNumberOfCustomersFromConsumers();
			DetermineNumberOfCustomersFromProfileConsumers(capacitySettings);
		}

		private void ResetNumberOfCustomersOnNode()
		{
			foreach (knp n in qt)
				n.nc = 0;
		}

		private void DetermineNumberOfCustomersFromProfileConsumers(CapacityOptions capacitySettings)
		{
			Dictionary<string, Pipeline> pipelines = DictionaryOfPipelines();
			foreach (ProfileConsumer pc in ProfileConsumers) {
				// Connect also sets pc.Node. Profile consumers that stay unconnected add no count.
				pc.Connect(capacitySettings, pipelines);
				if (pc.Node != null)
					pc.Node.nc++;
			}
		}

		private void DetermineNumberOfCustomersFromConsumers()
		{
			foreach (Consumer c in Consumers) {
				knp n = qt.Find(c.Position.P);
				if (n != null)
					n.nc++;
			}
		}

		private void DetermineNumberOfCustomersFromPipe(bool useProjected)
		{
			IEnumerable<Pipeline> activePipelines = Pipelines.Where(p => p.state != Pipeline.eState.Design && p.state != Pipeline.eState.OutOfService 
			                                                        && (useProjected || p.state != Pipeline.eState.Projected));
			foreach (Pipeline p in activePipelines) {
				// A pipe's customers are split between its end nodes. For example, 5 customers
				// give knp1 2 (floor of 2.5) and knp2 3 (ceiling).
				double halfCustomers = p.NumberOfCustomers() / 2.0;
				if (halfCustomers > 0.0) {
					if (p.knp1 != null) p.knp1.nc += (int)Math.Floor(halfCustomers);
					if (p.knp2 != null) p.knp2.nc += (int)Math.Ceiling(halfCustomers);
				}
			}
		}

		public void CMLClimate(CML.Settings CMLSettings, List<Station> Sinks, StreamWriter LogFile)
		{
			// Each probability interval is scaled by a fixed factor before being used as a weight.
			double[] ptemp = CMLSettings.Ptempintervals(Climate, false);
			for (int i = 0; i < ptemp.Length; i++)
				ptemp[i] *= 524160.0;
			
			int idx = 0;
			foreach (Temperature temp in CMLSettings.Temperatures()) {
				Parent.CMLInfo = string.Format(Messages.CMLInfo04, Municipality, NomPresId, temp.Celsius);
				SetDemand(Sinks, DateTime.MinValue, temp, CMLSettings.CapacitySettings);
				CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, temp);
				foreach (CML.NodeResult nr in cmlResults.Nodes)
					nr.MLc += (1.0 - qt.Find(nr.Pos.P, nr.Second).f) * ptemp[idx];
				idx++;
			}
		}
	}
}
