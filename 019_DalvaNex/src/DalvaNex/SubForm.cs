using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Base of the program's tool windows (calculation forms, collection grids, legends). The
    /// forms use only what Form offers.
    /// </summary>
    public class SubForm : Form
    {
    }
}
