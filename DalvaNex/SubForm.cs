using System;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
    /// <summary>
    /// Base of the program's tool windows (calculation forms, collection grids, legends). Beyond
    /// Form it makes the unit fields bound through a nested member follow their source, keeps the
    /// formatting its bindings were made with, which Mono drops, and shows its custom date pickers.
    /// </summary>
    public class SubForm : Form
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.FollowNestedBindings();
            this.EnableFormatting();
            this.ShowCustomDates();
        }
    }
}
