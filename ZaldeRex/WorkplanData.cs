using ZaldeRex.Operations;
#nullable enable

using System;
using System.Collections.Generic;
using Serilog;

namespace ZaldeRex
{
    /// <summary>The actual data-holder class used to hold a Workplan. Accepted by WorkplanScheduler's methods.</summary>
    /// <remarks>The WorkplanData class is used by the GGN serialization process. All members must be bindable</remarks>
    public class WorkplanData : NotifyPropertyChanges, IWorkplanData
    {
        /// <summary>The Grid this Workplan is associated with</summary>
        public IGrid? Parent { get => _parent; set => SetProperty(ref _parent, value); }
        IGrid? _parent;

        /// <summary>Date and time this Workplan was last saved by the Workplan Scheduler</summary>
        public DateTime Timestamp { get => _timestamp; set => SetProperty(ref _timestamp, value); }
        /// <summary>
        /// Holds DateTime.MinValue until a timestamp is assigned.
        /// </summary>
        DateTime _timestamp;

        /// <summary>Name that identifies the Workplan, optionally used as a tag.</summary>
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        /// <summary>
        /// Starts null despite the non-nullable type, so readers must cope with null until a name
        /// is assigned.
        /// </summary>
        string _name = null!;

        /// <summary>Optional comments/notes</summary>
        public string Comments { get => _comments; set => SetProperty(ref _comments, value); }
        /// <summary>
        /// Starts null in the same way as Name.
        /// </summary>
        string _comments = null!;

        /// <summary>
        /// Starts as an empty list, so a new instance has zero workplans rather than null.
        /// </summary>
        private IList<IWorkplan> _workplans = new List<IWorkplan>();

        /// <summary>
        /// Adding or removing items changes the list in place and does not go through SetProperty;
        /// only assigning a new list does.
        /// </summary>
        public IList<IWorkplan> Workplans { get => _workplans; set => SetProperty(ref _workplans, value); }
    }
}
