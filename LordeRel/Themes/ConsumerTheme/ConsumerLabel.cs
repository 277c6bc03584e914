/*
 * Builds the text labels drawn for consumer nodes. Each label sits above the consumer's position
 * in display coordinates, is never scaled past its set size, and is at most as wide as the
 * consumer's flow allows.
 */
using System;
using ZaldeRex;
using static LordeRel.ConsumerVisual;

namespace LordeRel.Themes.ConsumerTheme
{
    public static class ConsumerLabel
    {
        /// <summary>
        /// The widest label allowed is half the flow in m3/h times the symbol size, but never less
        /// than 0.1 times that size. For example, Q_m3h = 4 gives 2 × Size, and Q_m3h = 0 gives 0.1
        /// × Size.
        /// </summary>
        public static ValueItem GetValueItem(INodeConsumer consumer, string text) =>
            new(consumer)
            {
                Text = text,
                Location = consumer.Position.ToCS(IreneTransformations.Transformations.CSdisplay),
                LabelPosition = eLabelPosition.above,
                ObjectSize = ConsumerVisual.Size,
                LimitScaling = 1,
                RenderSimple = true,
                Centered = false,
                MaxWidth = Math.Max(consumer.Q_m3h * 0.5, 0.1) * ConsumerVisual.Size,
            };

        /// <summary>
        /// Same settings as the INodeConsumer overload. Size here is ConsumerVisual.Size, brought
        /// in by the static import.
        /// </summary>
        public static ValueItem GetValueItem(IProfileConsumer consumer, string text) =>
            new(consumer)
            {
                Text = text,
                Location = consumer.Position.ToCS(IreneTransformations.Transformations.CSdisplay),
                LabelPosition = eLabelPosition.above,
                ObjectSize = Size,
                LimitScaling = 1,
                RenderSimple = true,
                Centered = false,
                MaxWidth = Math.Max(consumer.Q_m3h * 0.5, 0.1) * ConsumerVisual.Size,
            };
    }
}
