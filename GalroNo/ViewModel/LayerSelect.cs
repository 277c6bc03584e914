using System.Runtime.CompilerServices;

namespace GalroNo.ViewModel
{
    public class LayerSelect
    {
        public ZaldeRex.ISubGrid Layer;
        /// <summary>
        /// Wraps one sub-grid read from the drawing so the dialog can bind a selection flag to it.
        /// </summary>
        public LayerSelect(ZaldeRex.ISubGrid subGrid, bool selected)
        {
            Layer = subGrid;
            Selected = selected;
        }
        public bool Selected { get; set; }
        public string LayerName { get { return Layer.NomPresId; } }
    }
}
