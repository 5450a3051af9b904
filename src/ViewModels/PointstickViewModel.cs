using System;
using System.Windows;
using Torritix.Framework.Library.Domain;
using Torritix.Framework.Library.ViewModels;
using DalsaTor.Domain;
using DalsaTor.PointstickViews;

namespace DalsaTor.ViewModels
{
    /// <summary>
    /// View model of the pointstick page, whose one view is the buttons view.
    /// </summary>
    public class PointstickViewModel : ViewModel
    {
        /// <summary>
        /// Raised to slide a sub-page into view; the pointstick has none yet.
        /// </summary>
#pragma warning disable CS0067
        public event EventHandler<EventArgs<TransitionEventArgs>> TransitionSubScreen;
#pragma warning restore CS0067

        public FrameworkElement CurrentView { get; set; }

        public PointstickViewModel()
        {
            CurrentView = new ButtonsView() { DataContext = this };
        }
    }
}
