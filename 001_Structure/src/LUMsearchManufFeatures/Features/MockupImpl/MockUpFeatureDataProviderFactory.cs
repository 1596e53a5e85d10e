/*
 * Creates mock feature data providers that all read from one data root folder. The constructor
 * gives each of the six settings objects the same root path and one shared Random. Each getter
 * returns a new provider wrapped around the factory's own settings object, not a copy. Changing a
 * settings object later therefore affects every provider created from it.
 */
using System;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpFeatureDataProviderFactory : IFeatureDataProviderFactory
    {
        /// <summary>
        /// These instances live as long as the factory and are handed to every provider it creates.
        /// </summary>
        private PdfMockupSettings _pdfSettings = new PdfMockupSettings();
        private ApplicationImageMockupSettings _applicationImageSettings = new ApplicationImageMockupSettings();
        private PhotometricFilesMockupSettings _photometricFileSettings = new PhotometricFilesMockupSettings();
        private SketchImageMockupSettings _sketchImageSettings = new SketchImageMockupSettings();
        private DeepLinkMockupSettings _deepLinkSettings = new DeepLinkMockupSettings();
        private AdditionalProductImageMockupSettings _additionalImagesSettings = new AdditionalProductImageMockupSettings();

        public MockUpFeatureDataProviderFactory(string dataRootPath)
        {
            // One Random serves all providers, so their random draws interleave in one sequence.
            // System.Random is not thread-safe, so providers from one factory should not draw at
            // the same time.
            Random random = new Random();

            // The root path is not checked here. A null or missing path only fails later, when a
            // provider builds its folder path or lists files.
            _pdfSettings.PathToDataRootFolder = dataRootPath;
            _pdfSettings.RandomGenerator = random;

            _applicationImageSettings.PathToDataRootFolder = dataRootPath;
            _applicationImageSettings.RandomGenerator = random;

            _photometricFileSettings.PathToDataRootFolder = dataRootPath;
            _photometricFileSettings.RandomGenerator = random;

            _sketchImageSettings.PathToDataRootFolder = dataRootPath;
            _sketchImageSettings.RandomGenerator = random;

            _deepLinkSettings.PathToDataRootFolder = dataRootPath;
            _deepLinkSettings.RandomGenerator = random;

            _additionalImagesSettings.PathToDataRootFolder = dataRootPath;
            _additionalImagesSettings.RandomGenerator = random;
        }

        public IPdfProvider GetAdditionalPdfProvider()
        {
            return new MockUpPdfProvider(_pdfSettings);
        }

        public IApplicationImageProvider GetApplicationImageProvider()
        {
            return new MockUpApplicationImageProvider(_applicationImageSettings);
        }

        public IPhotometricFilesProvider GetPhotometricFilesProvider()
        {
            return new MockUpPhotometricFilesProvider(_photometricFileSettings);
        }

        public ISketchImageProvider GetSketchImageProvider()
        {
            return new MockUpSketchImageProvider(_sketchImageSettings);
        }

        /// <summary>
        /// Unlike the other providers, the deep-link provider reads no files; it only uses the
        /// shared Random and the language codes.
        /// </summary>
        public IDeepLinkProvider GetDeepLingProvider()
        {
            return new MockUpDeepLinkProvider(_deepLinkSettings);
        }

        public IAdditionalProductImageProvider GetAdditionalProductImagesProvider()
        {
            return new MockUpAdditionalProductImageProvider(_additionalImagesSettings);
        }
    }
}
