using System.Windows.Controls;

namespace DalsaTor.Controls
{
    /// <summary>
    /// A button drawn by its content; the header's art is not here, so it shows plain content.
    /// </summary>
    public class ImageButton : Button
    {
    }
}
