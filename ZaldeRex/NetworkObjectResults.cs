/*
 * Holds calculation results for the network elements (valves, height nodes, pipes, node consumers,
 * profile consumers and stations) and a per-subgrid container, SubGridResult, that maps each
 * element to its result. Each result type offers a shallow CreateCopy and a DeepClone that swaps
 * in a new parent and looks up its node references again in a cloned QuadTree.
 * SubGridResult.DeepClone clones its tree first and then each result dictionary, so every
 * per-result clone can find its nodes in the new tree. Add and Remove keep each element's Calc and
 * the dictionaries in step. UpdateStationFeed zeroes and then recomputes each station's FeedCount
 * by walking downstream from consumers and from pipes with small consumers until it reaches a
 * station.
 */
namespace ZaldeRex
{
    using ZaldeRex.Enums;
    using ZaldeRex.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Valve : BaseIreneObject, IValve
    {
        /// <summary>
        /// MemberwiseClone copies State and Idx by value and would share _calc, so CopyValveResult
        /// then replaces the clone's _calc with a ValveResult clone bound to the given parent. A
        /// null _calc passes through the cast and the ?. and stays null; a non-null _calc of
        /// another IValveResult type makes the cast throw InvalidCastException.
        /// </summary>
        internal IValve DeepClone(ISubGrid parent)
        {
            var valveClone = (Valve)this.MemberwiseClone();

            this.CopyValveResult(parent, valveClone);

            return valveClone;
        }

        /// <summary>
        /// Only the clone's field is written, and directly rather than through the Calc setter, so
        /// the source valve keeps its own result object unchanged.
        /// </summary>
        private void CopyValveResult(ISubGrid parent, Valve valveClone)
        {
            valveClone._calc = ((ValveResult)this._calc)?.DeepClone(parent);
        }


        eValveState _state;
        /// <summary>
        /// Every property in these classes goes through SetProperty from the base class, while the
        /// DeepClone methods write the backing fields directly and so bypass it.
        /// </summary>
        public eValveState State { get => _state; set => SetProperty(ref _state, value); }

        int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        IValveResult _calc;
        public IValveResult Calc { get => _calc; set => SetProperty(ref _calc, value); }
    }

    // Heighnode results
    public class HeightNodeResult : NotifyPropertyChanges, IHeightNodeResult
    {
        public HeightNodeResult(ISubGrid sg)
        {
            Parent = sg;
        }


