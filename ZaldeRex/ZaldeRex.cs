/*
 * Declares the grid model as interfaces. A grid holds subgrids, gases, workplans, post-its and
 * gasbags. Each subgrid owns pipelines, stations, node and profile consumers and valves, plus the
 * materials, profiles, regulators and customer definitions they refer to. Computed values sit both
 * on each object's Calc property and in a subgrid result that maps objects to their results. The
 * CML namespace adds settings, pipe and station data, climate data, and per-pipe, per-station and
 * per-node outage results. Name suffixes such as _Pa, _m, _m3h, _kW and _Celsius mark the unit.
 */
using ZaldeRex.CML;
using ZaldeRex.Enums;
using ZaldeRex.Green;
using ZaldeRex.Model;
using ZaldeRex.Operations;
using System;
using System.Collections.Generic;

namespace ZaldeRex {

    /// <summary>
    /// Root of the model; the capacity options and the CML and Green settings sit here beside the
    /// subgrids rather than inside each one.
    /// </summary>
    public interface IGrid
	{
		IList<ISubGrid> SubGrids { get; set; }

		IList<IGas> Gases { get; set; }

		IList<IWorkplan> Workplans { get; set; }

		IList<IPostIt> PostIts { get; set; }

		IList<Gasbag> Gasbags { get; set; }

		ICapacityOptions CapacityOptions { get; set; }

		/// <summary>
		/// CML and Green each declare an ISettings and both namespaces are imported, so the
		/// unqualified name would be ambiguous; the full name picks the type. The same applies to
		/// the two IResults on ISubGrid.
		/// </summary>
		ZaldeRex.CML.ISettings CMLSettings { get; set; }

		ZaldeRex.Green.ISettings GreenSettings { get; set; }

		ILargeCustomerDefinition LCdefProfileConsumer { get; set; }

		/// <summary>
		/// Get-only, so callers push and pop on the grid's own stack; entries come off in reverse
		/// order of pushing, the most recent build or unbuild first.
		/// </summary>
		Stack<BuildUnbuildObject> BuildUnbuildStack { get; }

		IreneColor GetNextDefaultSubGridColor { get; }

		IGas GetSimilarGas(IGas gas);
	}

	public interface IGridError
	{
		GridErrorLevel Severity { get; set; }
		GeoPointD Position { get; set; }
		string Message { get; set; }
	}

	public interface IHeightNode : IIreneObject
	{
		double H_m { get; set; }
		IHeightNodeResult Calc { get; set; }
	}

	public interface IHeightNodeResult
	{
		ISubGrid Parent { get; set; }
	}

	/// <summary>
	/// Implemented, together with IIreneObject, by pipelines, stations, node consumers and valves,
	/// but not by profile consumers, post-its or height nodes.
	/// </summary>
	public interface IIndexable
	{
		int Idx { get; set; }
	}

	/// <summary>
	/// Common base of the placed objects; the generic Add and Remove on ISubGrid and ISubGridResult
	/// accept only types that implement it.
	/// </summary>
	public interface IIreneObject
	{
		ISubGrid Parent { get; set; }

		string Name { get; set; }

		string Code { get; set; }

		string NameOrCode { get; }

		GeoPointD Position { get; set; }
	}

	public interface ILargeCustomerDefinition
	{
		ISubGrid Parent { get; set; }

		int Idx { get; set; }

		string Name { get; set; }

		double Sfmax { get; set; }

		double Sfbase { get; set; }

		double Tmin_Celsius { get; set; }

		double Tmax_Celsius { get; set; }

		double Sf(double t_Celsius);
	}

	/// <summary>
	/// Inside namespace ZaldeRex this name binds to this interface, not to
	/// ZaldeRex.CML.IMainResult, because members of the enclosing namespace are found before types
	/// brought in by using directives; the same holds for IStationResult.
	/// </summary>
	public interface IMainResult
	{
		double P1_Pa { get; set; }
		double P2_Pa { get; set; }
		double Q_m3h { get; set; }
		double Speed_ms { get; set; }
		double dp2 { get; set; }

		TimeSpan DelayTime { get; set; }

		IMaterialDiameter OrigionalMaterialDiameter { get; set; }

		ePipelineState OrigionalPipelineState { get; set; }

		ISubGrid Parent { get; set; }
		knp Node1 { get; set; }
		knp Node2 { get; set; }
	}

	public interface IMaterialDiameter
	{
		string Name { get; set; }
		double Diameter_m { get; set; }
		double Roughness_m { get; set; }
		IMaterialFamily Family { get; set; }
		IMainDataType CMLdata { get; set; }
		int Idx { get; set; }
	}

