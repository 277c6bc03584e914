using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
#region Gases

    public class Gases : List<Gas>
    {
        /// <summary>
        /// Add a gas and return the gas added / if gas exist then will return the existing gas
        /// </summary>
        /// <returns>the gas added or the existing one</returns>
        public Gas Add(Gas newgas)
        {
            // A gas equal by value to one already listed is returned as is, so the caller must use
            // the returned instance rather than the one passed in.
            Gas gas = FindGas(newgas);
            if (gas != null)
                return gas;

            gas = newgas;
            // The passed object is changed in place: its id and name are overwritten before it is
            // stored.
            gas.id = GetNewId();
            gas.Name = GetUniqueName(gas.Name);
            base.Add(gas);

            return gas;
        }

        /// <summary>
        /// Find a gas base ont its values
        /// </summary>
        /// <returns>null if not found</returns>
        public Gas FindGas(Gas gas)
        {
            // SingleOrDefault throws if two entries match, so the list must never hold two gases
            // equal by value; Add keeps that by returning the existing match.
            return this.SingleOrDefault(x => (x.EqualByValue(gas)));
        }

        /// <summary>
        /// Check if a gas with the same name exist
        /// </summary>
        /// <returns>true if exist</returns>
        public bool DoesNameExist(string name)
        {
            return this.Exists(new Predicate<Gas>(x => x.Name == name));
        }

        /// <summary>
        /// Get a new id that is higher than the last obne
        /// </summary>
        private int GetNewId()
        {
            if (this.Count == 0)
                return 1;

            // Ids are one above the current maximum, not the count, so they stay unique after
            // removals. For ids 1 and 4 the next is 5.
            return (this.Max(n => n.id) + 1);
        }

        /// <summary>
        /// Check the name and sre it unique to the gas list
        /// </summary>
        private string GetUniqueName(string name)
        {
            string newName = name;
            int i = 1;
            // Suffixes are tried from 1 upward until one is free. If "Gas" and "Gas - 1" exist,
            // "Gas" becomes "Gas - 2".
            while (this.DoesNameExist(newName))
            {
                newName = String.Format("{0} - {1}", name, i++);
            }

            return newName;
        }

    }

#endregion

}
