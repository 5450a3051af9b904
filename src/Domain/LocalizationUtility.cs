/*
 * Returns the thread's current UI culture for choosing string resources.
 */
using System.Globalization;

namespace DalsaTor.Domain
{
    public static class LocalizationUtility
    {
        public static CultureInfo GetUICulture()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}
