/*
 * Represents a network valve with an open or closed state, a position and a drawing angle, and
 * takes part in editing and undo. BeginEdit snapshots the valve, CancelEdit copies the snapshot
 * back, and EndEdit records an undo entry. That entry's Restore swaps field values with the live
 * valve. The angle comes from the directions of the pipelines meeting at the valve, found through
 * a topology node when one exists, or otherwise by the distance of pipeline endpoints.
 */
using System;
using System.Drawing;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using System.ComponentModel;
using DalvaNex.Properties;

namespace DalvaNex
{
    public class Valve : IreneObject, ICalculationPropertyChanged, IUndoClone<Valve>, IToolTip
    {
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eState
        {
            Opened,
            Closed
        }

        int _idx = 0;
        eState _state;
        knp _node = null;
        float _rotationAngle;
        /// <summary>
        /// Set only on undo entries: the live valve that Restore writes into.
        /// </summary>
        Valve _referenceCurrent;
        /// <summary>
        /// Snapshot taken by BeginEdit and read by UndoClone and CancelChanges.
        /// </summary>
        Valve _savedState;


        public override Bitmap Icon { get { return Resources.Valve; } }

        /// <summary>
        /// Idx raises only the ordinary notification, while state also raises
        /// CalculationPropertyChanged.
        /// </summary>
        public int Idx { get { return _idx; } set { if (_idx == value) return; _idx = value; OnPropertyChanged("idx"); } }
        public eState state { get { return _state; } set { if (_state == value) return; _state = value; OnCalculationPropertyChanged("state"); } }

        public string StateToStr { get { return StateString(_state); } }

        public static string StateString(eState status)
        {
            switch (status) {
                case eState.Opened: return Messages.eState_Opened;
                case eState.Closed: return Messages.eState_Closed;
            }
            return string.Empty;
        }

        public knp node { get { return _node; } set { _node = value;  } }

        public float RotationAngle { get { return _rotationAngle; } set { _rotationAngle = value; } }

        /// <summary>
        /// Returns the negated mean direction, in radians, of the pipeline ends touching the valve,
        /// or 0 when there is no parent or no touching pipeline. Each direction points from the
        /// vertex next to an end toward that end and is folded into [0, π]. Example: ends at π/4
        /// and -π/4 (folded to 3π/4) average to π/2, so the result is -π/2.
        /// </summary>
        public float CalcRotationAngle()
        {
            if (Parent == null)
                return 0;
            int cnt = 0;
            int j = 0;
            double cm = 0;
            double dp = 0;
                        
            // When qt is not empty, a missing node is created from the valve position and kept, so
            // later calls take the node branch.
            if (Parent.qt.Count() != 0 && (node == null))
            {
                node = Parent.qt.AddFromValve(Position.P);
            }

            if (node != null)
            {
                foreach (var pl in node.lp)
                {
                    if (pl.knp1 == node)
                    {
                        dp = Math.Atan2(pl.Coordinates[0].Y - pl.Coordinates[1].Y, pl.Coordinates[0].X - pl.Coordinates[1].X);
                    }
                    else
                    {
                        j = pl.Coordinates.Count() - 1;
                        dp = Math.Atan2(pl.Coordinates[j - 1].Y - pl.Coordinates[j].Y, pl.Coordinates[j - 1].X - pl.Coordinates[j].X);
                    }
                    if (dp < 0)
                        dp += Math.PI;
                    cm += dp;
                    cnt++;
                }
            }
            else
            {
                //using geometry
                var tol = 0d;
                // With no grandparent the tolerance stays 0, and because no distance is below 0,
                // both loops find nothing and the result is 0.
                if (Parent.Parent != null)
                    tol = Parent.Parent.CapacityOptions.ConnectivityTolerance.mm;

                foreach (var pl in Parent.Pipelines.Where(pp => pp.Coordinates.First().Distance(Position) < tol))
                {
                    dp = Math.Atan2(pl.Coordinates[0].Y - pl.Coordinates[1].Y, pl.Coordinates[0].X - pl.Coordinates[1].X);
                    if (dp < 0) 
                        dp += Math.PI; 
                    cm += dp;
                    cnt++;
                }

                // Pipelines ending at the valve use their last segment, so a pipeline with both
                // ends within tolerance is counted twice.
                foreach (var pl in Parent.Pipelines.Where(pp => pp.Coordinates.Last().Distance(Position) < tol))
                {
                    j = pl.Coordinates.Count() - 1;
                    dp = Math.Atan2(pl.Coordinates[j - 1].Y - pl.Coordinates[j].Y, pl.Coordinates[j - 1].X - pl.Coordinates[j].X);
                    if (dp < 0) 
                        dp += Math.PI; 
                    cm += dp;
                    cnt++;
                }
            }
            if (cnt != 0)
                return -(float)cm / cnt;
            else
                return 0;           
        }