	public interface IMaterialFamily
	{
		string Name { get; set; }
		int Idx { get; set; }
	}

	public interface INodeConsumer : IIreneObject, IIndexable
	{

		ILargeCustomerDefinition LargeCustomerDefinition { get; set; }

		double Q_m3h { get; set; }

		double E_kW { get; set; }

		INodeConsumerResult Calc { get; set; }

		bool IsSupplier { get; }

		bool IsConsumer { get; }
	}

	public interface INodeConsumerResult
	{
		double P_Pa { get; set; }
		double Q_m3h { get; set; }
		bool IsConnected { get; }
		ISubGrid Parent { get; set; }
		knp Node { get; set; }
	}

	public interface IPipeline : IIreneObject, IIndexable
	{
		int Year { get; set; }

		ePipelineState State { get; set; }

		double Length_m { get; set; }

		IMaterialDiameter Material { get; set; }

		IMaterialDiameter DesignMaterial { get; set; }

		IList<ISmallConsumer> SmallConsumers { get; set; }

		IList<GeoPointD> Coordinates { get; set; }

		GeoRectangleD Bounds { get; set; }

		IMainDataType CMLdata { get; set; }

		double Supply { get; set; }
		/// <summary>
		/// Each object carries its own result in Calc, while ISubGridResult keeps dictionaries from
		/// objects to results; nothing in these interfaces ties the two together.
		/// </summary>
		IMainResult Calc { get; set; }
	}

	public interface IPostIt : IIreneObject
	{
		DateTime TimeStamp { get; set; }

		string ShortText { get; set; }

		string FullText { get; set; }

		bool Visible { get; set; }
	}

	public interface IProfile
	{
		string Name { get; set; }

		ISubGrid Parent { get; set; }

		bool UseDays { get; set; }

		IList<IProfileDay> Days { get; }

		IList<IProfileDay> DayDefinitions { get; }

		IList<IProfileValue> ProfileValues { get; }

		double InverseFactor { get; }

		int HourCount { get; }

		int Idx { get; set; }

		/// <summary>
		/// Sf takes a moment and a Celsius temperature, unlike the definition and hour types, whose
		/// Sf takes the temperature alone.
		/// </summary>
		double Sf(DateTime dt, double t_Celsius);
	}

	public interface IProfileConsumer : IIreneObject
	{
		eConnectionState ConnectionState { get; set; }

		IProfile FlowProfile { get; set; }

		IProfile PressureProfile { get; set; }

		ILargeCustomerDefinition LargeCustomerDefinition { get; set; }

		/// <summary>
		/// Q_m3h has no setter here, unlike Qpeak_m3h, so callers can read the current flow but
		/// cannot assign it through this interface.
		/// </summary>
		double Q_m3h { get; }

		double Qpeak_m3h { get; set; }
		double Epeak_kW { get; set; }

		double Pmax_Pa { get; set; }

		/// <summary>
		/// State uses eStationState, so a profile consumer is open or closed, with all of that
		/// enum's aliases.
		/// </summary>
		eStationState State { get; set; }

		uint Sidx { get; set; }

		IProfileConsumerResult Calc { get; set; }

		bool IsSupplier { get; }

		bool IsConsumer { get; }

		double Qsyc_m3y {get;set;}

		DateTime Timestamp { get; set; }

		string PipelineId { get; set; }
	}

	public interface IProfileConsumerResult
	{

		double P_Pa { get; set; }

		double Q_m3h { get; set; }

		double TempMax_Celsius { get; set; }

		eGreenState State { get; set; }

		eGreenState ErrorState { get; set; }

		GeoPointD Connection { get; set; }

		bool AutoConnected { get; set; }

		bool IsConnected { get; }

		ISubGrid Parent { get; set; }

		knp Node { get; set; }

	}

	public interface IProfileDay
	{
		string Id { get; set; }

		IList<IProfileHour> Hours { get; }

		int Idx { get; set; }
	}

	public interface IProfileHour
	{
		int Hr { get; set; }

		double Sfmax { get; set; }

		double Sfbase { get; set; }

		double Tmin_Celsius { get; set; }

		double Tmax_Celsius { get; set; }

		double Sf(double t_Celsius);
	}

	public interface IProfileValue
	{
		double rer { get; set; }
		double tst { get; set; }
		double top { get; set; }

		DateTime dateUTC { get; set; }

