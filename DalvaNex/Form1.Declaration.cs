namespace DalvaNex
{
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
    }
}
