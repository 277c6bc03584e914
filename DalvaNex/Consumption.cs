/*
 * Plain data record for a consumption, holding a name, a large-consumption flag, a numeric
 * aansluitWaarde and a description, each read and written through a property over a private field
 * with no checks.
 */
namespace DalvaNex {
    class Consumption {
        private string _name;

        public string name {
            get { return _name; }
            set { _name = value; }
        }

        private bool _isLargeConsumption;

        public bool isLargeConsumption {
            get { return _isLargeConsumption; }
            set { _isLargeConsumption = value; }
        }

        /// <summary>
        /// Stays 0.0 until assigned.
        /// </summary>
        private double _aansluitWaarde;

        public double aansluitWaarde {
            get { return _aansluitWaarde; }
            set { _aansluitWaarde = value; }
        }

        private string _description;

        public string description {
            get { return _description; }
            set { _description = value; }
        }
    
    }
}
