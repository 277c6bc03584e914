/*
 * Holds one error condition: an index, an id, an active flag and four lists of stations and
 * profile consumers. Each setter goes through the base SetProperty, which only sees a whole list
 * being replaced, not items added to or removed from it. DeepClone makes a member copy and then
 * rebuilds every list by looking up the matching objects in another sub grid, so the clone refers
 * to that grid's stations and consumers rather than to the originals.
 */
using ZaldeRex.Interface;
using ZaldeRex.Interface.IreneGreen;

namespace ZaldeRex.Green
{
    public class ErrorCondition : NotifyPropertyChanges, IErrorCondition
    {
        private int _idx;

        private string _id;

        private bool _active = false;

        private IList<IStation> _stations = new List<IStation>();

        private IList<IProfileConsumer> _consumers = new List<IProfileConsumer>();

        private IList<IStation> _stationMOPs = new List<IStation>();

        private IList<IProfileConsumer> _customerMOPs = new List<IProfileConsumer>();

        /// <summary>
        /// MemberwiseClone carries over the index, id and active flag; the four list fields would
        /// still be shared with this instance until each helper below replaces them on the clone.
        /// </summary>
        internal IErrorCondition DeepClone(ISubGrid parentForClone)
        {
            ErrorCondition clone = (ErrorCondition)this.MemberwiseClone();
            SetStationClones(parentForClone, clone);
            SetProfileConsumerClones(parentForClone, clone);
            SetStationMOPClones(parentForClone, clone);
            SetConsumerMOPClones(parentForClone, clone);

            return clone;
        }

        private void SetStationClones(ISubGrid parentForClone, ErrorCondition clone)
        {
            // Stations are matched by Idx; when the target grid holds several with the same Idx
            // the first one wins, and a station with no match is dropped, so the clone's list can
            // be shorter. Example: stations with Idx 3 and 7 against a grid containing only Idx 7
            // give a one-item list.
            var clonedStations = _stations.Select(item =>
                                                        new {
                                                            orgData = item,
                                                            station = parentForClone.Stations.Where(s => s.Idx == item.Idx)
                                                              .FirstOrDefault()
                                                        })
                              .Where(a => a.station is not null)
                              .Select(a => a.station);

            // Building a new list runs the query once here, so the clone does not hold a lazy
            // query over parentForClone.
            clone._stations = new List<IStation>(clonedStations);
        }

        private void SetProfileConsumerClones(ISubGrid parentForClone, ErrorCondition clone)
        {
            // Consumers are matched by Code rather than Idx, with the same first-match and
            // drop-if-missing rules as for stations.
            var clonedConsumers = _consumers.Select(item =>
                                                        new {
                                                            orgData = item,
                                                            customer = parentForClone.ProfileConsumers.Where(p => p.Code == item.Code)
                                                              .FirstOrDefault()
                                                        })
                              .Where(a => a.customer is not null)
                              .Select(a => a.customer);

            clone._consumers = new List<IProfileConsumer>(clonedConsumers);
        }

        /// <summary>
        /// Same Idx lookup as SetStationClones, applied to the separate MOP station list.
        /// </summary>
        private void SetStationMOPClones(ISubGrid parentForClone, ErrorCondition clone)
        {
            var clonedStationMOPs = _stationMOPs.Select(item =>
                                                        new {
                                                            orgData = item,
                                                            station = parentForClone.Stations.Where(s => s.Idx == item.Idx)
                                                              .FirstOrDefault()
                                                        })
                              .Where(a => a.station is not null)
                              .Select(a => a.station);

            clone._stationMOPs = new List<IStation>(clonedStationMOPs);
        }

        /// <summary>
        /// Same Code lookup as SetProfileConsumerClones, applied to the MOP consumer list.
        /// </summary>
        private void SetConsumerMOPClones(ISubGrid parentForClone, ErrorCondition clone)
        {
            var clonedCustomerMOPs = _customerMOPs.Select(item =>
                                                        new {
                                                            orgData = item,
                                                            customer = parentForClone.ProfileConsumers.Where(p => p.Code == item.Code)
                                                              .FirstOrDefault()
                                                        })
                              .Where(a => a.customer is not null)
                              .Select(a => a.customer);

            clone._customerMOPs = new List<IProfileConsumer>(clonedCustomerMOPs);
        }

        public int Idx
        {
            get => _idx;
            set => SetProperty(ref _idx, value);
        }

        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value);
        }

        /// <summary>
        /// Assigning replaces the list reference; items added through the getter change this
        /// object's list directly without passing through SetProperty.
        /// </summary>
        public IList<IStation> Stations
        {
            get => _stations;
            set => SetProperty(ref _stations, value);
        }

        public IList<IProfileConsumer> Consumers
        {
            get => _consumers;
            set => SetProperty(ref _consumers, value);
        }

        public IList<IStation> StationMOPs
        {
            get => _stationMOPs;
            set => SetProperty(ref _stationMOPs, value);
        }

        public IList<IProfileConsumer> CustomerMOPs
        {
            get => _customerMOPs;
            set => SetProperty(ref _customerMOPs, value);
        }
    }
}
