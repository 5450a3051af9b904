/*
 * Backs the touchpad settings window: it copies values from TPSettingsNS.TPSettings into bindable
 * properties, shows them through seven views that all use this instance as DataContext, and writes
 * edits back on Save. m_CurrentPageView names the visible page, and Save, Cancel and Default touch
 * only that page's fields. Navigation commands set the new page, call Cancel to reload it from
 * stored settings, then raise TransitionSubScreen with the view to show. Change handlers
 * registered at the end of the constructor enable Save and Cancel, and a WMI registry watcher
 * reloads the PTP switch when it changes outside the window.
 */
namespace DalsaTor.ViewModels
{
    using Torritix.Framework.Library.Commands;
    using Torritix.Framework.Library.Domain;
    using Torritix.Framework.Library.Utility;
    using Localization = Torritix.Framework.Library.Utility.Localization;
    using Torritix.Framework.Library.ViewModels;
    using DalsaTor;
    using DalsaTor.Devices;
    using DalsaTor.Domain;
    using DalsaTor.TouchpadViews;
    using Microsoft.Win32;
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Management;
    using System.Security.Principal;
    using System.Windows;
    using System.IO;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using System.Globalization;
    using System.Windows.Media.Effects;

    /// <summary>
    /// RaisePropertyChanged comes from ViewModel. Most setters below store the value and raise the
    /// notification without comparing old and new, so assigning an unchanged value still notifies.
    /// DoubleClickSpeed is the only property here with an equality guard, and the auto-properties,
    /// CurrentView and UseNotifyPropertyChanged raise nothing at all.
    /// </summary>
    public class TouchpadViewModel : ViewModel
    {
        #region Events

        /// <summary>
        /// Raised by each navigation method that gets past its early-return check, carrying the
        /// view to show and a LeftToRight flag. The null-conditional call means navigation still
        /// updates its own state when nothing has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<TransitionEventArgs>> TransitionSubScreen;

        #endregion Events

        #region Properties

        /// <summary>
        /// Mirrors TouchpadSettings.bTouchGuardEnabled. Save writes it back only when the two
        /// differ and then calls SetTouchGuardEnable; Cancel and Default overwrite it from the
        /// stored and default objects.
        /// </summary>
        private bool _isPalmBlockerOn;

        /// <summary>
        /// Toggling it runs OnIsPalmBlockerOnChanged, which only marks the page edited; the switch
        /// is stored separately from the PalmBlocker value.
        /// </summary>
        public bool IsPalmBlockerOn
        {
            get
            {
                return _isPalmBlockerOn;
            }
            set
            {
                this._isPalmBlockerOn = value;
                RaisePropertyChanged(() => IsPalmBlockerOn);
            }
        }

        /// <summary>
        /// Not a notifying property: the constructor sets it once to the sensitivity view when the
        /// touchpad is on, else to the PTP view. Later page changes are announced through
        /// TransitionSubScreen, and none of the navigation methods update this property.
        /// </summary>
        public FrameworkElement CurrentView { get; set; }

        /// <summary>
        /// Top-level pages. The value in m_CurrentPageView picks the branch that Save, Cancel and
        /// Default run, so a setting belongs to exactly the page under which those three methods
        /// list it; SensitivityView also serves as the default branch.
        /// </summary>
        private enum WindowTabEnum
        {
            SensitivityView,
            ButtonsView,
            ScrollZoomView,
            GesturesView,
            PTPView
        }

        /// <summary>
        /// Sub-screens of the sensitivity and gestures pages. The navigation methods only compare
        /// these values to skip a transition to the screen already shown; Save, Cancel and Default
        /// never read them.
        /// </summary>
        private enum WindowSubTabEnum
        {
            SensitivityView,
            TappingView,
            GesturesView,
            MultiGesturesView
        }

        // Window UI Tab
        private WindowTabEnum m_CurrentPageView = WindowTabEnum.SensitivityView;

        /// <summary>
        /// Starts on SensitivityView, so BackToSensitivity does nothing until GoToTappingSettings
        /// has moved to the tapping screen.
        /// </summary>
        private WindowSubTabEnum m_CurrentSubTabSensitivityView = WindowSubTabEnum.SensitivityView;
        /// <summary>
        /// Starts on SensitivityView, a value the gestures navigation never assigns, so neither
        /// BackToGestures nor NavigateToMultiFingerGestures returns early on its first call.
        /// </summary>
        private WindowSubTabEnum m_CurrentSubTabGesturesView = WindowSubTabEnum.SensitivityView;

        /// <summary>
        /// Program paths picked in the file dialog but not yet saved, one per button or launch
        /// gesture. Save compares each with the stored path and copies it only if File.Exists
        /// confirms the file; an empty string means no pending choice, and Default clears all of
        /// them.
        /// </summary>
        private string m_strLeftButtonPath = "";
        private string m_strRightButtonPath = "";
        private string m_strMiddleButtonPath = "";
        private string m_str3FingerPressPath = "";
        private string m_str4FingerPressPath = "";

        /// <summary>
        /// One dialog shared by all five Run handlers. Each handler sets FileName and
        /// InitialDirectory before ShowDialog, so the folder and name shown come from that button's
        /// own paths rather than the last dialog use.
        /// </summary>
        private OpenFileDialog m_OpenFileDialog;

        /// <summary>
        /// Number of fixed entries in each click list, 6 after the constructor fills them. A
        /// seventh entry, at index 6, is the chosen program; every method that edits a click list
        /// keeps at most one such entry by comparing Count with this value before adding.
        /// </summary>
        private int m_nClickActionBaseCount;
        /// <summary>
        /// Backs UseNotifyPropertyChanged. While false, OnIsTouchpadOnChanged and
        /// OnIsTouchpadPTPOnChanged skip all their work, which lets code set one of the two
        /// switches without the other's handler flipping it back or enabling Save.
        /// </summary>
        private bool _bUseNotifyPropertyChanged = true;
        /// <summary>
        /// Count change notifications the code itself will cause while removing and adding list
        /// items. When the Run entry with Value 0 arrives while the count is above zero, the
        /// handler decrements it and returns without opening the file dialog; any pass that gets
        /// past that check resets the count to zero at its end.
        /// </summary>
        private uint m_nLeftButtonChangedRefCount;
        private uint m_nRightButtonChangedRefCount;
        private uint m_nMiddleButtonChangedRefCount;
        /// <summary>
        /// Set false by the registry watcher callback while it reloads the PTP state, so
        /// OnIsTouchpadPTPOnChanged does not enable Save and Cancel for a change made outside this
        /// window. It is true at every other time.
        /// </summary>
        private bool m_AllowSaveButtonChange = true;

        /// <summary>
        /// Fixed entry count of the three-finger launch list: 7 when IsWin10Later adds the extra
        /// entry, else 6. A chosen program, when present, is the single entry after these, so it
        /// sits at index 7 or 6.
        /// </summary>
        private int m_nLaunchAction3FBaseCount;
        /// <summary>
        /// Same as above for the four-finger list, which also has 7 or 6 fixed entries depending on
        /// IsWin10Later.
        /// </summary>
        private int m_nLaunchAction4FBaseCount;
        /// <summary>
        /// Counter of self-caused selection notifications for the quick-launch lists, incremented
        /// and consumed the same way as the per-button counters above.
        /// </summary>
        private uint m_nMultiFingerGestureQuickLaunchChangedRefCount;

        /// <summary>
        /// Null until SetRegWatchPTPTouchpadEnabled first finds the per-user key and builds a
        /// watcher; after that it always holds the most recently created one.
        /// </summary>
        private ManagementEventWatcher registryWatcherPTPTouchpadEnabled;

        /// <summary>
        /// Position of the last top tab shown: 0 PTP, 1 sensitivity, 2 buttons, 3 scroll and zoom,
        /// 4 gestures. A navigation sets LeftToRight when it comes from a higher index; going from
        /// gestures (4) to buttons (2) gives 4 &gt; 2, so true, while buttons to scroll gives 2
        /// &gt; 3, false.
        /// </summary>
        private int _currentTabIndex;
                
        /// <summary>
        /// Gets and sets the IsWin10Later property
        /// </summary>
        private bool _isWin10Later;
        /// <summary>
        /// Read once from TPSettings in the constructor. It picks the swipe button texts and
        /// whether both launch lists get their extra entry at index 5, which moves the Run entry
        /// and the chosen-program index up by one.
        /// </summary>
        public bool IsWin10Later
        {
            get
            {
                return _isWin10Later;
            }
            set
            {
                this._isWin10Later = value;
                RaisePropertyChanged(() => IsWin10Later);
            }
        }

        private bool _isWin8Later;
        /// <summary>
        /// Only consulted when IsWin10Later is false, to choose the Windows 8 swipe texts over the
        /// Windows 7 ones.
        /// </summary>
        public bool IsWin8Later
        {
            get
            {
                return _isWin8Later;
            }
            set
            {
                this._isWin8Later = value;
                RaisePropertyChanged(() => IsWin8Later);
            }
        }

        /// <summary>
        /// Gets and sets the UseNotifyPropertyChanged property
        /// </summary>
        public bool UseNotifyPropertyChanged
        {
            get
            {
                return this._bUseNotifyPropertyChanged;
            }
            // Plain field assignment with no notification. The PTP and touchpad handlers and
            // Cancel turn it off around assignments that must not start the paired handler, and
            // turn it back on straight after.
            set
            {
                this._bUseNotifyPropertyChanged = value;
            }
        }

        /// <summary>
        /// Finalizer: runs when the view model is collected and stops any running watcher through
        /// ClearRegWatchPTPTouchpadEnabled.
        /// </summary>
        ~TouchpadViewModel()
        {
            this.ClearRegWatchPTPTouchpadEnabled();
        }

        private DelegateCommand _launchPTPControlPanelCommand;

        /// <summary>
        /// Created on first access and cached, as every command property in this class is, so each
        /// binding gets the same DelegateCommand instance.
        /// </summary>
        public DelegateCommand LaunchPTPControlPanelCommand
        {
            get
            {
                if (this._launchPTPControlPanelCommand == null)
                {
                    this._launchPTPControlPanelCommand = new DelegateCommand(LaunchPTPControlPanel);
                }

                return this._launchPTPControlPanelCommand;
            }
        }

        private object _isGlidePointTabHighlightOn_NULL = null;
        /// <summary>
        /// Typed object so it can hold true, false or null. NavigateToSensitivity sets true,
        /// NavigateToPTP false, and the buttons, scroll and gestures pages null; its registered
        /// handler is empty, so only bindings react to it.
        /// </summary>
        public object IsGlidePointTabHighlightOn_NULL
        {
            get
            {
                return this._isGlidePointTabHighlightOn_NULL;
            }
            set
            {
                this._isGlidePointTabHighlightOn_NULL = value;
                RaisePropertyChanged(() => this.IsGlidePointTabHighlightOn_NULL);
            }
        }

        private object _isPTPTabHighlightOn = null;
        /// <summary>
        /// Set in the constructor to the opposite of the touchpad switch; none of the navigation
        /// methods change it afterwards.
        /// </summary>
        public object IsPTPTabHighlightOn
        {
            get
            {
                return this._isPTPTabHighlightOn;
            }
            set
            {
                this._isPTPTabHighlightOn = value;
                RaisePropertyChanged(() => this.IsPTPTabHighlightOn);
            }
        }

        private bool _isShowLegacySettingsOn = false;
        /// <summary>
        /// Its handler writes bShowLegacySettings and calls SetShowLegacySettingsEnable straight
        /// away, so this switch takes effect without Save and does not enable the Save button.
        /// </summary>
        public bool IsShowLegacySettingsOn
        {
            get
            {
                return _isShowLegacySettingsOn;
            }
            set
            {
                this._isShowLegacySettingsOn = value;
                RaisePropertyChanged(() => IsShowLegacySettingsOn);
            }
        }

        private bool _isTouchpadPTPOn = false;
        /// <summary>
        /// Mirrors bTouchpadPTPEnabled. Its handler turns IsTouchpadOn off when this becomes true,
        /// and OnIsTouchpadOnChanged does the reverse, so after a user edit with notifications on,
        /// at most one of the two is on.
        /// </summary>
        public bool IsTouchpadPTPOn
        {
            get
            {
                return _isTouchpadPTPOn;
            }
            set
            {
                this._isTouchpadPTPOn = value;
                RaisePropertyChanged(() => IsTouchpadPTPOn);
            }
        }

        private bool _isTouchpadPTPModeStatusOn = false;
        /// <summary>
        /// Derived, never edited directly: true when PTP is on, otherwise the inverse of
        /// IsTouchpadOn. PTP on gives true; PTP off with the touchpad on gives false; both off
        /// gives true. Save stores it as bTouchpadPTPModeStatusEnabled.
        /// </summary>
        public bool IsTouchpadPTPModeStatusOn
        {
            get
            {
                return _isTouchpadPTPModeStatusOn;
            }
            set
            {
                this._isTouchpadPTPModeStatusOn = value;
                RaisePropertyChanged(() => IsTouchpadPTPModeStatusOn);
            }
        }

        private bool _showGPLegacySettingOptions = false;
        /// <summary>
        /// Always assigned the current IsTouchpadPTPOn value, in the constructor, the watcher
        /// callback and both of Save's PTP paths.
        /// </summary>
        public bool ShowGPLegacySettingOptions
        {
            get
            {
                return _showGPLegacySettingOptions;
            }
            set
            {
                this._showGPLegacySettingOptions = value;
                RaisePropertyChanged(() => ShowGPLegacySettingOptions);
            }
        }

        private bool _isTouchpadOn = false;
        /// <summary>
        /// Also copied to Devices.mouseViewDataContext when one exists, before the notification.
        /// That copy happens even while UseNotifyPropertyChanged is false, since the flag only
        /// gates the handler, not this setter.
        /// </summary>
        public bool IsTouchpadOn
        {
            get
            {
                return _isTouchpadOn;
            }
            set
            {
                this._isTouchpadOn = value;

                if (Devices.mouseViewDataContext != null)
                {
                    Devices.mouseViewDataContext.IsTouchpadOn = this._isTouchpadOn;
                }

                RaisePropertyChanged(() => IsTouchpadOn);
            }
        }

        /// <summary>
        /// Saved through SetTapToClick on the sensitivity page when it differs from bTapsEnabled.
        /// </summary>
        private bool _isTapToClickOn = false;
        public bool IsTapToClickOn
        {
            get
            {
                return _isTapToClickOn;
            }
            set
            {
                this._isTapToClickOn = value;
                RaisePropertyChanged(() => IsTapToClickOn);
            }
        }

        /// <summary>
        /// Saved together with TappingSpeed in a single SetDragLock_TapSpeed call when either of
        /// the two differs.
        /// </summary>
        private bool _isTapDragLockOn;
        public bool IsTapDragLockOn
        {
            get
            {
                return _isTapDragLockOn;
            }
            set
            {
                this._isTapDragLockOn = value;
                RaisePropertyChanged(() => IsTapDragLockOn);
            }
        }

        /// <summary>
        /// Stored settings are ints while the slider value is a double. Save truncates with (int),
        /// so 3.7 is stored as 3, and it compares the double with the int, so any fractional value
        /// counts as a change.
        /// </summary>
        private double _tappingSpeed = 0;
        public double TappingSpeed
        {
            get
            {
                return _tappingSpeed;
            }
            set
            {
                this._tappingSpeed = value;
                RaisePropertyChanged(() => TappingSpeed);
            }
        }

        /// <summary>
        /// Saved through SetPointerSpeed on the sensitivity page, truncated to int like the other
        /// slider values.
        /// </summary>
        private double _pointerSpeed;
        public double PointerSpeed
        {
            get
            {
                return _pointerSpeed;
            }
            set
            {
                this._pointerSpeed = value;
                RaisePropertyChanged(() => PointerSpeed);
            }
        }

        /// <summary>
        /// Saved as nTouchPressure through SetTouchSensitivity on the sensitivity page.
        /// </summary>
        private double _touchPressure = 0;
        public double TouchPressure
        {
            get
            {
                return _touchPressure;
            }
            set
            {
                this._touchPressure = value;
                RaisePropertyChanged(() => TouchPressure);
            }
        }

        private bool _isZigZagOn = false;
        /// <summary>
        /// Saved through SetZigZagEnable; whether the option is offered at all comes from
        /// ShowZigZagOption.
        /// </summary>
        public bool IsZigZagOn
        {
            get
            {
                return _isZigZagOn;
            }
            set
            {
                this._isZigZagOn = value;
                RaisePropertyChanged(() => IsZigZagOn);
            }
        }

        private bool _showTappingTab = false;
        /// <summary>
        /// Recomputed as IsTouchpadOn || ShowZigZagOption in the constructor, in
        /// OnIsTouchpadOnChanged and on every NavigateToSensitivity, so the tapping screen stays
        /// reachable while zig-zag is offered even with the touchpad off.
        /// </summary>
        public bool ShowTappingTab
        {
            get
            {
                return _showTappingTab;
            }
            set
            {
                this._showTappingTab = value;
                RaisePropertyChanged(() => ShowTappingTab);
            }
        }

        private double _palmBlocker;
        /// <summary>
        /// Touch guard value, saved through SetTouchGuardValue separately from the IsPalmBlockerOn
        /// switch; each is compared and written on its own.
        /// </summary>
        public double PalmBlocker
        {
            get
            {
                return _palmBlocker;
            }
            set
            {
                this._palmBlocker = value;
                RaisePropertyChanged(() => PalmBlocker);
            }
        }

        private bool _hideTouchSens = false;
        /// <summary>
        /// The visibility flags from here down to PanSpeedValueMax are set once in the constructor
        /// from the device capability flags in TPSettings and have no change handlers.
        /// </summary>
        public bool HideTouchSens
        {
            get
            {
                return _hideTouchSens;
            }
            set
            {
                this._hideTouchSens = value;
                RaisePropertyChanged(() => HideTouchSens);
            }
        }

        private bool _hideSettingAdvancedScroll;
        /// <summary>
        /// The constructor assigns false without reading any setting.
        /// </summary>
        public bool HideSettingAdvancedScroll
        {
            get
            {
                return _hideSettingAdvancedScroll;
            }
            set
            {
                this._hideSettingAdvancedScroll = value;
                RaisePropertyChanged(() => HideSettingAdvancedScroll);
            }
        }

        private bool _hideSettingButtonlessDevice = false;
        /// <summary>
        /// Assigned bIsButtonlessDevice as is, not negated like most other Hide flags.
        /// </summary>
        public bool HideSettingButtonlessDevice
        {
            get
            {
                return _hideSettingButtonlessDevice;
            }
            set
            {
                this._hideSettingButtonlessDevice = value;
                RaisePropertyChanged(() => HideSettingButtonlessDevice);
            }
        }

        private bool _hideSettingEdgeSwipes = false;
        /// <summary>
        /// Starts as the negation of bSupportEdgeAction, but the constructor later forces it to
        /// true when the pan invert option is hidden.
        /// </summary>
        public bool HideSettingEdgeSwipes
        {
            get
            {
                return _hideSettingEdgeSwipes;
            }
            set
            {
                this._hideSettingEdgeSwipes = value;
                RaisePropertyChanged(() => HideSettingEdgeSwipes);
            }
        }

        private bool _hideTopEdgeSwipe = false;
        /// <summary>
        /// Shown only when edge swipes are supported and the lowest bit of nShowEdgeAction is set.
        /// </summary>
        public bool HideTopEdgeSwipe
        {
            get
            {
                return _hideTopEdgeSwipe;
            }
            set
            {
                this._hideTopEdgeSwipe = value;
                RaisePropertyChanged(() => HideTopEdgeSwipe);
            }
        }

        private bool _hideSetting4Flicks;
        private bool _hideSetting4Swipes;
        private bool _hideSetting4Press;
        private bool _hideSetting4Gestures;

        public bool HideSetting4Flicks
        {
            get
            {
                return _hideSetting4Flicks;
            }
            set
            {
                this._hideSetting4Flicks = value;
                RaisePropertyChanged(() => HideSetting4Flicks);
            }
        }

        public bool HideSetting4Swipes
        {
            get
            {
                return _hideSetting4Swipes;
            }
            set
            {
                this._hideSetting4Swipes = value;
                RaisePropertyChanged(() => HideSetting4Swipes);
            }
        }

        public bool HideSetting4Press
        {
            get
            {
                return _hideSetting4Press;
            }
            set
            {
                this._hideSetting4Press = value;
                RaisePropertyChanged(() => HideSetting4Press);
            }
        }

        /// <summary>
        /// True only when the flick, press and swipe four-finger options are all hidden; it also
        /// selects the wider three-finger margin.
        /// </summary>
        public bool HideSetting4Gestures
        {
            get
            {
                return _hideSetting4Gestures;
            }
            set
            {
                this._hideSetting4Gestures = value;
                RaisePropertyChanged(() => HideSetting4Gestures);
            }
        }

        private bool _hideSettingPanInvert;

        /// <summary>
        /// Negation of bShowPanInvertSupport. When true it also forces edge swipes hidden and sets
        /// InvertScrollRowHeight to 0.
        /// </summary>
        public bool HideSettingPanInvert
        {
            get
            {
                return _hideSettingPanInvert;
            }
            set
            {
                this._hideSettingPanInvert = value;
                RaisePropertyChanged(() => HideSettingPanInvert);
            }
        }

