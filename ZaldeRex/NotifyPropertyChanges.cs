/*
 * Provides property change notification for derived model classes. Each SetProperty overload first
 * checks whether the value really changes, using either a stored field or a supplied equality
 * test. Only on a change does it apply the value and raise PropertyChanged for one or more names.
 * Every event goes through the virtual OnPropertyChanged, where subclasses can intercept it. An
 * unchanged value returns false and raises nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZaldeRex
{
    /// <summary>
    /// Реализует интерфейс INotifyPropertyChanged
    /// </summary>
    public abstract class NotifyPropertyChanges : INotifyPropertyChanged
    {
        #region RaisePropertyEvents
        protected void RaisePropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises one event per name, in the order given. A null array throws, and an empty array
        /// raises nothing.
        /// </summary>
        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            if (propertyNames == null) throw new ArgumentNullException(nameof(propertyNames));

            foreach (var propertyName in propertyNames)
            {
                RaisePropertyChanged(propertyName);
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Handles RaisePropertyChanged
        /// </summary>
        /// <param name="e">A PropertyChangedEventArgs that contains the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
        #endregion

        #region SetProperty

        /// <summary>
        /// Equals here is the static object.Equals, so two nulls count as equal and value types are
        /// boxed. The property name comes from the calling member.
        /// </summary>
        protected bool SetProperty<T>(ref T currentValue, T newValue,
            [CallerMemberName] string propertyName = null!)
        {
#pragma warning disable CS8604 // Possible null reference argument.
            return !Equals(currentValue, newValue) && SetProperty(ref currentValue, newValue, new[] { propertyName });
#pragma warning restore CS8604 // Possible null reference argument.
        }

        protected bool SetProperty<T>(ref T currentValue, T newValue, params string[] propertyNames)
        {
            // An equal value returns false without touching currentValue or raising anything.
            if (Equals(currentValue, newValue))
            {
                return false;
            }

            currentValue = newValue;
            RaisePropertyChanged(propertyNames);
            return true;
        }

        /// <summary>
        /// For state not held in a ref field: equal decides whether anything changes, and action
        /// performs the store wherever the caller keeps it.
        /// </summary>
        protected bool SetProperty(Func<bool> equal, Action action,
            [CallerMemberName] string? propertyName = null)
        {
            if (equal())
            {
                return false;
            }

            action();
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty(Func<bool> equal, Action action, params string[] propertyNames)
        {
            if (equal())
            {
                return false;
            }

            action();
            RaisePropertyChanged(propertyNames);
            return true;
        }
        #endregion
    }
}
