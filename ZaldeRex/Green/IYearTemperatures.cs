using System;
using System.Collections.Generic;
using ZaldeRex.Core;
using ZaldeRex.Operations;

namespace ZaldeRex.Green
{
	/// <summary>
	/// A set of temperature values with an specific time interval, covering a set of months (or all year).
	/// </summary>
	public interface IYearTemperatures
	{
		/// <summary>
		/// The sub grid pipenetwork where this curve is being used.
		/// </summary>
		public ISubGrid Parent { get; set; }

		/// <summary>
		/// Status, boolean.
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// Common descriptor.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The collection with temperature values.
		/// </summary>
		public IList<IYearTemperatureValue> YearTemperatureValues { get; set; }
	}

	/// <summary>
	/// Represents an annual air temperature profile
	/// </summary>
	public interface IYearTemperatureValue
	{
		/// <summary>
		/// The date to which this temperature value corresponds to.
		/// </summary>
		public DateTime UTC { get; set; }

		/// <summary>
		/// Temperature in Celsius degrees.
		/// </summary>
		public double T_Celsius { get; set; }
	}
}
