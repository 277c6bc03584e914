// Stands in for the product's licensing component (License, LicenseException), which is not part
// of this source. The stand-in always refuses: there is no key and no licence file, every module
// flag is false, IsDemo is true, and CanStartCapacityCalculation always throws. Nothing changes that.
using System;

namespace DalvaNex
{
    /// <summary>
    /// Thrown when the licence does not allow a calculation.
    /// </summary>
    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message) { }
    }

    public sealed class License
    {
        private static readonly License _instance = new License();

        private License() { }

        public static License Instance => _instance;

        public bool IsDemo => true;
        public bool Administrator => false;
        public bool CmlModule => false;
        public bool CprModule => false;
        public bool GreenPlusModule => false;
        public bool OpsModule => false;
        public bool IexModule => false;
        public bool DsModule => false;
        public bool RapModule => false;
        public bool FinanceModule => false;
        public bool StationDesign => false;
        public bool OnlineMaps => false;
        public bool N1StationCapacity => false;

        public bool IsGreenEnabled(int pipelines) => false;

        /// <summary>
        /// Refuses every grid, whatever its size.
        /// </summary>
        public void CanStartCapacityCalculation(int pipelines, int stations, int subGrids)
        {
            throw new LicenseException(Properties.Messages.License2 ?? "No licence for the capacity calculation.");
        }
    }
}
