namespace Structure.LUMsearchManufFeatures.Features
{
    /// <summary>
    /// Common base of the feature data providers.
    /// </summary>
    public interface IFeatureDataProvider
    {
    }
}
