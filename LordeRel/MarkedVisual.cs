/*
 * Wraps a network object in the drawing visual that matches its type and keeps the marking colours
 * attached to it. The constructor tests the object against the supported interfaces in a fixed
 * order and builds the matching visual. It gives that visual device-pixel bounds: either the
 * pipeline's own world bounds, or a square of the visual type's size around the object's position.
 * Up to three colours are kept, starting with the one given at construction. LimScale forwards to
 * the wrapped visual's theme scale and uses 1 for visuals it does not list.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ZaldeRex;
using ZaldeRex.Operations;
using LordeRel.DrawFunctions;
using static IreneTransformations.Transformations;

namespace LordeRel
{
    public sealed class MarkedVisual
    {
        public MarkedVisual(IIreneObject ireneObject, Color clr)
        {
            // The first matching interface wins, so an object that implements several of them gets
            // the visual of the earliest test; the order of these branches decides which visual
            // that is.
            if (ireneObject is IPipeline pipeline)
            {
                this.IreneVisual = new PipelineVisual(pipeline)
                {
                    PixelBounds = WorldToDeviceRect(pipeline.Bounds)
                };
            }
            else if (ireneObject is IStation station)
            {
                this.IreneVisual = new StationVisual(station)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        StationDrawFunctions.SizeStation)
                };
            }
            else if (ireneObject is INodeConsumer nodeConsumer)
            {
                this.IreneVisual = new ConsumerVisual(nodeConsumer)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        ConsumerDrawFunctions.Size)
                };
            }
            else if (ireneObject is IProfileConsumer profileConsumer)
            {
                this.IreneVisual = new ProfileConsumerVisual(profileConsumer)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        ProfileConsumerDrawFunctions.SizeProfileConsumer)
                };
            }
            else if (ireneObject is IValve valve)
            {
                this.IreneVisual = new ValveVisual(valve)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        ValveDrawFunctions.Size)
                };
            }
            else if (ireneObject is IHeightNode heightNode)
            {
                this.IreneVisual = new HeightNodeVisual(heightNode)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        HeightNodeDrawFunctions.Size)
                };
            }
            else if (ireneObject is IPostIt post)
            {
                this.IreneVisual = new NoteVisual(post)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position, NoteDrawFunctions.Size)
                };
            }
            else if (ireneObject is IWorkplan workplan)
            {
                this.IreneVisual = new WorkplanVisual(workplan)
                {
                    PixelBounds = WorldPointToDeviceRect(ireneObject.Position,
                        WorkplanDrawFunctions.Size)
                };
            }
            else
            {
                // Any other object type is rejected here, before any colour is stored.
                throw new System.ArgumentException("Unsupported IreneObject type: " +
                                                   ireneObject.GetType().Name);
            }

            this._markColors.Add(clr);
        }

        /// <summary>
        /// Device rectangle of a square of the given size in meters centred on the position.
        /// </summary>
        private static System.Windows.Rect WorldPointToDeviceRect(GeoPointD position, double size)
            => WorldToDeviceRect(new GeoRectangleD(position - size / 2, new ZaldeRex.Model.GeoObjects.SizeD(size)));

        private readonly List<Color> _markColors = [];

        public IReadOnlyCollection<Color> MarkColors => this._markColors;

        /// <summary>
        /// Keeps at most three colours; once three are held, each new colour replaces the third, so
        /// adding A, B, C and then D leaves A, B, D.
        /// </summary>
        public void AddColor(Color clr)
        {
            if (this._markColors.Count == 3)
            {
                this._markColors[2] = clr;
            }
            else
            {
                this._markColors.Add(clr);
            }
        }

        /// <summary>
        /// The constructor always sets a non-null visual, but the setter is public, so the visual
        /// may later be replaced or set to null.
        /// </summary>
        public IIreneDrawingVisual? IreneVisual { get; set; }

        #region IDrawable

        /// <summary>
        /// Each listed visual type is asked for its theme scale with 1 as the argument; a null
        /// visual, a WorkplanVisual and any other type fall to the default of 1.
        /// </summary>
        public double LimScale(IreneDraw idraw) =>
            this.IreneVisual switch
            {
                PipelineVisual pipelineVis => pipelineVis.GetVisualScaleFromTheme(idraw, 1),
                StationVisual stationVis   => stationVis.GetVisualScaleFromTheme(idraw, 1),
                ConsumerVisual consumerVis => consumerVis.GetVisualScaleFromTheme(idraw, 1),
                ProfileConsumerVisual profileConsumerVis =>
                    profileConsumerVis.GetVisualScaleFromTheme(idraw, 1),
                ValveVisual valveVis       => valveVis.GetVisualScaleFromTheme(idraw, 1),
                HeightNodeVisual heightVis => heightVis.GetVisualScaleFromTheme(idraw, 1),
                NoteVisual noteVis         => noteVis.GetVisualScaleFromTheme(idraw, 1),
                _                          => 1
            };

        #endregion
    }
}
