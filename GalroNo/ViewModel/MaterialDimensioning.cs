/*
 * Pairs a material diameter with a UseForDesign flag that starts false and reports changes through
 * SetProperty; the material cannot be replaced after construction.
 */
using ZaldeRex;

namespace GalroNo.ViewModel
{
	public class MaterialDimensioning : NotifyPropertyChanges
	{
		private bool _useForDesign;
		private IMaterialDiameter _material;

		public MaterialDimensioning(IMaterialDiameter material)
		{
			this._material = material;
			this.UseForDesign = false;
		}

		public IMaterialDiameter Material
		{
			get { return this._material; }
		}

		public bool UseForDesign
		{
			get { return this._useForDesign; }
			set
			{
				SetProperty(ref _useForDesign, value, "UseForDesign");
			}
		}
	}
}
