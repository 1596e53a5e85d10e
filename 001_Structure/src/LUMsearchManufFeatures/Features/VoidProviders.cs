using System;
using System.Collections.Generic;
using Structure.LUMsearchManufFeatures.Container;

namespace Structure.LUMsearchManufFeatures.Features
{
    [Serializable]
    public class VoidApplicationImageProvider : IApplicationImageProvider
    {
        public List<Application> GetApplications(Article articleReference)
        {
            return new List<Application>();
        }
    }

    [Serializable]
    public class VoidDeepLinkProvider : IDeepLinkProvider
    {
        public Dictionary<string, string> GetTexts(Article articleReference)
        {
            // No texts under any key.
            return new Dictionary<string, string>();
        }
    }

    [Serializable]
    public class VoidAdditionalProductImageProvider : IAdditionalProductImageProvider
    {
        public List<File> GetFiles(Article articleReference)
        {
            return new List<File>();
        }
    }
}
