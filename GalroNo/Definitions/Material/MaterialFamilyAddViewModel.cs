/*
 * Dialog view model that adds a material family with a user-typed name to a shared list, refusing
 * a name that is already present. OK is enabled only for a non-blank name. On OK, an exact,
 * case-sensitive name match shows a message box and leaves the dialog open. Otherwise a new family
 * gets the next index, is appended to the list and exposed through NewFamily before the base OK
 * handling runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZaldeRex;
using GalroNo.ViewModel;

namespace GalroNo.Definitions.Material;

class MaterialFamilyAddViewModel : DialogViewModelBase
{
    private readonly IList<IMaterialFamily> _materialFamilies;
    private string _name;
    public MaterialFamily NewFamily;

    public MaterialFamilyAddViewModel(IList<IMaterialFamily> materialFamilies)
    {
        _materialFamilies=materialFamilies;
        _name = string.Empty;
    }

    public static string Title=> Properties.Resources.DV_MaterialFamily_00+" - "+Properties.Resources.DV_MaterialFamily_04;
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    protected override void Ok_Executed()
    {
        if (_materialFamilies.Where(fam => fam.Name.Equals(Name)).OrderBy(fam => fam.Name).SingleOrDefault() == null)
        {
            int nextIdx = GetNextMaterialFamilyIdx();
            NewFamily = new MaterialFamily { Idx = nextIdx, Name = Name };
            _materialFamilies.Add(NewFamily);
            base.Ok_Executed();
        }
        else
        {
            MessageBox.Show(Application.Current.MainWindow, Properties.Resources.DV_MaterialFamily_02);
        }
    }

    protected override bool OnOkCanExecute()
    {
        return !string.IsNullOrWhiteSpace(Name);
    }
    private int GetNextMaterialFamilyIdx()
    {
        // The index is one above the current maximum, or 1 for an empty list; indices 1 and 4 give
        // 5, so gaps are never reused.
        return !_materialFamilies.Any() ? 1 : _materialFamilies.Max(item => item.Idx) + 1;
    }
}
