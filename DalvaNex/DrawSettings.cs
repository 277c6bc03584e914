/*
 * Keeps one shared set of drawing parameters: line widths, symbol sizes, colours, the
 * inactive-subgrid alpha and the font size, together with the pen, brushes and font built from
 * them. The single instance starts from the application's stored settings and is then overridden
 * by an XML file in the CompanySettings folder, if one exists. Property setters clamp incoming
 * values and keep the derived objects in step: background and alpha changes recolour the text
 * brushes, a font size change rebuilds the font, and a drawing colour change retints the pen and
 * brush. Update copies the current values back into the stored settings, and Save also persists
 * them. SaveToFile does the same and then writes the XML file that ReadFromFile reads back by
 * position.
 */
using DalvaNex.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace DalvaNex {
    public sealed class DrawSettings {
        /// <summary>
        /// The application's default settings object. The Initialize methods read from it, and the
        /// Update methods write back to it.
        /// </summary>
        private DalvaNex.Properties.Settings settings = Properties.Settings.Default;

        /// <summary>
        /// Holds Color.Empty until DrawingColor is first set; the pen's initial red colour is set
        /// independently in InitializeBrushes.
        /// </summary>
        private Color drawingColor;
        private Pen _pen;
        private Brush _brush;
        /// <summary>
        /// Text brush whose colour is black or white, whichever contrasts with the background. It
        /// is recoloured whenever BackgroundColor is set.
        /// </summary>
        private SolidBrush _textBrush;
        /// <summary>
        /// Same contrast colour as _textBrush, but with its alpha taken from
        /// InactiveSubgridAlphaPerc. For example, 0.5 gives alpha (int)127.5 = 127.
        /// </summary>
        private SolidBrush _textBrushInactive;
        private Font font;

        #region Settings Items
        /// <summary>
        /// Each line-width item carries MinValue 0 and MaxValue 50. The public float setters below
        /// clamp on their own to 0.5 through 50 and do not consult these bounds.
        /// </summary>
        private FloatSettingsItem pipeLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem stationLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem valveLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem consumerLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem profileConsumerLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem heightNodeLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };
        private FloatSettingsItem endPointLineSizeSettings = new FloatSettingsItem() { Name = "LineSize", MinValue = 0f, MaxValue = 50f };

        public FloatSettingsItem PipeLineSizeSettings {
            get {
                return pipeLineSizeSettings;
            }
        }
        public FloatSettingsItem StationLineSizeSettings {
            get {
                return stationLineSizeSettings;
            }
        }
        public FloatSettingsItem ValveLineSizeSettings {
            get {
                return valveLineSizeSettings;
            }
        }
        public FloatSettingsItem ConsumerLineSizeSettings {
            get {
                return consumerLineSizeSettings;
            }
        }
        public FloatSettingsItem ProfileConsumerLineSizeSettings {
            get {
                return profileConsumerLineSizeSettings;
            }
        }
        public FloatSettingsItem HeightNodeLineSizeSettings {
            get {
                return heightNodeLineSizeSettings;
            }
        }
        public FloatSettingsItem EndPointLineSizeSettings {
            get {
                return endPointLineSizeSettings;
            }
        }

        /// <summary>
        /// Station and node sizes are small integers. The valve, consumer, profile consumer and
        /// height node items use bounds in the thousands, matching the 1000 step used by their
        /// Increase and Decrease methods.
        /// </summary>
        private IntSettingsItem stationSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 5, MaxValue = 1000 };
        private IntSettingsItem valveSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 4900, MaxValue = 100000 };
        private IntSettingsItem consumerSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 4900, MaxValue = 100000 };
        private IntSettingsItem profileConsumerSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 4900, MaxValue = 100000 };
        private IntSettingsItem heightNodeSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 4900, MaxValue = 100000 };
        private IntSettingsItem nodeSizeSettings = new IntSettingsItem() { Name = "Size", MinValue = 1, MaxValue = 500 };

        public IntSettingsItem StationSizeSettings {
            get {
                return stationSizeSettings;
            }
        }
        public IntSettingsItem ValveSizeSettings {
            get {
                return valveSizeSettings;
            }
        }
        public IntSettingsItem ConsumerSizeSettings {
            get {
                return consumerSizeSettings;
            }
        }
        public IntSettingsItem ProfileConsumerSizeSettings {
            get {
                return profileConsumerSizeSettings;
            }
        }
        public IntSettingsItem HeightNodeSizeSettings {
            get {
                return heightNodeSizeSettings;
            }
        }
        public IntSettingsItem NodeSizeSettings {
            get {
                return nodeSizeSettings;
            }
        }

        private ColorSettingsItem stationOpenColorSettings = new ColorSettingsItem() { Name = "Open" };
        private ColorSettingsItem stationClosedColorSettings = new ColorSettingsItem() { Name = "Closed" };
        /// <summary>
        /// Unlike the other colour items, the compressor colours are exposed as get-only
        /// auto-properties rather than through a private field with a separate getter.
        /// </summary>
        public ColorSettingsItem CompressorOpenColorSettings { get; } = new ColorSettingsItem() { Name = "Open" };
        public ColorSettingsItem CompressorClosedColorSettings { get; } = new ColorSettingsItem() { Name = "Closed" };
        private ColorSettingsItem valveOpenColorSettings = new ColorSettingsItem() { Name = "Open" };
        private ColorSettingsItem valveClosedColorSettings = new ColorSettingsItem() { Name = "Closed" };
        private ColorSettingsItem profileConsumerColorSettings = new ColorSettingsItem() { Name = "Positive" };
        private ColorSettingsItem negProfileConsumerColorSettings = new ColorSettingsItem() { Name = "Negative" };
        private ColorSettingsItem consumerColorSettings = new ColorSettingsItem() { Name = "Positive" };
        private ColorSettingsItem negConsumerColorSettings = new ColorSettingsItem() { Name = "Negative" };
        private ColorSettingsItem heightNodeColorSettings = new ColorSettingsItem() { Name = "Color" };
        private ColorSettingsItem gasbagColorSettings = new ColorSettingsItem() { Name = "Color" };
        private ColorSettingsItem leakColorSettings = new ColorSettingsItem() { Name = "Color" };
        private ColorSettingsItem bypassColorSettings = new ColorSettingsItem() { Name = "Color" };
        private ColorSettingsItem backgroundColorSettings = new ColorSettingsItem() { Name = "Color" };

        public ColorSettingsItem StationOpenColorSettings {
            get {
                return stationOpenColorSettings;
            }
        }
        public ColorSettingsItem StationClosedColorSettings {
            get {
                return stationClosedColorSettings;
            }
        }
        public ColorSettingsItem ValveOpenColorSettings {
            get {
                return valveOpenColorSettings;
            }
        }
        public ColorSettingsItem ValveClosedColorSettings {
            get {
                return valveClosedColorSettings;
            }
        }
        public ColorSettingsItem ProfileConsumerColorSettings {
            get {
                return profileConsumerColorSettings;
            }
        }
        public ColorSettingsItem NegProfileConsumerColorSettings {
            get {
                return negProfileConsumerColorSettings;
            }
        }
        public ColorSettingsItem ConsumerColorSettings {
            get {
                return consumerColorSettings;
            }
        }
        public ColorSettingsItem NegConsumerColorSettings {
            get {
                return negConsumerColorSettings;
            }
        }
        public ColorSettingsItem HeightNodeColorSettings {
            get {
                return heightNodeColorSettings;
            }
        }
        public ColorSettingsItem GasbagColorSettings {
            get {
                return gasbagColorSettings;
            }
        }
        public ColorSettingsItem LeakColorSettings {
            get {
                return leakColorSettings;
            }
        }
        public ColorSettingsItem BypassColorSettings {
            get {
                return bypassColorSettings;
            }
        }
        public ColorSettingsItem BackgroundColorSettings {
            get {
                return backgroundColorSettings;
            }
        }

        /// <summary>
        /// A fraction between 0 and 1, not a percentage. It is multiplied by 255 wherever an alpha
        /// byte is needed.
        /// </summary>
        private FloatSettingsItem inactiveSubgridAlphaPercSettings = new FloatSettingsItem() { Name = "InactiveSubGrid", MinValue = 0f, MaxValue = 1f };
        public FloatSettingsItem InactiveSubgridAlphaPercSettings {
            get {
                return inactiveSubgridAlphaPercSettings;
            }
        }

        private FloatSettingsItem fontSizeSettings = new FloatSettingsItem() { Name = "Size", MinValue = 4f, MaxValue = 50f };
        public FloatSettingsItem FontSizeSettings {
            get {
                return fontSizeSettings;
            }
        }
        #endregion



        #region Singleton
        /// <summary>
        /// Created eagerly during static initialization. The constructor therefore runs before
        /// Instance first returns, and an exception thrown inside it surfaces from that first
        /// access.
        /// </summary>
        private static readonly DrawSettings _instance = new DrawSettings();
        /// <summary>
        /// The order of steps matters here. Colours must be loaded before InitializeBrushes reads
        /// the background and alpha. The font size must be set before the Font is built.
        /// ReadFromFile runs last so that file values override stored ones, and its setters need
        /// the brushes and font to exist already.
        /// </summary>
        private DrawSettings() {
            InitializeLineSizes();
            InitializeShapeSizes();
            InitializeColors();
            InitializeBrushes();

            // The font size is assigned straight to the item, so the 1 to 50 clamp in the FontSize
            // setter is not applied to the stored value.
            FontSizeSettings.Value = settings.FontSize;
            font = new Font(SystemFonts.DefaultFont.FontFamily, FontSize);

            // If the file exists, it can replace any of the values loaded above. When it does, it
            // also refreshes the text brushes and the font.
            ReadFromFile();
        }

        public static DrawSettings Instance { // Singleton
            get {
                return _instance;
            }
        }

        /// <summary>
        /// Assigns straight to the items, bypassing the public setters, so stored values are taken
        /// as they are, without clamping. The end-point width is read from the NodeLineSize
        /// setting.
        /// </summary>
        private void InitializeLineSizes() {
            pipeLineSizeSettings.Value = settings.PipeLineSize;
            stationLineSizeSettings.Value = settings.StationLineSize;
            valveLineSizeSettings.Value = settings.ValveLineSize;
            consumerLineSizeSettings.Value = settings.ConsumerLineSize;
            profileConsumerLineSizeSettings.Value = settings.ProfileConsumerLineSize;
            heightNodeLineSizeSettings.Value = settings.HeightNodeLineSize;
            endPointLineSizeSettings.Value = settings.NodeLineSize;
        }
        private void InitializeShapeSizes() {
            stationSizeSettings.Value = settings.StationSize;
            valveSizeSettings.Value = settings.ValveSize;
            consumerSizeSettings.Value = settings.ConsumerSize;
            profileConsumerSizeSettings.Value = settings.ProfileConsumerSize;
            heightNodeSizeSettings.Value = settings.HeightNodeSize;
            nodeSizeSettings.Value = settings.NodeSize;
        }
        /// <summary>
        /// Also loads the inactive alpha fraction alongside the colours, because InitializeBrushes
        /// needs both the background colour and this alpha.
        /// </summary>
        private void InitializeColors() {
            stationOpenColorSettings.Value = settings.StationOpenColor;
            stationClosedColorSettings.Value = settings.StationClosedColor;
            CompressorOpenColorSettings.Value = settings.CompressorOpenColor;
            CompressorClosedColorSettings.Value = settings.CompressorClosedColor;
            valveOpenColorSettings.Value = settings.ValveOpenColor;
            valveClosedColorSettings.Value = settings.ValveClosedColor;
            profileConsumerColorSettings.Value = settings.ProfileConsumerColor;
            negProfileConsumerColorSettings.Value = settings.NegProfileConsumerColor;
            consumerColorSettings.Value = settings.ConsumerColor;
            negConsumerColorSettings.Value = settings.NegConsumerColor;
            heightNodeColorSettings.Value = settings.HeightNodeColor;
            leakColorSettings.Value = settings.LeakColor;
            gasbagColorSettings.Value = settings.GasbagColor;
            bypassColorSettings.Value = settings.BypassColor;
            backgroundColorSettings.Value = settings.Background;
            inactiveSubgridAlphaPercSettings.Value = settings.InactiveAlpha;
        }

        /// <summary>
        /// The pen starts red with width 1, and the fill brush is taken from that pen. Both text
        /// brushes derive their colour from the already loaded background through ContrastColor.
        /// </summary>
        private void InitializeBrushes() {
            _pen = new Pen(Color.Red, 1);
            _brush = _pen.Brush;
            _textBrush = new SolidBrush(ContrastColor(backgroundColorSettings.Value));
            // Alpha is the fraction times 255, truncated. A fraction of 0.4 gives 102, combined
            // with the black or white contrast colour.
            _textBrushInactive = new SolidBrush(Color.FromArgb((int)(255.0f * InactiveSubgridAlphaPerc), ContrastColor(backgroundColorSettings.Value)));
        }
        #endregion


        #region Public Variables
        public float PipeLineSize {
            get {
                return pipeLineSizeSettings.Value;
            }
            set {
                // Clamps to the range 0.5 through 50. For example, 0.2 becomes 0.5 and 60 becomes
                // 50. This is why a decrease step can never take a width below 0.5.
                pipeLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float StationLineSize {
            get {
                return stationLineSizeSettings.Value;
            }
            set {
                stationLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float ValveLineSize {
            get {
                return valveLineSizeSettings.Value;
            }
            set {
                valveLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float ConsumerLineSize {
            get {
                return consumerLineSizeSettings.Value;
            }
            set {
                consumerLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float ProfileConsumerLineSize {
            get {
                return profileConsumerLineSizeSettings.Value;
            }
            set {
                profileConsumerLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float HeightNodeLineSize {
            get {
                return heightNodeLineSizeSettings.Value;
            }
            set {
                heightNodeLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }
        public float EndPointLineSize {
            get {
                return endPointLineSizeSettings.Value;
            }
            set {
                endPointLineSizeSettings.Value = Math.Min(Math.Max(value, 0.5f), 50f);
            }
        }

        public int StationSize {
            get {
                return stationSizeSettings.Value;
            }
            set {
                // Clamps to the range 1 through 500. For example, 0 becomes 1 and 600 becomes 500.
                stationSizeSettings.Value = Math.Min(Math.Max(value, 1), 500);
            }
        }
        public int ValveSize {
            get {
                return valveSizeSettings.Value;
            }
            set {
                // Clamps to the range 500 through 500000. For example, a value of 499500 increased
                // by 1000 is stored as 500000.
                valveSizeSettings.Value = Math.Min(Math.Max(value, 500), 500000);
            }
        }
        public int ConsumerSize {
            get {
                return consumerSizeSettings.Value;
            }
            set {
                consumerSizeSettings.Value = Math.Min(Math.Max(value, 500), 500000);
            }
        }
        public int ProfileConsumerSize {
            get {
                return profileConsumerSizeSettings.Value;
            }
            set {
                profileConsumerSizeSettings.Value = Math.Min(Math.Max(value, 500), 500000);
            }
        }
        public int HeightNodeSize {
            get {
                return heightNodeSizeSettings.Value;
            }
            set {
                heightNodeSizeSettings.Value = Math.Min(Math.Max(value, 500), 500000);
            }
        }
        public int NodeSize {
            get {
                return nodeSizeSettings.Value;
            }
            set {
                nodeSizeSettings.Value = Math.Min(Math.Max(value, 1), 500);
            }
        }

        /// <summary>
        /// Fixed at 8; there is no settings item behind it, and it is neither saved nor loaded.
        /// </summary>
        public int ArrowSize {
            get {
                return 8;
            }
        }

        public Color StationOpenColor {
            get {
                return stationOpenColorSettings.Value;
            }
            set {
                stationOpenColorSettings.Value = value;
            }
        }
        public Color StationClosedColor {
            get {
                return stationClosedColorSettings.Value;
            }
            set {
                stationClosedColorSettings.Value = value;
            }
        }
        public Color CompressorOpenColor {
            get {
                return CompressorOpenColorSettings.Value;
            }
            set {
                CompressorOpenColorSettings.Value = value;
            }
        }
        public Color CompressorClosedColor {
            get {
                return CompressorClosedColorSettings.Value;
            }
            set {
                CompressorClosedColorSettings.Value = value;
            }
        }
        public Color ValveOpenColor {
            get {
                return valveOpenColorSettings.Value;
            }
            set {
                valveOpenColorSettings.Value = value;
            }
        }
        public Color ValveClosedColor {
            get {
                return valveClosedColorSettings.Value;
            }
            set {
                valveClosedColorSettings.Value = value;
            }
        }
        public Color ProfileConsumerColor {
            get {
                return profileConsumerColorSettings.Value;
            }
            set {
                profileConsumerColorSettings.Value = value;
            }
        }
        public Color NegProfileConsumerColor {
            get {
                return negProfileConsumerColorSettings.Value;
            }
            set {
                negProfileConsumerColorSettings.Value = value;
            }
        }
        public Color ConsumerColor {
            get {
                return consumerColorSettings.Value;
            }
            set {
                consumerColorSettings.Value = value;
            }
        }
        public Color NegConsumerColor {
            get {
                return negConsumerColorSettings.Value;
            }
            set {
                negConsumerColorSettings.Value = value;
            }
        }
        public Color HeightNodeColor {
            get {
                return heightNodeColorSettings.Value;
            }
            set {
                heightNodeColorSettings.Value = value;
            }
        }
        public Color GasbagColor {
            get {
                return gasbagColorSettings.Value;
            }
            set {
                gasbagColorSettings.Value = value;
            }
        }
        public Color BypassColor {
            get {
                return bypassColorSettings.Value;
            }
            set {
                bypassColorSettings.Value = value;
            }
        }
        public Color LeakColor {
            get {
                return leakColorSettings.Value;
            }
            set {
                leakColorSettings.Value = value;
            }
        }
        /// <summary>
        /// Besides clamping to 0 through 1, the setter recolours the inactive text brush, so the
        /// brush's alpha always matches the stored fraction.
        /// </summary>
        public float InactiveSubgridAlphaPerc {
            get {
                return inactiveSubgridAlphaPercSettings.Value;
            }
            set {
                inactiveSubgridAlphaPercSettings.Value = Math.Min(Math.Max(value, 0f), 1f);
                // Reads the already clamped value back through the getter. For example, setting
                // 1.7 stores 1, which gives alpha 255.
                _textBrushInactive.Color = Color.FromArgb((int)(255.0f * InactiveSubgridAlphaPerc), ContrastColor(BackgroundColor));
            }
        }
        /// <summary>
        /// Writes to the separate ImageBackgroundColor setting only when the colour actually
        /// changes. Both text brushes are recoloured every time, because their contrast colour
        /// depends on the background.
        /// </summary>
        public Color BackgroundColor {
            get {
                return backgroundColorSettings.Value;
            }
            set {
                // When ReadFromFile calls this setter, the item already holds the value just read,
                // so this comparison is false and ImageBackgroundColor is left untouched.
                if (backgroundColorSettings.Value != value)
                    Properties.Settings.Default.ImageBackgroundColor = value;
                backgroundColorSettings.Value = value;
                _textBrush.Color = ContrastColor(value);
                _textBrushInactive.Color = Color.FromArgb((int)(255.0f * InactiveSubgridAlphaPerc), ContrastColor(value));
            }
        }

        /// <summary>
        /// Setting a colour retints the shared pen, then disposes the previous fill brush and takes
        /// a new one from the pen, so that Brush follows the new colour.
        /// </summary>
        public Color DrawingColor {
            get {
                return drawingColor;
            }
            set {
                drawingColor = value;
                _pen.Color = drawingColor;
                _brush.Dispose();
                _brush = _pen.Brush;
            }
        }

        /// <summary>
        /// Returns the shared Pen instance itself, so a colour change made through DrawingColor is
        /// visible to every holder of this reference.
        /// </summary>
        public Pen Pen {
            get {
                return _pen;
            }
        }

        /// <summary>
        /// The Font instance is replaced whenever the font size changes, so holders must read this
        /// property again rather than keeping an older instance.
        /// </summary>
        public Font Font {
            get {
                return font;
            }
        }
        public SolidBrush TextBrush {
            get {
                return _textBrush;
            }
        }
        public SolidBrush TextBrushInactive {
            get {
                return _textBrushInactive;
            }
        }
        public Brush Brush {
            get {
                return _brush;
            }
        }


        /// <summary>
        /// Clamps to the range 1 through 50, then rebuilds the Font. For example, from 1,
        /// DecreaseFontSize gives 0.5, which is clamped back to 1.
        /// </summary>
        public float FontSize {
            get {
                return fontSizeSettings.Value;
            }
            set {
                fontSizeSettings.Value = Math.Min(Math.Max(value, 1f), 50f);
                ResetFont();
            }
        }
        #endregion

        #region Increase Methods
        /// <summary>
        /// Steps the pipe, station, height node, valve and end-point line widths by 0.5 each. It
        /// also steps all six symbol sizes: station and node by 1, the others by 1000. Each change
        /// passes through its property's clamp.
        /// </summary>
        public void IncreaseAllLineSizes() {
            IncreasePipeLineSize();
            IncreaseStationLineSize();
            IncreaseHeightNodeLineSize();
            IncreaseValveLineSize();
            IncreaseEndPointLineSize();

            IncreaseStationSize();
            IncreaseHeightNodeSize();
            IncreaseConsumerSize();
            IncreaseProfileConsumerSize();
            IncreaseValveSize();
            IncreaseNodeSize();
        }
        public void IncreasePipeLineSize() {
            PipeLineSize += 0.5f;
        }
        public void IncreaseStationLineSize() {
            StationLineSize += 0.5f;
        }
        public void IncreaseHeightNodeLineSize() {
            HeightNodeLineSize += 0.5f;
        }
        public void IncreaseValveLineSize() {
            ValveLineSize += 0.5f;
        }
        public void IncreaseEndPointLineSize() {
            EndPointLineSize += 0.5f;
        }

        /// <summary>
        /// Goes through the StationSize setter, so a size of 500 stays 500.
        /// </summary>
        public void IncreaseStationSize() {
            StationSize += 1;
        }
        public void IncreaseHeightNodeSize() {
            HeightNodeSize += 1000;
        }
        public void IncreaseConsumerSize() {
            ConsumerSize += 1000;
        }
        public void IncreaseProfileConsumerSize() {
            ProfileConsumerSize += 1000;
        }
        public void IncreaseValveSize() {
            ValveSize += 1000;
        }
        public void IncreaseNodeSize() {
            NodeSize += 1;
        }
        #endregion

        #region Decrease Methods
        /// <summary>
        /// Mirrors IncreaseAllLineSizes with the same members and steps. Each value stops at its
        /// setter's lower bound; for example, a pipe width of 0.5 stays at 0.5.
        /// </summary>
        public void DecreaseAllLineSizes() {

            DecreasePipeLineSize();
            DecreaseStationLineSize();
            DecreaseHeightNodeLineSize();
            DecreaseValveLineSize();
            DecreaseEndPointLineSize();

            DecreaseStationSize();
            DecreaseHeightNodeSize();
            DecreaseConsumerSize();
            DecreaseProfileConsumerSize();
            DecreaseValveSize();
            DecreaseNodeSize();
        }
        public void DecreasePipeLineSize() {
            PipeLineSize -= 0.5f;
        }
        public void DecreaseStationLineSize() {
            StationLineSize -= 0.5f;
        }
        public void DecreaseHeightNodeLineSize() {
            HeightNodeLineSize -= 0.5f;
        }
        public void DecreaseValveLineSize() {
            ValveLineSize -= 0.5f;
        }
        public void DecreaseEndPointLineSize() {
            EndPointLineSize -= 0.5f;
        }

        public void DecreaseStationSize() {
            StationSize -= 1;
        }
        public void DecreaseHeightNodeSize() {
            HeightNodeSize -= 1000;
        }
        public void DecreaseConsumerSize() {
            ConsumerSize -= 1000;
        }
        public void DecreaseProfileConsumerSize() {
            ProfileConsumerSize -= 1000;
        }
        public void DecreaseValveSize() {
            ValveSize -= 1000;
        }
        public void DecreaseNodeSize() {
            NodeSize -= 1;
        }
        #endregion

        #region Font Methods
        /// <summary>
        /// A 0.5 step through the FontSize setter, which also rebuilds the Font.
        /// </summary>
        public void IncreaseFontSize() {
            FontSize += 0.5f;
        }
        public void DecreaseFontSize() {
            FontSize -= 0.5f;
        }
        #endregion

        /// <summary>
        /// Returns opaque black for light colours and opaque white for dark ones. The choice is
        /// based on a weighted luminance of the colour, and its alpha is ignored.
        /// </summary>
        public static Color ContrastColor(Color color) {
            int d = 0;

            // Counting the perceptive luminance - human eye favors green color... 
            double a = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;

            // a is 1 minus the weighted luminance over 255. White gives a = 0, so black. Pure
            // green gives 1 - 0.587 = 0.413, so black. Navy (0,0,128) gives about 0.943, so white.
            if (a < 0.5)
                d = 0; // bright colors - black font
            else
                d = 255; // dark colors - white font

            // The three-argument overload creates a fully opaque grey, here either 0,0,0 or
            // 255,255,255.
            return Color.FromArgb(d, d, d);
        }
        /// <summary>
        /// Keeps the RGB of the given colour and replaces its alpha with the inactive fraction
        /// times 255, truncated. For example, a fraction of 0.25 gives 63.
        /// </summary>
        public Color TransparentColorFromColor(Color color) {
            return Color.FromArgb((int)(255.0f * InactiveSubgridAlphaPerc), color);
        }

        #region Settings Update
        /// <summary>
        /// Only copies the current values into the in-memory settings object; nothing is written to
        /// disk until settings.Save runs.
        /// </summary>
        public void Update() {
            UpdateLineSizes();
            UpdateShapeSizes();
            UpdateColors();
        }

        /// <summary>
        /// Copies the values first, so the persisted settings reflect the current state rather than
        /// the values loaded at startup.
        /// </summary>
        public void Save() {
            Update();
            settings.Save();
        }

        /// <summary>
        /// The end-point width is stored under NodeLineSize, mirroring InitializeLineSizes. The
        /// font size is saved here as well, although it is not a line width.
        /// </summary>
        private void UpdateLineSizes() {
            settings.PipeLineSize = PipeLineSize;
            settings.StationLineSize = StationLineSize;
            settings.ValveLineSize = ValveLineSize;
            settings.ConsumerLineSize = ConsumerLineSize;
            settings.ProfileConsumerLineSize = ProfileConsumerLineSize;
            settings.HeightNodeLineSize = HeightNodeLineSize;
            settings.NodeLineSize = EndPointLineSize;
            settings.FontSize = FontSize;
        }
        private void UpdateShapeSizes() {
            settings.StationSize = StationSize;
            settings.ValveSize = ValveSize;
            settings.ConsumerSize = ConsumerSize;
            settings.ProfileConsumerSize = ProfileConsumerSize;
            settings.HeightNodeSize = HeightNodeSize;
            settings.NodeSize = NodeSize;
        }
        /// <summary>
        /// Copies the inactive alpha fraction along with the colours, matching where
        /// InitializeColors loads it.
        /// </summary>
        private void UpdateColors() {
            settings.StationOpenColor = StationOpenColor;
            settings.StationClosedColor = StationClosedColor;
            settings.CompressorOpenColor = CompressorOpenColor;
            settings.CompressorClosedColor = CompressorClosedColor;
            settings.ValveOpenColor = ValveOpenColor;
            settings.ValveClosedColor = ValveClosedColor;
            settings.ProfileConsumerColor = ProfileConsumerColor;
            settings.NegProfileConsumerColor = NegProfileConsumerColor;
            settings.ConsumerColor = ConsumerColor;
            settings.NegConsumerColor = NegConsumerColor;
            settings.HeightNodeColor = HeightNodeColor;
            settings.GasbagColor = GasbagColor;
            settings.LeakColor = LeakColor;
            settings.BypassColor = BypassColor;
            settings.Background = BackgroundColor;
            settings.InactiveAlpha = InactiveSubgridAlphaPerc;
        }
        #endregion
        /// <summary>
        /// Keeps the current family and builds a new Font at the current FontSize, disposing the
        /// old one first. Any reference to the previous Font points to a disposed object after this
        /// call.
        /// </summary>
        public void ResetFont() {
            FontFamily family = font.FontFamily;
            font.Dispose();
            font = new Font(family, FontSize);
        }

        /// <summary>
        /// Overrides the current values with those from the XML file, if the file exists. Each
        /// child of the root element is matched by name and its values are read by position, in the
        /// order SaveToFile writes them.
        /// </summary>
        public void ReadFromFile() {

            // The path joins the CompanySettings folder with the fixed file name, which is the
            // same path SaveToFile writes to.
            string fileName = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;

            // A missing file is not an error; the values loaded from the stored settings remain in
            // effect.
            if (!File.Exists(fileName))
                return;

            XmlDocument document = new XmlDocument();
            // With no resolver set, Load does not fetch external DTDs or entities referenced by
            // the file.
            document.XmlResolver = null;
            document.PreserveWhitespace = true;
            // Parses the whole file before any value is touched. A malformed file therefore throws
            // an XmlException here and leaves every setting unchanged.
            document.Load(fileName);

            // Opens the file a second time through a reader that uses the shared XmlImport
            // settings. The nodes it produces are created in the document loaded above.
            using (XmlReader reader = XmlReader.Create(fileName, XmlImport.Settings)) {
                reader.MoveToContent();
                // MoveToContent skips the prolog, so ReadNode returns the root element with all
                // its descendants. The loop below visits that element's direct children.
                XmlNode node = document.ReadNode(reader);
                foreach (XmlNode item in node) {
                    // Element names not listed here are skipped. The root element's own name is
                    // not checked.
                    switch (item.LocalName) {
                        case "Pipe":
                            pipeLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            break;
                        case "Station":
                            stationLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            stationSizeSettings.ReadXML(item.ChildNodes[1]);
                            // Index 2 is the nested Color element that SaveToFile writes, holding
                            // the open colour first and then the closed colour.
                            stationOpenColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[0]);
                            stationClosedColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[1]);
                            break;
                        case "Compressor":
                            CompressorOpenColorSettings.ReadXML(item.ChildNodes[0]);
                            CompressorClosedColorSettings.ReadXML(item.ChildNodes[1]);
                            break;
                        case "Valve":
                            valveLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            valveSizeSettings.ReadXML(item.ChildNodes[1]);
                            valveOpenColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[0]);
                            valveClosedColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[1]);
                            break;
                        case "Consumer":
                            consumerLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            consumerSizeSettings.ReadXML(item.ChildNodes[1]);
                            consumerColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[0]);
                            negConsumerColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[1]);
                            break;
                        case "ProfileConsumer":
                            profileConsumerLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            profileConsumerSizeSettings.ReadXML(item.ChildNodes[1]);
                            profileConsumerColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[0]);
                            negProfileConsumerColorSettings.ReadXML(item.ChildNodes[2].ChildNodes[1]);
                            break;
                        case "HeightNode":
                            heightNodeLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            heightNodeSizeSettings.ReadXML(item.ChildNodes[1]);
                            // Unlike Station, Valve and the consumer elements, HeightNode has its
                            // single colour written directly as the third child, with no Color
                            // wrapper.
                            heightNodeColorSettings.ReadXML(item.ChildNodes[2]);
                            break;
                        case "Node":
                            endPointLineSizeSettings.ReadXML(item.ChildNodes[0]);
                            nodeSizeSettings.ReadXML(item.ChildNodes[1]);
                            break;
                        case "Background":
                            backgroundColorSettings.ReadXML(item.ChildNodes[0]);
                            // Reassigning through the setter is what recolours both text brushes
                            // to contrast with the loaded background.
                            BackgroundColor = backgroundColorSettings.Value;
                            break;
                        case "Alpha":
                            inactiveSubgridAlphaPercSettings.ReadXML(item.ChildNodes[0]);
                            // Passing the value through the setter clamps it to 0 through 1 and
                            // recolours the inactive text brush.
                            InactiveSubgridAlphaPerc = inactiveSubgridAlphaPercSettings.Value;
                            break;
                        case "Font":
                            // The size read here is not clamped by the FontSize setter. ResetFont
                            // then rebuilds the Font at this size.
                            fontSizeSettings.ReadXML(item.ChildNodes[0]);
                            ResetFont();
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Persists the application settings first, so they are saved even if writing the XML file
        /// fails afterwards.
        /// </summary>
        public void SaveToFile() {
            Update();
            settings.Save();
            try {
                // Creates the CompanySettings folder on first save, because the writer below
                // cannot create a file in a missing directory.
                if (!Directory.Exists(settings.CompanySettings))
                    Directory.CreateDirectory(settings.CompanySettings);

                string fileName = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
                // With a null encoding the writer produces UTF-8. No XML declaration is written,
                // because WriteStartDocument is never called.
                XmlTextWriter writer = new XmlTextWriter(fileName, null);
                writer.Formatting = Formatting.Indented;

                // The root element. ReadFromFile reads its children in the order written below:
                // line width, then size, then colours.
                writer.WriteStartElement("DrawSettings");

                #region Writing
                writer.WriteStartElement("Pipe");
                pipeLineSizeSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Station");
                stationLineSizeSettings.WriteXML(writer);
                stationSizeSettings.WriteXML(writer);
                // Open and closed colours are grouped under a Color element. This is why
                // ReadFromFile reaches them through ChildNodes[2].ChildNodes[0] and [1].
                writer.WriteStartElement("Color");
                stationOpenColorSettings.WriteXML(writer);
                stationClosedColorSettings.WriteXML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("Compressor");
                CompressorOpenColorSettings.WriteXML(writer);
                CompressorClosedColorSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Valve");
                valveLineSizeSettings.WriteXML(writer);
                valveSizeSettings.WriteXML(writer);
                writer.WriteStartElement("Color");
                valveOpenColorSettings.WriteXML(writer);
                valveClosedColorSettings.WriteXML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("Consumer");
                consumerLineSizeSettings.WriteXML(writer);
                consumerSizeSettings.WriteXML(writer);
                writer.WriteStartElement("Color");
                consumerColorSettings.WriteXML(writer);
                negConsumerColorSettings.WriteXML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("ProfileConsumer");
                profileConsumerLineSizeSettings.WriteXML(writer);
                profileConsumerSizeSettings.WriteXML(writer);
                writer.WriteStartElement("Color");
                profileConsumerColorSettings.WriteXML(writer);
                negProfileConsumerColorSettings.WriteXML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("HeightNode");
                heightNodeLineSizeSettings.WriteXML(writer);
                heightNodeSizeSettings.WriteXML(writer);
                // Written as the third child of HeightNode without a wrapper, matching the
                // ChildNodes[2] read in ReadFromFile.
                heightNodeColorSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Node");
                endPointLineSizeSettings.WriteXML(writer);
                nodeSizeSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Background");
                backgroundColorSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Alpha");
                inactiveSubgridAlphaPercSettings.WriteXML(writer);
                writer.WriteEndElement();

                writer.WriteStartElement("Font");
                fontSizeSettings.WriteXML(writer);
                writer.WriteEndElement();


                writer.WriteEndElement();

                #endregion

                // Closing flushes the buffered output to the file. Only an IOException is caught
                // and ignored; other exception types propagate to the caller.
                writer.Close();
            } catch (IOException) { }
        }
        /// <summary>
        /// Writes a single element holding the value in XML schema text form, for example
        /// &lt;Size&gt;2.5&lt;/Size&gt;.
        /// </summary>
        void WriteXMLValue(XmlWriter writer, string element, float value) {
            writer.WriteStartElement(element);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }
        void WriteXMLValue(XmlWriter writer, string element, bool value) {
            writer.WriteStartElement(element);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Stores the colour as its 32-bit ARGB integer, with alpha in the top byte, written as the
        /// element's text.
        /// </summary>
        void WriteXMLColor(XmlWriter writer, string element, Color value) {
            writer.WriteStartElement(element);
            writer.WriteValue(value.ToArgb());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Fixed file name inside the CompanySettings folder, shared by ReadFromFile and SaveToFile
        /// so both use the same path.
        /// </summary>
        public const string settingsFileName = "company.draw.settings";
    }
}
