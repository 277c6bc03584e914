/*
 * Holds a number of small consumers of one definition type, with change notification through
 * SetProperty, and offers two copies: DeepClone, which rebinds the definition to its counterpart
 * looked up by Idx in a given dictionary, and Clone, which keeps the same definition object.
 */
using System.Collections.Generic;

namespace ZaldeRex
{
    public class SmallConsumer : NotifyPropertyChanges, ISmallConsumer
    {
        private ISmallCustomerDefinition _smallCustomerDefinition;
        private double _count;

        /// <summary>
        /// Einsparung einer separaten Klasse zugunsten gemeinsamer Datentypen in Collectionlisten!
        /// </summary>
        /// <returns></returns>
        internal ISmallConsumer DeepClone(IDictionary<int, ISmallCustomerDefinition> scDefDict)
        {
            SmallConsumer clone = (SmallConsumer)MemberwiseClone();
            // If the dictionary has no entry for this Idx, TryGetValue writes null, so the clone
            // ends up with no definition.
            scDefDict.TryGetValue(_smallCustomerDefinition.Idx, out clone._smallCustomerDefinition);
            return clone;
        }

        /// <summary>
        /// Typ der Kleinverbrauchergruppe
        /// </summary>
        public ISmallCustomerDefinition SmallCustomerDefinition
        {
            get => _smallCustomerDefinition;
            set => SetProperty(ref _smallCustomerDefinition, value);
        }

        /// <summary>
        /// Anzahl der Kleinverbraucher
        /// </summary>
        public double Count
        {
            get => _count;
            set => SetProperty(ref _count, value);
        }

        /// <summary>
        /// Shallow kopieren
        /// </summary>
        /// <returns></returns>
        public ISmallConsumer Clone()
        {
            // Built through the property setters, so the copy shares the very same definition
            // object instead of one taken from a lookup.
            return new SmallConsumer()
            {
                Count = this.Count,
                SmallCustomerDefinition = this.SmallCustomerDefinition
            };
        }
    }
}
