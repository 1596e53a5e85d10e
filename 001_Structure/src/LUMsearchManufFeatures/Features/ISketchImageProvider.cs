/*
 * Declares a feature data provider that lists the files for an article.
 */
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Features
{
    public interface ISketchImageProvider : IFeatureDataProvider
    {
        List<File> GetFiles(Article articleReference);
    }
}
