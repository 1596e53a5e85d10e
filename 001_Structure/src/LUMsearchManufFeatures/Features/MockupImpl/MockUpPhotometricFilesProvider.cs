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
            return PickFiles(_settings, _settings.MinItemCount, _settings.MaxItemCount);
        }

        /// <summary>
        /// Picks minItemCount to maxItemCount files at random (with repeats) from the settings' data folder.
        /// </summary>
        internal static List<File> PickFiles(MockupSettings settings, int minItemCount, int maxItemCount)
        {
            List<File> mockUpFiles = new List<File>();
            Random rand = settings.RandomGenerator;
            string[] filePaths = Directory.GetFiles(settings.GetPathToDataFolder(), "*.*", SearchOption.TopDirectoryOnly);
            int numberOfItems = rand.Next(minItemCount, maxItemCount + 1);
            for (int i = 0; i < numberOfItems; i++)
            {
                string pathToFile = filePaths[rand.Next(filePaths.Length)];
                mockUpFiles.Add(new File(pathToFile) { FileCategory = (int)File.Category.FeatureMultimediaFile });
            }
            return mockUpFiles;
        }
    }
}