        private bool _hideTabScrollandZoom;
        /// <summary>
        /// Negation of bShowScrollandZoom, set once in the constructor.
        /// </summary>
        public bool HideTabScrollandZoom
        {
            get
            {
                return _hideTabScrollandZoom;
            }
            set
            {
                this._hideTabScrollandZoom = value;
                RaisePropertyChanged(() => HideTabScrollandZoom);
            }
        }

        private bool _showZigZagOption;
        /// <summary>
        /// Copied from bShowZigZag; it also feeds ShowTappingTab.
        /// </summary>
        public bool ShowZigZagOption
        {
            get
            {
                return _showZigZagOption;
            }
            set
            {
                this._showZigZagOption = value;
                RaisePropertyChanged(() => ShowZigZagOption);
            }
        }

        private int _invertScrollRowHeight = 0;
        /// <summary>
        /// 0 when the pan invert row is hidden, 27 otherwise; set once in the constructor.
        /// </summary>
        public int InvertScrollRowHeight
        {
            get
            {
                return _invertScrollRowHeight;
            }
            set
            {
                this._invertScrollRowHeight = value;
                RaisePropertyChanged(() => InvertScrollRowHeight);
            }
        }

        private string _gestures4FingerMargin;
        /// <summary>
        /// Margin strings in WPF's left,top,right,bottom thickness form, chosen once in the
        /// constructor from which four-finger options are shown.
        /// </summary>
        public string Gestures4FingerMargin
        {
            get
            {
                return _gestures4FingerMargin;
            }
            set
            {
                this._gestures4FingerMargin = value;
                RaisePropertyChanged(() => Gestures4FingerMargin);
            }
        }

        private string _gestures3FingerMargin;
        public string Gestures3FingerMargin
        {
            get
            {
                return _gestures3FingerMargin;
            }
            set
            {
                this._gestures3FingerMargin = value;
                RaisePropertyChanged(() => Gestures3FingerMargin);
            }
        }

        private string _gesture3SwipeUpButtonText;
        /// <summary>
        /// Localized text whose resource key depends on IsWin10Later and IsWin8Later; the three
        /// swipe texts are always chosen together.
        /// </summary>
        public string Gesture3SwipeUpButtonText
        {
            get
            {
                return _gesture3SwipeUpButtonText;
            }
            set
            {
                this._gesture3SwipeUpButtonText = value;
                RaisePropertyChanged(() => Gesture3SwipeUpButtonText);
            }
        }

        private string _gesture3SwipeDownButtonText;
        public string Gesture3SwipeDownButtonText
        {
            get
            {
                return _gesture3SwipeDownButtonText;
            }
            set
            {
                this._gesture3SwipeDownButtonText = value;
                RaisePropertyChanged(() => Gesture3SwipeDownButtonText);
            }
        }

        private string _gesture3SwipeLeftRightButtonText;
        public string Gesture3SwipeLeftRightButtonText
        {
            get
            {
                return _gesture3SwipeLeftRightButtonText;
            }
            set
            {
                this._gesture3SwipeLeftRightButtonText = value;
                RaisePropertyChanged(() => Gesture3SwipeLeftRightButtonText);
            }
        }

        private string _gestures4SwipesMargin;
        /// <summary>
        /// Like the other margin strings, picked in the constructor by HideSetting4Flicks alone.
        /// </summary>
        public string Gestures4SwipesMargin
        {
            get
            {
                return _gestures4SwipesMargin;
            }
            set
            {
                this._gestures4SwipesMargin = value;
                RaisePropertyChanged(() => Gestures4SwipesMargin);
            }
        }

        private string _gestures4PressCBMargin;
        public string Gestures4PressCBMargin
        {
            get
            {
                return _gestures4PressCBMargin;
            }
            set
            {
                this._gestures4PressCBMargin = value;
                RaisePropertyChanged(() => Gestures4PressCBMargin);
            }
        }

        private string _gestures4PressLBMargin;
        public string Gestures4PressLBMargin
        {
            get
            {
                return _gestures4PressLBMargin;
            }
            set
            {
                this._gestures4PressLBMargin = value;
                RaisePropertyChanged(() => Gestures4PressLBMargin);
            }
        }

        private int _panSpeedValueMax = 0;
        /// <summary>
        /// Top of the pan speed slider: 5 with bUseAdvancedScroll, where positions 1 to 5 map onto
        /// stored values, and 9 otherwise, where the slider value is stored directly.
        /// </summary>
        public int PanSpeedValueMax
        {
            get
            {
                return _panSpeedValueMax;
            }
            set
            {
                this._panSpeedValueMax = value;
                RaisePropertyChanged(() => PanSpeedValueMax);
            }
        }

        /// <summary>
        /// Gets the Save command
        /// </summary>
        private DelegateCommand _saveCommand;
        /// <summary>
        /// Runs Save, which applies only the current page's changed values and then disables Save
        /// and Cancel.
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                if (this._saveCommand == null)
                {
                    this._saveCommand = new DelegateCommand(Save);
                }

