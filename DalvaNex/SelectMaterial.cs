/*
 * Shows the materials of a subgrid in a three-column list for the user to pick one. Setting
 * MaterialDiameter fills the list and preselects that material, and SelectedMaterial reads the
 * choice back from the selected row's Tag. OK with no row selected shows a message and keeps the
 * dialog open, and a double click takes the same path as OK.
 */
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Lets the user pick a material of a subgrid. Setting MaterialDiameter fills the list with
    /// the materials of its subgrid and selects it.
    /// </summary>
    public class SelectMaterial : Form
    {
        /// <summary>
        /// HideSelection is off so the preselected row stays highlighted while the list is not
        /// focused, and MultiSelect is off so at most one row can be selected.
        /// </summary>
        private readonly ListView materialsListView = new ListView
        {
            View = View.Details,
            FullRowSelect = true,
            MultiSelect = false,
            HideSelection = false,
            Height = 260
        };

        public SelectMaterial()
        {
            DialogLayout.Dialog(this, "Select material", 420, 330);
            Length.eLengthUnit unit = ViewOptions.Instance.DiameterUnits;
            materialsListView.Columns.Add("Material", 200);
            // The unit in this header is read once, when the dialog is built, while the diameters
            // are converted with the unit read again each time the list is filled.
            materialsListView.Columns.Add(string.Format("Diameter ({0})", Length.UnitString(unit)), 100, HorizontalAlignment.Right);
            materialsListView.Columns.Add("Family", 90);
            TableLayoutPanel table = DialogLayout.Table(this);
            DialogLayout.Row(table, null, materialsListView);
            Button okButton = DialogLayout.Button("OK", DialogResult.OK);
            DialogLayout.Buttons(this, okButton, DialogLayout.Button("Cancel", DialogResult.Cancel));
            okButton.Click += (s, e) =>
            {
                if (SelectedMaterial == null)
                {
                    MessageBox.Show(this, "Choose a material.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting DialogResult back to None stops the OK button's own DialogResult
                    // from closing the dialog.
                    DialogResult = DialogResult.None;
                }
            };
            // A double click on empty space with no row selected also reaches the "Choose a
            // material." message.
            materialsListView.DoubleClick += (s, e) => okButton.PerformClick();
        }

        /// <summary>
        /// This property is write-only; read the user's choice through SelectedMaterial.
        /// </summary>
        public MaterialDiameter MaterialDiameter
        {
            set
            {
                materialsListView.Items.Clear();
                // The list is cleared before the null check, so a null value leaves the dialog
                // empty.
                if (value == null) return;
                Length.eLengthUnit unit = ViewOptions.Instance.DiameterUnits;
                // With a parent, every material of that subgrid is listed; without one, only the
                // given material is listed.
                foreach (MaterialDiameter md in value.Parent != null ? value.Parent.materials : new System.Collections.Generic.List<MaterialDiameter> { value })
                {
                    // The Tag keeps the material object so that SelectedMaterial can return it.
                    // The diameter is shown with two decimals, for example 0.5 as "0.50".
                    ListViewItem item = new ListViewItem(new[] { md.name, md.diameter.GetValueInUnit(unit).ToString("F2"), md.FamilyName }) { Tag = md };
                    materialsListView.Items.Add(item);
                    if (md == value)
                    {
                        item.Selected = true;
                        item.Focused = true;
                    }
                }
            }
        }

        public MaterialDiameter SelectedMaterial
        {
            // Returns null when nothing is selected. Because MultiSelect is off, index 0 is the
            // only selected row.
            get { return materialsListView.SelectedItems.Count > 0 ? (MaterialDiameter)materialsListView.SelectedItems[0].Tag : null; }
        }
    }
}