		/// <summary>
		/// dateLET has no setter, so only dateUTC can be assigned.
		/// </summary>
		DateTime dateLET { get; }
	}

	public interface IRegulator
	{
		string Name { get; set; }

		double Accuracy { get; set; }
		double ValvePositionAccuracy { get; set; }
		double KG { get; set; }
		double NominalCapacity_m3h { get; set; }
		double NominalOutletPressure_Pa { get; set; }
		double NominalInletPressure_Pa { get; set; }

		/// <summary>
		/// Rows are double arrays whose length the interface does not fix; the list is get-only, so
		/// rows are added to the existing list.
		/// </summary>
		IList<double[]> ValvePositionFlowTable { get; }

		int Idx { get; set; }
	}

	public interface ISmallConsumer
	{
		ISmallCustomerDefinition SmallCustomerDefinition { get; set; }

		/// <summary>
		/// Count is a double, so fractional counts are representable.
		/// </summary>
		double Count { get; set; }

		ISmallConsumer Clone();
	}

	public interface ISmallCustomerDefinition
	{
		ISubGrid Parent { get; set; }

		int Idx { get; set; }

		string Name { get; set; }

		double Qmax_m3h { get; set; }

		double Qbase_m3h { get; set; }

		double Tmin_Celsius { get; set; }

		double Tmax_Celsius { get; set; }

		double Emax_kW { get; set; }
		double Ebase_kW { get; set; }

		/// <summary>
		/// Hourly demand profile of these customers; null when they have none.
		/// </summary>
		IProfile FlowProfile { get; set; }

		double Q(double t_Celsius);
	}

	public interface IStation : IIreneObject, IIndexable
	{

		double Pset_Pa { get; set; }

		IProfile PressureProfile { get; set; }

		double Pinnom_Pa { get; set; }

		eStationState State { get; set; }

		IRegulator Regulator { get; set; }

		double Vp_ref { get; set; }

		double Emax_kW { get; set; }

		double Emin_kW { get; set; }

		IStationDataType CMLdata { get; set; }

		IStationResult Calc { get; set; }

		double Qmax_m3h { get; set; }

		double Qmin_m3h { get; set; }

		bool IsCompressor { get; }

		bool IsStation { get; }
	}

	public interface IStationResult
	{
		double P_Pa { get; set; }

		double Q_m3h { get; set; }

		double Pin_Pa { get; set; }

		double TempMin_Celsius { get; set; }

		/// <summary>
		/// State, ErrorState and StationState use three different enums whose numbers mean
		/// different things: 1 is limitedMax in eStationLimited, inactive in eGreenState and closed
		/// in eStationState, so casting between them through int changes the meaning.
		/// </summary>
		eStationLimited State { get; set; }

		eGreenState ErrorState { get; set; }

		eStationState StationState { get; set; }

		double Qmax_m3h { get; set; }

		ISubGrid Parent { get; set; }
		knp Node { get; set; }
		knp NodeIn { get; set; }
		bool IsConnected { get; }
		double FeedCount { get; set; }

		/// <summary>
		/// FeedCount can be assigned directly or reset through this method.
		/// </summary>
		void ResetFeedCount();

	}

	public interface ISubGrid
	{
		/// <summary>
		/// Uid has no setter, so a subgrid's identity cannot be reassigned through this interface.
		/// </summary>
		Guid Uid { get; }

		IGrid Parent { get; set; }

		string NomPresId { get; set; }

		string Municipality { get; set; }

		string NomPresId_Municipality { get; }

		IreneColor Color { get; set; }

		DateTime Timestamp { get; set; }

		string Info { get; set; }

		GeoRectangleD Bounds { get; set; }

		double NominalPressure_Pa { get; set; }

		double MinimalPressure_Pa { get; set; }

		IGas Gas { get; set; }

		IClimateDataType Climate { get; }

		double CMLpmin_Pa { get; set; }

		double CMLpminmin_Pa { get; set; }

		double CMLfmin { get; set; }

		IList<IErrorCondition> ErrorConditions { get; }

		/// <summary>
		/// ActiveErrorCondition and ActiveYearTemperature are separately settable references;
		/// nothing in the interface ties them to members of ErrorConditions or YearTemperatures.
		/// </summary>
		IErrorCondition ActiveErrorCondition { get; set; }

		IList<IYearTemperatures> YearTemperatures { get; }

		IYearTemperatures ActiveYearTemperature { get; set; }

		IList<IMaterialDiameter> Materials { get; }

		IList<IMaterialFamily> Families { get; }

		IList<IProfile> PressureProfiles { get; }

