/*
 * Window whose XAML bindings read the SubGridVM passed to the constructor, which is also exposed,
 * typed, through VM.
 */
using System.Windows;

namespace irenewpf.View
{
    using GalroNo.ViewModel;

    /// <summary>
    /// Interaction logic for SubGridDetailView.xaml
    /// </summary>

    public partial class SubGridDetailView : Window
    {
        public SubGridDetailView(SubGridVM viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Casts the current DataContext back and throws InvalidCastException if it was later
        /// replaced by another type.
        /// </summary>
        public SubGridVM VM => (SubGridVM)DataContext;
    }
}
