/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalsaTor.TouchpadViews
{
    public partial class TouchpadSensitivityTappingView : UserControl
    {
        public TouchpadSensitivityTappingView()
        {
            InitializeComponent();
        }
    }
}
