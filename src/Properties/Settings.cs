/*
 * Exposes two application-scoped data file names through one shared settings instance. Each
 * property reads its value by key from the settings store, which falls back to the name given in
 * its default attribute.
 */
using System.Configuration;

namespace Feeder_Capacity_Calculator.Properties
{
    /// <summary>
    /// Application settings: the data file names searched for in the per-machine Resources folder.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("cema10b.txt")]
        public string MaterialLibraryFileName
        {
            // The indexer key must match the property name exactly, or the lookup throws at run
            // time.
            get { return (string)this["MaterialLibraryFileName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Help.rtf")]
        public string HelpFileName
        {
            get { return (string)this["HelpFileName"]; }
        }
    }
}
