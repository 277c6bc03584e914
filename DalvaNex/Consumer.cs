/*
 * Models a consumer point in the network: a demand flow q, an optional large-customer definition,
 * and a knp node whose pressure it reads and writes. Changes to q or to calculation-relevant
 * fields raise CalculationPropertyChanged and PropertyChanged. Edits follow BeginEdit, then
 * EndEdit or CancelEdit. BeginEdit snapshots the object into _savedState. CancelEdit copies that
 * snapshot back. EndEdit pushes an undo clone to UndoRedo when something changed. An undo clone
 * carries the pre-edit values plus a reference to the live object, and Restore swaps the two.
 */
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvaNex
{
    public class Consumer : IreneObject, ICalculationPropertyChanged, IUndoClone<Consumer>, IToolTip
    {
        private int _idx;
        /// <summary>
        /// Created up front so the constructor can subscribe to it before any setter runs.
        /// </summary>
        private Flow _q = new Flow();
        private LargeCustomerDefinition _largeCustomerDefinition; 
        private Flow _Qcalc = new Flow ();
        private knp _node;
        private double _Q_E;

        public override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Consumer; }
        }

        public int Idx
        {
            get { return _idx; }
            set { _idx = value; }
        }

        /// <summary>
        /// Moves the handler from the old Flow to the new one, so only the current flow's changes
        /// mark this consumer changed. Assigning the same reference returns without raising any
        /// event.
        /// </summary>
        public Flow q
        {
            set
            {
                if (_q == value)
                {
                    return;
                }
                if (_q != null)
                    _q.PropertyChanged -= NodeConsumerCalculationValuesChanged;
                _q = value;
                if (_q != null)
                    _q.PropertyChanged += NodeConsumerCalculationValuesChanged;
                OnPropertyChanged("q");
            }
            get
            {
                return _q;
            }
        }

        /// <summary>
        /// Falls back to a message string when no large-customer definition is set.
        /// </summary>
        public String definitionName
        {
            get
            {
                if (largeCustomerDefinition == null)
                    return Properties.Messages.Consumer01;
                else
                    return largeCustomerDefinition.name;
            }
        }
        

        public LargeCustomerDefinition largeCustomerDefinition
        {
            set
            {
                // The casts force a reference comparison, bypassing any == overload on
                // LargeCustomerDefinition.
                if ((object)_largeCustomerDefinition == (object)value)
                    return;
                _largeCustomerDefinition = value;
                OnCalculationPropertyChanged("LargeCustomerDefinition");
            }
            get
            {
                return _largeCustomerDefinition;
            }
        }

        public knp node
        {
            set
            {
                _node = value;
            }
            get
            {
                return _node;
            }
        }

        /// <summary>
        /// The setter creates a knp when there is none and copies only Pa into its Restdruk. The
        /// getter returns a new Pressure of -1000000000 Pa instead of null when the node or its
        /// Restdruk is missing.
        /// </summary>
        public Pressure P
        {
            set
            {
                if (node == null)
                    node = new knp();
                node.Restdruk.Pa = value.Pa;
            }
            get
            {
                if (node == null || node.Restdruk == null)
                    return new Pressure() { Pa = -1000000000};
                else
                    return node.Restdruk;
            }
        }

        /// <summary>
        /// Recreated on demand if null, so callers always get a Flow.
        /// </summary>
        public Flow Qcalc
        {
            get
            {
                if (_Qcalc == null)
                    _Qcalc = new Flow();
                return _Qcalc;
            }
        }

        public double Q_E
        {
            set
            {
                if (_Q_E == value)
                    return;
                _Q_E = value;
                OnCalculationPropertyChanged("Q_E");
            }
            get
            {
                return _Q_E;
            }
        }

        /// <summary>
        /// Subscribes to the _q created by the field initializer, because the q setter is not used
        /// here.
        /// </summary>
        public Consumer() : base()
        {
            q.PropertyChanged += NodeConsumerCalculationValuesChanged;
            ThemeColor = Properties.Settings.Default.ConsumerColor;
           
        }

        public Consumer(GeoPointD gp)
            : this()
        {
            _oposition = gp;
        }

        /// <summary>
        /// Yields an empty string when no feeding station is found for the node.
        /// </summary>
        public string NearestFeed
        {
            get
            {
                Station ns = SubGrid.GetFeedingStation(node, Parent.Stations);
                return ns == null ? String.Empty : ns.ToString();
            }
        }

        /// <summary>
        /// Each call adds one to the station's FeedCount, so repeated calls count this consumer
        /// more than once.
        /// </summary>
        public void SetStationFeed()
        {
            Station ns = SubGrid.GetFeedingStation(node, Parent.Stations);
            if (ns != null)
                ns.FeedCount++;
        }

        /// <summary>
        /// Without a definition this returns a fresh Flow. Otherwise it delegates to the definition
        /// with q and the given temperature.
        /// </summary>
        public Flow Qt(Temperature temperature)
        {
            if (largeCustomerDefinition == null)
                return new Flow();
            else
                return largeCustomerDefinition.Qt(q, temperature);
        }

        /// <summary>
        /// Only a strictly negative flow counts as supplying; zero is treated as consuming.
        /// </summary>
        public bool IsSupplier()
        {
            return q.m3h < 0;
        }

        public event PropertyChangedEventHandler CalculationPropertyChanged;
        /// <summary>
        /// While dontRunHandler is set, neither CalculationPropertyChanged nor PropertyChanged is
        /// raised.
        /// </summary>
        void OnCalculationPropertyChanged(string info)
        {
            if (dontRunHandler)
                return;

            if (CalculationPropertyChanged != null)
                CalculationPropertyChanged(this, new PropertyChangedEventArgs(info));

            OnPropertyChanged(info);
        }

        /// <summary>
        /// Any property change on q is forwarded with a prefix. For example, m3h becomes
        /// "NodeConsumer.m3h".
        /// </summary>
        void NodeConsumerCalculationValuesChanged (object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            OnCalculationPropertyChanged("NodeConsumer." + e.PropertyName);
        }

        public string ToolTip()
        {
            return String.Format("{0}: {1}\r\n{2}\r\n{3}",
                        Properties.Messages.Form133, _name , _code, 
                        _Qcalc.ToString(Flow.FormatWithUnit(ViewOptions.Instance.FlowUnits)));
        }

        /// <summary>
        /// Adds the results, the Qcalc m3h value and the node reference, on top of the input copy.
        /// </summary>
        public Consumer Clone()
        {
            Consumer nu = CloneWithoutResults();
            nu._Qcalc.m3h = this._Qcalc.m3h;
            nu._node = this._node;
            return nu;
        }

        /// <summary>
        /// The object initializer writes fields directly, so no change events fire. The new
        /// consumer keeps its own q Flow with only m3h copied. The definition and the positions are
        /// shared by reference.
        /// </summary>
        private Consumer CloneWithoutResults()
        {
            Consumer nu = new Consumer()
            {
                _parent = this._parent,
                _idx = this._idx,
                _name = this._name,
                _code = this._code,
                _oposition = this._oposition,
                _dposition = this._dposition,
                _largeCustomerDefinition = this._largeCustomerDefinition,
                _Q_E = this._Q_E
            };
            nu._q.m3h = this._q.m3h;
            return nu;
        }

        /// <summary>
        /// Writes into the destination's existing _q, so its subscription stays in place. The
        /// finally block clears the flag even if a copy throws.
        /// </summary>
        private void CopyWithoutResults(Consumer destination)
        {
            dontRunHandler = true;
            try
            {
                destination._parent = this._parent;
                destination._idx = this._idx;
                destination._name = this._name;
                destination._code = this._code;
                destination._oposition = this._oposition;
                destination._dposition = this._dposition;
                destination._largeCustomerDefinition = this._largeCustomerDefinition;
                destination._Q_E = this._Q_E;
                destination._q.m3h = this._q.m3h;
            }
            finally
            {
                dontRunHandler = false;
            }
        }

        /// <summary>
        /// _referenceCurrent is set only on undo clones. _savedState holds the pre-edit snapshot
        /// between BeginEdit and EndEdit or CancelEdit.
        /// </summary>
        Consumer _referenceCurrent = null;
        Consumer _savedState = null;

        /// <summary>
        /// Built from _savedState, so it holds pre-edit values. This needs BeginEdit to have run;
        /// EndEdit calls it before clearing the snapshot.
        /// </summary>
        public Consumer UndoClone()
        {
            Consumer nu = _savedState.CloneWithoutResults();
            nu._referenceCurrent = this;
            return nu;
        }

        /// <summary>
        /// Does nothing on an object that is not an undo clone. The swap gives the live object the
        /// stored values and leaves this clone with the replaced ones, so a second Restore reverses
        /// the first.
        /// </summary>
        public override void Restore()
        {
            if (_referenceCurrent == null)
                return;
            Consumer cur = _referenceCurrent;
            Consumer.SwapCopy(cur, this);            
            cur.OnRestored();
        }

        /// <summary>
        /// value1 is snapshotted first because it is overwritten before its old values go into
        /// value2.
        /// </summary>
        private static void SwapCopy(Consumer value1, Consumer value2)
        {
            Consumer temp = value1.CloneWithoutResults();
            value2.CopyWithoutResults(value1);
            temp.CopyWithoutResults(value2);
        }

        private void SaveCurrentState()
        {
            _savedState = this.Clone();
        }

        /// <summary>
        /// Calls made while already editing are ignored, so the snapshot reflects the state at the
        /// first call.
        /// </summary>
        public override void BeginEdit()
        {
            if (!editing)
            {
                editing = true;
                IsChanged = false;
                SaveCurrentState();
            }
        }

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
        /// Restores inputs only; Qcalc and node keep their current values.
        /// </summary>
        public override void CancelChanges()
        {
            if (_savedState != null)
            {
                _savedState.CopyWithoutResults(this);
                _savedState = null;
            }
        }

        /// <summary>
        /// The snapshot is dropped in every case. New objects get no modify entry in the undo
        /// history.
        /// </summary>
        public override void EndEdit()
        {
            if (editing)
            {
                editing = false;
                if (IsChanged)
                {
                    IsChanged = false;
                    if (!IsNew)
                        UndoRedo.Instance.InsertInUndoRedoForModify(UndoClone());
                }
            }
            _savedState = null;
        }
    }
}
