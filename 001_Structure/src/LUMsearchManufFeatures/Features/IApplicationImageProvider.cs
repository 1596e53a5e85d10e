/*
 * Declares a feature data provider that returns the Application entries belonging to a given
 * article.
 */
using System.Collections.Generic;

using Structure.LUMsearchManufFeatures.Container;


namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IApplicationImageProvider : IFeatureDataProvider
    {
        List<Application> GetApplications(Article articleReference);
    }
}