		IList<IProfile> FlowProfiles { get; }

		IList<ILargeCustomerDefinition> LargeCustomerDefinitions { get; }

		IList<ISmallCustomerDefinition> SmallCustomerDefinitions { get; }

		IList<IHeightNode> HeightNodes { get; }

		IList<IRegulator> Regulators { get; }

		IList<IPipeline> Pipelines { get; }

		IList<IStation> Stations { get; }

		IList<INodeConsumer> Consumers { get; }

		IList<IProfileConsumer> ProfileConsumers { get; }

		IList<IValve> Valves { get; }

		/// <summary>
		/// T is inferred from the argument's static type, so passing a variable typed IStation
		/// calls this with T as IStation; only types implementing IIreneObject satisfy the
		/// constraint.
		/// </summary>
		void Add<T>(T item) where T : IIreneObject;

		void Remove<T>(T item) where T : IIreneObject;

		/// <summary>
		/// Removes a batch given as IList&lt;T&gt;; the overload above takes a single object.
		/// </summary>
		void Remove<T>(IList<T> items) where T : IIreneObject;

		ISubGridResult Result { get; set; }

		ZaldeRex.CML.IResults CMLResults { get; set; }

		ZaldeRex.Green.IResults GreenResults { get; set; }
	}

	/// <summary>
	/// Keys are the model objects themselves, so under the default comparer a lookup matches by the
	/// key's Equals and GetHashCode, which is reference identity unless the implementation
	/// overrides them.
	/// </summary>
	public interface ISubGridResult
	{
		DateTime TimeStamp { get; set; }

		string Comment { get; set; }

		IDictionary<IPipeline, IMainResult> MainResults { get; }

		IDictionary<IStation, IStationResult> StationResults { get; }

		IDictionary<IProfileConsumer, IProfileConsumerResult> ProfileConsumerResults { get; }

		IDictionary<INodeConsumer, INodeConsumerResult> NodeConsumerResults { get; }

		IDictionary<IPipeline, IMainResult> ValidMainResults(IList<IPipeline> pipelines);

		IDictionary<IStation, IStationResult> ValidStationResults(IList<IStation> stations);

		IDictionary<INodeConsumer, INodeConsumerResult> ValidConsumerResults(IList<INodeConsumer> consumers);

		IDictionary<IProfileConsumer, IProfileConsumerResult> ValidProfileConsumerResults(IList<IProfileConsumer> profileConsumers);

		IGrid Parent { get; set; }

		QuadTree Qtree { get; set; }

		IList<double[]> Buffers { get; }

		void Add<T>(T item) where T : IIreneObject;

		void Remove<T>(T item) where T : IIreneObject;

		void UpdateStationFeed();
	}

	public interface IValve : IIreneObject, IIndexable
	{
		eValveState State { get; set; }

		IValveResult Calc { get; set; }
	}

	public interface IValveResult
	{
		ISubGrid Parent { get; set; }
		knp Node { get; set; }
		knp NodeS { get; set; }
		double RotationAngle { get; set; }
	}

	/// <summary>
	/// EPSG28992 is the Amersfoort / RD New grid, which is why RD, Rd, RD_New, NLRD and Amersfoort
	/// all alias it, and EPSG3857 is Web Mercator; no alias points at EPSG28991. An unset field is
	/// WGS84 (0), not Unspecified (6).
	/// </summary>
	public enum eCoordinateSystem
	{
		WGS84,
		EPSG28991,
		EPSG28992,
		EPSG3857,

		// Further values the callers name.
		cartesian,
		Display,
		Unspecified,

		// The callers' names for the same values.
		RD = EPSG28992,
		Rd = EPSG28992,
		RD_New = EPSG28992,
		NLRD = EPSG28992,
		Amersfoort = EPSG28992,
		WGS84_Web_Mercator = EPSG3857,
		Cartesian = cartesian
	}

	public enum eGetLocation
	{
		none,
		leak,
		workplan,
		ireneobject,
		gasbag,
		bypassstart,
		bypassend
	}
}

namespace ZaldeRex.CML
{
	public interface IClimateDataType
	{
		string Id { get; set; }

		// Settings.
		double Tavg_Celsius { get; set; }
		/// <summary>
		/// A temperature difference of one kelvin equals one degree Celsius, so a Kelvin amplitude
		/// combines with Tavg_Celsius without the 273.15 offset that only absolute temperatures
		/// need.
		/// </summary>
		double Tamp_Kelvin { get; set; }

