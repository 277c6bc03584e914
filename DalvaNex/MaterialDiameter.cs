/*
 * Describes one pipe size of a material family: inside and outside diameters, roughness, an index
 * and optional CML data. Clone and CopyTo give the copy its own Length values and CML data, while
 * the family and the parent stay shared. CompareTo orders by family index and then by inside
 * diameter.
 */
using System;

namespace DalvaNex
{

	public class MaterialDiameter
	{
		private SubGrid _parent = null;
		#region "PROPRIETA"
		
		public SubGrid Parent 
		{
			get {return this._parent;}
			set {_parent = value;}
		}
		
		public int Idx
		{
			get;
			set;
		}
		
		private string _name;
		
		public string name 
		{
			// A null or empty name reads back as a resource message, the same one FamilyName
			// returns when no family is set.
			get 
			{
				if (string.IsNullOrEmpty(_name))
				{
					return Properties.Messages.MaterialDiameter1;
				}
				else
				{
					return _name;
				}
			}
			set {_name = value;}
		}

		private Length _insideDiameter = new Length();

		public Length insideDiameter 
		{
			get {return _insideDiameter; }
			set {_insideDiameter = value;}
		}
		
		private Length _outsideDiameter = new Length();
		
		public Length outsideDiameter 
		{
			get {return _outsideDiameter; }
			set {_outsideDiameter = value;}
		}
		
		// PROPRIETA' NECESSARIA AL FUNZIONAMENTO DI CONLIB
		public Length diameter
		{
			// Read-only alias of insideDiameter; CompareTo orders by it.
			get {return insideDiameter;}		
		}
		
		/// <summary>
		/// Rugosità
		/// </summary>
		private Length _roughness = new Length();
		
		public Length roughness
		{
			get {return this._roughness;}
			set { _roughness = value; }
		}
		
		private MaterialFamily _materialFamily;
		public MaterialFamily materialFamily
		{
			get {return _materialFamily;}
			set {_materialFamily = value;}
		}
		
		public string FamilyName
		{
			get {return materialFamily != null ? materialFamily.name : Properties.Messages.MaterialDiameter1;}
		}
		
		private CML.MainDataType _CMLdata;

		public CML.MainDataType CMLdata 
		{
			get {return _CMLdata;}
			set {_CMLdata = value;}
		}
		
		public bool ForDesign { get; set; }
		
		#endregion
		#region "FUNZIONI"
		
		/// <summary>
		/// Crea una clone dell'oggetto corrente
		/// </summary>
		/// <returns></returns>
		public MaterialDiameter Clone()
		{
            // MemberwiseClone shares references, so the Length objects and the CML data are
            // replaced with copies here. The parent and materialFamily stay shared.
            MaterialDiameter ret = (MaterialDiameter)MemberwiseClone();
            ret._insideDiameter = _insideDiameter.Clone();
            ret._outsideDiameter = _outsideDiameter.Clone();
            ret._roughness = _roughness.Clone();
            if (ret._CMLdata != null)
                ret._CMLdata = _CMLdata.Clone();
            return ret;
		}
		
		public void CopyTo(MaterialDiameter destination)
		{
			destination.Idx = Idx;
			destination._name = _name;
			destination._materialFamily = this._materialFamily;
	        
	        // Values are written into the destination's existing Length instances instead of
	        // replacing them.
	        _insideDiameter.CopyTo(destination._insideDiameter);
			_outsideDiameter.CopyTo(destination._outsideDiameter);
	       	_roughness.CopyTo(destination._roughness);
	       	
	       	if(_CMLdata == null)
	       		destination._CMLdata = null;
	       	else
	       		destination._CMLdata = _CMLdata.Clone();
		}
		
		/// <summary>
		/// A null argument returns -1. Otherwise the argument must be a MaterialDiameter, and both
		/// objects need a non-null materialFamily, since their Idx values are read directly.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if(obj == null) return -1;
	        MaterialDiameter p2 = obj as MaterialDiameter;
            int val = this._materialFamily.Idx.CompareTo(p2._materialFamily.Idx);
            if (val == 0)
                val = this.diameter.CompareTo(p2.diameter);
            return val;
			
		}
		
		public string CapaString()
		{
			// Writes nine fields, each followed by a pipe: Idx, name, outside and inside diameters
			// in millimetres, roughness in millimetres twice, then -1 three times.
			return String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|", Idx, name, outsideDiameter.mm, insideDiameter.mm, roughness.mm, roughness.mm, -1, -1, -1);
		}
		public override string ToString() { return name;}
		#endregion
	}
}
