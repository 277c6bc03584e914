using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Base of the dialogs that edit one object or one set of settings. The dialogs use only
    /// what Form offers.
    /// </summary>
    public class DetailForm : Form
    {
    }
}
