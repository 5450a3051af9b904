using System.Windows;

namespace Torritix.Framework.Library.Utility.TransitionPresenter
{
    /// <summary>
    /// Hands a page to its presenter already measured and arranged at the presenter's size, so
    /// that the first frame of a transition shows it laid out.
    /// </summary>
    public class VisualTreePerfHelper
    {
        private readonly FrameworkElement _presenter;

        public VisualTreePerfHelper(FrameworkElement presenter)
        {
            _presenter = presenter;
        }

        public object CacheVisual(FrameworkElement view)
        {
            view.Measure(_presenter.RenderSize);
            view.Arrange(new Rect(_presenter.RenderSize));
            return view;
        }
    }
}
