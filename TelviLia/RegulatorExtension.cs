using System;
using System.Linq;

namespace TelviLia
{
    /// <summary>
    /// Extension methods for regulators: outlet static pressure, maximum flow capacity
    /// and interpolation of the valve position from the relative flow.
    /// </summary>
    public static class RegulatorExtension
    {
        /// <summary>
        /// Ratio p2/p1 below which the flow is taken as choked and no longer depends on outlet
        /// pressure.
        /// </summary>
        private const double pressureTresholdFactor = 0.54;

        /// <summary>
        /// Calculates the Outlet Static Pressure from the Regulator.
        /// </summary>
        /// <param name="regulator">A regulator as found in ZaldeRex.Regulator.</param>
        /// <param name="q_m3h">Flow</param>
        /// <param name="Vpref">Valve Position setting</param>
        /// <param name="Pin_Pa">Inlet Pressure</param>
        /// <param name="Pout_Pa">Outlet Pressure</param>
        /// <returns>The Outlet Static Pressure</returns>
        public static double PoutS(this ZaldeRex.IRegulator regulator, double q_m3h, double Vpref, double Pin_Pa, double Pout_Pa)
        {
            // Relative flow; QmaxR of 0 gives Infinity or NaN, and InterpolateVpQr clamps Infinity
            // to 1.
            double QrCenter = q_m3h / regulator.QmaxR(Pin_Pa, Pout_Pa);
            double Vq = InterpolateVpQr(QrCenter, regulator);
            // The outlet pressure setting is derived from Pout at the reference valve position Vpref,
            // then scaled by the valve position interpolated from the relative flow.
            double pOutdef = Pout_Pa / (1 - regulator.Accuracy * (Vpref - regulator.ValvePositionAccuracy));
            return (1 - regulator.Accuracy * (Vq - regulator.ValvePositionAccuracy)) * pOutdef;
        }

        /// <summary>
        /// Calculates the Outlet Static Pressure from the Regulator using the relative flow: Qr.
        /// 
        /// See #PoutS which is this methods baseline.
        /// </summary>
        /// <param name="regulator">A regulator as found in ZaldeRex.Regulator.</param>
        /// <param name="Qr">Relative Flow, i.e. q/QmaxR.</param>
        /// <param name="Vpref">Valve Position setting</param>
        /// <param name="Pin_Pa">Inlet Pressure</param>
        /// <param name="Pout_Pa">Outlet Pressure</param>
        /// <returns>The Outlet Static Pressure</returns>
        public static double PoutSQr(this ZaldeRex.IRegulator regulator, double Qr, double Vpref, double Pin_Pa, double Pout_Pa)
        {
            double Vq = InterpolateVpQr(Qr, regulator);
            double pOutdef = Pout_Pa / (1 - regulator.Accuracy * (Vpref - regulator.ValvePositionAccuracy));
            return (1 - regulator.Accuracy * (Vq - regulator.ValvePositionAccuracy)) * pOutdef;
        }

        /// <summary>
        /// The maximum flow rate for a regulator.
        /// 
        /// The following states that KG must be:
        /// 1. If given, used directly to compute Qmax at any pressure.
        /// 
        /// 2. If KG is not given, derived from nominal conditions in [m3/h]:
        /// Qn & Pin_Nom, Pout_Nom
        /// Qn:     Volume flow (m3/h)
        /// Pin_n:  Nominal Inlet Pressure (Pa)
        /// Pout_n: Nominal Outlet Pressure (Pa)
        /// 
        /// q = KG√(p2(p1 ‒ p2)) when the outlet pressure (p2) ≥ 0.54 ·p1.
        /// q = ½ ·KG·p1 when the outlet pressure (p2) &lt; 0.54 · p1. 
        /// 
        /// where:
        ///  q is the max flow in m3/h,
        ///  KG is the regulators flow capacity,
        ///  p1 is inlet pressure,
        ///  p2 is the max outlet pressure.
        ///   
        /// Units used in the formulas:
        /// p in Bar(a), i.e., bar absolute
        /// q in m3/h
        /// </summary>
        /// <param name="Pin_Pa">Calculated Inlet Pressure in Pascal.</param>
        /// <param name="Pout_Pa">Calculated Outlet Pressure in Pascal.</param>
        /// <returns>The flow capacity for a given condition.</returns>
        public static double QmaxR(this ZaldeRex.IRegulator regulator, double Pin_Pa, double Pout_Pa)
        {
            UnitsConversion.Units units = UnitsConversion.Units.Instance;
            double Pin_BarA = UnitsConversion.Units.Convert(units.Pascal, units.BarAbsolute, Pin_Pa);
            double Pout_BarA = UnitsConversion.Units.Convert(units.Pascal, units.BarAbsolute, Pout_Pa);
            // A KG of 0 means not given, so it is derived from the nominal conditions on every
            // call.
            double KG = regulator.KG == 0.0 ? CalculateKG(regulator) : regulator.KG;
            // Both branches meet at p2 = 0.54·p1 only approximately (√(0.54·0.46) ≈ 0.498 vs 0.5).
            if (Pout_BarA < pressureTresholdFactor * Pin_BarA)
            {
                return (KG / 2.0) * Pin_BarA;
            }
            else
            {
                // Zero when outlet equals inlet; negative pressure drop gives NaN.
                return KG * Math.Sqrt(Pout_BarA * (Pin_BarA - Pout_BarA));
            }
        }

