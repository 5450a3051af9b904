using System.Windows;

namespace DalsaTor.Domain
{
    /// <summary>
    /// The page to slide in, and whether it comes from the left.
    /// </summary>
    public class TransitionEventArgs
    {
        public bool LeftToRight { get; set; }
        public FrameworkElement View { get; set; }
    }
}
