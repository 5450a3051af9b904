/*
 * Wraps two dwmapi calls for WPF windows: extending the glass frame into a window's client area,
 * and asking whether desktop composition is on. Dwm.Glass[window].Margins sets the frame.
 * Dwm.Events[window] returns one WindowEvents per window, and its AddHandlers must be called
 * before CompositionChanged can fire. Both reach the native window through its HwndSource, so the
 * window's handle must already have been created.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Torritix.Framework.Library.Utility.DWMHelper
{
    public delegate void DwmEventHandler(object sender, DwmEventArgs e);

    public class DwmEventArgs : EventArgs
    {
        public bool CompositionEnabled { get; set; }
    }

    /// <summary>
    /// Margins of the glass frame, in pixels; -1 turns the whole window into glass.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DwmMargins
    {
        /// <summary>
        /// The field order must stay Left, Right, Top, Bottom, which is the layout of the native
        /// MARGINS structure that DwmExtendFrameIntoClientArea reads.
        /// </summary>
        public int Left, Right, Top, Bottom;

        /// <summary>
        /// new DwmMargins(-1) turns the whole window into glass; new DwmMargins(0) extends nothing.
        /// </summary>
        public DwmMargins(int all)
        {
            Left = Right = Top = Bottom = all;
        }
    }

    /// <summary>
    /// The Desktop Window Manager's glass and composition state, through dwmapi.
    /// </summary>
    public static class Dwm
    {
        private const int WM_DWMCOMPOSITIONCHANGED = 0x031E;

        [DllImport("dwmapi.dll")]
        private static extern int DwmIsCompositionEnabled(out bool enabled);

        [DllImport("dwmapi.dll")]
        private static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref DwmMargins margins);

        private static HwndSource SourceOf(Window window)
        {
            return HwndSource.FromHwnd(new WindowInteropHelper(window).Handle);
        }

        public static class Composition
        {
            public static bool Enabled
            {
                // A failed call, with a nonzero HRESULT, counts as disabled whatever the out value
                // holds.
                get { return DwmIsCompositionEnabled(out bool enabled) == 0 && enabled; }
            }
        }

        /// <summary>
        /// These shared instances are the only way in from outside this assembly, because the
        /// GlassWindow and WindowEvents constructors are internal.
        /// </summary>
        public static readonly GlassWindows Glass = new GlassWindows();

        public static readonly EventWindows Events = new EventWindows();

        public class GlassWindows
        {
            public GlassWindow this[Window window] => new GlassWindow(window);
        }

        public class GlassWindow
        {
            private readonly Window _window;

            internal GlassWindow(Window window)
            {
                _window = window;
            }

            /// <summary>
            /// Extends the frame into the client area; the window's own background is made
            /// transparent there so that the glass shows.
            /// </summary>
            public DwmMargins Margins
            {
                set
                {
                    HwndSource source = SourceOf(_window);
                    // Clearing the HWND's background lets the extended frame show through where
                    // the WPF content is transparent.
                    source.CompositionTarget.BackgroundColor = Colors.Transparent;
                    DwmExtendFrameIntoClientArea(source.Handle, ref value);
                }
            }
        }

        public class EventWindows
        {
            /// <summary>
            /// An entry is added on first lookup and never removed, so each window keeps a single
            /// WindowEvents along with its subscribers.
            /// </summary>
            private readonly Dictionary<Window, WindowEvents> _windows = new Dictionary<Window, WindowEvents>();

            public WindowEvents this[Window window]
            {
                get
                {
                    if (!_windows.TryGetValue(window, out WindowEvents events))
                    {
                        _windows[window] = events = new WindowEvents(window);
                    }
                    return events;
                }
            }
        }

        public class WindowEvents
        {
            private readonly Window _window;

            internal WindowEvents(Window window)
            {
                _window = window;
            }

            public event DwmEventHandler CompositionChanged;

            /// <summary>
            /// Starts listening to the window's messages for composition changes.
            /// </summary>
            public void AddHandlers()
            {
                // Each call adds another hook, so calling it twice raises CompositionChanged twice
                // for each message.
                SourceOf(_window).AddHook(WndProc);
            }

            private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
            {
                if (msg == WM_DWMCOMPOSITIONCHANGED)
                {
                    // The sender is the window. The message is never marked handled, so it still
                    // reaches the window's other hooks.
                    CompositionChanged?.Invoke(_window, new DwmEventArgs { CompositionEnabled = Composition.Enabled });
                }
                return IntPtr.Zero;
            }
        }
    }
}
