/*
 * Dialog view model for renaming a material family. It starts from the family's current name. OK
 * is enabled only for a non-blank name that differs from it. On OK, the name is written back
 * unless another family in the supplied list already uses it, in which case a message is shown
 * instead.
 */
using ZaldeRex;
using GalroNo.Properties;
using GalroNo.ViewModel;

using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GalroNo.Definitions.Material
{
    internal class MaterialFamilyEditViewModel : DialogViewModelBase
    {
        private readonly IMaterialFamily _family;
        private readonly IList<IMaterialFamily> _materialFamilies;

        private string _name;

        public MaterialFamilyEditViewModel(IList<IMaterialFamily> materialFamilies, IMaterialFamily family)
        {
            _materialFamilies = materialFamilies;
            _family = family;
            _name = family.Name;
        }

        public static string Title => Resources.DV_MaterialFamily_00 + " - " + Resources.DV_MaterialFamily_03;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, nameof(Name)); }
        }

        protected override void Ok_Executed()
        {
            // Equals is an ordinal, case-sensitive comparison, so "steel" does not clash with
            // "Steel". SingleOrDefault throws if the list already holds two families with this
            // name.
            var family = (from fam in _materialFamilies where fam.Name.Equals(Name) select fam).SingleOrDefault();
            if (family is null)
            {
                // The passed-in family object is renamed only after the duplicate check passes.
                _family.Name = Name;
                base.Ok_Executed();
            }
            else
                MessageBox.Show(Application.Current.MainWindow, Resources.DV_MaterialFamily_02);
        }

        /// <summary>
        /// For a family named "Steel", OK stays disabled until the text is changed to something
        /// other than "Steel" or blank.
        /// </summary>
        protected override bool OnOkCanExecute() => !string.IsNullOrWhiteSpace(Name) && Name != _family.Name;
    }
}
