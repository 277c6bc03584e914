using System.Windows.Forms;

namespace DalvaNex.GridViewForms {
  // Second declarations of three fields, moved here from AssetsForm.cs;
  // AssetsForm.BindingsAndSearch.cs holds the copies with their initial values, which are the
  // ones built. This file stays out of the build.
  public partial class AssetsForm : Form {
    private DataGridViewCellStyle decimalStyle;
    private ViewOptions viewOptions;
    private bool _insideSelection;
  }
}
