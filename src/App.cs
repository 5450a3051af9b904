/*
 * Starts the WPF application by loading settings, the default style dictionary and the strings for
 * the UI culture, recording whether that culture reads right to left, then creating and showing
 * the main window. Activate brings that window back to the front when a later launch is redirected
 * here.
 */
using System;
using System.Windows;
using TPSettingsNS;
using DalsaTor.Domain;
using Torritix.Framework.Library.Utility;
using Localization = Torritix.Framework.Library.Utility.Localization;

namespace DalsaTor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Set only in OnStartup when the UI culture's text runs right to left, and never reset to
        /// false here.
        /// </summary>
        public static bool RTL = false;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            TPSettings.PopulateSettingsFromSystem();
            //This must go before loading CultureInfo file!
            Resources = new ResourceDictionary() { Source = new Uri("Resources/Styles/Default.xaml", UriKind.RelativeOrAbsolute) };

            var culture = DalsaTor.Domain.LocalizationUtility.GetUICulture();
            Localization.LoadStringResourcesForUICulture("pack://application:,,,/Resources/Strings/", culture);
            if (culture.TextInfo.IsRightToLeft)
            {
                RTL = true;
            }
     
            // Exposed as an application resource so markup can bind the driver version loaded from
            // settings above.
            Application.Current.Resources["VersionNumber"] = TPSettings.strDriverVersion;

            MainWindow = new DalsaTor.Views.MainView() { Title = Localization.GetLocalizedStringResource("AppTitle") };            
            MainWindow.Show();
        }

        public void Activate()
        {
            if (!MainWindow.IsVisible)
            {
                MainWindow.Show();
            }

            if (MainWindow.WindowState == WindowState.Minimized)
            {
                MainWindow.WindowState = WindowState.Normal;
            }

            MainWindow.Activate();
            MainWindow.Focus();
        }
    }
}
