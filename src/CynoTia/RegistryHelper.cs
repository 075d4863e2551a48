using System;
using Microsoft.Win32;

namespace CynoTia
{
    /// <summary>
    /// Usage counters of this user, one registry value a counter under
    /// HKEY_CURRENT_USER\Software\CynoTia
    /// </summary>
    class RegistryHelper
    {
        public enum eCounterType { FoundLyricsCounter, NotFoundLyricsCounter, FoundChordsCounter, NotFoundChordsCounter, InsertedLyricsByUser, InsertedChordsByUser, DateFirstUsed }

        private const string keyPath = @"Software\CynoTia";

        // The value of a counter; a counter never counted reads 0. DateFirstUsed is today's date
        // the first time it is found missing.
        public static string GetKeyByType(eCounterType counterType)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                object value = key.GetValue(counterType.ToString());
                if (value == null && counterType == eCounterType.DateFirstUsed)
                {
                    value = DateTime.Today.ToString("yyyy-MM-dd");
                    key.SetValue(counterType.ToString(), value);
                }
                return (value ?? 0).ToString();
            }
        }

        public static void IncrementCounter(eCounterType counterType)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(counterType.ToString(), (int)key.GetValue(counterType.ToString(), 0) + 1);
            }
        }
    }
}
