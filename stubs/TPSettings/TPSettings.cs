// Stand-in for the touchpad driver's settings, TPSettingsNS.TPSettings. The device and its
// driver are not here, so this holds the settings in memory: PopulateSettingsFromSystem copies
// the defaults into the current settings and describes a device with a pointstick, three buttons
// and every feature, and each Set... call stands for applying a value to the driver by writing
// one Trace line that names it.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace TPSettingsNS
{
    public static class TPSettings
    {
        public static bool bVeltafenDevice, bHasStick, bHasThreeButtons, bIsButtonlessDevice, bIsSupportSens;
        public static bool bIsWin8Later, bIsWin10Later, bShowScrollandZoom, bShowZigZag, bShowPanInvertSupport;
        public static bool bShow4FlickSupport, bShow4PanSupport, bShow4PressSupport, bSupportEdgeAction;
        public static bool bUseAdvancedScroll, bUseOrgRevScrDirect, bShowTaskBarIcon, bDisableForUSB;
        public static int nShowEdgeAction;
        public static string strDriverVersion = "";

        public static TouchpadSettingsGroup TouchpadSettings = new TouchpadSettingsGroup();
        public static readonly TouchpadSettingsGroup TouchpadSettingsDefaults = new TouchpadSettingsGroup
        {
            bTouchpadEnabled = true, bTapsEnabled = true, bTouchGuardEnabled = true, nPointerSpeed = 5,
            nTappingSpeed = 5, nTouchPressure = 5, nTouchGuardValue = 5, nDoubleClickSpeed = 5
        };

        public static ButtonSettingsGroup ButtonSettings = new ButtonSettingsGroup();
        public static readonly ButtonSettingsGroup ButtonSettingsDefaults = new ButtonSettingsGroup
        {
            Touchpad = new TouchpadButtons
            {
                bButtonsEnabled = true, nLeftButtonAssignment = 5, nRightButtonAssignment = 4, nMiddleButtonAssignment = 14,
                strLeftButtonExePath = "", strRightButtonExePath = "", strMiddleButtonExePath = ""
            }
        };

        public static ScrollSettingsGroup ScrollSettings = new ScrollSettingsGroup();
        public static readonly ScrollSettingsGroup ScrollSettingsDefaults = new ScrollSettingsGroup
        {
            bScrollingEnabled = true, bInertialScrollEnabled = true, nScrollZoneSpeed = 5,
            nScrollZoneWidth = new ZoneWidth { Horizontal = 75, Vertical = 75 }
        };

        public static GestureSettingsGroup GestureSettings = new GestureSettingsGroup();
        public static readonly GestureSettingsGroup GestureSettingsDefaults = new GestureSettingsGroup
        {
            bAllGesturesAllowed = true, bAllGesturesEnabled = true, bPanScrollEnabled = true, bInertialPanScrollEnabled = true,
            bPinchZoomEnabled = true, b3FingerVerFlickEnabled = true, b3FingerHorFlickEnabled = true, nPanScrollSetting = 5,
            n3FingerPressAssignment = 7, n4FingerPressAssignment = 7, str3FingerPressExePathString = "", str4FingerPressExePathString = ""
        };

        public static void PopulateSettingsFromSystem()
        {
            bVeltafenDevice = bHasStick = bHasThreeButtons = bIsSupportSens = bShowScrollandZoom = bShowZigZag = true;
            bShowPanInvertSupport = bShow4FlickSupport = bShow4PanSupport = bShow4PressSupport = bSupportEdgeAction = true;
            bUseAdvancedScroll = true;
            nShowEdgeAction = 1;
            bIsWin8Later = Environment.OSVersion.Version >= new Version(6, 2);
            bIsWin10Later = Environment.OSVersion.Version.Major >= 10;
            strDriverVersion = typeof(TPSettings).Assembly.GetName().Version.ToString();
            TouchpadSettings = (TouchpadSettingsGroup)TouchpadSettingsDefaults.Copy();
            ButtonSettings = (ButtonSettingsGroup)ButtonSettingsDefaults.Copy();
            ScrollSettings = (ScrollSettingsGroup)ScrollSettingsDefaults.Copy();
            GestureSettings = (GestureSettingsGroup)GestureSettingsDefaults.Copy();
        }

        public static void SetDisabledForUSB() => Apply();
        public static void SetShowTaskBarIcon() => Apply();
        public static void SetDevicesEnable() => Apply();
        public static void SetPTPEnable() => Apply();
        public static void SetShowLegacySettingsEnable() => Apply();
        public static void Set2ClickEnable() => Apply();
        public static void SetDisableNaviButtonZoneEnable() => Apply();

        internal static void Apply([CallerMemberName] string call = "")
        {
            Trace.WriteLine("TPSettings." + call);
        }
    }

    /// <summary>
    /// One group of settings; the current group and its defaults twin share this shape.
    /// </summary>
    public abstract class SettingsGroup
    {
        internal SettingsGroup Copy() => (SettingsGroup)MemberwiseClone();
    }

    public class TouchpadSettingsGroup : SettingsGroup
    {
        public bool bTouchpadEnabled, bTouchpadPTPEnabled, bTouchpadPTPModeStatusEnabled, bShowLegacySettings;
        public bool bTapsEnabled, bDragLockEnabled, bTouchGuardEnabled, bZigZagEnabled;
        public int nPointerSpeed, nTappingSpeed, nTouchPressure, nTouchGuardValue, nDoubleClickSpeed;

        public void GetPTPEnabledSetting() => TPSettings.Apply();
        public void SetPointerSpeed() => TPSettings.Apply();
        public void SetDragLock_TapSpeed() => TPSettings.Apply();
        public void SetTouchSensitivity() => TPSettings.Apply();
        public void SetTouchGuardValue() => TPSettings.Apply();
        public void SetTouchGuardEnable() => TPSettings.Apply();
        public void SetZigZagEnable() => TPSettings.Apply();
        public void SetTapToClick() => TPSettings.Apply();
        public void SetDoubleClickSpeed() => TPSettings.Apply();
    }

    public struct TouchpadButtons
    {
        public bool bButtonsEnabled, b2ClickEnabled, bDisableNaviButtonZoneEnabled;
        public int nLeftButtonAssignment, nRightButtonAssignment, nMiddleButtonAssignment;
        public string strLeftButtonExePath, strRightButtonExePath, strMiddleButtonExePath;
    }

    public class ButtonSettingsGroup : SettingsGroup
    {
        public TouchpadButtons Touchpad;

        /// <summary>
        /// Applies one button's assignment: 0 left, 1 right, 2 middle.
        /// </summary>
        public void SetButtonAssignments(int button) => TPSettings.Apply("ButtonSettings.SetButtonAssignments(" + button + ")");
    }

    public struct ZoneWidth
    {
        public int Horizontal, Vertical;
    }

    public class ScrollSettingsGroup : SettingsGroup
    {
        public bool bScrollingEnabled, bScrollingCircularEnabled, bScrollingZoomEnabled, bInertialScrollEnabled;
        public int nScrollZoneSpeed;
        public ZoneWidth nScrollZoneWidth;

        public void SetScrollingEnabled() => TPSettings.Apply();
        public void SetScrollingSpeed() => TPSettings.Apply();
        public void SetScrollZoneWidth() => TPSettings.Apply();
    }

    public class GestureSettingsGroup : SettingsGroup
    {
        public bool bAllGesturesAllowed, bAllGesturesEnabled, bPanScrollEnabled, bInertialPanScrollEnabled, bPanScrollInverted;
        public bool bPinchZoomEnabled, bTwistRotateEnabled, bEdgeActionLeftEnabled, bEdgeActionRightEnabled, bEdgeActionTopEnabled;
        public bool b3FingerVerFlickEnabled, b3FingerHorFlickEnabled, b3FingerFlickUpEnabled, b3FingerFlickDownEnabled, b3FingerPressEnabled;
        public bool b4FingerFlickUpEnabled, b4FingerFlickDownEnabled, b4FingerFlickLeftRightEnabled, b4FingerSwipesEnabled, b4FingerPressEnabled;
        public int nPanScrollSetting, n3FingerPressAssignment, n4FingerPressAssignment, n3FingerQuickLaunchGesture, n4FingerQuickLaunchGesture;
        public string str3FingerPressExePathString, str4FingerPressExePathString;

        public void SetAllGesturesEnable() => TPSettings.Apply();
        public void SetPanScroll() => TPSettings.Apply();
        public void SetPanScrollInertial() => TPSettings.Apply();
        public void SetPinchZoom() => TPSettings.Apply();
        public void SetTwistRotate() => TPSettings.Apply();
        public void Set3fingerFlick() => TPSettings.Apply();
        public void Set4fingerFlick() => TPSettings.Apply();
        public void Set4FingerSwipes() => TPSettings.Apply();
        public void Set3FingerPress() => TPSettings.Apply();
        public void Set4FingerPress() => TPSettings.Apply();
        public void SetScrollInvert() => TPSettings.Apply();
        public void SetEdgeAction() => TPSettings.Apply();
        public void Set3FingerPressAssignment() => TPSettings.Apply();
        public void Set4FingerPressAssignment() => TPSettings.Apply();
        public void PostDriverRefresh() => TPSettings.Apply();
    }
}
