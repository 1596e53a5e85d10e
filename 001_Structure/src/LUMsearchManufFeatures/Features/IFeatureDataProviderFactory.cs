/*
 * Declares one accessor per provider kind, so a caller obtains the PDF, image, photometric file,
 * sketch and deep-link providers from a single factory object.
 */
namespace Structure.LUMsearchManufFeatures.Features
{
    public interface IFeatureDataProviderFactory
    {
        IPdfProvider GetAdditionalPdfProvider();
        IApplicationImageProvider GetApplicationImageProvider();
        IPhotometricFilesProvider GetPhotometricFilesProvider();
        ISketchImageProvider GetSketchImageProvider();
        IDeepLinkProvider GetDeepLingProvider();
        IAdditionalProductImageProvider GetAdditionalProductImagesProvider();
        
    }
}
