/*
 * Declares a feature data provider returning a string-to-string dictionary of texts for an
 * article.
 */
using System;
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IDeepLinkProvider : IFeatureDataProvider 
    {
        Dictionary<String, String> GetTexts(Article articleReference);
    }
}
