/*
 * Base for all mock settings: a data root path, a fixed set of language codes, a default language
 * code and a Random instance. Each subclass decides which folder under the root holds its files.
 */
using System;
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    public abstract class MockupSettings
    {
        private readonly string[] _languageCodes = new[] {"de", "en", "es", "fr", "it", "ru", "zh"};

        private string _pathToDataRootFolder;
        private Random _random = new Random();
        private string _defaultLanguageCode = "en";

        /// <summary>
        /// Subclasses combine PathToDataRootFolder with their own subfolder name.
        /// </summary>
        public abstract string GetPathToDataFolder();

        /// <summary>
        /// Der Pfad enthält Pdf-Dateien und bestimmte Unterordner. bsp: "C:/res"  
        /// </summary>
        public string PathToDataRootFolder
        {
            get { return _pathToDataRootFolder; }
            set { _pathToDataRootFolder = value; }
        }

        public List<string> LanguageCodes
        {
            // Returns a new list on every access, so callers can change the list without touching
            // the fixed code array. It always holds the same seven codes in the same order.
            get { return new List<string>(_languageCodes); }
        }

        /// <summary>
        /// In jedem Objekt wird dieser Key maximal einmal auftreten bsp:"en"
        /// </summary>
        public string DefaultLanguageCode
        {
            get { return _defaultLanguageCode;}
            set { _defaultLanguageCode = value; }
        }

        /// <summary>
        /// Each instance starts with its own Random. MockUpFeatureDataProviderFactory replaces it
        /// with one instance shared by all of its settings.
        /// </summary>
        public Random RandomGenerator
        {
            get { return _random; }
            set { _random = value; }
        }
    }
}
