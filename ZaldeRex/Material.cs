using ZaldeRex.CML;
using System.Collections.Generic;

namespace ZaldeRex
{
    public class MaterialFamily : NotifyPropertyChanges, IMaterialFamily
    {
        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        public MaterialFamily DeepClone() => (MaterialFamily)MemberwiseClone();

        public override string ToString() => Name;
    }

    /// <summary>
    /// One pipe size of a material family: inner diameter and roughness in metres.
    /// </summary>
    public class MaterialDiameter : NotifyPropertyChanges, IMaterialDiameter
    {
        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private double _diameter_m;
        public double Diameter_m { get => _diameter_m; set => SetProperty(ref _diameter_m, value); }

        /// <summary>
        /// Outer diameter, by which an import matches a pipe to its material.
        /// </summary>
        private double _outsideDiameter_m;
        public double OutsideDiameter_m { get => _outsideDiameter_m; set => SetProperty(ref _outsideDiameter_m, value); }

        private double _roughness_m;
        public double Roughness_m { get => _roughness_m; set => SetProperty(ref _roughness_m, value); }

        private IMaterialFamily _family;
        public IMaterialFamily Family { get => _family; set => SetProperty(ref _family, value); }

        private IMainDataType _cMLdata;
        public IMainDataType CMLdata { get => _cMLdata; set => SetProperty(ref _cMLdata, value); }

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        /// <summary>
        /// The clone takes its family from famDict by Idx and gets its own CML data.
        /// </summary>
        public MaterialDiameter DeepClone(IDictionary<int, IMaterialFamily> famDict)
        {
            var clone = (MaterialDiameter)MemberwiseClone();
            if (_family != null)
                famDict.TryGetValue(_family.Idx, out clone._family);
            clone._cMLdata = ((CML.CML.MainDataType)_cMLdata)?.DeepClone();
            return clone;
        }

        public override string ToString() => Name;
    }
}
