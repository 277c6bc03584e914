/*
 * Drives a material selection in which a family is chosen first and the diameter list is filtered
 * to that family. Families are derived from the diameters by grouping on family Idx and sorting by
 * name. Setting SelectedMaterialFamily rebuilds FilteredMaterialDiameters, so the constructors set
 * the diameter and then the family to fill the list. A parameterless constructor, marked Obsolete
 * as an error so code cannot call it, fills in sample data.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalroNo.ViewModel
{
	public class SelectMaterialViewModel : DialogViewModelBase
	{
		private IList<IMaterialDiameter> _materialDiameters;
		private IList<IMaterialDiameter> _filteredMaterialDiameters;
		private IMaterialDiameter _selectedMaterialDiameter;
		private IMaterialFamily _selectedMaterialFamily;

		[Obsolete("use only for design mode", true)]
		public SelectMaterialViewModel()
		{
			this._materialDiameters = new List<IMaterialDiameter>() {new MaterialDiameter { Idx = 1, Name = "PVC 63", Diameter_m = 0.059, Roughness_m = 0.000003, Family = new MaterialFamily { Idx = 1, Name = "PVC/CPE" } },
				new MaterialDiameter { Idx = 2, Name = "PVC 110", Diameter_m = 0.1046, Roughness_m = 0.000003, Family = new MaterialFamily { Idx = 1, Name = "PVC/CPE" } },
				new MaterialDiameter { Idx = 3, Name = "Staal 108", Diameter_m = 0.1008, Roughness_m = 0.0004, Family = new MaterialFamily { Idx = 2, Name = "Staal" } },
				new MaterialDiameter { Idx = 4, Name = "Staal 159", Diameter_m = 0.1510, Roughness_m = 0.0004, Family = new MaterialFamily { Idx = 2, Name = "Staal" } },
				new MaterialDiameter { Idx = 5, Name = "Staal 219.1", Diameter_m = 0.2100, Roughness_m = 0.0004, Family = new MaterialFamily { Idx = 2, Name = "Staal" } } };

			List<IMaterialFamily> tempMaterialFamily = new List<IMaterialFamily>();
			// Grouping by Idx keeps one family object per Idx, the first one met; with the sample
			// data the five diameters give two families, ordered PVC/CPE then Staal.
			tempMaterialFamily.AddRange(_materialDiameters.GroupBy(fam => fam.Family.Idx)
			     .Select(grp => grp.First().Family).OrderBy(f => f.Name));
			this.MaterialFamilies = tempMaterialFamily;
			this.SelectedMaterialDiameter = this._materialDiameters.Where(mat => mat.Idx == 2).FirstOrDefault();
			// The sample selection is Idx 2, whose family Idx is 1, so the filtered list holds PVC
			// 63 and PVC 110.
			this.SelectedMaterialFamily = this.MaterialFamilies.Where(mat => mat.Idx == this.SelectedMaterialDiameter.Family.Idx).First();
		}

		public SelectMaterialViewModel(IList<IMaterialDiameter> materialDiameters, IMaterialDiameter materialDiameter)
		{
			// Sorted by Diameter_m into a new list, so filtered lists come out smallest diameter
			// first.
			this._materialDiameters = materialDiameters.OrderBy(m => m.Diameter_m).ToList();

			var tempMaterialFamily = new List<IMaterialFamily>();
			tempMaterialFamily.AddRange(_materialDiameters.GroupBy(fam => fam.Family.Idx)
				 .Select(grp => grp.First().Family).OrderBy(f => f.Name));
			this.MaterialFamilies = tempMaterialFamily;

			if (materialDiameter != null)
			{
				this.SelectedMaterialDiameter = materialDiameter;
				this.SelectedMaterialFamily = materialDiameter.Family;
			}
			else
			{
				// With no preselection, the first item of the caller's list in its own order is
				// chosen; an empty list throws InvalidOperationException.
				var firstMaterial = materialDiameters.First();
				this.SelectedMaterialDiameter = firstMaterial;
				this.SelectedMaterialFamily = firstMaterial.Family;
			}
		}

		public IList<IMaterialDiameter> FilteredMaterialDiameters
		{
			get { return this._filteredMaterialDiameters; }
			private set
			{
				SetProperty(ref _filteredMaterialDiameters, value, "FilteredMaterialDiameters");
			}
		}
		public IList<IMaterialFamily> MaterialFamilies { get; }

		/// <summary>
		/// Selected material diameter
		/// Linked to the diameter listview
		/// </summary>
		public IMaterialDiameter SelectedMaterialDiameter
		{
			get { return this._selectedMaterialDiameter; }
			set
			{
				SetProperty(ref _selectedMaterialDiameter, value, "SelectedMaterialDiameter");
			}
		}

		/// <summary>
		/// Selected material family
		/// Linked to the material family combobox
		/// </summary>
		public IMaterialFamily SelectedMaterialFamily
		{
			get { return this._selectedMaterialFamily; }
			set
			{
				// Only a changed family triggers a refilter, matching on Idx rather than object
				// identity; a null family throws NullReferenceException once any diameter is
				// tested.
				if (SetProperty(ref _selectedMaterialFamily, value, "SelectedMaterialFamily"))
				{
					this.FilteredMaterialDiameters = this._materialDiameters
						.Where(mat => mat.Family.Idx == this._selectedMaterialFamily.Idx).ToList();
				}
			}
		}
	}
}
