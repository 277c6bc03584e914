/*
 * Describes one pipe: geometry, material, construction data, small consumers, CML data and a
 * calculation result, each exposed as a property. DeepCloneWithoutResult copies the pipe for
 * another sub-grid. It takes a memberwise copy, then replaces the shared parts: the material and
 * small-consumer definitions are resolved through that sub-grid's lookup tables, coordinates and
 * CML data get their own copies, and the result is cleared. Position is derived from Bounds rather
 * than stored.
 */
using ZaldeRex.CML;
using ZaldeRex.Enums;
using ZaldeRex.Model;
using ZaldeRex.Results;
using ZaldeRex.Uids;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZaldeRex
{
    public class Pipeline : BaseIreneObject, IPipeline
    {
        internal IPipeline DeepCloneWithoutResult(SubGridDictionaries subGridCloneDictionaries)
        {
            Pipeline clone = (Pipeline)MemberwiseClone();
            // Each step replaces one field that MemberwiseClone left shared with the original.
            SetCloneMaterial(clone, subGridCloneDictionaries.MaterialsDict);
            DeepCloneSmallConsumers(clone, subGridCloneDictionaries.SmallCustomerDict);
            DeepCloneCoordinates(clone);
            DeepCloneCMLData(clone);

            // Cleared so the copy carries no result from the original.
            clone._calc = null;

            return clone;
        }

        private void SetCloneMaterial(Pipeline pipelineClone, IDictionary<int, IMaterialDiameter> matDict)
        {
            // Looks the material up by Idx in the target sub-grid's table; on a miss, TryGetValue
            // sets the clone's material to null. _material must be non-null, since its Idx is
            // read.
            matDict.TryGetValue(_material.Idx, out pipelineClone._material);
        }

        private void DeepCloneSmallConsumers(Pipeline pipelineClone, IDictionary<int, ISmallCustomerDefinition> scDefDict)
        {
            // A new list, pre-sized to the source count, so the clone no longer shares the
            // original list. Every element must be a SmallConsumer, and each is cloned with the
            // definition table passed in.
            pipelineClone._smallConsumers = new List<ISmallConsumer>(_smallConsumers.Count);

            foreach (SmallConsumer smallConsumer in _smallConsumers.Cast<SmallConsumer>())
                pipelineClone._smallConsumers.Add(smallConsumer.DeepClone(scDefDict));
        }

        private void DeepCloneCoordinates(Pipeline pipelineClone)
        {
            // Each point is rebuilt with the GeoPointD copy constructor into a new list, so adding
            // or removing points on the clone leaves the original untouched.
            pipelineClone._coordinates = new List<GeoPointD>(_coordinates.Count);

            foreach (var coord in _coordinates)
                pipelineClone._coordinates.Add(new GeoPointD(coord));
        }

        private void DeepCloneCMLData(Pipeline pipelineClone)
        {
            // Null CML data stays null in the clone.
            pipelineClone._cMLdata = ((CML.CML.MainDataType)_cMLdata)?.DeepClone();
        }

        private IList<GeoPointD> _coordinates = new List<GeoPointD>();
        private IList<ISmallConsumer> _smallConsumers = new List<ISmallConsumer>();
        private GeoRectangleD _bounds = GeoRectangleD.CreateEmptyRect(eCoordinateSystem.EPSG3857);

        #region Properties
        [DisplayName(IreneObjectNames.SmallConsumers)]
        public double AantalKleinverbruikers => SmallConsumers.Sum(item => item.Count);

        public override GeoPointD Position
        {
            get
            {
                // _bounds starts as an empty EPSG3857 rectangle, so a pipeline reports
                // GeoPointD.Invalid until Bounds is set to a non-empty one.
                if (!Bounds.IsEmpty)
                    return Bounds.Centre;

                return GeoPointD.Invalid;
            }

            // The setter discards the value, so Position can only change through Bounds.
            set
            {

            }
        }

        private IMaterialDiameter _designMaterial = null;
        [DisplayName(IreneObjectNames.DesignMaterial)]
        public IMaterialDiameter DesignMaterial
        {
            get
            {
                return _designMaterial;
            }

            set
            {
                SetProperty(ref _designMaterial, value);
            }
        }

        private double _length_m = 0;
        [DisplayName(IreneObjectNames.Length)]
        public double Length_m
        {
            get
            {
                return _length_m;
            }

            set
            {
                SetProperty(ref _length_m, value);
            }
        }

        private double _supply = 0;
        [DisplayName(ProlineObjectNames.Supply)]
        public double Supply
        {
            get
            {
                return _supply;
            }

            set
            {
                SetProperty(ref _supply, value);
            }
        }

        private int _year = 0;
        [DisplayName(CMLObjectNames.BuildYear)]
        public int Year
        {
            get
            {
                return _year;
            }

            set
            {
                SetProperty(ref _year, value);
            }
        }

        private ePipelineState _state = ePipelineState.EXISTING;
        [DisplayName(ProlineObjectNames.State)]
        public ePipelineState State
        {
            get
            {
                return _state;
            }

            set
            {
                SetProperty(ref _state, value);
            }
        }

        private IMaterialDiameter _material = null;
        [DisplayName(CMLObjectNames.Material)]
        public IMaterialDiameter Material
        {
            get
            {
                return _material;
            }

            set
            {
                SetProperty(ref _material, value);
            }
        }

        [DisplayName(CMLObjectNames.SmallConsumers)]
        public IList<ISmallConsumer> SmallConsumers
        {
            get
            {
                return _smallConsumers;
            }

            set
            {
                SetProperty(ref _smallConsumers, value);
            }
        }

        public IList<GeoPointD> Coordinates
        {
            get
            {
                return _coordinates;
            }

            set
            {
                SetProperty(ref _coordinates, value);
            }
        }

        [DisplayName(ProlineObjectNames.Bounds)]
        public GeoRectangleD Bounds
        {
            get { return _bounds; }

            set
            {
                SetProperty(ref _bounds, value);
            }
        }

        private IMainDataType _cMLdata = null;
        [DisplayName(CMLObjectNames.MainDataType)]
        public IMainDataType CMLdata
        {
            get
            {
                return _cMLdata;
            }

            set
            {
                SetProperty(ref _cMLdata, value);
            }
        }

        /// <summary>
        /// Reset to null by DeepCloneWithoutResult.
        /// </summary>
        private IMainResult _calc;

        [DisplayName(IreneObjectNames.Calc)]
        public IMainResult Calc
        {
            get { return _calc; }
            set { SetProperty(ref _calc, value); }
        }

        /// <summary>
        /// Also the key that Leak cloning uses in PipelineDict to find an already cloned pipe.
        /// </summary>
        private int _idx = 0;
        /// <summary>
        /// Sort of internal pipe sequence number, needed to import dbf.
        /// </summary>
        [DisplayName(IreneObjectNames.Idx)]
        public int Idx
        {
            get
            {
                return _idx;
            }

            set
            {
                SetProperty(ref _idx, value);
            }
        }

        #endregion


    }
}
