/*
 * Records a change to one named property of an object, located by reflection. The caller sets the
 * property first and then runs Execute, which reads the current value as the new one; the original
 * value comes in through the constructor. Undo and Redo write back one of the two values, then
 * call the visuals delegate, the static ObjectModified event and the callback.
 */
using ZaldeRex;
using System.Reflection;

namespace IreneUndoRedo
{
    public class ModifyCommand<T> : BaseCommand, IUndoRedoCommand
    {
        private readonly T _instance;
        private readonly string _propertyName;
        private readonly object _originalValue;
        private object _newValue;

        /// <summary>
        /// The instance is cast to IIreneObject only when this is set, because the null-conditional
        /// call skips evaluating its argument otherwise; T need not implement that interface unless
        /// the delegate is used.
        /// </summary>
        public Action<IIreneObject> ModifyObjectVisuals;

        public ModifyCommand(T instance, string propertyName, object originalValue, Action updateAfterwards = null)
            : base(updateAfterwards)
        {
            _instance = instance;
            _propertyName = propertyName;
            _originalValue = originalValue;

            HasRedo = true;
        }

        public static event Action ObjectModified;

        public override object Execute()
        {
            var property = GetProperty();
            // An unknown property name makes each method return null without raising events or
            // callbacks.
            if (property == null)
            {
                return null;
            }

            // Store the new value after modification
            _newValue = property.GetValue(_instance);

            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);
            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Redo()
        {
            var property = GetProperty();
            if (property == null)
            {
                return null;
            }

            property.SetValue(_instance, _newValue);

            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);
            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Undo()
        {
            var property = GetProperty();
            if (property == null)
            {
                return null;
            }

            property.SetValue(_instance, _originalValue);

            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);
            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }
        private PropertyInfo GetProperty()
        {
            // Type.GetProperty on an interface type does not search its base interfaces, so for an
            // interface T each inherited interface is tried in order and the first match wins.
            PropertyInfo property = typeof(T).GetProperty(_propertyName);
            if (property == null)
            {
                foreach (var intf in typeof(T).GetInterfaces())
                {
                    property = intf.GetProperty(_propertyName);
                    if (property != null)
                    {
                        break;
                    }
                }
            }
            return property;
        }
    }
}
