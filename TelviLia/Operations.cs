/*
 * Applies dated workplan actions to a network model and runs a capacity calculation on the state
 * that results. CalcGrid validates the grid, then SetGridState replays every action active at
 * settings.DateTime. Station Qmax is scaled by capacityfactor for the duration of
 * CapacityCalc.CalcGrid and then scaled back. Each applied change is recorded as a
 * BuildUnbuildObject on the grid's BuildUnbuildStack together with the value it overwrote, so
 * Unbuild can pop the entries and revert them newest first. Build and Unbuild call each other when
 * a later action removes an earlier structure: the stack is unwound to that entry and the actions
 * above it are replayed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Model.GeoObjects;
using ZaldeRex.Operations;
using EllaDex;

namespace TelviLia
	{
	public static class Operations
		{
		/// <summary>
		/// Adapts a plain callback to the IProgress overload below. calculationInfo is wrapped in a
		/// Progress&lt;string&gt;, whose reports are posted to the synchronization context captured
		/// at construction. A null callback is tolerated through ?.Invoke. This path cannot be
		/// cancelled because CancellationToken.None is passed.
		/// </summary>
		public static int CalcGrid(
			IGrid operationsGrid,
			ICapacityOptions settings,
			ISubGrid activeSubGrid,
			ConcurrentQueue< IGridError > errors,
			double capacityfactor,
			CalculationInfo calculationInfo,
			int itertotalMax = 5000,
			int iterInnerMax = 2000,
			int iterStationStateMax = 10,
			int maxPressureLoops = 20
			)
			{
			var calcProgress =  new Progress< string >( value => { calculationInfo?.Invoke( value );});
			return CalcGrid( operationsGrid,
			                 settings,
			                 activeSubGrid,
			                 errors,
			                 capacityfactor,
			                 calcProgress,
			                 System.Threading.CancellationToken.None, 
			                 itertotalMax: itertotalMax,
			                 iterInnerMax: iterInnerMax,
			                 iterStationStateMax: iterStationStateMax,
			                 maxPressureLoops: maxPressureLoops );
			}
			
		/// <summary>
		/// Runs the checks, puts the grid into its state at settings.DateTime and calculates
		/// capacity. The iteration limits go unchanged to CapacityCalc.CalcGrid, where
		/// iterStationStateMax becomes iterStationLimitMax.
		/// </summary>
		public static int CalcGrid(
			IGrid operationsGrid,
			ICapacityOptions settings,
			ISubGrid activeSubGrid,
			ConcurrentQueue< IGridError > errors,
			double capacityfactor,
			IProgress< string > progress,
			System.Threading.CancellationToken cancellationToken,
			int itertotalMax = 5000,
			int iterInnerMax = 2000,
			int iterStationStateMax = 10,
			int maxPressureLoops = 20
			)
			{
			// Workplans need a Parent sub-grid before any action is resolved, because GetAsset and
			// its Create helpers reach the sub-grid through action.Parent.Parent.
			SetParentForWorkplans( operationsGrid );

			var result = -1;
			// Both regulator checks run only when settings.UseRegulators is set; otherwise &&
			// short-circuits the validator call.
			if( settings.UseRegulators && !Validator.CheckRegulatorValvePositionFlowTables( operationsGrid,
			                                                                                settings,
			                                                                                activeSubGrid,
			                                                                                errors ) )
				{
				result = 4;
				}

			if( settings.UseRegulators && !Validator.CheckRegulatorInletPressures( operationsGrid,
			                                                                       settings,
			                                                                       activeSubGrid,
			                                                                       errors ) )
				{
				result = 5;
				}

			// The material-diameter check gates the whole calculation. When it fails, the grid
			// state is not touched and the method returns 6.
			if( !Validator.CheckPipelineMaterialDiameters( operationsGrid,
			                                               settings,
			                                               activeSubGrid,
			                                               errors ) )
				{
				result = 6;
				}
			else
				{
				// Unbuilds every recorded change and replays the actions active at
				// settings.DateTime, so the replay always starts from an empty BuildUnbuildStack.
				SetGridState( operationsGrid, settings.DateTime );

				//make settings for capacitycalc
				if( !settings.UseExternalPressure && capacityfactor > 0 )
					{
					// Scaling happens only without external pressure and for a positive factor,
					// and the identical condition below divides it out again. It runs after
					// SetGridState, so capacities set by SetStationCapacity actions are scaled
					// too. For example, a factor of 1.2 turns a Qmax of 100 m3/h into 120 during
					// the calculation and back to 100 afterwards, up to floating-point rounding.
					foreach( var subGrid in operationsGrid.SubGrids )
						{
						foreach( var station in subGrid.GetStations() )
							{
							station.Qmax_m3h *= capacityfactor;
							}
						}
					}

				// An empty map is handed to CapacityCalc.UpdateGridResults together with the grid;
				// this method does not read it again.
				var results = new Dictionary< ISubGrid, ISubGridResult >();

				CapacityCalc.UpdateGridResults( operationsGrid,
				                                results );

				// The capacity calculation's return code becomes this method's result.
				result = CapacityCalc.CalcGrid( operationsGrid,
				                                settings,
				                                activeSubGrid,
				                                true,
				                                errors,
				                                progress,
				                                cancellationToken,
				                                itertotalMax: itertotalMax,
				                                iterInnerMax: iterInnerMax,
				                                iterStationLimitMax: iterStationStateMax,
				                                maxPressureLoops: maxPressureLoops );

				//reset settings for capacitycalc
				if( !settings.UseExternalPressure && capacityfactor > 0 )
					{
					// Undoes the scaling above, so station capacities are left as SetGridState
					// produced them; without this step each call would compound the factor.
					foreach( var subGrid in operationsGrid.SubGrids )
						{
						foreach( var station in subGrid.GetStations() )
							{
							station.Qmax_m3h /= capacityfactor;
							}
						}
					}
				}

			return result;
			}

		/// <summary>
		/// Gives each workplan that has no Parent the sub-grid that FindSubGridForWorkplan returns,
		/// with double.MaxValue as the second argument. Workplans named "Operator" or coded "****"
		/// are left alone; SetAssets skips the same two.
		/// </summary>
		private static void SetParentForWorkplans( IGrid operationsGrid )
			{
			var wpsWithoutParent = operationsGrid.Workplans.Where( w => w.Parent == null && w.Name != "Operator" && w.Code != "****" );
			foreach( var workplan in wpsWithoutParent )
				{
				workplan.Parent = operationsGrid.FindSubGridForWorkplan( workplan, double.MaxValue );
				}
			}

		/// <summary>
		///     Move network to a certain state by applying all workplans that are active on given point of time.
		/// </summary>
		/// <param name="tt">The desired point in time for the objects state</param>
		private static void SetGridState( IGrid operationsGrid, DateTime tt )
			{
			// An action counts as active when its workplan is Active and ends strictly after tt,
			// and the action itself is dated at or before tt. For example, with tt at 10:00, a
			// workplan ending at 10:00 contributes nothing, while one ending at 11:00 contributes
			// its actions dated up to 10:00.
			var activeActions = operationsGrid.Workplans
			                                   .Where( wp => wp.Status == eWorkplanState.Active && wp.EndDate > tt )
			                                   .SelectMany( wp => wp.Actions )
			                                   .Where( ac => ac.ActionDate <= tt )
			                                   .ToList();

			// Actions of all workplans are merged into one time line. List.Sort is not stable, so
			// actions with equal ActionDate keep no guaranteed relative order.
			activeActions.Sort( ( ac1, ac2 ) => ac1.ActionDate.CompareTo( ac2.ActionDate ) );


			// Reverting everything first makes the replay independent of what earlier calls left
			// applied.
			Build_UndoAll( operationsGrid );

			// The foreach casts each IWorkplanAction to WorkplanAction, so every active action
			// must be that concrete type or an InvalidCastException is thrown.
			foreach( WorkplanAction wa in activeActions )
				{
				Build( operationsGrid, wa );
				}
			}

		/// <summary>
		/// Lists the positions the workplan holds closed at dt by replaying its gas-bag,
		/// station-state and valve-state actions. Each kind is replayed separately in date order: a
		/// closing value (true or Closed) appends the position, and any other value removes the
		/// first equal position. For example, a valve closed at 08:00 and reopened at 09:00 yields
		/// one point at 08:30 and an empty list at 10:00.
		/// </summary>
		internal static IList< GeoPointD > ActiveClosures( IWorkplan wp, DateTime dt )
			{
			var gbp = new List< GeoPointD >();
			var gasbagActions = FilterAndSortActions( wp, eActionDescriptor.GasBag, dt );
			var stationActions = FilterAndSortActions( wp, eActionDescriptor.SetStationState, dt );
			var valveActions = FilterAndSortActions( wp, eActionDescriptor.SetValveState, dt );

			UpdateGeoPointList( gbp, gasbagActions, x => (bool)x.ActionData );
			UpdateGeoPointList( gbp, stationActions, x => (eStationState)x.ActionData == eStationState.Closed );
			UpdateGeoPointList( gbp, valveActions, x => (eValveState)x.ActionData == eValveState.Closed );

			return gbp;
			}

		/// <summary>
		/// Returns the workplan's actions of one descriptor dated at or before dt, earliest first.
		/// OrderBy is stable, so equal dates keep their list order.
		/// </summary>
		private static List< IWorkplanAction > FilterAndSortActions( IWorkplan wp, eActionDescriptor descriptor, DateTime dt )
			{
			return wp.Actions
				.Where( x => x.Ad == descriptor && x.ActionDate <= dt )
				.OrderBy( x => x.ActionDate )
				.ToList();
			}

		/// <summary>
		/// List.Remove drops only the first equal point and leaves the list unchanged when the
		/// point is absent, so an opening with no earlier closing has no effect.
		/// </summary>
		private static void UpdateGeoPointList( List< GeoPointD > gbp, List< IWorkplanAction > actions, Func< IWorkplanAction, bool > condition )
			{
			foreach( var action in actions )
				{
				if( condition( action ) )
					{
					gbp.Add( action.Position );
					}
				else
					{
					gbp.Remove( action.Position );
					}
				}
			}

		/// <summary>
		/// Maps each closed point of each workplan to the workplan that closes it. Dictionary.Add
		/// throws ArgumentException on a repeated point, whether two workplans close the same
		/// position or one workplan's list holds it twice.
		/// </summary>
		internal static IDictionary< GeoPointD, IWorkplan > ActiveClosures( IList< IWorkplan > wps, DateTime dt )
			{
			var gbPwp = new Dictionary< GeoPointD, IWorkplan >();

			foreach( var iWorkplan in wps )
				{
				var gbp = ActiveClosures( iWorkplan, dt );

				foreach( var geoPointD in gbp )
					{
					gbPwp.Add( geoPointD, iWorkplan );
					}
				}

			return gbPwp;
			}

		/// <summary>
		/// Adds a pair of actions for one asset: at tsFrom it is closed or disconnected, and at
		/// tsUntil it is reopened. Stations, pipelines and valves use their own closed and open
		/// states, while node and profile consumers use false and true. A null workplan or asset
		/// adds nothing.
		/// </summary>
		public static void AddWorkplanActions( IWorkplan wp, IIreneObject io, TimeSpan tsFrom, TimeSpan tsUntil )
			{
			//just a helper function
			if( wp == null || io == null ) return;

			// Both actions start at the asset's position with the asset attached; ScheduledAt
			// takes the TimeSpans as given.
			var wpaFrom = new WorkplanAction( wp, io.Position ) { ScheduledAt = tsFrom, Asset = io };
			var wpaUntil = new WorkplanAction( wp, io.Position ) { ScheduledAt = tsUntil, Asset = io };
			if( io is IStation )
				{
				wpaFrom.ActionData = eStationState.Closed;
				wpaFrom.Ad = eActionDescriptor.SetStationState;

				wpaUntil.ActionData = eStationState.Open;
				wpaUntil.Ad = eActionDescriptor.SetStationState;
				}
			else if( io is IPipeline )
				{
				wpaFrom.ActionData = ePipelineState.Closed;
				wpaFrom.Ad = eActionDescriptor.ClosePipeline;

				wpaUntil.ActionData = ePipelineState.Open;
				wpaUntil.Ad = eActionDescriptor.ClosePipeline;

				// Pipeline actions keep no Asset. Build later resolves them through GetAsset's
				// ClosePipeline case, which picks the pipeline nearest the position.
				wpaFrom.Asset = null;
				wpaUntil.Asset = null;
				}
			else if( io is IValve )
				{
				wpaFrom.ActionData = eValveState.Closed;
				wpaFrom.Ad = eActionDescriptor.SetValveState;

				wpaUntil.ActionData = eValveState.Open;
				wpaUntil.Ad = eActionDescriptor.SetValveState;
				}
			else if( io is INodeConsumer )
				{
				wpaFrom.ActionData = false;
				wpaFrom.Ad = eActionDescriptor.SetConsumerState;

				wpaUntil.ActionData = true;
				wpaUntil.Ad = eActionDescriptor.SetConsumerState;
				}
			else if( io is IProfileConsumer )
				{
				wpaFrom.ActionData = false;
				wpaFrom.Ad = eActionDescriptor.SetProfileConsumerState;

				wpaUntil.ActionData = true;
				wpaUntil.Ad = eActionDescriptor.SetProfileConsumerState;
				}

			// An asset of any other type still adds both actions, with ActionData and Ad left as
			// the constructor set them.
			wp.Actions.Add( wpaFrom );
			wp.Actions.Add( wpaUntil );
			}

		/// <summary>
		/// Finds or creates the grid object that one action works on. Candidates are searched near
		/// the action's position in the sub-grid reached through wa.Parent.Parent. The descriptor
		/// then chooses either the nearest existing object of a matching type or a new structural
		/// object built from ActionData. Null means nothing applies, and Build then skips the
		/// action.
		/// </summary>
		private static IIreneObject GetAsset( IGrid grid, IWorkplanAction wa )
			{
			IIreneObject GetByPass( IWorkplanAction action, IList< IIreneObject > iol )
				{
				// An existing asset is reused; otherwise a new Bypass is made at the action's
				// position. The asset is returned only when it really is a Bypass.
				action.Asset ??= new Bypass { Position = action.Position, Parent = action.Parent.Parent };
				var asset = action.Asset;
				return asset is Bypass ? asset : null;
				}

			IIreneObject GetPipeline( IWorkplanAction action, IList< IIreneObject > iol )
				{
				// Picks the pipeline whose Coordinates give the smallest DistanceToPoint to the
				// position, or null when iol holds no pipeline.
				return iol.Where( x => x is IPipeline ).OrderBy( x => ((IPipeline)x).Coordinates.DistanceToPoint( action.Position ) ).FirstOrDefault();
				}

			IIreneObject CreatePipeSplit( IWorkplanAction action, IList< IIreneObject > iol )
				{
				// A false or missing flag marks the action that removes a split, so no new object
				// is made; GetAssets then lends it the asset of a matching earlier split.
				if( action.ActionData == null || (bool)action.ActionData == false ) return null;
				return new Pipesplit { Position = action.Position };
				}

			IIreneObject CreateGasBag( IWorkplanAction action, IList< IIreneObject > iol )
				{
				if( action.ActionData == null || (bool)action.ActionData == false ) return null;
				return new Gasbag { Position = action.Position, Parent = action.Parent.Parent };
				}

			IIreneObject CreateLeak( IWorkplanAction action, IList< IIreneObject > iol )
				{
				// A zero or missing leak size yields no new object. This matches Build, which
				// treats only sizes above zero as adding a leak.
				if( action.ActionData == null || ( (double)action.ActionData == 0.0 ) ) return null;
				return new Leak { Position = action.Position, Parent = action.Parent.Parent };
				}

			// Any non-null ActionData creates a bypass; the build data itself is read later in
			// InitializeByPassFromWorkplanAction.
			IIreneObject CreateByPass( IGrid gridToSearch, IWorkplanAction action, IList< IIreneObject > iol )
				{
				if( action.ActionData == null ) return null;

				var bypass = new Bypass { Position = action.Position, Parent = action.Parent.Parent };

				return bypass;
				}

			// Needs ConstructStationData and a resolved sub-grid. StationResult is bound to that
			// sub-grid, and Build later reads it through station.Calc.Parent to add or remove the
			// station.
			IIreneObject CreateStation( IWorkplanAction action )
				{
				if( action.ActionData is not WorkplanAction.ConstructStationData stationData )
					{
					return null;
					}

				if( action.Parent.Parent == null )
					{
					return null;
					}

				var station = new Station { Position = action.Position, Name = stationData.Id };
				station.Calc = new StationResult( action.Parent.Parent );
				station.Pset_Pa = stationData.P_Pa;
				station.Qmax_m3h = stationData.Q_m3h;

				return station;
				}

			IIreneObject CreateValve( IWorkplanAction action )
				{
				if( action.ActionData is not WorkplanAction.ConstructValveData valveData )
					{
					return null;
					}

				if( action.Parent.Parent == null )
					{
					return null;
					}


				// A constructed valve starts Closed, whatever its later state actions set.
				var valve = new Valve { Parent = action.Parent.Parent, Position = action.Position, Name = valveData.Id, State = eValveState.Closed };

				return valve;
				}

			IIreneObject CreateConsumer( IWorkplanAction action )
				{
				if( action.ActionData is not WorkplanAction.ConstructConsumerData consumerData )
					{
					return null;
					}

				if( action.Parent.Parent == null )
					{
					return null;
					}

				var consumer = new Consumer { Position = action.Position, Name = consumerData.Id, LargeCustomerDefinition = consumerData.LCdef, Q_m3h = consumerData.Q_m3h };

				return consumer;
				}

			IIreneObject CreateProfileConsumer( IWorkplanAction action )
				{
				if( action.ActionData is not WorkplanAction.ConstructProfileConsumerData profileConsumerData )
					{
					return null;
					}

				if( action.Parent.Parent == null )
					{
					return null;
					}

				var consumer = new ProfileConsumer { Position = action.Position, Name = profileConsumerData.Id, LargeCustomerDefinition = profileConsumerData.LCdef, FlowProfile = profileConsumerData.PCdef, Qpeak_m3h = profileConsumerData.Peak_m3h, Qsyc_m3y = profileConsumerData.SYC_m3y };

				return consumer;
				}

			IIreneObject CreatePipeline( IWorkplanAction action )
				{

				if( action.Parent.Parent == null )
					{
					return null;
					}

				if( action.ActionData is not WorkplanAction.ConstructPipelineData pipeData )
					{
					return null;
					}

				var pipe = new Pipeline
					           {
						           Parent = action.Parent.Parent,
						           Position = action.Position,
						           Name = pipeData.Id,
						           Material = pipeData.MatDiam,
						           Length_m = pipeData.L_m,
						           Coordinates = pipeData.Trajectory.ToList(),
					           };
				// Puts the action's position in front of the trajectory, so the pipeline starts at
				// the action's point. ToList above made a separate list, so pipeData.Trajectory
				// itself is unchanged.
				pipe.Coordinates.Insert( 0, action.Position );
				// Each tuple supplies a small-customer definition (Item1) and a count (Item2).
				pipe.SmallConsumers = pipeData.Consumers.Select( x => new SmallConsumer { SmallCustomerDefinition = x.Item1, Count = x.Item2 } ).Cast<ISmallConsumer>().ToList();


				return pipe;
				}

			// An invalid position yields no asset, and no search is made.
			if( wa.Position.IsInvalid ) return null;

			// Candidates come from SearchItem with a radius argument of 200 around the position,
			// limited to the workplan's sub-grid.
			var iol = grid.SearchItem( wa.Position, 200.0, wa.Parent.Parent );
			// Descriptors that act on an existing object pick the nearest candidate of the
			// matching type, and those that add structure build a new object. ReInitialize,
			// AbortOperation and any unlisted descriptor get null.
			var asset = wa.Ad switch
				            {
					            eActionDescriptor.ReInitialize            => null,
					            eActionDescriptor.UndoByPass              => GetByPass( wa, iol ),
					            eActionDescriptor.SetConsumerState or eActionDescriptor.SetConsumerDemand => FindNearestAsset< INodeConsumer >( wa, iol ),
					            eActionDescriptor.ClosePipeline           => GetPipeline( wa, iol ),
					            eActionDescriptor.SetProfileConsumerState or eActionDescriptor.SetProfileConsumerDemand => FindNearestAsset< IProfileConsumer >( wa, iol ),
					            eActionDescriptor.SetStationState or eActionDescriptor.SetStationPressure or eActionDescriptor.SetStationCapacity => FindNearestAsset< IStation >( wa, iol ),
					            eActionDescriptor.SetValveState           => FindNearestAsset< IValve >( wa, iol ),
					            eActionDescriptor.SplitPipeline           => CreatePipeSplit( wa, iol ),
					            eActionDescriptor.GasBag                  => CreateGasBag( wa, iol ),
					            eActionDescriptor.Leak                    => CreateLeak( wa, iol ),
					            eActionDescriptor.ByPass                  => CreateByPass( grid, wa, iol ),
					            eActionDescriptor.ConstructStation        => CreateStation( wa ),
					            eActionDescriptor.ConstructValve          => CreateValve( wa ),
					            eActionDescriptor.ConstructConsumer       => CreateConsumer( wa ),
					            eActionDescriptor.ConstructProfileConsumer => CreateProfileConsumer( wa ),
					            eActionDescriptor.ConstructPipeline       => CreatePipeline( wa ),
					            _                                         => null
				            };
			return asset;
			}

		/// <summary>
		/// Resolves an asset for each action of a workplan, keyed by action. An action that
		/// resolves to nothing, such as a gas-bag removal whose ActionData is false, borrows the
		/// asset of an earlier action that has the same descriptor and lies within 200 by
		/// Conversion.Distance_mm. This sharing lets Build find the earlier stack entry by Asset
		/// and remove it. For example, GasBag true at P creates a Gasbag, and a GasBag false 50
		/// from P then gets that same Gasbag.
		/// </summary>
		internal static IDictionary< IWorkplanAction, IIreneObject > GetAssets( IGrid grid, IWorkplan wp )
			{
			var dictIIOWPA = new Dictionary< IWorkplanAction, IIreneObject >();
			foreach( var wpa in wp.Actions )
				{
				var io = GetAsset( grid, wpa );
				if( io == null )
					{
					//This is for fuzzy fromActions. When a similar fromAction exist in planing that has an asset, assign this asset to both fromActions
					foreach( var key in wp.Actions )
						{
						if( key == wpa ) continue;
						// Only actions already handled, which are the ones earlier in wp.Actions,
						// can lend an asset.
						if( !dictIIOWPA.TryGetValue( key, out var v ) ) continue;
						if( v == null ) continue;
						if( Conversion.Distance_mm( key.Position, wpa.Position ) > 200.0 ) continue;
						// The first earlier action with the same descriptor and a non-null asset
						// wins.
						if( key.Ad == wpa.Ad ) io = dictIIOWPA[ key ];

						if( io != null ) break;
						}
					}

				// A null asset is stored as is. Dictionary.Add throws if the same action instance
				// occurs twice in wp.Actions.
				dictIIOWPA.Add( wpa, io );
				}

			return dictIIOWPA;
			}

		/// <summary>
		/// Overwrites the Asset of every action in every workplan except those coded "****" or
		/// named "Operator", including actions that already had an asset. String.Equals is called
		/// on Code and Name, so both must be non-null.
		/// </summary>
		internal static void SetAssets( this IGrid grid )
			{
			//search the wpa w/o assets
			var wpsCleaned = grid.Workplans.Where( wp => !wp.Code.Equals( "****" ) && !wp.Name.Equals( "Operator" ) );
			foreach( var wp in wpsCleaned )
				{
				var dictIIOWPA = GetAssets( grid, wp );
				foreach( var wpa in wp.Actions )
					{
					wpa.Asset = dictIIOWPA[ wpa ];
					}
				}
			}

		/// <summary>
		/// Reverts every recorded change, newest first, by popping entries until the stack is
		/// empty.
		/// </summary>
		public static void Build_UndoAll( IGrid operationsGrid )
			{
			while( operationsGrid.BuildUnbuildStack.Count > 0 )
				{
				Unbuild( operationsGrid );
				}
			}

		/// <summary>
		/// Applies one action wrapped in a BuildUnbuildObject and records it. Setters save the
		/// overwritten value in OldActionData before writing, so Unbuild can restore it. A removing
		/// gas bag, leak, split or bypass finds the stack entry that built the same Asset and
		/// reverts it through RebuildStack, replaying what came after; such removals are not
		/// pushed.
		/// </summary>
		private static void Build( IGrid operationsGrid, BuildUnbuildObject buo )
			{
			BuildUnbuildObject AddOrRemoveBypass( IGrid grid, WorkplanAction workplanAction )
				{
				BuildUnbuildObject result = null;
				if( workplanAction.ActionData != null )
					{
					// Adding produces no entry to return, so the caller pushes this action.
					AddBypass( (Bypass)workplanAction.Asset );
					}
				else
					{
					// Entries are matched by Asset reference, so the removing action must share
					// its asset with the building one, as GetAssets arranges.
					result = grid.BuildUnbuildStack.FirstOrDefault( o => o.Initiator.Asset == workplanAction.Asset ); 
					
					if( result == null )
						{
						throw new Exceptions.OperationsException( "Bypass was not found" );
						}
					}

				return result;
				}

			void SaveAndUpdateBypassState( BuildUnbuildObject buildObject )
				{
				// UndoByPass sets the state of the bypass's connecting pipe Pipe3, and the
				// previous state is kept for RestoreBypassState.
				var byPass = (Bypass)buildObject.Initiator.Asset;
				buildObject.OldActionData = byPass.Pipe3.State;
				byPass.Pipe3.State = (ePipelineState)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateConsumerDemand( BuildUnbuildObject buildObject )
				{
				var consumer = (INodeConsumer)buildObject.Initiator.Asset;
				buildObject.OldActionData = consumer.Q_m3h;
				consumer.Q_m3h = (double)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateConsumerState( BuildUnbuildObject buildObject )
				{
				var consumer = (INodeConsumer)buildObject.Initiator.Asset;
				buildObject.OldActionData = consumer.Q_m3h;
				// Closing a consumer means zero demand, and reopening restores the demand saved by
				// the latest close. The previous demand is saved so Unbuild can restore it.
				var isOpening = buildObject.Initiator.ActionData is true;
				// Worked example: Q is 50. A close saves 50 and sets 0. A later open finds that
				// close among the stack entries for the same asset, writes 50 back and saves its
				// own 0, so unbuilding the open returns Q to 0. An open with no close on the stack
				// leaves Q unchanged. Only a boxed true opens; false or null closes.
				var closeBuo = isOpening ? operationsGrid.BuildUnbuildStack.FirstOrDefault( o => o.Initiator.Asset == buildObject.Initiator.Asset && o.Initiator.Ad == eActionDescriptor.SetConsumerState && o.Initiator.ActionData is not true ) : null;
				consumer.Q_m3h = isOpening ? ( closeBuo != null ? (double)closeBuo.OldActionData : consumer.Q_m3h ) : 0.0;
				}

			// Handles ReInitialize. It pops the entries dated at or after the workplan's
			// StartDate, then replays those that belong to other workplans or are Persistent, so
			// the workplan's own non-persistent changes from that date are dropped. When an entry
			// dated before StartDate is on top, it is peeked again on each pass while count runs
			// down, so unwinding stops there.
			void RebuildStackForWorkplan( IGrid grid, IWorkplan workPlan )
				{
				var notNeededBuos = new Stack< WorkplanAction >();
				var count = grid.BuildUnbuildStack.Count;
				while( grid.BuildUnbuildStack.Count > 0 && count > 0 )
					{
					var wa = grid.BuildUnbuildStack.Peek().Initiator;
					if( wa.ActionDate >= workPlan.StartDate )
						{
						if( wa.Parent != workPlan || wa.Persistent )
							{
							// Entries are pushed newest first, and popping below rebuilds the kept
							// actions oldest first, which is the order they were applied in.
							notNeededBuos.Push( wa );
							}

						Unbuild( grid );
						count = grid.BuildUnbuildStack.Count;
						}
					else
						{
						count--;
						}
					}

				while( notNeededBuos.Count > 0 )
					{
					// Goes through the WorkplanAction overload, so gas bags, leaks, splits and
					// bypasses are initialised again against the current grid.
					Build( grid, notNeededBuos.Pop() );
					}
				}

			BuildUnbuildObject AddOrRemoveGasbag( IGrid grid, WorkplanAction workplanAction )
				{
				BuildUnbuildObject result = null;
				// ActionData must be a boxed bool here. True adds the gas bag; false removes the
				// gas bag built for the same Asset.
				if( (bool)workplanAction.ActionData )
					{
					AddGasbag( (Gasbag)workplanAction.Asset );
					}
				else
					{
					result = grid.BuildUnbuildStack.FirstOrDefault( o => o.Initiator.Asset == workplanAction.Asset ); // find the gasBag

					if( result == null )
						{
						throw new Exceptions.OperationsException( "Gasbag was not found" );
						}
					}

				return result;
				}

			BuildUnbuildObject AddOrRemoveLeak( IGrid grid, WorkplanAction workplanAction )
				{
				BuildUnbuildObject result = null;
				// A size above zero adds the leak; zero or below removes the leak built for the
				// same Asset.
				if( (double)workplanAction.ActionData > 0.0 )
					{
					AddLeak( (Leak)workplanAction.Asset );
					}
				else
					{
					result = grid.BuildUnbuildStack.FirstOrDefault( o => o.Initiator.Asset == workplanAction.Asset ); // find the leak

					if( result == null )
						{
						throw new Exceptions.OperationsException( "Leak was not found" );
						}
					}

				return result;
				}

			void SaveAndUpdatePipelineState( BuildUnbuildObject buildObject )
				{
				var pipeline = (IPipeline)buildObject.Initiator.Asset;
				buildObject.OldActionData = pipeline.State;
				pipeline.State = (ePipelineState)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateProfileConsumerDemand( BuildUnbuildObject buildObject )
				{
				var consumer = (IProfileConsumer)buildObject.Initiator.Asset;
				buildObject.OldActionData = consumer.Qpeak_m3h;
				consumer.Qpeak_m3h = (double)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateProfileConsumerState( BuildUnbuildObject buildObject )
				{
				var consumer = (IProfileConsumer)buildObject.Initiator.Asset;
				// The previous ConnectionState is saved and ConnectionState is set.
				// RestoreProfileConsumerState writes that saved value back to ConnectionState.
				buildObject.OldActionData = consumer.ConnectionState;
				consumer.ConnectionState = (eConnectionState)buildObject.Initiator.ActionData;
				}

			// The station, valve, pipeline and consumer setters all follow one pattern: save the
			// current value in OldActionData, then write the cast ActionData. The cast throws if
			// ActionData has another type.
			void SaveAndUpdateStationCapacity( BuildUnbuildObject buildObject )
				{
				buildObject.OldActionData = ( (IStation)buildObject.Initiator.Asset ).Qmax_m3h;
				( (IStation)buildObject.Initiator.Asset ).Qmax_m3h = (double)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateStationPressure( BuildUnbuildObject buildObject )
				{
				var station = (IStation)buildObject.Initiator.Asset;
				buildObject.OldActionData = station.Pset_Pa;
				station.Pset_Pa = (double)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateStationState( BuildUnbuildObject buildObject )
				{
				var station = (IStation)buildObject.Initiator.Asset;
				buildObject.OldActionData = station.State;
				station.State = (eStationState)buildObject.Initiator.ActionData;
				}

			void SaveAndUpdateValveState( BuildUnbuildObject buildObject )
				{
				var valve = (IValve)buildObject.Initiator.Asset;
				buildObject.OldActionData = valve.State;
				valve.State = (eValveState)buildObject.Initiator.ActionData;
				}

			BuildUnbuildObject AddOrRemoveSplitPipeline( IGrid grid, BuildUnbuildObject buildObject )
				{
				BuildUnbuildObject result = null;
				// The split's halves take the next two pipeline indices and then replace Pipe0 in
				// the sub-grid. For example, if GetNextPipelineIdx returns 40, Pipe1 gets 40 and
				// Pipe2 gets 41.
				if( buildObject.Initiator.ActionData != null )
					{
					var thisPsp = (Pipesplit)buildObject.Initiator.Asset;
					var container = (SubGrid)thisPsp.Parent;
					var idxStart = container.GetNextPipelineIdx();
					thisPsp.Pipe1.Idx = idxStart++;
					thisPsp.Pipe2.Idx = idxStart++;

					container.Remove( thisPsp.Pipe0 );
					container.Add( thisPsp.Pipe1 );
					container.Add( thisPsp.Pipe2 );
					}
				else
					{
					result = grid.BuildUnbuildStack.FirstOrDefault( o => o.Initiator.Asset == buildObject.Initiator.Asset ); // find the pipeSplit

					if( result == null )
						{
						throw new Exceptions.OperationsException( "SplitPipe was not found" );
						}
					}

				return result;
				}

			// Adding takes the next station index. Removing deletes the station from Stations
			// directly and is pushed as its own entry, which Unbuild reverses by adding the
			// station back.
			void AddOrRemoveStation( WorkplanAction workplanAction )
				{
				var station = (IStation)workplanAction.Asset;
				if( workplanAction.ActionData != null )
					{
					station.Idx = ( (SubGrid)station.Calc.Parent ).GetNextStationIdx();
					station.Calc.Parent.Add( station );
					}
				else
					{
					station.Calc.Parent.Stations.Remove( station );
					}
				}

			// Adds the pipeline directly to the sub-grid's Pipelines list with the next pipeline
			// index, or removes it from that list.
			void AddOrRemovePipeline( BuildUnbuildObject buildObject )
				{
				var pipeline = (IPipeline)buildObject.Initiator.Asset;
				if( buildObject.Initiator.ActionData != null )
					{
					pipeline.Idx = ( (SubGrid)buildObject.Initiator.Parent.Parent ).GetNextPipelineIdx();
					buildObject.Initiator.Parent.Parent.Pipelines.Add( pipeline );
					}
				else
					{
					buildObject.Initiator.Parent.Parent.Pipelines.Remove( pipeline );
					}
				}

			void AddOrRemoveValveOrConsumer( WorkplanAction workplanAction )
				{
				var container = (SubGrid)workplanAction.Parent.Parent;
				if( workplanAction.ActionData != null )
					{
					// A valve and a consumer take the next index of their own sequence; a profile
					// consumer has none.
					if( workplanAction.Asset is IValve valve ) valve.Idx = container.GetNextValveIdx();
					if( workplanAction.Asset is INodeConsumer consumer ) consumer.Idx = container.GetNextNodeConsumerIdx();
					container.Add( workplanAction.Asset );
					}
				else
					{
					container.Remove( workplanAction.Asset );
					}
				}

			// Reverts buoRemove while keeping everything applied after it. For a stack of C over B
			// over A, removing A unbuilds and remembers C and B, unbuilds A, then rebuilds B and
			// then C. buoRemove must be on the stack; every caller here gets it from a
			// FirstOrDefault match.
			void RebuildStack( IGrid grid, BuildUnbuildObject buoRemove )
				{
				var notNeededWpas = new Stack< WorkplanAction >();
				while( grid.BuildUnbuildStack.Peek() != buoRemove )
					{
					notNeededWpas.Push( grid.BuildUnbuildStack.Peek().Initiator );
					Unbuild( grid );
					}

				Unbuild( grid );
				while( notNeededWpas.Count > 0 )
					{
					Build( grid, notNeededWpas.Pop() );
					}
				}

			// Five consecutive pipeline indices go to the four split pieces and Pipe3, even when
			// only two of the pieces are added below.
			void AddBypass( Bypass bypass )
				{
				var container = (SubGrid)bypass.Parent;
				var idxStart = container.GetNextPipelineIdx();
				bypass.Pipe01.Idx = idxStart++;
				bypass.Pipe12.Idx = idxStart++;
				bypass.Pipe11.Idx = idxStart++;
				bypass.Pipe02.Idx = idxStart++;
				bypass.Pipe3.Idx = idxStart++;

				container.Remove( bypass.Pipe0 );
				container.Remove( bypass.Pipe1 );

				// Example of the single-pipeline case: if Pipe01 is 30 m and Pipe11 is 70 m,
				// Pipe01 and Pipe12 are kept. Equal lengths take the else branch.
				if( bypass.Pipe0 == bypass.Pipe1 )
					{
					//pipe0 is pipe1 then choose the shortest branch of the split
					if( bypass.Pipe01.Length_m < bypass.Pipe11.Length_m )
						{
						container.Add( bypass.Pipe01 );
						container.Add( bypass.Pipe12 );
						}
					else
						{
						container.Add( bypass.Pipe11 );
						container.Add( bypass.Pipe02 );
						}
					}
				else
					{
					//pipe0 is not pipe1 then choose both branches of the split
					container.Add( bypass.Pipe01 );
					container.Add( bypass.Pipe02 );
					container.Add( bypass.Pipe11 );
					container.Add( bypass.Pipe12 );
					}

				// Pipe3 is added in both cases and joins the start and end points.
				container.Add( bypass.Pipe3 );
				}

			// Replaces Pipe0 by its two halves and adds the valve made in
			// InitializeGasBagFromWorkplanAction; pipes and valves draw indices from separate
			// sequences.
			void AddGasbag( Gasbag gasbag )
				{
				var container = (SubGrid)gasbag.Parent;
				var idxStart = container.GetNextPipelineIdx();
				gasbag.Pipe1.Idx = idxStart++;
				gasbag.Pipe2.Idx = idxStart++;
				gasbag.Valve.Idx = container.GetNextValveIdx();
				container.Remove( gasbag.Pipe0 );
				container.Add( gasbag.Pipe1 );
				container.Add( gasbag.Pipe2 );
				container.Add( gasbag.Valve );
				}

			// Replaces Pipe0 by its halves and adds the short pipe Pipe3 and the leak station at
			// its far end, each with a fresh index.
			void AddLeak( Leak leak )
				{
				var container = (SubGrid)leak.Parent;
				var idxStart = container.GetNextPipelineIdx();
				leak.Pipe1.Idx = idxStart++;
				leak.Pipe2.Idx = idxStart++;
				leak.Pipe3.Idx = idxStart++;
				leak.Station.Idx = container.GetNextStationIdx();

				container.Remove( leak.Pipe0 );
				container.Add( leak.Pipe1 );
				container.Add( leak.Pipe2 );
				container.Add( leak.Pipe3 );
				container.Add( leak.Station );
				}

			// An OperationsException from a helper stops only this action: it is logged and not
			// pushed, and SetGridState's loop carries on with the next action.
			try
				{
				BuildUnbuildObject existingBuo = null;
				var workplanAction = buo.Initiator;
				switch( workplanAction.Ad )
					{
					case eActionDescriptor.Leak:
						existingBuo = AddOrRemoveLeak( operationsGrid, workplanAction );
						break;

					case eActionDescriptor.ConstructStation:
						AddOrRemoveStation( workplanAction );
						break;

					case eActionDescriptor.ClosePipeline:
						SaveAndUpdatePipelineState( buo );
						break;

					case eActionDescriptor.ConstructPipeline:
						AddOrRemovePipeline( buo );
						break;

					case eActionDescriptor.ConstructValve:
					case eActionDescriptor.ConstructConsumer:
					case eActionDescriptor.ConstructProfileConsumer:
						AddOrRemoveValveOrConsumer( workplanAction );
						break;

					case eActionDescriptor.SetProfileConsumerDemand:
						SaveAndUpdateProfileConsumerDemand( buo );
						break;

					case eActionDescriptor.SetProfileConsumerState:
						SaveAndUpdateProfileConsumerState( buo );
						break;

					case eActionDescriptor.SetStationCapacity:
						SaveAndUpdateStationCapacity( buo );
						break;

					case eActionDescriptor.SetStationPressure:
						SaveAndUpdateStationPressure( buo );
						break;

					case eActionDescriptor.SetStationState:
						SaveAndUpdateStationState( buo );
						break;

					case eActionDescriptor.SetConsumerDemand:
						SaveAndUpdateConsumerDemand( buo );
						break;

					case eActionDescriptor.SetConsumerState:
						SaveAndUpdateConsumerState( buo );
						break;

					case eActionDescriptor.SetValveState:
						SaveAndUpdateValveState( buo );
						break;

					case eActionDescriptor.SplitPipeline:
						existingBuo = AddOrRemoveSplitPipeline( operationsGrid, buo );
						break;

					case eActionDescriptor.ByPass:
						existingBuo = AddOrRemoveBypass( operationsGrid, workplanAction );
						break;

					case eActionDescriptor.UndoByPass:
						SaveAndUpdateBypassState( buo );
						break;

					case eActionDescriptor.GasBag:
						existingBuo = AddOrRemoveGasbag( operationsGrid, workplanAction );
						break;

					// ReInitialize itself is never pushed; it only reshapes the stack.
					case eActionDescriptor.ReInitialize:
						RebuildStackForWorkplan( operationsGrid, buo.Initiator.Parent );
						return;

					case eActionDescriptor.AbortOperation:
					default:
						break;
					}

				// A non-null existingBuo means this action removed an earlier build, so that entry
				// is reverted and this action is not pushed.
				if( existingBuo != null )
					{
					RebuildStack( operationsGrid, existingBuo );
					}
				else
					{
					operationsGrid.BuildUnbuildStack.Push( buo );
					}
				}
			catch( Exceptions.OperationsException opEx )
				{
				Serilog.Log.Error( opEx, "Error in Build" );
				}
			}

		/// <summary>
		/// Prepares one action and passes it to the BuildUnbuildObject overload. The workplan's
		/// sub-grid and the action's asset are resolved if missing, and an action with no asset is
		/// dropped without a message. Structural assets are then attached to the current pipelines.
		/// This happens anew on every build, so a replay after RebuildStack splits whichever
		/// pipeline is nearest at that moment.
		/// </summary>
		private static void Build( IGrid operationsGrid, WorkplanAction wa )
			{
			void InitializeByPassFromWorkplanAction( IWorkplanAction workplanAction )
				{
				// Null ActionData marks a bypass removal, which needs no new pipes.
				if( workplanAction.ActionData == null )
					{
					return;
					}

				var byPass = workplanAction.Asset as Bypass;
				var byPassBuildData = workplanAction.ActionData as WorkplanAction.BypassBuildData;

				// Without a material-diameter the connecting pipe cannot be built, so the action
				// is refused.
				if( byPassBuildData.MatDiam == null )
					{
					throw new Exceptions.OperationsException("Bypass material-diameter is null");
					}

				var startingPoint = workplanAction.Position;

				// The bypass takes the action's sub-grid when it has none yet; its pipelines are
				// searched there.
				byPass.Parent ??= workplanAction.Parent.Parent;

				SetPipelinesForByPass(byPass, byPassBuildData, startingPoint, 200);
				}

			void InitializeGasBagFromWorkplanAction( IWorkplanAction workplanAction )
				{
				// Only an adding gas bag (true) needs geometry; a removal reuses the pieces made
				// when the gas bag was added.
				if( (bool)workplanAction.ActionData == false )
					{
					return;
					}

				var gasBag = workplanAction.Asset as Gasbag;

				gasBag.Parent ??= workplanAction.Parent.Parent;

				// The host is the nearest pipeline that is not a bypass pipe and lies closer than
				// 200 by Conversion.Distance_mm.
				gasBag.Pipe0 = GetNearestPipelineExcludeByPasses( gasBag.Parent.Pipelines, workplanAction.Position, 200 );

				if( gasBag.Pipe0 == null )
					{
					throw new Exceptions.OperationsException("No pipeline found for gasbag");
					}

				// SplitNearPoint writes the halves straight into the Pipe1 and Pipe2 fields.
				if( !gasBag.Pipe0.SplitNearPoint( workplanAction.Position, out gasBag.Pipe1, out gasBag.Pipe2 ) )
					{
					throw new Exceptions.OperationsException("Cannot split found pipeline for gasbag");
					}

				// The valve sits on the first coordinate of Pipe2.
				gasBag.Valve = new Valve { Parent = gasBag.Pipe0.Parent, Code = "*** GasBag ***", State = eValveState.Closed, Position = gasBag.Pipe2.Coordinates[ 0 ] };
				}

			void InitializeLeakFromWorkplanAction( IWorkplanAction workplanAction )
				{
				// A leak size of zero or below needs no geometry.
				if( (double)workplanAction.ActionData <= 0.0 )
					{
					return;
					}

				var leak = workplanAction.Asset as Leak;

				leak.Parent ??= workplanAction.Parent.Parent;

				leak.Pipe0 = GetNearestPipelineExcludeByPasses( leak.Parent.Pipelines, workplanAction.Position, 200 );

				if( leak.Pipe0 == null )
					{
					throw new Exceptions.OperationsException("No pipeline found for leak");
					}

				if( !leak.Pipe0.SplitNearPoint( workplanAction.Position, out leak.Pipe1, out leak.Pipe2 ) )
					{
					throw new Exceptions.OperationsException("Cannot split found pipeline for leak");
					}

				// Pipe3's length is the host's diameter times the leak size in ActionData; a 0.1 m
				// diameter and a size of 5 give 0.5 m. Pipe3 uses the host's material and starts
				// at Pipe2's first coordinate.
				leak.Pipe3 = new Pipeline
					             {
						             Parent = leak.Pipe0.Parent,
						             Material = leak.Pipe0.Material,
						             Length_m = leak.Pipe0.Material.Diameter_m * (double)workplanAction.ActionData,
						             Coordinates = new List< GeoPointD >(),
					             };
				leak.Pipe3.Coordinates.Add( leak.Pipe2.Coordinates[ 0 ] );
				var pt3D = GetCoordinateForLeak( leak.Pipe2 );
				leak.Pipe3.Coordinates.Add( pt3D );


				leak.Station = new Station
					               {
						               Parent = leak.Pipe0.Parent,
						               Code = "*** Leak ***",
						               Position = pt3D,
						               Pset_Pa = 0.0,
						               Qmax_m3h = 0.0,
						               Qmin_m3h = -1e6
					               };
				}

			void InitializeSplitFromWorkplanAction( IWorkplanAction workplanAction )
				{
				// Null ActionData marks a split removal, which needs no new halves.
				if( workplanAction.ActionData == null )
					{
					return;
					}

				var psp = workplanAction.Asset as Pipesplit;

				psp.Parent ??= workplanAction.Parent.Parent;

				psp.Pipe0 = GetNearestPipelineExcludeByPasses( psp.Parent.Pipelines, workplanAction.Position, 200 );

				if( psp.Pipe0 == null )
					{
					throw new Exceptions.OperationsException("No pipeline found for splitting");
					}

				if( !psp.Pipe0.SplitNearPoint( workplanAction.Position, out psp.Pipe1, out psp.Pipe2 ) )
					{
					throw new Exceptions.OperationsException("Cannot split found pipeline for splitting");
					}
				}

			// Keeps a pipeline only if its nearest point is strictly closer than the tolerance,
			// and lowers the tolerance to each better distance, so the closest pipeline wins and
			// the first of equal ones is kept. For example, with tolerance 200 and distances 150,
			// 80, 80, the second pipeline is returned. Pipelines coded "*** ByPass ***" are never
			// chosen, so a bypass's own pipe is not split.
			IPipeline GetNearestPipelineExcludeByPasses( IList< IPipeline > pipelines, GeoPointD pt, double tolerance_mm )
				{
				IPipeline pipeline = null;
				foreach( var iPipeline in pipelines.Where( p => p.Code != "*** ByPass ***" ) )
					{
					var distance_mm = Conversion.Distance_mm( iPipeline.Coordinates.NearestPoint( pt, out _ ), pt );

					if( distance_mm >= tolerance_mm ) continue;

					tolerance_mm = distance_mm;
					pipeline = iPipeline;
					}

				return pipeline;
				}

			// Finds and splits a pipeline at each end: Pipe0 near startPoint becomes Pipe01 and
			// Pipe02, and Pipe1 near NodeB becomes Pipe11 and Pipe12. Both ends may land on the
			// same pipeline, a case AddBypass handles. Pipe3's length comes from the build data,
			// not from the two points.
			void SetPipelinesForByPass( Bypass byPass, WorkplanAction.BypassBuildData byPassBuildData, GeoPointD startPoint, double tolerance_mm )
				{
				var endPoint = byPassBuildData.NodeB;
				byPass.Pipe0 = GetNearestPipelineExcludeByPasses( byPass.Parent.Pipelines, startPoint, tolerance_mm );
				if( byPass.Pipe0 == null )
					{
					throw new Exceptions.OperationsException("No pipeline found for bypass starting point");
					}

				byPass.Pipe1 = GetNearestPipelineExcludeByPasses( byPass.Parent.Pipelines, endPoint, tolerance_mm );
				if( byPass.Pipe1 == null )
					{
					throw new Exceptions.OperationsException("No pipeline found for bypass end point");
					}

				if( !byPass.Pipe0.SplitNearPoint( startPoint, out byPass.Pipe01, out byPass.Pipe02 ) )
					{
					throw new Exceptions.OperationsException("Cannot split found pipeline at bypass starting point");
					}

				if( !byPass.Pipe1.SplitNearPoint( endPoint, out byPass.Pipe11, out byPass.Pipe12 ) )
					{
					throw new Exceptions.OperationsException("Cannot split found pipeline at bypass end point");
					}

				byPass.Pipe3 = new Pipeline
					               {
						               Parent = byPass.Pipe0.Parent,
						               Code = "*** ByPass ***",
						               Length_m = byPassBuildData.L_m,
						               Coordinates = new List< GeoPointD > { startPoint, endPoint },
						               Material = byPassBuildData.MatDiam
					               };

				// Bounds are computed from Pipe3's two coordinates in the start point's coordinate
				// system.
				byPass.Pipe3.Bounds = new GeoRectangleD( byPass.Pipe3.Coordinates, startPoint.CS );
				}

			// Extends the first segment backwards past Coordinates[0], to a point 1000 away by
			// Conversion.Distance_mm. For example, if the first two coordinates are 4000 apart,
			// the vector is scaled by 1000 / 4000 = 0.25. The first two coordinates must differ,
			// or distance is zero.
			GeoPointD GetCoordinateForLeak( IPipeline pipelineForLeak )
				{
				var vector = pipelineForLeak.Coordinates[ 0 ] - pipelineForLeak.Coordinates[ 1 ];
				var distance = Conversion.Distance_mm( pipelineForLeak.Coordinates[ 0 ] + vector, pipelineForLeak.Coordinates[ 0 ] );
				return new GeoPointD( pipelineForLeak.Coordinates[0] + vector * 1000.0 / distance );
				}

			var wp = wa.Parent;
			// A workplan still without a sub-grid gets one here, because GetAsset reaches it
			// through wa.Parent.Parent.
			wp.Parent ??= operationsGrid.FindSubGridForWorkplanAction( wa, Double.MaxValue );

			// An asset already set by SetAssets or by an earlier build is kept.
			wa.Asset ??= GetAsset( operationsGrid, wa );
			if( wa.Asset == null ) return;

			try
				{
				switch( wa.Ad )
					{
					case eActionDescriptor.ByPass:
						InitializeByPassFromWorkplanAction( wa );
						break;

					case eActionDescriptor.GasBag:
						InitializeGasBagFromWorkplanAction( wa );
						break;

					case eActionDescriptor.Leak:
						InitializeLeakFromWorkplanAction( wa );
						break;

					case eActionDescriptor.SplitPipeline:
						InitializeSplitFromWorkplanAction( wa );
						break;
					}

				// Each build gets a fresh BuildUnbuildObject, whose OldActionData is filled by the
				// setter that applies it.
				var buo = new BuildUnbuildObject { Initiator = wa };
				Build( operationsGrid, buo );
				}
			catch( Exceptions.OperationsException opEx )
				{
				Serilog.Log.Error( opEx, "Error in Build" );
				}
			}

		/// <summary>
		/// Pops the newest entry and reverses it. Setters write OldActionData back, and structural
		/// changes remove their pieces and put the original pipeline back.
		/// </summary>
		private static void Unbuild( IGrid operationsGrid )
			{
			void RemoveByPass( BuildUnbuildObject buo )
				{
				// Only adding bypasses reach the stack, since Build reverts a removal through
				// RebuildStack instead of pushing it.
				if( buo.Initiator.ActionData != null )
					{
					var bypass = (Bypass)buo.Initiator.Asset;
					var grid = bypass.Parent;
					grid.Remove( bypass.Pipe01 );
					grid.Remove( bypass.Pipe02 );
					grid.Remove( bypass.Pipe11 );
					grid.Remove( bypass.Pipe12 );
					grid.Remove( bypass.Pipe3 );
					grid.Add( bypass.Pipe0 );
					// When both ends were on one pipeline, that pipeline is added back once.
					if( bypass.Pipe1 != bypass.Pipe0 )
						{
						grid.Add( bypass.Pipe1 );
						}
					}
				else
					{
					throw new NotImplementedException( "Cannot unbuild a bypass" );
					}
				}

			void RestoreBypassState( BuildUnbuildObject buo )
				{
				( (Bypass)buo.Initiator.Asset ).Pipe3.State = (ePipelineState)buo.OldActionData;
				}

			void RestoreConsumerDemand( BuildUnbuildObject buo )
				{
				( (INodeConsumer)buo.Initiator.Asset ).Q_m3h = (double)buo.OldActionData;
				}

			// Closing and reopening both saved the demand they replaced, so one restore serves
			// both.
			void RestoreConsumerState( BuildUnbuildObject buo )
				{
				( (INodeConsumer)buo.Initiator.Asset ).Q_m3h = (double)buo.OldActionData;
				}

			// Reverses a ReInitialize. Entries of other workplans dated at or after wp.StartDate
			// are unbuilt and collected, all of wp's actions are added, and the combined list is
			// rebuilt in ActionDate order through the WorkplanAction overload of Build.
			void RestoreBuildUnbuildStack( IGrid grid, BuildUnbuildObject buo )
				{
				var wp = buo.Initiator.Parent;
				var waListForBuild = new List< IWorkplanAction >();
				while( grid.BuildUnbuildStack.Count > 0 && grid.BuildUnbuildStack.Peek().Initiator.ActionDate >= wp.StartDate )
					{
					if( grid.BuildUnbuildStack.Peek().Initiator.Parent != wp )
						{
						waListForBuild.Add( grid.BuildUnbuildStack.Peek().Initiator );
						Unbuild( grid );
						}
					}

				waListForBuild.AddRange( wp.Actions );

				waListForBuild.Sort( ( wpa1, wpa2 ) => wpa1.ActionDate.CompareTo( wpa2.ActionDate ) );

				foreach( WorkplanAction wa in waListForBuild )
					{
					Build( grid, wa );
					}
				}

			void RemoveGasbag( BuildUnbuildObject buo )
				{
				// Pieces come out in reverse order of AddGasbag, then the original pipeline goes
				// back.
				if( (bool)buo.Initiator.ActionData == true )
					{
					var gasbag = (Gasbag)buo.Initiator.Asset;
					var grid = gasbag.Parent;
					grid.Remove( gasbag.Valve );
					grid.Remove( gasbag.Pipe2 );
					grid.Remove( gasbag.Pipe1 );
					grid.Add( gasbag.Pipe0 );
					}
				else
					{
					throw new NotImplementedException( "Cannot unbuild a gasbag" );
					}
				}

			void RemoveLeak( BuildUnbuildObject buo )
				{
				// A leak with size zero or below never reaches the stack, because Build reverts
				// the earlier leak instead of pushing it.
				if( (double)buo.Initiator.ActionData > 0.0 )
					{
					var leak = (Leak)buo.Initiator.Asset;
					var grid = leak.Parent;
					grid.Remove( leak.Station );
					grid.Remove( leak.Pipe3 );
					grid.Remove( leak.Pipe2 );
					grid.Remove( leak.Pipe1 );
					grid.Add( leak.Pipe0 );
					}
				else
					{
					throw new NotImplementedException( "Cannot unbuild a leak" );
					}
				}

			void RestorePipelineState( BuildUnbuildObject buo )
				{
				( (IPipeline)buo.Initiator.Asset ).State = (ePipelineState)buo.OldActionData;
				}

			void RestoreProfileConsumerDemand( BuildUnbuildObject buo )
				{
				( (IProfileConsumer)buo.Initiator.Asset ).Qpeak_m3h = (double)buo.OldActionData;
				}

			void RestoreProfileConsumerState( BuildUnbuildObject buo )
				{
				( (IProfileConsumer)buo.Initiator.Asset ).ConnectionState = (eConnectionState)buo.OldActionData;
				}

			void RestoreStationCapacity( BuildUnbuildObject buo )
				{
				( (IStation)buo.Initiator.Asset ).Qmax_m3h = (double)buo.OldActionData;
				}

			void RestoreStationPressure( BuildUnbuildObject buo )
				{
				( (IStation)buo.Initiator.Asset ).Pset_Pa = (double)buo.OldActionData;
				}

			void RestoreStationState( BuildUnbuildObject buo )
				{
				( (IStation)buo.Initiator.Asset ).State = (eStationState)buo.OldActionData;
				}

			void RestoreValveState( BuildUnbuildObject buo )
				{
				( (IValve)buo.Initiator.Asset ).State = (eValveState)buo.OldActionData;
				}

			void RemoveSplitPipeline( BuildUnbuildObject buo )
				{
				// Reverses AddOrRemoveSplitPipeline by swapping the halves back for Pipe0.
				if( buo.Initiator.ActionData != null )
					{
					var thisPsp = (Pipesplit)buo.Initiator.Asset;
					var container = thisPsp.Parent;
					container.Remove( thisPsp.Pipe2 );
					container.Remove( thisPsp.Pipe1 );
					container.Add( thisPsp.Pipe0 );
					}
				else
					{
					throw new NotImplementedException( "Cannot unbuild a pipesplit undo" );
					}
				}

			// Inverse of Build's case: an added station leaves Stations, and a removed one goes
			// back through Add with the index it already had.
			void AddOrRemoveStation( BuildUnbuildObject buo )
				{
				var station = (IStation)buo.Initiator.Asset;
				var container = station.Calc.Parent;
				if( buo.Initiator.ActionData != null )
					{
					container.Stations.Remove( station );
					}
				else
					{
					container.Add( station );
					}
				}

			// Inverse of Build's case for constructed pipelines, working directly on the
			// sub-grid's Pipelines list.
			void AddOrRemovePipeline( BuildUnbuildObject buo )
				{
				var pipeline = (IPipeline)buo.Initiator.Asset;
				if( buo.Initiator.ActionData != null )
					{
					buo.Initiator.Parent.Parent.Pipelines.Remove( pipeline );
					}
				else
					{
					buo.Initiator.Parent.Parent.Pipelines.Add( pipeline );
					}
				}

			void AddOrRemoveValveOrConsumer( BuildUnbuildObject buo )
				{
				var container = buo.Initiator.Parent.Parent;
				if( buo.Initiator.ActionData != null )
					{
					container.Remove( buo.Initiator.Asset );
					}
				else
					{
					container.Add( buo.Initiator.Asset );
					}
				}

			// The descriptor of the popped entry selects the reversal; ReInitialize returns early
			// because its handler rebuilds the stack itself.
			var topBuo = operationsGrid.BuildUnbuildStack.Pop();
			switch( topBuo.Initiator.Ad )
				{
				case eActionDescriptor.ByPass:
					RemoveByPass( topBuo );
					break;

				case eActionDescriptor.UndoByPass:
					RestoreBypassState( topBuo );
					break;

				case eActionDescriptor.SetConsumerDemand:
					RestoreConsumerDemand( topBuo );
					break;

				case eActionDescriptor.SetConsumerState:
					RestoreConsumerState( topBuo );
					break;

				case eActionDescriptor.ReInitialize:
					RestoreBuildUnbuildStack( operationsGrid, topBuo );
					return;

				case eActionDescriptor.GasBag:
					RemoveGasbag( topBuo );
					break;

				case eActionDescriptor.Leak:
					RemoveLeak( topBuo );
					break;

				case eActionDescriptor.ClosePipeline:
					RestorePipelineState( topBuo );
					break;

				case eActionDescriptor.SetProfileConsumerDemand:
					RestoreProfileConsumerDemand( topBuo );
					break;

				case eActionDescriptor.SetProfileConsumerState:
					RestoreProfileConsumerState( topBuo );
					break;

				case eActionDescriptor.SetStationCapacity:
					RestoreStationCapacity( topBuo );
					break;

				case eActionDescriptor.SetStationPressure:
					RestoreStationPressure( topBuo );
					break;

				case eActionDescriptor.SetStationState:
					RestoreStationState( topBuo );
					break;

				case eActionDescriptor.SetValveState:
					RestoreValveState( topBuo );
					break;

				case eActionDescriptor.SplitPipeline:
					RemoveSplitPipeline( topBuo );
					break;

				case eActionDescriptor.ConstructStation:
					AddOrRemoveStation( topBuo );
					break;

				case eActionDescriptor.ConstructPipeline:
					AddOrRemovePipeline( topBuo );
					break;

				case eActionDescriptor.ConstructValve:
				case eActionDescriptor.ConstructConsumer:
				case eActionDescriptor.ConstructProfileConsumer:
					AddOrRemoveValveOrConsumer( topBuo );
					break;

				// AbortOperation and unlisted descriptors need no reversal. Build applies nothing
				// for them but still pushes the entry.
				case eActionDescriptor.AbortOperation:
				default:
					break;
				}
			}

		/// <summary>
		/// Returns the object of type T nearest the action's position by Conversion.Distance_mm, or
		/// null when iol holds none. OrderBy is stable, so ties keep iol's order.
		/// </summary>
		internal static IIreneObject FindNearestAsset< T >( IWorkplanAction wa, IList< IIreneObject > iol ) where T : IIreneObject
			{
			return iol.Where( x => x is T ).OrderBy( x => Conversion.Distance_mm( x.Position, wa.Position ) ).FirstOrDefault();
			}

		/// <summary>
		/// Same search as the local helper in Build: a strict less-than test against a shrinking
		/// tolerance, bypass pipes excluded, and null when no pipeline is closer than tolerance_mm.
		/// </summary>
		internal static IPipeline FindNearestPipelineExcludeByPasses( IList< IPipeline > pipelines, GeoPointD pt, double tolerance_mm )
			{
			IPipeline pipeline = null;
			foreach( var iPipeline in pipelines.Where( p => p.Code != "*** ByPass ***" ) )
				{
				var distance_mm = Conversion.Distance_mm( iPipeline.Coordinates.NearestPoint( pt, out _ ), pt );

				if( distance_mm >= tolerance_mm ) continue;

				tolerance_mm = distance_mm;
				pipeline = iPipeline;
				}

			return pipeline;
			}
		}
	}
