/*
 * Declares a feature data provider that returns a list of files for an article.
 */
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IAdditionalProductImageProvider : IFeatureDataProvider
    {
        List<File> GetFiles(Article articleReference);
    }
}
