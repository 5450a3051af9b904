/*
 * Checks MouseViewModel's pending-change flow for the disable-with-USB-mouse option against the
 * static TPSettings.bDisableForUSB. The first two tests set that shared field before building a
 * view model, so their outcome does not rest on what an earlier test left there.
 */
using DalsaTor.ViewModels;
using TPSettingsNS;
using Xunit;

namespace DalsaTor.Tests
{
    /// <summary>
    /// The mouse page's disable-with-USB-mouse option, held pending until Save or Cancel.
    /// </summary>
    public class MouseViewModelTests
    {
        [Fact]
        public void ToggleEnablesSaveAndCancel_SaveStoresTheValueAndDisablesBoth()
        {
            TPSettings.bDisableForUSB = false;
            var mouse = new MouseViewModel();
            Assert.False(mouse.IsSaveEnabled);

            mouse.IsDisableTouchpadPointstickWithUSBMouseOn = true;
            Assert.True(mouse.IsSaveEnabled);
            Assert.True(mouse.IsCancelEnabled);

            Assert.True(mouse.SaveCommand.CanExecute(null));
            mouse.SaveCommand.Execute(null);
            // Saving writes the pending value through to the static setting.
            Assert.True(TPSettings.bDisableForUSB);
            Assert.False(mouse.IsSaveEnabled);
            Assert.False(mouse.IsCancelEnabled);
        }

        [Fact]
        public void CancelRestoresTheStoredValue()
        {
            TPSettings.bDisableForUSB = true;
            var mouse = new MouseViewModel();

            mouse.IsDisableTouchpadPointstickWithUSBMouseOn = false;
            mouse.CancelCommand.Execute(null);

            // Cancel puts back the stored true, not the last toggled false.
            Assert.True(mouse.IsDisableTouchpadPointstickWithUSBMouseOn);
            Assert.True(TPSettings.bDisableForUSB);
            Assert.False(mouse.IsSaveEnabled);
            Assert.False(mouse.IsCancelEnabled);
        }

        [Fact]
        public void AChangeOfAnotherPropertyCallsOnlyThatPropertysHandler()
        {
            var mouse = new MouseViewModel();

            // Changing an unrelated property must not mark the page as having pending changes.
            mouse.IsTouchpadOn = true;

            Assert.False(mouse.IsSaveEnabled);
            Assert.False(mouse.IsCancelEnabled);
        }
    }
}
