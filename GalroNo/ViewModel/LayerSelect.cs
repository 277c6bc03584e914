/*
 * Wraps one imported subgrid with a selection flag that raises change notifications, and shows the
 * subgrid's NomPresId as the row's name.
 */
using System.Runtime.CompilerServices;

namespace GalroNo.ViewModel
{
    public class LayerSelect : ZaldeRex.NotifyPropertyChanges
    {
        public ZaldeRex.ISubGrid Layer;
        private bool _selected;
        public LayerSelect(ZaldeRex.ISubGrid subGrid, bool selected)
        {
            Layer = subGrid;
            Selected = selected;
        }
        public bool Selected { get => _selected; set => SetProperty(ref _selected, value); }
        public string LayerName { get { return Layer.NomPresId; } }
    }
}
