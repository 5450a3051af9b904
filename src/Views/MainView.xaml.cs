using System;
using System.Diagnostics;
using System.Windows;
using Torritix.Framework.Library.Domain;
using Torritix.Framework.Library.Utility;
using Torritix.Framework.Library.Utility.DWMHelper;
using DalsaTor.Domain;
using Microsoft.Win32;
using System.Windows.Controls;

namespace DalsaTor.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {
        private bool _showDisplayInSysTray;

        public bool ShowDisplayInSysTray
        {
            get { return _showDisplayInSysTray; }
            set 
            { 
                _showDisplayInSysTray = value;
                if (DisplayInSysTray != null) //if not this it will be called before DisplayInSysTray is instantiated and cause an exception
                {
                    DisplayInSysTray.Visibility = _showDisplayInSysTray ? Visibility.Visible : Visibility.Hidden;
                } 
            }
        }
           
        public MainView()
        {
            InitializeComponent();
            // Set after InitializeComponent so the checkbox exists. The tray option is shown only
            // for bVeltafenDevice. Hidden rather than Collapsed keeps its row's height.
            ShowDisplayInSysTray = TPSettingsNS.TPSettings.bVeltafenDevice;
            _devicesView.DataContext = new ViewModels.DevicesViewModel();
            // This stored value is what DisplayInSysTray_Click compares against.
            DisplayInSysTray.IsChecked = TPSettingsNS.TPSettings.bShowTaskBarIcon;
            StateChanged += new EventHandler(MainView_StateChanged);
        }

        /// <summary>
        /// Maximizing is undone. Instead the window moves to the top edge and to the left edge of
        /// the screen whose horizontal range holds its left edge. For example, with screens 0-1920
        /// and 1920-3840 and Left 2500, Left becomes 1920. Screen bounds are in pixels, so they
        /// are compared and set through the window's DPI scale (at 150 percent Left becomes 1280).
        /// </summary>
        void MainView_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                Top = 0.0;
                double scale = System.Windows.Media.VisualTreeHelper.GetDpi(this).DpiScaleX;
                // When no screen holds Left, Left is left as it is.
                foreach (var s in System.Windows.Forms.Screen.AllScreens)
                {
                    if ((Left * scale >= s.Bounds.Left) && (Left * scale < s.Bounds.Right))
                    {
                        Left = s.Bounds.Left / scale;
                        break;
                    }
                }
            }
        }

        #region Movement and such for the Header UC

        private void Header_Drag(object sender, EventArgs e)
        {
            DragMove();
        }

        private void Header_Close(object sender, EventArgs e)
        {
            Close();
        }

        private void Header_Minimize(object sender, EventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        #endregion

        /// <summary>
        /// The window handle exists only from this point, so the glass setup is done here rather
        /// than in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            if (Dwm.Composition.Enabled)
            {
                Dwm.Glass[this].Margins = new DwmMargins(-1);
                Dwm.Events[this].AddHandlers();
                Dwm.Events[this].CompositionChanged += new DwmEventHandler(MainWindow_CompositionChanged);
            }
            else
            {
                StyleForXP();
            }
        }

        /// <summary>
        /// Applies the same margins as OnSourceInitialized when composition is turned back on while
        /// the window is open.
        /// </summary>
        void MainWindow_CompositionChanged(object sender, DwmEventArgs e)
        {
            // If composition enabled, change to glass sheeting
            if (e.CompositionEnabled)
            {
                Dwm.Glass[this].Margins = new DwmMargins(-1);
            }
            else
            {
                StyleForXP();
            }
        }

        private void StyleForXP()
        {
        }

        /// <summary>
        /// The setting is written and applied only when the checkbox differs from the stored value.
        /// A null IsChecked counts as unchecked.
        /// </summary>
        private void DisplayInSysTray_Click(object sender, RoutedEventArgs e)
        {
            if (DisplayInSysTray.IsChecked != TPSettingsNS.TPSettings.bShowTaskBarIcon)
            {
                if (DisplayInSysTray.IsChecked == true)
                {
                    TPSettingsNS.TPSettings.bShowTaskBarIcon = true;
                }
                else
                {
                    TPSettingsNS.TPSettings.bShowTaskBarIcon = false;
                }
                TPSettingsNS.TPSettings.SetShowTaskBarIcon();
            }
        }

        /// <summary>
        /// Starts TorritixTPad.exe with the About argument. Its folder comes from HomeDirectory
        /// under the Apoint key, or from Program Files\TorritixTPad if that value is absent.
        /// </summary>
        private void ButtonVersion_Click(object sender, RoutedEventArgs e)
        {   
            string appHome;
            string default_path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\TorritixTPad";
            RegistryKey rkVeltafen;

            appHome = "";

            rkVeltafen = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Veltafen\\Apoint");

            try
            {
                // A missing key (null rkVeltafen) or a value that is not a string throws here, and
                // both cases fall back to default_path.
                appHome = (String)rkVeltafen.GetValue("HomeDirectory", default_path);  
            }
            catch (Exception)
            {
                appHome = default_path;  
            }

            if (rkVeltafen != null)
            {
                rkVeltafen.Close();
            }

            // appHome is empty only when the registry value is stored with zero length; in that
            // case nothing is started.
            if (appHome.Length > 0)
            {

                ProcessStartInfo proc = new ProcessStartInfo();
                proc.UseShellExecute = true;                
                proc.FileName = appHome + "\\TorritixTPad.exe";
                proc.Verb = "open";
                proc.Arguments = " About";


                try
                {
                    Process.Start(proc);
                }
                catch (System.ComponentModel.Win32Exception err)
                {
                    // The program is missing or cannot start: the reason is shown instead.
                    MessageBox.Show(err.Message);
                }
            }
        }

    }
}
