/*
 * Pairs a WPF DrawingVisual with a public Bounds rectangle that is set from outside and returned
 * as text by ToString.
 */
using ZaldeRex;
using LordeRel.Visuals;
using IreneTransformations;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{
    public class VisualTest : DrawingVisual
    {
        public Rect Bounds;
        public override string ToString()
        {
            return $"{Bounds.ToString()}";
        }
    }
}
