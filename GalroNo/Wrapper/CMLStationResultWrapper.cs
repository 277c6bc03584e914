/*
 * Wraps a CML station result, exposing its station reference and two nullable values through the
 * base wrapper's GetValue and SetValue; only the model is passed, with no undo history.
 */
using ZaldeRex.CML;
using IStationResult = ZaldeRex.CML.IStationResult;
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    public class CMLStationResultWrapper : ModelWrapper<IStationResult>
    {
        /// <summary>
        /// Holds the station object itself, not a number.
        /// </summary>
        public IStation Idx
        {
            get => GetValue<IStation>();
            set => SetValue(value);
        }
        public double? ML
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

        public double? CML
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

        public CMLStationResultWrapper(IStationResult model) : base(model)
        {
        }
    }
}
