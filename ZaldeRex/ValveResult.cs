/*
 * Holds a valve result's parent subgrid, two nodes and a rotation angle, and each one raises a
 * change notification when set. A clone can be attached to another subgrid.
 */
namespace ZaldeRex
{
    public class ValveResult : NotifyPropertyChanges, IValveResult
    {
        private ISubGrid? _parent;
        private knp _node, _nodeS;
        private double _rotationAngle;
        public ValveResult(ISubGrid sg) { Parent = sg; }

        internal IValveResult DeepClone(ISubGrid parent)
        {
            // MemberwiseClone also copies the PropertyChanged delegate, so the clone notifies the
            // original's subscribers. Its parent is changed through the field, which raises no
            // event.
            ValveResult clone = (ValveResult)MemberwiseClone();
            clone._parent = parent;
            clone._node = _node;
            clone._nodeS = _nodeS;
            return clone;
        }

        public ISubGrid? Parent { get => _parent;
            set => SetProperty(ref _parent, value); }
        public knp Node { get => _node;
            set => SetProperty(ref _node, value); }
        public knp NodeS { get => _nodeS;
            set => SetProperty(ref _nodeS, value); }
        public double RotationAngle { get => _rotationAngle;
            set => SetProperty(ref _rotationAngle, value); }
    }
}
