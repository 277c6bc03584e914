namespace ZaldeRex
{
    /// <summary>
    /// Common part of the objects a sub-grid holds: parent, name, code and place.
    /// </summary>
    public abstract class BaseIreneObject : NotifyPropertyChanges, IIreneObject
    {
        private ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private string _code = string.Empty;
        public string Code { get => _code; set => SetProperty(ref _code, value); }

        /// <summary>
        /// The name, or the code when the name is empty.
        /// </summary>
        public virtual string NameOrCode => string.IsNullOrEmpty(Name) ? Code : Name;

        private GeoPointD _position = GeoPointD.Invalid;
        public virtual GeoPointD Position { get => _position; set => SetProperty(ref _position, value); }

        public override string ToString() => NameOrCode;
    }
}
