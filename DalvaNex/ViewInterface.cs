/*
 * Draws a pipe network into several off-screen bitmaps and stacks them onto a picture box. Paint
 * stops early when there is no grid or when the world matrix is missing or not invertible.
 * Otherwise it clears the layers and paints the fence and the grid, plus the maps when they are
 * switched on. It then stacks background, objects, text and scale into the total image. PaintGrid
 * has to run before the symbol painters, because it sets the visible world bounds and the pixel
 * sizes in shared static fields, and those painters read them. Symbols are unit polygons that are
 * scaled, moved to screen coordinates and drawn with the shared drawSettings pen, whose width,
 * dash style and colour the pipeline painting changes.
 */
namespace DalvaNex {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Linq;
    using System.Windows.Forms;

    using GeoObjects;

    using ExtensionMethods;
    using DalvaNex.IreneObjects;
    using DalvaNex.Properties;



    public static partial class ViewInterface {
        
        #region private static fields

        /// <summary>
        /// MaxSz caps the pixel size of valve, consumer, profile consumer and height node symbols
        /// in CalculateDrawSizes. A symbol whose computed size is below MinSz is not drawn.
        /// </summary>
        public static int MaxSz, MinSz;
        private static int _themeNumberOfContinousColors;
        public static Theme[] Themes;
        private static int s_themeNumberOfContinousColors;
        private static Length maxTextSize;
        /// <summary>
        /// World-unit width limit for labels: valve, consumer, profile consumer and height node
        /// labels wider than this are skipped, and station labels may be up to five times as wide.
        /// </summary>
        private static double maxTextSizeWorld;
        private static bool _isBlocked;
        /// <summary>
        /// Visible world rectangle, rebuilt by PaintGrid on each paint. Pipelines whose bounds do
        /// not intersect it are not drawn.
        /// </summary>
        private static RectangleD _currentViewBounds;
        /// <summary>
        /// Shared drawing state: PaintPipeLines changes its pen's width, dash style and colour for
        /// each pipe, so later painters see whatever was set last.
        /// </summary>
        private static DrawSettings drawSettings;

        private static DynamicBackgroundMap _map = new DynamicBackgroundMap();

        public static bool PictureBoxCanHaveFocus;

        /// <summary>
        /// World-to-screen matrix. Paint draws nothing while it is null or cannot be inverted.
        /// </summary>
        private static MatrixD _mxWorld;
        private static MatrixD _mxWorldInv;

        public static Grid MyGrid;

        private static Image _bufferImage;

        /// <summary>
        /// Layer bitmaps. Paint draws into them separately and composites background, object, text
        /// and scale into _totalImage in that order, so each later layer covers the earlier ones.
        /// </summary>
        private static Image _textImage;
        private static Image _objectImage;
        private static Image _backgroundImage;
        private static Image _scaleImage;
        private static Image _totalImage;

        private static ViewOptions _viewOptions;

        public static Legenda StationLegenda;
        public static Legenda PipeLegenda;
        public static Legenda KnoopLegenda;
        public static Legenda ConsumeLegenda;

        /// <summary>
        /// Symbol sizes in screen pixels. CalculateDrawSizes recomputes them on every PaintGrid
        /// call, before any symbol painter reads them.
        /// </summary>
        private static double _szStation, _szNode, _szValve, _szConsumer, _szProfileConsumer, _szHeightNode, _szNote;
        private static double _szArrow;
        private static bool _showPipeResultsText;
        private static bool _showFlowDirection;
        private static bool _showKnoopResultsText;
        private static bool _showConsumerResultsText;
        private static bool _showStationResultsText;
        private static Dictionary<IreneObject, Color> _markedObjects;
        private static bool _markObjects;

        private static float _zoomFactor;

        private static List<MatrixD> _viewHistory;
        private static int _currentViewIdx;

        private static PointD _ptStartWithin;

        public static List<GeoPointD> Fence;

        private static bool _fenceValid;
        private static bool _fenceClosed;

        private static bool _selectByPickList;
        private static int _selectPickListCount;

        private static PickList _myPickList;

        private static bool _selectionValid;

        private static int _currentSelectedItem;
        private static List<IreneObject> _selectedItems;
        public static bool ShowMarkingMultipleSelection;

        private static int _snapTolerance;

        private static bool _toolTipMode;
        private static bool _snapMode;
        private static eSnap _snapped;
        private static Point _snapPointScreen;
        private static PointD _snapPointWorld;
        private static eMouseMode _mouseMode;
        private static eMouseMode _lastMode;

        private static bool _maps;

        public static Panning panning;

        #endregion

        #region public static methods

