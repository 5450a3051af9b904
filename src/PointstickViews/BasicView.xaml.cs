/*
 * Shows sub-screens of a PointstickViewModel inside the XAML-declared _transition presenter. When
 * DataContext changes, it subscribes to the model's TransitionSubScreen event and shows the
 * current view. Each event slides the new view in. Every view passes through
 * VisualTreePerfHelper.CacheVisual before it becomes content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DalsaTor.Domain;
using DalsaTor.ViewModels;
using Torritix.Framework.Library.Domain;
using Torritix.Framework.Library.Utility.TransitionPresenter;

namespace DalsaTor.PointstickViews
{
    public partial class  BasicView 
    {
        private PointstickViewModel _basicViewModel;
        private readonly VisualTreePerfHelper _pageLoader;
        /// <summary>
        /// One 400 ms slide is shared by all switches, and only its start point changes per event.
        /// </summary>
        private readonly TranslateTransition _translateTransition = new TranslateTransition
            {
                Duration = new Duration(TimeSpan.FromMilliseconds(400))
            };

        public BasicView()
        {
            InitializeComponent();
            // _transition is created by InitializeComponent, so the helper must be built after
            // that call.
            _pageLoader = new VisualTreePerfHelper(_transition);
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if DataContext is set to another type. The previous model is
            // detached first, and a null DataContext leaves nothing subscribed.
            if (_basicViewModel != null)
                _basicViewModel.TransitionSubScreen -= OnTransitionSubScreen;
            _basicViewModel = (PointstickViewModel) DataContext;
            if (_basicViewModel == null)
                return;
            _basicViewModel.TransitionSubScreen += OnTransitionSubScreen;
            // The model's current view is shown at once, so the presenter has content before any
            // event fires.
            _transition.Content = _pageLoader.CacheVisual(_basicViewModel.CurrentView);
        }

        private void OnTransitionSubScreen(object sender, EventArgs<TransitionEventArgs> e)
        {
            // LeftToRight true gives (-1, 0) and false gives (1, 0), so the flag flips the entry
            // side.
            _translateTransition.StartPoint = e.Data.LeftToRight ? new Point(-1, 0) : new Point(1, 0);
            // The transition is set before the content so that this content change uses the slide.
            _transition.Transition = _translateTransition;
            _transition.Content = _pageLoader.CacheVisual(e.Data.View);
        }
    }
}
