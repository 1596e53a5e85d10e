/*
 * Produces mock deep-link base URLs for an article. One random dotted-quad host is drawn per call
 * and reused for every language, each in its own language path segment.
 */
using System;
using System.Collections.Generic;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpDeepLinkProvider : IDeepLinkProvider
    {
        private readonly DeepLinkMockupSettings _settings = new DeepLinkMockupSettings();
        public MockUpDeepLinkProvider(DeepLinkMockupSettings settings)
        {
            _settings = settings;
        }

        public Dictionary<string, string> GetTexts(Article articleReference)
        {
            Dictionary<string, string> mockUpData = new Dictionary<string, string>();

            Random rand = _settings.RandomGenerator;
            // Random.Next(256) returns 0 to 255, the valid range for one octet. All four octets
            // are drawn once per call, so every language shares the same host.
            int firstOctet = rand.Next(256);
            int secondOctet = rand.Next(256);
            int thirdOctet = rand.Next(256);
            int fourthOctet = rand.Next(256);
            foreach (string languageCode in _settings.LanguageCodes)
            {
                //z.B.: http://127.168.0.1/de/ (wird am Ende um "xyz.pdf" ergänzt)
                string url = string.Format("http://{0}.{1}.{2}.{3}/{4}/", firstOctet, secondOctet, thirdOctet, fourthOctet, languageCode);
                mockUpData.Add(languageCode, url);
            }

            return mockUpData;
        }
    }
}
