/*
 * Represents an operator's work plan: schedule, status, radius and an ordered list of actions, all
 * with change notification from the base class. EndDate is not stored; it is computed from
 * StartDate and Duration. A deep clone gives the copy its own parent and rebuilds the action list,
 * so each cloned action refers to the cloned plan. Other fields are copied shallowly. A static
 * factory builds the default operator plan.
 */
using ZaldeRex.Operations;


namespace ZaldeRex
{
    /// <summary>
    /// Класс представляет собой рабочий план (рабочую программу) оператора
    /// </summary>
    public class Workplan : BaseIreneObject, IWorkplan
    {
        public const string OperatorWorkPlanCode = "****";
        public const string OperatorWorkPlanName = "Operator";
        private string _comments;
        private DateTime _startDate;
        private TimeSpan _duration;
        private eWorkplanState _status;
        private double _radius_m = 100;

        private IList<IWorkplanAction> _actions = new List<IWorkplanAction>();
        private ISubGrid? _parent;

        public Workplan()
        {

        }
        internal IWorkplan DeepClone(ISubGrid? parent, Model.SubGridDictionaries subGridCloneDictionaries)
        {
            Workplan clone = (Workplan)MemberwiseClone();
            clone._parent = parent;
            DeepCloneActions(clone, subGridCloneDictionaries);
            return clone;
        }
        private void DeepCloneActions(Workplan workplanClone, Model.SubGridDictionaries subGridCloneDictionaries)
        {
            // Replaces the list reference that MemberwiseClone copied; otherwise the cloned
            // actions would be appended to the original plan's own list.
            workplanClone._actions = new List<IWorkplanAction>();
            // The Cast throws InvalidCastException if any action is not a WorkplanAction.
            foreach (WorkplanAction action in _actions.Cast<WorkplanAction>())
            {
                workplanClone.Actions.Add(action.DeepClone(workplanClone, subGridCloneDictionaries));
            }
        }
        public static Workplan CreateOperatorWorkPlan()
        {
            // Fixed code and name, approved status, a start of today at midnight and a one-day
            // length, so EndDate is midnight tomorrow. The position is marked invalid.
            return new Workplan
            {
                Parent = null,
                Code = OperatorWorkPlanCode,
                Name = OperatorWorkPlanName,
                Status = eWorkplanState.wsApproved,
                StartDate = DateTime.Today,
                Duration = TimeSpan.FromDays(1),
                Position = GeoPointD.Invalid
            };
        }

        public string Comments
        {
            get => _comments; set => SetProperty(ref _comments, value);
        }
        public DateTime StartDate
        {
            get => _startDate; set => SetProperty(ref _startDate, value);
        }
        public TimeSpan Duration
        {
            // Also notifies EndDate, since EndDate is derived from Duration.
            get => _duration; set => SetProperty(ref _duration, value,
                                                    nameof(Duration), nameof(EndDate));
        }
        public DateTime EndDate
        {
            get => StartDate + Duration;
            // Setting EndDate keeps StartDate and recomputes Duration. For example, a 10:00 start
            // with the end set to 16:00 gives six hours, and an end before the start gives a
            // negative Duration.
            set => Duration = value - StartDate;
        }
        public eWorkplanState Status
        {
            get => _status; set => SetProperty(ref _status, value);
        }
        public double Radius_m
        {
            get => _radius_m; set => SetProperty(ref _radius_m, value);
        }
        public IList<IWorkplanAction> Actions
        {
            // The comparison is by reference, so assigning the same list raises nothing, and
            // in-place edits to the list never raise an event here.
            get => _actions; set => SetProperty(ref _actions, value);
        }
   }
}
