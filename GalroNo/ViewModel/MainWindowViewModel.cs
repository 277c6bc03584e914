/*
 * Holds state shared by all instances of the main window view model, plus a routine that fills a
 * SubGrid with a fixed pipe material catalogue. The static members are created once per process:
 * an undo/redo store and the selected tab index, which is read from the user settings when the
 * type is first used. The routine wo first creates five material families and adds them to the
 * subgrid. It then adds thirty-eight diameter entries, each pointing to one of those family
 * objects.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;

using ZaldeRex;

using SolreNix;

using LordeRel.Themes;

using GalroNo.Services;
using GalroNo.View;

using IreneIUFImport;

using Microsoft.Win32;

using Serilog;

using Grid = ZaldeRex.Grid;
using Point = System.Windows.Point;

using AsyncUtils = EllaDex.AsyncUtils;

using LordeRel;

using IreneMVVMExtensions;
using GalroNo.Utilities;

namespace GalroNo.ViewModel;
#pragma warning disable CA1416 // Validate platform compatibility

public partial class MainWindowViewModel : ViewModelBase
{
    /// <summary>
    /// This is a public static value, so a change to it applies to every instance and every part of
    /// the program that reads it.
    /// </summary>
    public static int MouseClicksForProperties = 2;

    /// <summary>
    /// A single undo/redo store is shared by the whole process through this read-only static
    /// property.
    /// </summary>
    public static IreneUndoRedo.UndoRedo UndoRedo { get; } = new IreneUndoRedo.UndoRedo();
    private static System.IO.FileStream _mainFile = null;
    private static System.Windows.Media.SolidColorBrush _canvasColor = System.Windows.Media.Brushes.LightBlue;
    /// <summary>
    /// The setting is read once, when the type is initialized. Later changes to the setting are not
    /// picked up by this field.
    /// </summary>
    private static int _selectedTabIndex = GalroNo.Properties.Settings.Default.MV_SelectedTabIndex;

    /// <summary>
    /// Adds to whatever sg already holds; the lists are not cleared first. The family objects are
    /// created before any material, because each material keeps a reference to the same family
    /// instance that is added to sg.Families.
    /// </summary>
    internal static void wo(ZaldeRex.SubGrid sg)
    {
        #region materialfamilies
        // The families take Idx 1 to 5 in the order they are created and added below.
        ZaldeRex.MaterialFamily mf1 = new ZaldeRex.MaterialFamily()
        {
            Idx = 1,
            Name = "ST",
        };

        ZaldeRex.MaterialFamily mf2 = new ZaldeRex.MaterialFamily()
        {
            Idx = 2,
            Name = "PVC SDR41",
        };

        ZaldeRex.MaterialFamily mf3 = new ZaldeRex.MaterialFamily()
        {
            Idx = 3,
            Name = "PE SDR 17,6",
        };

        ZaldeRex.MaterialFamily mf4 = new ZaldeRex.MaterialFamily()
        {
            Idx = 4,
            Name = "PE SDR 11",
        };

        ZaldeRex.MaterialFamily mf5 = new ZaldeRex.MaterialFamily()
        {
            Idx = 5,
            Name = "NGY",
        };

        // The families are added in Idx order, before the materials that refer to them.
        sg.Families.Add(mf1);
        sg.Families.Add(mf2);
        sg.Families.Add(mf3);
        sg.Families.Add(mf4);
        sg.Families.Add(mf5);
        #endregion materialfamilies


        #region materials
        // This group is the nine entries of family mf1, Idx 1 to 9, all with roughness 0.00015 m.
        // Diameter_m grows with each step, from 0.0539 for "ST 50" to 0.4938 for "ST 500".
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 1,
            Name = "ST 50",
            Family = mf1,
            Diameter_m = 0.0539,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 2,
            Name = "ST 80",
            Family = mf1,
            Diameter_m = 0.0817,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 3,
            Name = "ST 100",
            Family = mf1,
            Diameter_m = 0.1071,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 4,
            Name = "ST 150",
            Family = mf1,
            Diameter_m = 0.1603,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 5,
            Name = "ST 200",
            Family = mf1,
            Diameter_m = 0.2101,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 6,
            Name = "ST 250",
            Family = mf1,
            Diameter_m = 0.263,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 7,
            Name = "ST 300",
            Family = mf1,
            Diameter_m = 0.3127,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 8,
            Name = "ST 400",
            Family = mf1,
            Diameter_m = 0.3938,
            Roughness_m = 0.00015
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 9,
            Name = "ST 500",
            Family = mf1,
            Diameter_m = 0.4938,
            Roughness_m = 0.00015
        });
        // This group is family mf2, Idx 10 to 16, seven entries at roughness 0.00001 m. Diameter_m
        // runs from 0.059 to 0.2996.
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 10,
            Name = "PVC 63 SDR41",
            Family = mf2,
            Diameter_m = 0.059,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 11,
            Name = "PVC 90 SDR41",
            Family = mf2,
            Diameter_m = 0.0856,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 12,
            Name = "PVC 110 SDR41",
            Family = mf2,
            Diameter_m = 0.1046,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 13,
            Name = "PVC 160 SDR41",
            Family = mf2,
            Diameter_m = 0.1522,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 14,
            Name = "PVC 200 SDR41",
            Family = mf2,
            Diameter_m = 0.1902,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 15,
            Name = "PVC 250 SDR41",
            Family = mf2,
            Diameter_m = 0.2378,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 16,
            Name = "PVC 315 SDR41",
            Family = mf2,
            Diameter_m = 0.2996,
            Roughness_m = 0.00001
        });
        // This group is family mf3, Idx 17 to 23, seven entries that share the 0.00001 m roughness
        // used for mf2. Diameter_m runs from 0.0558 to 0.3546.
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 17,
            Name = "PE 63 SDR17,6",
            Family = mf3,
            Diameter_m = 0.0558,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 18,
            Name = "PE 110 SDR17,6",
            Family = mf3,
            Diameter_m = 0.0974,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 19,
            Name = "PE 160 SDR17,6",
            Family = mf3,
            Diameter_m = 0.1418,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 20,
            Name = "PE 200 SDR17,6",
            Family = mf3,
            Diameter_m = 0.1772,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 21,
            Name = "PE 250 SDR17,6",
            Family = mf3,
            Diameter_m = 0.2216,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 22,
            Name = "PE 315 SDR17,6",
            Family = mf3,
            Diameter_m = 0.2792,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 23,
            Name = "PE 400 SDR17,6",
            Family = mf3,
            Diameter_m = 0.3546,
            Roughness_m = 0.00001
        });
        // This group is family mf4, Idx 24 to 30, again at 0.00001 m roughness. Each entry has a
        // smaller Diameter_m than the mf3 entry with the same name number: for "PE 110 SDR11" it
        // is 0.09, against 0.0974 for "PE 110 SDR17,6".
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 24,
            Name = "PE 63 SDR11",
            Family = mf4,
            Diameter_m = 0.0514,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 25,
            Name = "PE 110 SDR11",
            Family = mf4,
            Diameter_m = 0.09,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 26,
            Name = "PE 160 SDR11",
            Family = mf4,
            Diameter_m = 0.1308,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 27,
            Name = "PE 200 SDR11",
            Family = mf4,
            Diameter_m = 0.1636,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 28,
            Name = "PE 250 SDR11",
            Family = mf4,
            Diameter_m = 0.2044,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 29,
            Name = "PE 315 SDR11",
            Family = mf4,
            Diameter_m = 0.2576,
            Roughness_m = 0.00001
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 30,
            Name = "PE 400 SDR11",
            Family = mf4,
            Diameter_m = 0.3272,
            Roughness_m = 0.00001
        });
        // This last group is family mf5, Idx 31 to 38, eight entries at the highest roughness in
        // the catalogue, 0.0004 m. Its Idx values continue from the previous group, so the
        // numbering stays unique and gap-free from 1 to 38 across the whole catalogue.
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 31,
            Name = "NGY 80",
            Family = mf5,
            Diameter_m = 0.086,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 32,
            Name = "NGY 100",
            Family = mf5,
            Diameter_m = 0.1058,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 33,
            Name = "NGY 150",
            Family = mf5,
            Diameter_m = 0.1574,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 34,
            Name = "NGY 200",
            Family = mf5,
            Diameter_m = 0.2092,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 35,
            Name = "NGY 250",
            Family = mf5,
            Diameter_m = 0.2604,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 36,
            Name = "NGY 300",
            Family = mf5,
            Diameter_m = 0.3116,
            Roughness_m = 0.0004
        });
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 37,
            Name = "NGY 400",
            Family = mf5,
            Diameter_m = 0.4128,
            Roughness_m = 0.0004
        });
        // Idx 38 closes the catalogue. A new entry should take Idx 39 and reference one of the
        // five family objects above, so it joins a family that is already in sg.Families.
        sg.Materials.Add(new ZaldeRex.MaterialDiameter()
        {
            Idx = 38,
            Name = "NGY 500",
            Family = mf5,
            Diameter_m = 0.514,
            Roughness_m = 0.0004
        });
        #endregion materials
    }
}
