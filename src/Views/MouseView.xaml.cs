using System.Windows.Controls;

namespace DalsaTor.Views
{
    public partial class MouseView : UserControl
    {
        public MouseView()
        {
            InitializeComponent();
        }
    }
}
