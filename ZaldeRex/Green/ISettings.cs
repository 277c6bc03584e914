using System;
using ZaldeRex.Core;

namespace ZaldeRex.Green
{
	/// <summary>
	/// Configuration of Green losses calculations.
	/// </summary>
	public interface ISettings
	{
		/// <summary>
		/// Method selection.
		/// </summary>
		public eGreenPlusCalculationType GreenPlusCalculationtype { get; set; }

		/// <summary>
		/// Consider error contribution.
		/// </summary>
		public bool ApplyErrorCondition { get; set; }

		/// <summary>
		/// The pipenetwork inlet (supplier).
		/// </summary>
		public IProfileConsumer Supplier { get; set; }

		/// <summary>
		/// Q before.
		/// </summary>
		public double Qbefore_m3h { get; set; }

		/// <summary>
		/// Q after.
		/// </summary>
		public double Qafter_m3h { get; set; }

		/// <summary>
		/// Integration time step size [min].
		/// </summary>
		public int TimeStepSize { get; set; }

		/// <summary>
		/// Integration start (first value).
		/// </summary>
		public DateTime Start { get; set; }

		/// <summary>
		/// Integration end (last value).
		/// </summary>
		public DateTime End { get; set; }

		/// <summary>
		/// Annual air temperature curve.
		/// </summary>
		public IYearTemperatures Temperatures { get; set; }

		/// <summary>
		/// Use day temperatures as reference.
		/// </summary>
		public bool UseDayTemperatures { get; set; }

		/// <summary>
		/// Use default day temperatures.
		/// </summary>
		public bool UseDefaultDayTemperatures { get; set; }

		/// <summary>
		/// Use error func by component (old way) or consider it as e whole (new way).
		/// </summary>
		public bool UseErrorByComponent { get; set; }

		/// <summary>
		/// Lower bound of the temperature range, in Celsius degrees.
		/// </summary>
		public double LowerTemperature_Celsius { get; set; }

		/// <summary>
		/// Upper bound of the temperature range, in Celsius degrees.
		/// </summary>
		public double UpperTemperature_Celsius { get; set; }

		/// <summary>
		/// Number of temperature intervals.
		/// </summary>
		public int TemperatureIntervals { get; set; }

		/// <summary>
		/// EAN of the pipe supplying corresponding to reference water flow.
		/// </summary>
		public long SupplierEAN { get; set; }

		/// <summary>
		/// Index of the sub grid containing the supplier pipe.
		/// </summary>
		public int SupplierSubGridIdx { get; set; }
	}
}
