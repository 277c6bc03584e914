/*
 * Holds one circuit of a gas network: its pressures, gas, climate, definition lists (materials,
 * profiles, customer definitions, regulators), asset lists (pipelines, stations, consumers,
 * valves, height nodes), Green+ inputs and three result objects, all raising change notifications
 * through SetProperty. Assets enter through Add, which sets their Parent, files them by interface
 * and lazily builds the SubGridResult that mirrors them; Remove undoes the filing. DeepClone
 * copies the whole sub-grid in a fixed order: definitions first, recording each clone in a
 * SubGridDictionaries, then assets that look those clones up, then results that look up the cloned
 * assets. Index helpers return the next index after the current maximum, and ReindexAllAssetsAsync
 * renumbers four asset lists from 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Solrifen.Sac.Ifgaz.Core;
using ZaldeRex.CML;
using ZaldeRex.Green;
using ZaldeRex.Model;
using Serilog;

namespace ZaldeRex
{
    /// <summary>
    /// SubGrid is the use-case specific definition of a circuit in the real distribution-gas-network. A SubGrid can only be created inside a Grid (usually inside Project)
    /// </summary>
    public class SubGrid : NotifyPropertyChanges, ISubGrid
    {
        #region "Constructors"
        /// <summary>
        /// Each new sub-grid gets a fresh Guid; DeepClone later copies this Guid into the clone, so
        /// a clone and its source share the same Uid.
        /// </summary>
        public SubGrid()
        {
            _uid = Guid.NewGuid();
        }
        #endregion

        #region "Methods for GUI"
        /// <summary>
        /// Raised by the Color setter only when SetProperty reports that the value changed; it
        /// carries no arguments, so handlers read Color themselves.
        /// </summary>
        public event Action ColorChanged;
        #endregion
        #region "Properties"

        #region "Grid definitions"
        /// <summary>
        /// Set directly by DeepClone and DeepClonePropertiesAndDefinitions, so assigning it there
        /// raises no property notification.
        /// </summary>
        private IGrid _parent = null;

        private Guid _uid;
        private string _nomPresId;
        private string _municipality;
        private DateTime _timestamp;
        private string _info;
        /// <summary>
        /// Starts as an empty rectangle in EPSG:3857 rather than null.
        /// </summary>
        GeoRectangleD _bounds = GeoRectangleD.CreateEmptyRect(eCoordinateSystem.EPSG3857);
        private double _nominalPressure_Pa;
        private double _minimalPressure_Pa;
        /// <summary>
        /// Not copied by DeepClone; the clone instead gets the gas with the same Idx from the
        /// dictionary passed in.
        /// </summary>
        private IGas _gas;
        private double _cMLpmin_Pa;
        private double _cMLpminmin_Pa;
        private double _cMLfmin;
        private Model.IreneColor _color = new Model.IreneColorBuilder().UseGreen().Build();
        /// <summary>
        /// DeepCloneClimate casts this to the concrete CML.CML.ClimateDataType, so whatever is
        /// assigned here must be of that type for cloning to work.
        /// </summary>
        private CML.IClimateDataType _climate = new CML.ClimateDataTypeBuilder().UseDefaults().Build();

        /// <summary>
        /// ActiveErrorCondition and ActiveYearTemperature read these lists with SingleOrDefault,
        /// which throws if more than one item in a list is Active.
        /// </summary>
        private IList<Green.IErrorCondition> _errorConditions = new ObservableCollection<Green.IErrorCondition>();
        private IList<Green.IYearTemperatures> _yearTemperatures = new ObservableCollection<Green.IYearTemperatures>();
        #endregion

        #region "Object collections"
        /// <summary>
        /// All lists start as ObservableCollection instances; DeepClone replaces them with new
        /// ones, and its Cast loops require the items to be the concrete model classes named there.
        /// </summary>
        private IList<IMaterialDiameter> _materials = new ObservableCollection<IMaterialDiameter>();
        private IList<IMaterialFamily> _families = new ObservableCollection<IMaterialFamily>();
        private IList<IProfile> _pressureProfiles = new ObservableCollection<IProfile>();
        private IList<IProfile> _flowProfiles = new ObservableCollection<IProfile>();
        private IList<ILargeCustomerDefinition> _largeCustomerDefinitions = new ObservableCollection<ILargeCustomerDefinition>();
        private IList<ISmallCustomerDefinition> _smallCustomerDefinitions = new ObservableCollection<ISmallCustomerDefinition>();
        private IList<IRegulator> _regulators = new ObservableCollection<IRegulator>();
        private IList<IPipeline> _pipelines = new ObservableCollection<IPipeline>();
        private IList<IStation> _stations = new ObservableCollection<IStation>();
        private IList<INodeConsumer> _consumers = new ObservableCollection<INodeConsumer>();
        private IList<IProfileConsumer> _profileConsumers = new ObservableCollection<IProfileConsumer>();
        private IList<IValve> _valves = new ObservableCollection<IValve>();
        private IList<IHeightNode> _heightNodes = new ObservableCollection<IHeightNode>();
        #endregion

        #region "Results"
        /// <summary>
        /// Created on the first Add when null, or by CreateSubGridResult; Remove skips the result
        /// step while it is null.
        /// </summary>
        private ISubGridResult _result = null;
        private CML.IResults _cMLResults = null;
        private Green.IResults _greenResults = null;
        #endregion

        #endregion

        #region "Deep clone"
        /// <summary>
        /// The order of steps matters: DeepCloneDefinitions fills the dictionaries that
        /// DeepCloneAssets uses to point cloned assets at cloned materials, profiles and customer
        /// definitions, and DeepCloneResults needs the asset dictionaries filled by
        /// DeepCloneAssets. gasDict must contain the source gas Idx, otherwise the clone's Gas ends
        /// up null.
        /// </summary>
        public ISubGrid DeepClone(IGrid parent, IDictionary<int, IGas> gasDict)
        {
            // Collects clone lookups by Idx (profile consumers by Code) as each group is cloned;
            // it lives only for this call.
            SubGridDictionaries subGridCloneDictionaries = new SubGridDictionaries();

            // Every field is copied shallowly here, list references and results included; the
            // following steps replace each reference that needs a separate copy.
            SubGrid cloneOfSubGrid = (SubGrid)this.MemberwiseClone();

            // MemberwiseClone already copied the Guid; this keeps the source's identity on the
            // clone rather than a new one.
            cloneOfSubGrid._uid = Uid;
            cloneOfSubGrid._parent = parent;
            // The cloned assets go through Add, which would otherwise put them into this
            // sub-grid's result; the clone gets its own result from DeepCloneResults.
            cloneOfSubGrid._result = null;

            DeepCloneColor(cloneOfSubGrid);
            SetCloneGas(cloneOfSubGrid, gasDict);

            DeepCloneClimate(cloneOfSubGrid);
            DeepCloneDefinitions(cloneOfSubGrid, subGridCloneDictionaries);
            DeepCloneAssets(cloneOfSubGrid, subGridCloneDictionaries);

            DeepCloneDataForGreenPlus(cloneOfSubGrid);
            DeepCloneResults(cloneOfSubGrid, subGridCloneDictionaries);

            return cloneOfSubGrid;
        }

        /// <summary>
        /// Copies colour, climate, definitions and Green+ data from this sub-grid into an existing
        /// target and gives it this sub-grid's parent. Gas, assets and results of the target are
        /// left as they are, and the dictionaries filled by DeepCloneDefinitions are dropped at
        /// return. Returns the same object it was given.
        /// </summary>
        public ISubGrid DeepClonePropertiesAndDefinitions(SubGrid cloneOfSubGrid)
        {
            SubGridDictionaries subGridCloneDictionaries = new SubGridDictionaries();

            cloneOfSubGrid._parent = _parent;

            DeepCloneColor(cloneOfSubGrid);
            DeepCloneClimate(cloneOfSubGrid);
            DeepCloneDefinitions(cloneOfSubGrid, subGridCloneDictionaries);
            DeepCloneDataForGreenPlus(cloneOfSubGrid);

            return cloneOfSubGrid;
        }

        private void DeepCloneColor(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid._color = _color.DeepClone();
        }

        private void SetCloneGas(SubGrid cloneOfSubGrid, IDictionary<int, IGas> gasDict)
        {
            // Requires _gas to be set. If gasDict has no entry for its Idx, TryGetValue writes
            // null into the clone's gas field.
            gasDict.TryGetValue(_gas.Idx, out cloneOfSubGrid._gas);
        }

        private void DeepCloneClimate(SubGrid cloneOfSubGrid)
        {
            // Any IClimateDataType other than the concrete CML.CML.ClimateDataType makes this cast
            // throw InvalidCastException.
            cloneOfSubGrid._climate = ((CML.CML.ClimateDataType)_climate).DeepClone();
        }

        /// <summary>
        /// Families are cloned before materials because each diameter clone receives the family
        /// dictionary to reach its cloned family. Each dictionary is built right after its group so
        /// it is ready for the groups cloned after it; ToDictionary throws ArgumentException if two
        /// items in a group share an Idx.
        /// </summary>
        private void DeepCloneDefinitions(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDictionaries)
        {
            DeepCloneMaterialFamilies(cloneOfSubGrid);
            subGridCloneDictionaries.MaterialFamiliesDict = cloneOfSubGrid.Families.ToDictionary(f => f.Idx);
            DeepCloneMaterialDiameters(cloneOfSubGrid, subGridCloneDictionaries.MaterialFamiliesDict);
            subGridCloneDictionaries.MaterialsDict = cloneOfSubGrid.Materials.ToDictionary(f => f.Idx);

            DeepClonePressureProfiles(cloneOfSubGrid);
            subGridCloneDictionaries.PressureProfileDict = cloneOfSubGrid.PressureProfiles.ToDictionary(f => f.Idx);
            DeepCloneFlowProfiles(cloneOfSubGrid);
            subGridCloneDictionaries.FlowProfileDict = cloneOfSubGrid.FlowProfiles.ToDictionary(f => f.Idx);

            DeepCloneLargeCustomerDefinitions(cloneOfSubGrid);
            subGridCloneDictionaries.LargeCustomerDict = cloneOfSubGrid.LargeCustomerDefinitions.ToDictionary(f => f.Idx);
            DeepCloneSmallCustomerDefinitions(cloneOfSubGrid);
            subGridCloneDictionaries.SmallCustomerDict = cloneOfSubGrid.SmallCustomerDefinitions.ToDictionary(f => f.Idx);

            DeepCloneRegulators(cloneOfSubGrid);
            subGridCloneDictionaries.RegulatorDict = cloneOfSubGrid.Regulators.ToDictionary(f => f.Idx);
        }

        private void DeepCloneAssets(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDictionaries)
        {
            // Height nodes, pipelines, stations, consumers, profile consumers and valves are
            // cloned through cloneOfSubGrid.Add, which sets each clone's Parent to the clone and,
            // since _result was cleared, builds a fresh SubGridResult on the first Add.
            DeepCloneHeighthNodes(cloneOfSubGrid);

            DeepClonePipelinesWithoutResults(cloneOfSubGrid, subGridCloneDictionaries);
            subGridCloneDictionaries.PipelineDict = cloneOfSubGrid.Pipelines.ToDictionary(f => f.Idx);
            DeepCloneStationsWithoutResults(cloneOfSubGrid, subGridCloneDictionaries);
            subGridCloneDictionaries.StationDict = cloneOfSubGrid.Stations.ToDictionary(f => f.Idx);

            DeepCloneConsumersWithoutResults(cloneOfSubGrid, subGridCloneDictionaries);
            subGridCloneDictionaries.NodeConsumerDict = cloneOfSubGrid.Consumers.ToDictionary(f => f.Idx);
            DeepCloneProfileConsumersWithoutResults(cloneOfSubGrid, subGridCloneDictionaries);
            // Profile consumers are keyed by Code, not Idx, so two with the same Code make
            // ToDictionary throw.
            subGridCloneDictionaries.ProfileConsumerDict = cloneOfSubGrid.ProfileConsumers.ToDictionary(f => f.Code);

            DeepCloneValves(cloneOfSubGrid);
            subGridCloneDictionaries.ValveDict = cloneOfSubGrid.Valves.ToDictionary(f => f.Idx);
        }

        /// <summary>
        /// Error conditions and year temperatures go straight into their lists, so unlike assets
        /// they do not pass through Add and never enter Result.
        /// </summary>
        private void DeepCloneDataForGreenPlus(SubGrid cloneOfSubGrid)
        {
            DeepCloneErrorConditions(cloneOfSubGrid);
            DeepCloneYearTemperatures(cloneOfSubGrid);
        }

        /// <summary>
        /// Each step replaces the clone's result only when the source has one. If the source Result
        /// is null, the clone keeps the SubGridResult that the Add calls in DeepCloneAssets
        /// created, or stays null when there were no assets.
        /// </summary>
        private void DeepCloneResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDict)
        {
            DeepCloneSubGridResult(cloneOfSubGrid, subGridCloneDict);
            DeepCloneCMLResults(cloneOfSubGrid, subGridCloneDict);
            DeepCloneGreenResults(cloneOfSubGrid, subGridCloneDict);
        }

        private void DeepCloneMaterialFamilies(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.Families = new ObservableCollection<IMaterialFamily>();
            // Cast throws InvalidCastException if any family is not a MaterialFamily; the same
            // holds for the concrete types cast in every other clone loop below.
            foreach (MaterialFamily f in Families.Cast<MaterialFamily>())
            {
                cloneOfSubGrid.Families.Add(f.DeepClone());
            }
        }

        private void DeepCloneMaterialDiameters(SubGrid cloneOfSubGrid, IDictionary<int, IMaterialFamily> famDict)
        {
            cloneOfSubGrid.Materials = new ObservableCollection<IMaterialDiameter>();
            foreach (MaterialDiameter d in Materials.Cast<MaterialDiameter>())
            {
                cloneOfSubGrid.Materials.Add(d.DeepClone(famDict));
            }
        }

        private void DeepClonePressureProfiles(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.PressureProfiles = new ObservableCollection<IProfile>();
            // The clone itself is passed to each profile, unlike families and regulators, which
            // are cloned without it.
            foreach (Profile p in PressureProfiles.Cast<Profile>())
            {
                cloneOfSubGrid.PressureProfiles.Add(p.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneFlowProfiles(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.FlowProfiles = new ObservableCollection<IProfile>();
            foreach (Profile p in FlowProfiles.Cast<Profile>())
            {
                cloneOfSubGrid.FlowProfiles.Add(p.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneLargeCustomerDefinitions(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.LargeCustomerDefinitions = new ObservableCollection<ILargeCustomerDefinition>();
            foreach (LargeCustomerDefinition p in LargeCustomerDefinitions.Cast<LargeCustomerDefinition>())
            {
                cloneOfSubGrid.LargeCustomerDefinitions.Add(p.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneSmallCustomerDefinitions(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.SmallCustomerDefinitions = new ObservableCollection<ISmallCustomerDefinition>();
            foreach (SmallCustomerDefinition p in SmallCustomerDefinitions.Cast<SmallCustomerDefinition>())
            {
                cloneOfSubGrid.SmallCustomerDefinitions.Add(p.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneRegulators(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.Regulators = new ObservableCollection<IRegulator>();
            foreach (Regulator r in Regulators.Cast<Regulator>())
            {
                cloneOfSubGrid.Regulators.Add(r.DeepClone());
            }
        }

        private void DeepClonePipelinesWithoutResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridDictionaries)
        {
            // The list is replaced first so that Add appends the clones to a fresh list and not to
            // the list MemberwiseClone left shared with the source.
            cloneOfSubGrid.Pipelines = new ObservableCollection<IPipeline>();
            foreach (Pipeline pip in Pipelines.Cast<Pipeline>())
            {
                cloneOfSubGrid.Add(pip.DeepCloneWithoutResult(subGridDictionaries));
            }
        }

        private void DeepCloneStationsWithoutResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridDictionaries)
        {
            cloneOfSubGrid.Stations = new ObservableCollection<IStation>();
            foreach (Station sta in Stations.Cast<Station>())
            {
                cloneOfSubGrid.Add(sta.DeepCloneWithoutResults(cloneOfSubGrid, subGridDictionaries));
            }
        }

        private void DeepCloneConsumersWithoutResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDictionaries)
        {
            cloneOfSubGrid.Consumers = new ObservableCollection<INodeConsumer>();
            foreach (Consumer cons in Consumers.Cast<Consumer>())
            {
                cloneOfSubGrid.Add(cons.DeepCloneWithoutResults(subGridCloneDictionaries));
            }
        }

        private void DeepCloneProfileConsumersWithoutResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDictionaries)
        {
            cloneOfSubGrid.ProfileConsumers = new ObservableCollection<IProfileConsumer>();
            foreach (ProfileConsumer prof in ProfileConsumers.Cast<ProfileConsumer>())
            {
                cloneOfSubGrid.Add(prof.DeepCloneWithoutResults(subGridCloneDictionaries));
            }
        }

        private void DeepCloneValves(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.Valves = new ObservableCollection<IValve>();
            foreach (Valve v in Valves.Cast<Valve>())
            {
                // Valves and height nodes also pass through Add and Result.Add, though
                // CreateSubGridResult builds no map for them.
                cloneOfSubGrid.Add(v.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneHeighthNodes(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.HeightNodes = new ObservableCollection<IHeightNode>();
            foreach (HeightNode hNode in HeightNodes.Cast<HeightNode>())
            {
                cloneOfSubGrid.Add(hNode.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneErrorConditions(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.ErrorConditions = new ObservableCollection<Green.IErrorCondition>();
            foreach (Green.Green.ErrorCondition errCond in ErrorConditions.Cast<Green.Green.ErrorCondition>())
            {
                cloneOfSubGrid.ErrorConditions.Add(errCond.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneYearTemperatures(SubGrid cloneOfSubGrid)
        {
            cloneOfSubGrid.YearTemperatures = new ObservableCollection<Green.IYearTemperatures>();
            foreach (Green.Green.YearTemperatures yearTemp in YearTemperatures.Cast<Green.Green.YearTemperatures>())
            {
                cloneOfSubGrid.YearTemperatures.Add(yearTemp.DeepClone(cloneOfSubGrid));
            }
        }

        private void DeepCloneSubGridResult(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDict)
        {
            if (Result != null)
                cloneOfSubGrid.Result = ((SubGridResult)Result).DeepClone(cloneOfSubGrid, subGridCloneDict);
        }

        private void DeepCloneCMLResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDict)
        {
            if (CMLResults != null)
                cloneOfSubGrid.CMLResults = ((CML.CML.Results)CMLResults).DeepClone(subGridCloneDict);
        }

        private void DeepCloneGreenResults(SubGrid cloneOfSubGrid, SubGridDictionaries subGridCloneDict)
        {
            if (GreenResults != null)
                cloneOfSubGrid.GreenResults = ((Green.Green.Results)GreenResults).DeepClone(cloneOfSubGrid, subGridCloneDict);
        }
        #endregion

        #region "public properties"
        public Guid Uid => _uid;

        public IGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        public string NomPresId { get => _nomPresId; set => SetProperty(ref _nomPresId, value); }
        public string Municipality { get => _municipality; set => SetProperty(ref _municipality, value); }
        /// <summary>
        /// A space is inserted only when both parts are non-blank: "A1" and "Town" give "A1 Town",
        /// "A1" with null gives "A1", and null with "Town" gives "Town".
        /// </summary>
        public string NomPresId_Municipality => NomPresId + ((string.IsNullOrWhiteSpace(NomPresId) || string.IsNullOrWhiteSpace(Municipality)) ? "" : " " ) + Municipality;

        public Model.IreneColor Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    ColorChanged?.Invoke();
                }
            }
        }

        public DateTime Timestamp { get => _timestamp; set => SetProperty(ref _timestamp, value); }
        public string Info { get => _info; set => SetProperty(ref _info, value); }
        public GeoRectangleD Bounds { get => _bounds; set => SetProperty(ref _bounds, value); }
        public double NominalPressure_Pa { get => _nominalPressure_Pa; set => SetProperty(ref _nominalPressure_Pa, value); }
        public double MinimalPressure_Pa { get => _minimalPressure_Pa; set => SetProperty(ref _minimalPressure_Pa, value); }

        public IGas Gas { get => _gas; set => SetProperty(ref _gas, value); }
        public CML.IClimateDataType Climate { get => _climate; set => SetProperty(ref _climate, value); }

        public double CMLpmin_Pa { get => _cMLpmin_Pa; set => SetProperty(ref _cMLpmin_Pa, value); }
        public double CMLpminmin_Pa { get => _cMLpminmin_Pa; set => SetProperty(ref _cMLpminmin_Pa, value); }
        public double CMLfmin { get => _cMLfmin; set => SetProperty(ref _cMLfmin, value); }

        #region "Object collections"
        /// <summary>
        /// Replacing a list through these setters raises a property change; Add, Remove and the
        /// index helpers then work on whatever list was set last.
        /// </summary>
        public IList<IMaterialDiameter> Materials { get => _materials; set => SetProperty(ref _materials, value); }
        public IList<IMaterialFamily> Families { get => _families; set => SetProperty(ref _families, value); }
        public IList<IProfile> PressureProfiles { get => _pressureProfiles; set => SetProperty(ref _pressureProfiles, value); }
        public IList<IProfile> FlowProfiles { get => _flowProfiles; set => SetProperty(ref _flowProfiles, value); }
        public IList<ILargeCustomerDefinition> LargeCustomerDefinitions { get => _largeCustomerDefinitions; set => SetProperty(ref _largeCustomerDefinitions, value); }
        public IList<ISmallCustomerDefinition> SmallCustomerDefinitions { get => _smallCustomerDefinitions; set => SetProperty(ref _smallCustomerDefinitions, value); }
        public IList<IRegulator> Regulators { get => _regulators; set => SetProperty(ref _regulators, value); }
        public IList<IPipeline> Pipelines { get => _pipelines; set => SetProperty(ref _pipelines, value); }
        public IList<IStation> Stations { get => _stations; set => SetProperty(ref _stations, value); }
        public IList<INodeConsumer> Consumers { get => _consumers; set => SetProperty(ref _consumers, value); }
        public IList<IProfileConsumer> ProfileConsumers { get => _profileConsumers; set => SetProperty(ref _profileConsumers, value); }
        public IList<IValve> Valves { get => _valves; set => SetProperty(ref _valves, value); }
        public IList<IHeightNode> HeightNodes { get => _heightNodes; set => SetProperty(ref _heightNodes, value); }
        #endregion

        /// <summary>
        /// Setting this to null makes the next Add rebuild it from the current lists through
        /// CreateSubGridResult.
        /// </summary>
        public ISubGridResult Result { get => _result; set => SetProperty(ref _result, value); }
        public CML.IResults CMLResults { get => _cMLResults; set => SetProperty(ref _cMLResults, value); }
        public Green.IResults GreenResults { get => _greenResults; set => SetProperty(ref _greenResults, value); }

        /// <summary>
        /// These three are plain auto-properties without change notification; MemberwiseClone
        /// copies them to clones unchanged.
        /// </summary>
        public string CapacityHash { get; set; }

        public string GreenHash { get; set; }

        public string CMLHash { get; set; }
        #endregion

        #region "methods"

        #region "Asset Manipulations"
        /// <summary>
        /// Sets the item's Parent, then files it in the first list whose interface it implements,
        /// tested in the order pipeline, station, node consumer, profile consumer, valve, height
        /// node. An item matching none is put in no list but still gets the parent and goes to
        /// Result. When Result is null it is built from the lists, which already hold the new item
        /// at that point, before Result.Add runs. No index is assigned here.
        /// </summary>
        public void Add<T>(T item) where T : IIreneObject
        {
            item.Parent = this;
            if (item is IPipeline pipeline)
            {
                Pipelines.Add(pipeline);
            }
            else if (item is IStation station)
            {
                Stations.Add(station);
            }
            else if (item is INodeConsumer nodeConsumer)
            {
                Consumers.Add(nodeConsumer);
            }
            else if (item is IProfileConsumer profileConsumer)
            {
                ProfileConsumers.Add(profileConsumer);
            }
            else if (item is IValve valve)
            {
                Valves.Add(valve);
            }
            else if (item is IHeightNode heightNode)
            {
                HeightNodes.Add(heightNode);
            }
            if (Result == null)
            {
                CreateSubGridResult();
            }
            Result.Add(item);
        }

        /// <summary>
        /// Gives the pipeline the next index before adding it; unlike Add it neither sets Parent
        /// nor touches Result.
        /// </summary>
        private void AddPipeline(IPipeline pipeline)
        {
            pipeline.Idx = GetNextPipelineIdx();
            Pipelines.Add(pipeline);
        }

        // The methods that return MaxIdx or NextIdx are here, because their computation doesn't have to be uselessly repeated unless it is necessary
        public int GetMaxPipelineIdx()
        {
            // An empty list yields 0, so the matching GetNext helper starts at 1; otherwise the
            // maximum is used, e.g. indices 2, 5 and 9 give 9 and next 10. Gaps below the maximum
            // are not reused. The same holds for the Max/Next pairs below.
            if (!Pipelines.Any())
            {
                return 0;
            }
            return Pipelines.Max(p => p.Idx);
        }
        public int GetNextPipelineIdx() => GetMaxPipelineIdx() + 1;

        public int GetMaxStationIdx()
        {
            if (!Stations.Any())
            {
                return 0;
            }
            return Stations.Max(v => v.Idx);
        }
        public int GetNextStationIdx() => GetMaxStationIdx() + 1;

        public int GetMaxValveIdx()
        {
            if (!Valves.Any())
            {
                return 0;
            }
            return Valves.Max(v => v.Idx);
        }
        public int GetNextValveIdx() => GetMaxValveIdx() + 1;

        public int GetMaxNodeConsumerIdx()
        {
            if (!Consumers.Any())
            {
                return 0;
            }
            return Consumers.Max(v => v.Idx);
        }
        public int GetNextNodeConsumerIdx() => GetMaxNodeConsumerIdx() + 1;

        public int GetMaxYearTemperatureIdx()
        {
            if (!YearTemperatures.Any())
            {
                return 0;
            }
            // Each item is cast to the concrete Green.Green.YearTemperatures to read Idx, so any
            // other implementation throws InvalidCastException.
            return YearTemperatures.Max(item => ((Green.Green.YearTemperatures)item).Idx);
        }
        public int GetNextYearTemperatureIdx() => GetMaxYearTemperatureIdx() + 1;

        public int GetMaxLargeCustomerDefinitionIdx()
        {
            if (!LargeCustomerDefinitions.Any())
            {
                return 0;
            }
            return LargeCustomerDefinitions.Max(item => item.Idx);
        }
        public int GetNextLargeCustomerDefinitionIdx() => GetMaxLargeCustomerDefinitionIdx() + 1;

        /// <summary>
        /// Returns 1 for an empty list directly instead of going through a Max helper; e.g. indices
        /// 1 and 4 give 5.
        /// </summary>
        public int GetNextMaterialDiameterIdx()
        {
            if (!Materials.Any())
            {
                return 1;
            }
            return Materials.Max(m => m.Idx) + 1;
        }
        public int GetNextMaterialFamilyIdx()
        {
            if (!Families.Any())
            {
                return 1;
            }
            return Families.Max(m => m.Idx) + 1;
        }

        public int GetNextFlowProfileIdx()
        {
            if (!FlowProfiles.Any())
            {
                return 1;
            }
            return FlowProfiles.Max(x => x.Idx) + 1;
        }

        public int GetNextPressureProfileIdx()
        {
            if (!PressureProfiles.Any())
            {
                return 1;
            }
            return PressureProfiles.Max(x => x.Idx) + 1;
        }

        public int GetNextRegulatorIdx()
        {
            if (!Regulators.Any())
            {
                return 1;
            }
            return Regulators.Max(item => item.Idx) + 1;
        }

        public int GetNextSmallCustomerDefinitionIdx()
        {
            if (!SmallCustomerDefinitions.Any())
            {
                return 1;
            }
            return SmallCustomerDefinitions.Max(item => item.Idx) + 1;
        }

        /// <summary>
        /// Method for reindexing all assets: pipelines, stations, consumers, and valves within the SubGrid
        /// </summary>
        public async Task ReindexAllAssetsAsync()
        {
            // Starts one thread-pool task per list, each writing indices only in its own list.
            // ProfileConsumers, HeightNodes and all definition lists keep their indices. The four
            // lists must not be changed elsewhere while this runs, since each task enumerates its
            // list.
            List<Task> tasks = new List<Task>
            {
                Task.Run(() => Reindex(Pipelines)),
                Task.Run(() => Reindex(Stations)),
                Task.Run(() => Reindex(Consumers)),
                Task.Run(() => Reindex(Valves))
            };
            try
            {
                // ConfigureAwait(false) lets the rest of the method resume on any thread rather
                // than the caller's context.
                await Task.WhenAll(tasks).ConfigureAwait(false);
            }
            catch (AggregateException ae)
            {
                foreach (Exception innerException in ae.InnerExceptions)
                {
                    Log.Error(innerException, "Error in one of the tasks during ReindexAllAssetsAsync");
                }
            }
        }
        /// <summary>
        /// Help method for reindexing individual types (Pipeline, Station, Consumer, Valve) within the SubGrid
        /// </summary>
        private static void Reindex<T>(IEnumerable<T> items) where T : IIndexable
        {
            // Numbers items 1, 2, 3 and so on in list order, so a list of n items ends with 1..n
            // and its GetNext helper returns n + 1. Earlier indices are overwritten, so any Idx
            // stored elsewhere no longer matches.
            int idx = 1;
            foreach (T item in items)
            {
                item.Idx = idx++;
            }
        }


        /// <summary>
        /// Uses the same interface order as Add. An item missing from its list leaves the list
        /// unchanged, and the item's Parent is not cleared.
        /// </summary>
        public void Remove<T>(T item) where T : IIreneObject
        {
            if (item is IPipeline pipeline)
            {
                Pipelines.Remove(pipeline);
            }
            else if (item is IStation station)
            {
                Stations.Remove(station);
            }
            else if (item is INodeConsumer nodeConsumer)
            {
                Consumers.Remove(nodeConsumer);
            }
            else if (item is IProfileConsumer profileConsumer)
            {
                ProfileConsumers.Remove(profileConsumer);
            }
            else if (item is IValve valve)
            {
                Valves.Remove(valve);
            }
            else if (item is IHeightNode heightNode)
            {
                HeightNodes.Remove(heightNode);
            }

            Result?.Remove(item);
        }

        /// <summary>
        /// items must not be one of this sub-grid's own lists: each Remove changes that list while
        /// the foreach enumerates it, and ObservableCollection then throws
        /// InvalidOperationException.
        /// </summary>
        public void Remove<T>(IList<T> items) where T : IIreneObject
        {
            foreach (T item in items)
            {
                Remove(item);
            }
        }

        #endregion

        /// <summary>
        /// Replaces Result with a snapshot mapping each pipeline, station, node consumer and
        /// profile consumer to its Calc object; valves and height nodes get no map. The result's
        /// Parent is the grid above this sub-grid, not the sub-grid itself. An asset listed twice
        /// makes ToDictionary throw ArgumentException.
        /// </summary>
        public ISubGridResult CreateSubGridResult() => Result = new SubGridResult()
        {
            Parent = Parent,
            MainResults = Pipelines.ToDictionary(x => x, x => x.Calc),
            StationResults = Stations.ToDictionary(x => x, x => x.Calc),
            NodeConsumerResults = Consumers.ToDictionary(x => x, x => x.Calc),
            ProfileConsumerResults = ProfileConsumers.ToDictionary(x => x, x => x.Calc),
        };

        #region Methods for Green+ calculation

        public IList<Green.IErrorCondition> ErrorConditions { get => _errorConditions; set => SetProperty(ref _errorConditions, value); }
        /// <summary>
        /// The getter returns null when none is active and throws InvalidOperationException when
        /// several are. The setter marks the given item active by reference and every other one
        /// inactive; null or an item not in the list leaves all inactive.
        /// </summary>
        public Green.IErrorCondition ActiveErrorCondition { get => ErrorConditions.SingleOrDefault(x => x.Active); set { foreach (var item in ErrorConditions) { item.Active = value == item; } } }

        public IList<Green.IYearTemperatures> YearTemperatures { get => _yearTemperatures; set => SetProperty(ref _yearTemperatures, value); }
        /// <summary>
        /// Same rules as ActiveErrorCondition, applied to the year temperature list.
        /// </summary>
        public Green.IYearTemperatures ActiveYearTemperature { get => YearTemperatures.SingleOrDefault(x => x.Active); set { foreach (var item in YearTemperatures) { item.Active = value == item; } } }
        #endregion

        #endregion
    }
}
