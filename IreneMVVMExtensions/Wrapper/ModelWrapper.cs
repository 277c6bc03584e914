/*
 * Lets a view model edit one model object property by property through reflection, finding the
 * model property by the calling member's name. There are two editing paths. SetValue keeps the
 * first original value of each changed property until AcceptChanges or RejectChanges.
 * SetValueAndAccept and SetValuesAndAccept instead build a SetValuesCommand that runs through the
 * UndoRedo history when there is one, and otherwise at once. Registered nested wrappers and
 * wrapper collections add their own IsChanged to this wrapper's, and accept and reject pass down
 * to them. Every undoable write ends in Apply, which notifies the changed properties and calls
 * updateVisuals.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using IreneUndoRedo;
using UnitsConversion;
using ZaldeRex;

namespace IreneMVVMExtensions.Wrapper
{
    /// <summary>
    /// Wraps one model object for editing. SetValue writes through to the model and keeps the
    /// original value until AcceptChanges or RejectChanges; SetValueAndAccept writes through as an
    /// undoable step of the shared history. A property "NameOriginalValue" or "NameIsChanged"
    /// that calls GetOriginalValue or GetIsChanged without a name asks about "Name".
    /// </summary>
    public class ModelWrapper<T> : NotifyPropertyChanges, IRevertibleChangeTracking
    {
        /// <summary>
        /// Maps a property name to its value before the first SetValue since the last accept or
        /// reject. A key exists only while that property differs from its original, so the count is
        /// the number of changed properties.
        /// </summary>
        private readonly Dictionary<string, object?> _originalValues = new();
        /// <summary>
        /// Nested wrappers and collections whose changes count as this wrapper's; each one is held
        /// once.
        /// </summary>
        private readonly List<IRevertibleChangeTracking> _trackingObjects = new();

        protected readonly UndoRedo? _undoRedo;
        protected readonly Action<IIreneObject?>? _updateVisuals;
        protected readonly Units converter = Units.Instance;

        public ModelWrapper(T model) : this(model, null, null)
        {
        }

        public ModelWrapper(T model, UndoRedo? undoRedo) : this(model, undoRedo, null)
        {
        }

        public ModelWrapper(T model, UndoRedo? undoRedo, Action<IIreneObject?>? updateVisuals)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            Model = model;
            _undoRedo = undoRedo;
            _updateVisuals = updateVisuals;
        }

        public T Model { get; }

        /// <summary>
        /// SetValuesAndAccept never touches _originalValues, so undoable edits alone do not make
        /// the wrapper count as changed.
        /// </summary>
        public bool IsChanged => _originalValues.Count > 0 || _trackingObjects.Any(t => t.IsChanged);

        public void AcceptChanges()
        {
            _originalValues.Clear();
            foreach (var trackingObject in _trackingObjects)
            {
                trackingObject.AcceptChanges();
            }
            // An empty name tells bindings that any property may have changed, which covers every
            // ...IsChanged and ...OriginalValue companion at once.
            RaisePropertyChanged(string.Empty);
        }

        public void RejectChanges()
        {
            // Originals are written straight to the model, outside the undo history and without
            // per-property notices; the empty-name notice at the end covers them.
            foreach (var original in _originalValues)
            {
                GetModelProperty(original.Key).SetValue(Model, original.Value);
            }
            _originalValues.Clear();
            foreach (var trackingObject in _trackingObjects)
            {
                trackingObject.RejectChanges();
            }
            RaisePropertyChanged(string.Empty);
        }

        protected TValue GetValue<TValue>([CallerMemberName] string? propertyName = null)
        {
            return (TValue)GetModelProperty(propertyName!).GetValue(Model)!;
        }

        protected TValue GetOriginalValue<TValue>([CallerMemberName] string? propertyName = null)
        {
            // From a property named H_mOriginalValue the suffix is stripped to H_m. An untouched
            // property returns its current model value.
            propertyName = StripSuffix(propertyName!, "OriginalValue");
            return _originalValues.TryGetValue(propertyName, out var original)
                ? (TValue)original!
                : GetValue<TValue>(propertyName);
        }

        protected bool GetIsChanged([CallerMemberName] string? propertyName = null)
        {
            return _originalValues.ContainsKey(StripSuffix(propertyName!, "IsChanged"));
        }

        /// <summary>
        /// Writes the value to the model and remembers the first original value; writing the
        /// original back clears the change.
        /// </summary>
        protected void SetValue<TValue>(TValue newValue, [CallerMemberName] string? propertyName = null)
        {
            var property = GetModelProperty(propertyName!);
            var currentValue = property.GetValue(Model);
            // Writing the current value does nothing: no original is recorded and nothing is
            // raised.
            if (Equals(currentValue, newValue))
            {
                return;
            }

            // Example with H_m at 5: setting 7 records 5 as the original; setting 9 keeps 5;
            // setting 5 again matches the original and removes the key, so H_m no longer counts as
            // changed.
            if (!_originalValues.TryGetValue(propertyName!, out var original))
            {
                _originalValues.Add(propertyName!, currentValue);
            }
            else if (Equals(original, newValue))
            {
                _originalValues.Remove(propertyName!);
            }

            property.SetValue(Model, newValue);
            // Raises the property itself, its NameIsChanged companion and the wrapper's IsChanged
            // in one call.
            RaisePropertyChanged(propertyName!, propertyName + "IsChanged", nameof(IsChanged));
        }

        /// <summary>
        /// Writes the value to the model as one undoable step and redraws the object.
        /// </summary>
        protected void SetValueAndAccept<TValue>(TValue newValue, [CallerMemberName] string? propertyName = null)
        {
            SetValuesAndAccept(new[] { newValue }, new[] { propertyName! });
        }

        /// <summary>
        /// Writes several values to the model as one undoable step, so undo reverts them together.
        /// </summary>
        protected void SetValuesAndAccept<TValue>(IList<TValue> newValues, IList<string> propertyNames)
        {
            // Mismatched lists fail before anything is read or written.
            if (newValues.Count != propertyNames.Count) throw new ArgumentException(nameof(propertyNames));

            // Old values are read from the model now, before the command runs, so Undo restores
            // what was there at this moment.
            var command = new SetValuesCommand(this, propertyNames.ToArray(),
                propertyNames.Select(n => GetModelProperty(n).GetValue(Model)).ToArray(),
                newValues.Cast<object?>().ToArray());
            // Without a history the command runs directly and is then dropped, so the edit cannot
            // be undone.
            if (_undoRedo != null)
            {
                _undoRedo.Execute(command);
            }
            else
            {
                command.Execute();
            }
        }

        /// <summary>
        /// Ties a nested wrapper's changes to this one.
        /// </summary>
        protected void RegisterComplex<TModel>(ModelWrapper<TModel> wrapper)
        {
            RegisterTrackingObject(wrapper);
        }

        /// <summary>
        /// Ties a collection of wrappers to the model's list: additions and removals go to the
        /// list.
        /// </summary>
        protected void RegisterCollection<TWrapper, TModel>(ChangeTrackingCollection<TWrapper> wrapperCollection, IList<TModel> modelCollection)
            where TWrapper : ModelWrapper<TModel>
        {
            // After each collection change, including the clear and re-adds of RejectChanges, the
            // model list is rebuilt from scratch in the collection's order, so it mirrors the
            // wrappers.
            wrapperCollection.CollectionChanged += (s, e) =>
            {
                modelCollection.Clear();
                foreach (var wrapper in wrapperCollection)
                {
                    modelCollection.Add(wrapper.Model);
                }
            };
            RegisterTrackingObject(wrapperCollection);
        }

        private void RegisterTrackingObject(IRevertibleChangeTracking trackingObject)
        {
            // Registering the same object twice is ignored, so its IsChanged is forwarded only
            // once.
            if (_trackingObjects.Contains(trackingObject)) return;
            _trackingObjects.Add(trackingObject);
            if (trackingObject is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += (s, e) =>
                {
                    // Only IsChanged is forwarded; other property changes of the nested object do
                    // not reach this wrapper's listeners.
                    if (e.PropertyName == nameof(IsChanged)) RaisePropertyChanged(nameof(IsChanged));
                };
            }
        }

        private static string StripSuffix(string name, string suffix)
        {
            // Ordinal match; a name without the suffix comes back unchanged, so a call from H_m
            // itself asks about H_m.
            return name.EndsWith(suffix, StringComparison.Ordinal) ? name.Substring(0, name.Length - suffix.Length) : name;
        }

        /// <summary>
        /// Looks on the model's type, then on the interfaces it extends.
        /// </summary>
        private static PropertyInfo GetModelProperty(string propertyName)
        {
            // An interface type does not list the properties of the interfaces it extends, so a
            // property declared on a base interface of T is found only by the second lookup, where
            // the first match wins.
            var property = typeof(T).GetProperty(propertyName)
                ?? typeof(T).GetInterfaces().Select(i => i.GetProperty(propertyName)).FirstOrDefault(p => p != null);
            return property ?? throw new ArgumentException($"{typeof(T).Name} has no property {propertyName}", nameof(propertyName));
        }

        private void Apply(string[] names, object?[] values)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // Values go straight to the model; SetValue's original-value bookkeeping plays no
                // part.
                GetModelProperty(names[i]).SetValue(Model, values[i]);
            }
            RaisePropertyChanged(names);
            // When the model is not an IIreneObject, updateVisuals receives null.
            _updateVisuals?.Invoke(Model as IIreneObject);
        }

        /// <summary>
        /// One undoable step that holds parallel arrays of names, old values and new values.
        /// Execute and Undo both go through Apply, so each direction notifies and redraws alike.
        /// </summary>
        private class SetValuesCommand : BaseCommand
        {
            private readonly ModelWrapper<T> _wrapper;
            private readonly string[] _names;
            private readonly object?[] _oldValues;
            private readonly object?[] _newValues;

            public SetValuesCommand(ModelWrapper<T> wrapper, string[] names, object?[] oldValues, object?[] newValues)
                : base(null)
            {
                _wrapper = wrapper;
                _names = names;
                _oldValues = oldValues;
                _newValues = newValues;
                HasRedo = true;
            }

            public override object Execute()
            {
                _wrapper.Apply(_names, _newValues);
                return _wrapper.Model!;
            }

            public override object Undo()
            {
                _wrapper.Apply(_names, _oldValues);
                return _wrapper.Model!;
            }
        }
    }
}
