using DalsaTor.ViewModels;

namespace DalsaTor.Devices
{
    /// <summary>
    /// The device pages' shared state.
    /// </summary>
    public static class Devices
    {
        /// <summary>
        /// The mouse page's view model; TouchpadViewModel mirrors the touchpad switch into it.
        /// </summary>
        public static MouseViewModel mouseViewDataContext;
    }
}
