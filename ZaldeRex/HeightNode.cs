/*
 * Stores a height and an optional calculation result for a node. DeepClone copies the node field
 * by field, then swaps in a clone of the result bound to the given sub-grid, or null when there is
 * none.
 */
using System.ComponentModel;
using ZaldeRex.Results;
using ZaldeRex.Uids;

namespace ZaldeRex
{
    public class HeightNode : BaseIreneObject, IHeightNode
    {
        internal IHeightNode DeepClone(ISubGrid parentForClone)
        {
            // MemberwiseClone already copies H_m, so only the result needs replacing.
            HeightNode clone = (HeightNode)MemberwiseClone();

            DeepCloneHeightNodeResult(parentForClone, clone);

            return clone;
        }

        private void DeepCloneHeightNodeResult(ISubGrid parent, HeightNode heightNodeClone)
        {
            heightNodeClone._calc = ((HeightNodeResult)_calc)?.DeepClone(parent);
        }

        private double _h_m = 0;
        [DisplayName(IreneObjectNames.H)]
        public double H_m
        {
            get { return _h_m; }

            set
            {
                SetProperty(ref _h_m, value);
            }
        }

        private IHeightNodeResult _calc;

        [DisplayName(IreneObjectNames.Calc)]
        public IHeightNodeResult Calc
        {
            get { return _calc; }
            set { SetProperty(ref _calc, value); }
        }
    }
}
