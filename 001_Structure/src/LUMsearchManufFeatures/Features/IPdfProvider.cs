/*
 * Declares a feature data provider that returns the AdditionalPDF entries for a given article.
 */
using System.Collections.Generic;

using Structure.LUMsearchManufFeatures.Container;

namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IPdfProvider : IFeatureDataProvider
    {
        List<AdditionalPDF> GetPdfs(Article articleReference);
    }
}
