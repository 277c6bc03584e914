/*
 * Holds one gas's properties, seeded from the application's saved default settings at
 * construction, and moves them between the object, those defaults and an XML file. Saving runs
 * UpdateSettings so six settings items hold the current values, then writes each item. Loading
 * reads the same six items from a node's children by position and copies their values back. Cp, K,
 * Hi and id never go to the file, so a loaded gas keeps whatever values those already had.
 */
using DalvaNex.Properties;
using System;
using System.Xml;

namespace DalvaNex
{
    public class Gas
    {
        public SubGrid Parent { get; set; }

        public int id { get; set; }

        public string Name { get; set; } = Settings.Default.GasDefault_Name;

        public double DichtheidNormaalCondities { get; set; } = Settings.Default.GasDefault_Density;

        public double DichtheidBedrijfsCondities
        {
            get
            {
                // Density at normal conditions (273.15 K, 101325 Pa), which the pipe resistance
                // needs: DichtheidNormaalCondities is the density given at TRef and PRef, so it is
                // scaled by TRef/273.15 and by 101325/PRef. With TRef 288.15 K and PRef 101325 Pa,
                // a density of 0.8 gives 0.8 * 288.15 / 273.15 ≈ 0.844.
                return DichtheidNormaalCondities * this.TRef.Kelvin / 273.15 * Pressure.atm / this.PRef.PaAbs;
            }
        }

        public double DynamischeViscositeit { get; set; } = Settings.Default.GasDefault_Viscosity;

        public double compressibility { get; set; } = Settings.Default.GasDefault_Compressibility;

        public Pressure PRef { get; } = new Pressure { PaAbs = Settings.Default.GasDefault_PRef };

        public Temperature TRef { get; } = new Temperature {Kelvin = Settings.Default.GasDefault_TRef};

        public double Cp { get; set; } = Settings.Default.GasDefault_Cp;

        public double K { get; set; } = Settings.Default.GasDefault_K;

        public double Hi { get; set; } = Settings.Default.GasDefault_Hi;

        public StringSettingsItem NameSettings { get; } = new StringSettingsItem { Name = "Id" };

        public DoubleSettingsItem DensitySettings { get; } = new DoubleSettingsItem { Name = "Dens", MinValue = 0, MaxValue = 1000 };

        public DoubleSettingsItem ViscositySettings { get; } = new DoubleSettingsItem { Name = "Visc", MinValue = 0, MaxValue = 1000 };

        public DoubleSettingsItem CompressibilitySettings { get; } = new DoubleSettingsItem { Name = "Z", MinValue = 0, MaxValue = 1000 };

        public DoubleSettingsItem PressureReferenceSettings { get; } = new DoubleSettingsItem { Name = "RefP", MinValue = 0, MaxValue = 100000000 };

        public DoubleSettingsItem TemperatureReferenceSettings { get; } = new DoubleSettingsItem { Name = "RefT", MinValue = -100, MaxValue = 100 };

        public void CalculateCompressibility(Pressure pmax, Pressure pmin)
        {
            // Mean pressure over the range: 2/3 * (pmax³ - pmin³) / (pmax² - pmin²), in bar. With
            // pmax 8 and pmin 4 this is 2/3 * 448 / 48 ≈ 6.22 bar. Equal pmax and pmin
            // give pmax as the mean pressure.
            double pa = pmax.bara == pmin.bara ? pmax.bara :
                (2.0 / 3.0)
                * (Math.Pow(pmax.bara, 3) - Math.Pow(pmin.bara, 3)) / (Math.Pow(pmax.bara, 2) - Math.Pow(pmin.bara, 2));

            // The result falls linearly with the mean pressure: for pa ≈ 6.22 bar it is 1 - 0.0021
            // * 6.22 ≈ 0.987.
            this.compressibility = 1.0 - 0.0021 * pa;
        }

        /// <summary>
        /// This is a shallow copy, so the clone and the original share the same PRef, TRef and
        /// settings-item objects, and changing a member of one of them through either gas changes
        /// both.
        /// </summary>
        public Gas Clone()
        {
            return (Gas)MemberwiseClone();
        }

        public bool EqualByName(Gas other)
        {
            if (other == null)
            {
                return false;
            }

            // Names match when they are the same reference, which includes both being null, or
            // when they are equal under an ordinal case-insensitive comparison. A null own name
            // against a non-null one gives false.
            return ReferenceEquals(this.Name, other.Name) || (this.Name != null && this.Name.Equals(other.Name, StringComparison.OrdinalIgnoreCase));
        }

