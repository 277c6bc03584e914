/*
 * Holds a reference to a definition and a count, raises change notifications when either changes,
 * and supports undo through snapshots. UndoClone makes a copy that remembers the live object it
 * came from, and Restore on that copy swaps field values with that live object. Copies between
 * instances write the backing fields directly, so the property setters and their notifications are
 * bypassed. A static flag shared by all instances can silence notifications globally while a copy
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalvaNex
{
    public class SmallCustomer: IRestore, IUndoClone<SmallCustomer>, INotifyPropertyChanged
    {
        private SmallCustomerDefinition _smallCustomerDefinition;
        public SmallCustomerDefinition smallCustomerDefinition
        {
            get
            {
                return _smallCustomerDefinition;
            }
            set
            {
                if (_smallCustomerDefinition == value) return;
                _smallCustomerDefinition = value;
                OnPropertyChanged("smallCustomerDefinition");
            }
        }
        
        private double _count;
        public double count
        {
            get
            {
                return _count;
            }
            set
            {
                if (_count == value) return;
                _count = value;
                OnPropertyChanged("count");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Static, so while it is true no instance of this class raises PropertyChanged.
        /// </summary>
        public static bool dontRunHandler = false;
        private void OnPropertyChanged(string info)
        {
            if (dontRunHandler) return;

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// The copy shares the same definition reference. It does not copy _referenceCurrent or any
        /// PropertyChanged subscribers.
        /// </summary>
        public SmallCustomer Clone()
        {
            SmallCustomer newSmallCustomer = new SmallCustomer
            {
                _smallCustomerDefinition = _smallCustomerDefinition,
                _count = _count
            };

            return newSmallCustomer;
        }

        public void CopyTo(SmallCustomer destination)
        {
            dontRunHandler = true;

            try
            {
                destination._smallCustomerDefinition = _smallCustomerDefinition;
                destination._count = _count;
            }
            finally
            {
                dontRunHandler = false;
            }
        }

        /// <summary>
        /// For a snapshot, this is the live object Restore writes back to. It stays null on live
        /// objects and on plain clones.
        /// </summary>
        private SmallCustomer _referenceCurrent = null;
        /// <summary>
        /// A snapshot of a snapshot points to the same live object as the first one, so every
        /// snapshot in a chain restores to that first live object.
        /// </summary>
        public SmallCustomer UndoClone()
        {
            SmallCustomer newSmallCustomer = Clone();
            if (_referenceCurrent != null)
            {
                newSmallCustomer._referenceCurrent = _referenceCurrent;
            }
            else
            {
                newSmallCustomer._referenceCurrent = this;
            }
            
            return newSmallCustomer;
        }

        public void Restore()
        {
            // Objects that are not snapshots ignore Restore.
            if (_referenceCurrent == null) return;

            SmallCustomer current = _referenceCurrent;
            
            SwapCopy(current, this);
        }

        /// <summary>
        /// Swaps the values of the two objects through a temporary clone. For example, if the live
        /// object has count 5 and the snapshot has count 3, after Restore the live object has 3 and
        /// the snapshot has 5, so a second Restore switches them back.
        /// </summary>
        private static void SwapCopy(SmallCustomer value1, SmallCustomer value2)
        {
            SmallCustomer temp = value1.Clone();
            value2.CopyTo(value1);
            temp.CopyTo(value2);
        }

        public override string ToString()
        {
            // The definition's own text, then a space, then the count in the default double
            // format.
            return smallCustomerDefinition.ToString() + " " + count.ToString();
        }
    }
}
