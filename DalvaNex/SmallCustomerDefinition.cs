/*
 * Describes a small gas consumer whose demand depends on air temperature. Demand is qmax at or
 * below tmin, qbase at or above tmax, and linear in between. Clone builds a new instance and fills
 * it through CopyTo, so both share one set of copied members.
 */
namespace DalvaNex
{
    public class SmallCustomerDefinition
    {
        SubGrid _parent = null;
        public SubGrid Parent { get => _parent; set => _parent = value; }

        int _id;
        public int id { get => _id; set => _id = value; }

        string _name;
        public string name { get => _name; set => _name = value; }

        Flow _qmax = new Flow();
        public Flow qmax { get => _qmax; set => _qmax = value; }

        Flow _qbase = new Flow();
        public Flow qbase { get => _qbase; set => _qbase = value; }

        /// <summary>
        /// Defaults: full demand from −12 °C down, base demand from 18 °C up.
        /// </summary>
        Temperature _tmin = new Temperature { Celsius = -12 };
        public Temperature tmin { get => _tmin; set => _tmin = value; }

        Temperature _tmax = new Temperature { Celsius = 18 };
        public Temperature tmax { get => _tmax; set => _tmax = value; }

        public SmallCustomerDefinition This
        {
            get
            {
                return this;
            }
        }
        public override string ToString()
        {
            return this.name;
        }
        public double Qmax_E { get; set; }
        public double Qbase_E { get; set; }



        /// <summary>
        /// Because CopyTo skips id and Parent, a clone has id 0 and no parent.
        /// </summary>
        public SmallCustomerDefinition Clone()
        {
            SmallCustomerDefinition result = new SmallCustomerDefinition();
            CopyTo(result);
            return result;
        }
        /// <summary>
        /// Copies temperatures through Kelvin and flows through m3h, writing into the destination's
        /// existing objects.
        /// </summary>
        public void CopyTo(SmallCustomerDefinition destination)
        {
            destination._name = _name;
            destination._qbase.m3h = _qbase.m3h;
            destination._qmax.m3h = _qmax.m3h;
            destination._tmax.Kelvin = _tmax.Kelvin;
            destination._tmin.Kelvin = _tmin.Kelvin;
            destination.Qmax_E = Qmax_E;
            destination.Qbase_E = Qbase_E;
        }
        /// <summary>
        /// Определяет потребляемый расход ПДФЛ VTD в зависимости от температуры 
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Flow Qt(Temperature t)
        {
            // Linear blend between the two flows. At 3 °C with the default limits, the fraction is
            // (3 − (−12))/(18 − (−12)) = 0.5, giving qmax − 0.5·(qmax − qbase). Kelvin differences
            // equal Celsius differences, so the fraction is unaffected.
            if (t < tmin) return qmax;
            else if (t > tmax) return qbase;
            else return qmax - (t.Kelvin - tmin.Kelvin) / (tmax.Kelvin - tmin.Kelvin) * (qmax - qbase);
        }
    }

}
