using System;
using System.Collections.Generic;
using System.IO;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpPhotometricFilesProvider : IPhotometricFilesProvider
    {
        private readonly PhotometricFilesMockupSettings _settings;

        public MockUpPhotometricFilesProvider(PhotometricFilesMockupSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Picks MinItemCount to MaxItemCount photometric files at random (with repeats) from the data
        /// folder; the article is not used.
        /// </summary>
        public List<File> GetFiles(Article articleReference)
        {
            List<File> mockUpFiles = new List<File>();
            Random rand = _settings.RandomGenerator;
            string[] filePaths = Directory.GetFiles(_settings.GetPathToDataFolder(), "*.*", SearchOption.TopDirectoryOnly);
            int numberOfItems = rand.Next(_settings.MinItemCount, _settings.MaxItemCount + 1);
            for (int i = 0; i < numberOfItems; i++)
            {
                string pathToFile = filePaths[rand.Next(filePaths.Length)];
                mockUpFiles.Add(new File(pathToFile) { FileCategory = (int)File.Category.FeatureMultimediaFile });
            }
            return mockUpFiles;
        }
    }
}
