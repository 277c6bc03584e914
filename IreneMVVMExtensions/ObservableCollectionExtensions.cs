/*
 * Copies any sequence into a new ObservableCollection so that it can be bound and observed.
 */
using System.Collections.ObjectModel;

namespace IreneMVVMExtensions
{
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
            => new ObservableCollection<T>(source);
    }
}
