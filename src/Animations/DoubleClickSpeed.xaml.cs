/*
 * The double-click-speed illustration, whose layers are built in XAML.
 */
namespace DalsaTor.Animations
{
    public partial class DoubleClickSpeed : Animation
    {
        public DoubleClickSpeed()
        {
            InitializeComponent();
        }
    }
}
