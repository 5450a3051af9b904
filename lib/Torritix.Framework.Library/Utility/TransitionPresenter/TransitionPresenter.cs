using System.Windows;
using System.Windows.Controls;

namespace Torritix.Framework.Library.Utility.TransitionPresenter
{
    /// <summary>
    /// Shows its Content and, once a Transition is set, plays it on each new content.
    /// </summary>
    public class TransitionPresenter : ContentControl
    {
        public TranslateTransition Transition { get; set; }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (Transition != null && newContent is UIElement view)
            {
                Transition.Play(this, view);
            }
        }
    }
}
