using System.Collections;
using System.Linq;

namespace DalvaNex.GridViewForms
{
    /// <summary>
    /// The materials (material and diameter combinations) of a subgrid. A material in use by a
    /// pipeline of the subgrid is not deleted.
    /// </summary>
    public class MaterialGridView : CollectionGridView
    {
        public MaterialGridView()
        {
            Text = "Materials";
            Length.eLengthUnit unit = ViewOptions.Instance.DiameterUnits;
            string unitText = Length.UnitString(unit);
            AddTextColumn("Name", o => ((MaterialDiameter)o).name, (o, v) => ((MaterialDiameter)o).name = (string)v);
            AddTextColumn("Family", o => ((MaterialDiameter)o).FamilyName);
            AddNumberColumn("Inside diameter (" + unitText + ")", o => ((MaterialDiameter)o).insideDiameter.GetValueInUnit(unit),
                            (o, v) => ((MaterialDiameter)o).insideDiameter.SetValueInUnit(v, unit));
            AddNumberColumn("Outside diameter (" + unitText + ")", o => ((MaterialDiameter)o).outsideDiameter.GetValueInUnit(unit),
                            (o, v) => ((MaterialDiameter)o).outsideDiameter.SetValueInUnit(v, unit));
            AddNumberColumn("Roughness (mm)", o => ((MaterialDiameter)o).roughness.GetValueInUnit(Length.eLengthUnit.mm),
                            (o, v) => ((MaterialDiameter)o).roughness.SetValueInUnit(v, Length.eLengthUnit.mm), "F4");
            AddBoolColumn("For design", o => ((MaterialDiameter)o).ForDesign, (o, v) => ((MaterialDiameter)o).ForDesign = v);
        }

        protected override IList ListOf(SubGrid subGrid)
        {
            return subGrid.materials;
        }

        /// <summary>
        /// A new material joins the family of the chosen row, or of the first material, or a new
        /// family when the subgrid has none.
        /// </summary>
        protected override object NewItem()
        {
            MaterialDiameter like = dataGridView.CurrentRow?.Tag as MaterialDiameter ?? SelectedSubGrid.materials.FirstOrDefault();
            MaterialFamily family = like?.materialFamily ?? new MaterialFamily { name = "New family" };
            return new MaterialDiameter { name = "New material", materialFamily = family };
        }

        protected override string CannotDelete(object item)
        {
            return SelectedSubGrid.Pipelines.Exists(p => p.material == item)
                ? string.Format("{0} is used by pipelines and is kept.", ((MaterialDiameter)item).name)
                : null;
        }
    }
}
