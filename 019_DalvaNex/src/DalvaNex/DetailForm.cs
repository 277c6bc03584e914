using System;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
    /// <summary>
    /// Base of the dialogs that edit one object or one set of settings. Beyond Form it only
    /// makes the unit fields bound through a nested member follow their source.
    /// </summary>
    public class DetailForm : Form
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.FollowNestedBindings();
        }
    }
}
