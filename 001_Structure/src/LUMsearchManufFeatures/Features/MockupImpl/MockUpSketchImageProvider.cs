using System;
using System.Collections.Generic;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpSketchImageProvider : ISketchImageProvider
    {
        private readonly SketchImageMockupSettings _settings;

        public MockUpSketchImageProvider(SketchImageMockupSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Picks MinItemCount to MaxItemCount sketches at random (with repeats) from the data
        /// folder; the article is not used.
        /// </summary>
        public List<File> GetFiles(Article articleReference)
        {
            return MockUpPhotometricFilesProvider.PickFiles(_settings, _settings.MinItemCount, _settings.MaxItemCount);
        }
    }
}
