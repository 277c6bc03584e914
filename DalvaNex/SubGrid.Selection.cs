/*
 * Selects, deletes and summarizes the grid's pipelines, stations, valves, consumers, profile
 * consumers and height nodes, either all of them or only those inside or outside the polygon fence
 * from ViewInterface. A pipeline counts as inside only when both its first and last coordinates
 * are inside, and as outside otherwise, so every pipe falls into exactly one of the two sets.
 * Deletion records each removed object with the undo manager and then adds one bulk entry carrying
 * the count. Station feed counts are rebuilt by resetting every station, letting consumers and
 * profile consumers set their own feed, and then splitting each pipeline's customers between the
 * stations found by following flow through the network. The remaining properties compute speed,
 * flow, pressure and station-flow extremes over the current objects on every read.
 */
namespace DalvaNex {
   using DalvaNex.GeoObjects;
   using DalvaNex.Properties;
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Drawing;
   using System.Linq;

   public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid> {
      /// <summary>
      /// Removes objects inside the fence when inside is true, and outside it otherwise. Each
      /// object is written to the undo manager before it leaves its list. When the fence is not
      /// valid, nothing is removed and no undo entry is made, but ResetBounds still runs.
      /// </summary>
      public void DeleteFenceObjects(bool inside) {
         if (ViewInterface.FenceValid) {
            int count = 0;
            if (inside) {
               // delete items from list of pipes that are completely within the polygon
               List<Pipeline> pipes = Pipelines.FindAll(item => item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) && item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var p in pipes) {
                  ++count;
                  // The undo record is made before removal, while the object is still in its list.
                  UndoRedo.Instance.InsertInUndoRedoForDelete(p);
                  Pipelines.Remove(p);
               }
               // delete compressors that are within the polygon
               List<Station> compressors = Stations.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var c in compressors) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(c);
                  Stations.Remove(c);
               }
               // delete valve that are within the polygon
               List<Valve> valves = Valves.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var v in valves) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(v);
                  Valves.Remove(v);
               }
               // delete consumer that are within the polygon
               List<Consumer> consumers = Consumers.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var c in consumers) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(c);
                  Consumers.Remove(c);
               }
               // delete the profile consumers that are within the polygon
               List<ProfileConsumer> profileConsumers = ProfileConsumers.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var pc in profileConsumers) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(pc);
                  ProfileConsumers.Remove(pc);
               }
               // delete heightnodes that are within the polygon
               List<HeightNode> hNodes = HeightNodes.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
               foreach (var hN in hNodes) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(hN);
                  HeightNodes.Remove(hN);
               }
            }
            else {
               // delete pipes that are outside the polygon
               List<Pipeline> pipes = Pipelines.FindAll(item => (item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) == false || item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()) == false));
               foreach (var p in pipes) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(p);
                  Pipelines.Remove(p);
               }
               // delete compressors that are not within the polygon
               List<Station> compressors = Stations.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
               foreach (var c in compressors) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(c);
                  Stations.Remove(c);
               }
               // delete valve that are not within the polygon
               List<Valve> valves = Valves.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
               foreach (var v in valves) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(v);
                  Valves.Remove(v);
               }
               // delete consumers that are not within the polygon
               List<Consumer> consumers = Consumers.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
               foreach (var c in consumers) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(c);
                  Consumers.Remove(c);
               }
               // delete the profile consumers that are not within the polygon
               List<ProfileConsumer> profileConsumers = ProfileConsumers.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
               foreach (var pc in profileConsumers) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(pc);
                  ProfileConsumers.Remove(pc);
               }
               // delete heightnodes that are not within the polygon
               List<HeightNode> hNodes = HeightNodes.FindAll(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
               foreach (var hn in hNodes) {
                  ++count;
                  UndoRedo.Instance.InsertInUndoRedoForDelete(hn);
                  HeightNodes.Remove(hn);
               }
            }
            // The bulk entry is written only if something was removed; for example, two pipes and
            // one valve give a count of 3.
            if (count > 0) {
               UndoRedo.Instance.InsertInUndoRedoForBulk(count);
            }
         }
         ResetBounds();
      }
      public List<Valve> Valves { get { return _valves; } }
      public List<Station> Stations { get { return _stations; } }
      /// <summary>
      /// The returned stations are non-compressor stations filtered by the fence, while the reset
      /// covers every station in Stations, including compressors and stations outside the fence, so
      /// feed counts from earlier calls never accumulate. Feed is then added from non-supplier
      /// profile consumers, consumers and pipelines, in that order. The returned sequence is lazy
      /// and is evaluated when the caller enumerates it.
      /// </summary>
      public IEnumerable<Station> UpdateStationFeed(bool usePolyFence, bool insideSelection) {
         IEnumerable<Station> stations = SelectStations(usePolyFence, insideSelection);
         ResetStationFeed(Stations);
         IEnumerable<ProfileConsumer> profileConsumers = SelectProfileConsumers(usePolyFence, insideSelection);
         UpdateStationFeedFromProfileConsumer(profileConsumers);
         IEnumerable<Consumer> consumers = SelectConsumers(usePolyFence, insideSelection);
         UpdateStationFeedFromConsumer(consumers);
         IEnumerable<Pipeline> pipelines = SelectPipeLines(usePolyFence, insideSelection);
         UpdateStationFeedFromPipelines(pipelines);

         return stations;
      }
      /// <summary>
      /// Pipelines without customers are dropped. Each remaining pipe gives half of its customers
      /// to the station feeding each end node. For example, 10 customers with both ends tracing to
      /// station S adds 5 + 5 = 10 to S; if one end finds no station, only 5 is counted anywhere.
      /// </summary>
      void UpdateStationFeedFromPipelines(IEnumerable<Pipeline> pipeLines) {
         pipeLines = pipeLines.Where(item => (item.NumberOfCustomers() > 0.0));
         foreach (var item in pipeLines) {
            knp node1 = item.knp1;
            knp node2 = item.knp2;
            Station feedingStation1 = SubGrid.GetFeedingStation(node1, Stations);
            if (feedingStation1 != null) {
               feedingStation1.FeedCount += item.NumberOfCustomers() / 2.0;
            }
            Station feedingStation2 = SubGrid.GetFeedingStation(node2, Stations);
            if (feedingStation2 != null) {
               feedingStation2.FeedCount += item.NumberOfCustomers() / 2.0;
            }
         }
      }
      void UpdateStationFeedFromConsumer(IEnumerable<Consumer> consumers) {
         foreach (var c in consumers) {
            c.SetStationFeed();
         }
      }
      void UpdateStationFeedFromProfileConsumer(IEnumerable<ProfileConsumer> profileConsumers) {
         foreach (var pc in profileConsumers) {
            pc.SetStationFeed();
         }
      }

      /// <summary>
      /// Walks from node n through the network. At each node it considers the pipes whose knp2 is
      /// the node with negative flow, or whose knp1 is the node with positive flow, and picks the
      /// one with the largest flowAbs. Ties keep the first pipe found because the comparison is
      /// strict. It then moves to that pipe's other end. When no pipe qualifies, the result is the
      /// first station located on the current node, or null if there is none. A null start node
      /// returns null at once.
      /// </summary>
      public static Station GetFeedingStation(knp n, IEnumerable<Station> stations) {
         if (n == null) {
            return null;
         }
         Pipeline pipe;
         List<knp> nodes = new List<knp>();
         while (true) {
            pipe = null;
            foreach (Pipeline pipeline in n.lp) {
               if (pipeline.knp2 == n && pipeline.flow.m3s < 0.0) {
                  if (pipe == null || pipeline.flowAbs > pipe.flowAbs) {
                     pipe = pipeline;
                  }
               }
               else if (pipeline.knp1 == n && pipeline.flow.m3s > 0.0 && (pipe == null || pipeline.flowAbs > pipe.flowAbs)) {
                  pipe = pipeline;
               }
            }
            if (pipe == null) {
               // Stations are matched to the node by reference equality of their node field.
               knp source = n;
               return stations.FirstOrDefault(s => s.node == source);
            }
            n = (pipe.knp1 == n) ? pipe.knp2 : pipe.knp1;
            // The list of visited nodes ends the walk on a flow loop, returning null instead of
            // cycling forever.
            if (nodes.Contains(n) == true) {
               return null;
            }
            nodes.Add(n);
         }
      }

      private void ResetStationFeed(IEnumerable<Station> stations) {
         foreach (var item in stations) {
            item.ResetFeedCount();
         }
      }

      /// <summary>
      /// Without the fence, the whole Pipelines list is returned. With it, the same endpoint rules
      /// as in deletion apply. The fence is read lazily, each time an item is tested during
      /// enumeration.
      /// </summary>
      private IEnumerable<Pipeline> SelectPipeLines(bool usePolyFence, bool insideSelection) {
         IEnumerable<Pipeline> pipelines1 = Pipelines;
         if (usePolyFence == true) {
            if (insideSelection == true) {
               pipelines1 = pipelines1.Where(item => item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) && item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else {
               pipelines1 = pipelines1.Where(item => (item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) == false || item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()) == false));
            }
         }
         return pipelines1;
      }

      private IEnumerable<Station> SelectStations(bool usePolyFence, bool insideSelection) {
         // Only non-compressor stations are returned.
         IEnumerable<Station> stations = GetStations();
         // Unlike GetSelection, this filter does not consult FenceValid; only usePolyFence decides
         // whether the fence is applied.
         if (usePolyFence == true) {
            if (insideSelection == true) {
               stations = stations.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else {
               stations = stations.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
            }
         }
         return stations;

      }
      private IEnumerable<Consumer> SelectConsumers(bool usePolyFence, bool insideSelection) {
         IEnumerable<Consumer> consumers = Consumers;
         if (usePolyFence == true) {
            if (insideSelection == true) {
               consumers = consumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else {
               consumers = consumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
            }
         }
         return consumers;

      }
      private IEnumerable<ProfileConsumer> SelectProfileConsumers(bool usePolyFence, bool insideSelection) {
         // Suppliers are excluded before any fence filtering, so supplier profile consumers never
         // add to station feed.
         IEnumerable<ProfileConsumer> profileConsumers = ProfileConsumers.Where(p => p.IsSupplier() == false);
         if (usePolyFence == true) {
            if (insideSelection == true) {
               profileConsumers = profileConsumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else {
               profileConsumers = profileConsumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
            }
         }
         return profileConsumers;

      }
      /// <summary>
      /// Gives the compressor counterpart of SelectStations, using the same inside or outside
      /// position test on the station position.
      /// </summary>
      public IEnumerable<Station> SelectCompressors(bool usePolyFence, bool insideSelection) {
         IEnumerable<Station> compressors = GetCompressors();
         if (usePolyFence == true) {
            if (insideSelection == true) {
               compressors = compressors.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else {
               compressors = compressors.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()) == false);
            }
         }
         return compressors;

      }
      /// <summary>
      /// GetCompressors and GetStations split _stations by IsCompressor, so each station appears in
      /// exactly one of them.
      /// </summary>
      public IEnumerable<Station> GetCompressors() {
         return _stations.Where(cs => cs.IsCompressor());
      }
      public IEnumerable<Station> GetStations() {
         return _stations.Where(s => s.IsCompressor() == false);
      }
      public IEnumerable<ProfileConsumer> GetSuppliers() {
         return _profileConsumers.Where(s => s.IsSupplier() == true);
      }

      public List<Consumer> Consumers { get { return _consumers; } }
      public List<ProfileConsumer> ProfileConsumers { get { return _profileConsumers; } }
      public List<HeightNode> HeightNodes { get { return _heightNodes; } set { _heightNodes = value; } }

      public List<GreenPlus.ErrorCondition> ErrorConditions { get { return _errorConditions; } }

      /// <summary>
      /// The getter returns the first active condition, or null when none is active. The setter
      /// ignores any value not in the list; otherwise it clears every flag before setting the new
      /// one, so exactly one condition is active afterwards.
      /// </summary>
      public GreenPlus.ErrorCondition ActiveErrorCondition {
         get { return _errorConditions.Find(ee => ee.Active); }
         set {
            if (_errorConditions.Contains(value)) {
               // reset active
               foreach (var item in _errorConditions) {
                  item.Active = false;
               }
               // set new active
               value.Active = true;
            }
         }
      }

      public Gas selectedGas {
         get { return _selectedGas; }
         set { _selectedGas = value; }
      }
      public string gasName {
         get {
            if (selectedGas == null) {
               // A resource message stands in for the name when no gas is selected.
               return Messages.SubGrid01;
            }
            return selectedGas.Name;
         }
      }
      public System.Drawing.Color color { get { return _color; } set { _color = value; } }
      public string Info { get { return _info; } set { _info = value; } }
      public DateTime TimeStamp { get { return _timeStamp; } set { _timeStamp = value; } }

      /// <summary>
      /// The fence is used only when useFence is set and the fence is valid. In that case, each out
      /// list is a new list from FindAll, with the polygon fetched once into fence. Otherwise, the
      /// out parameters are the grid's own lists, so changes a caller makes to them change the
      /// grid. Afterwards, UpdateStationFeed recomputes FeedCount on the stations and its result is
      /// discarded.
      /// </summary>
      public void GetSelection(out List<Pipeline> pipelines, out List<ProfileConsumer> profileConsumers, out List<Consumer> consumers, out List<Station> stations, out List<Valve> valves, out List<HeightNode> heightNodes, bool useFence, bool selectionInside) {
         // get position of the fence to determine what should be saved
         if (useFence && ViewInterface.FenceValid) {
            List<PointD> fence = ViewInterface.FenceAsPointD();
            if (selectionInside == true) {
               // get the objects inside the fence
               pipelines = Pipelines.FindAll(item => item.Coordinates.First().P.InPoly(fence) && item.Coordinates.Last().P.InPoly(fence));
               profileConsumers = ProfileConsumers.FindAll(item => item.Position.P.InPoly(fence));
               consumers = Consumers.FindAll(item => item.Position.P.InPoly(fence));
               stations = Stations.FindAll(item => item.Position.P.InPoly(fence));
               valves = Valves.FindAll(item => item.Position.P.InPoly(fence));
               heightNodes = HeightNodes.FindAll(item => item.Position.P.InPoly(fence));
            }
            else {
               // get the objects outside the fence
               pipelines = Pipelines.FindAll(item => (item.Coordinates.First().P.InPoly(fence) == false || item.Coordinates.Last().P.InPoly(fence) == false));
               profileConsumers = ProfileConsumers.FindAll(item => item.Position.P.InPoly(fence) == false);
               consumers = Consumers.FindAll(item => item.Position.P.InPoly(fence) == false);
               stations = Stations.FindAll(item => item.Position.P.InPoly(fence) == false);
               valves = Valves.FindAll(item => item.Position.P.InPoly(fence) == false);
               heightNodes = HeightNodes.FindAll(item => item.Position.P.InPoly(fence) == false);
            }
         }
         else {
            // get all objects
            pipelines = Pipelines;
            profileConsumers = ProfileConsumers;
            consumers = Consumers;
            stations = Stations;
            valves = Valves;
            heightNodes = HeightNodes;
         }
         // This receives useFence as given, without the FenceValid check above.
         UpdateStationFeed(useFence, selectionInside);
      }
      public Pressure CMLpmin { get { return _CMLpmin; } }
      public Pressure CMLpminmin { get { return _CMLpminmin; } }
      public double CMLfmin { get { return _CMLfmin; } set { _CMLfmin = value; } }
      public SubGrid This { get { return this; } }
      /// <summary>
      /// Each object refreshes its own coordinates first; ResetBounds runs last so it works from
      /// the updated positions.
      /// </summary>
      public void UpdateCoordinates() {
         Pipelines.ForEach(p => p.UpdateCoordinates());
         ProfileConsumers.ForEach(pc => pc.UpdateCoordinate());
         Consumers.ForEach(pc => pc.UpdateCoordinate());
         Stations.ForEach(pc => pc.UpdateCoordinate());
         Valves.ForEach(pc => pc.UpdateCoordinate());
         HeightNodes.ForEach(pc => pc.UpdateCoordinate());
         ResetBounds();
      }
      public bool CalculationResults { get { return _calculationResults; } set { _calculationResults = value; } }
      public bool ValidCalculationResults { get { return _validCalculationResults; } set { _validCalculationResults = value; } }
      public bool IsVisible { get { return _isVisible; } set { _isVisible = value; } }

      #region Speed Limits
      public Velocity MaxSpeedLimit { get; set; }
      /// <summary>
      /// These extremes are recomputed by scanning Pipelines on every read and are not cached.
      /// </summary>
      public Velocity maxSpeed {
         get {
            return Pipelines.Max(pipe => pipe.speed);
         }
      }
      public Velocity maxSpeedAbs {
         get {
            return Pipelines.Max(pipe => pipe.speedAbs);
         }
      }
      public Velocity MinSpeedLimit { get; set; }
      public Velocity minSpeed {
         get {
            return Pipelines.Min(pipe => pipe.speed);
         }
      }
      public Velocity minSpeedAbs {
         get {
            return Pipelines.Min(pipe => pipe.speedAbs);
         }
      }
      #endregion



      #region Flow Limits
      public Flow MaxFlowLimit { get; set; }
      public Flow maxFlow {
         get {
            return Pipelines.Max(pipe => pipe.flow);
         }
      }
      public Flow maxFlowAbs {
         get {
            return Pipelines.Max(pipe => pipe.flowAbs);
         }
      }
      public Flow MinFlowLimit { get; set; }
      public Flow minFlow {
         get {
            return Pipelines.Min(pipe => pipe.flow);
         }
      }
      public Flow minFlowAbs {
         get {
            return Pipelines.Min(pipe => pipe.flowAbs);
         }
      }
      #endregion

      #region PressureLosses
      public double MaxPressureLossLimit { get; set; }
      /// <summary>
      /// The loss is measured against the lowest node pressure. For example, a nominal pressure of
      /// 5000 Pa with a lowest node pressure of 4200 Pa gives 800.
      /// </summary>
      public double maxPressureLoss {
         get {
            return (NominalPressure.Pa - minNodePressure.Pa);
         }
      }
      public double MinPressureLossLimit { get; set; }
      /// <summary>
      /// The smallest loss uses the highest node pressure, so it is never larger than
      /// maxPressureLoss.
      /// </summary>
      public double minPressureLoss {
         get {
            return (NominalPressure.Pa - maxNodePressure.Pa);
         }
      }
      /// <summary>
      /// The per-length limit is stored as a pressure and a length and converted on read. For
      /// example, after setting 100 Pa per metre, reading in Pa per kilometre gives 100 / 0.001 =
      /// 100000.
      /// </summary>
      public double MaxPressureLossPerUnitLimit(Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         return _maxPressurelossPressureLimit.GetValueInUnit(punit) / _maxPressurelossLengthLimit.GetValueInUnit(lunit);
      }
      /// <summary>
      /// The value is stored as a pressure together with a length of exactly one unit of lunit.
      /// </summary>
      public void MaxPressureLossPerUnitLimit(double value, Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         _maxPressurelossPressureLimit.SetValueInUnit(value, punit);
         _maxPressurelossLengthLimit.SetValueInUnit(1.0, lunit);
      }
      public double maxPressureLossPerUnit(Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         // Each pipe reports its own loss per length in the requested units, and the largest is
         // taken.
         return Pipelines.Max(pipe => pipe.PressureLossInUnit(punit, lunit));
      }
      public double MinPressureLossPerUnitLimit(Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         return _minPressurelossPressureLimit.GetValueInUnit(punit) / _minPressurelossLengthLimit.GetValueInUnit(lunit);
      }
      public void MinPressureLossPerUnitLimit(double value, Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         _minPressurelossPressureLimit.SetValueInUnit(value, punit);
         _minPressurelossLengthLimit.SetValueInUnit(1.0, lunit);
      }
      public double minPressureLossPerUnit(Pressure.ePressureUnit punit, Length.eLengthUnit lunit) {
         return Pipelines.Min(pipe => pipe.PressureLossInUnit(punit, lunit));
      }

      #endregion

      #region Node Pressures
      public Pressure MaxNodePressureLimit { get; set; }
      public Pressure maxNodePressure {
         get {
            // Takes the higher of each pipe's two end pressures, then the highest over all pipes.
            // Here, -1e9 values are not skipped, but they can only be the result if every end
            // pressure is -1e9.
            return Pipelines.Max(pp => pp.remainingPressure1 > pp.remainingPressure2 ? pp.remainingPressure1 : pp.remainingPressure2);
         }
      }
      public Pressure MinNodePressureLimit { get; set; }
      public Pressure minNodePressure {
         get {
            // The scan starts from 1e9 Pa and skips any pipe where either end pressure equals
            // -1e9. With no pipes, or only skipped pipes, the result is 1e9 Pa.
            double minPressure = 1e9;
            foreach (var pipe in Pipelines) {
               if (pipe.remainingPressure1.Pa != -1e9 && pipe.remainingPressure2.Pa != -1e9) {
                  if (pipe.remainingPressure1.Pa < minPressure) {
                     minPressure = pipe.remainingPressure1.Pa;
                  }
                  if (pipe.remainingPressure2.Pa < minPressure) {
                     minPressure = pipe.remainingPressure2.Pa;
                  }
               }
            }
            return new Pressure() { Pa = minPressure };
         }
      }
      #endregion

      #region Node Pressure Losses
      public double MaxNodePressureLossLimit { get; set; }
      public double MinNodePressureLossLimit { get; set; }

      #endregion

      public Flow MaxStationFlowLimit { get; set; }
      public Flow maxStationFlow {
         get {
            // The result is the largest of three values: the station capacity, consumer flows with
            // negative q negated, and supplier Qcalc negated. DefaultIfEmpty makes an empty
            // consumer or supplier set count as 0, while Stations.Max has no such default. For
            // example, a station maximum of 300 m3h and a consumer q of -450 m3h give 450 m3h.
            double stationsMax = Stations.Max(station => (station.calculatedCapacity)).m3h;
            IEnumerable<double> consumersMaxList = Consumers.Where(x => x.q.m3h < 0).Select(x => x.q.m3h * -1.0);
            double consumersMax = consumersMaxList.DefaultIfEmpty().Max();
            IEnumerable<double> profileConsumersMaxList = ProfileConsumers.Where(x => x.IsSupplier()).Select(x => x.Qcalc.m3h * -1.0);
            double profileConsumersMax = profileConsumersMaxList.DefaultIfEmpty().Max();
            double maxValue = Math.Max(stationsMax, (Math.Max(consumersMax, profileConsumersMax)));
            return new Flow { m3h = maxValue };
         }
      }

      public Flow MinStationFlowLimit { get; set; }
   }
}
