/*
 * Builds the mouse and touchpad pages, plus the pointstick page when the settings report a stick,
 * each once in the constructor with its own view model. The view model exposes the page being
 * shown as CurrentView. The three commands only swap CurrentView to a stored page, which raises
 * PropertyChanged for the binding. Pages are never rebuilt, so each keeps its state between
 * switches.
 */
using System.Windows;
using Torritix.Framework.Library.Commands;
using Torritix.Framework.Library.ViewModels;
using TPSettingsNS;
using DalsaTor.PointstickViews;
using DalsaTor.TouchpadViews;
using DalsaTor.Views;

namespace DalsaTor.ViewModels
{
    /// <summary>
    /// Creates the device pages with their view models and switches between them.
    /// </summary>
    public class DevicesViewModel : ViewModel
    {
        private readonly FrameworkElement _touchpadView;
        private readonly FrameworkElement _pointstickView;
        private readonly FrameworkElement _mouseView;

        private FrameworkElement _currentView;
        public FrameworkElement CurrentView
        {
            get { return _currentView; }
            set
            {
                _currentView = value;
                RaisePropertyChanged(() => this.CurrentView);
            }
        }

        /// <summary>
        /// Read once from TPSettings.bHasStick during construction, so it holds whatever TPSettings
        /// contains at that moment.
        /// </summary>
        public bool HasStick { get; private set; }

        private DelegateCommand _showTouchpadCommand;
        public DelegateCommand ShowTouchpadCommand
        {
            get
            {
                if (_showTouchpadCommand == null)
                {
                    // Each command is created on first access and then reused, so a binding always
                    // gets the same instance.
                    _showTouchpadCommand = new DelegateCommand(() => CurrentView = _touchpadView);
                }
                return _showTouchpadCommand;
            }
        }

        private DelegateCommand _showPointstickCommand;
        public DelegateCommand ShowPointstickCommand
        {
            get
            {
                if (_showPointstickCommand == null)
                {
                    // Without a pointstick _pointstickView is null, and this command sets
                    // CurrentView to null.
                    _showPointstickCommand = new DelegateCommand(() => CurrentView = _pointstickView);
                }
                return _showPointstickCommand;
            }
        }

        private DelegateCommand _showMouseCommand;
        public DelegateCommand ShowMouseCommand
        {
            get
            {
                if (_showMouseCommand == null)
                {
                    _showMouseCommand = new DelegateCommand(() => CurrentView = _mouseView);
                }
                return _showMouseCommand;
            }
        }

        /// <summary>
        /// The mouse view model comes first: the touchpad view model mirrors its switch into it
        /// from its constructor on.
        /// </summary>
        public DevicesViewModel()
        {
            Devices.Devices.mouseViewDataContext = new MouseViewModel();
            _mouseView = new MouseView() { DataContext = Devices.Devices.mouseViewDataContext };
            _touchpadView = new TouchpadView() { DataContext = new TouchpadViewModel() };
            HasStick = TPSettings.bHasStick;
            if (HasStick)
            {
                _pointstickView = new BasicView() { DataContext = new PointstickViewModel() };
            }

            // The touchpad page is shown first. PropertyChanged fires here before any binding can
            // have subscribed.
            CurrentView = _touchpadView;
        }
    }
}
