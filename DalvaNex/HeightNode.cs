/*
 * A height node: a geo object that holds an index and a Length height, and passes changes of that
 * height on as calculation-change events. BeginEdit saves a clone of the node and CancelEdit
 * copies that clone back. EndEdit registers an undo copy built from the saved clone when something
 * changed on a node that is not new. The undo copy points back at the live node, and Restore swaps
 * the contents of the two, so calling it again reverses the step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;

namespace DalvaNex
{
	public class HeightNode : IreneObject, ICalculationPropertyChanged, INotifyPropertyChanged, IUndoClone<HeightNode>, IToolTip
	{
		private int _idx;
		public static readonly double gravity = 9.81;   // m/(s*s)

		public override Bitmap Icon
		{
			get { return Resources.Altitude; }
		}

		public int Idx
		{
			get
			{
				return _idx;
			}
			set
			{
				if(_idx == value)
					return;
				_idx = value;
				
				OnPropertyChanged("idx");
			}
		}

		Length _height = new Length();

		public Length height
		{
			get
			{
				return _height;
			}
			set
			{
				if(_height == value)
					return;
				_height.PropertyChanged -= HeightCalculationValuesChanged;
				_height = value;
				_height.PropertyChanged += HeightCalculationValuesChanged;
				
				OnPropertyChanged("height");
			}
		}

		public event PropertyChangedEventHandler CalculationPropertyChanged;

		/// <summary>
		/// Raises CalculationPropertyChanged and then the ordinary PropertyChanged with the same
		/// name. Nothing is raised while the static dontRunHandler flag is set.
		/// </summary>
		void OnCalculationPropertyChanged(string info)
		{
			if(dontRunHandler)
				return;
			if(CalculationPropertyChanged != null)
				CalculationPropertyChanged(this, new PropertyChangedEventArgs(info));

			// per ridisegnare il mock.
			OnPropertyChanged(info);
		}

		/// <summary>
		/// Prefixes the property name, so a change named X in the Length reaches listeners as
		/// "HeightNode.X".
		/// </summary>
		void HeightCalculationValuesChanged(object sender, PropertyChangedEventArgs e)
		{
			OnCalculationPropertyChanged("HeightNode." + e.PropertyName);
		}

		public HeightNode()
		{
			// Subscribes to the Length instance created with the node; replacing height through
			// the setter moves the subscription to the new instance.
			height.PropertyChanged += HeightCalculationValuesChanged;
		}

		public HeightNode(GeoPointD gp):this()
		{
			_oposition = gp;
		}

		#region IToolTip implementation
		public string ToolTip()
		{
			return string.Format("{0}: {1}\r\n{2}\r\n{3}", Messages.Form136, _name, _code, _height.ToString(Length.FormatWithUnit(ViewOptions.Instance.LengthUnits)));
		}
		#endregion

		#region Undo/Redo implementation
		public HeightNode Clone()
		{
			// Fields are set directly, so no notifications fire. The clone keeps its own Length
			// and receives only the metre value, so changing one node's height leaves the other's
			// alone.
			HeightNode c = new HeightNode(){_idx = _idx, _name = _name, _code = _code, _dposition = _dposition, _oposition = _oposition, _parent = _parent};

			c._height.m = _height.m;
			return c;
		}

		void CopyTo(HeightNode destination)
		{
			// The flag is static, so events from every HeightNode are muted until the finally
			// block clears it, even when a copy throws.
			HeightNode.dontRunHandler = true;
			try
			{
				destination._idx = _idx;
				destination._name = _name;
				destination._code = _code;
				destination._dposition = _dposition;
				destination._oposition = _oposition;
				destination._parent = _parent;
				
				_height.CopyTo(destination._height);
			}
			finally
			{
				HeightNode.dontRunHandler = false;
			}
		}

		public HeightNode UndoClone()
		{
			HeightNode c =  _savedState.Clone();
			c._referenceCurrent = this;
			return c;
		}

		private HeightNode _referenceCurrent = null;

		public override void Restore()
		{
			if(_referenceCurrent == null)
				return;
			HeightNode r = _referenceCurrent;
			SwapCopy(r, this);

			// richiamare se la funzione non è presente - non la fare diventare virtual
			r.OnRestored();
		}

		static void SwapCopy(HeightNode value1, HeightNode value2)
		{
			// The clone is taken first because CopyTo overwrites value1 in the next step.
			HeightNode t = value1.Clone();
			value2.CopyTo(value1);
			t.CopyTo(value2);
		}

		private HeightNode _savedState = null;

		void SaveCurrentState()
		{
			_savedState = Clone();
		}

		public override void BeginEdit()
		{
			if(editing)
				return;
			
			editing = true;
			IsChanged = false;
			SaveCurrentState();
		}

		public override void CancelEdit()
		{
			if(!editing)
				return;
			editing = false;
			IsChanged = false;
			CancelChanges();
		}

		public override void CancelChanges()
		{
			if( _savedState != null)
			{
				_savedState.CopyTo(this);
				_savedState = null;
			}
		}

		public override void EndEdit()
		{
			if(editing)
			{
				editing = false;
				if(IsChanged)
				{
					IsChanged = false;
					if(!IsNew)
						UndoRedo.Instance.InsertInUndoRedoForModify(this.UndoClone());
				}
			}
			_savedState = null;
		}
		#endregion
	}
}
