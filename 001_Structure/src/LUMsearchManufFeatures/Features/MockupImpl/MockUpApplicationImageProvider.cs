/*
 * Builds a random list of mock applications for an article. Each application gets an image drawn
 * at random from the top level of the application image folder, plus a random title and
 * description for each configured language. The item and word count ranges come from the settings,
 * and all random choices use the settings' Random instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpApplicationImageProvider : IApplicationImageProvider
    {
        private readonly ApplicationImageMockupSettings _settings = new ApplicationImageMockupSettings();

        public MockUpApplicationImageProvider(ApplicationImageMockupSettings settings)
        {
            _settings = settings;
        }

        public List<Container.Application> GetApplications(Article articleReference)
        {
            List<Container.Application> mockUpApplications = new List<Container.Application>();

            Random rand = _settings.RandomGenerator;
            string pathToDataFolder = _settings.GetPathToDataFolder();
            string[] filePaths = Directory.GetFiles(pathToDataFolder, "*.*", SearchOption.TopDirectoryOnly);
            int numberOfFiles = filePaths.Length;
            // The inclusive range works as in the other providers: for example min 0 and max 10
            // gives 0 to 10 applications.
            int numberOfItems = rand.Next(_settings.MinItemCount, (_settings.MaxItemCount + 1));
            for (int i = 0; i < numberOfItems; i++)
            {
                // With an empty folder this index is 0 and the array access throws as soon as one
                // application is requested.
                int index = rand.Next(numberOfFiles);
                string pathToFile = filePaths[index];
                File file = GetFileObject(pathToFile);

                // Each generator is built on the shared Random, so the text follows the same
                // random sequence as the file choices.
                RandomTextGenerator generator = new RandomTextGenerator(rand);
                Container.Application application = new Container.Application();
                Dictionary<string, string> names = new Dictionary<string, string>();
                Dictionary<string, string> descriptions = new Dictionary<string, string>();
                // Each application gets an entry for each of the seven codes. The codes are
                // distinct, so Add never meets a duplicate key.
                foreach (string languageCode in _settings.LanguageCodes)
                {
                    //(1...6 WÖRTER)
                    string title = generator.GenerateText(_settings.MinTitleWords, _settings.MaxTitleWords, 0, 0);
                    names.Add(languageCode, title);
                    //(8...60 WÖRTER)
                    string description = generator.GenerateText(_settings.MinDescriptionWords, _settings.MaxDescriptionWords, 25, 20);
                    descriptions.Add(languageCode, description);
                }
                application.Name = names;
                application.Description = descriptions;
                application.Image = file;
                mockUpApplications.Add(application);
            }
            return mockUpApplications;
        }

        private File GetFileObject(string pathToFile)
        {
            // Each application holds its own File object with the full file bytes, even when the
            // same path is drawn more than once.
            return new File(pathToFile)
                {
                    BinaryContent = System.IO.File.ReadAllBytes(pathToFile),
                    FileCategory = (int) File.Category.FeatureMultimediaFile
                };
        }
    }
}
