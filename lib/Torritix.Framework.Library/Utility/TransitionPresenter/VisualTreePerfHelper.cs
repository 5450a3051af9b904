using System.Windows;

namespace Torritix.Framework.Library.Utility.TransitionPresenter
{
    /// <summary>
    /// Hands a page to its presenter. The view models create each page once and keep it, so the
    /// cached visual is the page itself, laid out by the presenter once it is shown.
    /// </summary>
    public class VisualTreePerfHelper
    {
        public VisualTreePerfHelper(FrameworkElement presenter)
        {
        }

        public object CacheVisual(FrameworkElement view)
        {
            return view;
        }
    }
}
