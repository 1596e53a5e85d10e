/*
 * Builds a random list of image File objects for an article by drawing files at random, with
 * repeats allowed, from the top level of the configured folder. The count and the random sequence
 * come from the settings object, which may share its Random with other providers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpAdditionalProductImageProvider : IAdditionalProductImageProvider
    {
        /// <summary>
        /// The constructor always overwrites this initial instance with the caller's settings.
        /// </summary>
        private readonly AdditionalProductImageMockupSettings _settings = new AdditionalProductImageMockupSettings();

        public MockUpAdditionalProductImageProvider(AdditionalProductImageMockupSettings settings)
        {
            _settings = settings;
        }

        public List<File> GetFiles(Article articleReference)
        {
            List<File> mockUpFiles = new List<File>();

            Random rand = _settings.RandomGenerator;
            string pathToDataFolder = _settings.GetPathToDataFolder();
            // Subfolders are not searched. The folder must exist, or Directory.GetFiles throws.
            string[] filePaths = Directory.GetFiles(pathToDataFolder, "*.*", SearchOption.TopDirectoryOnly);
            int numberOfFiles = filePaths.Length;
            // The upper bound of Random.Next is exclusive, so adding 1 makes MaxItemCount
            // reachable. Example: with min 0 and max 10, the draw gives 0 to 10.
            int numberOfItems = rand.Next(_settings.MinItemCount, (_settings.MaxItemCount + 1));
            for (int i = 0; i < numberOfItems; i++)
            {
                // If the folder is empty, Next(0) returns 0 and indexing the empty array throws
                // whenever at least one item is drawn.
                int index = rand.Next(numberOfFiles);
                string pathToFile = filePaths[index];
                File file = GetFileObject(pathToFile);
                mockUpFiles.Add(file);
            }

            return mockUpFiles;
        }

        private File GetFileObject(string pathToFile)
        {
            // Reads the whole file into memory for each pick, so a file picked twice is read
            // twice.
            return new File(pathToFile)
                {
                    BinaryContent = System.IO.File.ReadAllBytes(pathToFile),
                    FileCategory = (int) File.Category.FeatureMultimediaFile
                };
        }        
    }
}
