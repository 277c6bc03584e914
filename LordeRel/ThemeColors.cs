/*
 * Builds an ordered palette of frozen brushes and matching colors by interpolating a fixed
 * six-column RGB table. RainbowColorFractions produces one position along the table for each
 * color. GetRGB linearly interpolates each channel between the two neighbouring columns, and
 * FillColorsAndBrushes turns the results into Color and SolidColorBrush entries, optionally
 * reversed. Changing NumberOfColors resets the rainbow start and step span and rebuilds both
 * lists. Out-of-range indexes clamp to the first or last entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace LordeRel;

public class ThemeColors
{
    #region members

    private const int RED_INDEX = 0;
    private const int GREEN_INDEX = 1;
    private const int BLUE_INDEX = 2;
    private const int MIN_INDEX = 0;

    private const int MINIMUM_COLOR_INDEX = 1;
    private const int MAXIMUM_COLOR_INDEX = 6;
    private const int MINIMUM_NUMBER_OF_COLORS = 2;
    private const float RAINBOW_START_COLOR_NUMBER = 3f;
    private const int RAINBOW_NUMBER_OF_COLORS_THRESHOLD = 5;
    private const int BRIGHTEST = 255;
    private const int DARKEST = 0;

    internal const int DEFAULT_NUMBER_OF_COLORS = 17;

    private const double MAXIMUM_RAINBOWCOLOR_THRESHOLD = 5.0001;
    private const int DEFAULT_STEPSIZE = 1;
    private const double RAINBOWCOLOR_STEP_FRACTION = 0.01;
    private const double STEP_FRACTION = 0.9999;



    /// <summary>
    /// Three rows, red, green and blue, each with six columns. A fraction's integer part selects
    /// the column.
    /// </summary>
    private float[][] _rainbowColorMatrix;

    private bool _reverse;
    private int _numberOfColors;


    /// <summary>
    /// Span of table columns covered by the palette. OnNumberOfColorsChanged keeps it within 1 to
    /// 6.
    /// </summary>
    private float _numberOfRainbowColorSteps = 4.6f;
    /// <summary>
    /// Table position of the first color. The constructor keeps this default and 4.6 even for small
    /// counts, since it does not go through OnNumberOfColorsChanged.
    /// </summary>
    public float _rainbowStartColor = 0.4f;

    #region private function arrays
    private IList<SolidColorBrush> _solidColorBrushes = new List<SolidColorBrush>();
    private IList<Color> _colors = new List<Color>();
    #endregion private function arrays

    
    #region constructors
    public ThemeColors(int numberOfColors = DEFAULT_NUMBER_OF_COLORS, bool reverse = false)
    {
        // At least two colors. A request for 1 or 0 becomes 2.
        MaxNumberOfColors = Math.Max(numberOfColors, MINIMUM_NUMBER_OF_COLORS);
        _numberOfColors = MaxNumberOfColors;
        _reverse = reverse;

        CreateRainbowColorMatrix();

        CreateColorsAndBrushes();
    }
    #endregion constructors
    #endregion members



    #region properties
    public readonly int MaxNumberOfColors = DEFAULT_NUMBER_OF_COLORS;
    /// <summary>
    /// The list always holds NumberOfColors entries, so MaxIndex is that count minus one.
    /// </summary>
    public int MaxIndex { get { return _solidColorBrushes.Count - 1; } }
    public static int MinIndex { get { return MIN_INDEX; } }

    public int NumberOfColors
    {
        get { return _numberOfColors; }
        set
        {
            // Clamps to [2, MaxNumberOfColors]. For example, 30 with the default maximum becomes
            // 17.
            var numberOfColors = Math.Max(Math.Min(value, this.MaxNumberOfColors), MINIMUM_NUMBER_OF_COLORS);

            if (_numberOfColors != numberOfColors)
            {
                _numberOfColors = numberOfColors;
                this.OnNumberOfColorsChanged();
            }
        }
    }

    public SolidColorBrush this[int index]
    {
        get { return GetSolidColorBrushFromIndex(index); }
        set { SetSolidColorBrushForIndex(index, value); }
    }
    #endregion properties

    #region public methods
    public Color GetColorFromIndex(int index)
    {
        return
             index > MaxIndex ? _colors.Last() :
             index < MIN_INDEX ? _colors.First() : _colors[index];
    }
    #endregion public methods

    #region private methods
    #region public indexer functions
    private SolidColorBrush GetSolidColorBrushFromIndex(int index)
    {
        return
             index > MaxIndex ? _solidColorBrushes.Last() :
             index < MIN_INDEX ? _solidColorBrushes.First() : _solidColorBrushes[index];
    }
    /// <summary>
    /// An index past either end overwrites the end entry. A rebuild through NumberOfColors discards
    /// brushes set here.
    /// </summary>
    private void SetSolidColorBrushForIndex(int index, SolidColorBrush solidColorBrush)
    {
        if (index > MaxIndex)
            _solidColorBrushes[MaxIndex] = solidColorBrush;
        else if (index < MinIndex)
            _solidColorBrushes[MIN_INDEX] = solidColorBrush;
        else
            _solidColorBrushes[index] = solidColorBrush;
    }
    #endregion public indexer functions

    private float SetNumberOfRainbowColorSteps(float value)
    {
        return _numberOfRainbowColorSteps = Math.Min(Math.Max(value, MINIMUM_COLOR_INDEX), MAXIMUM_COLOR_INDEX);
    }

    private void OnNumberOfColorsChanged()
    {
        // Fewer than five colors start at table position 3 with a span of 5. Larger palettes
        // restore 0.4 and 4.6.
        if (_numberOfColors < RAINBOW_NUMBER_OF_COLORS_THRESHOLD)
        {
            _rainbowStartColor = RAINBOW_START_COLOR_NUMBER;
            SetNumberOfRainbowColorSteps(RAINBOW_NUMBER_OF_COLORS_THRESHOLD);
        }
        else
        {
            _rainbowStartColor = 0.4f;
            _numberOfRainbowColorSteps = 4.6f;
        }

        UpdateColors();
    }

    private void UpdateColors()
    {
        _solidColorBrushes.Clear();
        _colors.Clear();
        CreateColorsAndBrushes();
    }

    #region rainbow color matrix and function

    /// <summary>
    /// Create the rainbow color matrix.
    /// </summary>
    private void CreateRainbowColorMatrix()
    {
        _rainbowColorMatrix = new float[3][]
        {
            new float[] {BRIGHTEST * 0.5f, DARKEST + Math.Abs(BRIGHTEST) * 0.2f , DARKEST + Math.Abs(BRIGHTEST) * 0.5f, DARKEST + Math.Abs(BRIGHTEST) * 0.4f, BRIGHTEST, BRIGHTEST * 0.75f},
            new float[] {DARKEST, DARKEST + Math.Abs(BRIGHTEST) * 0.05f, BRIGHTEST * 0.75f, BRIGHTEST * 0.65f, BRIGHTEST * 0.9f, DARKEST},
            new float[] {BRIGHTEST * 0.6f, BRIGHTEST * 0.9f, BRIGHTEST * 1f, DARKEST, DARKEST, DARKEST}
        };
    }

    #endregion rainbow color matrix and function
    #region create colors and brush helperfunctions


    /// <summary>
    /// Determine rainbow color Fraction for colorsteps.
    /// </summary>
    /// <returns></returns>
    private IList<double> RainbowColorFractions()
    {
        IList<double> rainbowColorFractions = new List<double>();

        //Step Size je Fraction.
        int step = DEFAULT_STEPSIZE;
        float startcolor = _rainbowStartColor;
        // At least six fractions are computed, even for small palettes. FillColorsAndBrushes reads
        // only the first NumberOfColors of them.
        int maxArrayLength = Math.Max(_numberOfColors, MAXIMUM_COLOR_INDEX);

        //bepaal de colorFractions
        for (int i = 0; i < maxArrayLength; i++)
        {
            rainbowColorFractions.Add(CalculateRainbowColorFraction(step, startcolor, maxArrayLength));

            // A fraction beyond the last usable table position restarts at position 0 with step 1.
            // For two colors with start 3 and span 5, the steps are 1, 3 and 5, giving about
            // 3.0001, 4.9961 and 6.99. The third value is reset to about 0.0001.
            if (rainbowColorFractions[i] > MAXIMUM_RAINBOWCOLOR_THRESHOLD)
            {
                //reset the mechanism.
                step = DEFAULT_STEPSIZE;
                startcolor = MIN_INDEX;
                rainbowColorFractions[i] = CalculateRainbowColorFraction(step, startcolor, maxArrayLength);
            }

            step++;

            // With exactly two colors, the step advances by 2, which spreads the pair across the
            // span.
            if (_numberOfColors == MINIMUM_NUMBER_OF_COLORS)
                step++;
        }

        return rainbowColorFractions;
    }


    /// <summary>
    /// Calculate the rainbow color Fraction based on raintbowColor step.
    /// </summary>
    /// <param name="step"></param>
    /// <param name="startcolor"></param>
    /// <param name="maximumNumberOfColors"></param>
    /// <returns></returns>
    private double CalculateRainbowColorFraction(int step, float startcolor, int maximumNumberOfColors)
    {
        // Linear in step. With 17 colors and the defaults, each step adds (4.6−0.01)/16 ≈ 0.2869.
        // Step 1 gives about 0.40003 and step 17 about 4.99003, just under the reset threshold.
        return startcolor + (_numberOfRainbowColorSteps - RAINBOWCOLOR_STEP_FRACTION) / (maximumNumberOfColors - 1) * (step - STEP_FRACTION);
    }

    /// <summary>
    /// Get Red colorpart from rainbow color.
    /// </summary>
    /// <param name="fraction"></param>
    /// <returns></returns>
    private byte GetRedPartFromRainbowColors(double fraction)
    {
        return GetRGB(RED_INDEX, fraction);
    }
    /// <summary>
    /// Get Green colorpart from rainbow color.
    /// </summary>
    /// <param name="fraction"></param>
    /// <returns></returns>
    private byte GetGreenPartFromRainbowColors(double fraction)
    {
        return GetRGB(GREEN_INDEX, fraction);
    }
    /// <summary>
    /// Get Blue colorpart from rainbow color.
    /// </summary>
    /// <param name="fraction"></param>
    /// <returns></returns>
    private byte GetBluePartFromRainbowColors(double fraction)
    {
        return GetRGB(BLUE_INDEX, fraction);
    }

    /// <summary>
    /// Get specific color part from prepared rainbow matrix.
    /// </summary>
    /// <param name="rgbIndex"></param>
    /// <param name="fraction"></param>
    /// <returns></returns>
    private byte GetRGB(int rgbIndex, double fraction)
    {
        // For a fraction of 2.25, the result is 0.75 of column 2 plus 0.25 of column 3. The byte
        // cast drops the decimal part.
        var step = (int)(Math.Truncate(fraction));
        var stepPlusOne = step < 6 ? step + 1 : 0;
        return (byte)(((_rainbowColorMatrix[rgbIndex][stepPlusOne] - _rainbowColorMatrix[rgbIndex][step])) * (fraction - Math.Truncate(fraction)) + _rainbowColorMatrix[rgbIndex][step]);
    }

    /// <summary>
    /// Fill and reusable brushlist and color list with rainbow color fractions.
    /// </summary>
    /// <param name="rainbowColorFractions"></param>
    /// <returns></returns>
    private void FillColorsAndBrushes(IList<double> rainbowColorFractions)
    {
        for (int x = 0; x < _numberOfColors; x++)
        {
            var clr = Color.FromRgb(GetRedPartFromRainbowColors(rainbowColorFractions[x]),
                                    GetGreenPartFromRainbowColors(rainbowColorFractions[x]),
                                    GetBluePartFromRainbowColors(rainbowColorFractions[x]));

            var brush = new SolidColorBrush(clr);
            brush.Freeze();

            _solidColorBrushes.Add(brush);
            _colors.Add(clr);
        }

        // With exactly four colors, the third and fourth entries are swapped in both lists so they
        // stay paired.
        if (_numberOfColors == 4)
        {
            (_solidColorBrushes[3], _solidColorBrushes[2]) = (_solidColorBrushes[2], _solidColorBrushes[3]);

            (_colors[3], _colors[2]) = (_colors[2], _colors[3]);
        }
    }

    #endregion create colors and brush helperfunctions

    private void CreateColorsAndBrushes()
    {
        var rainbowColorFractions = RainbowColorFractions();
        FillColorsAndBrushes(rainbowColorFractions);

        if (_reverse)
        {
            // LINQ Reverse is used here and builds new lists, so the brushes and colors stay
            // index-aligned.
            _solidColorBrushes = _solidColorBrushes.Reverse().ToList();
            _colors = _colors.Reverse().ToList();
        }
    }


    #endregion private methods
}