                return this._saveCommand;
            }
        }

        /// <summary>
        /// Gets the Cancel command
        /// </summary>
        private DelegateCommand _cancelCommand;
        /// <summary>
        /// Runs Cancel, which reloads the current page from stored settings; the navigation methods
        /// call the same method directly.
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                if (this._cancelCommand == null)
                {
                    this._cancelCommand = new DelegateCommand(Cancel);
                }

                return this._cancelCommand;
            }
        }

        /// <summary>
        /// Gets the Default command
        /// </summary>
        private DelegateCommand _defaultCommand;
        /// <summary>
        /// Runs Default, which loads default values into the current page's properties without
        /// storing them.
        /// </summary>
        public DelegateCommand DefaultCommand
        {
            get
            {
                if (this._defaultCommand == null)
                {
                    this._defaultCommand = new DelegateCommand(Default);
                }

                return this._defaultCommand;
            }
        }

        /// <summary>
        /// Gets and sets the IsSaveEnabled property
        /// </summary>
        private bool _isSaveEnabled;
        /// <summary>
        /// Each change handler sets this true; Save and Cancel set it false when they finish.
        /// </summary>
        public bool IsSaveEnabled
        {
            get
            {
                return _isSaveEnabled;
            }
            set
            {
                this._isSaveEnabled = value;
                RaisePropertyChanged(() => IsSaveEnabled);
            }
        }

        /// <summary>
        /// Gets and sets the IsCancelEnabled property
        /// </summary>
        private bool _isCancelEnabled;
        /// <summary>
        /// Enabled and disabled together with IsSaveEnabled everywhere in this class.
        /// </summary>
        public bool IsCancelEnabled
        {
            get
            {
                return _isCancelEnabled;
            }
            set
            {
                this._isCancelEnabled = value;
                RaisePropertyChanged(() => IsCancelEnabled);
            }
        }

        /// <summary>
        /// Gets and sets the IsDefaultEnabled property
        /// </summary>
        private bool _isDefaultEnabled;
        /// <summary>
        /// Every path that touches it sets it true, including the constructor, Save, Cancel,
        /// Default and each change handler.
        /// </summary>
        public bool IsDefaultEnabled
        {
            get
            {
                return _isDefaultEnabled;
            }
            set
            {
                this._isDefaultEnabled = value;
                RaisePropertyChanged(() => IsDefaultEnabled);
            }
        }

        /// <summary>
        /// Gets the NavigateSensitivity command
        /// </summary>
        private DelegateCommand _navigateSensitivityCommand;
        public DelegateCommand NavigateSensitivityCommand
        {
            get
            {
                if (this._navigateSensitivityCommand == null)
                {
                    this._navigateSensitivityCommand = new DelegateCommand(NavigateToSensitivity);
                }

                return this._navigateSensitivityCommand;
            }
        }

        /// <summary>
        /// Gets the NavigateButtons command
        /// </summary>
        private DelegateCommand _navigateButtonsCommand;
        public DelegateCommand NavigateButtonsCommand
        {
            get
            {
                if (this._navigateButtonsCommand == null)
                {
                    this._navigateButtonsCommand = new DelegateCommand(NavigateToButtons);
                }

                return this._navigateButtonsCommand;
            }
        }

        /// <summary>
        /// Gets and sets the IsButtonsOn property
        /// </summary>
        private bool _isButtonsOn;
        /// <summary>
        /// Saved through SetDevicesEnable on the buttons page.
        /// </summary>
        public bool IsButtonsOn
        {
            get
            {
                return _isButtonsOn;
            }
            set
            {
                this._isButtonsOn = value;
                RaisePropertyChanged(() => IsButtonsOn);
            }
        }

        /// <summary>
        /// Gets and sets the Is2ClickOn property
        /// </summary>
        private bool _is2ClickOn;
        /// <summary>
        /// Saved through Set2ClickEnable on the buttons page.
        /// </summary>
        public bool Is2ClickOn
        {
            get
            {
                return _is2ClickOn;
            }
            set
            {
                this._is2ClickOn = value;
                RaisePropertyChanged(() => Is2ClickOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsDisableNaviButtonZoneOn property
        /// </summary>
        private bool _isDisableNaviButtonZoneOn;
        /// <summary>
        /// Saved through SetDisableNaviButtonZoneEnable on the buttons page.
        /// </summary>
        public bool IsDisableNaviButtonZoneOn
        {
            get
            {
                return _isDisableNaviButtonZoneOn;
            }
            set
            {
                this._isDisableNaviButtonZoneOn = value;
                RaisePropertyChanged(() => IsDisableNaviButtonZoneOn);
            }
        }

        private double _doubleClickSpeed;
        /// <summary>
        /// The only setter here with an equality check, so assigning the value already held raises
        /// nothing; the check is an exact double comparison.
        /// </summary>
        public double DoubleClickSpeed
        {
            get
            {
                return this._doubleClickSpeed;
            }
            set
            {
                if (this._doubleClickSpeed != value)
                {
                    this._doubleClickSpeed = value;
                    RaisePropertyChanged(() => this.DoubleClickSpeed);
                }
            }
        }

        private ObservableCollection<ClickActionItem> _clickActionLeftSelections;
        /// <summary>
        /// Order is fixed: 0 Click, 1 ShortcutMenu, 2 MiddleButtonClick, 3 DoubleClick, 4 Run with
        /// Value 0, which opens the file dialog, 5 DoNothing, and an optional 6, the chosen program
        /// with Value 1. Every switch that selects by index depends on this order.
        /// </summary>
        public ObservableCollection<ClickActionItem> ClickActionLeftSelections
        {
            get
            {
                return _clickActionLeftSelections;
            }
            set
            {
                this._clickActionLeftSelections = value;
                RaisePropertyChanged(() => ClickActionLeftSelections);
            }
        }

        private ObservableCollection<ClickActionItem> _clickActionRightSelections;
        /// <summary>
        /// Same layout as the left list, built from separate item objects so the three combo boxes
        /// do not share entries.
        /// </summary>
        public ObservableCollection<ClickActionItem> ClickActionRightSelections
        {
            get
            {
                return _clickActionRightSelections;
            }
            set
            {
                this._clickActionRightSelections = value;
                RaisePropertyChanged(() => ClickActionRightSelections);
            }
        }

        private ObservableCollection<ClickActionItem> _clickActionMiddleSelections;
        /// <summary>
        /// Same layout again; index 6, when present, is the middle button's chosen program.
        /// </summary>
        public ObservableCollection<ClickActionItem> ClickActionMiddleSelections
        {
            get
            {
                return _clickActionMiddleSelections;
            }
            set
            {
                this._clickActionMiddleSelections = value;
                RaisePropertyChanged(() => ClickActionMiddleSelections);
            }
        }

        private ObservableCollection<LaunchActionItem> _launchActionSelections;
        /// <summary>
        /// Order: 0 MinimizeAll, 1 BlankScreen, 2 LockComputer, 3 DefaultWeb, 4 DefaultMail, then
        /// the extra entry at 5 only when IsWin10Later, then Run with Value 0, then at most one
        /// chosen program with Value 1.
        /// </summary>
        public ObservableCollection<LaunchActionItem> LaunchActionSelections
        {
            get
            {
                return _launchActionSelections;
            }
            set
            {
                this._launchActionSelections = value;
                RaisePropertyChanged(() => LaunchActionSelections);
            }
        }

        private ObservableCollection<LaunchActionItem> _launchActionSelections4F;
        /// <summary>
        /// Same layout as the three-finger list, but the Windows 10 entry at index 5 carries the
        /// ActionCenter action type.
        /// </summary>
        public ObservableCollection<LaunchActionItem> LaunchActionSelections4F
        {
            get
            {
                return _launchActionSelections4F;
            }
            set
            {
                this._launchActionSelections4F = value;
                RaisePropertyChanged(() => LaunchActionSelections4F);
            }
        }

        private ClickActionItem _selectedLeftButtonItem;
        /// <summary>
        /// Starts from nLeftButtonAssignment. Picking the Run entry makes its handler open the file
        /// dialog; Save reads ActionType from whatever is selected and stores it with
        /// SetButtonAssignments(0).
        /// </summary>
        public ClickActionItem SelectedLeftButtonItem
        {
            get
            {
                return _selectedLeftButtonItem;
            }
            set
            {
                this._selectedLeftButtonItem = value;
                RaisePropertyChanged(() => SelectedLeftButtonItem);
            }
        }

        private ClickActionItem _selectedRightButtonItem;
        /// <summary>
        /// Right-button counterpart; saved with SetButtonAssignments(1).
        /// </summary>
        public ClickActionItem SelectedRightButtonItem
        {
            get
            {
                return _selectedRightButtonItem;
            }
            set
            {
                this._selectedRightButtonItem = value;
                RaisePropertyChanged(() => SelectedRightButtonItem);
            }
        }

        private ClickActionItem _selectedMiddleButtonItem;
        /// <summary>
        /// Middle-button counterpart; saved with SetButtonAssignments(2).
        /// </summary>
        public ClickActionItem SelectedMiddleButtonItem
        {
            get
            {
                return _selectedMiddleButtonItem;
            }
            set
            {
                this._selectedMiddleButtonItem = value;
                RaisePropertyChanged(() => SelectedMiddleButtonItem);
            }
        }

        private bool _isThreeButtonTouchpad = false;
        /// <summary>
        /// Copied from bHasThreeButtons once in the constructor; no handler is registered for it.
        /// </summary>
        public bool IsThreeButtonTouchpad
        {
            get
            {
                return _isThreeButtonTouchpad;
            }
            set
            {
                this._isThreeButtonTouchpad = value;
                RaisePropertyChanged(() => IsThreeButtonTouchpad);
            }
        }

        private LaunchActionItem _selectedLaunchActionItem;
        public LaunchActionItem SelectedLaunchActionItem
        {
            get
            {
                return _selectedLaunchActionItem;
            }
            set
            {
                this._selectedLaunchActionItem = value;
                RaisePropertyChanged(() => SelectedLaunchActionItem);
            }
        }

        private bool _isRunSelectionOn;
        public bool IsRunSelectionOn
        {
            get
            {
                return _isRunSelectionOn;
            }
            set
            {
                this._isRunSelectionOn = value;
                RaisePropertyChanged(() => IsRunSelectionOn);
            }
        }

        /// <summary>
        /// Gets the NavigateScrollAndZoom command
        /// </summary>
        private DelegateCommand _navigateScrollAndZoomCommand;
        /// <summary>
        /// Bound to the scroll and zoom tab; like the other commands it is built on first access.
        /// </summary>
        public DelegateCommand NavigateScrollAndZoomCommand
        {
            get
            {
                if (this._navigateScrollAndZoomCommand == null)
                {
                    this._navigateScrollAndZoomCommand = new DelegateCommand(NavigateToScrollAndZoom);
                }

                return this._navigateScrollAndZoomCommand;
            }
        }

        /// <summary>
        /// Gets the NavigateGestures command
        /// </summary>
        private DelegateCommand _navigateGesturesCommand;
        public DelegateCommand NavigateGesturesCommand
        {
            get
            {
                if (this._navigateGesturesCommand == null)
                {
                    this._navigateGesturesCommand = new DelegateCommand(NavigateToGestures);
                }

                return this._navigateGesturesCommand;
            }
        }

        /// <summary>
        /// Gets the NavigatePTP command
        /// </summary>
        private DelegateCommand _navigatePTPCommand;
        public DelegateCommand NavigatePTPCommand
        {
            get
            {
                if (this._navigatePTPCommand == null)
                {
                    this._navigatePTPCommand = new DelegateCommand(NavigateToPTP);
                }
                return this._navigatePTPCommand;
            }
        }

        /// <summary>
        /// Gets the NavigateMultiFingerGestures command
        /// </summary>
        private DelegateCommand _navigateMultiFingerGesturesCommand;
        public DelegateCommand NavigateMultiFingerGesturesCommand
        {
            get
            {
                if (this._navigateMultiFingerGesturesCommand == null)
                {
                    this._navigateMultiFingerGesturesCommand = new DelegateCommand(NavigateToMultiFingerGestures);
                }

                return this._navigateMultiFingerGesturesCommand;
            }
        }

        /// <summary>
        /// Gets the NavigateBackToGestures command
        /// </summary>
        private DelegateCommand _navigateBackToGesturesCommand;
        public DelegateCommand NavigateBackToGesturesCommand
        {
            get
            {
                if (this._navigateBackToGesturesCommand == null)
                {
                    this._navigateBackToGesturesCommand = new DelegateCommand(BackToGestures);
                }

                return this._navigateBackToGesturesCommand;
            }
        }

        /// <summary>
        /// Gets the GoToTappingSettings command
        /// </summary>
        private DelegateCommand _goToTappingSettingsCommand;
        public DelegateCommand GoToTappingSettingsCommand
        {
            get
            {
                if (this._goToTappingSettingsCommand == null)
                {
                    this._goToTappingSettingsCommand = new DelegateCommand(GoToTappingSettings);
                }

                return this._goToTappingSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the BackToSensitivity command
        /// </summary>
        private DelegateCommand _backToSensitivityCommand;
        public DelegateCommand BackToSensitivityCommand
        {
            get
            {
                if (this._backToSensitivityCommand == null)
                {
                    this._backToSensitivityCommand = new DelegateCommand(BackToSensitivity);
                }

                return this._backToSensitivityCommand;
            }
        }

        /// <summary>
        /// Gets and sets the IsScrollAndZoomOn Property
        /// </summary>
        private bool _isScrollAndZoomOn;
        /// <summary>
        /// Saved with the circular, zoom and inertial flags through one SetScrollingEnabled call
        /// when any of the four differ from stored.
        /// </summary>
        public bool IsScrollAndZoomOn
        {
            get
            {
                return _isScrollAndZoomOn;
            }
            set
            {
                this._isScrollAndZoomOn = value;
                RaisePropertyChanged(() => IsScrollAndZoomOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsCircularScrollingOn Property
        /// </summary>
        private bool _isCircularScrollingOn;
        /// <summary>
        /// Stored as bScrollingCircularEnabled, in the same group write as IsScrollAndZoomOn.
        /// </summary>
        public bool IsCircularScrollingOn
        {
            get
            {
                return _isCircularScrollingOn;
            }
            set
            {
                this._isCircularScrollingOn = value;
                RaisePropertyChanged(() => IsCircularScrollingOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsZoomOn Property
        /// </summary>
        private bool _isZoomOn;
        /// <summary>
        /// Stored as bScrollingZoomEnabled, in the same group write as IsScrollAndZoomOn.
        /// </summary>
        public bool IsZoomOn
        {
            get
            {
                return _isZoomOn;
            }
            set
            {
                this._isZoomOn = value;
                RaisePropertyChanged(() => IsZoomOn);
            }
        }

        private double _scrollSpeed = 0;

        /// <summary>
        /// Saved as nScrollZoneSpeed through SetScrollingSpeed, truncated to int.
        /// </summary>
        public double ScrollSpeed
        {
            get
            {
                return _scrollSpeed;
            }
            set
            {
                this._scrollSpeed = value;
                RaisePropertyChanged(() => ScrollSpeed);
            }
        }

        private double _panScrollSpeed = 0;

        /// <summary>
        /// Holds the slider position, not always the stored value. With bUseAdvancedScroll the
        /// constructor, Cancel and Default map stored 3, 5, 8 and 9 to positions 1, 2, 4 and 5 and
        /// anything else to 3; Save maps 1, 2, 4, 5 back to 3, 5, 8, 9 and any other position to 7.
        /// Without it the value is used as stored.
        /// </summary>
        public double PanScrollSpeed
        {
            get
            {
                return _panScrollSpeed;
            }
            set
            {
                this._panScrollSpeed = value;
                RaisePropertyChanged(() => PanScrollSpeed);
            }
        }

        private ObservableCollection<ScrollZoneSizeItem> _scrollZoneSizeSelections;
        /// <summary>
        /// Indices 0, 1, 2 hold Narrow, Normal and Wide; the switches on
        /// nScrollZoneWidth.Horizontal rely on that order.
        /// </summary>
        public ObservableCollection<ScrollZoneSizeItem> ScrollZoneSizeSelections
        {
            get
            {
                return _scrollZoneSizeSelections;
            }
            set
            {
                this._scrollZoneSizeSelections = value;
                RaisePropertyChanged(() => ScrollZoneSizeSelections);
            }
        }

        private ScrollZoneSizeItem _selectedScrollZoneSizeItem;
        public ScrollZoneSizeItem SelectedScrollZoneSizeItem
        {
            get
            {
                return _selectedScrollZoneSizeItem;
            }
            set
            {
                this._selectedScrollZoneSizeItem = value;
                RaisePropertyChanged(() => SelectedScrollZoneSizeItem);
            }
        }

        /// <summary>
        /// Gets and sets the IsAllGesturesAllowed Property
        /// </summary>
        private bool _isAllGesturesAllowed;
        /// <summary>
        /// When false, the constructor forces bAllGesturesEnabled to false in stored settings as
        /// well as IsGesturesOn, without calling SetAllGesturesEnable.
        /// </summary>
        public bool IsAllGesturesAllowed
        {
            get
            {
                return _isAllGesturesAllowed;
            }
            set
            {
                this._isAllGesturesAllowed = value;
                RaisePropertyChanged(() => IsAllGesturesAllowed);
            }
        }

        /// <summary>
        /// Gets and sets the IsGesturesOn Property
        /// </summary>
        private bool _isGesturesOn;
        /// <summary>
        /// Saved through SetAllGesturesEnable on the gestures page.
        /// </summary>
        public bool IsGesturesOn
        {
            get
            {
                return _isGesturesOn;
            }
            set
            {
                this._isGesturesOn = value;
                RaisePropertyChanged(() => IsGesturesOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsPanScrollingOn Property
        /// </summary>
        private bool _isPanScrollingOn;
        /// <summary>
        /// Saved together with the mapped pan speed through SetPanScroll.
        /// </summary>
        public bool IsPanScrollingOn
        {
            get
            {
                return _isPanScrollingOn;
            }
            set
            {
                this._isPanScrollingOn = value;
                RaisePropertyChanged(() => IsPanScrollingOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsPinchZoomOn Property
        /// </summary>
        private bool _isPinchZoomOn;
        /// <summary>
        /// Saved through SetPinchZoom on the gestures page.
        /// </summary>
        public bool IsPinchZoomOn
        {
            get
            {
                return _isPinchZoomOn;
            }
            set
            {
                this._isPinchZoomOn = value;
                RaisePropertyChanged(() => IsPinchZoomOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsPivotRotationOn Property
        /// </summary>
        private bool _isPivotRotationOn;
        /// <summary>
        /// Stored as bTwistRotateEnabled through SetTwistRotate.
        /// </summary>
        public bool IsPivotRotationOn
        {
            get
            {
                return _isPivotRotationOn;
            }
            set
            {
                this._isPivotRotationOn = value;
                RaisePropertyChanged(() => IsPivotRotationOn);
            }
        }

        private LaunchActionItem _selectedMultiFingerGestureQuickLaunchItem;
        /// <summary>
        /// Three-finger press launch choice. Selecting the Run entry opens the file dialog through
        /// OnSelectedMultiFingerGestureQuickLaunchItemChanged; Save stores its ActionType as
        /// n3FingerPressAssignment.
        /// </summary>
        public LaunchActionItem SelectedMultiFingerGestureQuickLaunchItem
        {
            get
            {
                return _selectedMultiFingerGestureQuickLaunchItem;
            }
            set
            {
                this._selectedMultiFingerGestureQuickLaunchItem = value;
                RaisePropertyChanged(() => SelectedMultiFingerGestureQuickLaunchItem);
            }
        }

        private LaunchActionItem _selected4FingerGestureQuickLaunchItem;
        /// <summary>
        /// Four-finger counterpart, stored as n4FingerPressAssignment through
        /// Set4FingerPressAssignment.
        /// </summary>
        public LaunchActionItem Selected4FingerGestureQuickLaunchItem
        {
            get
            {
                return _selected4FingerGestureQuickLaunchItem;
            }
            set
            {
                this._selected4FingerGestureQuickLaunchItem = value;
                RaisePropertyChanged(() => Selected4FingerGestureQuickLaunchItem);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlickOn Property
        /// </summary>
        private bool _isFlickOn;
        /// <summary>
        /// On Save it sets both b3FingerVerFlickEnabled and b3FingerHorFlickEnabled, though it is
        /// loaded from the vertical flag only.
        /// </summary>
        public bool IsFlickOn
        {
            get
            {
                return _isFlickOn;
            }
            set
            {
                this._isFlickOn = value;
                RaisePropertyChanged(() => IsFlickOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick3UpOn Property
        /// </summary>
        private bool _isFlick3UpOn;
        /// <summary>
        /// The three per-direction flags are saved together, and only when four-finger flick or
        /// press support is shown.
        /// </summary>
        public bool IsFlick3UpOn
        {
            get
            {
                return _isFlick3UpOn;
            }
            set
            {
                this._isFlick3UpOn = value;
                RaisePropertyChanged(() => IsFlick3UpOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick3DownOn Property
        /// </summary>
        private bool _isFlick3DownOn;
        public bool IsFlick3DownOn
        {
            get
            {
                return _isFlick3DownOn;
            }
            set
            {
                this._isFlick3DownOn = value;
                RaisePropertyChanged(() => IsFlick3DownOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick3LeftRightOn Property
        /// </summary>
        private bool _isFlick3LeftRightOn;
        /// <summary>
        /// Loaded from b3FingerHorFlickEnabled, the same stored flag that IsFlickOn also writes on
        /// Save.
        /// </summary>
        public bool IsFlick3LeftRightOn
        {
            get
            {
                return _isFlick3LeftRightOn;
            }
            set
            {
                this._isFlick3LeftRightOn = value;
                RaisePropertyChanged(() => IsFlick3LeftRightOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsQuickLaunchOn Property
        /// </summary>
        private bool _isQuickLaunchOn;
        /// <summary>
        /// Three-finger press on or off, stored through Set3FingerPress separately from which
        /// action it launches.
        /// </summary>
        public bool IsQuickLaunchOn
        {
            get
            {
                return _isQuickLaunchOn;
            }
            set
            {
                this._isQuickLaunchOn = value;
                RaisePropertyChanged(() => IsQuickLaunchOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick4UpOn Property
        /// </summary>
        private bool _isFlick4UpOn;
        /// <summary>
        /// The three four-finger flick flags go out together through one Set4fingerFlick call when
        /// any differs.
        /// </summary>
        public bool IsFlick4UpOn
        {
            get
            {
                return _isFlick4UpOn;
            }
            set
            {
                this._isFlick4UpOn = value;
                RaisePropertyChanged(() => IsFlick4UpOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick4DownOn Property
        /// </summary>
        private bool _isFlick4DownOn;
        public bool IsFlick4DownOn
        {
            get
            {
                return _isFlick4DownOn;
            }
            set
            {
                this._isFlick4DownOn = value;
                RaisePropertyChanged(() => IsFlick4DownOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsFlick4LeftRightOn Property
        /// </summary>
        private bool _isFlick4LeftRightOn;
        public bool IsFlick4LeftRightOn
        {
            get
            {
                return _isFlick4LeftRightOn;
            }
            set
            {
                this._isFlick4LeftRightOn = value;
                RaisePropertyChanged(() => IsFlick4LeftRightOn);
            }
        }

        /// <summary>
        /// Gets and sets the Is4FSwipesOn Property
        /// </summary>
        private bool _is4FSwipesOn;
        /// <summary>
        /// Saved through Set4FingerSwipes.
        /// </summary>
        public bool Is4FSwipesOn
        {
            get
            {
                return _is4FSwipesOn;
            }
            set
            {
                this._is4FSwipesOn = value;
                RaisePropertyChanged(() => Is4FSwipesOn);
            }
        }

        /// <summary>
        /// Gets and sets the Is4QuickLaunchOn Property
        /// </summary>
        private bool _is4QuickLaunchOn;
        /// <summary>
        /// Four-finger press on or off, saved through Set4FingerPress separately from its launch
        /// action.
        /// </summary>
        public bool Is4QuickLaunchOn
        {
            get
            {
                return _is4QuickLaunchOn;
            }
            set
            {
                this._is4QuickLaunchOn = value;
                RaisePropertyChanged(() => Is4QuickLaunchOn);
            }
        }

        /// <summary>
        /// Gets and sets the Is3QuickLaunchUseTap Property
        /// </summary>
        public bool Is3QuickLaunchUseTap
        {
            // Auto-property without notification, set once to whether n3FingerQuickLaunchGesture
            // equals 1; bindings see only that first value. The two below test 2 and 3, so at most
            // one of the three is true.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Is3QuickLaunchUsePress Property
        /// </summary>
        public bool Is3QuickLaunchUsePress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Is3QuickLaunchUseClick Property
        /// </summary>
        public bool Is3QuickLaunchUseClick
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Is4QuickLaunchUseTap Property
        /// </summary>
        public bool Is4QuickLaunchUseTap
        {
            // Same scheme for n4FingerQuickLaunchGesture, with values 1, 2 and 3 for this and the
            // next two properties.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Is4QuickLaunchUsePress Property
        /// </summary>
        public bool Is4QuickLaunchUsePress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Is4QuickLaunchUseClick Property
        /// </summary>
        public bool Is4QuickLaunchUseClick
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the IsEdgeActionTopOn Property
        /// </summary>
        private bool _isEdgeActionTopOn;
        /// <summary>
        /// The three edge flags are written together through one SetEdgeAction call if any of them
        /// differs.
        /// </summary>
        public bool IsEdgeActionTopOn
        {
            get
            {
                return _isEdgeActionTopOn;
            }
            set
            {
                this._isEdgeActionTopOn = value;
                RaisePropertyChanged(() => IsEdgeActionTopOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsEdgeActionRightOn Property
        /// </summary>
        private bool _isEdgeActionRightOn;
        public bool IsEdgeActionRightOn
        {
            get
            {
                return _isEdgeActionRightOn;
            }
            set
            {
                this._isEdgeActionRightOn = value;
                RaisePropertyChanged(() => IsEdgeActionRightOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsEdgeActionLeftOn Property
        /// </summary>
        private bool _isEdgeActionLeftOn;
        public bool IsEdgeActionLeftOn
        {
            get
            {
                return _isEdgeActionLeftOn;
            }
            set
            {
                this._isEdgeActionLeftOn = value;
                RaisePropertyChanged(() => IsEdgeActionLeftOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsPanScrollInvertOn Property
        /// </summary>
        private bool _isPanScrollInvertOn;
        /// <summary>
        /// Shown with the opposite sense of bPanScrollInverted unless bUseOrgRevScrDirect is set,
        /// in which case it equals the stored flag. The constructor, Cancel, Default and Save all
        /// apply that same rule.
        /// </summary>
        public bool IsPanScrollInvertOn
        {
            get
            {
                return _isPanScrollInvertOn;
            }
            set
            {
                this._isPanScrollInvertOn = value;
                RaisePropertyChanged(() => IsPanScrollInvertOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsInertialScrollingGesturesOn Property
        /// </summary>
        private bool _isInertialScrollingGesturesOn;
        /// <summary>
        /// Pan-scroll inertia on the gestures page, stored in bInertialPanScrollEnabled; distinct
        /// from the scroll-zone inertia below.
        /// </summary>
        public bool IsInertialScrollingGesturesOn
        {
            get
            {
                return _isInertialScrollingGesturesOn;
            }
            set
            {
                this._isInertialScrollingGesturesOn = value;
                RaisePropertyChanged(() => IsInertialScrollingGesturesOn);
            }
        }

        /// <summary>
        /// Gets and sets the IsInertialScrollingScrollZoomOn Property
        /// </summary>
        private bool _isInertialScrollingScrollZoomOn;
        /// <summary>
        /// Scroll-zone inertia, stored in ScrollSettings.bInertialScrollEnabled and saved with the
        /// other scroll flags.
        /// </summary>
        public bool IsInertialScrollingScrollZoomOn
        {
            get
            {
                return _isInertialScrollingScrollZoomOn;
            }
            set
            {
                this._isInertialScrollingScrollZoomOn = value;
                RaisePropertyChanged(() => IsInertialScrollingScrollZoomOn);
            }
        }

        private string _runApplication;
        public string RunApplication
        {
            get
            {
                return _runApplication;
            }
            set
            {
                this._runApplication = value;
                RaisePropertyChanged(() => RunApplication);
            }
        }                

        private bool _isScrollingOn;
        public bool IsScrollingOn
        {
            get
            {
                return _isScrollingOn;
            }
            set
            {
                this._isScrollingOn = value;
                RaisePropertyChanged(() => IsScrollingOn);
            }
        }

        #endregion Properties

        #region Members

        /// <summary>
        /// Each view is built once in the constructor with this instance as DataContext, and the
        /// same objects are handed to TransitionSubScreen on every visit.
        /// </summary>
        private TouchpadSensitivitySettingsView _touchpadSensitivitySettingsView;
        private TouchpadSensitivityTappingView _touchpadSensitivityTappingView;
        private ButtonsView _buttonsView;
        private ScrollAndZoomView _scrollAndZoomView;
        private GesturesView _gesturesView;
        private PTPView _ptpView;
        private MultiFingerTouchGesturesView _multiFingerTouchGesturesView;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Order matters: visibility flags, margins and texts come first, then the views, then
        /// values copied from stored settings, then the selection lists, and the
        /// PropertyChangedHandler is created last, so none of the assignments above it can reach a
        /// registered handler.
        /// </summary>
        public TouchpadViewModel()
        {
            // OS flags are read first because the swipe texts and the launch-list layouts below
            // depend on them.
            IsWin10Later = TPSettingsNS.TPSettings.bIsWin10Later;
            IsWin8Later = TPSettingsNS.TPSettings.bIsWin8Later;

            // Visibility of 3 and 4 finger gestures settings pages
            HideSettingEdgeSwipes = !TPSettingsNS.TPSettings.bSupportEdgeAction;

            if (!HideSettingEdgeSwipes)
            {
                // The top edge swipe needs both edge support and the lowest bit of
                // nShowEdgeAction: a value of 3 shows it, 2 hides it.
                HideTopEdgeSwipe = (TPSettingsNS.TPSettings.nShowEdgeAction & 1) > 0 ? false : true;
            }
            else
            {
                HideTopEdgeSwipe = true;
            }

            HideSettingPanInvert = !TPSettingsNS.TPSettings.bShowPanInvertSupport;

            // The three four-finger flags are negations of the support flags; the next line hides
            // the whole group only when all three are hidden.
            HideSetting4Flicks = !TPSettingsNS.TPSettings.bShow4FlickSupport;
            HideSetting4Press = !TPSettingsNS.TPSettings.bShow4PressSupport;
            HideSetting4Swipes = !TPSettingsNS.TPSettings.bShow4PanSupport;

            HideSetting4Gestures = (HideSetting4Flicks && HideSetting4Press && HideSetting4Swipes);

            // Three-finger margin depends only on whether the whole four-finger group is hidden.
            if (HideSetting4Gestures)
            {
                Gestures3FingerMargin = "300,0,0,0";
            } else
            {
                Gestures3FingerMargin = "30,0,0,0";
            }

            // The four-finger swipe and press margins depend only on whether the four-finger flick
            // row is hidden.
            if (HideSetting4Flicks)
            {
                Gestures4SwipesMargin = "300,-5,0,0";
                Gestures4PressCBMargin = "300,-160,0,0";
                Gestures4PressLBMargin = "300, -20,0,0";
            }
            else
            {
                Gestures4SwipesMargin = "300,0,0,0";
                Gestures4PressCBMargin = "300,-40,0,0";
                Gestures4PressLBMargin = "300,30,0,0";
            }

            // Windows 10 gets its own texts for all three buttons; Windows 8 and older share the
            // same left/right text key.
            if (IsWin10Later)
            {
                Gesture3SwipeUpButtonText = Localization.GetLocalizedStringResource("Enable3SwipeUpInfoTextW10");
                Gesture3SwipeDownButtonText = Localization.GetLocalizedStringResource("Enable3SwipeDownInfoTextW10");
                Gesture3SwipeLeftRightButtonText = Localization.GetLocalizedStringResource("Enable3SwipeLeftRightInfoTextW10");
            }
            else if (IsWin8Later)
            {
                Gesture3SwipeUpButtonText = Localization.GetLocalizedStringResource("Enable3SwipeUpInfoTextW8");
                Gesture3SwipeDownButtonText = Localization.GetLocalizedStringResource("Enable3SwipeDownInfoTextW8");
                Gesture3SwipeLeftRightButtonText = Localization.GetLocalizedStringResource("Enable3SwipeLeftRightInfoText");
            }
            else
            {
                Gesture3SwipeUpButtonText = Localization.GetLocalizedStringResource("Enable3SwipeUpInfoTextW7");
                Gesture3SwipeDownButtonText = Localization.GetLocalizedStringResource("Enable3SwipeDownInfoTextW7");
                Gesture3SwipeLeftRightButtonText = Localization.GetLocalizedStringResource("Enable3SwipeLeftRightInfoText");
            }

            // Scroll and zoom tab
            HideTabScrollandZoom = !TPSettingsNS.TPSettings.bShowScrollandZoom;

            // Sensitivity
            HideTouchSens = !TPSettingsNS.TPSettings.bIsSupportSens;

            // Scroll and zoom
            HideSettingAdvancedScroll = false;

            // Taken as is, not negated, unlike the other Hide flags above.
            HideSettingButtonlessDevice = TPSettingsNS.TPSettings.bIsButtonlessDevice;

            // Comes after HideSettingEdgeSwipes was first computed so it can override it;
            // HideTopEdgeSwipe keeps the value worked out earlier.
            if (HideSettingPanInvert)
            {
                InvertScrollRowHeight = 0;
                HideSettingEdgeSwipes = true;
            }
            else
            {
                InvertScrollRowHeight = 27;
            }

            // With advanced scroll the slider runs to 5 over mapped values; otherwise it runs to 9
            // over raw stored values.
            if (TPSettingsNS.TPSettings.bUseAdvancedScroll)
            {
                PanSpeedValueMax = 5;
            }
            else
            {
                PanSpeedValueMax = 9;
            }

            if (TPSettingsNS.TPSettings.bShowZigZag)
            {
                ShowZigZagOption = true;
            }
            else
            {
                ShowZigZagOption = false;
            }

            // Every view shares this instance as DataContext, so a property set here is seen by
            // whichever view is shown.
            _ptpView = new PTPView() { DataContext = this };
            _touchpadSensitivitySettingsView = new TouchpadSensitivitySettingsView() { DataContext = this };
            _touchpadSensitivityTappingView = new TouchpadSensitivityTappingView() { DataContext = this };
            _buttonsView = new ButtonsView() { DataContext = this };
            _scrollAndZoomView = new ScrollAndZoomView() { DataContext = this };
            _gesturesView = new GesturesView() { DataContext = this };
            _multiFingerTouchGesturesView = new MultiFingerTouchGesturesView() { DataContext = this };


            // Enable Default button
            IsDefaultEnabled = true;

            // Filter offers .exe, .lnk and all files. DereferenceLinks false makes the dialog
            // return the shortcut file itself when a .lnk is chosen, not the program it points to.
            m_OpenFileDialog = new OpenFileDialog();
            m_OpenFileDialog.Filter = "(*.exe)|*.exe|(*.lnk)|*.lnk|(*.*)|*.*";
            m_OpenFileDialog.DereferenceLinks = false;

            // Loaded before the start page is chosen, since the touchpad switch decides whether
            // the window opens on the sensitivity page or the PTP page.
            IsTouchpadOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled;

            _currentTabIndex = 0;

            if (IsTouchpadOn)
            {
                // Touchpad on: open on sensitivity, with m_CurrentPageView matching so the first
                // Save or Cancel acts on that page.
                this.CurrentView = _touchpadSensitivitySettingsView;
                this.m_CurrentPageView = WindowTabEnum.SensitivityView;
                this.IsGlidePointTabHighlightOn_NULL = true;
                this.IsPTPTabHighlightOn = false;
            }
            else
            {
                // Touchpad off: open on the PTP page, and the two highlight values are the reverse
                // of the branch above.
                this.CurrentView = _ptpView;
                this.m_CurrentPageView = WindowTabEnum.PTPView;
                this.IsGlidePointTabHighlightOn_NULL = false;
                this.IsPTPTabHighlightOn = true;
            }

            // Started before the PTP fields are read; after this, the callback reloads those
            // fields on each PTPSwitchStatus change.
            this.SetRegWatchPTPTouchpadEnabled();

            IsTouchpadPTPOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled;
            // Same derivation as the watcher callback and Cancel: PTP on gives true, otherwise the
            // inverse of IsTouchpadOn.
            IsTouchpadPTPModeStatusOn = (IsTouchpadPTPOn == true) ? true : ((IsTouchpadOn == true) ? false : true);

            // Writes the derived status into the stored settings object only; no Set call follows
            // here.
            if (IsTouchpadPTPModeStatusOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled)
            {
                TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled = IsTouchpadPTPModeStatusOn;
            }

            ShowGPLegacySettingOptions = IsTouchpadPTPOn;

            // Legacy settings are shown whenever the touchpad is on. If that differs from the
            // stored flag the handler is called directly, because handlers are not yet registered
            // at this point, and it stores and applies the new flag.
            IsShowLegacySettingsOn = IsTouchpadOn || TPSettingsNS.TPSettings.TouchpadSettings.bShowLegacySettings;

            if (IsShowLegacySettingsOn != TPSettingsNS.TPSettings.TouchpadSettings.bShowLegacySettings)
            {
                this.OnIsShowLegacySettingsOnChanged(null);
            }

            // Stored integers become doubles here; Save truncates them back with (int).
            TappingSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nTappingSpeed;
            PointerSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nPointerSpeed;
            TouchPressure = TPSettingsNS.TPSettings.TouchpadSettings.nTouchPressure;
            PalmBlocker = TPSettingsNS.TPSettings.TouchpadSettings.nTouchGuardValue;
            IsPalmBlockerOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchGuardEnabled;
            IsTapDragLockOn = TPSettingsNS.TPSettings.TouchpadSettings.bDragLockEnabled;
            IsTapToClickOn = TPSettingsNS.TPSettings.TouchpadSettings.bTapsEnabled;
            IsZigZagOn = TPSettingsNS.TPSettings.TouchpadSettings.bZigZagEnabled;

            // Same rule used later in OnIsTouchpadOnChanged and NavigateToSensitivity.
            ShowTappingTab = IsTouchpadOn || ShowZigZagOption;

            IsButtonsOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bButtonsEnabled;
            DoubleClickSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nDoubleClickSpeed;
            IsThreeButtonTouchpad = TPSettingsNS.TPSettings.bHasThreeButtons;
            Is2ClickOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.b2ClickEnabled;
            IsDisableNaviButtonZoneOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bDisableNaviButtonZoneEnabled;

            IsScrollAndZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingEnabled;
            IsCircularScrollingOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingCircularEnabled;
            IsZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingZoomEnabled;
            ScrollSpeed = TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneSpeed;
            IsInertialScrollingScrollZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bInertialScrollEnabled;

            IsAllGesturesAllowed = TPSettingsNS.TPSettings.GestureSettings.bAllGesturesAllowed;
            if (IsAllGesturesAllowed)
            {
                // Stored gesture switch is used only when gestures are allowed at all.
                IsGesturesOn = TPSettingsNS.TPSettings.GestureSettings.bAllGesturesEnabled;
            }
            else
            {
                TPSettingsNS.TPSettings.GestureSettings.bAllGesturesEnabled = false;
                IsGesturesOn = false;
            }

            IsPanScrollingOn = TPSettingsNS.TPSettings.GestureSettings.bPanScrollEnabled;

            // Maps stored speeds to slider positions: 3 to 1, 5 to 2, 8 to 4, 9 to 5, anything
            // else to 3, so a stored 7 shows as 3. Save inverts it and turns position 3 back into
            // 7.
            if (TPSettingsNS.TPSettings.bUseAdvancedScroll)
            {
                switch (TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting)
                {
                    case 3:
                        PanScrollSpeed = 1;
                        break;

                    case 5:
                        PanScrollSpeed = 2;
                        break;

                    case 8:
                        PanScrollSpeed = 4;
                        break;

                    case 9:
                        PanScrollSpeed = 5;
                        break;

                    default:
                        PanScrollSpeed = 3;
                        break;
                }
            }
            else
            {
                // Without advanced scroll the stored number is the slider value.
                PanScrollSpeed = TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting;
            }

            IsPinchZoomOn = TPSettingsNS.TPSettings.GestureSettings.bPinchZoomEnabled;
            IsPivotRotationOn = TPSettingsNS.TPSettings.GestureSettings.bTwistRotateEnabled;

            IsInertialScrollingGesturesOn = TPSettingsNS.TPSettings.GestureSettings.bInertialPanScrollEnabled;

            IsFlickOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerVerFlickEnabled;
            IsFlick3UpOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickUpEnabled;
            IsFlick3DownOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickDownEnabled;
            IsFlick3LeftRightOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerHorFlickEnabled;
            IsQuickLaunchOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerPressEnabled;

            // Stored gesture code 1, 2 or 3 selects one of the three flags; any other value leaves
            // all three false.
            Is3QuickLaunchUseTap = TPSettingsNS.TPSettings.GestureSettings.n3FingerQuickLaunchGesture == 1;
            Is3QuickLaunchUsePress = TPSettingsNS.TPSettings.GestureSettings.n3FingerQuickLaunchGesture == 2;
            Is3QuickLaunchUseClick = TPSettingsNS.TPSettings.GestureSettings.n3FingerQuickLaunchGesture == 3;

            Is4QuickLaunchUseTap = TPSettingsNS.TPSettings.GestureSettings.n4FingerQuickLaunchGesture == 1;
            Is4QuickLaunchUsePress = TPSettingsNS.TPSettings.GestureSettings.n4FingerQuickLaunchGesture == 2;
            Is4QuickLaunchUseClick = TPSettingsNS.TPSettings.GestureSettings.n4FingerQuickLaunchGesture == 3;

            IsFlick4UpOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickUpEnabled;
            IsFlick4DownOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickDownEnabled;
            IsFlick4LeftRightOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickLeftRightEnabled;

            Is4FSwipesOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerSwipesEnabled;
            Is4QuickLaunchOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerPressEnabled;

            // OS and WM both with same On/Off design revert back to org OS design
            IsPanScrollInvertOn = !TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted;

            // Revert back to org OS motion direction
            if (TPSettingsNS.TPSettings.bUseOrgRevScrDirect)
            {
                // Net effect: the toggle equals bPanScrollInverted when bUseOrgRevScrDirect is set
                // and is its inverse otherwise.
                IsPanScrollInvertOn = TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted;
            }

            IsEdgeActionTopOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionTopEnabled;
            IsEdgeActionRightOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionRightEnabled;
            IsEdgeActionLeftOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionLeftEnabled;   

            // Each of the three lists gets its own ClickActionItem objects, built in the same
            // order so one index means the same action in all of them.
            ClickActionLeftSelections = new ObservableCollection<ClickActionItem>();

            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Click"), ActionType = ClickActionType.Click });
            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("ShortcutMenu"), ActionType = ClickActionType.ShortcutMenu });
            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("MiddleButtonClick"), ActionType = ClickActionType.MiddleButtonClick });
            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoubleClick"), ActionType = ClickActionType.DoubleClick });
            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Run"), ActionType = ClickActionType.Run });
            ClickActionLeftSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoNothing"), ActionType = ClickActionType.DoNothing });

            ClickActionRightSelections = new ObservableCollection<ClickActionItem>();

            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Click"), ActionType = ClickActionType.Click });
            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("ShortcutMenu"), ActionType = ClickActionType.ShortcutMenu });
            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("MiddleButtonClick"), ActionType = ClickActionType.MiddleButtonClick });
            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoubleClick"), ActionType = ClickActionType.DoubleClick });
            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Run"), ActionType = ClickActionType.Run });
            ClickActionRightSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoNothing"), ActionType = ClickActionType.DoNothing });

            ClickActionMiddleSelections = new ObservableCollection<ClickActionItem>();

            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Click"), ActionType = ClickActionType.Click });
            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("ShortcutMenu"), ActionType = ClickActionType.ShortcutMenu });
            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("MiddleButtonClick"), ActionType = ClickActionType.MiddleButtonClick });
            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoubleClick"), ActionType = ClickActionType.DoubleClick });
            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("Run"), ActionType = ClickActionType.Run });
            ClickActionMiddleSelections.Add(new ClickActionItem { Text = Localization.GetLocalizedStringResource("DoNothing"), ActionType = ClickActionType.DoNothing });

            // Taken before any program entry is added, so it counts only the six fixed entries.
            m_nClickActionBaseCount = this.ClickActionLeftSelections.Count;

            // Stored assignment to list index. For Run the stored program is appended as index 6
            // with Value 1, which marks it as a concrete program so selecting it does not reopen
            // the file dialog. Unknown values fall back to DoNothing at index 5.
            switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment)
            {
                case (int)ClickActionType.Click:
                    SelectedLeftButtonItem = ClickActionLeftSelections[0];
                    break;

                case (int)ClickActionType.ShortcutMenu:
                    SelectedLeftButtonItem = ClickActionLeftSelections[1];
                    break;

                case (int)ClickActionType.MiddleButtonClick:
                    SelectedLeftButtonItem = ClickActionLeftSelections[2];
                    break;

                case (int)ClickActionType.DoubleClick:
                    SelectedLeftButtonItem = ClickActionLeftSelections[3];
                    break;

                case (int)ClickActionType.Run:
                    this.m_strLeftButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath;

                    // The display text is the file name without folder or extension:
                    // C:\Tools\app.exe shows as app.
                    String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath);

                    // Insert the new application
                    ClickActionLeftSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                    SelectedLeftButtonItem = ClickActionLeftSelections[6];
                    break;

                case (int)ClickActionType.DoNothing:
                default:
                    SelectedLeftButtonItem = ClickActionLeftSelections[5];
                    break;
            }

            // Same mapping for the right button, using its own list and path field.
            switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment)
            {
                case (int)ClickActionType.Click:
                    SelectedRightButtonItem = ClickActionRightSelections[0];
                    break;

                case (int)ClickActionType.ShortcutMenu:
                    SelectedRightButtonItem = ClickActionRightSelections[1];
                    break;

                case (int)ClickActionType.MiddleButtonClick:
                    SelectedRightButtonItem = ClickActionRightSelections[2];
                    break;

                case (int)ClickActionType.DoubleClick:
                    SelectedRightButtonItem = ClickActionRightSelections[3];
                    break;

                case (int)ClickActionType.Run:
                    this.m_strRightButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath;

                    String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath);

                    // Insert the new application
                    ClickActionRightSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                    SelectedRightButtonItem = ClickActionRightSelections[6];
                    break;

                case (int)ClickActionType.DoNothing:
                default:
                    SelectedRightButtonItem = ClickActionRightSelections[5];
                    break;
            }

            // Same mapping for the middle button.
            switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment)
            {
                case (int)ClickActionType.Click:
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[0];
                    break;

                case (int)ClickActionType.ShortcutMenu:
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[1];
                    break;

                case (int)ClickActionType.MiddleButtonClick:
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                    break;

                case (int)ClickActionType.DoubleClick:
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[3];
                    break;

                case (int)ClickActionType.Run:
                    this.m_strMiddleButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath;

                    String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath);

                    // Insert the new application
                    ClickActionMiddleSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[6];
                    break;

                case (int)ClickActionType.DoNothing:
                default:
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[5];
                    break;
            }

            // Built before its base count is taken, so the count includes Run and the optional
            // Windows 10 entry but never a program entry.
            LaunchActionSelections = new ObservableCollection<LaunchActionItem>();

            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("MinimizeAll"), ActionType = LaunchActionType.MinimizeAll });
            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("BlankScreen"), ActionType = LaunchActionType.BlankScreen });
            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("LockComputer"), ActionType = LaunchActionType.LockComputer });
            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("DefaultWeb"), ActionType = LaunchActionType.DefaultWeb });
            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("DefaultMail"), ActionType = LaunchActionType.DefaultMail });

            // The extra Windows 10 entry sits at index 5 and pushes Run to index 6; without it Run
            // is index 5.
            if (IsWin10Later)
            {
                LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("Cortana"), ActionType = LaunchActionType.Cortana });
            }

            LaunchActionSelections.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("Run"), ActionType = LaunchActionType.Run });

            m_nLaunchAction3FBaseCount = this.LaunchActionSelections.Count;

            // The Run case appends the stored program and selects it by Count - 1, which works for
            // either list length; MinimizeAll and unknown values go to index 0.
            switch (TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment)
            {
                case (int)LaunchActionType.BlankScreen:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                    break;

                case (int)LaunchActionType.LockComputer:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[2];
                    break;

                case (int)LaunchActionType.DefaultWeb:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[3];
                    break;

                case (int)LaunchActionType.DefaultMail:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[4];
                    break;

                case (int)LaunchActionType.Cortana:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[5];
                    break;

                case (int)LaunchActionType.Run:
                    this.m_str3FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString;

                    String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString);
                    LaunchActionSelections.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[LaunchActionSelections.Count - 1];
                    break;

                default:
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[0];
                    break;
            }

            // Four-finger list, built the same way but with its own Windows 10 entry.
            LaunchActionSelections4F = new ObservableCollection<LaunchActionItem>();

            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("MinimizeAll"), ActionType = LaunchActionType.MinimizeAll });
            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("BlankScreen"), ActionType = LaunchActionType.BlankScreen });
            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("LockComputer"), ActionType = LaunchActionType.LockComputer });
            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("DefaultWeb"), ActionType = LaunchActionType.DefaultWeb });
            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("DefaultMail"), ActionType = LaunchActionType.DefaultMail });

            if (IsWin10Later)
            {
                LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("ActionCenter"), ActionType = LaunchActionType.ActionCenter });
            }

            LaunchActionSelections4F.Add(new LaunchActionItem { Text = Localization.GetLocalizedStringResource("Run"), ActionType = LaunchActionType.Run });

            m_nLaunchAction4FBaseCount = this.LaunchActionSelections4F.Count;

            // Same mapping as the three-finger switch, against n4FingerPressAssignment.
            switch (TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment)
            {
                case (int)LaunchActionType.BlankScreen:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                    break;

                case (int)LaunchActionType.LockComputer:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[2];
                    break;

                case (int)LaunchActionType.DefaultWeb:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[3];
                    break;

                case (int)LaunchActionType.DefaultMail:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[4];
                    break;

                case (int)LaunchActionType.ActionCenter:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[5];
                    break;

                case (int)LaunchActionType.Run:
                    this.m_str4FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString;

                    String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString);
                    LaunchActionSelections4F.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[LaunchActionSelections4F.Count - 1];
                    break;

                default:
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[0];
                    break;
            }

            // Fixed three-entry list; its order matches the switch below.
            ScrollZoneSizeSelections = new ObservableCollection<ScrollZoneSizeItem>();

            ScrollZoneSizeSelections.Add(new ScrollZoneSizeItem { Text = Localization.GetLocalizedStringResource("Narrow"), Type = ScrollZoneSizeType.Narrow });
            ScrollZoneSizeSelections.Add(new ScrollZoneSizeItem { Text = Localization.GetLocalizedStringResource("Normal"), Type = ScrollZoneSizeType.Normal });
            ScrollZoneSizeSelections.Add(new ScrollZoneSizeItem { Text = Localization.GetLocalizedStringResource("Wide"), Type = ScrollZoneSizeType.Wide });

            // Only the Horizontal width is read; Save later writes the same type to both
            // Horizontal and Vertical. Wide and any unknown value select index 2.
            switch (TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneWidth.Horizontal)
            {
                case (int)ScrollZoneSizeType.Narrow:
                    SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[0];
                    break;

                case (int)ScrollZoneSizeType.Normal:
                    SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[1];
                    break;
                    
                case (int)ScrollZoneSizeType.Wide:
                default:
                    SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[2];
                    break;
            }

            #region [ Property Handlers ]

            // Handlers are wired only after every property has its initial value. Each
            // registration pairs a property with the method to run for it; most of those methods
            // only enable Save, Cancel and Default.
            PropertyChangedHandler handler = new PropertyChangedHandler(this);

            // The two highlight handlers and the mode-status handler below are empty, so those
            // properties feed bindings only.
            handler.RegisterHandler<object>(() => this.IsPTPTabHighlightOn, this.OnIsPTPTabHighlightOn_Changed);
            handler.RegisterHandler<object>(() => this.IsGlidePointTabHighlightOn_NULL, this.OnIsGlidePointTabHighlightOn_NULL_Changed);
            handler.RegisterHandler<bool>(() => IsShowLegacySettingsOn, this.OnIsShowLegacySettingsOnChanged);
            handler.RegisterHandler<bool>(() => IsTouchpadPTPModeStatusOn, this.OnIsTouchpadPTPModeStatusOnChanged);
            handler.RegisterHandler<bool>(() => IsTouchpadPTPOn, this.OnIsTouchpadPTPOnChanged);
            handler.RegisterHandler<bool>(() => IsTouchpadOn, this.OnIsTouchpadOnChanged);
            handler.RegisterHandler<double>(() => TappingSpeed, this.OnTappingSpeedChanged);
            handler.RegisterHandler<double>(() => PointerSpeed, this.OnPointerSpeedChanged);
            handler.RegisterHandler<double>(() => TouchPressure, this.OnTouchPressureChanged);
            handler.RegisterHandler<double>(() => PalmBlocker, this.OnPalmBlockerChanged);
            handler.RegisterHandler<bool>(() => IsZigZagOn, this.OnIsZigZagOnChanged);
            handler.RegisterHandler<bool>(() => IsPalmBlockerOn, this.OnIsPalmBlockerOnChanged);
            handler.RegisterHandler<bool>(() => IsTapDragLockOn, this.OnIsTapDragLockOnChanged);
            handler.RegisterHandler<bool>(() => IsTapToClickOn, this.OnIsTapToClickOnChanged);
            handler.RegisterHandler<ClickActionItem>(() => SelectedLeftButtonItem, this.OnSelectedLeftButtonItemChanged);
            handler.RegisterHandler<ClickActionItem>(() => SelectedRightButtonItem, this.OnSelectedRightButtonItemChanged);
            handler.RegisterHandler<ClickActionItem>(() => SelectedMiddleButtonItem, this.OnSelectedMiddleButtonItemChanged);
            handler.RegisterHandler<bool>(() => IsButtonsOn, this.OnIsButtonsOnChanged);
            handler.RegisterHandler<bool>(() => Is2ClickOn, this.OnIs2ClickOnChanged);
            handler.RegisterHandler<bool>(() => IsDisableNaviButtonZoneOn, this.OnIsDisableNaviButtonZoneOnChanged);
            handler.RegisterHandler<double>(() => DoubleClickSpeed, this.OnDoubleClickSpeedChanged);
            handler.RegisterHandler<bool>(() => IsScrollAndZoomOn, this.OnIsScrollAndZoomOnChanged);
            handler.RegisterHandler<ScrollZoneSizeItem>(() => SelectedScrollZoneSizeItem, this.OnSelectedScrollZoneSizeItemChanged);
            handler.RegisterHandler<bool>(() => IsInertialScrollingScrollZoomOn, this.OnIsInertialScrollingScrollZoomOnChanged);
            handler.RegisterHandler<bool>(() => IsCircularScrollingOn, this.OnIsCircularScrollingOnChanged);
            handler.RegisterHandler<bool>(() => IsZoomOn, this.OnIsZoomOnChanged);
            handler.RegisterHandler<double>(() => ScrollSpeed, this.OnScrollSpeedChanged);
            handler.RegisterHandler<double>(() => PanScrollSpeed, this.OnPanScrollSpeedChanged);
            handler.RegisterHandler<bool>(() => IsGesturesOn, this.OnIsGesturesOnChanged);
            handler.RegisterHandler<bool>(() => IsPanScrollingOn, this.OnIsPanScrollingOnChanged);
            handler.RegisterHandler<bool>(() => IsInertialScrollingGesturesOn, this.OnIsInertialScrollingGesturesOnChanged);
            handler.RegisterHandler<bool>(() => IsPinchZoomOn, this.OnIsPinchZoomOnChanged);
            handler.RegisterHandler<bool>(() => IsPivotRotationOn, this.OnIsPivotRotationOnChanged);
            handler.RegisterHandler<bool>(() => IsFlickOn, this.OnIsFlickOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick3UpOn, this.OnIsFlick3UpOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick3DownOn, this.OnIsFlick3DownOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick3LeftRightOn, this.OnIsFlick3LeftRightOnChanged);
            handler.RegisterHandler<bool>(() => IsQuickLaunchOn, this.OnIsQuickLaunchOnChanged);
            handler.RegisterHandler<LaunchActionItem>(() => SelectedMultiFingerGestureQuickLaunchItem, this.OnSelectedMultiFingerGestureQuickLaunchItemChanged);
            handler.RegisterHandler<bool>(() => IsPanScrollInvertOn, this.OnIsPanScrollInvertOnChanged);
            handler.RegisterHandler<bool>(() => IsEdgeActionTopOn, this.OnIsEdgeActionTopOnChanged);
            handler.RegisterHandler<bool>(() => IsEdgeActionRightOn, this.OnIsEdgeActionRightOnChanged);
            handler.RegisterHandler<bool>(() => IsEdgeActionLeftOn, this.OnIsEdgeActionLeftOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick4UpOn, this.OnIsFlick4UpOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick4DownOn, this.OnIsFlick4DownOnChanged);
            handler.RegisterHandler<bool>(() => IsFlick4LeftRightOn, this.OnIsFlick4LeftRightOnChanged);
            handler.RegisterHandler<bool>(() => Is4FSwipesOn, this.OnIs4FSwipesOnChanged);
            handler.RegisterHandler<bool>(() => Is4QuickLaunchOn, this.OnIs4QuickLaunchOnChanged);
            handler.RegisterHandler<LaunchActionItem>(() => Selected4FingerGestureQuickLaunchItem, this.OnSelected4FingerGestureQuickLaunchItemChanged);

            #endregion [ Property Handlers ]
        }

        #endregion Constructors
        
        /// <summary>
        /// Starts a WMI watch on PTPSwitchStatus under the current user's copy of sRegKey. WMI
        /// registry event queries do not accept HKEY_CURRENT_USER, so the query names HKEY_USERS
        /// and prefixes the key path with the user's SID.
        /// </summary>
        private void SetRegWatchPTPTouchpadEnabled()
        {
            String sRegKey = @"SOFTWARE\Veltafen\Apoint";

            try
            {
                using WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
                using Microsoft.Win32.RegistryKey ptpKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sRegKey);
                // If the key does not exist no watcher is created, and a watcher from an earlier
                // call is left as it was.
                if (ptpKey == null)
                {
                    return;
                }
                
                // Replace doubles every backslash because WQL treats a backslash inside a string
                // literal as an escape, and the separator after the SID is written already
                // doubled.
                WqlEventQuery query = new WqlEventQuery(
                                                string.Format("SELECT * FROM RegistryValueChangeEvent WHERE Hive='HKEY_USERS' AND ((KeyPath='{0}\\\\{1}'AND(ValueName = 'PTPSwitchStatus' )))", currentUser.User.Value, sRegKey.Replace("\\", "\\\\")));                

                // Held in a field so it can be stopped when saving, cancelling and finalizing. The
                // watcher it replaces is disposed.
                if (this.registryWatcherPTPTouchpadEnabled != null)
                    this.registryWatcherPTPTouchpadEnabled.Dispose();
                // EventArrived is attached before Start; the handler then runs once per change of
                // PTPSwitchStatus.
                this.registryWatcherPTPTouchpadEnabled = new ManagementEventWatcher(query);
                this.registryWatcherPTPTouchpadEnabled.EventArrived += new EventArrivedEventHandler(RegistryWatchPTPTouchpadEnabledHandleEvent);
                this.registryWatcherPTPTouchpadEnabled.Start();
            }
            catch (ManagementException err)
            {
                // Only ManagementException is caught and reported in a message box; any other
                // exception leaves the method.
                MessageBox.Show("An error occurred while trying to receive an event: " + err.Message);
            }
        }
                
        /// <summary>
        /// Only stops the watcher. The next start disposes it and creates a new one.
        /// </summary>
        private void ClearRegWatchPTPTouchpadEnabled()
        {
            // A null field, from a start that found no key, makes this call do nothing.
            if (registryWatcherPTPTouchpadEnabled != null)
                registryWatcherPTPTouchpadEnabled.Stop();
        }

        /// <summary>
        /// EventArrived is raised on a thread other than the UI thread, so all work is marshalled
        /// with Dispatcher.Invoke, which blocks that thread until the UI thread has run the update.
        /// </summary>
        private void RegistryWatchPTPTouchpadEnabledHandleEvent(object sender, EventArrivedEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // While false, the PTP handler that the assignment below triggers does not enable
                // Save and Cancel; the flag is set back to true at the end.
                m_AllowSaveButtonChange = false;

                // Refreshes the stored PTP flag before the view model copies it.
                TPSettingsNS.TPSettings.TouchpadSettings.GetPTPEnabledSetting();

                // Assigning IsTouchpadPTPOn runs its handler, which turns IsTouchpadOn off if PTP
                // is now on.
                IsTouchpadPTPOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled;
                ShowGPLegacySettingOptions = IsTouchpadPTPOn;
                IsTouchpadPTPModeStatusOn = (IsTouchpadPTPOn == true) ? true : ((IsTouchpadOn == true) ? false : true);

                if (IsTouchpadPTPModeStatusOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled)
                {
                    TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled = IsTouchpadPTPModeStatusOn;
                }

                // If IsTouchpadOn now differs from stored, for instance because that handler
                // turned it off, the stored flag is set to match and SetDevicesEnable is called at
                // once, without Save.
                if (IsTouchpadOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled)
                {
                    TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled = IsTouchpadOn;

                    TPSettingsNS.TPSettings.SetDevicesEnable();
                }

                m_AllowSaveButtonChange = true;
            }));
        }

        #region Events

        /// <summary>
        /// Clears the dirty state the same way as the handlers below.
        /// </summary>
        private void OnIsScrollingOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        private void OnIsPTPTabHighlightOn_Changed(object obj)
        {
        }

        private void OnIsGlidePointTabHighlightOn_NULL_Changed(object obj)
        {
        }

        /// <summary>
        /// Applies immediately on every change; unlike the other handlers it does not enable Save.
        /// </summary>
        private void OnIsShowLegacySettingsOnChanged(object obj)
        {
            TPSettingsNS.TPSettings.TouchpadSettings.bShowLegacySettings = IsShowLegacySettingsOn;
            TPSettingsNS.TPSettings.SetShowLegacySettingsEnable();
        }

        private void OnIsTouchpadPTPModeStatusOnChanged(object obj)
        {
        }

        /// <summary>
        /// Turning PTP on turns the touchpad switch off with notifications muted, so
        /// OnIsTouchpadOnChanged does not react and turn PTP off again, then marks the mode status
        /// on. Turning PTP off leaves the touchpad switch as it is.
        /// </summary>
        private void OnIsTouchpadPTPOnChanged(object obj)
        {
            if (UseNotifyPropertyChanged)
            {
                if (IsTouchpadPTPOn)
                {
                    // Disable the GlidePoint iff IsPTPOn is enabled
                    UseNotifyPropertyChanged = false;
                    if (IsTouchpadOn)
                    {
                        // Mute the OnIsTouchpadOnChanged event-handler
                        // using the UseNotifyPropertyChanged switch to set the IsTouchpadOnChanged value
                        IsTouchpadOn = false;
                    }

                    UseNotifyPropertyChanged = true;

                    IsTouchpadPTPModeStatusOn = true;
                }

                // Skipped during the watcher callback, so an outside change does not leave Save
                // and Cancel enabled.
                if (m_AllowSaveButtonChange)
                {
                    IsSaveEnabled = true;
                    IsCancelEnabled = true;
                    IsDefaultEnabled = true;
                }
            }
        }

        /// <summary>
        /// Mirror of OnIsTouchpadPTPOnChanged: turning the touchpad on turns PTP off with
        /// notifications muted and sets the mode status off. It enables Save and Cancel with no
        /// m_AllowSaveButtonChange check.
        /// </summary>
        private void OnIsTouchpadOnChanged(object obj)
        {
            if (UseNotifyPropertyChanged)
            {
                if (IsTouchpadOn)
                {
                    // Disable the PTP iff IsTouchpadOn is enabled
                    UseNotifyPropertyChanged = false;
                    if (IsTouchpadPTPOn)
                    {
                        IsTouchpadPTPOn = false;
                    }

                    UseNotifyPropertyChanged = true;

                    IsTouchpadPTPModeStatusOn = false;
                }

                // Runs for both on and off, so the tapping tab hides when the touchpad goes off
                // and zig-zag is not offered.
                ShowTappingTab = IsTouchpadOn || ShowZigZagOption;

                IsSaveEnabled = true;
                IsCancelEnabled = true;
                IsDefaultEnabled = true;
            }
        }

        /// <summary>
        /// Like the handlers that follow, its only job is marking the current page as edited by
        /// enabling Save, Cancel and Default; the value reaches stored settings only when Save
        /// runs.
        /// </summary>
        private void OnIsTapToClickOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save stores the drag lock with the tapping speed.
        /// </summary>
        private void OnIsTapDragLockOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save compares it with bTouchGuardEnabled.
        /// </summary>
        private void OnIsPalmBlockerOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save compares it with bZigZagEnabled.
        /// </summary>
        private void OnIsZigZagOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Fires for every slider move, since the setter has no equality check.
        /// </summary>
        private void OnPalmBlockerChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save truncates the value to int before storing.
        /// </summary>
        private void OnTouchPressureChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save calls SetPointerSpeed only if the value differs.
        /// </summary>
        private void OnPointerSpeedChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; the tapping speed is written only on Save.
        /// </summary>
        private void OnTappingSpeedChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Only the Run entry with Value 0 needs work: it opens the file dialog and rebuilds the
        /// list tail. Any other selection, including a chosen program with Value 1, just marks the
        /// page edited. A null selection is ignored and leaves the Save buttons as they were.
        /// </summary>
        private void OnSelectedLeftButtonItemChanged(object obj)
        {
            if (SelectedLeftButtonItem == null)
            {
                return;
            }
            else if (SelectedLeftButtonItem.ActionType == ClickActionType.Run && SelectedLeftButtonItem.Value == 0)
            {
                // A self-caused notification: the list edits below already counted it, so it is
                // swallowed instead of reopening the dialog.
                if (m_nLeftButtonChangedRefCount > 0)
                {
                    m_nLeftButtonChangedRefCount--;
                    return;
                }
                try
                {
                    String strDir;
                    String strFile;

                    // The dialog opens at the pending path if that file still exists, else at the
                    // stored path, else with empty name and folder.
                    if (File.Exists(m_strLeftButtonPath))
                    {
                        strDir = Path.GetDirectoryName(m_strLeftButtonPath);
                        strFile = Path.GetFileName(m_strLeftButtonPath);
                    }
                    else if (File.Exists(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath))
                    {
                        strDir = Path.GetDirectoryName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath);
                        strFile = Path.GetFileName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath);
                    }
                    else
                    {
                        strDir = "";
                        strFile = "";
                    }

                    m_OpenFileDialog.FileName = strFile;
                    m_OpenFileDialog.InitialDirectory = strDir;

                    // ShowDialog returns a nullable bool, so only an explicit true counts as OK.
                    if (m_OpenFileDialog.ShowDialog() == true)
                    {
                        this.m_strLeftButtonPath = m_OpenFileDialog.FileName;
                        String strRunText = Path.GetFileNameWithoutExtension(this.m_strLeftButtonPath);

                        // Removes an earlier program entry so the list never holds more than one;
                        // with a base of 6 and Count 7 the entry at index 6 is removed and the new
                        // one is added back at index 6.
                        if (this.m_nClickActionBaseCount < this.ClickActionLeftSelections.Count)
                        {
                            this.m_nLeftButtonChangedRefCount++;
                            this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);
                        }
                        // Counts the notification that the addition and selection below will
                        // cause, before they happen.
                        this.m_nLeftButtonChangedRefCount++;

                        // Insert the new application
                        ClickActionLeftSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                        // Selecting the new entry re-enters this handler with Value 1, which only
                        // marks the page edited.
                        SelectedLeftButtonItem = ClickActionLeftSelections[ClickActionLeftSelections.Count - 1];
                    }
                    else
                    {
                        // On cancel the pending path falls back to the stored path when one
                        // exists, and keeps any earlier pending path otherwise.
                        if (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath.Length > 0)
                        {
                            this.m_strLeftButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath;
                        }

                        // Drops the program entry so the list is back to its fixed entries before
                        // the stored assignment is reselected.
                        if (this.m_nClickActionBaseCount < this.ClickActionLeftSelections.Count)
                        {
                            this.m_nLeftButtonChangedRefCount++;
                            this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);
                        }
                        {
                            // Takes the last entry, removes it and appends the same object again,
                            // leaving order and contents unchanged; the removal is counted like
                            // the others.
                            ClickActionItem selectedClickActionItem = this.ClickActionLeftSelections[this.ClickActionLeftSelections.Count - 1];

                            this.m_nLeftButtonChangedRefCount++;
                            this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);

                            this.ClickActionLeftSelections.Add(selectedClickActionItem);
                        }

                        // Reselects what is stored, as the constructor does, re-adding the stored
                        // program at index 6 when the stored assignment is Run.
                        switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedLeftButtonItem = ClickActionLeftSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedLeftButtonItem = ClickActionLeftSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedLeftButtonItem = ClickActionLeftSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedLeftButtonItem = ClickActionLeftSelections[3];
                                break;

                            case (int)ClickActionType.Run:
                                this.m_strLeftButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath;

                                String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath);

                                // After the earlier removal Count equals the base, so the stored
                                // program is appended once and index 6 is valid.
                                if (this.m_nClickActionBaseCount < this.ClickActionLeftSelections.Count)
                                {
                                    this.m_nLeftButtonChangedRefCount++;
                                    this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);
                                }

                                if (this.m_nClickActionBaseCount == this.ClickActionLeftSelections.Count)
                                {
                                    this.m_nLeftButtonChangedRefCount++;
                                    // Insert the new application
                                    ClickActionLeftSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                                }

                                SelectedLeftButtonItem = ClickActionLeftSelections[6];
                                break;

                            case (int)ClickActionType.DoNothing:
                            default:
                                SelectedLeftButtonItem = ClickActionLeftSelections[5];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception from the path calls or the dialog clears the pending path and
                    // falls back to index 0, Click.
                    this.m_strLeftButtonPath = "";
                    SelectedLeftButtonItem = ClickActionLeftSelections[0];
                }
            }

            // Reached for every non-null selection except a swallowed one: clears the counter and
            // marks the page edited.
            this.m_nLeftButtonChangedRefCount = 0;
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Right-button copy of the left-button handler, on its own list, path and counter.
        /// </summary>
        private void OnSelectedRightButtonItemChanged(object obj)
        {
            if (SelectedRightButtonItem == null)
            {
                return;
            }
            else if (SelectedRightButtonItem.ActionType == ClickActionType.Run && SelectedRightButtonItem.Value == 0)
            {
                // Swallows a notification the list edits below already counted.
                if (m_nRightButtonChangedRefCount > 0)
                {
                    m_nRightButtonChangedRefCount--;
                    return;
                }
                try
                {
                    String strDir;
                    String strFile;

                    // Dialog start folder: pending path, then stored path, then nothing.
                    if (File.Exists(m_strRightButtonPath))
                    {
                        strDir = Path.GetDirectoryName(m_strRightButtonPath);
                        strFile = Path.GetFileName(m_strRightButtonPath);
                    }
                    else if (File.Exists(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath))
                    {
                        strDir = Path.GetDirectoryName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath);
                        strFile = Path.GetFileName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath);
                    }
                    else
                    {
                        strDir = "";
                        strFile = "";
                    }

                    m_OpenFileDialog.FileName = strFile;
                    m_OpenFileDialog.InitialDirectory = strDir;

                    if (m_OpenFileDialog.ShowDialog() == true)
                    {
                        this.m_strRightButtonPath = m_OpenFileDialog.FileName;
                        String strRunText = Path.GetFileNameWithoutExtension(this.m_strRightButtonPath);

                        // Keeps at most one program entry, replacing any earlier one at index 6.
                        if (this.m_nClickActionBaseCount < this.ClickActionRightSelections.Count)
                        {
                            this.m_nRightButtonChangedRefCount++;
                            this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);
                        }
                        this.m_nRightButtonChangedRefCount++;
                        // Insert the new application
                        ClickActionRightSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                        SelectedRightButtonItem = ClickActionRightSelections[ClickActionRightSelections.Count - 1];
                    }
                    else
                    {
                        if (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath.Length > 0)
                        {
                            this.m_strRightButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath;
                        }

                        if (this.m_nClickActionBaseCount < this.ClickActionRightSelections.Count)
                        {
                            this.m_nRightButtonChangedRefCount++;
                            this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);
                        }
                        {
                            // Remove-and-append of the last fixed entry, DoNothing, leaving the
                            // list unchanged in order.
                            ClickActionItem selectedClickActionItem = this.ClickActionRightSelections[this.ClickActionRightSelections.Count - 1];

                            this.m_nRightButtonChangedRefCount++;
                            this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);

                            this.ClickActionRightSelections.Add(selectedClickActionItem);
                        }

                        // Reselects the stored right-button assignment.
                        switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedRightButtonItem = ClickActionRightSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedRightButtonItem = ClickActionRightSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedRightButtonItem = ClickActionRightSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedRightButtonItem = ClickActionRightSelections[3];
                                break;

                            case (int)ClickActionType.Run:
                                this.m_strRightButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath;

                                String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath);

                                if (this.m_nClickActionBaseCount < this.ClickActionRightSelections.Count)
                                {
                                    this.m_nRightButtonChangedRefCount++;
                                    this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);
                                }
                                if (this.m_nClickActionBaseCount == this.ClickActionRightSelections.Count)
                                {
                                    this.m_nRightButtonChangedRefCount++;
                                    // Insert the new application
                                    ClickActionRightSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                                }

                                SelectedRightButtonItem = ClickActionRightSelections[6];
                                break;

                            case (int)ClickActionType.DoNothing:
                            default:
                                SelectedRightButtonItem = ClickActionRightSelections[5];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    this.m_strRightButtonPath = "";
                    // On an exception this handler falls back to index 1, ShortcutMenu.
                    SelectedRightButtonItem = ClickActionRightSelections[1];
                }
            }

            // Clears the counter and marks the page edited.
            this.m_nRightButtonChangedRefCount = 0;
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Middle-button copy of the same flow, on its own list, path and counter.
        /// </summary>
        private void OnSelectedMiddleButtonItemChanged(object obj)
        {
            if (SelectedMiddleButtonItem == null)
            {
                return;
            }
            else if (SelectedMiddleButtonItem.ActionType == ClickActionType.Run && SelectedMiddleButtonItem.Value == 0)
            {
                if (m_nMiddleButtonChangedRefCount > 0)
                {
                    m_nMiddleButtonChangedRefCount--;
                    return;
                }
                try
                {
                    string dir;
                    string file;

                    // Dialog start folder: pending path, then stored path, then nothing.
                    if (File.Exists(m_strMiddleButtonPath))
                    {
                        dir = Path.GetDirectoryName(m_strMiddleButtonPath);
                        file = Path.GetFileName(m_strMiddleButtonPath);
                    }
                    else if (File.Exists(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath))
                    {
                        dir = Path.GetDirectoryName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath);
                        file = Path.GetFileName(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath);
                    }
                    else
                    {
                        dir = "";
                        file = "";
                    }

                    m_OpenFileDialog.FileName = file;
                    m_OpenFileDialog.InitialDirectory = dir;

                    if (m_OpenFileDialog.ShowDialog() == true)
                    {
                        this.m_strMiddleButtonPath = m_OpenFileDialog.FileName;
                        String strRunText = Path.GetFileNameWithoutExtension(this.m_strMiddleButtonPath);

                        // Keeps at most one program entry, replacing any earlier one at index 6.
                        if (this.m_nClickActionBaseCount < this.ClickActionMiddleSelections.Count)
                        {
                            this.m_nMiddleButtonChangedRefCount++;
                            this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);
                        }
                        this.m_nMiddleButtonChangedRefCount++;
                        // Insert the new application
                        ClickActionMiddleSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                        SelectedMiddleButtonItem = ClickActionMiddleSelections[ClickActionMiddleSelections.Count - 1];
                    }
                    else
                    {
                        if (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath.Length > 0)
                        {
                            this.m_strMiddleButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath;
                        }

                        if (this.m_nClickActionBaseCount < this.ClickActionMiddleSelections.Count)
                        {
                            this.m_nMiddleButtonChangedRefCount++;
                            this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);
                        }
                        {
                            // Remove-and-append of the last fixed entry, leaving the list
                            // unchanged in order.
                            ClickActionItem selectedClickActionItem = this.ClickActionMiddleSelections[this.ClickActionMiddleSelections.Count - 1];

                            this.m_nMiddleButtonChangedRefCount++;
                            this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);

                            this.ClickActionMiddleSelections.Add(selectedClickActionItem);
                        }

                        // Reselects the stored middle-button assignment.
                        switch (TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[3];
                                break;

                            case (int)ClickActionType.Run:
                                this.m_strMiddleButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath;

                                String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath);

                                if (this.m_nClickActionBaseCount < this.ClickActionMiddleSelections.Count)
                                {
                                    this.m_nMiddleButtonChangedRefCount++;
                                    this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);
                                }
                                if (this.m_nClickActionBaseCount == this.ClickActionMiddleSelections.Count)
                                {
                                    this.m_nMiddleButtonChangedRefCount++;
                                    // Insert the new application
                                    ClickActionMiddleSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                                }

                                SelectedMiddleButtonItem = ClickActionMiddleSelections[6];
                                break;

                            case (int)ClickActionType.DoNothing:
                            default:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[5];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    this.m_strMiddleButtonPath = "";
                    // On an exception this handler falls back to index 2, MiddleButtonClick.
                    SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                }
            }

            this.m_nMiddleButtonChangedRefCount = 0;
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; the value is written only when Save finds it differs from
        /// nDoubleClickSpeed.
        /// </summary>
        private void OnDoubleClickSpeedChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save applies the switch through SetDevicesEnable.
        /// </summary>
        private void OnIsButtonsOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save applies it through Set2ClickEnable.
        /// </summary>
        private void OnIs2ClickOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save applies it through SetDisableNaviButtonZoneEnable.
        /// </summary>
        private void OnIsDisableNaviButtonZoneOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save writes bTwistRotateEnabled.
        /// </summary>
        private void OnIsPivotRotationOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save writes bPinchZoomEnabled.
        /// </summary>
        private void OnIsPinchZoomOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save writes the switch with the speed.
        /// </summary>
        private void OnIsPanScrollingOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save calls SetPanScrollInertial if it differs.
        /// </summary>
        private void OnIsInertialScrollingGesturesOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save calls SetAllGesturesEnable if it differs.
        /// </summary>
        private void OnIsGesturesOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; the speed is truncated to int on Save.
        /// </summary>
        private void OnScrollSpeedChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Fires for slider moves; Save translates the position into a stored value.
        /// </summary>
        private void OnPanScrollSpeedChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; stored in the grouped scroll flags.
        /// </summary>
        private void OnIsZoomOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; stored in the grouped scroll flags.
        /// </summary>
        private void OnIsCircularScrollingOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; stored in the grouped scroll flags.
        /// </summary>
        private void OnIsScrollAndZoomOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; stored in the grouped scroll flags.
        /// </summary>
        private void OnIsInertialScrollingScrollZoomOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the scroll page edited; Save writes the type to both zone widths.
        /// </summary>
        private void OnSelectedScrollZoneSizeItemChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Same dialog flow as the button handlers, on the three-finger launch list. The chosen
        /// program is always the last entry, found through Count - 1, because its index depends on
        /// IsWin10Later.
        /// </summary>
        private void OnSelectedMultiFingerGestureQuickLaunchItemChanged(object obj)
        {
            if (SelectedMultiFingerGestureQuickLaunchItem == null)
            {
                return;
            }
            else if (SelectedMultiFingerGestureQuickLaunchItem.ActionType == LaunchActionType.Run && SelectedMultiFingerGestureQuickLaunchItem.Value == 0)
            {
                // Swallows a notification the list edits below already counted.
                if (m_nMultiFingerGestureQuickLaunchChangedRefCount > 0)
                {
                    m_nMultiFingerGestureQuickLaunchChangedRefCount--;
                    return;
                }
                try
                {
                    String strDir;
                    String strFile;

                    // Dialog start folder: pending path, then the stored three-finger path, then
                    // nothing.
                    if (File.Exists(m_str3FingerPressPath))
                    {
                        strDir = Path.GetDirectoryName(m_str3FingerPressPath);
                        strFile = Path.GetFileName(m_str3FingerPressPath);
                    }
                    else if (File.Exists(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString))
                    {
                        strDir = Path.GetDirectoryName(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString);
                        strFile = Path.GetFileName(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString);
                    }
                    else
                    {
                        strDir = "";
                        strFile = "";
                    }

                    m_OpenFileDialog.FileName = strFile;
                    m_OpenFileDialog.InitialDirectory = strDir;

                    if (m_OpenFileDialog.ShowDialog() == true)
                    {
                        this.m_str3FingerPressPath = m_OpenFileDialog.FileName;
                        String strRunText = Path.GetFileNameWithoutExtension(this.m_str3FingerPressPath);

                        // m_nLaunchAction3FBaseCount is 6 or 7, so a program entry exists only
                        // when Count exceeds it.
                        if (this.m_nLaunchAction3FBaseCount < this.LaunchActionSelections.Count)
                        {
                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);
                        }
                        this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;

                        // Insert the new application
                        LaunchActionSelections.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[LaunchActionSelections.Count - 1];                   
                    }
                    else
                    {
                        // On cancel the pending path falls back to the stored path when one
                        // exists.
                        if (TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString.Length > 0)
                        {
                            this.m_str3FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString;
                        }

                        if (this.m_nLaunchAction3FBaseCount < this.LaunchActionSelections.Count)
                        {
                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);
                        }
                        {
                            // Remove-and-append of the last fixed entry, which is Run, leaving the
                            // list unchanged in order.
                            LaunchActionItem selectedLaunchActionItem = this.LaunchActionSelections[this.LaunchActionSelections.Count - 1];

                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);

                            this.LaunchActionSelections.Add(selectedLaunchActionItem);
                        }

                        // Reselects the stored three-finger assignment.
                        switch (TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment)
                        {
                            case (int)LaunchActionType.BlankScreen:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                                break;

                            case (int)LaunchActionType.LockComputer:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[2];
                                break;

                            case (int)LaunchActionType.DefaultWeb:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[3];
                                break;

                            case (int)LaunchActionType.DefaultMail:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[4];
                                break;

                            case (int)LaunchActionType.Cortana:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[5];
                                break;

                            // Re-adds the stored program once and selects it as the last entry.
                            case (int)LaunchActionType.Run:
                                this.m_str3FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString;

                                String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString);

                                if (this.m_nLaunchAction3FBaseCount < this.LaunchActionSelections.Count)
                                {
                                    this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                    this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);
                                }
                                if (this.m_nLaunchAction3FBaseCount == this.LaunchActionSelections.Count)
                                {
                                    this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                    LaunchActionSelections.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                                }

                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[LaunchActionSelections.Count - 1];
                                break;

                            default:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[0];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // On an exception the pending path is cleared and index 1, BlankScreen, is
                    // selected.
                    this.m_str3FingerPressPath = "";
                    SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                }
            }

            // Clears the counter and marks the page edited.
            this.m_nMultiFingerGestureQuickLaunchChangedRefCount = 0;
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save calls Set3FingerPress if it differs.
        /// </summary>
        private void OnIsQuickLaunchOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save writes both flick directions from this switch.
        /// </summary>
        private void OnIsFlickOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save applies the invert rule before storing.
        /// </summary>
        private void OnIsPanScrollInvertOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; the three edge flags are stored together.
        /// </summary>
        private void OnIsEdgeActionTopOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; the three edge flags are stored together.
        /// </summary>
        private void OnIsEdgeActionRightOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; the three edge flags are stored together.
        /// </summary>
        private void OnIsEdgeActionLeftOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; saved only when four-finger flick or press support is shown.
        /// </summary>
        private void OnIsFlick3UpOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; saved only when four-finger flick or press support is shown.
        /// </summary>
        private void OnIsFlick3DownOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; saved only when four-finger flick or press support is shown.
        /// </summary>
        private void OnIsFlick3LeftRightOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; the four-finger flick flags are stored together.
        /// </summary>
        private void OnIsFlick4UpOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; the four-finger flick flags are stored together.
        /// </summary>
        private void OnIsFlick4DownOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; the four-finger flick flags are stored together.
        /// </summary>
        private void OnIsFlick4LeftRightOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the page edited; Save calls Set4FingerSwipes if it differs.
        /// </summary>
        private void OnIs4FSwipesOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Four-finger version of the same flow on LaunchActionSelections4F and
        /// m_str4FingerPressPath, with the program again found as the last entry.
        /// </summary>
        private void OnSelected4FingerGestureQuickLaunchItemChanged(object obj)
        {
            if (Selected4FingerGestureQuickLaunchItem == null)
            {
                return;
            }
            else if (Selected4FingerGestureQuickLaunchItem.ActionType == LaunchActionType.Run && Selected4FingerGestureQuickLaunchItem.Value == 0)
            {
                if (m_nMultiFingerGestureQuickLaunchChangedRefCount > 0)
                {
                    m_nMultiFingerGestureQuickLaunchChangedRefCount--;
                    return;
                }
                try
                {
                    String strDir;
                    String strFile;

                    // Dialog start folder: pending path, then the stored four-finger path, then
                    // nothing.
                    if (File.Exists(m_str4FingerPressPath))
                    {
                        strDir = Path.GetDirectoryName(m_str4FingerPressPath);
                        strFile = Path.GetFileName(m_str4FingerPressPath);
                    }
                    else if (File.Exists(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString))
                    {
                        strDir = Path.GetDirectoryName(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString);
                        strFile = Path.GetFileName(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString);
                    }
                    else
                    {
                        strDir = "";
                        strFile = "";
                    }

                    m_OpenFileDialog.FileName = strFile;
                    m_OpenFileDialog.InitialDirectory = strDir;

                    if (m_OpenFileDialog.ShowDialog() == true)
                    {
                        this.m_str4FingerPressPath = m_OpenFileDialog.FileName;
                        String strRunText = Path.GetFileNameWithoutExtension(this.m_str4FingerPressPath);

                        // Keeps at most one program entry after the 6 or 7 fixed ones.
                        if (this.m_nLaunchAction4FBaseCount < this.LaunchActionSelections4F.Count)
                        {
                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);
                        }
                        this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;

                        // Insert the new application
                        LaunchActionSelections4F.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[LaunchActionSelections4F.Count - 1];
                    }
                    else
                    {
                        if (TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString.Length > 0)
                        {
                            this.m_str4FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString;
                        }

                        if (this.m_nLaunchAction4FBaseCount < this.LaunchActionSelections4F.Count)
                        {
                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);
                        }
                        {
                            // Remove-and-append of the last fixed entry, leaving the list
                            // unchanged in order.
                            LaunchActionItem selectedLaunchActionItem = this.LaunchActionSelections4F[this.LaunchActionSelections4F.Count - 1];

                            this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                            this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);

                            this.LaunchActionSelections4F.Add(selectedLaunchActionItem);
                        }

                        // Reselects the stored four-finger assignment.
                        switch (TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment)
                        {
                            case (int)LaunchActionType.BlankScreen:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                                break;

                            case (int)LaunchActionType.LockComputer:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[2];
                                break;

                            case (int)LaunchActionType.DefaultWeb:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[3];
                                break;

                            case (int)LaunchActionType.DefaultMail:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[4];
                                break;

                            case (int)LaunchActionType.ActionCenter:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[5];
                                break;

                            // Re-adds the stored program once and selects it as the last entry.
                            case (int)LaunchActionType.Run:
                                this.m_str4FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString;

                                String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString);

                                if (this.m_nLaunchAction4FBaseCount < this.LaunchActionSelections4F.Count)
                                {
                                    this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                    this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);
                                }
                                if (this.m_nLaunchAction4FBaseCount == this.LaunchActionSelections4F.Count)
                                {
                                    this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                    LaunchActionSelections4F.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                                }

                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[LaunchActionSelections4F.Count - 1];
                                break;

                            default:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[0];
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // On an exception the pending path is cleared and index 1 is selected.
                    this.m_str4FingerPressPath = "";
                    Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                }
            }

            // Clears the counter and marks the page edited.
            this.m_nMultiFingerGestureQuickLaunchChangedRefCount = 0;
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Marks the gestures page edited; Save calls Set4FingerPress if it differs.
        /// </summary>
        private void OnIs4QuickLaunchOnChanged(object obj)
        {
            IsSaveEnabled = true;
            IsCancelEnabled = true;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Slides from the sensitivity page to its tapping screen. m_CurrentPageView is left alone,
        /// so Cancel reloads the page it names and drops that page's unsaved edits before the
        /// switch.
        /// </summary>
        private void GoToTappingSettings()
        {
            if (m_CurrentSubTabSensitivityView == WindowSubTabEnum.TappingView)
            {
                return;
            }

            m_CurrentSubTabSensitivityView = WindowSubTabEnum.TappingView;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Dispatcher.Invoke returns only after the delegate has run, so Cancel has
                // finished before the layout update and the transition.
                this.Cancel();
            }));

            _touchpadSensitivitySettingsView.UpdateLayout();

            // LeftToRight false for entering the tapping screen; BackToSensitivity uses true for
            // the way back.
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = false, View = _touchpadSensitivityTappingView }
            });
        }

        /// <summary>
        /// Returns from the tapping screen, also setting the page to SensitivityView so Cancel
        /// reloads the sensitivity fields.
        /// </summary>
        private void BackToSensitivity()
        {
            if (m_CurrentSubTabSensitivityView == WindowSubTabEnum.SensitivityView)
            {
                return;
            }

            m_CurrentSubTabSensitivityView = WindowSubTabEnum.SensitivityView;
            m_CurrentPageView = WindowTabEnum.SensitivityView;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _touchpadSensitivitySettingsView.UpdateLayout();
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = true, View = _touchpadSensitivitySettingsView }
            });
        }

        /// <summary>
        /// Opens the PTP page. Only the first highlight value changes; IsPTPTabHighlightOn keeps
        /// its constructor value. LeftToRight is always true because index 0 is the lowest.
        /// </summary>
        private void NavigateToPTP()
        {
            if (m_CurrentPageView == WindowTabEnum.PTPView)
            {
                return;
            }

            m_CurrentPageView = WindowTabEnum.PTPView;
            IsGlidePointTabHighlightOn_NULL = false;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Reloads the PTP switches from stored settings, restarting the watcher as part of
                // Cancel.
                this.Cancel();
            }));

            _ptpView.UpdateLayout();
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = true, View = _ptpView }
            });
            _currentTabIndex = 0;
        }

        /// <summary>
        /// ShowTappingTab is refreshed before the early return, so it updates even when the
        /// sensitivity page is already shown.
        /// </summary>
        private void NavigateToSensitivity()
        {
            ShowTappingTab = IsTouchpadOn || ShowZigZagOption;

            if (m_CurrentPageView == WindowTabEnum.SensitivityView)
            {
                return;
            }

            // Also resets the sub-tab, so coming back always shows the main sensitivity screen
            // rather than the tapping screen.
            m_CurrentPageView = WindowTabEnum.SensitivityView;
            m_CurrentSubTabSensitivityView = WindowSubTabEnum.SensitivityView;

            IsGlidePointTabHighlightOn_NULL = true;
            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _touchpadSensitivitySettingsView.UpdateLayout();
            // Arriving from buttons (2) gives 2 > 1, LeftToRight true; arriving from PTP (0) gives
            // false.
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = _currentTabIndex > 1, View = _touchpadSensitivitySettingsView }
            });
            _currentTabIndex = 1;
        }

        /// <summary>
        /// Opens the buttons page; Cancel reloads all button fields from stored settings and
        /// DoubleClickSpeed is read again afterwards.
        /// </summary>
        private void NavigateToButtons()
        {
            if (m_CurrentPageView == WindowTabEnum.ButtonsView)
            {
                return;
            }

            m_CurrentPageView = WindowTabEnum.ButtonsView;
            IsGlidePointTabHighlightOn_NULL = null;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            DoubleClickSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nDoubleClickSpeed;
            _buttonsView.UpdateLayout();
            // Coming from scroll (3) or gestures (4) gives LeftToRight true; from PTP or
            // sensitivity it is false.
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = _currentTabIndex > 2, View = _buttonsView }
            });
            _currentTabIndex = 2;
        }

        /// <summary>
        /// Opens the scroll and zoom page after reloading its stored values through Cancel.
        /// </summary>
        private void NavigateToScrollAndZoom()
        {
            if (m_CurrentPageView == WindowTabEnum.ScrollZoomView)
            {
                return;
            }

            m_CurrentPageView = WindowTabEnum.ScrollZoomView;
            IsGlidePointTabHighlightOn_NULL = null;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _scrollAndZoomView.UpdateLayout();
            // Only a move from gestures (4) gives LeftToRight true here.
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = _currentTabIndex > 3, View = _scrollAndZoomView }
            });
            _currentTabIndex = 3;
        }

        /// <summary>
        /// Opens the gestures page. LeftToRight is always false because no tab has an index above
        /// 4.
        /// </summary>
        private void NavigateToGestures()
        {
            if (m_CurrentPageView == WindowTabEnum.GesturesView)
            {
                return;
            }

            m_CurrentPageView = WindowTabEnum.GesturesView;
            m_CurrentSubTabGesturesView = WindowSubTabEnum.GesturesView;

            IsGlidePointTabHighlightOn_NULL = null;
            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _gesturesView.UpdateLayout();
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = false, View = _gesturesView }
            });
            _currentTabIndex = 4;
        }

        /// <summary>
        /// Shows the multi-finger screen inside the gestures page. m_CurrentPageView is not changed
        /// here, so Cancel reloads the page it names, and both gesture screens share those
        /// properties.
        /// </summary>
        private void NavigateToMultiFingerGestures()
        {
            if (m_CurrentSubTabGesturesView == WindowSubTabEnum.MultiGesturesView)
            {
                return;
            }

            m_CurrentSubTabGesturesView = WindowSubTabEnum.MultiGesturesView;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _gesturesView.UpdateLayout();
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = false, View = _multiFingerTouchGesturesView }
            });
        }

        /// <summary>
        /// Back to the main gestures screen, also setting the page to GesturesView.
        /// </summary>
        private void BackToGestures()
        {
            if (m_CurrentSubTabGesturesView == WindowSubTabEnum.GesturesView)
            {
                return;
            }

            m_CurrentSubTabGesturesView = WindowSubTabEnum.GesturesView;
            m_CurrentPageView = WindowTabEnum.GesturesView;

            // Reset settings
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.Cancel();
            }));
            _gesturesView.UpdateLayout();
            TransitionSubScreen?.Invoke(this, new EventArgs<TransitionEventArgs>
            {
                Data = new TransitionEventArgs() { LeftToRight = true, View = _gesturesView }
            });
        }

        /// <summary>
        /// Applies only the page in m_CurrentPageView. Each setting is compared with TPSettings
        /// and, when it differs, copied and applied with its matching Set call, so unchanged
        /// settings make no calls. Save and Cancel are disabled at the end.
        /// </summary>
        private void Save()
        {
            int actionType = 0;
            int nTempValue = 0;
            int PanScrollSpeedTemp = 0;

            switch (m_CurrentPageView)
            {
                case WindowTabEnum.ButtonsView:
                    actionType = (int)SelectedLeftButtonItem.ActionType;

                    // A button is rewritten when its action changed, or when it stays Run but the
                    // pending program path differs from the stored one.
                    if ((actionType != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment) ||

                        ((actionType == (int)ClickActionType.Run) &&
                        (m_strLeftButtonPath != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath)))
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment = actionType;

                        if (actionType == (int)ClickActionType.Run)
                        {
                            // A Run choice is stored only if the file exists. Otherwise the stored
                            // path is cleared, the assignment falls back to the default, and the
                            // selection moves to the default's index.
                            if (File.Exists(m_strLeftButtonPath))
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath = this.m_strLeftButtonPath;
                            }
                            else
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath = "";
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nLeftButtonAssignment;

                                switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nLeftButtonAssignment)
                                {
                                    case (int)ClickActionType.Click:
                                        SelectedLeftButtonItem = ClickActionLeftSelections[0];
                                        break;

                                    case (int)ClickActionType.ShortcutMenu:
                                        SelectedLeftButtonItem = ClickActionLeftSelections[1];
                                        break;

                                    case (int)ClickActionType.MiddleButtonClick:
                                        SelectedLeftButtonItem = ClickActionLeftSelections[2];
                                        break;

                                    case (int)ClickActionType.DoubleClick:
                                        SelectedLeftButtonItem = ClickActionLeftSelections[3];
                                        break;

                                    default:
                                        SelectedLeftButtonItem = ClickActionLeftSelections[5];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Non-Run actions store an empty program path.
                            TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath = "";
                        }

                        // Called with 0 here, with 1 after the right button and with 2 after the
                        // middle one.
                        TPSettingsNS.TPSettings.ButtonSettings.SetButtonAssignments(0);
                    }

                    // Right button: same comparison and same missing-file fallback.
                    actionType = (int)SelectedRightButtonItem.ActionType;

                    if ((actionType != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment) ||

                        ((actionType == (int)ClickActionType.Run) &&
                        (m_strRightButtonPath != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath)))
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment = actionType;

                        if (actionType == (int)ClickActionType.Run)
                        {
                            if (File.Exists(m_strRightButtonPath))
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath = this.m_strRightButtonPath;
                            }
                            else
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath = "";
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nRightButtonAssignment;

                                switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nRightButtonAssignment)
                                {
                                    case (int)ClickActionType.Click:
                                        SelectedRightButtonItem = ClickActionRightSelections[0];
                                        break;

                                    case (int)ClickActionType.ShortcutMenu:
                                        SelectedRightButtonItem = ClickActionRightSelections[1];
                                        break;

                                    case (int)ClickActionType.MiddleButtonClick:
                                        SelectedRightButtonItem = ClickActionRightSelections[2];
                                        break;

                                    case (int)ClickActionType.DoubleClick:
                                        SelectedRightButtonItem = ClickActionRightSelections[3];
                                        break;

                                    default:
                                        SelectedRightButtonItem = ClickActionRightSelections[5];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath = "";
                        }

                        TPSettingsNS.TPSettings.ButtonSettings.SetButtonAssignments(1);
                    }

                    // Middle button: same comparison and same missing-file fallback.
                    actionType = (int)SelectedMiddleButtonItem.ActionType;

                    if ((actionType != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment) ||

                        ((actionType == (int)ClickActionType.Run) &&
                        (m_strMiddleButtonPath != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath)))
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment = actionType;

                        if (actionType == (int)ClickActionType.Run)
                        {
                            if (File.Exists(m_strMiddleButtonPath))
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath = this.m_strMiddleButtonPath;
                            }
                            else
                            {
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath = "";
                                TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nMiddleButtonAssignment;

                                switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nMiddleButtonAssignment)
                                {
                                    case (int)ClickActionType.Click:
                                        SelectedMiddleButtonItem = ClickActionMiddleSelections[0];
                                        break;

                                    case (int)ClickActionType.ShortcutMenu:
                                        SelectedMiddleButtonItem = ClickActionMiddleSelections[1];
                                        break;

                                    case (int)ClickActionType.MiddleButtonClick:
                                        SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                                        break;

                                    case (int)ClickActionType.DoubleClick:
                                        SelectedMiddleButtonItem = ClickActionMiddleSelections[3];
                                        break;

                                    default:
                                        SelectedMiddleButtonItem = ClickActionMiddleSelections[5];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath = "";
                        }

                        TPSettingsNS.TPSettings.ButtonSettings.SetButtonAssignments(2);
                    }

                    // DoubleClickSpeed is a double compared with the stored int, then truncated
                    // when stored.
                    if (DoubleClickSpeed != TPSettingsNS.TPSettings.TouchpadSettings.nDoubleClickSpeed)
                    {
                        TPSettingsNS.TPSettings.TouchpadSettings.nDoubleClickSpeed = (int)DoubleClickSpeed;
                        TPSettingsNS.TPSettings.TouchpadSettings.SetDoubleClickSpeed();
                    }

                    // The buttons switch is applied through SetDevicesEnable, the same call the
                    // sensitivity page uses for the touchpad switch.
                    if (IsButtonsOn != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bButtonsEnabled)
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bButtonsEnabled = IsButtonsOn;
                        TPSettingsNS.TPSettings.SetDevicesEnable();
                    }

                    if (Is2ClickOn != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.b2ClickEnabled)
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.b2ClickEnabled = Is2ClickOn;
                        TPSettingsNS.TPSettings.Set2ClickEnable();
                    }

                    if (IsDisableNaviButtonZoneOn != TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bDisableNaviButtonZoneEnabled)
                    {
                        TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bDisableNaviButtonZoneEnabled = IsDisableNaviButtonZoneOn;
                        TPSettingsNS.TPSettings.SetDisableNaviButtonZoneEnable();
                    }

                    break;

                case WindowTabEnum.GesturesView:
                    // Master gesture switch first, then each gesture group with its own Set call.
                    if (IsGesturesOn != TPSettingsNS.TPSettings.GestureSettings.bAllGesturesEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bAllGesturesEnabled = IsGesturesOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetAllGesturesEnable();
                    }

                    // nTempValue is the stored speed mapped to a position as the constructor does,
                    // and PanScrollSpeedTemp is the value to store. A stored 6 maps to position 3;
                    // if the slider still shows 3 and the switch is unchanged nothing is written
                    // and 6 stays stored, while a switch change writes 7.
                    if (TPSettingsNS.TPSettings.bUseAdvancedScroll)
                    {
                        switch (TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting)
                        {
                            case 3:
                                nTempValue = 1;
                                break;

                            case 5:
                                nTempValue = 2;
                                break;

                            case 8:
                                nTempValue = 4;
                                break;

                            case 9:
                                nTempValue = 5;
                                break;

                            default:
                                nTempValue = 3;
                                break;
                        }

                        // Position to stored value: 1 to 3, 2 to 5, 4 to 8, 5 to 9, anything else
                        // to 7.
                        switch ((int)PanScrollSpeed)
                        {
                            case 1:
                                PanScrollSpeedTemp = 3;
                                break;

                            case 2:
                                PanScrollSpeedTemp = 5;
                                break;

                            case 4:
                                PanScrollSpeedTemp = 8;
                                break;

                            case 5:
                                PanScrollSpeedTemp = 9;
                                break;

                            default:
                                PanScrollSpeedTemp = 7;
                                break;
                        }
                    }
                    else
                    {
                        // Without advanced scroll the slider value is the stored value, truncated
                        // to int.
                        nTempValue = TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting;
                        PanScrollSpeedTemp = (int)PanScrollSpeed;
                    }

                    // Either a changed switch or a changed position rewrites both the switch and
                    // the speed with one SetPanScroll call.
                    if (IsPanScrollingOn != TPSettingsNS.TPSettings.GestureSettings.bPanScrollEnabled ||
                        PanScrollSpeed != nTempValue)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bPanScrollEnabled = IsPanScrollingOn;
                        TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting = PanScrollSpeedTemp;
                        TPSettingsNS.TPSettings.GestureSettings.SetPanScroll();
                    }

                    // Pan inertia has its own Set call, independent of the speed write above.
                    if (IsInertialScrollingGesturesOn != TPSettingsNS.TPSettings.GestureSettings.bInertialPanScrollEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bInertialPanScrollEnabled = IsInertialScrollingGesturesOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetPanScrollInertial();
                    }

                    if (IsPinchZoomOn != TPSettingsNS.TPSettings.GestureSettings.bPinchZoomEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bPinchZoomEnabled = IsPinchZoomOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetPinchZoom();
                    }

                    if (IsPivotRotationOn != TPSettingsNS.TPSettings.GestureSettings.bTwistRotateEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bTwistRotateEnabled = IsPivotRotationOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetTwistRotate();
                    }

                    if (IsFlickOn != TPSettingsNS.TPSettings.GestureSettings.b3FingerVerFlickEnabled)
                    {
                        // One switch drives both the vertical and horizontal three-finger flick
                        // flags.
                        TPSettingsNS.TPSettings.GestureSettings.b3FingerVerFlickEnabled = TPSettingsNS.TPSettings.GestureSettings.b3FingerHorFlickEnabled = IsFlickOn;
                        TPSettingsNS.TPSettings.GestureSettings.Set3fingerFlick();
                    }

                    // Per-direction three-finger flags are only considered when four-finger flick
                    // or press support is shown; otherwise IsFlick3UpOn and the other two are not
                    // written.
                    if (TPSettingsNS.TPSettings.bShow4FlickSupport || TPSettingsNS.TPSettings.bShow4PressSupport)
                    {
                        if (IsFlick3UpOn != TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickUpEnabled ||
                            IsFlick3DownOn != TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickDownEnabled ||
                            IsFlick3LeftRightOn != TPSettingsNS.TPSettings.GestureSettings.b3FingerHorFlickEnabled)
                        {
                            TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickUpEnabled = IsFlick3UpOn;
                            TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickDownEnabled = IsFlick3DownOn;
                            TPSettingsNS.TPSettings.GestureSettings.b3FingerHorFlickEnabled = IsFlick3LeftRightOn;
                            TPSettingsNS.TPSettings.GestureSettings.Set3fingerFlick();
                        }
                    }

                    if (Is4FSwipesOn != TPSettingsNS.TPSettings.GestureSettings.b4FingerSwipesEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.b4FingerSwipesEnabled = Is4FSwipesOn;
                        TPSettingsNS.TPSettings.GestureSettings.Set4FingerSwipes();
                    }

                    if (IsQuickLaunchOn != TPSettingsNS.TPSettings.GestureSettings.b3FingerPressEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.b3FingerPressEnabled = IsQuickLaunchOn;
                        TPSettingsNS.TPSettings.GestureSettings.Set3FingerPress();
                    }

                    // Inverse of the load rule: with bUseOrgRevScrDirect the toggle is stored as
                    // is, otherwise negated.
                    if (TPSettingsNS.TPSettings.bUseOrgRevScrDirect)
                    {
                        if (IsPanScrollInvertOn != TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted)
                        {
                            TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted = IsPanScrollInvertOn;
                            TPSettingsNS.TPSettings.GestureSettings.SetScrollInvert();
                        }
                    }
                    else if (!IsPanScrollInvertOn != TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted = !IsPanScrollInvertOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetScrollInvert();
                    }

                    // The three edge flags are stored together whenever any one differs.
                    if (IsEdgeActionTopOn != TPSettingsNS.TPSettings.GestureSettings.bEdgeActionTopEnabled ||
                       (IsEdgeActionRightOn != TPSettingsNS.TPSettings.GestureSettings.bEdgeActionRightEnabled ||
                        IsEdgeActionLeftOn != TPSettingsNS.TPSettings.GestureSettings.bEdgeActionLeftEnabled))
                    {
                        TPSettingsNS.TPSettings.GestureSettings.bEdgeActionTopEnabled = IsEdgeActionTopOn;
                        TPSettingsNS.TPSettings.GestureSettings.bEdgeActionRightEnabled = IsEdgeActionRightOn;
                        TPSettingsNS.TPSettings.GestureSettings.bEdgeActionLeftEnabled = IsEdgeActionLeftOn;
                        TPSettingsNS.TPSettings.GestureSettings.SetEdgeAction();
                    }

                    if (IsFlick4UpOn != TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickUpEnabled ||
                        IsFlick4DownOn != TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickDownEnabled ||
                        IsFlick4LeftRightOn != TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickLeftRightEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickUpEnabled = IsFlick4UpOn;
                        TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickDownEnabled = IsFlick4DownOn;
                        TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickLeftRightEnabled = IsFlick4LeftRightOn;
                        TPSettingsNS.TPSettings.GestureSettings.Set4fingerFlick();
                    }

                    if (Is4QuickLaunchOn != TPSettingsNS.TPSettings.GestureSettings.b4FingerPressEnabled)
                    {
                        TPSettingsNS.TPSettings.GestureSettings.b4FingerPressEnabled = Is4QuickLaunchOn;
                        TPSettingsNS.TPSettings.GestureSettings.Set4FingerPress();
                    }

                    // Same rule as the buttons: rewrite when the action changed, or when it is Run
                    // and the pending path differs.
                    actionType = (int)SelectedMultiFingerGestureQuickLaunchItem.ActionType;

                    if ((actionType != TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment) ||

                        ((actionType == (int)LaunchActionType.Run) &&
                        (m_str3FingerPressPath != TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString)))
                    {
                        TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment = actionType;

                        if (actionType == (int)LaunchActionType.Run)
                        {
                            // A missing program file resets the stored assignment to the default
                            // and moves the selection to it.
                            if (File.Exists(m_str3FingerPressPath))
                            {
                                TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString = this.m_str3FingerPressPath;
                            }
                            else
                            {
                                TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString = "";
                                TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment = TPSettingsNS.TPSettings.GestureSettingsDefaults.n3FingerPressAssignment;

                                switch (TPSettingsNS.TPSettings.GestureSettingsDefaults.n3FingerPressAssignment)
                                {
                                    case (int)LaunchActionType.BlankScreen:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                                        break;

                                    case (int)LaunchActionType.LockComputer:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[2];
                                        break;

                                    case (int)LaunchActionType.DefaultWeb:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[3];
                                        break;

                                    case (int)LaunchActionType.DefaultMail:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[4];
                                        break;

                                    case (int)LaunchActionType.Cortana:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[5];
                                        break;

                                    default:
                                        SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[0];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString = "";
                        }

                        // Called once after the three-finger assignment and path are both set.
                        TPSettingsNS.TPSettings.GestureSettings.Set3FingerPressAssignment();
                    }

                    // Four-finger assignment, with the same comparison and missing-file fallback.
                    actionType = (int)Selected4FingerGestureQuickLaunchItem.ActionType;

                    if ((actionType != TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment) ||

                        ((actionType == (int)LaunchActionType.Run) &&
                        (m_str4FingerPressPath != TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString)))
                    {
                        TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment = actionType;

                        if (actionType == (int)LaunchActionType.Run)
                        {
                            if (File.Exists(m_str4FingerPressPath))
                            {
                                TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString = this.m_str4FingerPressPath;
                            }
                            else
                            {
                                TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString = "";
                                TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment = TPSettingsNS.TPSettings.GestureSettingsDefaults.n4FingerPressAssignment;

                                switch (TPSettingsNS.TPSettings.GestureSettingsDefaults.n4FingerPressAssignment)
                                {
                                    case (int)LaunchActionType.BlankScreen:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                                        break;

                                    case (int)LaunchActionType.LockComputer:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[2];
                                        break;

                                    case (int)LaunchActionType.DefaultWeb:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[3];
                                        break;

                                    case (int)LaunchActionType.DefaultMail:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[4];
                                        break;

                                    case (int)LaunchActionType.ActionCenter:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[5];
                                        break;

                                    default:
                                        Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[0];
                                        break;
                                }
                            }
                        }
                        else
                        {
                            TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString = "";
                        }

                        TPSettingsNS.TPSettings.GestureSettings.Set4FingerPressAssignment();
                    }

                    // Called on every gestures-page save, whether or not anything above changed.
                    TPSettingsNS.TPSettings.GestureSettings.PostDriverRefresh();
                    break;

                case WindowTabEnum.ScrollZoomView:
                    // The four scroll flags are saved together when any one differs.
                    if (IsScrollAndZoomOn != TPSettingsNS.TPSettings.ScrollSettings.bScrollingEnabled ||
                        IsCircularScrollingOn != TPSettingsNS.TPSettings.ScrollSettings.bScrollingCircularEnabled ||
                        IsInertialScrollingScrollZoomOn != TPSettingsNS.TPSettings.ScrollSettings.bInertialScrollEnabled ||
                        IsZoomOn != TPSettingsNS.TPSettings.ScrollSettings.bScrollingZoomEnabled)
                    {
                        TPSettingsNS.TPSettings.ScrollSettings.bScrollingEnabled = IsScrollAndZoomOn;
                        TPSettingsNS.TPSettings.ScrollSettings.bScrollingCircularEnabled = IsCircularScrollingOn;
                        TPSettingsNS.TPSettings.ScrollSettings.bScrollingZoomEnabled = IsZoomOn;
                        TPSettingsNS.TPSettings.ScrollSettings.bInertialScrollEnabled = IsInertialScrollingScrollZoomOn;
                        TPSettingsNS.TPSettings.ScrollSettings.SetScrollingEnabled();
                    }

                    // Scroll speed has its own comparison and Set call.
                    if (ScrollSpeed != TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneSpeed)
                    {
                        TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneSpeed = (int)ScrollSpeed;
                        TPSettingsNS.TPSettings.ScrollSettings.SetScrollingSpeed();
                    }

                    // actionType is reused for the zone size type; the same value goes into
                    // Horizontal and Vertical.
                    actionType = (int)SelectedScrollZoneSizeItem.Type;

                    if (TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneWidth.Horizontal != actionType)
                    {
                        TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneWidth.Horizontal = actionType;
                        TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneWidth.Vertical = actionType;
                        TPSettingsNS.TPSettings.ScrollSettings.SetScrollZoneWidth();
                    }

                    break;
                // Acts only when the PTP switch differs from stored. The watcher is stopped before
                // SetPTPEnable and started again afterwards, and the touchpad flag and mode status
                // are stored alongside.
                case WindowTabEnum.PTPView:
                    if (IsTouchpadPTPOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled)
                    {
                        this.ClearRegWatchPTPTouchpadEnabled();

                        TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled = IsTouchpadOn;
                        TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled = IsTouchpadPTPOn;

                        TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled = IsTouchpadPTPModeStatusOn;
                        ShowGPLegacySettingOptions = IsTouchpadPTPOn;

                        TPSettingsNS.TPSettings.SetPTPEnable();

                        SetRegWatchPTPTouchpadEnabled();
                    }
                    break;

                case WindowTabEnum.SensitivityView:
                    // Also the branch for any unexpected page value.
                    default:
                        // Tapping speed and drag lock share one SetDragLock_TapSpeed call, so a
                        // change to either rewrites both.
                        if (TappingSpeed != TPSettingsNS.TPSettings.TouchpadSettings.nTappingSpeed ||
                            IsTapDragLockOn != TPSettingsNS.TPSettings.TouchpadSettings.bDragLockEnabled)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.nTappingSpeed = (int)TappingSpeed;
                            TPSettingsNS.TPSettings.TouchpadSettings.bDragLockEnabled = IsTapDragLockOn;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetDragLock_TapSpeed();
                        }

                        // Each remaining sensitivity value is compared and written on its own.
                        if (PointerSpeed != TPSettingsNS.TPSettings.TouchpadSettings.nPointerSpeed)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.nPointerSpeed = (int)PointerSpeed;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetPointerSpeed();
                        }

                        if (TouchPressure != TPSettingsNS.TPSettings.TouchpadSettings.nTouchPressure)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.nTouchPressure = (int)TouchPressure;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetTouchSensitivity();
                        }

                        if (PalmBlocker != TPSettingsNS.TPSettings.TouchpadSettings.nTouchGuardValue)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.nTouchGuardValue = (int)PalmBlocker;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetTouchGuardValue();
                        }

                        if (IsPalmBlockerOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchGuardEnabled)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.bTouchGuardEnabled = IsPalmBlockerOn;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetTouchGuardEnable();
                        }

                        if (IsZigZagOn != TPSettingsNS.TPSettings.TouchpadSettings.bZigZagEnabled)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.bZigZagEnabled = IsZigZagOn;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetZigZagEnable();
                        }

                        if (IsTapToClickOn != TPSettingsNS.TPSettings.TouchpadSettings.bTapsEnabled)
                        {
                            TPSettingsNS.TPSettings.TouchpadSettings.bTapsEnabled = IsTapToClickOn;
                            TPSettingsNS.TPSettings.TouchpadSettings.SetTapToClick();
                        }

                        // When the touchpad switch changed, a pending PTP change is applied first,
                        // with the watcher paused around SetPTPEnable, and then the touchpad flag
                        // is stored and SetDevicesEnable applied.
                        if (IsTouchpadOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled)
                        {
                            if ((IsTouchpadPTPOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled) ||
                                (IsTouchpadPTPModeStatusOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled))
                            {
                                this.ClearRegWatchPTPTouchpadEnabled();

                                TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled = IsTouchpadPTPOn;
                                TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPModeStatusEnabled = IsTouchpadPTPModeStatusOn;
                                ShowGPLegacySettingOptions = IsTouchpadPTPOn;

                                TPSettingsNS.TPSettings.SetPTPEnable();

                                SetRegWatchPTPTouchpadEnabled();
                            }

                            TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled = IsTouchpadOn;
                         
                            TPSettingsNS.TPSettings.SetDevicesEnable();
                        }
                        break;
            }

            // A selection change made above re-enables Save and Cancel through its handler; these
            // lines run last and leave them off.
            IsSaveEnabled = false;
            IsCancelEnabled = false;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Reloads the current page's properties from TPSettings, undoing unsaved edits. The
        /// navigation methods also call it right after switching page, so every page opens showing
        /// stored values.
        /// </summary>
        private void Cancel()
        {
            int actionType = 0;
            int nTempValue = 0;

            switch (m_CurrentPageView)
            {
                case WindowTabEnum.ButtonsView:
                    // Reselects each button's stored assignment by the fixed list indices.
                    actionType = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nLeftButtonAssignment;

                    switch (actionType)
                    {
                        case (int)ClickActionType.Click:
                            SelectedLeftButtonItem = ClickActionLeftSelections[0];
                            break;

                        case (int)ClickActionType.ShortcutMenu:
                            SelectedLeftButtonItem = ClickActionLeftSelections[1];
                            break;

                        case (int)ClickActionType.MiddleButtonClick:
                            SelectedLeftButtonItem = ClickActionLeftSelections[2];
                            break;

                        case (int)ClickActionType.DoubleClick:
                            SelectedLeftButtonItem = ClickActionLeftSelections[3];
                            break;

                        // Rebuilds the program entry from the stored path: removes any pending
                        // one, appends the stored one and selects index 6, with each self-caused
                        // notification counted.
                        case (int)ClickActionType.Run:
                            this.m_strLeftButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath;

                            String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strLeftButtonExePath);

                            if (this.m_nClickActionBaseCount < this.ClickActionLeftSelections.Count)
                            {
                                this.m_nLeftButtonChangedRefCount++;
                                this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);
                            }
                            if (this.m_nClickActionBaseCount == this.ClickActionLeftSelections.Count)
                            {
                                this.m_nLeftButtonChangedRefCount++;
                                // Insert the new application
                                ClickActionLeftSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                            }

                            SelectedLeftButtonItem = ClickActionLeftSelections[6];
                            break;

                        case (int)ClickActionType.DoNothing:
                        default:
                            SelectedLeftButtonItem = ClickActionLeftSelections[5];
                            break;
                    }

                    // Right button, same reselection.
                    actionType = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nRightButtonAssignment;

                    switch (actionType)
                    {
                        case (int)ClickActionType.Click:
                            SelectedRightButtonItem = ClickActionRightSelections[0];
                            break;

                        case (int)ClickActionType.ShortcutMenu:
                            SelectedRightButtonItem = ClickActionRightSelections[1];
                            break;

                        case (int)ClickActionType.MiddleButtonClick:
                            SelectedRightButtonItem = ClickActionRightSelections[2];
                            break;

                        case (int)ClickActionType.DoubleClick:
                            SelectedRightButtonItem = ClickActionRightSelections[3];
                            break;

                        case (int)ClickActionType.Run:
                            this.m_strRightButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath;

                            String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strRightButtonExePath);

                            if (this.m_nClickActionBaseCount < this.ClickActionRightSelections.Count)
                            {
                                this.m_nRightButtonChangedRefCount++;
                                this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);
                            }
                            if (this.m_nClickActionBaseCount == this.ClickActionRightSelections.Count)
                            {
                                this.m_nRightButtonChangedRefCount++;
                                // Insert the new application
                                ClickActionRightSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                            }

                            SelectedRightButtonItem = ClickActionRightSelections[6];
                            break;

                        case (int)ClickActionType.DoNothing:
                        default:
                            SelectedRightButtonItem = ClickActionRightSelections[5];
                            break;
                    }

                    // Middle button, same reselection.
                    actionType = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.nMiddleButtonAssignment;

                    switch (actionType)
                    {
                        case (int)ClickActionType.Click:
                            SelectedMiddleButtonItem = ClickActionMiddleSelections[0];
                            break;

                        case (int)ClickActionType.ShortcutMenu:
                            SelectedMiddleButtonItem = ClickActionMiddleSelections[1];
                            break;

                        case (int)ClickActionType.MiddleButtonClick:
                            SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                            break;

                        case (int)ClickActionType.DoubleClick:
                            SelectedMiddleButtonItem = ClickActionMiddleSelections[3];
                            break;

                        case (int)ClickActionType.Run:
                            this.m_strMiddleButtonPath = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath;

                            String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.ButtonSettings.Touchpad.strMiddleButtonExePath);

                            if (this.m_nClickActionBaseCount < this.ClickActionMiddleSelections.Count)
                            {
                                this.m_nMiddleButtonChangedRefCount++;
                                this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);
                            }
                            if (this.m_nClickActionBaseCount == this.ClickActionMiddleSelections.Count)
                            {
                                this.m_nMiddleButtonChangedRefCount++;
                                // Insert the new application
                                ClickActionMiddleSelections.Add(new ClickActionItem { Text = strRunText, ActionType = ClickActionType.Run, Value = 1 });
                            }

                            SelectedMiddleButtonItem = ClickActionMiddleSelections[6];
                            break;

                        case (int)ClickActionType.DoNothing:
                        default:
                            SelectedMiddleButtonItem = ClickActionMiddleSelections[5];
                            break;
                    }

                    // Remaining button settings are copied straight from stored values.
                    DoubleClickSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nDoubleClickSpeed;
                    IsButtonsOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bButtonsEnabled;
                    Is2ClickOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.b2ClickEnabled;
                    IsDisableNaviButtonZoneOn = TPSettingsNS.TPSettings.ButtonSettings.Touchpad.bDisableNaviButtonZoneEnabled;
                    _buttonsView.UpdateLayout();
                    break;

                case WindowTabEnum.GesturesView:
                    // Reselects the stored three-finger launch action.
                    actionType = TPSettingsNS.TPSettings.GestureSettings.n3FingerPressAssignment;

                    switch (actionType)
                    {
                        case (int)LaunchActionType.BlankScreen:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                            break;

                        case (int)LaunchActionType.LockComputer:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[2];
                            break;

                        case (int)LaunchActionType.DefaultWeb:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[3];
                            break;

                        case (int)LaunchActionType.DefaultMail:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[4];
                            break;

                        case (int)LaunchActionType.Cortana:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[5];
                            break;

                        case (int)LaunchActionType.Run:
                            this.m_str3FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString;

                            String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str3FingerPressExePathString);

                            if (this.m_nLaunchAction3FBaseCount < this.LaunchActionSelections.Count)
                            {
                                this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);
                            }
                            if (this.m_nLaunchAction3FBaseCount == this.LaunchActionSelections.Count)
                            {
                                this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                // Insert the new application
                                LaunchActionSelections.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                            }

                            // The program entry sits right after the fixed entries, at index 7
                            // when IsWin10Later adds the extra entry and 6 otherwise.
                            if (IsWin10Later)
                            {
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[7];
                            }
                            else
                            {
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[6];
                            }

                            break;

                        default:
                            SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[0];
                            break;
                    }

                    // Reselects the stored four-finger launch action.
                    actionType = TPSettingsNS.TPSettings.GestureSettings.n4FingerPressAssignment;

                    switch (actionType)
                    {
                        case (int)LaunchActionType.BlankScreen:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                            break;

                        case (int)LaunchActionType.LockComputer:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[2];
                            break;

                        case (int)LaunchActionType.DefaultWeb:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[3];
                            break;

                        case (int)LaunchActionType.DefaultMail:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[4];
                            break;

                        case (int)LaunchActionType.ActionCenter:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[5];
                            break;

                        case (int)LaunchActionType.Run:
                            this.m_str4FingerPressPath = TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString;

                            String strRunText = Path.GetFileNameWithoutExtension(TPSettingsNS.TPSettings.GestureSettings.str4FingerPressExePathString);

                            if (this.m_nLaunchAction4FBaseCount < this.LaunchActionSelections4F.Count)
                            {
                                this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);
                            }
                            if (this.m_nLaunchAction4FBaseCount == this.LaunchActionSelections4F.Count)
                            {
                                this.m_nMultiFingerGestureQuickLaunchChangedRefCount++;
                                // Insert the new application
                                LaunchActionSelections4F.Add(new LaunchActionItem { Text = strRunText, ActionType = LaunchActionType.Run, Value = 1 });
                            }

                            // Same index rule as the three-finger list: 7 with the Windows 10
                            // entry, else 6.
                            if (IsWin10Later)
                            {
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[7];
                            }
                            else
                            {
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[6];
                            }

                            break;

                        default:
                            Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[0];
                            break;
                    }

                    // Remaining gesture values are copied straight from stored settings.
                    IsGesturesOn = TPSettingsNS.TPSettings.GestureSettings.bAllGesturesEnabled;
                    IsPanScrollingOn = TPSettingsNS.TPSettings.GestureSettings.bPanScrollEnabled;

                    // Same stored-to-position mapping as the constructor.
                    if (TPSettingsNS.TPSettings.bUseAdvancedScroll)
                    {
                        switch (TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting)
                        {
                            case 3:
                                nTempValue = 1;
                                break;

                            case 5:
                                nTempValue = 2;
                                break;

                            case 8:
                                nTempValue = 4;
                                break;

                            case 9:
                                nTempValue = 5;
                                break;

                            default:
                                nTempValue = 3;
                                break;
                        }
                    }
                    else
                    {
                        nTempValue = TPSettingsNS.TPSettings.GestureSettings.nPanScrollSetting;
                    }

                    PanScrollSpeed = nTempValue;
                    IsInertialScrollingGesturesOn = TPSettingsNS.TPSettings.GestureSettings.bInertialPanScrollEnabled;
                    IsPinchZoomOn = TPSettingsNS.TPSettings.GestureSettings.bPinchZoomEnabled;
                    IsPivotRotationOn = TPSettingsNS.TPSettings.GestureSettings.bTwistRotateEnabled;

                    IsFlickOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerVerFlickEnabled;
                    IsFlick3UpOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickUpEnabled;
                    IsFlick3DownOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerFlickDownEnabled;
                    IsFlick3LeftRightOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerHorFlickEnabled;
                    IsQuickLaunchOn = TPSettingsNS.TPSettings.GestureSettings.b3FingerPressEnabled;

                    // OS and WM both with same On/Off design revert back to org OS design
                    IsPanScrollInvertOn = !TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted;

                    // Revert back to org OS motion direction
                    if (TPSettingsNS.TPSettings.bUseOrgRevScrDirect)
                    {
                        // Same invert rule as the constructor.
                        IsPanScrollInvertOn = TPSettingsNS.TPSettings.GestureSettings.bPanScrollInverted;
                    }

                    IsEdgeActionTopOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionTopEnabled;
                    IsEdgeActionRightOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionRightEnabled;
                    IsEdgeActionLeftOn = TPSettingsNS.TPSettings.GestureSettings.bEdgeActionLeftEnabled;

                    IsFlick4UpOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickUpEnabled;
                    IsFlick4DownOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickDownEnabled;
                    IsFlick4LeftRightOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerFlickLeftRightEnabled;

                    Is4FSwipesOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerSwipesEnabled;
                    Is4QuickLaunchOn = TPSettingsNS.TPSettings.GestureSettings.b4FingerPressEnabled;

                    _gesturesView.UpdateLayout();
                    break;

                case WindowTabEnum.ScrollZoomView:
                    // Scroll values copied straight from stored settings.
                    IsScrollAndZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingEnabled;
                    IsCircularScrollingOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingCircularEnabled;
                    IsZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bScrollingZoomEnabled;
                    ScrollSpeed = TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneSpeed;
                    IsInertialScrollingScrollZoomOn = TPSettingsNS.TPSettings.ScrollSettings.bInertialScrollEnabled;

                    actionType = TPSettingsNS.TPSettings.ScrollSettings.nScrollZoneWidth.Horizontal;

                    switch (actionType)
                    {
                        case (int)ScrollZoneSizeType.Narrow:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[0];
                            break;

                        case (int)ScrollZoneSizeType.Normal:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[1];
                            break;

                        case (int)ScrollZoneSizeType.Wide:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[2];
                            break;

                        // An unknown stored width leaves the current selection as it is.
                        default:
                            break;
                    }

                    _scrollAndZoomView.UpdateLayout();
                    break;

                // Stops the watcher, mutes the touchpad and PTP handlers, reloads the PTP flag,
                // copies both switches back and rederives the mode status, then restarts the
                // watcher.
                case WindowTabEnum.PTPView:
                    this.ClearRegWatchPTPTouchpadEnabled();

                    // With notifications muted the two assignments below cannot switch each other
                    // off.
                    UseNotifyPropertyChanged = false;

                    TPSettingsNS.TPSettings.TouchpadSettings.GetPTPEnabledSetting();
                    if (IsTouchpadPTPOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled)
                    {
                        this.IsTouchpadPTPOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadPTPEnabled;
                    }

                    if (IsTouchpadOn != TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled)
                    {
                        this.IsTouchpadOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled;
                    }

                    this.IsTouchpadPTPModeStatusOn = (IsTouchpadPTPOn == true) ? true : ((IsTouchpadOn == true) ? false : true);
                    _ptpView.UpdateLayout();
                    UseNotifyPropertyChanged = true;

                    this.SetRegWatchPTPTouchpadEnabled();
                    break;

                case WindowTabEnum.SensitivityView:
                default:
                    // Sensitivity values copied straight from stored settings.
                    TappingSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nTappingSpeed;
                    PointerSpeed = TPSettingsNS.TPSettings.TouchpadSettings.nPointerSpeed;
                    TouchPressure = TPSettingsNS.TPSettings.TouchpadSettings.nTouchPressure;
                    PalmBlocker = TPSettingsNS.TPSettings.TouchpadSettings.nTouchGuardValue;
                    IsPalmBlockerOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchGuardEnabled;
                    IsTapDragLockOn = TPSettingsNS.TPSettings.TouchpadSettings.bDragLockEnabled;
                    IsTapToClickOn = TPSettingsNS.TPSettings.TouchpadSettings.bTapsEnabled;
                    IsZigZagOn = TPSettingsNS.TPSettings.TouchpadSettings.bZigZagEnabled;

                    // IsTouchpadOn is restored with its handler muted so it does not turn PTP off;
                    // ShowTappingTab is therefore not recomputed here.
                    UseNotifyPropertyChanged = false;
                    IsTouchpadOn = TPSettingsNS.TPSettings.TouchpadSettings.bTouchpadEnabled;
                    _touchpadSensitivitySettingsView.UpdateLayout();
                    UseNotifyPropertyChanged = true;
                    break;
            }

            // Leaves the page clean: Save and Cancel off, Default on.
            IsSaveEnabled = false;
            IsCancelEnabled = false;
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Loads values from the Defaults settings objects into the current page's properties.
        /// Nothing is stored; the values take effect only if Save runs afterwards.
        /// </summary>
        private void Default()
        {
            int nTempValue = 0;

            switch (m_CurrentPageView)
            {
                case WindowTabEnum.ButtonsView:
                    {
                        // Pending program paths are cleared and any program entry dropped; the
                        // removals here do not touch the counters.
                        m_strLeftButtonPath = "";
                        if (this.m_nClickActionBaseCount < this.ClickActionLeftSelections.Count)
                        {
                            this.ClickActionLeftSelections.RemoveAt(this.ClickActionLeftSelections.Count - 1);
                        }
                        switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nLeftButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedLeftButtonItem = ClickActionLeftSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedLeftButtonItem = ClickActionLeftSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedLeftButtonItem = ClickActionLeftSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedLeftButtonItem = ClickActionLeftSelections[3];
                                break;

                            // A default of Run keeps whatever is selected.
                            case (int)ClickActionType.Run:
                                break;

                            case (int)ClickActionType.DoNothing:
                            default:
                                SelectedLeftButtonItem = ClickActionLeftSelections[5];
                                break;
                        }

                        // Right button: clear pending path, drop program entry, select default.
                        m_strRightButtonPath = "";
                        if (this.m_nClickActionBaseCount < this.ClickActionRightSelections.Count)
                        {
                            this.ClickActionRightSelections.RemoveAt(this.ClickActionRightSelections.Count - 1);
                        }
                        switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nRightButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedRightButtonItem = ClickActionRightSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedRightButtonItem = ClickActionRightSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedRightButtonItem = ClickActionRightSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedRightButtonItem = ClickActionRightSelections[3];
                                break;

                            case (int)ClickActionType.Run:
                                break;

                            case (int)ClickActionType.DoNothing:
                            default:
                                SelectedRightButtonItem = ClickActionRightSelections[5];
                                break;
                        }

                        // Middle button: clear pending path, drop program entry, select default.
                        m_strMiddleButtonPath = "";
                        if (this.m_nClickActionBaseCount < this.ClickActionMiddleSelections.Count)
                        {
                            this.ClickActionMiddleSelections.RemoveAt(this.ClickActionMiddleSelections.Count - 1);
                        }
                        switch (TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.nMiddleButtonAssignment)
                        {
                            case (int)ClickActionType.Click:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[0];
                                break;

                            case (int)ClickActionType.ShortcutMenu:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[1];
                                break;

                            case (int)ClickActionType.MiddleButtonClick:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[2];
                                break;

                            case (int)ClickActionType.DoubleClick:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[3];
                                break;

                            default:
                                SelectedMiddleButtonItem = ClickActionMiddleSelections[5];
                                break;
                        }

                        // Remaining button defaults come from the touchpad and button default
                        // objects.
                        DoubleClickSpeed = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.nDoubleClickSpeed;
                        IsButtonsOn = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.bButtonsEnabled;
                        Is2ClickOn = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.b2ClickEnabled;
                        IsDisableNaviButtonZoneOn = TPSettingsNS.TPSettings.ButtonSettingsDefaults.Touchpad.bDisableNaviButtonZoneEnabled;
                    }
                    break;

                case WindowTabEnum.GesturesView:
                    {
                        // Clears the pending three-finger path and drops its program entry.
                        m_str3FingerPressPath = "";
                        if (this.m_nLaunchAction3FBaseCount < this.LaunchActionSelections.Count)
                        {
                            this.LaunchActionSelections.RemoveAt(this.LaunchActionSelections.Count - 1);
                        }
                        switch (TPSettingsNS.TPSettings.GestureSettingsDefaults.n3FingerPressAssignment)
                        {
                            case (int)LaunchActionType.BlankScreen:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[1];
                                break;

                            case (int)LaunchActionType.LockComputer:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[2];
                                break;

                            case (int)LaunchActionType.DefaultWeb:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[3];
                                break;

                            case (int)LaunchActionType.DefaultMail:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[4];
                                break;

                            case (int)LaunchActionType.Cortana:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[5];
                                break;

                            default:
                                SelectedMultiFingerGestureQuickLaunchItem = LaunchActionSelections[0];
                                break;
                        }

                        // Clears the pending four-finger path and drops its program entry.
                        m_str4FingerPressPath = "";
                        if (this.m_nLaunchAction4FBaseCount < this.LaunchActionSelections4F.Count)
                        {
                            this.LaunchActionSelections4F.RemoveAt(this.LaunchActionSelections4F.Count - 1);
                        }
                        switch (TPSettingsNS.TPSettings.GestureSettingsDefaults.n4FingerPressAssignment)
                        {
                            case (int)LaunchActionType.BlankScreen:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[1];
                                break;

                            case (int)LaunchActionType.LockComputer:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[2];
                                break;

                            case (int)LaunchActionType.DefaultWeb:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[3];
                                break;

                            case (int)LaunchActionType.DefaultMail:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[4];
                                break;

                            case (int)LaunchActionType.ActionCenter:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[5];
                                break;

                            default:
                                Selected4FingerGestureQuickLaunchItem = LaunchActionSelections4F[0];
                                break;
                        }

                        IsGesturesOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bAllGesturesEnabled;
                        IsPanScrollingOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bPanScrollEnabled;

                        // Pan speed default goes through the same position mapping as stored
                        // values.
                        if (TPSettingsNS.TPSettings.bUseAdvancedScroll)
                        {
                            switch (TPSettingsNS.TPSettings.GestureSettingsDefaults.nPanScrollSetting)
                            {
                                case 3:
                                    nTempValue = 1;
                                    break;

                                case 5:
                                    nTempValue = 2;
                                    break;

                                case 8:
                                    nTempValue = 4;
                                    break;

                                case 9:
                                    nTempValue = 5;
                                    break;

                                default:
                                    nTempValue = 3;
                                    break;
                            }
                        }
                        else
                        {
                            nTempValue = TPSettingsNS.TPSettings.GestureSettingsDefaults.nPanScrollSetting;
                        }

                        PanScrollSpeed = nTempValue;
                        IsInertialScrollingGesturesOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bInertialPanScrollEnabled;
                        IsPinchZoomOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bPinchZoomEnabled;
                        IsPivotRotationOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bTwistRotateEnabled;

                        IsFlickOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b3FingerVerFlickEnabled;
                        IsFlick3UpOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b3FingerFlickUpEnabled;
                        IsFlick3DownOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b3FingerFlickDownEnabled;
                        IsFlick3LeftRightOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b3FingerHorFlickEnabled;
                        IsQuickLaunchOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b3FingerPressEnabled;

                        // OS and WM both with same On/Off design revert back to org OS design
                        IsPanScrollInvertOn = !TPSettingsNS.TPSettings.GestureSettingsDefaults.bPanScrollInverted;

                        // Revert back to org OS motion direction
                        if (TPSettingsNS.TPSettings.bUseOrgRevScrDirect)
                        {
                            // Same invert rule, applied to the default flag.
                            IsPanScrollInvertOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bPanScrollInverted;
                        }

                        IsEdgeActionTopOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bEdgeActionTopEnabled;
                        IsEdgeActionRightOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bEdgeActionRightEnabled;
                        IsEdgeActionLeftOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.bEdgeActionLeftEnabled;

                        IsFlick4UpOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b4FingerFlickUpEnabled;
                        IsFlick4DownOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b4FingerFlickDownEnabled;
                        IsFlick4LeftRightOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b4FingerFlickLeftRightEnabled;

                        Is4FSwipesOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b4FingerSwipesEnabled;
                        Is4QuickLaunchOn = TPSettingsNS.TPSettings.GestureSettingsDefaults.b4FingerPressEnabled;
                    }
                    break;

                case WindowTabEnum.ScrollZoomView:
                    // Scroll defaults; an unknown default width leaves the selection unchanged.
                    IsScrollAndZoomOn = TPSettingsNS.TPSettings.ScrollSettingsDefaults.bScrollingEnabled;
                    IsInertialScrollingScrollZoomOn = TPSettingsNS.TPSettings.ScrollSettingsDefaults.bInertialScrollEnabled;
                    IsCircularScrollingOn = TPSettingsNS.TPSettings.ScrollSettingsDefaults.bScrollingCircularEnabled;
                    IsZoomOn = TPSettingsNS.TPSettings.ScrollSettingsDefaults.bScrollingZoomEnabled;
                    ScrollSpeed = TPSettingsNS.TPSettings.ScrollSettingsDefaults.nScrollZoneSpeed;

                    switch (TPSettingsNS.TPSettings.ScrollSettingsDefaults.nScrollZoneWidth.Horizontal)
                    {
                        case (int)ScrollZoneSizeType.Narrow:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[0];
                            break;

                        case (int)ScrollZoneSizeType.Normal:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[1];
                            break;

                        case (int)ScrollZoneSizeType.Wide:
                            SelectedScrollZoneSizeItem = ScrollZoneSizeSelections[2];
                            break;

                        default:
                            break;
                    }
                    break;
                case WindowTabEnum.PTPView:
                    // Only the PTP switch is reset; with notifications on, its handler turns the
                    // touchpad switch off when the default is true.
                    IsTouchpadPTPOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bTouchpadPTPEnabled;
                    break;
                case WindowTabEnum.SensitivityView:
                default:
                    // Sensitivity defaults; IsTouchpadOn is assigned with notifications on, so a
                    // default of true turns PTP off through OnIsTouchpadOnChanged.
                    TappingSpeed = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.nTappingSpeed;
                    PointerSpeed = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.nPointerSpeed;
                    TouchPressure = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.nTouchPressure;
                    PalmBlocker = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.nTouchGuardValue;
                    IsPalmBlockerOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bTouchGuardEnabled;
                    IsTapDragLockOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bDragLockEnabled;
                    IsTapToClickOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bTapsEnabled;
                    IsTouchpadOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bTouchpadEnabled;
                    IsZigZagOn = TPSettingsNS.TPSettings.TouchpadSettingsDefaults.bZigZagEnabled;
                    break;
            }
            // Save and Cancel are not set here directly.
            IsDefaultEnabled = true;
        }

        /// <summary>
        /// Opens the system touchpad settings through cmd's start command, choosing the target by
        /// OS build number.
        /// </summary>
        private void LaunchPTPControlPanel()
        {
            Version osVersionInfo = Environment.OSVersion.Version;
         
            try
            {
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = "cmd.exe";

                // Build 15031 and later: ms-settings:devices-touchpad. Builds 14394 to 15030: a
                // per-culture .settingcontent-ms file if it exists, else
                // ms-settings:mousetouchpad. Up to 14393: ms-settings:mousetouchpad. Build 14393
                // takes the last branch, 14915 the middle one.
                if (osVersionInfo.Build >= 15031)
                {
                    start.Arguments = "/c start ms-settings:devices-touchpad";
                }
                else if (osVersionInfo.Build > 14393)
                {
                    const string indexedFilesContainingSearchEntriesDir = "%LocalAppData%\\Packages\\windows.immersivecontrolpanel_cw5n1h2txyewy\\LocalState\\Indexed\\Settings\\";

                    CultureInfo culture = LocalizationUtility.GetUICulture();
                    const string touchpadSettingsContentFileName = "\\AAA_SettingsPageDevicesTouchpad.settingcontent-ms";
                    // The file path is built from the UI culture name, so only the culture in use
                    // is tried; %LocalAppData% is expanded afterwards.
                    string settingcontentFile = indexedFilesContainingSearchEntriesDir + culture.Name + touchpadSettingsContentFileName;

                    settingcontentFile =  Environment.ExpandEnvironmentVariables(settingcontentFile);

                    // The empty quoted string is start's window-title argument, so the quoted
                    // target that follows is not taken as the title.
                    start.Arguments = "/c start \"\" \"" + (File.Exists(settingcontentFile) ? settingcontentFile : @"ms-settings:mousetouchpad") + "\"";
                }
                else
                {
                    start.Arguments = "/c start ms-settings:mousetouchpad";
                }

                // CreateNoWindow only applies when UseShellExecute is false, which keeps the cmd
                // window hidden.
                start.UseShellExecute = false;
                start.CreateNoWindow = true;

                Process.Start(start);
            }
            catch
            {
                // Any failure to start the process ends in this message box.
                MessageBox.Show("Settings Not available", "Settings Not Available", MessageBoxButton.OK);
            }
        }

        #endregion Events
    }
}
