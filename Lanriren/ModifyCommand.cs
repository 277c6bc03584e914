/*
 * Records a change to one named property, read by reflection, so it can be undone and redone. The
 * caller sets the property to its new value first and passes the old value to the constructor;
 * Execute then only reads the current value as the new one and notifies. Undo and Redo write the
 * old or new value back, then run ModifyObjectVisuals, the static ObjectModified event and
 * UpdateAfterwards in that order.
 */
using System;
using System.Reflection;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class ModifyCommand<T> : BaseCommand
    {
        /// <summary>
        /// Static in a generic class, so each T has its own event.
        /// </summary>
        public static event Action ObjectModified;

        private readonly T _instance;
        private readonly string _propertyName;
        private readonly object _originalValue;
        private object _newValue;
        /// <summary>
        /// Set after construction; when it is null the cast to IIreneObject is not evaluated, so T
        /// need not be one.
        /// </summary>
        public Action<IIreneObject> ModifyObjectVisuals;

        public ModifyCommand(T instance, string propertyName, object originalValue, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _propertyName = propertyName;
            _originalValue = originalValue;
            HasRedo = true;
        }

        public override object Execute()
        {
            var prop = GetProperty();
            // A name that matches no property makes every step return null without raising
            // anything.
            if (prop == null)
            {
                return null;
            }

            // Execute does not set the property; the value already on the instance becomes the
            // value Redo restores.
            _newValue = prop.GetValue(_instance);
            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);

            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Redo()
        {
            var prop = GetProperty();
            if (prop == null)
            {
                return null;
            }

            prop.SetValue(_instance, _newValue);
            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);

            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }


        public override object Undo()
        {
            var prop = GetProperty();
            if (prop == null)
            {
                return null;
            }

            prop.SetValue(_instance, _originalValue);
            ModifyObjectVisuals?.Invoke((IIreneObject)_instance);
            ObjectModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        private PropertyInfo GetProperty()
        {
            // Type.GetProperty on an interface type does not search its base interfaces, so for T
            // = IDerived with the property declared on IBase this returns null and the loop below
            // finds it on IBase.
            var prop = typeof(T).GetProperty(_propertyName);
            if (prop == null)
            {
                var itfs = typeof(T).GetInterfaces();
                foreach (var itf in itfs)
                {
                    // The first interface that declares the name wins.
                    prop = itf.GetProperty(_propertyName);
                    if (prop != null)
                    {
                        break;
                    }
                }
            }

            return prop;
        }
    }
}
