using System.Windows.Controls;

namespace DalsaTor.Animations
{
    /// <summary>
    /// Base of the animated illustrations, each a set of named layer canvases.
    /// </summary>
    public class Animation : UserControl
    {
    }
}
