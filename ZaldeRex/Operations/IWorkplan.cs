using System;
using System.Collections.Generic;
using ZaldeRex.Enums;
using System.ComponentModel.DataAnnotations; //Display attribute
using System.ComponentModel; //TypeConverter
using ZaldeRex.Resources;

namespace ZaldeRex.Operations
{
	/// <summary>
	/// Represents a workplan.
	/// </summary>
	public interface IWorkplan : IIreneObject
	{
		/// <summary>
		/// Work area redius, in meters.
		/// </summary>
		public double Radius_m { get; set; }
		/// <summary>
		/// Work plan comments.
		/// </summary>
		public string Comments { get; set; }
		/// <summary>
		/// Start date.
		/// </summary>
		public DateTime StartDate { get; set; }
		/// <summary>
		/// Duration, from start.
		/// </summary>
		public TimeSpan Duration { get; set; }
		/// <summary>
		/// End date.
		/// </summary>
		public DateTime EndDate { get; set; }
		/// <summary>
		/// Actual state.
		/// </summary>
		public eWorkplanState Status { get; set; }
		/// <summary>
		/// A list of actions.
		/// </summary>
		public IList<IWorkplanAction> Actions { get; }
	}

	/// <summary>
	/// One action unit (either prescriptive or retrospective).
	/// </summary>
	public interface IWorkplanAction
	{
		/// <summary>
		/// The upstream work plan.
		/// </summary>
		public IWorkplan Parent { get; set; }

		/// <summary>
		/// The action spatial reference.
		/// </summary>
		public GeoPointD Position { get; set; }

		/// <summary>
		/// Time span between start date and the action point in time.
		/// </summary>
		public TimeSpan ScheduledAt { get; set; }

		/// <summary>
		/// The actual date of the planned action.
		/// </summary>
		public DateTime ActionDate { get; }

		/// <summary>
		/// If true, this action is not affected by changes in the schedule (schedule does not depend on).
		/// </summary>
		public bool Persistent { get; set; }

		/// <summary>
		/// Action descriptor.
		/// </summary>
		public eActionDescriptor Ad { get; set; }

		/// <summary>
		/// If needed, some action data structure.
		/// </summary>
		public object? ActionData { get; set; }

		/// <summary>
		/// The associated object to which to perform the action.
		/// </summary>
		public IIreneObject? Asset { get; set; }

		/// <summary>
		/// The new asset id to attribute.
		/// </summary>
		public string? AssetId { get; set; }
	}

	/// <summary>
	/// A work plan data holder, with some informative attributes.
	/// Only one work plan data collections is managed by a Grid instance.
	/// </summary>
	public interface IWorkplanData
	{
		/// <summary>
		/// The pipe grid function, associated with this data.
		/// </summary>
		public IGrid Parent { get; set; }

		/// <summary>
		/// Reference timestamp (defaults to datetime.now).
		/// </summary>
		public DateTime Timestamp { get; set; }

		/// <summary>
		/// Common name / id.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Persist comments.
		/// </summary>
		public string Comments { get; set; }

		/// <summary>
		/// The collection of work plans.
		/// Only one collection is managed by a Grid instance.
		/// </summary>
		public IList<IWorkplan> Workplans { get; }
	}

	/// <summary>
	/// Default set of leak sizes.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum eLeakSize
	{
		/// <summary>
		/// Description holds a resource key, not display text; it must match a property name on
		/// EnumResources, where the localized text is looked up.
		/// </summary>
		[Display(Description = "lsFull", ResourceType = typeof(EnumResources))] full,
		[Display(Description = "lsLarge", ResourceType = typeof(EnumResources))] large,
		[Display(Description = "lsMinor", ResourceType = typeof(EnumResources))] minor,
		[Display(Description = "lsSmall", ResourceType = typeof(EnumResources))] small,
		/// <summary>
		/// Newly added members need their own Display attribute and resource key for the type
		/// converter to show a localized description.
		/// </summary>
		[Display(Description = "lsVerySmall", ResourceType = typeof(EnumResources))] verysmall,
	}

	/// <summary>
	/// Different states of a work plan, in terms of applicability.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum eWorkplanState
	{
		/// <summary>
		/// The Description keys here repeat the member names, so renaming a member and its key must
		/// be done together with the EnumResources entry.
		/// </summary>
		[Display(Description = "wsProposed", ResourceType = typeof(EnumResources))] wsProposed,
		[Display(Description = "wsApproved", ResourceType = typeof(EnumResources))] wsApproved,
		[Display(Description = "wsObsolete", ResourceType = typeof(EnumResources))] wsObsolete,
		[Display(Description = "wsDismissed", ResourceType = typeof(EnumResources))] wsDismissed,

		// The callers' name for the same value.
		Active = wsApproved
	}
}
