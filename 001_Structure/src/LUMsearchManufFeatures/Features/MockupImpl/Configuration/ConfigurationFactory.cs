/*
 * Maps each mock provider type to a new settings object of the matching kind by testing types in a
 * fixed order. Each call returns a new instance with default values and no data root path, so the
 * caller must set PathToDataRootFolder before the settings build any folder path.
 */
using System;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class ConfigurationFactory
    {
        public MockupSettings GetSetting(IFeatureDataProvider provider)
        {
            if (provider is MockUpAdditionalProductImageProvider)
            {
                return new AdditionalProductImageMockupSettings();
            }

            if (provider is MockUpApplicationImageProvider)
            {
                return new ApplicationImageMockupSettings();
            }

            if (provider is MockUpDeepLinkProvider)
            {
                return new DeepLinkMockupSettings();
            }

            if (provider is MockUpPdfProvider)
            {
                return new PdfMockupSettings();
            }

            if (provider is MockUpPhotometricFilesProvider)
            {
                return new PhotometricFilesMockupSettings();
            }

            if (provider is MockUpSketchImageProvider)
            {
                return new SketchImageMockupSettings();
            }

            // Any other provider type throws NotSupportedException. A null provider fails every
            // type test and then throws NullReferenceException on GetType.
            throw new NotSupportedException(string.Format("Provider not supported: {0}", provider.GetType().Name));
        }
    }
}
