/*
 * Hosts the touchpad view model's current page in a transition presenter and slides in each page
 * the view model announces. When the data context changes, it unsubscribes from the old view
 * model, subscribes to the new one and shows that model's CurrentView. That first page appears
 * without animation, because no Transition is set until the first announcement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DalsaTor.Domain;
using DalsaTor.ViewModels;
using Torritix.Framework.Library.Domain;
using Torritix.Framework.Library.Utility.TransitionPresenter;

namespace DalsaTor.TouchpadViews
{
    /// <summary>
    /// The touchpad's tabs and buttons around its current page, which slides in from the side the
    /// view model names.
    /// </summary>
    public partial class TouchpadView : UserControl
    {
        private readonly VisualTreePerfHelper _pageLoader;
        private readonly TranslateTransition _slide = new TranslateTransition { Duration = new Duration(TimeSpan.FromMilliseconds(400)) };

        public TouchpadView()
        {
            InitializeComponent();
            // _transition comes from the XAML, so this line must follow InitializeComponent.
            _pageLoader = new VisualTreePerfHelper(_transition);
            DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is TouchpadViewModel oldViewModel)
                    oldViewModel.TransitionSubScreen -= OnTransitionSubScreen;
                var viewModel = (TouchpadViewModel)DataContext;
                if (viewModel == null)
                    return;
                viewModel.TransitionSubScreen += OnTransitionSubScreen;
                _transition.Content = _pageLoader.CacheVisual(viewModel.CurrentView);
            };
        }

        private void OnTransitionSubScreen(object sender, EventArgs<TransitionEventArgs> e)
        {
            // LeftToRight gives (-1, 0), so the page enters from one presenter width to the left;
            // otherwise (1, 0) brings it in from the right.
            _slide.StartPoint = new Point(e.Data.LeftToRight ? -1 : 1, 0);
            _transition.Transition = _slide;
            _transition.Content = _pageLoader.CacheVisual(e.Data.View);
        }
    }
}
