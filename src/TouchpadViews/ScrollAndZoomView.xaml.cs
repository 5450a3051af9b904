/*
 * Code-behind that only loads the XAML layout of this page.
 */
using System.Windows.Controls;

namespace DalsaTor.TouchpadViews
{
    public partial class ScrollAndZoomView : UserControl
    {
        public ScrollAndZoomView()
        {
            InitializeComponent();
        }
    }
}
