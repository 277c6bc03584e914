/*
 * Renames an existing material family in place. The dialog starts from the family's current name.
 * On OK it rejects, with a message, any name already used in the shared list; otherwise it writes
 * the name straight onto the family object.
 */
using ZaldeRex;
using irenewpf.Properties;
using irenewpf.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace irenewpf.Definitions.Material
{
    internal class MaterialFamilyEditViewModel : DialogViewModelBase
    {
        #region Fields
        private readonly IMaterialFamily _family;
        private string _name;
        #endregion

        #region Constructor
        public MaterialFamilyEditViewModel(IList<IMaterialFamily> materialFamilies, IMaterialFamily family)
        {
            _materialFamilies = materialFamilies;
            _family = family;
            _name = family.Name;
        }
        #endregion
        #region Properties
        private readonly IList<IMaterialFamily> _materialFamilies;
        public static string Title => Resources.DV_MaterialFamily_00 + " - " + Resources.DV_MaterialFamily_03;

        public string Name
        {
            get
            {
                return _name;
            }
            set { SetProperty(ref _name, value); }
        }
        #endregion

        #region Methods
        protected override void Ok_Executed()
        {
            // The family being edited cannot match itself here, because OK is only enabled once
            // the name differs from its current one.
            if (_materialFamilies.Where(fam => fam.Name.Equals(Name)).SingleOrDefault() is not null)
            {
                MessageBox.Show(Resources.DV_MaterialFamily_02);
                return;
            }
            // The object is changed directly, so every holder of this reference sees the new name
            // without the list being touched.
            _family.Name = Name;

            base.Ok_Executed();
        }

        protected override bool OnOkCanExecute()
        {
            // OK is enabled only when the name is not blank and differs from the current one.
            return !string.IsNullOrWhiteSpace(Name) && (Name != _family.Name);
        }

        #endregion
    }
}