        /// <summary>
        /// Builds the full picture and shows it. The three early returns leave the current image
        /// untouched when there is nothing valid to map to the screen.
        /// </summary>
        public static void Paint () {
            if ( MyGrid == null ) {
                return;
            }

            if ( _mxWorld == null ) {
                return;
            }

            if ( !_mxWorld.IsInvertible ) {
                return;
            }

            // These Graphics are created before the try block. On a normal run they are disposed
            // inside it, and the variables are then reused for the scale layer.
            Graphics gObject = Graphics.FromImage( _objectImage );
            Graphics gText = Graphics.FromImage( _textImage );

            Graphics gTotal = Graphics.FromImage( _totalImage );

            SetQualityForGraphics( gObject );
            SetQualityForGraphics( gText );
            SetQualityForGraphics( gTotal );

            MyPictureBox.Cursor = Cursors.WaitCursor;

            try {
                // The object and text layers are cleared to transparent so that lower layers show
                // through when composited. Only the total image gets the solid background colour.
                gObject.Clear( Color.Transparent );
                gText.Clear( Color.Transparent );
                gTotal.Clear( DrawSettings.Instance.BackgroundColor );

                PaintFence( gObject );
                // PaintGrid also sets _currentViewBounds and the symbol sizes, so it must come
                // before anything that depends on them.
                PaintGrid( gObject, gText );

                // The map layer is composited before the objects and text, so the network is drawn
                // on top of the background map.
                if ( Maps ) {
                    using ( Graphics gBackground = Graphics.FromImage( _backgroundImage ) ) {
                        SetQualityForGraphics( gBackground );
                        // Overrides the HighQualityBicubic mode that SetQualityForGraphics just
                        // set, and uses the default interpolation for the map tiles.
                        gBackground.InterpolationMode = InterpolationMode.Default;
                        gBackground.Clear( Color.Transparent );
                        PaintMaps( gBackground );
                        gTotal.DrawImage( _backgroundImage, new Point( 0, 0 ) );
                    }
                }

                gTotal.DrawImage( _objectImage, new Point( 0, 0 ) );
                gTotal.DrawImage( _textImage, new Point( 0, 0 ) );

                gText.Dispose();
                gObject.Dispose();

                // Both variables now target the same _scaleImage, so PaintScale's two Graphics
                // arguments draw into a single bitmap. The second Clear repeats the first.
                gObject = Graphics.FromImage( _scaleImage );
                gText = Graphics.FromImage( _scaleImage );

                SetQualityForGraphics( gObject );
                SetQualityForGraphics( gText );

                gObject.Clear( Color.Transparent );
                gText.Clear( Color.Transparent );

                PaintScale( gObject, gText );
                // The scale is composited last, so it sits above the network and its labels.
                gTotal.DrawImage( _scaleImage, new Point( 0, 0 ) );

                gText.Dispose();
                gObject.Dispose();
                gTotal.Dispose();

                // The composited image is assigned before selections and markings are painted.
                MyPictureBox.Image = TotalImage;
                PaintSelectionsAndMarkings();
            } finally {
                // The cursor is restored even when a painter throws.
                MyPictureBox.Cursor = Cursors.Default;
            }

            // This runs only when the try block finished without an exception, since it follows
            // the try/finally.
            MyPictureBox.Refresh();
        }

