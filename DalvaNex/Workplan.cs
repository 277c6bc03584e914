/*
 * Holds a work plan, a dated set of WorkplanAction entries with a radius and a status, and adds
 * edit, cancel and undo support on top of IreneObject. BeginEdit snapshots the object into
 * _savedState, and CancelEdit copies that snapshot back. EndEdit hands UndoRedo a clone of the
 * snapshot when a changed object is not new. That clone keeps a reference to the live object, and
 * Restore on it swaps the contents of the two, so repeated calls toggle between old and new state.
 * Clones and copies share the Actions list but keep separate Radius objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

namespace DalvaNex
{
    public class Workplan : IreneObject
    {
        /// <summary>
        /// Status of the workplan
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eWorkplanState
        {
            wsProposed,
            wsApproved,
            wsObsolete,
            wsDismissed
        }

        /// <summary>
        /// Defaults are empty texts, a 100 m radius, a start of today at midnight and a one-day
        /// duration, so EndDate starts as tomorrow at midnight.
        /// </summary>
        public Workplan()
        {
            Code = string.Empty;
            Name = string.Empty;
            Comments = string.Empty;
            Radius = new Length() { m = 100 };
            _startDate = System.DateTime.Today;
            _duration = TimeSpan.FromDays(1);
        }
        public override System.Drawing.Bitmap Icon
        {
            get
            {
                return DalvaNex.Properties.Resources.Nieuw;
            }
        }

        Grid _myGrid;

        public Grid MyGrid
        {
            get { return _myGrid; }
            set { _myGrid = value; }
        }



        #region Editable properties
        string _comments;
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }
        DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        TimeSpan _duration;
        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        public DateTime EndDate
        {
            get { return _startDate + _duration; }
            // Only Duration changes; an end at or before StartDate is ignored, so this setter
            // never makes the duration zero or negative.
            set { if (value > _startDate) _duration = value - _startDate;}
        }

        eWorkplanState _status;
        public eWorkplanState Status
        {
            get { return _status; }
            set { _status = value; }
        }
        #endregion

        #region Calculated and other properties
        public override string ToString()
        {
            return Code;
        }

        Length _radius = new Length();
        public Length Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
        public double Radius_m
        {
            get { return _radius.m; }
            set { _radius.m = value; }
        }

        List<WorkplanAction> _actions = new List<WorkplanAction>();
        /// <summary>
        /// Getter only: callers change the list in place, and clones and copies hold this same
        /// list.
        /// </summary>
        public List<WorkplanAction> Actions
        {
            get { return _actions; }
        }

        #endregion


        /// <summary>
        /// Each non-null Asset appears once, since the HashSet drops repeats; actions without an
        /// asset are skipped.
        /// </summary>
        public HashSet<IreneObject> CollectAssets()
        {
            HashSet<IreneObject> assets = new HashSet<IreneObject>();
            foreach (WorkplanAction action in Actions)
            {
                if (action.Asset != null) assets.Add(action.Asset);
            }
            return assets;
        }

        /// <summary>
        /// Maps every action to an asset, null allowed. When GetAsset returns null, the action
        /// borrows from the earliest previous action that has a non-null entry, lies no more than
        /// 1000 from it by AssetCoordinate.Distance and has the same Ad; borrowed entries count
        /// too, so one asset can pass down a chain of later actions.
        /// </summary>
        public Dictionary<WorkplanAction, IreneObject> GetAssets()
        {
            Dictionary<WorkplanAction, IreneObject> collection = new Dictionary<WorkplanAction, IreneObject>();
            foreach (WorkplanAction action in Actions)
            {
                IreneObject asset = action.GetAsset();
                if (asset == null)
                {
                    foreach (WorkplanAction previousaction in Actions)
                    {
                        // Only actions before the current one are searched, and they are already
                        // keys, so the lookup below always finds them; the same action object
                        // listed twice makes Add throw, as Dictionary keys must be unique.
                        if (previousaction == action) break;
                        if (collection[previousaction] != null)
                        {
                            if (previousaction.AssetCoordinate.Distance(action.AssetCoordinate) > 1000) continue;
                            if (previousaction.Ad == action.Ad) asset = collection[previousaction];
                            if (asset != null ) break;
                        }
                    }
                }
                collection.Add(action, asset);
            }
            return collection;
        }

            #region Implement Icloneable / undo

            /// <summary>
            /// The initializer runs after the constructor, so every default is overwritten; the
            /// clone keeps the constructor's own Length with only the metres copied, while Actions
            /// stays the same list.
            /// </summary>
            public Workplan Clone()
            {
                var b = new Workplan()
                {
                    _oposition = this._oposition,
                    _dposition = this._dposition,
                    _name = this._name,
                    _code = this._code,
                    IsValid = this.IsValid,
                    _myGrid = this._myGrid,
                    _comments = this._comments,
                    _startDate = this._startDate,
                    _duration = this._duration,
                    _status = this._status,
                    _actions = this._actions // reference!
                };
                b._radius.m = _radius.m;
                return b;
            }

            private void CopyTo(Workplan destination)
            {
                // The flag is static, so it is raised for every IreneObject while the fields are
                // written directly; the finally lowers it even if a step throws.
                IreneObject.dontRunHandler = true;
                try
                {
        	destination._oposition = this._oposition;
                    destination._dposition = this._dposition;
                    destination._name = this._name;
                    destination._code = this._code;
                    destination.IsValid = this.IsValid;
                    destination._myGrid = this._myGrid;
                    destination._comments = this._comments;
                    destination._startDate = this._startDate;
                    destination._duration = this._duration;
                    destination._status = this._status;
                    destination._actions = this._actions; // reference!
                    // Copies the metres into the destination's existing Length rather than handing
                    // over this one.
                    _radius.CopyTo(destination._radius);
                }
                finally
                {
                    IreneObject.dontRunHandler = false;
                }
            }

            Workplan _savedState;
            /// <summary>
            /// The snapshot shares the Actions list, so a later CancelChanges returns only the
            /// other fields to their saved values.
            /// </summary>
            void SaveCurrentState()
            {
                _savedState = this.Clone();
            }
            Workplan _referenceCurrent;
            /// <summary>
            /// Needs the snapshot made by BeginEdit; the returned copy points back at this live
            /// object through _referenceCurrent, which Restore relies on.
            /// </summary>
            public Workplan UndoClone()
            {
                Workplan result = _savedState.Clone();
                result._referenceCurrent = this; // for Undo
                return result;
            }
            /// <summary>
            /// Restore this object from savedState
            /// </summary>
            public override void Restore()
            {
                // Only copies made by UndoClone carry the reference; on any other object Restore
                // does nothing.
                if (_referenceCurrent == null) return;
                // Swap this and _referenceCurrent
                Workplan undoworkplan = _referenceCurrent;
                // Afterwards the live object holds the saved state and this undo copy holds the
                // state it replaced, so a second Restore swaps them back.
                SwapCopy(undoworkplan, this);

                // Raised on the live object, not on this undo copy.
                undoworkplan.OnRestored();
            }
            /// <summary>
            /// value1 is cloned first because the next step overwrites it; the clone then carries
            /// value1's former content into value2.
            /// </summary>
            private static void SwapCopy(Workplan value1, Workplan value2)
            {
                // SWAP!!
                Workplan dummy = value1.Clone();
                value2.CopyTo(value1);
                dummy.CopyTo(value2);
            }

            /// <summary>
            /// used for the start of editing an object.
            /// </summary>
            public override void BeginEdit()
            {
                // Nested calls keep the first snapshot and leave IsChanged alone.
                if (!editing)
                {
                    editing = true;
                    IsChanged = false;
                    SaveCurrentState();
                }
            }

            /// <summary>
            /// canceling is used to abort the changes of this object. 
            /// </summary>
            public override void CancelEdit()
            {
                if (editing)
                {
                    editing = false;
                    IsChanged = false;
                    CancelChanges();
                }
            }

            /// <summary>
            /// Cancel changes made since BeginEdit.
            /// </summary>
            public override void CancelChanges()
            {
                // The snapshot is cleared after use, so a second cancel has nothing to reapply.
                if (_savedState != null)
                {
                    _savedState.CopyTo(this);
                    _savedState = null;
                }
            }

            /// <summary>
            /// End of the changes of the object.
            /// Changed objects that are not new are registered for undo.
            /// </summary>
            public override void EndEdit()
            {
                if (editing)
                {
                    editing = false;
                    if (IsChanged)
                    {
                        IsChanged = false;
                        if (!IsNew) // new objects not yet in undo redo
                        {
                            // Must run before _savedState is cleared below, since UndoClone clones
                            // that snapshot.
                            UndoRedo.Instance.InsertInUndoRedoForModify(UndoClone());
                        }
                    }
                }
                // Cleared even when EndEdit is called outside an edit.
                _savedState = null;
            }


            #endregion
    }
}
