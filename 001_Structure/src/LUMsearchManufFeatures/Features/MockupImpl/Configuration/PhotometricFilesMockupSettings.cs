/*
 * Settings for mock photometric files. Files come from the "ldcs" subfolder of the data root, with
 * a count range that defaults to 0 through 5.
 */
using System;
using System.IO;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class PhotometricFilesMockupSettings : MockupSettings
    {
        public override string GetPathToDataFolder()
        {
            return System.IO.Path.Combine(PathToDataRootFolder, "ldcs");
        }

        /// <summary>
        /// Es werden zwischen <b>MinItemCount</b>-mal und <b>MaxItemCount</b>-mal Messblätter an die Artikel angehängt
        /// </summary>
        public int MaxItemCount
        {
            get { return _maxItemCount; }
            set { _maxItemCount = value; }
        }

        public int MinItemCount
        {
            get { return _minItemCount;}
            set { _minItemCount = value; }
        }

        private int _maxItemCount = 5;
        /// <summary>
        /// Defaults to 0, so an article may get no files.
        /// </summary>
        private int _minItemCount;
    }
}
