/*
 * Lets the user pick a target subgrid and check others, then on Join merges each checked subgrid
 * into the target through SubGrid.Join, passing the two name-matching options and the log. Both
 * lists are filled on Load from _grid, so _grid must be set before the form is shown. If the
 * active subgrid was one of those joined, the target becomes active; then the grid's bounds are
 * reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Joins subgrids into one: the checked subgrids move their objects and definitions into the
    /// chosen target (SubGrid.Join) and leave the grid. _grid and _log are set by the caller;
    /// _log may be null.
    /// </summary>
    public class JoinSubGrids : Form
    {
        public Grid _grid;
        public StreamWriter _log;

        private readonly ComboBox targetComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NomPresId" };
        private readonly CheckedListBox sourcesListBox = new CheckedListBox { CheckOnClick = true, Height = 180, DisplayMember = "NomPresId" };
        private readonly CheckBox byNameCheckBox = new CheckBox { Text = "Match definitions (materials, profiles ...) by name", AutoSize = true, Checked = true };
        private readonly CheckBox ignoreCaseCheckBox = new CheckBox { Text = "Ignore case in names", AutoSize = true, Checked = true };

        public JoinSubGrids()
        {
            DialogLayout.Dialog(this, "Join subgrids", 420, 340);
            TableLayoutPanel table = DialogLayout.Table(this);
            DialogLayout.Row(table, "Join into", targetComboBox);
            DialogLayout.Row(table, "Subgrids to join", sourcesListBox);
            DialogLayout.Row(table, null, byNameCheckBox);
            DialogLayout.Row(table, null, ignoreCaseCheckBox);
            Button okButton = DialogLayout.Button("Join", DialogResult.OK);
            DialogLayout.Buttons(this, okButton, DialogLayout.Button("Cancel", DialogResult.Cancel));
            okButton.Click += okButton_Click;
            // Subgrids of one pressure level share a name, so the municipality is shown with it.
            ListControlConvertEventHandler format = (s, e) =>
            {
                SubGrid subGrid = (SubGrid)e.ListItem;
                e.Value = string.IsNullOrEmpty(subGrid.Municipality) ? subGrid.NomPresId : subGrid.NomPresId + " (" + subGrid.Municipality + ")";
            };
            targetComboBox.FormattingEnabled = true;
            targetComboBox.Format += format;
            sourcesListBox.FormattingEnabled = true;
            sourcesListBox.Format += format;
            // The lists are filled here rather than in the constructor because _grid is assigned
            // only after the form is constructed.
            Load += (s, e) =>
            {
                targetComboBox.Items.AddRange(_grid.SubGrids.ToArray());
                sourcesListBox.Items.AddRange(_grid.SubGrids.ToArray());
                targetComboBox.SelectedItem = _grid.ActiveSubGrid;
            };
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            SubGrid target = targetComboBox.SelectedItem as SubGrid;
            // The target is filtered out of the checked items, so checking it as well never joins
            // it into itself; checking only the target leaves sources empty.
            SubGrid[] sources = sourcesListBox.CheckedItems.Cast<SubGrid>().Where(sg => sg != target).ToArray();
            if (target == null || sources.Length == 0)
            {
                MessageBox.Show(this, "Choose the subgrid to join into and at least one other subgrid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The Join button's DialogResult of OK would close the dialog; setting None keeps
                // it open so the user can correct the choice.
                DialogResult = DialogResult.None;
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // This is read before joining, because the joined subgrids leave the grid;
                // afterwards ActiveSubGrid would point to a subgrid that is gone.
                bool activeJoined = sources.Contains(_grid.ActiveSubGrid);
                foreach (SubGrid source in sources)
                {
                    target.Join(source, byNameCheckBox.Checked, ignoreCaseCheckBox.Checked, _log);
                }
                if (activeJoined)
                {
                    _grid.ActiveSubGrid = target;
                }
                _grid.ResetBounds();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
