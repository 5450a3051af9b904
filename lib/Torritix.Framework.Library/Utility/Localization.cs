using System;
using System.Globalization;
using System.IO;
using System.Windows;

namespace Torritix.Framework.Library.Utility
{
    /// <summary>
    /// Loads the strings dictionary of the UI culture into the application's resources and reads
    /// strings from it.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Merges packBase + culture name + ".xaml", or the en-US file when the culture has none.
        /// </summary>
        public static void LoadStringResourcesForUICulture(string packBase, CultureInfo culture)
        {
            ResourceDictionary strings;
            try
            {
                strings = new ResourceDictionary { Source = new Uri(packBase + culture.Name + ".xaml") };
            }
            catch (IOException)
            {
                strings = new ResourceDictionary { Source = new Uri(packBase + "en-US.xaml") };
            }
            Application.Current.Resources.MergedDictionaries.Add(strings);
        }

        public static string GetLocalizedStringResource(string key)
        {
            return Application.Current.TryFindResource(key) as string;
        }
    }
}
