using System.Collections;
using System.Windows.Forms;
using DalvaNex.DetailForms;

namespace DalvaNex.GridViewForms
{
    /// <summary>
    /// The flow profiles of a subgrid; a double click opens the profile's values. A profile in
    /// use by a profile consumer of the subgrid is not deleted.
    /// </summary>
    public class ProfileGridView : CollectionGridView
    {
        public ProfileGridView()
        {
            Text = "Flow profiles";
            AddTextColumn("Name", o => ((Profile)o).name, (o, v) => ((Profile)o).name = (string)v);
            AddBoolColumn("By days", o => ((Profile)o).UseDays, (o, v) => ((Profile)o).UseDays = v);
            AddNumberColumn("Hours", o => ((Profile)o).HourCount, null, "F0");
        }

        protected override IList ListOf(SubGrid subGrid)
        {
            return subGrid.DebietProfiles;
        }

        protected override object NewItem()
        {
            return new DebietProfile { Parent = SelectedSubGrid, name = "New profile" };
        }

        protected override string CannotDelete(object item)
        {
            return SelectedSubGrid.ProfileConsumers.Exists(pc => pc.Profile == item)
                ? string.Format("{0} is used by profile consumers and is kept.", ((Profile)item).name)
                : null;
        }

        protected override void EditItem(object item)
        {
            using (ProfileDetail detail = new ProfileDetail { Owner = this, Item = (Profile)item })
            {
                detail.ShowDialog();
            }
            RefreshRows();
        }
    }
}