        /// <summary>
        /// Applies anti-aliased, high-quality settings to a Graphics. Text hinting depends on the
        /// configured font size: for example, FontSize 14 gives AntiAliasGridFit and FontSize 12
        /// gives plain AntiAlias.
        /// </summary>
        static void SetQualityForGraphics ( Graphics graphic ) {
            graphic.SmoothingMode = SmoothingMode.AntiAlias;
            graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphic.CompositingQuality = CompositingQuality.HighQuality;
            graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;

            var fontSize = DrawSettings.Instance.FontSize;

            if ( fontSize >= 14 ) {
                graphic.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            } else {
                graphic.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
        }

        /// <summary>
        /// Computes the visible world rectangle and draw sizes, then paints the grid's content in
        /// layers, so that later items cover earlier ones.
        /// </summary>
        public static void PaintGrid ( Graphics gWorld, Graphics gText ) {
            // pt0 is the bottom-left screen corner (0, Height) and pt1 is the top-right corner,
            // both in world coordinates. Example: if they map to (100, 200) and (500, 500), the
            // bounds are X 100, Y 200, width 400, height 300. Width and height come out positive
            // only when world Y grows toward the top of the screen.
            var pt0 = ToWorldCoordinates( new PointD( 0, MyPictureBox.Height ) );

            var pt1 = ToWorldCoordinates( new PointD( MyPictureBox.Width, 0 ) );

            _currentViewBounds = new RectangleD( pt0.X, pt0.Y, pt1.X - pt0.X, pt1.Y - pt0.Y );

            // In dynamic map mode, the map zoom level is picked from the new view bounds before
            // Paint draws the maps.
            if ( Maps && BackgroundOptions.Instance.MapMode == DynamicMap.eMapModes.Dynamic ) {
                _map.SetZoomLevel( _currentViewBounds );
            }

            CalculateDrawSizes();

            if ( IDLabelSettings.Instance.ShowGridLines ) {
                PaintRaster( gWorld );
            }

            if ( IDLabelSettings.Instance.ShowWorkplanLabel ) {
                PaintWorkplans( gWorld, gText );
            }

            // Workplan actions and post-its are painted whatever the label settings; only the
            // workplan labels depend on ShowWorkplanLabel.
            PaintWorkplanActions( gWorld, gText );
            PaintPostIts( gWorld, gText );

            // Visible subgrids are painted in collection order, so a later subgrid draws over an
            // earlier one.
            foreach ( SubGrid subGrid in MyGrid.SubGrids.Where( sg => sg.IsVisible ) ) {
                PaintSubGrid( gWorld, gText, subGrid );
            }

            // While digitizing, the item being built is drawn after all subgrids, so it is on top.
            if ( ActiveSubgrid != null && DrawInterface.IsDigitizing ) {
                PaintDigitizedItem( gWorld, gText, ActiveSubgrid );
            }

            if ( MyGrid.BuildUnbuildStack != null ) {
                PaintActiveActions( gWorld, gText );
            }
        }

        /// <summary>
        /// Painting order within a subgrid: point symbols first, then pipelines over them, then
        /// pipeline endpoints last.
        /// </summary>
        private static void PaintSubGrid ( Graphics gWorld, Graphics gText, SubGrid subGrid ) {
            PaintValves( gWorld, gText, subGrid );
            PaintConsumers( gWorld, gText, subGrid );
            PaintProfileConsumers( gWorld, gText, subGrid );
            PaintHeightNodes( gWorld, gText, subGrid );
            PaintStations( gWorld, gText, subGrid );
            PaintPipeLines( gWorld, gText, subGrid );
            PaintPipeLineEndpoints( gWorld, gText, subGrid );
        }

        /// <summary>
        /// Converts the configured symbol sizes to screen pixels for the current zoom. Station and
        /// arrow sizes are taken from the settings as they are, without the MaxSz cap.
        /// </summary>
        private static void CalculateDrawSizes () {
            _szStation = drawSettings.StationSize;

            // With the tolerance theme active, the node circle shows the connectivity tolerance on
            // screen, floored at one world unit. Otherwise the fixed NodeSize setting is used.
            _szNode = (ThemeByIdx( Theme.eThemeCategory.ETolerance ).State == Theme.eState.Active ?
                ToScreen( Math.Max( 1, LengthToWorld( MyGrid.CapacityOptions.ConnectivityTolerance ) ) ) :
                       drawSettings.NodeSize);
            
            // The millimetre size goes through world units to pixels and is capped at MaxSz.
            // Example: a size that works out to 120 px with MaxSz 40 is drawn at 40 px.
            _szValve = Math.Min( MaxSz, ToScreen( LengthToWorld( new Length { mm = drawSettings.ValveSize } ) ) );
            _szConsumer = Math.Min( MaxSz, ToScreen( LengthToWorld( new Length { mm = drawSettings.ConsumerSize } ) ) );
            _szProfileConsumer = Math.Min( MaxSz,
                                           ToScreen( LengthToWorld( new Length { mm = drawSettings.ProfileConsumerSize } ) ) );
            _szHeightNode = Math.Min( MaxSz, ToScreen( LengthToWorld( new Length { mm = drawSettings.HeightNodeSize } ) ) );

            _szArrow = drawSettings.ArrowSize;

            _szNote = 20;;
        }

        /// <summary>
        ///     draaiing van een array van pointD objects over een hoek rad
        /// </summary>
        /// <param name="pp">lijst van points</param>
        /// <param name="a">hoek in rad</param>
        public static void Rotate ( PointD[] pp, double a ) {
            // Rotates each point in place. Example with a = π/2 (cos 0, sin 1): (1, 0) becomes (0,
            // -1) and (0, 1) becomes (1, 0).
            var cosa = Math.Cos( a );
            var sina = Math.Sin( a );

            for ( var i = 0; i < pp.Length; i++ ) {
                pp[i] = new PointD( cosa * pp[i].X + sina * pp[i].Y, cosa * pp[i].Y - sina * pp[i].X );
            }
        }

        /// <summary>
        ///     translatie van een array van pointD objects
        /// </summary>
        /// <param name="pp">lijst van points</param>
        public static void Translate ( PointD[] pp, SizeD p ) {
            // Adds the offset to each point in place; callers use it to move a scaled shape onto a
            // screen position.
            for ( var i = 0; i < pp.Length; i++ ) {
                pp[i] = pp[i] + p;
            }
        }

        /// <summary>
        ///     scalering van een array van pointD objects
        /// </summary>
        /// <param name="pp">lijst van points</param>
        /// <param name="sx">schaalfactor in x-richting</param>
        /// <param name="sy">schaalfactor in y-richting</param>
        public static PointD[] Scale ( PointD[] pp, double sx, double sy ) {
            // Returns a new array and leaves pp unchanged. Each coordinate is truncated to an
            // integer. Example: (1, -1) with sx 7.5 and sy -7.5 becomes (7, 7). The symbol
            // painters pass a negative sy, which flips the unit shape vertically for screen
            // coordinates.
            PointD[] ppNew = new PointD[pp.Length];
            for ( int i = 0; i < pp.Length; i++ ) {
                ppNew[i] = new PointD( (int)( pp[i].X * sx ), (int)( pp[i].Y * sy ) );
            }
            return ppNew;
        }

        private static void PaintStation ( Graphics gWorld, Station station ) {
            // Stations smaller than MinSz pixels are not drawn at all.
            if ( _szStation < MinSz ) {
                return;
            }

            // Unit square around the origin. After scaling by half the size, its side is
            // _szStation pixels, centred on the station.
            PointD[] pp = new[] { new PointD( -1, -1 ), new PointD( 1, -1 ), new PointD( 1, 1 ), new PointD( -1, 1 ) };
            PointD[] pps = Scale( pp, _szStation / 2, -_szStation / 2 );
            // Any exception from the coordinate conversion or the drawing is caught and ignored,
            // and painting continues with the next item.
            try {
                Translate( pps, (SizeD)ToScreenCoordinates( station.Position.P ) );
                gWorld.DrawPolygon( drawSettings.Pen, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
            } catch ( Exception ) {}
        }

        private static void PaintValve ( Graphics gWorld, Valve valve ) {
            if ( _szValve < MinSz ) {
                return;
            }

            // The vertices are in crossing order, (-1,-1) to (1,1) to (1,-1) to (-1,1), so the
            // outline is a bow-tie of two triangles meeting at the centre.
            PointD[] pp = new[] { new PointD( -1, -1 ), new PointD( 1, 1 ), new PointD( 1, -1 ), new PointD( -1, 1 ) };

            // Rotation is applied to the unit shape before scaling, so the bow-tie turns about the
            // valve position.
            Rotate( pp, valve.RotationAngle );

            PointD[] pps = Scale( pp, _szValve / 2, -_szValve / 2 );
            try {
                Translate( pps, (SizeD)ToScreenCoordinates( valve.Position.P ) );

                // Only closed valves are filled; other valves show just the outline.
                if ( valve.state == Valve.eState.Closed )
                    gWorld.FillPolygon( drawSettings.Brush, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );

                gWorld.DrawPolygon( drawSettings.Pen, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
            } catch ( Exception ) {}
        }

        private static void PaintConsumer ( Graphics gWorld, Consumer consumer ) {
            if ( _szConsumer < MinSz ) {
                return;
            }

            // Five-sided house shape. The (0, 1) apex turns to negative screen Y through the
            // negative sy in Scale, so it points upward on screen.
            PointD[] pp = new[] {
                                    new PointD( -1, 0 ), new PointD( 0, 1 ), new PointD( 1, 0 ), new PointD( 1, -1 ),
                                    new PointD( -1, -1 )
                                };
            PointD[] pps = Scale( pp, _szConsumer / 2, -_szConsumer / 2 );
            try {
                Translate( pps, (SizeD)ToScreenCoordinates( consumer.Position.P ) );
                // The shape is filled with the pen's own brush and then outlined with the same
                // pen.
                gWorld.FillPolygon( drawSettings.Pen.Brush, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
                gWorld.DrawPolygon( drawSettings.Pen, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
            } catch ( Exception ) {}
        }

        private static void PaintProfileConsumer ( Graphics gWorld, ProfileConsumer pc ) {
            if ( _szProfileConsumer < MinSz ) {
                return;
            }

            PointD[] pp = new[] {
                                    new PointD( -1, 0 ), new PointD( 0, 1 ), new PointD( 1, 0 ), new PointD( 1, -1 ),
                                    new PointD( -1, -1 )
                                };
            PointD[] pps = Scale( pp, _szProfileConsumer / 2, -_szProfileConsumer / 2 );

            try {
                Translate( pps, (SizeD)ToScreenCoordinates( pc.Position.P ) );
                // Profile consumers use the same house shape as consumers but are only outlined. A
                // line to the connection point is added when that connection is valid.
                gWorld.DrawPolygon( drawSettings.Pen, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
                if ( !pc.Connection.IsInvalid ) {
                    gWorld.DrawLine( drawSettings.Pen, (PointF)ToScreenCoordinates( pc.Connection.P ),
                                     (PointF)ToScreenCoordinates( pc.Position.P ) );
                }
            } catch ( Exception ) {}
        }

        private static void PaintHeightNode ( Graphics gWorld, HeightNode hn ) {
            if ( _szHeightNode < MinSz ) {
                return;
            }

            // Triangle with its apex at (0, 1), pointing up on screen after the vertical flip; it
            // is filled and not outlined.
            PointD[] pp = new[] { new PointD( 0, 1 ), new PointD( 0.8, -1 ), new PointD( -0.8, -1 ) };
            PointD[] pps = Scale( pp, _szHeightNode / 2, -_szHeightNode / 2 );

            try {
                Translate( pps, (SizeD)ToScreenCoordinates( hn.Position.P ) );
                gWorld.FillPolygon( drawSettings.Brush, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
            } catch ( Exception ) {}
        }

        private static void PaintPostIt ( Graphics gWorld, PostIt item ) {
            // The 20×20 icon is placed with its top-left at the position minus (0, 20). Its
            // bottom-left corner therefore sits on the post-it position. Example: position (50,
            // 80) gives the rectangle (50, 60, 20, 20).
            var size = new Size( 20, 20 );
            var image = Resources.postit_marker;
            var offSet = new Size( 0, 20 );
            var rect = new Rectangle( (Point)ToScreenCoordinates( item.Position.P ) - offSet, size );
            gWorld.DrawImage( image, rect );
        }

        private static void PaintPostItSelected ( Graphics gWorld, PostIt item ) {
            var size = new Size( 20, 20 );
            var image = Resources.postit_marker;
            var offSet = new Size( 0, 20 );
            var rect = new Rectangle( (Point)ToScreenCoordinates( item.Position.P ) - offSet, size );
            gWorld.DrawImage( image, rect );
            // Same placement as PaintPostIt, plus a rectangle drawn around the icon to mark it as
            // selected.
            gWorld.DrawRectangle( drawSettings.Pen, rect );
        }

        private static void PaintArrow ( Graphics gWorld, Pipeline pipe ) {
            if ( _szArrow < MinSz ) {
                return;
            }

            // The arrow starts from the pipe's centre direction and is turned by π when the flow
            // is positive, so the direction it points depends on the sign of the flow.
            double a = pipe.CentreDirection;

            if ( pipe.flow.m3h > 0 ) {
                a = a + Math.PI;
            }

            // Arrowhead with its tip at (1, 0), back corners at (-1, ±1) and a notch at the
            // origin. It is scaled uniformly by _szArrow, so the tip lies _szArrow pixels from the
            // pipe centre.
            PointD[] pp = new[] { new PointD( 1, 0 ), new PointD( -1, 1 ), new PointD( 0, 0 ), new PointD( -1, -1 ) };

            Rotate( pp, a );

            PointD[] pps = Scale( pp, _szArrow, _szArrow );
            try {
                Translate( pps, (SizeD)ToScreenCoordinates( pipe.Centre ) );
                gWorld.DrawPolygon( drawSettings.Pen, Array.ConvertAll<PointD, Point>( pps, v => (Point)v ) );
            } catch ( Exception ) {}
        }

        private static void PaintEndPoint ( Graphics gWorld, PointD pt ) {
            try {
                pt = ToScreenCoordinates( pt );
                // The point is moved by half the diameter so the circle of diameter _szNode is
                // centred on the endpoint. All four values are truncated to integers.
                pt.Offset( -_szNode / 2, -_szNode / 2 );
                gWorld.DrawEllipse( drawSettings.Pen,
                                    new Rectangle( (int)pt.X, (int)pt.Y, (int)_szNode, (int)_szNode ) );
            } catch ( Exception ) {}
        }

        /// <summary>
        /// Draws text at pt with the Graphics rotated about pt by angle, through RotationMatrix.
        /// The previous transform is put back afterwards so later drawing is not rotated. opaque
        /// picks the active or the inactive text brush.
        /// </summary>
        private static void PaintText ( string text, Graphics gText, PointF pt, double angle, Font font, bool opaque ) {
            var transform = gText.Transform;
            gText.Transform = RotationMatrix( transform, pt, angle );
            if ( opaque ) {
                gText.DrawString( text, font, drawSettings.TextBrush, pt );
            } else {
                gText.DrawString( text, font, drawSettings.TextBrushInactive, pt );
            }

            gText.Transform = transform;
        }

        /// <summary>
        /// Draws unrotated text next to pt. coa names the side of the point the text lies on, not
        /// the anchor inside the text box. Example: a 40×12 text with MiddleCenter is shifted by
        /// (-20, -6) and so is centred on pt; with TopLeft the box ends at pt, and with BottomRight
        /// it starts at pt. The size is measured with drawSettings.Font. Null or empty text draws
        /// nothing.
        /// </summary>
        private static void PaintText ( Graphics g,
                                        string text,
                                        Font font,
                                        Brush brush,
                                        PointD pt,
                                        ContentAlignment coa ) {
            if ( string.IsNullOrEmpty( text ) ) {
                return;
            }

            var sz = g.MeasureString( text, drawSettings.Font );
            switch ( coa ) {
                case ContentAlignment.TopLeft:
                    sz = new SizeF( -sz.Width, -sz.Height );
                    break;
                case ContentAlignment.TopCenter:
                    sz = new SizeF( -sz.Width / 2, -sz.Height );
                    break;
                case ContentAlignment.TopRight:
                    sz = new SizeF( 0, -sz.Height );
                    break;
                case ContentAlignment.MiddleLeft:
                    sz = new SizeF( -sz.Width, -sz.Height / 2 );
                    break;
                case ContentAlignment.MiddleCenter:
                    sz = new SizeF( -sz.Width / 2, -sz.Height / 2 );
                    break;
                case ContentAlignment.MiddleRight:
                    sz = new SizeF( 0, -sz.Height / 2 );
                    break;
                case ContentAlignment.BottomLeft:
                    sz = new SizeF( -sz.Width, 0 );
                    break;
                case ContentAlignment.BottomCenter:
                    sz = new SizeF( -sz.Width / 2, 0 );
                    break;
                case ContentAlignment.BottomRight:
                    sz = new SizeF( 0, 0 );
                    break;
            }

            g.DrawString( text, font, brush, (PointF)( pt + sz ) );
        }

        /// <summary>
        /// Draws text rotated along a direction with the same side-of-point meaning for coa. Only
        /// null text returns early; an empty string is still drawn.
        /// </summary>
        private static void PaintText ( Graphics g,
                                        string text,
                                        Font font,
                                        Brush brush,
                                        PointD pt,
                                        double angle,
                                        ContentAlignment coa ) {
            if ( text == null ) {
                return;
            }

            SizeF SizeOfText;
            // MeasureString normally leaves trailing spaces out of the width. Measuring with a dot
            // appended makes the padding spaces used by the pipe end labels count toward the
            // offset.
            if ( text.EndsWith( " " ) ) {
                SizeOfText = g.MeasureString( text + ".", drawSettings.Font );
            } else {
                
                SizeOfText = g.MeasureString( text, drawSettings.Font );
            }
            angle = AngleToScreen( angle );
            // The angle is folded into the range from -π/2 to π/2 so text is never drawn upside
            // down. Example: 2.5 rad becomes 2.5 − π ≈ −0.64.
            if ( angle < -Math.PI / 2 ) {
                angle += (float)Math.PI;
            } else if ( angle > Math.PI / 2 ) {
                angle -= (float)Math.PI;
            }
            float sn = (float)Math.Sin( -angle );
            float cs = (float)Math.Cos( angle );
            // sz is the vector along the text baseline for the text's width, and sze is the
            // perpendicular vector for its height. Example at angle 0: sz = (W, 0) and sze = (0,
            // H).
            SizeF sz = new SizeF( cs * SizeOfText.Width, sn * SizeOfText.Width );
            SizeF sze = new SizeF( -sn * SizeOfText.Height, cs * SizeOfText.Height );
            angle = angle * (float)( 180 / Math.PI );
            // The anchor is moved back along these vectors. For example, TopLeft at angle 0
            // subtracts (W, H), so the text box ends at the original point, matching the unrotated
            // overload.
            switch ( coa ) {
                    case ContentAlignment.TopLeft:
                        pt -= sz;
                    pt -= sze;
                    break;
                case ContentAlignment.MiddleLeft:
                    pt -= sz;
                    pt -= sze.Scale( 0.5 );
                    break;
                case ContentAlignment.BottomLeft:
                    pt -= sz;
                    break;

                case ContentAlignment.TopCenter:
                    pt -= sz.Scale( 0.5 );
                    pt -= sze;
                    break;
                case ContentAlignment.MiddleCenter:
                    pt -= sz.Scale( 0.5 );
                    pt -= sze.Scale( 0.5 );
                    break;
                case ContentAlignment.BottomCenter:
                    pt -= sz.Scale( 0.5 );
                    break;

                case ContentAlignment.TopRight:
                    pt -= sze;
                    break;
                case ContentAlignment.MiddleRight:
                    pt -= sze.Scale( 0.5 );
                    break;
                case ContentAlignment.BottomRight:
                    break;
            }
            Matrix mx = g.Transform;
            // Rotates about the shifted anchor by the negated angle in degrees. The sign matches
            // the screen's downward Y axis.
            mx.RotateAt( -(float)angle, (PointF)pt );
            g.Transform = mx;

            g.DrawString( text, font, brush, (PointF)pt );

            // The Graphics is left with an identity transform after drawing.
            g.Transform = new Matrix();
        }

        private static void PaintStationLabel ( Graphics gText, Station station, string text, bool opaque ) {
            var pt = ToScreenCoordinates( station.Position.P );
            // The anchor is moved to the right edge of the station square plus the pen width, so
            // the labels start just outside the symbol.
            pt.X += 0.5 * _szStation + drawSettings.Pen.Width;
            var ssText = ToWorld( gText.MeasureString( text, drawSettings.Font ) );
            // Result text goes below-right of the anchor and the station ID above-right. Each is
            // shown only if its world width is below five times maxTextSizeWorld.
            if ( ShowStationResultsText && ssText.Width < 5 * maxTextSizeWorld ) {
                PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive),
                           pt, ContentAlignment.BottomRight );
            }
            ssText = ToWorld( gText.MeasureString( station.Label, drawSettings.Font ) );
            if ( IDLabelSettings.Instance.ShowStationID && ssText.Width < 5 * maxTextSizeWorld ) {
                PaintText( gText, station.Label, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive),
                           pt, ContentAlignment.TopRight );
            }
        }

        private static void PaintValveLabel ( Graphics gText, Valve valve, string text, bool opaque ) {
            var ssText = ToWorld( gText.MeasureString( text, drawSettings.Font ) );
            // Text wider than maxTextSizeWorld world units is not drawn at all. The rest goes
            // below-right of the valve centre.
            if ( ssText.Width > maxTextSizeWorld ) {
                return;
            }

            var pt = ToScreenCoordinates( valve.Position.P );
            PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                       ContentAlignment.BottomRight );
        }

        private static void PaintConsumerLabel ( Graphics gText, Consumer consumer, string text, bool opaque ) {
            var ssText = ToWorld( gText.MeasureString( text, drawSettings.Font ) );
            if ( ssText.Width > maxTextSizeWorld ) {
                return;
            }

            var pt = ToScreenCoordinates( consumer.Position.P );
            // The anchor is moved right by the full symbol size. A result text, which differs from
            // the code, is also moved down one font height. With TopRight placement, the code then
            // sits above the anchor line and the result text roughly below it. Example: font
            // height 12 and anchor y 100 put the result text's top near y 100.
            pt.X += _szConsumer;
            if ( text != consumer.Code ) {
                pt.Y += drawSettings.Font.Height;
                PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                           ContentAlignment.TopRight );
            } else {
                PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                           ContentAlignment.TopRight );
            }
        }

        private static void PaintProfileConsumerLabel ( Graphics gText, ProfileConsumer pfc, string text, bool opaque ) {
            var ssText = ToWorld( gText.MeasureString( text, drawSettings.Font ) );
            if ( ssText.Width > maxTextSizeWorld ) {
                return;
            }

            var pt = ToScreenCoordinates( pfc.Position.P );
            pt.X += _szProfileConsumer;
            // Same two-line placement as PaintConsumerLabel: the code goes above the anchor line,
            // and any other text is pushed one font height down.
            if ( text != pfc.Code ) {
                pt.Y += drawSettings.Font.Height;
                PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                           ContentAlignment.TopRight );
            } else {
                PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                           ContentAlignment.TopRight );
            }
        }

