using System.Windows;
using System.Windows.Media;

namespace irenewpf.ViewModel
{
    /// <summary>
    /// One colour band of a legend with its label, placed by LegendViewModel.
    /// </summary>
    public class RectItem
    {
        public SolidColorBrush Fill { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public Thickness Margin { get; set; }

        public string TextValue { get; set; }
    }
}
