using System;
using System.IO;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class ApplicationImageMockupSettings : MockupSettings
    {
        /// <summary>
        /// Images are read from the application_images subfolder of the data root.
        /// </summary>
        public override string GetPathToDataFolder()
        {
            return Path.Combine(PathToDataRootFolder, "application_images");
        }

        /// <summary>
        /// Es werden zwischen <b>MinItemCount</b>-mal und <b>MaxItemCount</b>-mal Liste an die Artikel angehängt
        /// </summary>
        public int MaxItemCount
        {
            get { return _maxItemCount; }
            set { _maxItemCount = value; }
        }

        public int MinItemCount
        {
            get { return _minItemCount; }
            set { _minItemCount = value; }
        }

        /// <summary>
        /// Für jede Sprache wird ein Titel mit bis zu <b>MaxTitleWords</b> Wörtern generiert
        /// </summary>
        public int MaxTitleWords
        {
            get { return _maxTitleWords; }
            set { _maxTitleWords = value; }
        }

        public int MinTitleWords
        {
            get { return _minTitleWords; }
            set { _minTitleWords = value; }
        }

        /// <summary>
        /// Für jede Sprache wird eine Beschreibung mit bis zu <b>MaxDescriptionWords</b> Wörtern generiert
        /// </summary>
        public int MaxDescriptionWords
        {
            get { return _maxDescriptionWords; }
            set { _maxDescriptionWords = value; }
        }

        public int MinDescriptionWords
        {
            get { return _minDescriptionWords; }
            set { _minDescriptionWords = value; }
        }

        /// <summary>
        /// Defaults: 0 to 10 applications, titles of 1 to 6 words, descriptions of 8 to 60 words.
        /// </summary>
        private int _maxItemCount = 10;
        private int _maxTitleWords = 6;
        private int _minTitleWords = 1;
        private int _maxDescriptionWords = 60;
        private int _minDescriptionWords = 8;
        private int _minItemCount;
    }
}