        private static double CalculateKG(ZaldeRex.IRegulator regulator)
        {
            UnitsConversion.Units units = UnitsConversion.Units.Instance;
            double Pin_n = UnitsConversion.Units.Convert(units.Pascal, units.BarAbsolute, regulator.NominalInletPressure_Pa);
            double Pout_n = UnitsConversion.Units.Convert(units.Pascal, units.BarAbsolute, regulator.NominalOutletPressure_Pa);
            if (Pout_n < pressureTresholdFactor * Pin_n)
            {
                // Inverse of the choked formula: KG = 2·Qn/p1, e.g. Qn 100, p1 4 bar gives KG 50.
                return (2.0 * regulator.NominalCapacity_m3h) / Pin_n;
            }
            else
            {
                // Division by zero when nominal outlet equals inlet pressure yields Infinity.
                return regulator.NominalCapacity_m3h / Math.Sqrt(Pout_n*(Pin_n-Pout_n));
            }
        }

        /// <summary>
        /// Checks consistent table values.
        /// </summary>
        /// <param name="regulator">The regulator whose table is checked.</param>
        /// <returns>True when consistent.</returns>
        public static bool CheckValvePositionFlowTable(this ZaldeRex.IRegulator regulator)
        {
            // Each row is [valve position, relative flow]; only the flow column is checked for
            // order, equal neighbours allowed. An empty table passes.
            double[]? last = null;
            foreach (double[] seg in regulator.ValvePositionFlowTable)
            {
                // Table values must be within [0:1]
                if (seg[0] < 0.0 || seg[0] > 1.0)
                {
                    return false;
                }
                if (seg[1] < 0.0 || seg[1] > 1.0)
                {
                    return false;
                }
                if (last != null)
                {
                    // Table x values must be sorted ever increasing
                    if (last[1] > seg[1])
                    {
                        return false;
                    }
                }
                last = seg;
            }
            return true;
        }

        /// <summary>
        /// Interpolates between valve position and relative flow from the regulator.
        /// </summary>
        /// <param name="Qr">Relative flow in [0...1]</param>
        /// <param name="regulator">The regulator holding the valve position flow table.</param>
        /// <returns>The Valve position.</returns>
        private static double InterpolateVpQr(double Qr, ZaldeRex.IRegulator regulator)
        {
            // Clamped ends keep the table lookup in range for out-of-band input.
            if (Qr <= 0.0)
            {
                return 0;
            }
            else if (Qr >= 1.0)
            {
                return 1.0;
            }
            int j = 0;
            // Reads row 0 before the loop, so an empty table throws.
            double Qi = regulator.ValvePositionFlowTable[0][1];
            double Qip = 0;
            // Scans until the row whose flow reaches Qr; the first pass only re-reads row 0, so j
            // ends one past the matching row.
            while (Qi < Qr && j < regulator.ValvePositionFlowTable.Count)
            {
                Qip = Qi;
                Qi = regulator.ValvePositionFlowTable[j][1];
                j++;
            }
            if (j == 0)
            {
                // Below the first row: linear from (0,0) to the first row.
                return (Qr / Qi) * regulator.ValvePositionFlowTable[0][0];
            }
            else if (Qi >= Qr)
            {
                // Steps back to the matching row; interpolates between rows j-1 and j.
                j--;
                return regulator.ValvePositionFlowTable[j - 1][0] + (((Qr - Qip) / (Qi - Qip)) * (regulator.ValvePositionFlowTable[j][0] - regulator.ValvePositionFlowTable[j - 1][0]));
            }
            else
            {
                // Above the last row: linear from the last row up to (1,1).
                return regulator.ValvePositionFlowTable.Last()[0] + ((Qr-Qi)/(1-Qi)) * (1-regulator.ValvePositionFlowTable.Last()[0]);
            }
        }
    }
}
