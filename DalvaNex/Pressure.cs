/*
 * Holds one pressure as a double in pascals, read and written through unit properties that scale
 * it, with the absolute variants adding or removing standard atmospheric pressure. The enum and
 * its static lookup methods map each unit to a display label, or to a format code that the
 * ToString overloads recognise. GetValueInUnit and SetValueInUnit dispatch to the same unit
 * properties, so every write goes through the Pa setter. That setter raises PropertyChanged only
 * when the value really changes. Equality, ordering and subtraction all work on the stored pascal
 * value.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using Newtonsoft.Json;

namespace DalvaNex
{
	[Serializable]
	public class Pressure : IComparable, IFormattable, INotifyPropertyChanged
	{
		/// <summary>
		/// Each member here is handled by every switch below; mbara and Pa2 have properties and
		/// format codes but no enum member.
		/// </summary>
		[TypeConverter(typeof(LocalizedEnumConverter))]
		public enum ePressureUnit
		{
			Pa = 0,
			hPa = 1,
			kPa = 2,
			MPa = 3,
			bar = 4,
			mbar = 5,
			psi = 6,		// psi is converted using PSI to Pa base rate
			bara = 7,
		}

		/// <summary>
		/// Returns the short label also appended by the unit-suffixed ToString formats; an unknown
		/// enum value throws.
		/// </summary>
		public static string UnitString(ePressureUnit unit)
		{
			switch (unit)
			{
				case ePressureUnit.Pa: return PaUnit;
				case ePressureUnit.hPa: return hPaUnit;
				case ePressureUnit.kPa: return kPaUnit;
				case ePressureUnit.MPa: return MPaUnit;
				case ePressureUnit.bar: return barUnit;
				case ePressureUnit.mbar: return mbarUnit;
				case ePressureUnit.psi: return psiUnit;

				case ePressureUnit.bara: return baraUnit;

				default:
					throw new ArgumentException(Properties.Messages.Pressure9);
			}
		}

		/// <summary>
		/// Returns the ToString format code for a bare number in that unit, so
		/// ToString(Format(ePressureUnit.kPa)) gives the value in kPa without a label.
		/// </summary>
		public static string Format(ePressureUnit unit)
		{
			switch (unit)
			{
				case ePressureUnit.Pa: return "PA";
				case ePressureUnit.hPa: return "HPA";
				case ePressureUnit.kPa: return "KPA";
				case ePressureUnit.MPa: return "MPA";
				case ePressureUnit.bar: return "BAR";
				case ePressureUnit.mbar: return "MBAR";
				case ePressureUnit.psi: return "PSI";

				case ePressureUnit.bara: return "BARA";

				default:
					throw new ArgumentException(Properties.Messages.Pressure10);
			}
		}

		/// <summary>
		/// Same as Format but returns the codes ending in U, which make ToString append the unit
		/// label after a space.
		/// </summary>
		public static string FormatWithUnit(ePressureUnit unit)
		{
			switch (unit)
			{
				case ePressureUnit.Pa: return "PAU";
				case ePressureUnit.hPa: return "HPAU";
				case ePressureUnit.kPa: return "KPAU";
				case ePressureUnit.MPa: return "MPAU";
				case ePressureUnit.bar: return "BARU";
				case ePressureUnit.mbar: return "MBARU";
				case ePressureUnit.psi: return "PSIU";
				case ePressureUnit.bara: return "BARAU";

				default:
					throw new ArgumentException(Properties.Messages.Pressure11);
			}
		}

		/// <summary>
		/// Reads the matching unit property, so bara includes the atmospheric offset while the
		/// other units scale the stored value directly.
		/// </summary>
		public double GetValueInUnit(ePressureUnit unit)
		{
			switch (unit)
			{
				case ePressureUnit.Pa: return Pa;
				case ePressureUnit.hPa: return hPa;
				case ePressureUnit.kPa: return kPa;
				case ePressureUnit.MPa: return MPa;
				case ePressureUnit.bar: return bar;
				case ePressureUnit.mbar: return mbar;
				case ePressureUnit.psi: return psi;
				case ePressureUnit.bara: return bara;

				default:
					throw new ArgumentException(Properties.Messages.Pressure10);
			}
		}

		/// <summary>
		/// Each case goes through a unit setter and so through the Pa setter, which raises
		/// PropertyChanged only if the pascal value changes.
		/// </summary>
		public void SetValueInUnit(double value, ePressureUnit unit)
		{
			switch (unit)
			{
				case ePressureUnit.Pa: Pa = value; break;
				case ePressureUnit.hPa: hPa = value; break;
				case ePressureUnit.kPa: kPa = value; break;
				case ePressureUnit.MPa: MPa = value; break;
				case ePressureUnit.bar: bar = value; break;
				case ePressureUnit.mbar: mbar = value; break;
				case ePressureUnit.psi: psi = value; break;
				case ePressureUnit.bara: bara = value; break;

				default:
					throw new ArgumentException(Properties.Messages.Pressure10);
			}
		}

		/// <summary>
		/// Offset between the stored value and the absolute units (PaAbs, mbara, bara, Pa2).
		/// </summary>
		public const double atm = 101325.0; //atmospheric pressure
		/// <summary>
		/// None of the conversions check for this sentinel; they convert it like any other number.
		/// </summary>
		public const double invalid = -1.0e9; // invalid value used for "non-measured" data

		/// <summary>
		/// Stored value, used as relative to atm: PaAbs, bara and mbara add atm to it.
		/// </summary>
		protected double _pressurePa;

		/// <summary>
		/// Pascals per unit: getters divide the stored value by these, setters multiply.
		/// </summary>
		private const double Pa_mbar = 100.0;
		private const double Pa_bar = 100000.0;
		private const double Pa_hPa = 100.0;
		private const double Pa_kPa = 1000.0;
		private const double Pa_MPa = 1000000.0;
		private const double Pa_psi = 6894.76;

		/// <summary>
		/// Static, so it is shared by every instance.
		/// </summary>
		private static ePressureUnit _defaultUnit = ePressureUnit.bar;
		public static ePressureUnit defaultUnit
		{
			get { return _defaultUnit; }
			set { _defaultUnit = value; }
		}

		#region pressure to unit conversion functions

		public const string PaUnit = "Pa";
		public const string hPaUnit = "hPa";
		public const string kPaUnit = "kPa";
		public const string MPaUnit = "MPa";
		public const string mbarUnit = "mbar";
		public const string barUnit = "bar";
		public const string baraUnit = "bara";
		public const string psiUnit = "psi";
		public const string Pa2Unit = "Pa2";

		/// <summary>
		/// Every unit setter ends here. Writing the current value again returns early and raises no
		/// event. The event name is "Pressure", not "Pa".
		/// </summary>
		public double Pa
		{
			set
			{
				if (_pressurePa == value)
				{
					return;
				}
				_pressurePa = value;
				OnPropertyChanged("Pressure");
			}
			get { return _pressurePa; }
		}

		/// <summary>
		/// Absolute pascals: stored 0 reads as 101325, and setting 101325 stores 0.
		/// </summary>
		public double PaAbs
		{
			set { Pa = value - atm; }
			get { return Pa + atm; }
		}

		public double hPa
		{
			get { return _pressurePa / Pa_hPa; }
			set { Pa = value * Pa_hPa; }
		}

		public double kPa
		{
			get { return _pressurePa / Pa_kPa; }
			set { Pa = value * Pa_kPa; }
		}

		public double MPa
		{
			get { return _pressurePa / Pa_MPa; }
			set { Pa = value * Pa_MPa; }
		}

		public double mbar
		{
			get { return _pressurePa / Pa_mbar; }
			set { Pa = value * Pa_mbar; }
		}

		/// <summary>
		/// Example: stored 0 Pa reads (0 + 101325) / 100 = 1013.25 mbara; setting 1000 mbara stores
		/// 100000 - 101325 = -1325 Pa.
		/// </summary>
		public double mbara
		{
			get { return (_pressurePa + atm) / Pa_mbar; }
			set { Pa = value * Pa_mbar - atm; }
		}

		public double bar
		{
			get { return _pressurePa / Pa_bar; }
			set { Pa = value * Pa_bar; }
		}

		/// <summary>
		/// Example: stored 0 Pa reads 1.01325 bara; setting 2 bara stores 200000 - 101325 = 98675
		/// Pa.
		/// </summary>
		public double bara
		{
			get { return (_pressurePa + atm) / Pa_bar; }
			set { Pa = value * Pa_bar - atm; }
		}

		public double psi
		{
			get { return _pressurePa / Pa_psi; }
			set { Pa = value * Pa_psi; }
		}

		/// <summary>
		/// Square of the absolute pressure in Pa: stored 0 reads 101325² ≈ 1.0267e10. The setter
		/// takes the square root. A zero or negative input is treated as 0, which stores -atm, that
		/// is zero absolute pressure.
		/// </summary>
		public double Pa2
		{
			get { return Math.Pow(_pressurePa + atm, 2.0); }
			set { Pa = (value > 0.0 ? Math.Sqrt(value) : 0.0) - atm; }
		}

		#endregion pressure to unit conversion functions

		#region string conversatio functions

		public override string ToString()
		{
			return ToString("G", CultureInfo.CurrentCulture);
		}

		public string ToString(string format)
		{
			return ToString(format, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The number of decimals comes from the shared ViewOptions setting.
		/// </summary>
		public string ToString(string format, IFormatProvider provider)
		{
			return ToString(format, provider, ViewOptions.Instance.Decimals);
		}

		/// <summary>
		/// The format code is compared without regard to case, and the number is always printed
		/// fixed-point with dec decimals. Example: stored 150000 Pa, "baru", dec 2, invariant
		/// culture gives "1.50 bar". Null or empty format, "G", and any unrecognised code all give
		/// pascals with the "Pa" label.
		/// </summary>
		public string ToString(string format, IFormatProvider provider, int dec)
		{
			if (string.IsNullOrEmpty(format)) format = "G";
			if (provider == null) provider = CultureInfo.CurrentCulture;

			string nformat = string.Format("F{0}", dec);

			switch (format.ToUpperInvariant())
			{
				case "PA":
					return Pa.ToString(nformat, provider);

				case "HPA":
					return hPa.ToString(nformat, provider);

				case "KPA":
					return kPa.ToString(nformat, provider);

				case "MPA":
					return MPa.ToString(nformat, provider);

				case "MBAR":
					return mbar.ToString(nformat, provider);

				case "MBARA":
					return mbara.ToString(nformat, provider);

				case "BAR":
					return bar.ToString(nformat, provider);

				case "BARA":
					return bara.ToString(nformat, provider);

				case "PSI":
					return psi.ToString(nformat, provider);
						
				case "PA2":
					return Pa2.ToString(nformat, provider);

				case "PAU":
					return string.Format("{0} {1}", Pa.ToString(nformat, provider), PaUnit);

				case "HPAU":
					return string.Format("{0} {1}", hPa.ToString(nformat, provider), hPaUnit);

				case "KPAU":
					return string.Format("{0} {1}", kPa.ToString(nformat, provider), kPaUnit);

				case "MPAU":
					return string.Format("{0} {1}", MPa.ToString(nformat, provider), MPaUnit);

				case "MBARU":
					return string.Format("{0} {1}", mbar.ToString(nformat, provider), mbarUnit);

				case "MBARAU":
					return string.Format("{0} {1}", mbara.ToString(nformat, provider), mbarUnit);

				case "BARU":
					return string.Format("{0} {1}", bar.ToString(nformat, provider), barUnit);

				case "BARAU":
					return string.Format("{0} {1}", bara.ToString(nformat, provider), baraUnit);

				case "PSIU":
					return string.Format("{0} {1}", psi.ToString(nformat, provider), psiUnit);

				case "PA2U":
					return string.Format("{0} {1}", Pa2.ToString(nformat, provider), Pa2Unit);

				case "G":
				default:
					return Pa.ToString(nformat, provider) + " " + PaUnit;
			}
		}

		#endregion string conversatio functions

		#region interface IComparable implementation

		/// <summary>
		/// Orders by the stored pascal value. A null or non-Pressure argument throws
		/// ArgumentException, because the is test fails for both.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is Pressure)
			{
				return _pressurePa.CompareTo((obj as Pressure)._pressurePa);
			}
			throw new ArgumentException(Properties.Messages.Pressure14);
		}

		#endregion interface IComparable implementation

		#region interface ICloneable implementation"

		/// <summary>
		/// Copies the value without raising an event. It also copies the current PropertyChanged
		/// delegate, so handlers on the original are called for changes to the clone too.
		/// </summary>
		public Pressure Clone()
		{
			return new Pressure()
			{
				_pressurePa = this._pressurePa,
				PropertyChanged = this.PropertyChanged
			};
		}

		/// <summary>
		/// Goes through the Pa setter, so the destination keeps its own handlers and notifies them
		/// only if its value actually changes.
		/// </summary>
		public void CopyTo(Pressure destination)
		{
			// not so simple - keep references to PropertyChanged !!!
			destination.Pa = this.Pa;
		}

		#endregion interface ICloneable"

		#region Equality

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		/// <filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			// A non-Pressure argument becomes null through the as cast, so the typed overload
			// returns false.
			return this.Equals(obj as Pressure);
		}

		public bool Equals(Pressure val)
		{
			if ((object)val == null)
				return false;

			if (object.ReferenceEquals(this, val))
				return true;

			// An instance of a derived class never equals a base instance with the same value.
			if (GetType() != val.GetType())
				return false;

			// Exact double comparison, with no tolerance, on the value GetHashCode also uses.
			return Pa == val.Pa;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override int GetHashCode()
		{
			// Hashes the same value Equals compares, so equal pressures give equal hash codes.
			return Pa.GetHashCode();
		}

		#endregion Equality

		#region Comparison operators

		/// <summary>
		/// Define the is-equal-to operator.
		/// </summary>
		/// <returns>true if the instances are equal.</returns>
		public static bool operator == (Pressure lhs, Pressure rhs)
		{
			// adapted from M$'s recommendation for operator == (best as of Net 4.5)
			// http://msdn.microsoft.com/en-us/library/ms173147.aspx
			if (object.ReferenceEquals(lhs, null))
			{
				// Two null references are equal; a null left side never equals a non-null right
				// side.
				if (object.ReferenceEquals(rhs, null))
					return true;
				else
					return false;
			}

			// A null right side reaches Equals, which returns false.
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Define the is-not-equal-to operator.
		/// </summary>
		/// <returns>true if the instances don't have same pressure.</returns>
		public static bool operator !=(Pressure lhs, Pressure rhs)
		{
			// Built on ==, so null handling is the same.
			return !(lhs == rhs); // use already defined operator ==
		}

		/// <summary>
		/// Define the is-less-than-or-equal-to operator.
		/// </summary>
		/// <returns>true if left is less than or equal to right.</returns>
		public static bool operator <= (Pressure lhs, Pressure rhs)
		{
			// The ordering operators dereference both operands, so neither may be null, unlike ==
			// and !=.
			return lhs.Pa <= rhs.Pa;
		}

		/// <summary>
		/// Define the is-greater-than-or-equal-to operator.
		/// </summary>
		/// <returns>true if left is greater than or equal to right.</returns>
		public static bool operator >=(Pressure lhs, Pressure rhs)
		{
			return lhs.Pa >= rhs.Pa;
		}

		/// <summary>
		/// Define the is-greater-than operator.
		/// </summary>
		/// <returns>true if left is greater than right.</returns>
		public static bool operator >(Pressure lhs, Pressure rhs)
		{
			return lhs.Pa > rhs.Pa;
		}

		/// <summary>
		/// Define the is-less-than operator.
		/// </summary>
		/// <returns>true if left is less than right.</returns>
		public static bool operator <(Pressure lhs, Pressure rhs)
		{
			return lhs.Pa < rhs.Pa;
		}

		#endregion Comparison operators

		#region operator - 

		/// <summary>
		/// The result is a new instance with no subscribers. It is built by setting the field, so
		/// no event is raised. Example: 250000 Pa − 100000 Pa = 150000 Pa, read as bar = 1.5.
		/// </summary>
		public static Pressure operator - (Pressure a, Pressure b)
		{
			// Created with the parameterless constructor, so the new instance starts at 0 Pa.
			Pressure retval = new Pressure();
			retval._pressurePa = a._pressurePa - b._pressurePa;
			return retval;
		}

		#endregion operator -

		#region INotifyPropertyChanged interface impl.

		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string info)
		{
			// Copies the delegate to a local first, so an unsubscribe between the null check and
			// the call cannot leave it null.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(info));
			}
		}

		#endregion INotifyPropertyChanged interface impl.
	}
}
