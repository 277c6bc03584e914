/*
 * Fills a SubGrid with default customer and temperature definitions through static helpers. It
 * also declares a bool wrapper and a map colour-filter enum. Each helper only appends to the
 * grid's collections and never clears them, so calling one twice on the same grid adds entries
 * with duplicate Idx values. Every seeded customer definition gets Parent set to the grid passed
 * in.
 */
using ZaldeRex;
using GalroNo.Properties;
using GalroNo.View;
using IreneLicensing;
using TelviLia;
using System.Windows;

namespace GalroNo.ViewModel;

public partial class MainWindowViewModel : ViewModelBase
{
    /// <summary>
    /// Holds a bool in a reference type, so all code sharing one instance sees the same changing
    /// Value rather than its own copy.
    /// </summary>
    public class BoolWrapper
    {
        public bool Value { get; set; }
        public BoolWrapper(bool value) { Value = value; }
    }

    #region Static methods
    /// <summary>
    /// Adds ten small-customer definitions with Idx 1 to 10. The first nine are named after their
    /// Idx, and the tenth is named CONTRACT. All of them share Qmax_m3h 1.0, Qbase_m3h 0.1,
    /// Tmax_Celsius 18.0 and Tmin_Celsius -12.0.
    /// </summary>
    internal static void  CreateDefaultSmallCustomers(SubGrid sg)
    {
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 1, Name = "1", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 2, Name = "2", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 3, Name = "3", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 4, Name = "4", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 5, Name = "5", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 6, Name = "6", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 7, Name = "7", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 8, Name = "8", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 9, Name = "9", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.SmallCustomerDefinitions.Add(new SmallCustomerDefinition() { Parent = sg, Idx = 10, Name = "CONTRACT", Qmax_m3h = 1.0, Qbase_m3h = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
    }
    /// <summary>
    /// Adds five large-customer definitions with Idx 1 to 5, named after their Idx. Each has Sfmax
    /// 1.0, Sfbase 0.1 and the same 18.0 / -12.0 temperature bounds as the small customers.
    /// </summary>
    internal static void CreateDefaultLargeCustomers(SubGrid sg)
    {
        sg.LargeCustomerDefinitions.Add(new LargeCustomerDefinition() { Parent = sg, Idx = 1, Name = "1", Sfmax = 1.0, Sfbase = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.LargeCustomerDefinitions.Add(new LargeCustomerDefinition() { Parent = sg, Idx = 2, Name = "2", Sfmax = 1.0, Sfbase = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.LargeCustomerDefinitions.Add(new LargeCustomerDefinition() { Parent = sg, Idx = 3, Name = "3", Sfmax = 1.0, Sfbase = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.LargeCustomerDefinitions.Add(new LargeCustomerDefinition() { Parent = sg, Idx = 4, Name = "4", Sfmax = 1.0, Sfbase = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
        sg.LargeCustomerDefinitions.Add(new LargeCustomerDefinition() { Parent = sg, Idx = 5, Name = "5", Sfmax = 1.0, Sfbase = 0.1, Tmax_Celsius = 18.0, Tmin_Celsius = -12.0 });
    }
    /// <summary>
    /// Adds one year-temperature set at Idx 1. Unlike the customer definitions, it gets no Parent.
    /// </summary>
    internal static void CreateDefaultYearTemperatures(SubGrid sg)
    {
        sg.YearTemperatures.Add(new ZaldeRex.Green.Green.YearTemperatures() { Idx = 1, Name = "De Bilt" });
    }

    #endregion

    #region Enums
    /// <summary>
    /// The members carry explicit values 0 to 3, so reordering them does not change their numbers.
    /// </summary>
    public enum eMapsColorFilter
    {
        GrayScale = 0,
        ColorScale = 1,
        PastelScale = 2,
        BlackWhiteScale = 3,
    }
    #endregion
}
