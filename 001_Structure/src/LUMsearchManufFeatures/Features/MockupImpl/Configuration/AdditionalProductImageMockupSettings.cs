/*
 * Settings for mock additional product images. Files come from the "product_images" folder under
 * the data root. The provider picks a count between MinItemCount and MaxItemCount inclusive for
 * each article; with the defaults of 0 and 10, that means 0 to 10 images.
 */
using System;
using System.IO;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class AdditionalProductImageMockupSettings:MockupSettings
    {
        public override string GetPathToDataFolder()
        {
            return Path.Combine(PathToDataRootFolder, "product_images");
        }

        /// <summary>
        /// Es werden zwischen <b>MinItemCount</b>-mal und <b>MaxItemCount</b>-mal Bilder an die Artikel angehängt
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
        /// These defaults apply until a caller sets the properties. MinItemCount must not exceed
        /// MaxItemCount + 1, or the random draw throws.
        /// </summary>
        private int _maxItemCount = 10;
        private int _minItemCount;
    }
}
