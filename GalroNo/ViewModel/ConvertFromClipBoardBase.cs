using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using ZaldeRex;
using ZaldeRex.Enums;
using IreneServices;
using UnitsConversion;
using GalroNo.Properties;

namespace GalroNo.ViewModel
{
    /// <summary>
    /// Pastes assets copied from a spreadsheet: one asset a row, columns separated by tabs, in the
    /// order the subclass names. A row whose code matches an asset already in the collection
    /// updates that asset; any other row adds a new one to the collection and the map. Values are
    /// read in the user's units and culture.
    /// </summary>
    internal abstract class ConvertFromClipBoardBase<T> where T : IIreneObject
    {
        protected readonly IIreneService _ireneService;
        protected readonly ObservableCollection<T> _items;
        protected string assetName = string.Empty;
        protected int fieldCount;

        protected ConvertFromClipBoardBase(IIreneService ireneService, ObservableCollection<T> items)
        {
            _ireneService = ireneService;
            _items = items;
        }

        protected abstract T CreateFromClipboardData(string[] columns);

        protected abstract void Update(T originalItem, T newItem);

        /// <summary>
        /// Reads the clipboard and returns the number of rows taken over. A row with fewer columns
        /// than the asset has throws, naming the asset and the row.
        /// </summary>
        public int PasteFromClipboard()
        {
            if (!Clipboard.ContainsText()) return 0;

            var rows = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            int count = 0;
            foreach (var row in rows)
            {
                var columns = row.Split('\t');
                if (columns.Length < fieldCount)
                {
                    throw new FormatException($"{assetName}: {row}");
                }

                var newItem = CreateFromClipboardData(columns);
                var original = _items.FirstOrDefault(i => !string.IsNullOrEmpty(i.Code) && i.Code == newItem.Code);
                if (original != null)
                {
                    Update(original, newItem);
                    _ireneService.UpdateVisuals(original);
                }
                else
                {
                    _items.Add(newItem);
                    _ireneService.Add(newItem);
                }
                count++;
            }
            return count;
        }

        protected static string RemoveQuoteFromField(string value) => value.Trim().Trim('"', '\'');

        protected static double GetDoubleValue(string value, string errorMessage)
        {
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var result))
            {
                throw new FormatException(errorMessage);
            }
            return result;
        }

        protected static int GetIntValue(string value, string errorMessage)
        {
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out var result))
            {
                throw new FormatException(errorMessage);
            }
            return result;
        }

        /// <summary>
        /// The value in the user's unit of the given kind, converted to the unit the model keeps.
        /// </summary>
        protected static double GetValueInUnits(UnitType unitType, string value, string errorMessage)
        {
            return Units.Instance.ConvertToSystem(unitType, GetDoubleValue(value, errorMessage));
        }

        /// <summary>
        /// An empty cell gives the current time.
        /// </summary>
        protected static DateTime GetTimeStamp(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return DateTime.Now;
            if (!DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var result))
            {
                throw new FormatException(Resources.ERR_IncorrectValueForTimeStamp);
            }
            return result;
        }

        /// <summary>
        /// X and Y in the named coordinate system (its enum name, e.g. EPSG28992).
        /// </summary>
        protected static GeoPointD ConvertPosition(string x, string y, string coordinateSystem)
        {
            if (!Enum.TryParse(coordinateSystem.Trim(), true, out eCoordinateSystem cs))
            {
                throw new FormatException(Resources.ERR_IncorrectValueForCS);
            }
            return new GeoPointD(GetDoubleValue(x, Resources.ERR_IncorrectValueForXcoordinate),
                GetDoubleValue(y, Resources.ERR_IncorrectValueForYcoordinate), cs);
        }

        protected static eStationState GetStationState(string value) => GetEnumValue<eStationState>(value);

        protected static eValveState GetValveState(string value) => GetEnumValue<eValveState>(value);

        /// <summary>
        /// The value as the localized text of an enum member, or its name.
        /// </summary>
        private static TEnum GetEnumValue<TEnum>(string value) where TEnum : struct
        {
            foreach (TEnum member in Enum.GetValues(typeof(TEnum)))
            {
                if (EnumTools.ToResourceString(member) == value) return member;
            }
            if (Enum.TryParse(value.Trim(), true, out TEnum parsed)) return parsed;
            throw new FormatException(Resources.ERR_IncorrectValueForState);
        }

        // A material name can exist in several diameters; of those, the one nearest the given
        // diameter is taken. Like the regulator of a station, an unknown name gives null.
        protected static IMaterialDiameter GetMaterial(IList<IMaterialDiameter> materials, string name, double diameter_m)
            => materials.Where(m => m.Name == name).OrderBy(m => Math.Abs(m.Diameter_m - diameter_m)).FirstOrDefault();

        protected static IProfile GetFlowProfile(IList<IProfile> profiles, string name)
            => profiles.FirstOrDefault(p => p.Name == name);

        protected static ILargeCustomerDefinition GetLargeCustomerDefinition(IList<ILargeCustomerDefinition> definitions, string name)
            => definitions.FirstOrDefault(d => d.Name == name);
    }
}