		TimeSpan Damp { get; set; }
		double Trms_Kelvin { get; set; }
		TimeSpan Drms { get; set; }
		double Tdig_Celsius { get; set; }
	}

	public interface IComponentDataType
	{
		string Id { get; set; }

		bool Used { get; set; }
		double FailOpen { get; set; }
		double FailClose { get; set; }
	}

	public interface IInspection
	{
		bool Functional { get; set; }
		int Start { get; set; }
		int Interval { get; set; }
	}

	public interface IMainDataType
	{
		double FailRate { get; set; }
		TimeSpan DownTime { get; set; }
		double LeakSize { get; set; }
	}

	public interface IMainResult
	{
		/// <summary>
		/// the Pipeline object
		/// </summary>
		IPipeline Idx { get; set; }

		/// <summary>
		/// mean number of days per year that the pipe is off-line
		/// </summary>
		double ML { get; set; }

		/// <summary>
		/// mean annual number of customers that will be taken off-line as a result of the rupture of the pipe
		/// </summary>
		double CML { get; set; }

		/// <summary>
		/// Substituted annual number of customers taken off-line as a result of the rupture of the pipe
		/// </summary>
		double Ncust1 { get; set; }

		/// <summary>
		/// real annual number of customers taken off-line as a result of the rupture of the pipe
		/// </summary>
		double Ncust2 { get; set; }

	}

	public interface INodeResult
	{
		GeoPointD Pos { get; set; }

		bool Second { get; set; }

		double Customers { get; set; }

		double MLc { get; set; }

		double MLs { get; set; }

		double MLm { get; set; }

		double MLt { get; }
	}

	public interface IResults
	{
		IList<INodeResult> Nodes { get; }

		/// <summary>
		/// Inside namespace ZaldeRex.CML these names bind to the CML IMainResult and
		/// IStationResult, not the grid-level ones, since the innermost namespace is searched
		/// first.
		/// </summary>
		IList<IMainResult> Mains { get; }

		IList<IStationResult> Stations { get; }
	}

	public interface ISettings
	{
		string Comments { get; set; }

		bool UseStations { get; set; }

		bool UseMains { get; set; }

		bool UseClimate { get; set; }

		bool UseDefaultStations { get; set; }

		bool UseDefaultMains { get; set; }

		bool UseDefaultClimate { get; set; }

		bool UseStationModel { get; set; }

		bool UseIterativeCutoff { get; set; }

		bool UseMainSampling { get; set; }

		bool UseTemperatureTails { get; set; }

		// expected MAIN diameter [m] and Lmin [m] to participate in cutoff.
		double Diameter_m { get; set; }

		// Lmin [m] to participate in cutoff.
		double Lmin_m { get; set; }

		// interval [m].
		double Linterval_m { get; set; }

		// Significant climatology weeks. Used when climatology is based on weeks
		int FirstWeek { get; set; }
		int LastWeek { get; set; }

		// Significant climatology temperatures in [C]
		double LowerTemperature_Celsius { get; set; }
		double UpperTemperature_Celsius { get; set; }

		// Number of climatology temperatures
		int TemperatureIntervals { get; set; }

		IMainDataType DefaultHighPressureMains { get; set; }

		IMainDataType DefaultLowPressureMains { get; set; }

		IStationDataType DefaultStations { get; set; }

		IClimateDataType DefaultClimate { get; set; }

		ICapacityOptions CapacitySettings { get; set; }
	}

	public interface IStationDataType
	{
		double FailRate { get; set; }
		TimeSpan DownTime { get; set; }
		/// <summary>
		/// Components is an array kept alongside eight named component properties; nothing in the
		/// interface ties the array's entries to Reg1 through Sa22.
		/// </summary>
		IComponentDataType[] Components { get; set; }

		IComponentDataType Reg1 { get; set; }

		IComponentDataType Mon1 { get; set; }

		IComponentDataType Sa11 { get; set; }

		IComponentDataType Sa12 { get; set; }

		IComponentDataType Reg2 { get; set; }

		IComponentDataType Mon2 { get; set; }

		IComponentDataType Sa21 { get; set; }

		IComponentDataType Sa22 { get; set; }

		IList<IInspection> Inspections { get; }
	}

	public interface IStationResult
	{
		/// <summary>
		/// Idx holds the station reference itself, typed IStation, as the CML IMainResult does for
		/// pipelines.
		/// </summary>
		IStation Idx { get; set; }

		// mean time the station is of line
		double ML { get; set; }

		// downtime of the station for customers
		double CML { get; set; }
	}
}
