/*
 * Models a gas pressure regulator whose outlet pressure droops as its valve opens. QmaxR gives the
 * flow capacity at the current pressures, either from the fixed coefficient KG or from one derived
 * from the nominal operating point. PoutS divides the actual flow by that capacity to get a
 * relative flow. It maps that through the valve table to a valve position, then applies droop
 * around VpAC. RoutS combines the same capacity and pressure with the slope of the valve table.
 * The table lookups assume rows ordered by their second column, which CheckValvePositionFlowTable
 * validates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    public class Regulator
    {
        SubGrid _parent = null;
        public SubGrid Parent { get => _parent; set => _parent = value; }

        int _idx;
        public int idx { get => _idx; set => _idx = value; }

        string _name;
        public string name { get => _name; set => _name = value; }

        /// <summary>
        /// Droop per unit of valve position, stored as a fraction; ACProc is the percentage view of
        /// the same field, so ACProc = 5 sets AC = 0.05.
        /// </summary>
        double _AC = 0.05;
        public double AC { get => _AC; set => _AC = value; }
        public double ACProc { get => _AC * 100d; set => _AC = value / 100d; }

        /// <summary>
        /// Valve position at which the droop factor is 1, i.e. where no droop is applied.
        /// </summary>
        double _VpAC = 0.5;
        public double VpAC { get => _VpAC; set => _VpAC = value; }
        public double VpACProc { get => _VpAC * 100d; set => _VpAC = value / 100d; }

        /// <summary>
        /// Zero means the capacity coefficient is derived in QmaxR from the nominal flow and
        /// pressures; any other value is used directly as the coefficient.
        /// </summary>
        double _KG = 0;
        public double KG { get => _KG; set => _KG = value; }

        Flow _nominalCapacity = new Flow();
        public Flow nominalCapacity { get => _nominalCapacity; set => _nominalCapacity = value; }

        Pressure _nominalInletPressure = new Pressure();
        public Pressure nominalInletPressure { get => _nominalInletPressure; set => _nominalInletPressure = value; }

        Pressure _nominalOutletPressure = new Pressure();
        public Pressure nominalOutletPressure { get => _nominalOutletPressure; set => _nominalOutletPressure = value; }

        List<double[]> _valvePositionFlowTable = new List<double[]> { new double[] { 0, 0 }, new double[] { 1, 1 } };
        /// <summary>
        /// Таблица зависимости положения затвора (0,0 - закрыт, 1,1 - открыт) и открытия клапана (0,0 - закрыт, 1,1 - открыт)
        /// </summary>
        public List<double[]> ValvePositionFlowTable { get => _valvePositionFlowTable; set => _valvePositionFlowTable = value; }

        /// <summary>
        /// Returns false if any value lies outside [0,1] or if the second column ever decreases;
        /// the first column's order is not checked, and an empty table passes.
        /// </summary>
        public bool CheckValvePositionFlowTable()
        {
            double[] last = null;
            foreach (double[] r in ValvePositionFlowTable)
            {
                if (r[0] < 0 || r[0] > 1) return false;
                if (r[1] < 0 || r[1] > 1) return false;
                if (last != null)
                {
                    if (last[1] > r[1]) return false;
                }
                last = r;
            }
            return true;
        }

        /// <summary>
        /// Пропускная способность регулятора =F(Pin,Pout) при KG = 0!
        /// </summary>
        /// <param name="Pin"></param>
        /// <param name="Pout"></param>
        /// <returns></returns>
        public Flow QmaxR(Pressure Pin, Pressure Pout)
        {
            double _mKG;
            if (_KG == 0)
            {
                // Inverts the flow formula below at the nominal point: with 1000 m3/h at 10 bara
                // in and 4 bara out (below 0.54·10, the critical branch), the coefficient is
                // 2·1000/10 = 200; with 8 bara out it is 1000/√(8·2) = 250.
                _mKG = ((nominalOutletPressure.bara < 0.54 * nominalInletPressure.bara) ? 2 * nominalCapacity.m3h / nominalInletPressure.bara :
                    nominalCapacity.m3h / Math.Sqrt(nominalOutletPressure.bara * (nominalInletPressure.bara - nominalOutletPressure.bara)));
            }
            else
            {
                _mKG = _KG;
            }

            // Evaluating at the nominal pressures returns the nominal flow, e.g. 200/2·10 = 1000.
            // Max(0, …) makes an outlet pressure above inlet give zero flow instead of the square
            // root of a negative number.
            Flow Q = new Flow
            {
                m3h = (Pout.bara < 0.54 * Pin.bara ? _mKG / 2 * Pin.bara : _mKG * Math.Sqrt(Pout.bara * Math.Max(0, (Pin.bara - Pout.bara))))
            };
            return Q;
        }
        /// <summary>
        /// Относительний коэффициент открытия клапана = F(QS/QS_max)
        /// </summary>
        /// <param name="Qr">относительный расход QS/QS_max</param>
        /// <returns>относительный коэффициент открытия клапана FI/FImax</returns>
        private double InterpolateVpQr(double Qr)
        {
            // Maps a relative flow (second column) to a valve position (first column), clamped to
            // 0 and 1 at the ends.
            if (Qr <= 0) return 0;
            if (Qr >= 1) return 1;

            int i = 0;
            double y1 = ValvePositionFlowTable[0][1];
            double y0 = 0;
            // The first pass reads row 0 again, so on exit i is one past the row that first
            // reached Qr. That is why i is decremented below and row i-1 is used as the lower end.
            while ((y1 < Qr) && (i < ValvePositionFlowTable.Count))
            {
                y0 = y1;
                y1 = ValvePositionFlowTable[i][1];
                i++;
            }
            // Qr is at or below the first row's flow, so the position is scaled linearly from the
            // origin to row 0.
            if (i == 0)
            {
                return Qr / y1 * ValvePositionFlowTable[0][0];
            }
            // Default table, Qr = 0.5: the loop ends with y0 = 0, y1 = 1, i = 2; after i-- this
            // gives 0 + 0.5/1·(1 − 0) = 0.5.
            if (y1 >= Qr)
            {
                i--;
                return ValvePositionFlowTable[i - 1][0] + (Qr - y0) / (y1 - y0) * (ValvePositionFlowTable[i][0] - ValvePositionFlowTable[i - 1][0]);
            }
            else
            {
                // Every row's flow is below Qr, so the position is interpolated between the last
                // row and the implied point (1,1).
                return ValvePositionFlowTable.Last()[0] + (Qr - y0) / (1 - y0) * (1 - ValvePositionFlowTable.Last()[0]);
            }
        }
        /// <summary>
        /// dVp/dQr = F(QS/QS_max)
        /// </summary>
        /// <param name="Qr">относительный расход QS/QS_max</param>
        /// <returns>dVp/dQr </returns>
        private double Interpolate_dVpQr(double Qr)
        {
            if (Qr <= 0) return 0;
            if (Qr >= 1) return 0;
            if (ValvePositionFlowTable.Count < 2) return 0;

            int i = 0;
            // Searches the second column, as InterpolateVpQr does, and returns the inverse of
            // the row slope ratio between the bracketing rows.
            while (i < ValvePositionFlowTable.Count && ValvePositionFlowTable[i][1] < Qr)
            {
                i++;
            }
            if (i == 0)
            {
                // Below the first row: slope of the line from the origin to row 0.
                return ValvePositionFlowTable[0][0] / ValvePositionFlowTable[0][1];
            }
            if (i == ValvePositionFlowTable.Count)
            {
                // Above the last row: slope from the last row to the implied point (1,1); with the
                // default table this branch is not reached for Qr < 1.
                return (1 - ValvePositionFlowTable.Last()[0]) / (1 - ValvePositionFlowTable.Last()[1]);
            }
            return (ValvePositionFlowTable[i][0] - ValvePositionFlowTable[i - 1][0]) / (ValvePositionFlowTable[i][1] - ValvePositionFlowTable[i - 1][1]);
        }
        /// <summary>
        /// Pout по расходу газа QS
        /// </summary>
        /// <param name="QS">расход газа через измеряемый участок трубы (при рабочих условиях)/</param>
        /// <param name="Vpref">Положение заслонки</param>
        /// <param name="Pin"></param>
        /// <param name="Pout">Первое приближение</param>
        /// <returns></returns>
        public Pressure PoutS(Flow QS, double Vpref, Pressure Pin, Pressure Pout)
        {
            // Relative flow: the actual flow divided by the capacity at these pressures, using the
            // supplied Pout as the first approximation.
            double Qr = QS.m3h / QmaxR(Pin, Pout).m3h;
            //Относительный коэффициент открытия клапана
            double Pr = InterpolateVpQr(Qr);
            // Removes the droop at the reference position Vpref and reapplies it at position Pr.
            // With AC = 0.05, VpAC = 0.5 and Vpref = 0.5, Pstar equals Pout; Pr = 0.7 then gives
            // 0.99·Pout.
            double Pstar = Pout.Pa / (1 - AC * (Vpref - VpAC));
            Pressure p = new Pressure();
            p.Pa = (1 - AC * (Pr - VpAC)) * Pstar;
            return p;
        }
        /// <summary>
        /// Same as the overload above, but takes the relative flow directly instead of computing it
        /// through QmaxR.
        /// </summary>
        public Pressure PoutS(double Qr, double Vpref, Pressure Pin, Pressure Pout)
        {
            //Относительный коэффициент открытия клапана
            double Pr = InterpolateVpQr(Qr);
            double Pstar = Pout.Pa / (1 - AC * (Vpref - VpAC));
            Pressure p = new Pressure();
            p.Pa = (1 - AC * (Pr - VpAC)) * Pstar;
            return p;
        }
        public double RoutS(Flow QS, double Vpref, Pressure Pin, Pressure Pout)
        {
            // Capacity and flow are both taken in m3/s here, so their ratio is the same relative
            // flow as in PoutS.
            double KS = QmaxR(Pin, Pout).m3s;
            double Qr = Interpolate_dVpQr(QS.m3s / KS);
            // Outlet pressure in pascals, obtained from bara times 1e5.
            double X = PoutS(QS.m3s / KS, Vpref, Pin, Pout).bara * 1.0E5;
            return 2 * AC * X * X * Qr / KS;
        }
        

        public Regulator Clone()
        {
            // MemberwiseClone copies references, so the table and each of its rows are rebuilt.
            // Edits to the clone's rows then leave the original's table unchanged; every other
            // field keeps what MemberwiseClone copied.
            Regulator drn = (Regulator)MemberwiseClone();
            drn._valvePositionFlowTable = new List<double[]>();
            foreach (double[] r in _valvePositionFlowTable)
            {
                drn._valvePositionFlowTable.Add((double[])r.Clone());
            }
            return drn;
        }
        /// <summary>
        /// Writes values into the destination's existing Flow and Pressure objects instead of
        /// replacing them; Parent is not copied. Table rows are cloned into the destination's
        /// existing list, which must be non-null.
        /// </summary>
        public void CopyTo(Regulator destination)
        {
            destination._idx = _idx;
            destination._KG = _KG;
            destination._name = _name;
            destination._nominalCapacity.m3h = _nominalCapacity.m3h;
            destination._nominalInletPressure.Pa = _nominalInletPressure.Pa;
            destination._nominalOutletPressure.Pa = _nominalOutletPressure.Pa;
            destination._VpAC = _VpAC;
            destination._AC = _AC;
            destination._valvePositionFlowTable.Clear();
            foreach (double[] r in _valvePositionFlowTable)
            {
                destination._valvePositionFlowTable.Add((double[])r.Clone());
            }
        }
    }
}
