/*
 * Settings for mock deep links. The data folder is the root folder itself, and the item count
 * defaults to a range of 1 to 5.
 */
using System;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class DeepLinkMockupSettings : MockupSettings
    {
        public override string GetPathToDataFolder()
        {
            // Unlike the other settings, this adds no subfolder, so it returns null when the root
            // has not been set.
            return PathToDataRootFolder;
        }

        /// <summary>
        /// Es werden zwischen <b>MinItemCount</b>-mal und <b>MaxItemCount</b>-mal Ziele generiert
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

        private int _maxItemCount = 5;
        private int _minItemCount = 1;
    }
}
