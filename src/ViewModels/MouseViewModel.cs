/*
 * Backs the mouse settings page with a pending value for disabling the touchpad, or touchpad and
 * pointstick, while a USB mouse is attached, written to TPSettings only when Save runs. A change
 * to that value enables Save and Cancel through a registered property-change handler. Save pushes
 * a differing value to TPSettings and applies it, Cancel restores the stored value, and both then
 * disable the two buttons again. The constructor picks which wording of the option to show from
 * the device flags. A separate command opens the system mouse control panel.
 */
using Torritix.Framework.Library.ViewModels;
using Torritix.Framework.Library.Utility;
using TPSettingsNS;
using Torritix.Framework.Library.Domain;
using System.Diagnostics;
using DalsaTor.Domain;
using Torritix.Framework.Library.Commands;

namespace DalsaTor.ViewModels
{
    public class MouseViewModel : ViewModel
    {

        #region Properties

        #region Commands

        private DelegateCommand _launchMouseControlPanelCommand;
        public DelegateCommand LaunchMouseControlPanelCommand
        {
            get
            {
                if (_launchMouseControlPanelCommand == null)
                {
                    // Created on first read and then reused, so every binding gets the same
                    // command instance.
                    _launchMouseControlPanelCommand = new DelegateCommand( LaunchMouseControlPanel);
                }
                return _launchMouseControlPanelCommand;
            }
        }

        #endregion

        private bool _isTouchpadOn;
        public bool IsTouchpadOn
        {
            get { return _isTouchpadOn; }
            set 
            { 
                _isTouchpadOn = value;
                RaisePropertyChanged(() => this.IsTouchpadOn);
            }
        }

        private bool _isDisableTouchpadPointstickWithUsbMouseOn;
        /// <summary>
        /// Pending value edited by the view. It matches TPSettings.bDisableForUSB until the user
        /// changes it, and Save or Cancel bring the two back in line.
        /// </summary>
        public bool IsDisableTouchpadPointstickWithUSBMouseOn
        {
            get { return _isDisableTouchpadPointstickWithUsbMouseOn; }
            set
            {
                _isDisableTouchpadPointstickWithUsbMouseOn = value;
                RaisePropertyChanged(() => this.IsDisableTouchpadPointstickWithUSBMouseOn);
            }
        }

        /// <summary>
        /// This flag and ShowDisableTouchpadWithUSBMouse are never both true. With a stick the
        /// touchpad-and-pointstick wording is shown, without one the touchpad-only wording. Neither
        /// is shown unless bVeltafenDevice is set. Both edit the same pending value.
        /// </summary>
        private bool _showDisableTouchpadPointstickWithUSBMouse;
        public bool ShowDisableTouchpadPointstickWithUSBMouse
        {
            get { return _showDisableTouchpadPointstickWithUSBMouse; }
            set 
            {
                _showDisableTouchpadPointstickWithUSBMouse = value;
                RaisePropertyChanged(() => this.ShowDisableTouchpadPointstickWithUSBMouse);
            }
        }

        private bool _showDisableTouchpadWithUSBMouse;
        public bool ShowDisableTouchpadWithUSBMouse
        {
            get { return _showDisableTouchpadWithUSBMouse; }
            set
            {
                _showDisableTouchpadWithUSBMouse = value;
                RaisePropertyChanged(() => this.ShowDisableTouchpadWithUSBMouse);
            }
        }

        private DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new DelegateCommand(Save);
                }
                return _saveCommand;
            }
        }

        private DelegateCommand _cancelCommand;
        public DelegateCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new DelegateCommand(Cancel);
                }
                return _cancelCommand;
            }
        }

        private bool _isSaveEnabled;
        /// <summary>
        /// Set true by any change to the pending value and false after Save or Cancel.
        /// </summary>
        public bool IsSaveEnabled
        {
            get { return _isSaveEnabled; }
            set
            {
                _isSaveEnabled = value;
                RaisePropertyChanged(() => this.IsSaveEnabled);
            }
        }

        private bool _isCancelEnabled;
        public bool IsCancelEnabled
        {
            get { return _isCancelEnabled; }
            set
            {
                _isCancelEnabled = value;
                RaisePropertyChanged(() => this.IsCancelEnabled);
            }
        }

        #endregion

        private void Save()
        {
            // Writing and applying happen only when the pending value differs, so saving an
            // unchanged value touches no settings.
            if (IsDisableTouchpadPointstickWithUSBMouseOn != TPSettings.bDisableForUSB)
            {
                TPSettings.bDisableForUSB = IsDisableTouchpadPointstickWithUSBMouseOn;
                // SetDisabledForUSB takes no argument, so the flag is assigned before it is
                // called.
                TPSettings.SetDisabledForUSB();
            }
            IsSaveEnabled = false;
            IsCancelEnabled = false;
        }

        private void Cancel()
        {
            if (IsDisableTouchpadPointstickWithUSBMouseOn != TPSettings.bDisableForUSB)
            {
                // This assignment raises the change handler, which re-enables both buttons, so the
                // two lines below must stay after it to turn them off again.
                IsDisableTouchpadPointstickWithUSBMouseOn = TPSettings.bDisableForUSB;
            }
            IsSaveEnabled = false;
            IsCancelEnabled = false;
        }

        public MouseViewModel()
        {
            ShowDisableTouchpadPointstickWithUSBMouse = TPSettings.bVeltafenDevice && TPSettings.bHasStick;
            ShowDisableTouchpadWithUSBMouse = TPSettings.bVeltafenDevice && !TPSettings.bHasStick;
            
            // Loaded before the handlers are registered, so this initial value does not enable
            // Save or Cancel.
            IsDisableTouchpadPointstickWithUSBMouseOn = TPSettings.bDisableForUSB;
          
            // Maps each named property to a callback that runs when that property raises
            // PropertyChanged.
            var handler = new PropertyChangedHandler(this);
            handler.RegisterHandler(() => IsDisableTouchpadPointstickWithUSBMouseOn, OnIsDisableTouchpadPointstickWithUSBMouseOnChanged);
            handler.RegisterHandler(() => IsTouchpadOn, OnIsTouchpadOnChanged);
        }

        private void OnIsTouchpadOnChanged(object obj)
        {
        }

        private void OnIsDisableTouchpadPointstickWithUSBMouseOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
        }

        private void LaunchMouseControlPanel()
        {
            ProcessStartInfo proc = new ProcessStartInfo();
            proc.UseShellExecute = true;
            proc.FileName = "rundll32.exe";
            proc.Verb = "open";
            // Runs the control panel item main.cpl through rundll32, which opens the system mouse
            // properties dialog at its first tab.
            proc.Arguments = " shell32.dll,Control_RunDLL main.cpl,,0";

            Process.Start(proc);
        }
    }
}
