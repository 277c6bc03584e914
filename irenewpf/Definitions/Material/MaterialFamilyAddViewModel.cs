/*
 * Collects a name for a new material family in a dialog. OK stays disabled while the name is
 * blank. On OK, a duplicate name shows a message; otherwise a family with the next index is
 * appended to the caller's list and also kept in NewFamily.
 */
using ZaldeRex;
using irenewpf.Properties;
using irenewpf.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace irenewpf.Definitions.Material
{
    internal class MaterialFamilyAddViewModel : DialogViewModelBase
    {
        #region Fields
        private readonly IList<IMaterialFamily> _materialFamilies;
        private string _name = string.Empty;

        public MaterialFamily NewFamily;
        #endregion
        #region Constructor
        public MaterialFamilyAddViewModel(IList<IMaterialFamily> materialFamilies)
        {
            _materialFamilies = materialFamilies;
        }
        #endregion
        #region Properties
        public static string Title => Resources.DV_MaterialFamily_00 + " - " + Resources.DV_MaterialFamily_04;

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
            // The comparison is case-sensitive and ordinal, so "Steel" and "steel" count as
            // different names.
            if (_materialFamilies.Where(fam => fam.Name.Equals(Name)).SingleOrDefault() is not null)
            {
                MessageBox.Show(Resources.DV_MaterialFamily_02);
                return;
            }

            // The index is one above the largest present, not the count: indices 3 and 7 give 8,
            // and an empty list gives 1.
            int idx = _materialFamilies.Count > 0 ? _materialFamilies.Max(item => item.Idx) + 1 : 1;
            NewFamily = new MaterialFamily() { Idx = idx, Name = Name };
            _materialFamilies.Add(NewFamily);

            base.Ok_Executed();
        }

        protected override bool OnOkCanExecute()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }

        #endregion
    }
}
