/*
 * Holds a single settable string property, with no other state or behavior.
 */
using ZaldeRex;
using IreneUndoRedo;
using IreneServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalroNo.Dock
{
    public class CalculationData
    {
        public string Test { get; set; }
    }
}
