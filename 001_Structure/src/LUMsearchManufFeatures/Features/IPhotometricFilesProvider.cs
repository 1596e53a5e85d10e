/*
 * Declares a feature data provider returning a list of Structure.File objects for an article.
 */
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IPhotometricFilesProvider : IFeatureDataProvider
    {
        List<Structure.File> GetFiles(Article articleReference);
    }
}