        public Valve()
        { }

        public Valve(GeoPointD pt)
            : this()
        {
            _oposition = pt;
        }

        public event PropertyChangedEventHandler CalculationPropertyChanged;
        /// <summary>
        /// Does nothing while the shared IreneObject.dontRunHandler flag is set; otherwise
        /// calculation listeners are notified first, then ordinary property listeners.
        /// </summary>
        void OnCalculationPropertyChanged(string info)
        {
            if (IreneObject.dontRunHandler) return;
            if (CalculationPropertyChanged != null)
            {
                CalculationPropertyChanged(this, new PropertyChangedEventArgs(info)); 
            }
            OnPropertyChanged(info);
        }
        static public IreneObject ToBase(IreneObject obj)
        {
            return obj;
        }

        public string ToolTip()
        {
            return string.Format("{0}: {1}\r\n{2}", Messages.Form135, _name, _code);
        }

        /// <summary>
        /// Orders by Idx and breaks ties by name; a null argument returns -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return -1;
            Valve v = obj as Valve;
            int val = _idx.CompareTo(v._idx);
            if (val == 0)
                val = _name.CompareTo(v._name);
            return val;
        }

        #region Cloning
        /// <summary>
        /// Unlike CloneWithoutResults, this keeps the same topology node reference, so the clone
        /// and the original share it.
        /// </summary>
        public Valve Clone()
        {
            Valve clone = CloneWithoutResults();
            clone._node = _node;
            return clone;
        }
        // Copy all fields except for the network results
        private Valve CloneWithoutResults()
        {
            Valve clone = new Valve()
            {
                _parent = this._parent,
                _idx = this._idx,
                _name = this._name,
                _code = this._code,
                _state = this._state,
                _oposition = this._oposition,
                _dposition = this._dposition,
                _rotationAngle = this._rotationAngle
            };
            return clone;
        }
        // Copy all fields except for the network results
        private void CopyWithoutResults(Valve destination)
        {
            dontRunHandler = true;
            try
            {
                destination._parent = this._parent;
                destination._idx = this._idx;
                destination._name = this._name;
                destination._code = this._code;
                destination._state = this._state;
                destination._oposition = this._oposition;
                destination._dposition = this._dposition;
                destination._rotationAngle = this._rotationAngle;
            }
            finally
            {
                dontRunHandler = false;
            }
        }
        #endregion

        #region IUndoClone Members

        /// <summary>
        /// Builds the undo entry from the pre-edit snapshot, so BeginEdit must have run first; the
        /// entry keeps this live valve as its restore target.
        /// </summary>
        public Valve UndoClone()
        {
            Valve clone = _savedState.CloneWithoutResults();
            clone._referenceCurrent = this;
            return clone;
        }

        /// <summary>
        /// Called on an undo entry: the live valve gets the entry's values and the entry gets the
        /// replaced ones, so a second Restore reverses the first.
        /// </summary>
        public override void Restore()
        {
            if (_referenceCurrent == null) return;
            Valve referenceCurrent = _referenceCurrent;
            SwapCopy(referenceCurrent, this);
            referenceCurrent.OnRestored();
        }

        private static void SwapCopy(Valve value1, Valve value2)
        {
            // Snapshot value1 before it is overwritten, then copy value2 into value1 and the
            // snapshot into value2.
            Valve tmp = value1.CloneWithoutResults();
            value2.CopyWithoutResults(value1);
            tmp.CopyWithoutResults(value2);
        }

        private void SaveCurrentState()
        {
            this._savedState = this.Clone();
        }

        public override void BeginEdit()
        {
            // A nested BeginEdit is ignored, so the first snapshot is kept.
            if (!editing)
            {
                editing = true;
                this.IsChanged = false;
                SaveCurrentState();
            }
        }

        public override void CancelEdit()
        {
            if (editing)
            {
                editing = false;
                this.IsChanged = false;
                CancelChanges();
            }
        }

        public override void CancelChanges()
        {
            // Without a snapshot there is nothing to roll back; the snapshot is dropped after
            // copying, so a second cancel does nothing.
            if (this._savedState != null)
            {
                this._savedState.CopyWithoutResults(this);
                this._savedState = null;
            }
        }

        public override void EndEdit()
        {
            if (editing)
            {
                editing = false;
                // An undo entry is recorded only if something changed and the valve is not new.
                if (this.IsChanged)
                {
                    this.IsChanged = false;
                    if (!IsNew)
                        UndoRedo.Instance.InsertInUndoRedoForModify(this.UndoClone());
                }
            }
        }
        #endregion
    }
}
