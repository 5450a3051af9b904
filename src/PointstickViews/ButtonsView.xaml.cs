/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;
using DalsaTor.ViewModels;

namespace DalsaTor.PointstickViews
{
   public partial class ButtonsView : UserControl
    {
        public ButtonsView()
        {
            InitializeComponent();
        }
    }
}