        public bool EqualByValue(Gas other)
        {
            if (other == null)
            {
                return false;
            }

            // Doubles are compared exactly, and Name, id and DynamischeViscositeit are left out,
            // so two gases that differ only in viscosity count as equal.
            return this.DichtheidNormaalCondities.Equals(other.DichtheidNormaalCondities)
                   && this.K.Equals(other.K)
                   && this.compressibility.Equals(other.compressibility)
                   && this.PRef.Equals(other.PRef)
                   && this.TRef.Equals(other.TRef)
                   && this.Cp.Equals(other.Cp)
                   && this.Hi.Equals(other.Hi);
        }

        public void CopyTo(Gas destination)
        {
            // Every stored value except Parent is copied, and id is copied too. Reference pressure
            // and temperature are written into the destination's own PRef and TRef objects, not
            // shared. A null destination throws a NullReferenceException.
            destination.id = this.id;
            destination.compressibility = this.compressibility;
            destination.DynamischeViscositeit = this.DynamischeViscositeit;
            destination.Name = this.Name;
            destination.PRef.mbar = this.PRef.mbar;
            destination.DichtheidNormaalCondities = this.DichtheidNormaalCondities;
            destination.TRef.Kelvin = this.TRef.Kelvin;
            destination.Cp = this.Cp;
            destination.K = this.K;
            destination.Hi = this.Hi;
        }

        public void SaveToFile(XmlWriter writer)
        {
            // Must run before the writes so each item holds the current values. The write order
            // below is the child index order that ReadFromNode reads, so both must change
            // together.
            this.UpdateSettings();
            this.NameSettings.WriteXML(writer);
            this.DensitySettings.WriteXML(writer);
            this.ViscositySettings.WriteXML(writer);
            this.CompressibilitySettings.WriteXML(writer);
            this.PressureReferenceSettings.WriteXML(writer);
            this.TemperatureReferenceSettings.WriteXML(writer);
        }

        public static void CopyToDefaultGas(Gas gas)
        {
            // Later new Gas instances start from these values, because the property initializers
            // read Settings.Default. Nothing here saves the settings.
            Settings.Default.GasDefault_Name = gas.Name;
            Settings.Default.GasDefault_Compressibility = gas.compressibility;
            Settings.Default.GasDefault_Density = gas.DichtheidNormaalCondities;
            Settings.Default.GasDefault_Viscosity = gas.DynamischeViscositeit;
            Settings.Default.GasDefault_PRef = gas.PRef.PaAbs;
            Settings.Default.GasDefault_TRef = gas.TRef.Kelvin;
            Settings.Default.GasDefault_Hi = gas.Hi;
            Settings.Default.GasDefault_Cp = gas.Cp;
            Settings.Default.GasDefault_K = gas.K;
        }

        public void ReadFromNode(XmlNode node)
        {
            // Expects at least six child nodes in the order SaveToFile writes them. Fewer children
            // fail at the missing index.
            this.NameSettings.ReadXML(node.ChildNodes[0]);
            this.DensitySettings.ReadXML(node.ChildNodes[1]);
            this.ViscositySettings.ReadXML(node.ChildNodes[2]);
            this.CompressibilitySettings.ReadXML(node.ChildNodes[3]);
            this.PressureReferenceSettings.ReadXML(node.ChildNodes[4]);
            this.TemperatureReferenceSettings.ReadXML(node.ChildNodes[5]);

            this.Name = this.NameSettings.Value;
            this.DichtheidNormaalCondities = this.DensitySettings.Value;
            this.DynamischeViscositeit = this.ViscositySettings.Value;
            this.compressibility = this.CompressibilitySettings.Value;
            this.PRef.PaAbs = this.PressureReferenceSettings.Value;
            // The sixth item holds a Celsius value, matching what UpdateSettings stores.
            this.TRef.Celsius = this.TemperatureReferenceSettings.Value;
        }

        public static Gas FromDefaultGas()
        {
            // The property initializers take the current Settings.Default values, so the result
            // reflects the last CopyToDefaultGas.
            return new Gas();
        }

        private void UpdateSettings()
        {
            this.NameSettings.Value = this.Name;
            this.DensitySettings.Value = this.DichtheidNormaalCondities;
            this.ViscositySettings.Value = this.DynamischeViscositeit;
            this.CompressibilitySettings.Value = this.compressibility;
            this.PressureReferenceSettings.Value = this.PRef.PaAbs;
            // Reference temperature goes out in Celsius, which fits the item's -100 to 100 range.
            // Reference pressure goes out as absolute pascals.
            this.TemperatureReferenceSettings.Value = this.TRef.Celsius;
        }

        //Constanten
        public const double sm_air = 1.293;
    }
}
