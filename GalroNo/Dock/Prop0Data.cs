/*
 * A minimal IIreneObject; SideDock passes new instances to blank its property view.
 */
using ZaldeRex;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    public class Prop0Data : IIreneObject
    {
        public ISubGrid Parent { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// An empty Name falls back to Code.
        /// </summary>
        public string NameOrCode => Name.Length > 0 ? Name : Code;

        public GeoPointD Position { get; set; }
    }
}
