/*
 * Holds a filter query that a user writes for one kind of network element and turns it into an
 * expression over that element's stored fields. Type selects both the property names offered to
 * the user (PropertyList) and the translation used (Query). Each translation works in two phases.
 * It first normalizes alternative spellings into display names with unit suffixes and writes that
 * form back to UserQuery. It then replaces display names with expressions on fields stored in SI
 * units, such as Length_m or Calc.P1_Pa. Reading Query therefore changes UserQuery and raises its
 * change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsConversion;

namespace GalroNo.Utilities
{
    public class QueryDescriptor
        : ZaldeRex.NotifyPropertyChanges, IQueryDescriptor
    {
        /// <summary>
        /// Standard atmosphere in pascals. The bara replacements add the same value, written as the
        /// literal 101325.0, so stored pressures are treated as relative to atmosphere.
        /// </summary>
        public const double atm = 101325; //Pa

        /// <summary>
        /// Unit-suffixed entries take the unit name that Units.Instance holds when the descriptor
        /// is constructed. For example, "Length.km" appears if the user's length unit is km.
        /// GetPipelineQuery has a replacement for each such suffix; a suffix with no replacement
        /// passes through Query unchanged.
        /// </summary>
        public readonly IEnumerable<string> PipeLineProperties = new List<string>()
        {
            "Code",
            "Name",
            "NameOrCode",
            "State",
            "InnerDiameter." + Units.Instance.DiameterUserUnit.Name,
            "MaterialName",
            "Length." + Units.Instance.LengthUserUnit.Name,
            "Year",
            "ConsumerCount",
            "Calc.P1." + Units.Instance.PressureUserUnit.Name,
            "Calc.P2." + Units.Instance.PressureUserUnit.Name,
            "Calc.Speed." + Units.Instance.VelocityUserUnit.Name,
            "Calc.Flow." + Units.Instance.FlowUserUnit.Name
        };

        /// <summary>
        /// Calc.LimitState is the name shown to the user. GetStationQuery maps it to Calc.State
        /// only in the evaluable form.
        /// </summary>
        public readonly IEnumerable<string> StationProperties = new List<string>()
        {
            "Code",
            "Name",
            "NameOrCode",
            "State",
            "Pupstream." + Units.Instance.PressureUserUnit.Name,
            "Pdownstream." + Units.Instance.PressureUserUnit.Name,
            "MaxCapacity." + Units.Instance.FlowUserUnit.Name,
            "MinCapacity." + Units.Instance.FlowUserUnit.Name,
            "Calc.LimitState",
            "Calc.Flow." + Units.Instance.FlowUserUnit.Name,
            "Calc.Pupstream." + Units.Instance.PressureUserUnit.Name,
            "Calc.Pdownstream." + Units.Instance.PressureUserUnit.Name
        };

        /// <summary>
        /// Valves expose no unit-dependent values, so GetValveQuery only rewrites state names.
        /// </summary>
        public readonly IEnumerable<string> ValveProperties = new List<string>()
        {
            "Code",
            "Name",
            "State"
        };

        public readonly IEnumerable<string> ConsumerProperties = new List<string>()
        {
            "Code",
            "Name",
            "NameOrCode",
            "Demand." + Units.Instance.FlowUserUnit.Name,
            "ConsumerDef",
            "Calc.Pressure." + Units.Instance.PressureUserUnit.Name,
            "Calc.Flow." + Units.Instance.FlowUserUnit.Name
        };
        /// <summary>
        /// YearDemand has no unit suffix because GetProfileConsumerQuery always expresses it as a
        /// yearly volume derived from the hourly Q_m3h.
        /// </summary>
        public readonly IEnumerable<string> ProfileConsumerProperties = new List<string>()
        {
            "Code",
            "Name",
            "NameOrCode",
            "Demand",
            "YearDemand",
            "ConsumerDef",
            "ProfileDef",
            "IsSupplier",
            "MaxPressure." + Units.Instance.PressureUserUnit.Name,
            "Calc.Pressure." + Units.Instance.PressureUserUnit.Name,
            "Calc.Flow." + Units.Instance.FlowUserUnit.Name,
            "Calc.IsConnected",
            "Calc.State"
        };

        /// <summary>
        /// Selects which property list and which query translation apply. Only the five ZaldeRex
        /// interfaces checked below are recognised.
        /// </summary>
        public Type Type
        {
            get => _type;
            set
                => SetProperty(ref _type, value);
        }
        private Type _type;
        /// <summary>
        /// Initially holds the text as typed. Every Get*Query method overwrites it with its
        /// normalized form, so it may change whenever Query is read.
        /// </summary>
        public string UserQuery
        {
            get => _userQuery;
            set
                => SetProperty(ref _userQuery, value);
        }
        private string _userQuery;

        public System.Windows.Media.Color Color
        {
            get => _color;
            set
                => SetProperty(ref _color, value);
        }
        private System.Windows.Media.Color _color;

        public bool Favorite
        {
            get => _favorite;
            set
                => SetProperty(ref _favorite, value);
        }
        private bool _favorite;

        /// <summary>
        /// ToList returns a new list on each read, so callers may change it without touching the
        /// readonly fields. Any other Type, including null, yields null.
        /// </summary>
        public IList<string> PropertyList
        {
            get
            {
                var t = Type;
                if (t == typeof(ZaldeRex.IPipeline))
                    return PipeLineProperties.ToList();
                if (t == typeof(ZaldeRex.IStation))
                    return StationProperties.ToList();
                if (t == typeof(ZaldeRex.IValve))
                    return ValveProperties.ToList();
                if (t == typeof(ZaldeRex.INodeConsumer))
                    return ConsumerProperties.ToList();
                if (t == typeof(ZaldeRex.IProfileConsumer))
                    return ProfileConsumerProperties.ToList();
                return null;
            }
        }

        /// <summary>
        /// Dispatches on the same five types as PropertyList. An unrecognized or null Type yields
        /// an empty string rather than null, and it leaves UserQuery untouched.
        /// </summary>
        public string Query
        {
            get
            {
                var t = Type;
                if (t == typeof(ZaldeRex.IPipeline))
                    return GetPipelineQuery();
                if (t == typeof(ZaldeRex.IStation))
                    return GetStationQuery();
                if (t == typeof(ZaldeRex.IValve))
                    return GetValveQuery();
                if (t == typeof(ZaldeRex.INodeConsumer))
                    return GetConsumerQuery();
                if (t == typeof(ZaldeRex.IProfileConsumer))
                    return GetProfileConsumerQuery();
                return "";
            }
        }

        /// <summary>
        /// Example: "length.km &gt; 2" becomes "Length.km &gt; 2", which is stored in UserQuery.
        /// The method then returns "Length_m/1000 &gt; 2".
        /// </summary>
        private string GetPipelineQuery()
        {
            // A null UserQuery makes the first Replace throw a NullReferenceException.
            var q = _userQuery;
            // Replace is ordinal and case-sensitive, and it matches anywhere in the text,
            // including inside longer words.
            q = q.Replace("code", "Code");
            q = q.Replace("state", "State");
            // Because "state" was already capitalized, both "stateToStr" and "StateToStr" end up
            // as "State".
            q = q.Replace("StateToStr", "State");
            q = q.Replace("material.diameter.", "InnerDiameter.");
            q = q.Replace("materialName", "MaterialName");
            q = q.Replace("length.", "Length.");
            q = q.Replace("year", "Year");
            // A user who already wrote "Calc.Flow." is unaffected, because the capital F does not
            // match "flow.".
            q = q.Replace("flow.", "Calc.Flow.");
            q = q.Replace("speed.", "Calc.Speed.");
            q = q.Replace("remainingPressure1.", "Calc.P1.");
            q = q.Replace("remainingPressure2.", "Calc.P2.");

            // Saves the display form, which raises a change notification. The replacements below
            // affect only the returned string.
            UserQuery = q;

            // The state words become enum member paths so the expression compares against real
            // enum values.
            q = q.Replace("StateInService", "ZaldeRex.Enums.ePipelineState.InService");
            q = q.Replace("StateProjected", "ZaldeRex.Enums.ePipelineState.Projected");
            q = q.Replace("StateDesign", "ZaldeRex.Enums.ePipelineState.Design");
            q = q.Replace("StateOutOfService", "ZaldeRex.Enums.ePipelineState.OutOfService");

            // "Length.mm" must be replaced before "Length.m", which is its prefix. Otherwise
            // "Length.mm" would become "Length_mm" and no longer match.
            q = q.Replace("Length.mm", "Length_m*1000");
            q = q.Replace("Length.m", "Length_m");
            q = q.Replace("Length.cm", "Length_m*100");
            q = q.Replace("Length.hm", "Length_m/100");
            q = q.Replace("Length.km", "Length_m/1000");
            q = q.Replace("Length.km", "Length_m/1000");
            // One inch is 0.0254 m, so 1 m becomes 1/0.0254, about 39.37 inches.
            q = q.Replace("Length.inch", "Length_m/0.0254");

            // The count is the sum of the Count of every entry in SmallConsumers.
            q = q.Replace("ConsumerCount", "SmallConsumers.Sum(s => s.Count)");
            q = q.Replace("MaterialName", "Material.Name");

            // Uses the same ordering rule as length: mm is handled before m.
            q = q.Replace("InnerDiameter.mm", "Material.Diameter_m*1000");
            q = q.Replace("InnerDiameter.m", "Material.Diameter_m");
            q = q.Replace("InnerDiameter.cm", "Material.Diameter_m*100");
            q = q.Replace("InnerDiameter.hm", "Material.Diameter_m/100");
            q = q.Replace("InnerDiameter.km", "Material.Diameter_m/1000");
            q = q.Replace("InnerDiameter.km", "Material.Diameter_m/1000");
            q = q.Replace("InnerDiameter.inch", "Material.Diameter_m/0.0254");

            // "Calc.P1.Pa" does not occur inside "Calc.P1.hPa" or the other suffixes, so its
            // position in this group is free.
            q = q.Replace("Calc.P1.Pa", "Calc.P1_Pa");
            q = q.Replace("Calc.P1.hPa", "Calc.P1_Pa/100");
            q = q.Replace("Calc.P1.kPa", "Calc.P1_Pa/1000");
            q = q.Replace("Calc.P1.MPa", "Calc.P1_Pa/1000000");
            q = q.Replace("Calc.P1.mbar", "Calc.P1_Pa/100");
            // "bara" must be replaced before "bar", whose text it contains. For example, a stored
            // 200000 Pa gives (200000+101325)/100000 ≈ 3.01 bara, against 2 bar.
            q = q.Replace("Calc.P1.bara", "(Calc.P1_Pa+101325.0)/100000");
            q = q.Replace("Calc.P1.bar", "Calc.P1_Pa/100000");
            // 6894.76 Pa per psi, so 100000 Pa is about 14.5 psi.
            q = q.Replace("Calc.P1.psi", "Calc.P1_Pa/6894.76");

            // Follows the same rules and order as P1, including bara before bar.
            q = q.Replace("Calc.P2.Pa", "Calc.P2_Pa");
            q = q.Replace("Calc.P2.hPa", "Calc.P2_Pa/100");
            q = q.Replace("Calc.P2.kPa", "Calc.P2_Pa/1000");
            q = q.Replace("Calc.P2.MPa", "Calc.P2_Pa/1000000");
            q = q.Replace("Calc.P2.mbar", "Calc.P2_Pa/100");
            q = q.Replace("Calc.P2.bara", "(Calc.P2_Pa+101325.0)/100000");
            q = q.Replace("Calc.P2.bar", "Calc.P2_Pa/100000");
            q = q.Replace("Calc.P2.psi", "Calc.P2_Pa/6894.76");

            // Math.Abs drops the sign of the flow direction. The factor 3.6 turns m/s into km/h,
            // so 2 m/s becomes 7.2 km/h.
            q = q.Replace("Calc.Speed.ms", "Math.Abs(Calc.Speed_ms)");
            q = q.Replace("Calc.Speed.kmh", "Math.Abs(Calc.Speed_ms)*3.6");

            // Pipeline flows are compared by magnitude. For m3y the hourly value is multiplied by
            // 8760 hours, so 10 m3/h becomes 87600.
            q = q.Replace("Calc.Flow.m3h", "Math.Abs(Calc.Q_m3h)");
            q = q.Replace("Calc.Flow.m3s", "Math.Abs(Calc.Q_m3h)/3600");
            q = q.Replace("Calc.Flow.m3y", "Math.Abs(Calc.Q_m3h)*24.0*365.0");
            return q;
        }

        /// <summary>
        /// Uses the same two-phase scheme as GetPipelineQuery, with upstream and downstream
        /// pressures, capacities and a limit state.
        /// </summary>
        private string GetStationQuery()
        {
            var q = _userQuery;
            q = q.Replace("StateToStr", "State");
            q = q.Replace("pin.", "Pupstream.");
            // Runs after "pin." has become "Pupstream.", which does not contain "p.", so the
            // upstream names are not touched again.
            q = q.Replace("p.", "Pdownstream.");
            q = q.Replace("qmax.", "MaxCapacity.");
            q = q.Replace("qmin.", "MinCapacity.");
            q = q.Replace("calculatedCapacity.", "Calc.Flow.");
            q = q.Replace("calculatedPin.", "Calc.Pupstream.");
            // "Pcalc." starts with a capital P, so the earlier "p." replacement does not alter it.
            q = q.Replace("Pcalc.", "Calc.Pdownstream.");

            // From here on, only the returned string changes.
            UserQuery = q;

            q = q.Replace("StateOpen", "ZaldeRex.Enums.eStationState.open");
            q = q.Replace("StateClosed", "ZaldeRex.Enums.eStationState.closed");
            // "Calc.LimitState" must become "Calc.State" before the Limited* words are expanded.
            // Otherwise "LimitState" would remain in the expression.
            q = q.Replace("Calc.LimitState", "Calc.State");
            q = q.Replace("LimitedOpen", "ZaldeRex.Enums.eStationLimited.open");
            q = q.Replace("LimitedMax", "ZaldeRex.Enums.eStationLimited.limitedMax");
            q = q.Replace("LimitedMin", "ZaldeRex.Enums.eStationLimited.limitedMin");
            q = q.Replace("LimitedClosed", "ZaldeRex.Enums.eStationLimited.closed");

            // The calculated pressures must be converted before the nominal ones at the Pupstream
            // and Pdownstream blocks below. "Pupstream.Pa" occurs inside "Calc.Pupstream.Pa", and
            // replacing it first would point the calculated value at the nominal field.
            q = q.Replace("Calc.Pupstream.Pa", "Calc.Pin_Pa");
            q = q.Replace("Calc.Pupstream.hPa", "Calc.Pin_Pa/100");
            q = q.Replace("Calc.Pupstream.kPa", "Calc.Pin_Pa/1000");
            q = q.Replace("Calc.Pupstream.MPa", "Calc.Pin_Pa/1000000");
            q = q.Replace("Calc.Pupstream.mbar", "Calc.Pin_Pa/100");
            q = q.Replace("Calc.Pupstream.bara", "(Calc.Pin_Pa+101325.0)/100000");
            q = q.Replace("Calc.Pupstream.bar", "Calc.Pin_Pa/100000");
            q = q.Replace("Calc.Pupstream.psi", "Calc.Pin_Pa/6894.76");

            // Within each pressure block, "bara" again precedes "bar".
            q = q.Replace("Calc.Pdownstream.Pa", "Calc.P_Pa");
            q = q.Replace("Calc.Pdownstream.hPa", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pdownstream.kPa", "Calc.P_Pa/1000");
            q = q.Replace("Calc.Pdownstream.MPa", "Calc.P_Pa/1000000");
            q = q.Replace("Calc.Pdownstream.mbar", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pdownstream.bara", "(Calc.P_Pa+101325.0)/100000");
            q = q.Replace("Calc.Pdownstream.bar", "Calc.P_Pa/100000");
            q = q.Replace("Calc.Pdownstream.psi", "Calc.P_Pa/6894.76");

            // Nominal upstream pressure, reached only by text not already consumed by the
            // Calc.Pupstream replacements.
            q = q.Replace("Pupstream.Pa", "Pinnom_Pa");
            q = q.Replace("Pupstream.hPa", "Pinnom_Pa/100");
            q = q.Replace("Pupstream.kPa", "Pinnom_Pa/1000");
            q = q.Replace("Pupstream.MPa", "Pinnom_Pa/1000000");
            q = q.Replace("Pupstream.mbar", "Pinnom_Pa/100");
            q = q.Replace("Pupstream.bara", "(Pinnom_Pa+101325.0)/100000");
            q = q.Replace("Pupstream.bar", "Pinnom_Pa/100000");
            q = q.Replace("Pupstream.psi", "Pinnom_Pa/6894.76");

            // Downstream set-point pressure. Like the upstream block, it must follow the
            // Calc.Pdownstream block.
            q = q.Replace("Pdownstream.Pa", "Pset_Pa");
            q = q.Replace("Pdownstream.hPa", "Pset_Pa/100");
            q = q.Replace("Pdownstream.kPa", "Pset_Pa/1000");
            q = q.Replace("Pdownstream.MPa", "Pset_Pa/1000000");
            q = q.Replace("Pdownstream.mbar", "Pset_Pa/100");
            q = q.Replace("Pdownstream.bara", "(Pset_Pa+101325.0)/100000");
            q = q.Replace("Pdownstream.bar", "Pset_Pa/100000");
            q = q.Replace("Pdownstream.psi", "Pset_Pa/6894.76");

            // Station flows keep their sign, unlike pipeline flow, which is wrapped in Math.Abs.
            q = q.Replace("MaxCapacity.m3h", "Qmax_m3h");
            q = q.Replace("MaxCapacity.m3s", "Qmax_m3h/3600");
            q = q.Replace("MaxCapacity.m3y", "Qmax_m3h*24.0*365.0");

            q = q.Replace("MinCapacity.m3h", "Qmin_m3h");
            q = q.Replace("MinCapacity.m3s", "Qmin_m3h/3600");
            q = q.Replace("MinCapacity.m3y", "Qmin_m3h*24.0*365.0");

            // 3600 seconds per hour, and 24*365 hours per year, so 2 m3/h becomes 17520 m3 per
            // year.
            q = q.Replace("Calc.Flow.m3h", "Calc.Q_m3h");
            q = q.Replace("Calc.Flow.m3s", "Calc.Q_m3h/3600");
            q = q.Replace("Calc.Flow.m3y", "Calc.Q_m3h*24.0*365.0");
            return q;
        }

        /// <summary>
        /// Rewrites only state spelling and state names, because valves have no numeric properties
        /// in ValveProperties.
        /// </summary>
        private string GetValveQuery()
        {
            var q = _userQuery;
            q = q.Replace("StateToStr", "State");
            UserQuery = q;
            q = q.Replace("StateOpen", "ZaldeRex.Enums.eValveState.Opened");
            q = q.Replace("StateClosed", "ZaldeRex.Enums.eValveState.Closed");
            return q;
        }

        /// <summary>
        /// Example: "q.m3s &gt; 1" is stored as "Demand.m3s &gt; 1" and returned as "Q_m3h/3600
        /// &gt; 1".
        /// </summary>
        private string GetConsumerQuery()
        {
            var q = _userQuery;
            q = q.Replace("q.", "Demand.");
            q = q.Replace("defenitionName", "ConsumerDef");
            q = q.Replace("Qcalc.", "Calc.Flow.");
            // Matches only a capital P followed by a dot, so the lowercase "q." and the earlier
            // results are not touched.
            q = q.Replace("P.", "Calc.Pressure.");
            UserQuery = q;

            q = q.Replace("Demand.m3h", "Q_m3h");
            q = q.Replace("Demand.m3s", "Q_m3h/3600");
            q = q.Replace("Demand.m3y", "Q_m3h*24.0*365.0");

            // The displayed definition name maps to the name of the consumer's large-customer
            // definition.
            q = q.Replace("ConsumerDef", "LargeCustomerDefinition.Name");

            // Calculated pressure at the consumer, converted with the same factors as the other
            // pressures.
            q = q.Replace("Calc.Pressure.Pa", "Calc.P_Pa");
            q = q.Replace("Calc.Pressure.hPa", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pressure.kPa", "Calc.P_Pa/1000");
            q = q.Replace("Calc.Pressure.MPa", "Calc.P_Pa/1000000");
            q = q.Replace("Calc.Pressure.mbar", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pressure.bara", "(Calc.P_Pa+101325.0)/100000");
            q = q.Replace("Calc.Pressure.bar", "Calc.P_Pa/100000");
            q = q.Replace("Calc.Pressure.psi", "Calc.P_Pa/6894.76");

            q = q.Replace("Calc.Flow.m3h", "Calc.Q_m3h");
            q = q.Replace("Calc.Flow.m3s", "Calc.Q_m3h/3600");
            q = q.Replace("Calc.Flow.m3y", "Calc.Q_m3h*24.0*365.0");

            return q;
        }

        /// <summary>
        /// Uses the same two-phase scheme for profile consumers, which add a profile, a yearly
        /// demand, a maximum pressure and a connection flag.
        /// </summary>
        private string GetProfileConsumerQuery()
        {
            var q = _userQuery;
            // "cState" below is unaffected here, because it already contains a capital S.
            q = q.Replace("state", "State");
            q = q.Replace("StateToStr", "State");
            q = q.Replace("Pmax.", "MaxPressure.");
            q = q.Replace("PeakConsumption.", "Demand.");
            // Example: "syc > 5000" becomes "YearDemand > 5000" and is then returned as
            // "Q_m3h*24.0*365.0 > 5000".
            q = q.Replace("syc", "YearDemand");
            q = q.Replace("Qcalc.", "Calc.Flow.");
            q = q.Replace("cState", "Calc.State");
            q = q.Replace("cState", "Calc.State");
            // Collapsing "Calc.IsConnected" to "Connected" first lets the next line expand every
            // occurrence once. Without this step, a full "Calc.IsConnected" would become
            // "Calc.IsCalc.IsConnected".
            q = q.Replace("Calc.IsConnected", "Connected");
            q = q.Replace("Connected", "Calc.IsConnected");
            q = q.Replace("CdefName", "ConsumerDef");
            q = q.Replace("ProfileName", "ProfileDef");
            // The names stored here match ProfileConsumerProperties, so the user sees the same
            // names that the property list offers.
            UserQuery = q;

            q = q.Replace("Demand.m3h", "Q_m3h");
            q = q.Replace("Demand.m3s", "Q_m3h/3600");
            q = q.Replace("Demand.m3y", "Q_m3h*24.0*365.0");
            // YearDemand becomes yearly volume from hourly demand. This must run after the
            // Demand.* lines, because "YearDemand" has no dot and would not match them anyway.
            q = q.Replace("YearDemand", "Q_m3h*24.0*365.0");

            q = q.Replace("ConsumerDef", "LargeCustomerDefinition.Name");
            // The profile shown by name maps to the name of the consumer's flow profile.
            q = q.Replace("ProfileDef", "FlowProfile.Name");

            // Maximum permitted pressure, using the same conversion factors and the same
            // bara-before-bar order.
            q = q.Replace("MaxPressure.Pa", "Pmax_Pa");
            q = q.Replace("MaxPressure.hPa", "Pmax_Pa/100");
            q = q.Replace("MaxPressure.kPa", "Pmax_Pa/1000");
            q = q.Replace("MaxPressure.MPa", "Pmax_Pa/1000000");
            q = q.Replace("MaxPressure.mbar", "Pmax_Pa/100");
            q = q.Replace("MaxPressure.bara", "(Pmax_Pa+101325.0)/100000");
            q = q.Replace("MaxPressure.bar", "Pmax_Pa/100000");
            q = q.Replace("MaxPressure.psi", "Pmax_Pa/6894.76");

            q = q.Replace("Calc.Pressure.Pa", "Calc.P_Pa");
            q = q.Replace("Calc.Pressure.hPa", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pressure.kPa", "Calc.P_Pa/1000");
            q = q.Replace("Calc.Pressure.MPa", "Calc.P_Pa/1000000");
            q = q.Replace("Calc.Pressure.mbar", "Calc.P_Pa/100");
            q = q.Replace("Calc.Pressure.bara", "(Calc.P_Pa+101325.0)/100000");
            q = q.Replace("Calc.Pressure.bar", "Calc.P_Pa/100000");
            q = q.Replace("Calc.Pressure.psi", "Calc.P_Pa/6894.76");

            q = q.Replace("Calc.Flow.m3h", "Calc.Q_m3h");
            q = q.Replace("Calc.Flow.m3s", "Calc.Q_m3h/3600");
            q = q.Replace("Calc.Flow.m3y", "Calc.Q_m3h*24.0*365.0");
            return q;
        }
    }
}
