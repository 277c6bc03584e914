/*
 * Paints the network and the interaction overlays of the map view into GDI+ surfaces. gWorld takes
 * geometry and gText takes labels and markers. Pipelines are drawn plain, or split into coloured
 * pieces by the pressure or LPT theme. Stations, valves, consumers, height nodes, workplans,
 * post-its, pending build actions and the fence polygon are drawn as symbols. The shared
 * drawSettings pen, colour and text brush are changed by each painter, so each one sets the width,
 * dash style and colour it needs before drawing. Several painters switch to HighSpeed smoothing
 * for thin lines and set AntiAlias again at the end. PaintDigitizedItem redraws the cached
 * TotalImage and puts a preview of the item being digitized on top.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static DalvaNex.GreenPlus;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;
using DalvaNex.GeoObjects;
using System.Drawing.Drawing2D;

namespace DalvaNex
{
    public static partial class ViewInterface
    {
        /// <summary>
        /// Draws a pipeline as a single polyline in the current drawSettings pen.
        /// </summary>
        static void PaintPipeline(Graphics gWorld, Pipeline pipe)
        {
            // The coordinates are copied into a new array so the in-place transform below does not
            // change the pipeline's own points.
            PointD[] pts = pipe.Coordinates.Select(p => p.P).ToArray();
            _mxWorld.TransformPoints(pts);

            // A GDI+ failure here skips only this pipeline, and the rest of the map still paints.
            try
            {
                gWorld.DrawLines(drawSettings.Pen, Array.ConvertAll(pts, v => (PointF)v));
            }
            catch (Exception)
            {
                // soms treedt een generieke GDI+ fout op, niet meer reproduceerbaar
            }
        }

        /// <summary>
        /// Colours one pipeline by the active pressure theme, using its remaining pressures at both
        /// ends.
        /// </summary>
        static void PaintPipelinePressure(Graphics gWorld, Pipeline pipe, bool isActiveSubGrid)
        {
            var theme = ThemeByIdx(Theme.eThemeCategory.LPressure);

            // Both pressures are converted to the theme's unit before the theme is asked for
            // colours. The number of colours returned sets how many pieces the pipe is split into.
            List<Color> colors = theme.GetColors(pipe.remainingPressure1.GetValueInUnit((Pressure.ePressureUnit)theme.Unit), pipe.remainingPressure2.GetValueInUnit((Pressure.ePressureUnit)theme.Unit));

            // One segment is requested per colour, so segments[i] and colors[i] line up by index.
            List<PointD[]> segments = pipe.LineSegments(colors.Count);
            foreach (PointD[] segment in segments)
            {
                // Each segment array is transformed in place, and the same arrays are drawn below.
                _mxWorld.TransformPoints(segment);
            }

            int i = 0;
            foreach (Color color in colors)
            {
                drawSettings.DrawingColor = color;
                // Pipes outside the active subgrid are shown in a transparent version of their
                // colour.
                if (!isActiveSubGrid) drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                try
                {
                    // i advances once per colour, so with three colours segments 0, 1 and 2 are
                    // drawn with colours 0, 1 and 2.
                    gWorld.DrawLines(drawSettings.Pen, Array.ConvertAll(segments[i++], v => (PointF)v));
                }
                catch (Exception)
                {
                    // soms treedt een generieke GDI+ fout op, niet meer reproduceerbaar
                }
            }
        }

        /// <summary>
        /// Colours a pipeline piece by piece from the integer values stored for it in
        /// MyGrid.ConcPipes, one value per segment.
        /// </summary>
        static void PaintPipelineLPT(Graphics gWorld, Pipeline pipe, bool isActiveSubGrid)
        {
            var theme = ThemeByIdx(Theme.eThemeCategory.LPT);

            try
            {
                // If the pipe has no entry in ConcPipes, the indexer throws and the outer catch
                // skips the whole pipe without drawing it.
                int[] subInterval = MyGrid.ConcPipes[pipe];

                List<PointD[]> segments = pipe.LineSegments(subInterval.Length);

                int i = 0;
                foreach (PointD[] segment in segments)
                {
                    _mxWorld.TransformPoints(segment);

                    // Both uses of subInterval read the same element, because C# evaluates left to
                    // right. The i++ inside the second index takes effect only after that read,
                    // which moves i to the next segment.
                    drawSettings.DrawingColor = theme.GetColor((double)(subInterval[i] / SettingsPT.LabelP) / (subInterval[i++] % SettingsPT.LabelP));

                    if (!isActiveSubGrid) drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                    try
                    {
                        gWorld.DrawLines(drawSettings.Pen, Array.ConvertAll(segment, v => (PointF)v));
                    }
                    catch (Exception)
                    {
                        // soms treedt een generieke GDI+ fout op, niet meer reproduceerbaar
                    }
                }
            }
            catch (Exception)
            {
                // dictionary opbouw issue
            }
        }
        /// <summary>
        /// Draws the two end markers of each visible pipeline and, when allowed, their node texts,
        /// using whichever endpoint theme is active.
        /// </summary>
        static void PaintPipeLineEndpoints(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            // as we really need to get text, we join pipelines text painting with their endpoints painting
            int category = -1;
            foreach (Theme theme in Themes)
            {
                // Integer division by 20 selects the categories numbered 40 to 59, for example 45
                // / 20 == 2. If more than one of them is active, the last one in Themes wins.
                if ((int)theme.ThemeCategory / 20 == 2 && theme.State == Theme.eState.Active) category = (int)theme.ThemeCategory;
            }

            if (category < 0) return;
            // The endpoint theme "none" (ENone) is chosen: no endpoints and no endpoint texts are painted.
            if (category == (int)Theme.eThemeCategory.ENone) return;

            // The tolerance theme uses a hairline pen; every other endpoint theme uses the
            // configured endpoint line size.
            if (category == (int)Theme.eThemeCategory.ETolerance)
                drawSettings.Pen.Width = 1;
            else
                drawSettings.Pen.Width = drawSettings.EndPointLineSize;

            // Computed once, so every pipe in the subgrid gets the same transparency decision.
            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            // Only pipelines whose bounds overlap the current view are drawn.
            foreach (Pipeline pipe in subGrid.Pipelines.Where(item => item.Bounds.IntersectsWith(_currentViewBounds)))
            {
                // Each end gets its own theme colour: ThemeNodeColor1 for the first coordinate and
                // ThemeNodeColor2 for the last.
                drawSettings.Pen.Color = pipe.ThemeNodeColor1;
                if (!isActiveSubGrid)
                { drawSettings.Pen.Color = drawSettings.TransparentColorFromColor(drawSettings.Pen.Color); }
                PaintEndPoint(gWorld, pipe.Coordinates.First().P);

                drawSettings.Pen.Color = pipe.ThemeNodeColor2;
                if (!isActiveSubGrid)
                {
                    drawSettings.Pen.Color = drawSettings.TransparentColorFromColor(drawSettings.Pen.Color);
                }
                PaintEndPoint(gWorld, pipe.Coordinates.Last().P);

                // Only the first node string is measured, and that width decides whether both node
                // texts are painted.
                SizeF sz = gText.MeasureString(pipe.ThemeNodeString1, drawSettings.Font);
                // Texts are left out when they would be wider in world units than
                // maxTextSizeWorld, or when node result texts are switched off.
                if (!(ToWorld(sz).Width > maxTextSizeWorld) && ShowKnoopResultsText)
                {
                    // end points attributes
                    if (pipe.knp1 != null) PaintText(gText, pipe.ThemeNodeString1, drawSettings.Font, drawSettings.TextBrush, ToScreenCoordinates(pipe.knp1.pt), ContentAlignment.BottomLeft);
                    // Each text is anchored at its node's screen position and drawn above it to
                    // the right (BottomLeft alignment). A missing node just skips its label.
                    if (pipe.knp2 != null) PaintText(gText, pipe.ThemeNodeString2, drawSettings.Font, drawSettings.TextBrush, ToScreenCoordinates(pipe.knp2.pt), ContentAlignment.BottomLeft);
                }
            }
        }

        /// <summary>
        /// Draws the visible stations and compressors with their theme labels. On the active
        /// subgrid with the SFlow theme active, it also draws feeding consumers and supply points.
        /// </summary>
        static void PaintStations(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            IEnumerable<Station> stations = subGrid.GetStations().Where(item => item.Bounds.IntersectsWith(_currentViewBounds));
            IEnumerable<Station> compressors = subGrid.GetCompressors().Where(item => item.Bounds.IntersectsWith(_currentViewBounds));

            drawSettings.Pen.Width = drawSettings.StationLineSize;

            if (drawSettings.StationLineSize < 2.0) gWorld.SmoothingMode = SmoothingMode.HighSpeed;

            drawSettings.Pen.DashStyle = DashStyle.Solid;

            foreach (Station station in stations)
            {
                drawSettings.DrawingColor = station.ThemeColor;

                // Stations of inactive subgrids are made transparent, and their labels are told
                // the subgrid is inactive.
                if (subGrid != ActiveSubgrid)
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                PaintStation(gWorld, station);
                PaintStationLabel(gText, station, station.ThemeString, subGrid == ActiveSubgrid);
            }
            // Compressors use the same station symbol and label painting as stations.
            foreach (Station station in compressors)
            {
                drawSettings.DrawingColor = station.ThemeColor;

                if (subGrid != ActiveSubgrid)
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                PaintStation(gWorld, station);
                PaintStationLabel(gText, station, station.ThemeString, subGrid == ActiveSubgrid);
            }

            if (subGrid == ActiveSubgrid)
            {
                // The flow extras below depend on the SFlow theme being active.
                Theme t = Array.Find(Themes, t2 => t2.ThemeCategory == Theme.eThemeCategory.SFlow);

                if (Theme.eState.Active == t.State)
                {
                    // Only consumers with negative flow (q.m3h < 0) are selected here, and only if
                    // they lie in view.
                    List<Consumer> consumers = subGrid.Consumers.FindAll(item => item.Bounds.IntersectsWith(_currentViewBounds) && item.q.m3h < 0);

                    foreach (Consumer consumer in consumers)
                    {
                        drawSettings.DrawingColor = consumer.ThemeColor;

                        PaintConsumer(gWorld, consumer);

                        // Flow labels for these consumers and supply points depend on
                        // ShowStationResultsText, not on the consumer result setting.
                        if (ShowStationResultsText)
                            PaintConsumerLabel(gText, consumer, consumer.ThemeString, subGrid == ActiveSubgrid);
                    }

                    // Profile consumers are included only when IsSupplier() is true.
                    List<ProfileConsumer> supplyPoints = subGrid.ProfileConsumers.FindAll(item => item.Bounds.IntersectsWith(_currentViewBounds) && item.IsSupplier());

                    foreach (ProfileConsumer profile in supplyPoints)
                    {
                        drawSettings.DrawingColor = profile.ThemeColor;

                        PaintProfileConsumer(gWorld, profile);

                        if (ShowStationResultsText)
                            PaintProfileConsumerLabel(gText, profile, profile.ThemeString, subGrid == ActiveSubgrid);
                    }
                }
            }

            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
        }

        /// <summary>
        /// Draws every valve of the subgrid: the open colour for Opened, the closed colour for any
        /// other state. Valve IDs are drawn when enabled.
        /// </summary>
        static void PaintValves(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            drawSettings.Pen.Width = drawSettings.ValveLineSize;

            if (drawSettings.ValveLineSize < 2.0) gWorld.SmoothingMode = SmoothingMode.HighSpeed;

            drawSettings.Pen.DashStyle = DashStyle.Solid;

            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            foreach (Valve valve in subGrid.Valves)
            {
                drawSettings.DrawingColor = valve.state == Valve.eState.Opened ? drawSettings.ValveOpenColor : drawSettings.ValveClosedColor;

                if (!isActiveSubGrid)
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                PaintValve(gWorld, valve);
                if (IDLabelSettings.Instance.ShowValveID)
                    PaintValveLabel(gText, valve, valve.Label, isActiveSubGrid);
            }

            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
        }


        /// <summary>
        /// Draws every consumer of the subgrid with its theme colour. The ID label and the result
        /// label are optional and separate.
        /// </summary>
        static void PaintConsumers(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            drawSettings.Pen.DashStyle = DashStyle.Solid;

            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            drawSettings.Pen.Width = drawSettings.ConsumerLineSize;
            if (drawSettings.ConsumerLineSize < 2.0) gWorld.SmoothingMode = SmoothingMode.HighSpeed;

            foreach (Consumer consumer in subGrid.Consumers)
            {
                drawSettings.DrawingColor = consumer.ThemeColor;

                if (subGrid != ActiveSubgrid)
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                PaintConsumer(gWorld, consumer);
                // When both the ID label and the result label are on, each is painted for the same
                // consumer.
                if (IDLabelSettings.Instance.ShowConsumerID)
                    PaintConsumerLabel(gText, consumer, consumer.Label, isActiveSubGrid);

                if (ShowConsumerResultsText)
                    PaintConsumerLabel(gText, consumer, consumer.ThemeString, isActiveSubGrid);

            }

            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
        }

        /// <summary>
        /// Same scheme as PaintConsumers, applied to profile consumers. ShowConsumerResultsText
        /// also controls their result labels.
        /// </summary>
        static void PaintProfileConsumers(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            drawSettings.Pen.DashStyle = DashStyle.Solid;

            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            drawSettings.Pen.Width = drawSettings.ProfileConsumerLineSize;

            if (drawSettings.ProfileConsumerLineSize < 2.0) gWorld.SmoothingMode = SmoothingMode.HighSpeed;

            foreach (ProfileConsumer consumer in subGrid.ProfileConsumers)
            {
                drawSettings.DrawingColor = consumer.ThemeColor;

                if (subGrid != ActiveSubgrid)
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

                PaintProfileConsumer(gWorld, consumer);
                if (IDLabelSettings.Instance.ShowProfileConsumerID)
                    PaintProfileConsumerLabel(gText, consumer, consumer.Label, isActiveSubGrid);

                if (ShowConsumerResultsText)
                    PaintProfileConsumerLabel(gText, consumer, consumer.ThemeString, isActiveSubGrid);

            }

            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
        }

        /// <summary>
        /// Draws all height nodes of the subgrid in one shared colour, with optional ID labels.
        /// </summary>
        static void PaintHeightNodes(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            drawSettings.DrawingColor = drawSettings.HeightNodeColor;

            // Unlike the other symbols, the configured line size goes through ToWorld before it
            // becomes the pen width.
            drawSettings.Pen.Width = (float)ToWorld((double)drawSettings.HeightNodeLineSize);

            if (drawSettings.HeightNodeLineSize < 2.0) gWorld.SmoothingMode = SmoothingMode.HighSpeed;

            drawSettings.Pen.DashStyle = DashStyle.Solid;

            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            // The transparency is applied once, before the loop, because all nodes share this
            // colour.
            if (!isActiveSubGrid)
                drawSettings.DrawingColor = drawSettings.TransparentColorFromColor(drawSettings.DrawingColor);

            foreach (HeightNode node in subGrid.HeightNodes)
            {
                PaintHeightNode(gWorld, node);
                if (IDLabelSettings.Instance.ShowHeightNodeID)
                    PaintHeightNodeLabel(gText, node, node.Label, isActiveSubGrid);
            }

            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
        }

        /// <summary>
        /// Draws each non-dismissed workplan as a half-transparent yellow box around its code,
        /// coloured by status. Workplans whose radius is too small for a label are skipped.
        /// </summary>
        static void PaintWorkplans(Graphics gWorld, Graphics gText)
        {
            // for visualisation purposes, the label must fit in a workplan marker
            // calculate a Length
            Length szText;
            // A six-character sample text is measured, then converted to world units and to a
            // Length, as a reference width for a label.
            szText = WorldToLength(ToWorld(gText.MeasureString("xxxxxx", drawSettings.Font)).Width);
            // The ratio of the matrix's diagonal elements (Elements[3] over Elements[0]) corrects
            // the sample width for different scaling in the two axes.
            double factor = Math.Abs(_mxWorld.Elements[3] / _mxWorld.Elements[0]);
            szText.m /= factor;

            Color side = drawSettings.TextBrush.Color;
            Color plane = Color.FromArgb(127, Color.Yellow);

            using (SolidBrush bt = new SolidBrush(plane))
            {
                foreach (Workplan workplan in MyGrid.Workplans)
                {
                    if (workplan.Status == Workplan.eWorkplanState.wsDismissed) continue;

                    if (workplan.Position.IsInvalid) continue;
                    // only paint if item fits
                    if (0.5 * szText.mm > workplan.Radius.mm) continue;

                    // Proposed codes are green, obsolete codes brown, and all other non-dismissed
                    // states black.
                    switch (workplan.Status)
                    {
                        case Workplan.eWorkplanState.wsProposed:
                            drawSettings.TextBrush.Color = Color.Green;
                            break;
                        case Workplan.eWorkplanState.wsObsolete:
                            drawSettings.TextBrush.Color = Color.Brown;
                            break;
                        default:
                            drawSettings.TextBrush.Color = Color.Black;
                            break;
                    }

                    SizeF szm = gText.MeasureString(workplan.Code, drawSettings.Font);
                    // Builds a box centred on the origin, one font height wider than the text on
                    // each side and one font height above and below. With a 60 px code and a 12 px
                    // font it spans x from -42 to 42 and y from -12 to 12.
                    PointD[] corners = new PointD[] { 
                                new PointD((int)(-0.5 * szm.Width) - drawSettings.Font.Height, 1 * -drawSettings.Font.Height),
                                new PointD((int)( 0.5 * szm.Width) + drawSettings.Font.Height, 1 * -drawSettings.Font.Height),
                                new PointD((int)( 0.5 * szm.Width) + drawSettings.Font.Height, 1 *  drawSettings.Font.Height),
                                new PointD((int)(-0.5 * szm.Width) - drawSettings.Font.Height, 1 *  drawSettings.Font.Height)
                    };
                    // The box is moved to the workplan's screen position, so it is centred where
                    // the code is drawn with MiddleCenter.
                    Translate(corners, (SizeD)ToScreenCoordinates(workplan.Position.P));
                    gText.FillPolygon(bt, Array.ConvertAll(corners, v => (Point)v));

                    PaintText(gText, workplan.Code, drawSettings.Font, drawSettings.TextBrush, ToScreenCoordinates(workplan.Position.P), ContentAlignment.MiddleCenter);
                }
                drawSettings.TextBrush.Color = side;
            }
        }

        /// <summary>
        /// Draws post-its: optional text boxes for visible notes whose radius is large enough, and
        /// then a marker bitmap for every post-it.
        /// </summary>
        static void PaintPostIts(Graphics gWorld, Graphics gText)
        {
            if (IDLabelSettings.Instance.ShowPostItLabel)
            {
                // for visualisation purposes, the label must fit in a workplan marker
                // calculate a Length
                Length szText;
                szText = WorldToLength(ToWorld(gText.MeasureString("xxxxxx", drawSettings.Font)).Width);
                double factor = Math.Abs(_mxWorld.Elements[3] / _mxWorld.Elements[0]);
                szText.m /= factor;

                Color plane = Color.FromArgb(127, Color.Yellow);

                using (SolidBrush bt = new SolidBrush(plane))
                {
                    Size szOffset = new Size(20, 0);
                    // Halving the reference width means a note needs a radius of at least half the
                    // sample text width to get its text.
                    szText.m *= 0.5;

                    IEnumerable<PostIt> notesEnum = MyGrid.PostIts.Where(note => note.Visible && note.Radius.mm >= szText.mm);
                    foreach (PostIt note in notesEnum)
                    {
                        // The text is measured with (int)note.Radius.m as the wrap width, so
                        // longer text wraps onto more lines within that width.
                        SizeF szm = gText.MeasureString(note.ShortText, drawSettings.Font, (int)note.Radius.m);
                        Point point = ToScreenCoordinates(note.Position.P);
                        // The note's screen position is the top-left corner of its text box.
                        RectangleF drawRect = new RectangleF(point, szm);
                        gText.FillRectangle(bt, drawRect);
                        gText.DrawString(note.ShortText, drawSettings.Font, drawSettings.TextBrush, drawRect);
                    }
                }
            }

            // The marker is a square of _szNote pixels and is drawn for every post-it, whether or
            // not its text was shown.
            Size size = new Size((int)_szNote, (int)_szNote);

            Bitmap bm = Resources.postit_marker;
            Size szm2 = new Size(0, (int)_szNote);
            foreach (PostIt note in MyGrid.PostIts)
            {
                // Subtracting (0, _szNote) moves the square up by its own height, so the marker's
                // bottom-left corner sits on the note position.
                Rectangle drawRect = new Rectangle(ToScreenCoordinates(note.Position.P) - szm2, size);

                gText.DrawImage(bm, drawRect);
            }
        }

        /// <summary>
        /// Draws a marker at the asset coordinate of each workplan action that builds something, in
        /// light grey with a thin pen.
        /// </summary>
        static void PaintWorkplanActions(Graphics gWorld, Graphics gText)
        {
            drawSettings.DrawingColor = Color.LightGray;
            // A GDI+ pen of width 0 draws lines one pixel wide, whatever the zoom.
            drawSettings.Pen.Width = 0;
            drawSettings.Pen.DashStyle = DashStyle.Solid;

            foreach (Workplan workplan in MyGrid.Workplans)
            {
                foreach (var action in workplan.Actions)
                {
                    // Actions without a valid asset coordinate are left out.
                    if (action.AssetCoordinate.IsInvalid) continue;

                    if (action.Ad == WorkplanAction.eActionDescriptor.GasbagBuild) 
                        PaintOpGasbag(gWorld, action.AssetCoordinate);

                    // A bypass marker needs the second node from BypassBuildData, so it is drawn
                    // only when ActionData is set.
                    if (action.Ad == WorkplanAction.eActionDescriptor.BypassBuild && action.ActionData != null) 
                        PaintOpBypass(gWorld, action.AssetCoordinate, (action.ActionData as WorkplanAction.BypassBuildData).NodeB);

                    if (action.Ad == WorkplanAction.eActionDescriptor.LeakBuild) 
                        PaintOpLeak(gWorld, action.AssetCoordinate);

                    if (action.Ad == WorkplanAction.eActionDescriptor.ConstructStation) 
                        PaintOpStation(gWorld, action.AssetCoordinate);

                    if (action.Ad == WorkplanAction.eActionDescriptor.SplitPipeline) 
                        PaintOpPipesplit(gWorld, action.AssetCoordinate);
                }
            }
        }

        /// <summary>
        /// Draws red markers for assets that an open build or removal action is working on now.
        /// </summary>
        static void PaintActiveActions(Graphics gWorld, Graphics gText)
        {

            drawSettings.DrawingColor = Color.Red;
            drawSettings.Pen.Width = 2;
            drawSettings.Pen.DashStyle = DashStyle.Solid;

            // there can be an open generator in the current situation (between Do and Undo of generation)
            // or an open destructor
            // or both

            HashSet<IreneObject> activeAssets = new HashSet<IreneObject>();

            // Walks the build stack in the collection's order. An entry with ActionData adds its
            // asset and an entry without removes it, so a later entry for the same asset overrides
            // an earlier one.
            foreach (BuildUnbuildObject bubObject in MyGrid.BuildUnbuildStack)
            {
                if (bubObject.Initiator.ActionData == null) activeAssets.Remove(bubObject.Initiator.Asset);
                else activeAssets.Add(bubObject.Initiator.Asset);
            }

            // These are separate type checks, not else-if, so an asset of more than one listed
            // type would get more than one marker.
            foreach (IreneObject asset in activeAssets)
            {
                if (asset is Bypass) PaintOpBypass(gWorld, asset.Position, (asset as Bypass).pB);
                if (asset is Leak) PaintOpLeak(gWorld, asset.Position);
                if (asset is Gasbag) PaintOpGasbag(gWorld, asset.Position);
                if (asset is Pipesplit) PaintOpPipesplit(gWorld, asset.Position);
                if (asset is Station) PaintOpStation(gWorld, asset.Position);
                if (asset is Valve) PaintOpValve(gWorld, asset.Position);
                if (asset is Consumer) PaintOpConsumer(gWorld, asset.Position);
                if (asset is ProfileConsumer) PaintOpProfileConsumer(gWorld, asset.Position);
                if (asset is Pipeline) PaintOpPipeline(gWorld, (asset as Pipeline).Coordinates);
            }
        }

        /// <summary>
        /// Marks the bypass end pB with a 20 px circle, joins pA and pB with an orange line, and
        /// puts the bypass icon on pA.
        /// </summary>
        static void PaintOpBypass(Graphics gWorld, GeoPointD pA, GeoPointD pB)
        {
            gWorld.DrawEllipse(drawSettings.Pen, new Rectangle(ToScreenCoordinates(pB.P) - new Size(10, 10), new Size(20, 20)));
            gWorld.DrawLine(Pens.Orange, ToScreenCoordinates(pA.P), ToScreenCoordinates(pB.P));
            PaintOp(gWorld, pA, Resources.OpBypass);
        }

        /// <summary>
        /// Draws the asset's full coordinate list as a polyline in screen coordinates with the
        /// current pen.
        /// </summary>
        static void PaintOpPipeline(Graphics gWorld, List<GeoPointD> pp)
        {
            gWorld.DrawLines(drawSettings.Pen, pp.Select(x => (PointF)ToScreenCoordinates(x.P)).ToArray());
        }

        static void PaintOpGasbag(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpGasbag);
        }

        static void PaintOpLeak(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpLeak);
        }
        static void PaintOpPipesplit(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpPipesplit);
        }
        static void PaintOpStation(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpStation);
        }
        static void PaintOpValve(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpValve);
        }
        static void PaintOpConsumer(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpConsumer);
        }
        static void PaintOpProfileConsumer(Graphics gWorld, GeoPointD p)
        {
            PaintOp(gWorld, p, Resources.OpProfileConsumer);
        }
        /// <summary>
        /// Draws the bitmap as a 20 by 20 pixel square centred on the point, outlined with the
        /// current pen.
        /// </summary>
        static void PaintOp(Graphics gWorld, GeoPointD p, Bitmap bm)
        {
            gWorld.DrawImage(bm, new Rectangle(ToScreenCoordinates(p.P) - new Size(10, 10), new Size(20, 20)));
            gWorld.DrawRectangle(drawSettings.Pen, new Rectangle(ToScreenCoordinates(p.P) - new Size(10, 10), new Size(20, 20)));
        }

        /// <summary>
        /// Draws the fence while FenceValid holds, filled in yellow at 20% opacity and outlined in
        /// black dash-dot-dot.
        /// </summary>
        static void PaintFence(Graphics gWorld)
        {
            if (FenceValid)
            {
                GraphicsPath path = new GraphicsPath();
                PointD[] pts = FenceAsPointD().ToArray();

                // The transformed points are used for the path below.
                mxWorld.TransformPoints(pts);

                // One point becomes a small ellipse 2 units across, two points a line, and three
                // or more a closed polygon.
                if (Fence.Count == 1)
                {
                    path.AddEllipse(new RectangleF((PointF)pts[0] - new SizeF(1, 1), new SizeF(2, 2)));
                }
                else if (Fence.Count == 2)
                {
                    path.AddLine((PointF)pts[0], (PointF)pts[1]);
                }
                else if (Fence.Count > 2)
                {
                    path.AddPolygon(Array.ConvertAll(pts, v => (PointF)v));
                }

                double transparency = 0.2;

                // 255 * 0.2 gives an alpha of 51.
                Color color = Color.FromArgb((int)(255 * transparency), Color.Yellow);

                SolidBrush br = new SolidBrush(color);

                Pen pen = new Pen(Color.Black, 2);
                pen.DashStyle = DashStyle.DashDotDot;

                gWorld.FillPath(br, path);
                gWorld.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Redraws the view buffer as the cached map image plus a preview of the item being
        /// digitized, then shows it in the picture box.
        /// </summary>
        public static void PaintDigitizedItem()
        {
            if (MyGrid == null) return;
            if (_mxWorld == null) return;
            // Nothing is drawn while the grid or the world matrix is missing, or while the matrix
            // cannot be inverted.
            if (!_mxWorld.IsInvertible) return;

            using (Graphics gWorld = Graphics.FromImage(_bufferImage))
            {
                // Both Graphics objects draw onto the same _bufferImage, so the preview lands on
                // top of the copied map.
                using (Graphics gText = Graphics.FromImage(_bufferImage))
                {
                    gWorld.Clear(MyPictureBox.BackColor);
                    gText.Clear(MyPictureBox.BackColor);

                    // TotalImage is copied in first, so the preview is drawn over it and nothing
                    // needs to be repainted.
                    gText.DrawImage(TotalImage, new Point(0, 0));

                    PaintDigitizedItem(gWorld, gText, ActiveSubgrid);
                }
            }
            // The buffer is reassigned, then invalidated and refreshed, so the picture box
            // repaints at once.
            MyPictureBox.Image = _bufferImage;
            MyPictureBox.Invalidate();
            MyPictureBox.Refresh();
        }

        /// <summary>
        /// Draws a preview at DrawInterface.position of the item type being digitized, in a colour
        /// that contrasts with the background. Pipelines use the subgrid colour instead.
        /// </summary>
        private static void PaintDigitizedItem(Graphics gWorld, Graphics gText, SubGrid subGrid)
        {
            drawSettings.DrawingColor = ContrastColor(drawSettings.BackgroundColor);

            eDigitizeType dgType = DrawInterface.DgType;

            switch (dgType)
            {
                case eDigitizeType.Nothing:
                    break;
                case eDigitizeType.Valve:
                    var v = new Valve(DrawInterface.position);
                    PaintValve(gWorld, v);
                    break;
                case eDigitizeType.Pipeline:
                    PaintDigitizedPipeLine(gWorld, subGrid.color);
                    break;
                case eDigitizeType.Station:
                    PaintStation(gWorld, new Station(DrawInterface.position));
                    break;
                // Compressors are previewed with the same station symbol as stations.
                case eDigitizeType.Compressor:
                    PaintStation(gWorld, new Station(DrawInterface.position));
                    break;
                case eDigitizeType.ProfileConsumer:
                    PaintProfileConsumer(gWorld, new ProfileConsumer(DrawInterface.position));
                    break;
                case eDigitizeType.Supplier:
                    // A supplier preview is a profile consumer built with the subgrid's nominal
                    // pressure in Pa.
                    PaintProfileConsumer(gWorld, new ProfileConsumer(DrawInterface.position, subGrid.NominalPressure.Pa));
                    break;
                case eDigitizeType.NodeConsumer:
                    PaintConsumer(gWorld, new Consumer(DrawInterface.position));
                    break;
                case eDigitizeType.HeightNode:
                    PaintHeightNode(gWorld, new HeightNode(DrawInterface.position));
                    break;
                case eDigitizeType.PostIt:
                        PostIt pi = new PostIt()
                        {
                            OriginalPosition = DrawInterface.position
                        };
                        PaintPostIt(gWorld, pi);
                    break;
            }
        }

        /// <summary>
        /// Draws the pipeline being digitized once it has at least two coordinates, since a
        /// polyline needs two points.
        /// </summary>
        private static void PaintDigitizedPipeLine(Graphics gWorld, Color subGridColor)
        {
            if (DrawInterface.Pipe.Coordinates.Count() > 1)
            {
                drawSettings.Pen.Width = drawSettings.PipeLineSize;
                drawSettings.DrawingColor = subGridColor;
                // The pen width and colour are set first; SetPipelineStyle is then applied to this
                // pipe before it is drawn with the normal pipeline painter.
                SetPipelineStyle(DrawInterface.Pipe);
                PaintPipeline(gWorld, DrawInterface.Pipe);
            }
        }
    }
}
