using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.DetailForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editing an object on the map through its detail dialog.
    /// </summary>
    public class FormsEditTests
    {
        /// <summary>
        /// The properties dialog of a supplier placed without an EAN closes on Cancel: Mono
        /// checked the empty EAN field on closing, though it never had the focus, and kept the
        /// dialog open.
        /// </summary>
        [Fact]
        public void SupplierDialogWithoutEanClosesOnCancel()
        {
            var subGrid = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            new Grid().Add(subGrid);
            var supplier = new ProfileConsumer(10000) { Parent = subGrid };
            supplier.syc.m3y = -2000;

            using (var owner = new Form())
            using (SupplierDetail detail = SupplierDetail.GetInstance(supplier, owner))
            {
                detail.Show();
                ((Button)detail.Controls.Find("buttonCancel", true).Single()).PerformClick();
                Assert.False(detail.Visible);
            }
        }
    }
}
