using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Torritix.Framework.Library.Utility.TransitionPresenter
{
    /// <summary>
    /// Slides the new content in from StartPoint, a fraction of the presenter's size: (-1, 0)
    /// starts one width to the left, (1, 0) one width to the right.
    /// </summary>
    public class TranslateTransition
    {
        public Duration Duration { get; set; }

        public Point StartPoint { get; set; }

        public void Play(FrameworkElement presenter, UIElement view)
        {
            var translate = new TranslateTransform();
            view.RenderTransform = translate;
            translate.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(StartPoint.X * presenter.ActualWidth, 0, Duration));
            translate.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(StartPoint.Y * presenter.ActualHeight, 0, Duration));
        }
    }
}
