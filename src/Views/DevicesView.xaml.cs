/*
 * WPF user control code-behind whose content is declared in XAML markup.
 */
namespace DalsaTor.Views {
    
    /// <summary>
    /// DevicesView
    /// </summary>
    public partial class DevicesView : System.Windows.Controls.UserControl {
        
        public DevicesView() {
            // Builds the XAML-declared elements, which must exist before anything uses them.
            InitializeComponent();
        }
    }
}
