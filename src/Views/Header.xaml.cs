/*
 * Title-bar user control that holds no window logic. Dragging its target area or clicking minimize
 * or close each raises a matching event for the hosting window to handle, and nothing happens when
 * no handler is attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalsaTor.Views
{
    /// <summary>
    /// Interaction logic for Header.xaml
    /// </summary>

    public partial class Header : UserControl
    {
        public event EventHandler Close;
        public event EventHandler Minimize;
        public event EventHandler Drag;

        public Header()
        {
            InitializeComponent();
        }

        private void dragTarget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Checked for null because raising an event with no subscribers would throw.
            if (Drag != null)
            {
                Drag(this, EventArgs.Empty);
            }
        }

        private void minimize_Click(object sender, RoutedEventArgs e)
        {
            if (Minimize != null)
            {
                Minimize(this, EventArgs.Empty);
            }
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            if (Close != null)
            {
                Close(this, EventArgs.Empty);
            }
        }
    }
}
