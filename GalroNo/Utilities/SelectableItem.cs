/*
 * Small view-model types. ThemeItem pairs a command with a name, a group and an enabled flag.
 * SelectableItem wraps any item with an IsSelected flag that raises change notifications, and
 * SelectablePipeline fixes the item type to pipelines.
 */
using ZaldeRex;
using System.Windows.Input;

namespace GalroNo.Utilities
{
    public class ThemeItem
    {
        public string Name { get; set; }
        public string Group { get; set; }
        public ICommand Command { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class SelectableItem<T>(T item) : NotifyPropertyChanges
    {
        /// <summary>
        /// Set from the constructor parameter. Later changes to it raise no change notification,
        /// unlike IsSelected.
        /// </summary>
        public T Item { get; set; } = item;

        public bool IsSelected
        {
            get => _isSelected;
            set 
                => SetProperty(ref _isSelected, value);
        }
        private bool _isSelected;
    }

    public class SelectablePipeline(ZaldeRex.IPipeline item) : SelectableItem<ZaldeRex.IPipeline>(item)
    {
    }
}
