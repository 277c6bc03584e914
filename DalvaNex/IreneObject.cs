/*
 * Base class for map objects that holds a name, code, parent sub-grid and a position kept in two
 * coordinate systems, and reports edits through INotifyPropertyChanged. Setters raise a change
 * only when the value actually differs, and every raised change also marks the object as changed
 * unless the static dontRunHandler switch is on. The original position is the stored value, and
 * the display position is always derived from it by converting to
 * Conversion.DisplayCoordinateSystem. Editing and restoring are left to subclasses through the
 * abstract BeginEdit, EndEdit, CancelEdit, CancelChanges and Restore members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    public abstract class IreneObject : IRestore, IMyEditableObject, INotifyPropertyChanged
    {
        #region Fields

        protected string _name = string.Empty;
        /// <summary>
        /// Display-coordinate copy of _oposition, recomputed from it by the OriginalPosition setter
        /// and UpdateCoordinate; both start as GeoPointD.Invalid.
        /// </summary>
        protected GeoPointD _dposition = GeoPointD.Invalid;
        protected GeoPointD _oposition = GeoPointD.Invalid;
        protected string _code = string.Empty;
        protected SubGrid _parent = null;

        public bool IsValid;
        public string ThemeString;
        public object ThemeObject = null;
        public Color ThemeColor;
        /// <summary>
        /// Set to true by OnPropertyChanged whenever a notification is raised; nothing in this
        /// class resets it.
        /// </summary>
        public bool IsChanged = false;

        private bool _isNew = true; //Booleaanse waarde die gebruikt wordt om te bepalen of het object nieuw is (true) of gewijzigd (false)
        protected bool editing = false; //Booleaanse waarde die gebruikt wordt om te bepalen of het object in edit-mode is (true) of niet (false)
        /// <summary>
        /// Static, so setting it suppresses change tracking and PropertyChanged events for every
        /// instance at once, not just one object.
        /// </summary>
        public static bool dontRunHandler = false;

        #endregion

        #region Property

        public string Name
        {
            get { return this._name; }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public virtual Bitmap Icon
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// A zero-size rectangle placed at the display position, so point-like objects have bounds
        /// without subclasses overriding this.
        /// </summary>
        public virtual RectangleD Bounds => new RectangleD(Position.P, SizeD.Empty);

        public virtual GeoPointD Position
        {
            get
            {
                return this._dposition;
            }
        }

        public virtual GeoPointD OriginalPosition
        {
            get { return this._oposition; }
            // Only a different value triggers the conversion, and the notification uses the name
            // "position", not "OriginalPosition".
            set
            {
                if (!this._oposition.Equals(value))
                {
                    this._oposition = value;
                    this._dposition = this._oposition.ToCS(Conversion.DisplayCoordinateSystem);
                    this.OnPropertyChanged("position");
                }
            }
        }

        public double X { get { return this._dposition.X; } }

        public double Y { get { return this._dposition.Y; } }

        /// <summary>
        /// Recomputes the display position from the original one using the current display
        /// coordinate system, without raising PropertyChanged or setting IsChanged.
        /// </summary>
        public void UpdateCoordinate()
        {
            this._dposition = this._oposition.ToCS(Conversion.DisplayCoordinateSystem);
        }

        public SubGrid Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                if (!ReferenceEquals(this._parent, value))
                {
                    this._parent = value;
                    this.OnPropertyChanged("parent");
                }
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when no parent is set, so callers can bind to
        /// it directly.
        /// </summary>
        public string ParentName
        {
            get
            {
                if (this._parent == null)
                    return string.Empty;
                else
                    return this._parent.NomPresId;
            }
        }

        public string Code
        {
            get { return this._code; }
            set
            {
                if (this._code != value)
                {
                    this._code = value;
                    this.OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// Combines Name and Code while skipping blank parts, e.g. Name "Pump" and Code "P7" give
        /// "Pump [P7]", a blank Name gives "P7", and a blank Code gives just "Pump".
        /// </summary>
        public string Label
        {
            get
            {
                if (!(string.IsNullOrWhiteSpace(Name)))
                {
                    if (!(string.IsNullOrWhiteSpace(Code)))
                        return (Name + " [" + Code + "]");
                    else return Name;
                }
                else
                    return Code;
            }
        }

        /// <summary>
        /// Measures from the display position, so the point passed in should be in display
        /// coordinates; subclasses with extent may override this.
        /// </summary>
        public virtual double DistanceToPoint(GeoPointD pt)
        {
            return Position.Distance(pt);
        }

        public bool IsNew
        {
            get { return this._isNew; }
            set { this._isNew = value; }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When dontRunHandler is set, the method returns before IsChanged is touched, so
        /// suppressed edits leave the object looking unchanged.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (dontRunHandler) return;
            this.IsChanged = true;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public event EventHandler Restored;
        protected void OnRestored()
        {
            if (Restored != null)
                Restored(this, new EventArgs());
        }

        public abstract void BeginEdit();
        public abstract void EndEdit();
        public abstract void CancelEdit();
        public abstract void CancelChanges();

        public abstract void Restore();
    }
}