        private static void PaintHeightNodeLabel ( Graphics gText, HeightNode heightnode, string text, bool opaque ) {
            var ssText = ToWorld( gText.MeasureString( text, drawSettings.Font ) );
            if ( ssText.Width > maxTextSizeWorld ) {
                return;
            }

            var pt = ToScreenCoordinates( heightnode.Position.P );
            // The anchor is moved right by the full symbol size, and the label is placed
            // above-right of it.
            pt.X += _szHeightNode;
            PaintText( gText, text, drawSettings.Font, (opaque ? drawSettings.TextBrush : drawSettings.TextBrushInactive), pt,
                       ContentAlignment.TopRight );
        }

        /// <summary>
        /// Draws the subgrid's visible pipelines with state and theme styling and optional flow
        /// arrows, then their result and ID labels.
        /// </summary>
        private static void PaintPipeLines ( Graphics gWorld, Graphics gText, SubGrid subGrid ) {
            drawSettings.Pen.DashStyle = DashStyle.Solid;

            List<Pipeline> pipeLines = subGrid.Pipelines.FindAll( item => item.Bounds.IntersectsWith( _currentViewBounds ) );

            // Both thresholds are truncated to integers. Example: if ToWorld(0.5) returns 0.8,
            // widthThreshold is 0, so only pipes with zero-size bounds are dropped by the next
            // filter.
            int widthThreshold = (int)ToWorld( 0.5 );
            int routeThreshold = (int)ToWorld( 30.0 );

            pipeLines = pipeLines.FindAll( item => item.Bounds.Width > widthThreshold || item.Bounds.Height > widthThreshold );

            bool isActiveSubGrid = MyGrid.ActiveSubGrid == subGrid;

            var pipeTheme = ActivePipeTheme();

            // Thin pens switch to HighSpeed smoothing for the pipe loop. AntiAlias is restored
            // after it.
            if ( drawSettings.PipeLineSize < 2.0f ) {
                gWorld.SmoothingMode = SmoothingMode.HighSpeed;
            }

            drawSettings.Pen.Width = drawSettings.PipeLineSize;

            foreach ( Pipeline pipe in pipeLines ) {
                SetPipelineStyle( pipe );
                // Each pipe's colour comes from its theme colour. It is passed through
                // TransparentColorFromColor when the subgrid is not the active one.
                drawSettings.DrawingColor = pipe.ThemeColor;
                if ( !isActiveSubGrid ) {
                    drawSettings.DrawingColor = drawSettings.TransparentColorFromColor( drawSettings.DrawingColor );
                }

                // The pressure and LPT themes have their own painters, which are given whether the
                // subgrid is active. All other themes use PaintPipeline.
                if ( pipeTheme.ThemeCategory == Theme.eThemeCategory.LPressure ) {
                    PaintPipelinePressure( gWorld, pipe, isActiveSubGrid );
                } else if ( pipeTheme.ThemeCategory == Theme.eThemeCategory.LPT ) {
                    PaintPipelineLPT( gWorld, pipe, isActiveSubGrid );
                } else {
                    PaintPipeline( gWorld, pipe );
                }
                if ( ShowFlowDirection ) {
                    // Arrows are drawn only for nonzero flow and when the longer side of the
                    // pipe's bounds exceeds routeThreshold.
                    if ( pipe.flow.m3h != 0 ) {
                        if ( Math.Max( pipe.Bounds.Width, pipe.Bounds.Height ) > routeThreshold ) {
                            PaintArrow( gWorld, pipe );
                        }
                    }
                }
            }

            // The dash style is reset because SetPipelineStyle left the last pipe's style on the
            // shared pen, and the endpoint painter draws with it next.
            drawSettings.Pen.DashStyle = DashStyle.Solid;
            gWorld.SmoothingMode = SmoothingMode.AntiAlias;
            // Without an active subgrid, or for a subgrid with a different NomPresId, no pipe
            // labels of any kind are drawn.
            if ( ActiveSubgrid == null ) {
                return; // voor tekenen
            }

            if ( subGrid.NomPresId != ActiveSubgrid.NomPresId ) {
                return;
            }

            if ( ShowPipeResultsText ) {
                // For the runtime and pressure themes, ThemeString1 is placed at the first node
                // and ThemeString2 at the last. Both are skipped when the text is wider than a
                // third of the pipe length.
                if ( ( pipeTheme.ThemeCategory == Theme.eThemeCategory.LLooptijd ||
                       pipeTheme.ThemeCategory == Theme.eThemeCategory.LPressure ) ) {
                    foreach ( Pipeline pipe in pipeLines ) {
                        var sText = pipe.ThemeString1;
                        var ssText = ToWorld( gText.MeasureString( sText, drawSettings.Font ) );
                        if ( 3 * ssText.Width > LengthToWorld( pipe.length ) ) {
                            continue;
                        }

                        double directionRad = 0;
                        // FirstNode returns the point and sets directionRad through ref. The same
                        // variable is then reused for LastNode.
                        var pt = pipe.FirstNode( ref directionRad );
                        pt = ToScreenCoordinates( pt );

                        // The padding side and the alignment are swapped depending on which half
                        // plane the direction lies in. This is needed because PaintText folds
                        // angles beyond ±π/2 back so the text stays upright.
                        if ( Math.Abs( directionRad ) < Math.PI / 2 ) {
                            PaintText( gText,
                                       "   " + sText,
                                       drawSettings.Font,
                                       ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                       pt,
                                       directionRad,
                                       ContentAlignment.TopRight );
                        } else {
                            PaintText( gText,
                                       sText + "   ",
                                       drawSettings.Font,
                                       ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                       pt,
                                       directionRad,
                                       ContentAlignment.TopLeft );
                        }

                        sText = pipe.ThemeString2;

                        pt = pipe.LastNode( ref directionRad );
                        pt = ToScreenCoordinates( pt );
                        if ( Math.Abs( directionRad ) < Math.PI / 2 ) {
                            PaintText( gText,
                                       sText + "   ",
                                       drawSettings.Font,
                                       ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                       pt,
                                       directionRad,
                                       ContentAlignment.TopLeft );
                        } else {
                            PaintText( gText,
                                       "   " + sText,
                                       drawSettings.Font,
                                       ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                       pt,
                                       directionRad,
                                       ContentAlignment.TopRight );
                        }
                    }
                }

            }

            // Centre labels: the theme text goes on one side of the pipe centre (TopCenter) and
            // the pipe label on the other (BottomCenter). Each is drawn only when its world width
            // is less than the pipe length.
            if ( ShowPipeResultsText || IDLabelSettings.Instance.ShowPipeID ) {
                foreach ( Pipeline pipe in pipeLines ) {
                    if ( ShowPipeResultsText ) {
                        var ssText = ToWorld( gText.MeasureString( pipe.ThemeString, drawSettings.Font ) );
                        if ( ssText.Width < LengthToWorld( pipe.length ) ) {
                            PaintText( gText,
                                       pipe.ThemeString,
                                       drawSettings.Font,
                                       ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                       ToScreenCoordinates( pipe.Centre ),
                                       pipe.CentreDirection,
                                       ContentAlignment.TopCenter );
                        }
                    }

                    if ( !IDLabelSettings.Instance.ShowPipeID ) {
                        continue;
                    }

                    if ( ToWorld( gText.MeasureString( pipe.Label, drawSettings.Font ) ).Width <
                         LengthToWorld( pipe.length ) ) {
                        PaintText( gText,
                                   pipe.Label,
                                   drawSettings.Font,
                                   ( isActiveSubGrid ? drawSettings.TextBrush : drawSettings.TextBrushInactive ),
                                   ToScreenCoordinates( pipe.Centre ),
                                   pipe.CentreDirection,
                                   ContentAlignment.BottomCenter );
                    }
                }
            }
        }

        /// <summary>
        /// Sets the shared pen's dash style from the pipe state: Design is dashed, OutOfService
        /// dotted, Projected dash-dot, and any other state solid.
        /// </summary>
        private static void SetPipelineStyle ( Pipeline pipe ) {
            switch ( pipe.state ) {
                    case Pipeline.eState.Design:
                        drawSettings.Pen.DashStyle = DashStyle.Dash;
                    break;
                case Pipeline.eState.OutOfService:
                    drawSettings.Pen.DashStyle = DashStyle.Dot;
                    break;
                case Pipeline.eState.Projected:
                    drawSettings.Pen.DashStyle = DashStyle.DashDot;
                    break;
                default:
                    drawSettings.Pen.DashStyle = DashStyle.Solid;
                    break;
            }
        }
        #endregion
    }
}
