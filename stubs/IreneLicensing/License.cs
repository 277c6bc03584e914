// Stand-in for the licensing component IreneLicensing (License and LicenseException), which is not
// part of this repository. It holds no key and reads no licence: it always refuses. Every module
// flag is false and the licence is a demo one; nothing can change that.
using System;
using System.IO;

namespace IreneLicensing
{
	public class LicenseException : Exception
	{
		public LicenseException(string message) : base(message)
		{
		}
	}

	public class License
	{
		public License()
		{
		}

		/// <summary>
		/// A licence read from a stream. There is no key to check it against, so the stream
		/// grants nothing.
		/// </summary>
		public License(Stream stream)
		{
		}

		public bool IsDemo => true;

		public bool Operations => false;

		public bool CML => false;

		public bool N1StationCapacity => false;

		public string CompanyName => string.Empty;

		/// <summary>
		/// Never allows a calculation, whatever the size of the grid.
		/// </summary>
		public bool CanStartCapacityCalculation(int pipelines, int stations, int subGrids)
		{
			throw new LicenseException("No valid licence: the capacity calculation cannot start.");
		}
	}
}
