/*
 * Code-behind for a XAML-defined animation whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace DalsaTor.Animations
{
    public partial class TappingSpeed : Animation
    {
        public TappingSpeed()
        {
            InitializeComponent();
        }
    }
}