        /// <summary>
        /// Parent is the only state this result holds, so a new instance bound to the new parent
        /// carries over everything there is.
        /// </summary>
        internal IHeightNodeResult DeepClone(ISubGrid parent)
        {
            return new HeightNodeResult(parent);
        }

        ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }
    }


    // Pipe results.
    public class MainResult : NotifyPropertyChanges, IMainResult
    {
        public MainResult(ISubGrid sg)
        {
            Parent = sg;
        }

        /// <summary>
        /// MemberwiseClone carries the pressures, flow, speed, dp2, delay and states by value, and
        /// shares the OrigionalMaterialDiameter reference with the source; only the parent and the
        /// two node fields are then replaced.
        /// </summary>
        public IMainResult DeepClone(ISubGrid parentForClone, QuadTree qtClone)
        {
            var clone = (MainResult)this.MemberwiseClone();

            // Rensa referenser.
            clone._parent = parentForClone;

            // A node is replaced by whatever qtClone.Find returns for the old node's pt, so the
            // clone points into the cloned tree rather than the source's. A null node stays null.
            clone._node1 = _node1 != null ? qtClone.Find(_node1.pt) : null;
            clone._node2 = _node2 != null ? qtClone.Find(_node2.pt) : null;

            return clone;
        }


        /// <summary>
        /// Shallow copy: value fields become independent, but Parent, Node1, Node2 and the material
        /// diameter are the same objects as in the source.
        /// </summary>
        public IMainResult CreateCopy()
        {
            return (MainResult)this.MemberwiseClone();
        }


        IMaterialDiameter _origionalMaterialDiameter;
        public IMaterialDiameter OrigionalMaterialDiameter { get => _origionalMaterialDiameter; set => SetProperty(ref _origionalMaterialDiameter, value); }

        ePipelineState _origionalPipelineState;
        public ePipelineState OrigionalPipelineState { get => _origionalPipelineState; set => SetProperty(ref _origionalPipelineState, value); }

        double _p1_Pa;
        public double P1_Pa { get => _p1_Pa; set => SetProperty(ref _p1_Pa, value); }

        double _p2_Pa;
        public double P2_Pa { get => _p2_Pa; set => SetProperty(ref _p2_Pa, value); }

        double _q_m3h;
        public double Q_m3h { get => _q_m3h; set => SetProperty(ref _q_m3h, value); }

        double _speed_ms;
        public double Speed_ms { get => _speed_ms; set => SetProperty(ref _speed_ms, value); }

        double _dp2;
        public double dp2 { get => _dp2; set => SetProperty(ref _dp2, value); }

        TimeSpan _delayTime;
        public TimeSpan DelayTime { get => _delayTime; set => SetProperty(ref _delayTime, value); }

        ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        knp _node1;
        public knp Node1 { get => _node1; set => SetProperty(ref _node1, value); }

        knp _node2;
        public knp Node2 { get => _node2; set => SetProperty(ref _node2, value); }
    }


    // node consumer results
    public class NodeConsumerResult : NotifyPropertyChanges, INodeConsumerResult
    {
        public NodeConsumerResult(ISubGrid sg)
        {
            Parent = sg;
        }

        /// <summary>
        /// Same scheme as MainResult.DeepClone, with a single node looked up in qtClone by its pt.
        /// </summary>
        public INodeConsumerResult DeepClone(ISubGrid parentForClone, QuadTree qtClone)
        {
            var clone = (NodeConsumerResult)this.MemberwiseClone();

            // Rensa referenser.
            clone._parent = parentForClone;

            clone._node = _node != null ? qtClone.Find(_node.pt) : null;

            return clone;
        }


        /// <summary>
        /// Shares Parent and Node with the source; only P_Pa and Q_m3h become independent.
        /// </summary>
        public INodeConsumerResult CreateCopy()
        {
            return (NodeConsumerResult)this.MemberwiseClone();
        }

        double _p_Pa;
        public double P_Pa { get => _p_Pa; set => SetProperty(ref _p_Pa, value); }

        double _q_m3h;
        public double Q_m3h { get => _q_m3h; set => SetProperty(ref _q_m3h, value); }

        ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        knp _node;
        public knp Node { get => _node; set => SetProperty(ref _node, value); }

        // never in calc
        public bool IsConnected => Node != null;
    }


    // Profileconsumerresults
    public class ProfileConsumerResult : NotifyPropertyChanges, IProfileConsumerResult
    {
        public ProfileConsumerResult(ISubGrid sg)
        {
            Parent = sg;
        }


        /// <summary>
        /// Virtual so subclasses can extend it. MemberwiseClone builds an object of the runtime
        /// type, so a subclass's fields are copied too.
        /// </summary>
        public virtual IProfileConsumerResult DeepClone(ISubGrid parent, QuadTree qtClone)
        {
            var clone = (ProfileConsumerResult)this.MemberwiseClone();
            clone._parent = parent;

            // Rensa referenser.
            clone._node = _node != null ? qtClone.Find(_node.pt) : null;

            return clone;
        }

        public virtual IProfileConsumerResult CreateCopy()
        {
            return (ProfileConsumerResult)this.MemberwiseClone();
        }

        double _p_Pa;
        public double P_Pa { get => _p_Pa; set => SetProperty(ref _p_Pa, value); }

        double _q_m3h;
        public double Q_m3h { get => _q_m3h; set => SetProperty(ref _q_m3h, value); }

        double _tempMax_Celsius;
        public double TempMax_Celsius { get => _tempMax_Celsius; set => SetProperty(ref _tempMax_Celsius, value); }

        eGreenState _state;
        public eGreenState State { get => _state; set => SetProperty(ref _state, value); }

        eGreenState _errorState;
        public eGreenState ErrorState { get => _errorState; set => SetProperty(ref _errorState, value); }

        /// <summary>
        /// Starts as GeoPointD.Invalid rather than the struct default, so a result that never had a
        /// connection set reads as invalid.
        /// </summary>
        GeoPointD _connection = GeoPointD.Invalid;
        public GeoPointD Connection { get => _connection; set => SetProperty(ref _connection, value); }

        bool _autoConnected;
        public bool AutoConnected { get => _autoConnected; set => SetProperty(ref _autoConnected, value); }

        ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        knp _node;
        public knp Node { get => _node; set => SetProperty(ref _node, value); }

        // Never in calc.
        public bool IsConnected => Node != null;
    }


    // station results.
    public class StationResult : NotifyPropertyChanges, IStationResult
    {
        public StationResult(ISubGrid sg)
        {
            Parent = sg;
        }

        /// <summary>
        /// Node is looked up in the cloned tree, but NodeIn is handled differently below: it is
        /// rebuilt rather than found in qtClone.
        /// </summary>
        public IStationResult DeepClone(ISubGrid parentForClone, QuadTree qtClone)
        {
            var clone = (StationResult)this.MemberwiseClone();

            // Rensa referenser.
            clone._parent = parentForClone;

            clone._node = _node != null ? qtClone.Find(_node.pt) : null;

            // Om man behöver kopiera nodeIn s så gör som nedan.
            clone._nodeIn = null;
            // The clone gets a new knp bound to parentForClone, filled by CopyValues from the
            // source's NodeIn, so it does not share the source's object. A null NodeIn stays null.
            if (_nodeIn != null)
            {
                clone._nodeIn = new knp(parentForClone);
                this._nodeIn.CopyValues(clone._nodeIn);
            }

            return clone;
        }


        /// <summary>
        /// Shallow copy that shares Parent, Node and NodeIn with the source.
        /// </summary>
        public IStationResult CreateCopy()
        {
            return (StationResult)this.MemberwiseClone();
        }

        double _p_Pa;
        public double P_Pa { get => _p_Pa; set => SetProperty(ref _p_Pa, value); }

        double _q_m3h;
        public double Q_m3h { get => _q_m3h; set => SetProperty(ref _q_m3h, value); }

        double _pin_Pa;
        public double Pin_Pa { get => _pin_Pa; set => SetProperty(ref _pin_Pa, value); }

        double _tempMin_Celsius;
        public double TempMin_Celsius { get => _tempMin_Celsius; set => SetProperty(ref _tempMin_Celsius, value); }

        eStationLimited _state;
        public eStationLimited State { get => _state; set => SetProperty(ref _state, value); }

        eGreenState _errorState;
        public eGreenState ErrorState { get => _errorState; set => SetProperty(ref _errorState, value); }

        eStationState _stationState;
        public eStationState StationState { get => _stationState; set => SetProperty(ref _stationState, value); }

        double _qmax_m3h;
        public double Qmax_m3h { get => _qmax_m3h; set => SetProperty(ref _qmax_m3h, value); }

        ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        knp _node;
        public knp Node { get => _node; set => SetProperty(ref _node, value); }

        knp _nodeIn;
        public knp NodeIn { get => _nodeIn; set => SetProperty(ref _nodeIn, value); }

        // Temporär info som hämtas i calcendo
        public bool IsConnected => Node != null;

        double _feedCount;
        /// <summary>
        /// A double because pipes add half their small-consumer count to each end; a pipe with 3
        /// small consumers adds 1.5 to the station found from each node.
        /// </summary>
        public double FeedCount { get => _feedCount; set => SetProperty(ref _feedCount, value); }
        /// <summary>
        /// Called by SubGridResult before each recount; without it the counts would keep growing on
        /// every UpdateStationFeed call.
        /// </summary>
        public void ResetFeedCount() { FeedCount = 0; }
    }


    // SubGrid results.
    public class SubGridResult : NotifyPropertyChanges, ISubGridResult
    {


        // Namn, eventuellt namnområde
        private string _subGridName;
        public string SubGridName { get => _subGridName; set => SetProperty(ref _subGridName, value); }
        // Helt M3 Kommunnamn
        private string _subGridMunicipality;
        public string SubGridMunicipality { get => _subGridMunicipality; set => SetProperty(ref _subGridMunicipality, value); }

        /// <summary>
        /// Order matters: the clone's Parent comes from the cloned subgrid (the cast throws if
        /// parentForClone is not a SubGrid), and the QuadTree is cloned before the result
        /// dictionaries because each per-result DeepClone looks up its nodes in
        /// sgResultClone.Qtree.
        /// </summary>
        public ISubGridResult DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDict)
        {
            var clone = (SubGridResult)this.MemberwiseClone();

            // Kopiera qtree.
            clone._parent = ((SubGrid)parentForClone).Parent;
            clone._qtree = this._qtree?.DeepClone(parentForClone, subGridCloneDict);
            // Buffers are copied before the dictionaries, and any order among the dictionary steps
            // works because they write separate fields.
            this.DeepCloneBuffers(clone);
            this.DeepCloneMainResults(parentForClone, clone, subGridCloneDict);
            this.DeepCloneStationResults(parentForClone, clone, subGridCloneDict);
            this.DeepCloneNodeConsumerResults(parentForClone, clone, subGridCloneDict);
            this.DeepCloneProfileConsumerResults(parentForClone, clone, subGridCloneDict);

            return clone;
        }

        /// <summary>
        /// Shallow copy: the clone shares the four dictionaries, the buffer list and the QuadTree
        /// with the source, so adding to or removing from one is seen by the other.
        /// </summary>
        public ISubGridResult CreateCopy()
        {
            return (SubGridResult)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds a result from the subgrid's current element lists. Parent and Qtree are shared,
        /// Buffers gets a new list holding the same arrays, and each dictionary maps every element
        /// to a shallow CreateCopy of its Calc. An element whose Calc is null or not of the
        /// concrete type makes the lambda throw, and a duplicate element in a list makes
        /// ToDictionary throw ArgumentException.
        /// </summary>
        public static ISubGridResult CreateCopyFromSubGrid(ISubGrid subGrid)
        {
            // NOTE! Shallow copy.
            return new SubGridResult()
            {
                Parent = subGrid.Result.Parent,
                Qtree = subGrid.Result.Qtree,
                Buffers = new List<double[]>(subGrid.Result.Buffers),

                MainResults = subGrid.Pipelines.ToDictionary(x => x, x => ((MainResult)x.Calc).CreateCopy()),
                StationResults = subGrid.Stations.ToDictionary(x => x, x => ((StationResult)x.Calc).CreateCopy()),
                NodeConsumerResults = subGrid.Consumers.ToDictionary(x => x, x => ((NodeConsumerResult)x.Calc).CreateCopy()),
                ProfileConsumerResults = subGrid.ProfileConsumers.ToDictionary(x => x, x => ((ProfileConsumerResult)x.Calc).CreateCopy())
            };
        }

        /// <summary>
        /// Each array is copied element by element into a new array of the same length, in list
        /// order, so the clone and the source never share arrays; an empty list gives an empty
        /// list.
        /// </summary>
        private void DeepCloneBuffers(SubGridResult clone)
        {
            // Play safe. (Maybe a Select is better.)
            clone._buffers = new List<double[]>();
            foreach (var buffer in _buffers)
            {
                var bufferClone = new double[buffer.Length];
                for (int j = 0; j < buffer.Length; j++)
                {
                    bufferClone[j] = buffer[j];
                }
                clone._buffers.Add(bufferClone);
            }
        }

        private void DeepCloneMainResults(ISubGrid parentForClone, SubGridResult sgResultClone, SubGridDictionaries subGridCloneDict)
        {
            // Each source pipeline is matched to its cloned pipeline by Idx. Results whose
            // pipeline has no entry in PipelineDict are dropped, so the clone can hold fewer
            // entries than the source.
            sgResultClone._mainResults = new Dictionary<IPipeline, IMainResult>(_mainResults.Count);
            foreach (var r in _mainResults)
            {
                // Match med clone.pipeline.
                if (subGridCloneDict.PipelineDict.TryGetValue((r.Key).Idx, out var pipelineClone))
                {
                    // Flytta dator för pipeline (object) och dess Calc till clone.
                    var mainResult = ((MainResult)r.Value).DeepClone(parentForClone, sgResultClone.Qtree);
                    // The cloned pipeline's Calc and the dictionary value are set to the same
                    // object, matching what Add keeps for live elements.
                    pipelineClone.Calc = mainResult;
                    // Add throws ArgumentException if two source pipelines share an Idx and so map
                    // to the same clone.
                    sgResultClone._mainResults.Add(pipelineClone, mainResult);
                }
            }
        }

        private void DeepCloneStationResults(ISubGrid parentForClone, SubGridResult sgResultClone, SubGridDictionaries subGridCloneDict)
        {
            // Same matching as for pipelines, using Idx through StationDict; unmatched stations
            // are dropped.
            sgResultClone._stationResults = new Dictionary<IStation, IStationResult>(_stationResults.Count);
            foreach (var r in _stationResults)
            {
                // Match med clone.pipeline.
                if (subGridCloneDict.StationDict.TryGetValue((r.Key).Idx, out var stationClone))
                {
                    // Flytta dator för pipeline (object) och dess Calc till clone.
                    var stationResult = ((StationResult)r.Value).DeepClone(parentForClone, sgResultClone.Qtree);
                    stationClone.Calc = stationResult;
                    sgResultClone._stationResults.Add(stationClone, stationResult);
                }
            }
        }

        private void DeepCloneNodeConsumerResults(ISubGrid parentForClone, SubGridResult sgResultClone, SubGridDictionaries subGridCloneDict)
        {
            // Node consumers are matched by Idx through NodeConsumerDict and get their cloned
            // result attached as Calc.
            sgResultClone._nodeConsumerResults = new Dictionary<INodeConsumer, INodeConsumerResult>(_nodeConsumerResults.Count);
            foreach (var r in _nodeConsumerResults)
            {
                // Match med clone.pipeline.
                if (subGridCloneDict.NodeConsumerDict.TryGetValue((r.Key).Idx, out var nodconsumerClone))
                {
                    // Flytta dator för pipeline (object) och dess Calc till clone.
                    var nodconsumerResult = ((NodeConsumerResult)r.Value).DeepClone(parentForClone, sgResultClone.Qtree);
                    nodconsumerClone.Calc = nodconsumerResult;
                    sgResultClone._nodeConsumerResults.Add(nodconsumerClone, nodconsumerResult);
                }
            }

        }

        private void DeepCloneProfileConsumerResults(ISubGrid parentForClone, SubGridResult sgResultClone, SubGridDictionaries subGridCloneDict)
        {
            // Unlike the other three kinds, profile consumers are matched by their Code, not by
            // Idx.
            sgResultClone._profileConsumerResults = new Dictionary<IProfileConsumer, IProfileConsumerResult>(_profileConsumerResults.Count);
            foreach (var r in _profileConsumerResults)
            {
                // Match med clone.pipeline.
                if (subGridCloneDict.ProfileConsumerDict.TryGetValue(r.Key.Code, out var profileconsumerClone))
                {
                    // Flytta dator för pipeline (object) och dess Calc till clone.
                    var profileconsumerResult = ((ProfileConsumerResult)r.Value).DeepClone(parentForClone, sgResultClone.Qtree);
                    profileconsumerClone.Calc = profileconsumerResult;
                    sgResultClone._profileConsumerResults.Add(profileconsumerClone, profileconsumerResult);
                }
            }
        }

        #region Properties.

        DateTime _timeStamp;
        public DateTime TimeStamp { get => _timeStamp; set => SetProperty(ref _timeStamp, value); }

        string _comment;
        public string Comment { get => _comment; set => SetProperty(ref _comment, value); }

        /// <summary>
        /// The dictionaries and the buffer list start empty, so Add, the Valid methods and the feed
        /// update work on a fresh instance; DeepClone and CreateCopyFromSubGrid replace them.
        /// </summary>
        IDictionary<IPipeline, IMainResult> _mainResults = new Dictionary<IPipeline, IMainResult>();
        public IDictionary<IPipeline, IMainResult> MainResults { get => _mainResults; set => SetProperty(ref _mainResults, value); }

        IDictionary<IStation, IStationResult> _stationResults = new Dictionary<IStation, IStationResult>();
        public IDictionary<IStation, IStationResult> StationResults { get => _stationResults; set => SetProperty(ref _stationResults, value); }

        IDictionary<INodeConsumer, INodeConsumerResult> _nodeConsumerResults = new Dictionary<INodeConsumer, INodeConsumerResult>();
        public IDictionary<INodeConsumer, INodeConsumerResult> NodeConsumerResults { get => _nodeConsumerResults; set => SetProperty(ref _nodeConsumerResults, value); }

        IDictionary<IProfileConsumer, IProfileConsumerResult> _profileConsumerResults = new Dictionary<IProfileConsumer, IProfileConsumerResult>();
        public IDictionary<IProfileConsumer, IProfileConsumerResult> ProfileConsumerResults { get => _profileConsumerResults; set => SetProperty(ref _profileConsumerResults, value); }

        IGrid _parent;
        public IGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        QuadTree _qtree;
        public QuadTree Qtree { get => _qtree; set => SetProperty(ref _qtree, value); }

        IList<double[]> _buffers = new List<double[]>();
        public IList<double[]> Buffers { get => _buffers; set => SetProperty(ref _buffers, value); }
        #endregion

        #region methods.


        /// <summary>
        /// Keeps the order of the given list and skips pipelines that have no stored result. A
        /// pipeline listed twice makes result.Add throw: for [A, B, A] with A stored, the second A
        /// throws ArgumentException.
        /// </summary>
        public IDictionary<IPipeline, IMainResult> ValidMainResults(IList<IPipeline> pipelines)
        {
            var result = new Dictionary<IPipeline, IMainResult>();

            foreach (var pipeline in pipelines)
            {
                if (_mainResults.TryGetValue(pipeline, out var mainResult))
                {
                    result.Add(pipeline, mainResult);
                }
            }

            return result;
        }

        /// <summary>
        /// Same filtering as ValidMainResults, over station results.
        /// </summary>
        public IDictionary<IStation, IStationResult> ValidStationResults(IList<IStation> stations)
        {
            var result = new Dictionary<IStation, IStationResult>();

            foreach (var station in stations)
            {
                if (_stationResults.TryGetValue(station, out var stationResult))
                {
                    result.Add(station, stationResult);
                }
            }

            return result;
        }

        /// <summary>
        /// Same filtering, over node consumer results.
        /// </summary>
        public IDictionary<INodeConsumer, INodeConsumerResult> ValidConsumerResults(IList<INodeConsumer> consumers)
        {
            var result = new Dictionary<INodeConsumer, INodeConsumerResult>();

            foreach (var nodeConsumer in consumers)
            {
                if (_nodeConsumerResults.TryGetValue(nodeConsumer, out var nodeConsumerResult))
                {
                    result.Add(nodeConsumer, nodeConsumerResult);
                }
            }

            return result;
        }

        /// <summary>
        /// Same filtering, over profile consumer results.
        /// </summary>
        public IDictionary<IProfileConsumer, IProfileConsumerResult> ValidProfileConsumerResults(IList<IProfileConsumer> profileConsumers)
        {
            var result = new Dictionary<IProfileConsumer, IProfileConsumerResult>();

            foreach (var profileConsumer in profileConsumers)
            {
                if (_profileConsumerResults.TryGetValue(profileConsumer, out var profileConsumerResult))
                {
                    result.Add(profileConsumer, profileConsumerResult);
                }
            }

            return result;
        }


        /// <summary>
        /// The first matching case wins, so an object implementing two of these interfaces is
        /// handled as the earlier one. Valves and height nodes only get a Calc and go into no
        /// dictionary, and items matching no case are ignored.
        /// </summary>
        public void Add<T>(T item) where T : IIreneObject
        {
            switch (item)
            {
                case IPipeline pl:
                    // The call binds to the private non-generic overload, because its parameter
                    // type matches exactly and non-generic methods are preferred, so it does not
                    // re-enter Add<T>.
                    this.Add(pl);
                    break;
                case IStation st:
                    this.Add(st);
                    break;
                case INodeConsumer nc:
                    this.Add(nc);
                    break;
                case IProfileConsumer pc:
                    this.Add(pc);
                    break;
                case IValve vl:
                    Add(vl);
                    break;
                case IHeightNode hn:
                    Add(hn);
                    break;
            }
        }

        /// <summary>
        /// Only the four dictionary kinds are handled; valves and height nodes fall through. The
        /// element's Calc is left as it is.
        /// </summary>
        public void Remove<T>(T item) where T : IIreneObject
        {
            switch (item)
            {
                case IPipeline pl:
                    this.RemovePipeline(pl);
                    break;
                case IStation st:
                    this.RemoveStation(st);
                    break;
                case INodeConsumer nc:
                    this.RemoveNodeConsumer(nc);
                    break;
                case IProfileConsumer pc:
                    this.RemoveProfileConsumer(pc);
                    break;
            }
        }

        /// <summary>
        /// The reset must run first or counts would pile up across calls. After it, each profile
        /// consumer and node consumer adds 1 to its feeding station, and each pipe adds half its
        /// small consumers to the station found from each end.
        /// </summary>
        public void UpdateStationFeed()
        {
            ResetStationFeed();
            UpdateStationFeedFromProfileConsumer();
            UpdateStationFeedFromConsumer();
            UpdateStationFeedFromPipelines();
        }

        // Private add and remove.

        private void Add(IPipeline pipeline)
        {
            // We verify if result is null or not. There can be a result = null.
            if (pipeline.Calc == null)
            {
                // A null Calc gets a new result bound to the pipeline's parent; an existing one is
                // re-parented, so a result follows its element into its current subgrid.
                pipeline.Calc = new MainResult(pipeline.Parent);
            }
            else
            {
                pipeline.Calc.Parent = pipeline.Parent;
            }

            // This is the way you add a new value if none existing or overwrite it.
            if (!this._mainResults.TryAdd(pipeline, pipeline.Calc))
            {
                // TryAdd fails only when the key exists, and the indexer then replaces the stored
                // result, so after the call the entry always equals pipeline.Calc.
                this._mainResults[pipeline] = pipeline.Calc;
            }
        }

        /// <summary>
        /// Same attach, re-parent and add-or-replace steps as for pipelines, for stations.
        /// </summary>
        private void Add(IStation station)
        {
            // We verify if result is null or not. There can be a result = null.
            if (station.Calc == null)
            {
                station.Calc = new StationResult(station.Parent);
            }
            else
            {
                station.Calc.Parent = station.Parent;
            }

            // This is the way you add a new value if none existing or overwrite it.
            if (!this._stationResults.TryAdd(station, station.Calc))
            {
                this._stationResults[station] = station.Calc;
            }
        }

        /// <summary>
        /// Same steps for node consumers, keeping the dictionary entry equal to consumer.Calc.
        /// </summary>
        private void Add(INodeConsumer consumer)
        {

            // We verify if result is null or not. There can be a result = null.
            if (consumer.Calc == null)
            {
                consumer.Calc = new NodeConsumerResult(consumer.Parent);
            }
            else
            {
                consumer.Calc.Parent = consumer.Parent;
            }

            // This is the way you add a new value if none existing or overwrite it.
            if (!this._nodeConsumerResults.TryAdd(consumer, consumer.Calc))
            {
                this._nodeConsumerResults[consumer] = consumer.Calc;
            }
        }

        /// <summary>
        /// Same steps for profile consumers.
        /// </summary>
        private void Add(IProfileConsumer profileConsumer)
        {
            // We veriify if result is null or not. There can be a result = null
            if (profileConsumer.Calc == null)
            {
                profileConsumer.Calc = new ProfileConsumerResult(profileConsumer.Parent);
            }
            else
            {
                profileConsumer.Calc.Parent = profileConsumer.Parent;
            }

            // This is the way you add a new value if none existing or overwrite it.
            if (!this._profileConsumerResults.TryAdd(profileConsumer, profileConsumer.Calc))
            {
                this._profileConsumerResults[profileConsumer] = profileConsumer.Calc;
            }
        }

        /// <summary>
        /// Static because valves have no dictionary here; only the valve's own Calc is created or
        /// re-parented.
        /// </summary>
        private static void Add(IValve valve)
        {
            if (valve.Calc == null)
            {
                valve.Calc = new ValveResult(valve.Parent);
            }
            else
            {
                valve.Calc.Parent = valve.Parent;
            }
        }

        /// <summary>
        /// Like valves, height nodes only get their Calc created or re-parented.
        /// </summary>
        private static void Add(IHeightNode heightNode)
        {
            if (heightNode.Calc == null)
            {
                heightNode.Calc = new HeightNodeResult(heightNode.Parent);
            }
            else
            {
                heightNode.Calc.Parent = heightNode.Parent;
            }
        }

        private void RemovePipeline(IPipeline pipeline)
        {
            // Removing a key that is absent is a no-op.
            this._mainResults.Remove(pipeline);
        }

        private void RemoveStation(IStation station)
        {
            this._stationResults.Remove(station);
        }

        private void RemoveNodeConsumer(INodeConsumer consumer)
        {
            this._nodeConsumerResults.Remove(consumer);
        }

        private void RemoveProfileConsumer(IProfileConsumer profileConsumer)
        {
            this._profileConsumerResults.Remove(profileConsumer);
        }

        /// <summary>
        /// Zeroes FeedCount on every stored station result, through each result's own
        /// ResetFeedCount.
        /// </summary>
        private void ResetStationFeed()
        {
            foreach (var stationResult in _stationResults.Values)
            {
                stationResult.ResetFeedCount();
            }
        }

        /// <summary>
        /// Iterates the pipelines stored as keys but reads their nodes from pipeline.Calc, which
        /// Add keeps equal to the stored value. For 5 small consumers, 2.5 goes to the station
        /// found from each node; if both ends reach the same station, it gets 5. A null node finds
        /// no station and adds nothing.
        /// </summary>
        private void UpdateStationFeedFromPipelines()
        {
            // Get pipes that have small consumers
            foreach (var pipeline in this._mainResults.Keys.Where(item => item.SmallConsumers.Count > 0))
            {
                // Get the nodes from the pipeline
                var pipeNode1 = pipeline.Calc.Node1;
                var pipeNode2 = pipeline.Calc.Node2;

                // Extract the count and half it to update the feeding Stations FeedCount. All these small consumers are added to this pipe 
                // at it's center so half the consumers are on one side and half on the other.  
                var feedCount = pipeline.SmallConsumers.Count / 2.0;

                // Store the feeding station from node 1 if there is one.
                var feedingStation = GetFeedingStation(pipeNode1, this._stationResults);

                // If the pipeline is fed from node one increment the Station FeedCount.
                if (feedingStation != null)
                {
                    feedingStation.Calc.FeedCount += feedCount;
                }

                // Repeat the steps from above for node2.

                var feedingStation2 = GetFeedingStation(pipeNode2, this._stationResults);

                if (feedingStation2 != null)
                {
                    feedingStation2.Calc.FeedCount += feedCount;
                }
            }
        }

        /// <summary>
        /// Each profile consumer whose walk ends at a station adds 1 to it; one with a null Node
        /// gets null back and adds nothing.
        /// </summary>
        private void UpdateStationFeedFromProfileConsumer()
        {
            // Loop through consumer results.
            foreach (var profileConsumerResult in _profileConsumerResults.Values)
            {
                // Get station that is serving profile consumer.
                var station = GetFeedingStation(profileConsumerResult.Node, _stationResults);

                // Now increment feedcount.
                if (station != null)
                {
                    station.Calc.FeedCount++;
                }
            }
        }

        /// <summary>
        /// Same counting for node consumers, each adding 1 to the station its node leads to.
        /// </summary>
        private void UpdateStationFeedFromConsumer()
        {
            // Loop through consumer results.
            foreach (var nodeConsumerResult in _nodeConsumerResults.Values)
            {
                // Get station that is serving profile consumer.
                var station = GetFeedingStation(nodeConsumerResult.Node, _stationResults);

                // Now increment feedcount.
                if (station != null)
                {
                    station.Calc.FeedCount++;
                }
            }
        }


        /// <summary>
        /// Determines which Station Feeds the node by following the flow downstream to the end of the branch and finding the Station there.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="stationResults"></param>
        /// <returns></returns>
        public static IStation GetFeedingStation(knp n, IDictionary<IStation, IStationResult> stationResults)
        {
            // Callers pass unconnected nodes, for example a consumer whose Node is null, so null
            // gives no station.
            if (n == null)
            {
                return null;
            }

            // Keep track of visited nodes.
            List<knp> visitedKnps = new List<knp>();

            // Each pass inspects every Pipeline that the foreach casts out of n.lp; an item of
            // another type makes the cast throw InvalidCastException.
            while (true)
            {
                // The flow sign decides direction: a pipe leaves n if n is its Node1 and Q is
                // positive, or n is its Node2 and Q is negative. For pipes P (Node1 = n, Q = +4)
                // and R (Node2 = n, Q = -6), R wins with |Q| = 6. A pipe with Q = 0 is never
                // chosen.
                Pipeline downstreamPipe = null;

                // Loop through connected pipelines and find the downstream pipeline with the highest volume.
                foreach (Pipeline connectedPipeline in n.lp)
                {
                    // Take into account that the downstream direction of flow in pipeline is dependent on 
                    // whether it is connected to the node through node1 or node2.
                    if (connectedPipeline.Calc.Node2 == n && connectedPipeline.Calc.Q_m3h < 0)
                    {
                        // The strict comparison keeps the earlier pipe when two pipes carry equal
                        // magnitudes.
                        if (downstreamPipe == null || Math.Abs(connectedPipeline.Calc.Q_m3h) > Math.Abs(downstreamPipe.Calc.Q_m3h))
                        {
                            downstreamPipe = connectedPipeline;
                        }
                    }
                    else if (connectedPipeline.Calc.Node1 == n && connectedPipeline.Calc.Q_m3h > 0)
                    {
                        if (downstreamPipe == null || Math.Abs(connectedPipeline.Calc.Q_m3h) > Math.Abs(downstreamPipe.Calc.Q_m3h))
                        {
                            downstreamPipe = connectedPipeline;
                        }
                    }
                }

                // End of branch, look for a station connected to this node.
                if (downstreamPipe == null)
                {
                    // No pipe leaves n, so the walk has ended. The result is the first station, in
                    // dictionary order, whose result Node equals n by ==, or null if none does.
                    return stationResults.Keys.FirstOrDefault(s => s.Calc.Node == n);
                }

                // Move downstream towards the found downstream feeding pipeline. Set the new node 
                // to the the downstream node of the pipeline.
                n = downstreamPipe.Calc.Node1 == n ? downstreamPipe.Calc.Node2 : downstreamPipe.Calc.Node1;

                // If the node 'n' was visited before we are going round in circles so break out of the while loop.
                if (visitedKnps.Contains(n)) { break; }

                // The start node is never added, so a walk n0→n1→n2→n0→n1 adds n1, n2 and n0, then
                // stops when n1 comes up again. Contains is a linear scan, so each step costs time
                // in proportion to the nodes visited.
                visitedKnps.Add(n);

                // When we get down here it means we have a new downstream node that was not visited before.
                // The loop ends when we hit an end node or we are going round in circles.
            }

            // Reached only when a cycle is found, so a node that flows in a loop is reported as
            // having no feeding station.
            return null;
        }

        #endregion
    }
}
