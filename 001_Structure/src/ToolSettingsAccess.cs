using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Structure
{
    /// <summary>
    /// The options of the tools. Persistent options live in a settings file in the user's
    /// application data folder: they are read on first use and written by SaveSettings. Session
    /// options hold for the running program only.
    /// </summary>
    public static class ToolSettingsAccess
    {
        private static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Structure", "ToolSettings.bin");

        private static ToolSettings _settings;

        /// <summary>
        /// Pictures are kept to at most 500 KB (bytes) and JPEG quality 75 (percent) when they are
        /// imported.
        /// </summary>
        private static readonly Dictionary<string, object> _sessionOptions = new Dictionary<string, object>
        {
            { "MaximumPictureSize", 500L * 1024 },
            { "MinimumPictureQuality", 75L }
        };

        private static ToolSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new ToolSettings();
                    if (System.IO.File.Exists(SettingsFile))
                        using (FileStream stream = System.IO.File.OpenRead(SettingsFile))
                            _settings = (ToolSettings)new BinaryFormatter().Deserialize(stream);
                }
                return _settings;
            }
        }

        /// <summary>
        /// The value of a persistent option, or null when it is not set.
        /// </summary>
        public static object GetOption(string key)
        {
            object value;
            return Settings.Options.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// The value of a persistent option, or defaultValue when it is not set or of another type.
        /// </summary>
        public static T GetOptionSave<T>(string key, T defaultValue)
        {
            object value = GetOption(key);
            return value is T ? (T)value : defaultValue;
        }

        public static void SetOption(string key, object value)
        {
            Settings.Options[key] = value;
        }

        public static void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            using (FileStream stream = System.IO.File.Create(SettingsFile))
                new BinaryFormatter().Serialize(stream, Settings);
        }

        public static object GetSessionOption(string key)
        {
            object value;
            return _sessionOptions.TryGetValue(key, out value) ? value : null;
        }
    }
}
