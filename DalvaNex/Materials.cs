/*
 * Keeps a list of pipe diameters together with the list of their material families, so that each
 * family is stored once and its diameters share that instance. An index of 0 is replaced by the
 * highest index plus one, or by 1 when the list is empty. For diameters, an index that is already
 * taken is replaced the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
	public class Materials : List<MaterialDiameter>
	{	
		private List<MaterialFamily> _materialFamilyList = new List<MaterialFamily>();
		public List<MaterialFamily> materialFamilyList
		{
			get {return _materialFamilyList;}
			set {_materialFamilyList = value;}
		}
		
		public void Add(MaterialFamily mf)
		{
			// A family whose Idx is already listed is ignored, so only Idx 0 triggers renumbering
			// below. With families 1 and 4 listed, a new family with Idx 0 gets 5.
			MaterialFamily mft = materialFamilyList.Find(mat  => mat.Idx == mf.Idx);
			if(mft != null) return;
			if(mf.Idx == 0 || materialFamilyList.Exists(n => n.Idx == mf.Idx))
			{
				if(materialFamilyList.Count > 0)
					mf.Idx = materialFamilyList.Max(n => n.Idx) + 1;
				else
					mf.Idx = 1;
			}
			materialFamilyList.Add(mf);
		}
		
		public void Add(MaterialDiameter md)
		{
			//aggiungo la proprietà materialFamily a Materials se non presente
			MaterialFamily mft = materialFamilyList.Find(mat  => mat.Idx == md.materialFamily.Idx);
			
			if(mft == null)
				mft = materialFamilyList.Find(mat  => mat.name == md.FamilyName);
			if(mft == null)
				Add(md.materialFamily);
			else
				md.materialFamily = mft;
				
			// se non è  stato inizializzato l'Idx o è  uguale a uno preesistente genera un nuovo Idx
			if(md.Idx == 0 || Exists(n => n.Idx == md.Idx))
				md.Idx = Count == 0 ? 1 : this.Max(n => n.Idx) + 1;
			base.Add(md);
		}
		
		/// <summary>
		/// Hides List.Remove, so it only runs when called through a Materials reference. The family
		/// is dropped when no remaining diameter has that family name.
		/// </summary>
		public new void Remove(MaterialDiameter md)
		{
			base.Remove(md);
			if(!Exists(mat => mat.FamilyName == md.FamilyName))
				materialFamilyList.Remove(md.materialFamily);
		}
		
		public new void Sort()
		{
			Sort((p1, p2) => {
			                 	int val = p1.FamilyName.CompareTo(p2.FamilyName);
                            	if (val != 0) return val;
			                 	val = p1.insideDiameter.CompareTo(p2.insideDiameter);
                            	if (val != 0) return val;
			                 	val = p1.outsideDiameter.CompareTo(p2.outsideDiameter);
                            	return val;
							 });       
		}
		
		public void SortByIdx()
		{
			Sort((p1, p2) => p1.Idx.CompareTo(p2.Idx));
		}
		
		public MaterialDiameter Find(string name, Length outside)
        {
            // Matches on family name and on exact equality of the outside diameter in metres.
            return this.FirstOrDefault<MaterialDiameter>(md => md.materialFamily.name == name && md.outsideDiameter.m == outside.m);
        }
		
		public MaterialDiameter Find(int idx)
		{
			return this.FirstOrDefault(item => item.Idx == idx);
		}
	}
}
