using System.Configuration;

namespace Structure.Properties
{
    /// <summary>
    /// The user settings of the library.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Shows the "database update running" window while the issue fixers run.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowUpdatePendingWindow
        {
            get { return (bool)this["ShowUpdatePendingWindow"]; }
            set { this["ShowUpdatePendingWindow"] = value; }
        }
    }
}
