/*
 * Supplies a feature data provider factory whose getters each build a fresh provider object. It
 * also defines three of those providers, which answer every request with a new empty list whatever
 * article is passed, so callers receive no PDFs or files.
 */
using System;
using System.Collections.Generic;
using Structure.LUMsearchManufFeatures.Container;

namespace Structure.LUMsearchManufFeatures.Features
{
    [Serializable]
    public class VoidFeatureDataProviderFactory:IFeatureDataProviderFactory
    {
        #region IFeatureDataProviderFactory Members

        /// <summary>
        /// Each call creates a new provider and nothing is cached, so two calls never return the
        /// same instance.
        /// </summary>
        public IPdfProvider GetAdditionalPdfProvider()
        {
            return new VoidPdfProvider();
        }

        public IApplicationImageProvider GetApplicationImageProvider()
        {
            return new VoidApplicationImageProvider();
        }

        public IPhotometricFilesProvider GetPhotometricFilesProvider()
        {
            return new VoidPhotometricFilesProvider();
        }

        public ISketchImageProvider GetSketchImageProvider()
        {
            return new VoidSketchImageProvider();
        }

        public IDeepLinkProvider GetDeepLingProvider()
        {
            return new VoidDeepLinkProvider();
        }

        public IAdditionalProductImageProvider GetAdditionalProductImagesProvider()
        {
            return new VoidAdditionalProductImageProvider();
        }
        #endregion
    }

    [Serializable]
    public class VoidPdfProvider:IPdfProvider
    {
        #region IFeatureDataProvider implementation
        /// <summary>
        /// The article argument is not used, and a new list is returned each time, so a caller may
        /// add to it without changing later results.
        /// </summary>
        public List<AdditionalPDF> GetPdfs(Article articleReference)
        {
            return new List<AdditionalPDF>();
        }
        #endregion
    }

    [Serializable]
    public class VoidPhotometricFilesProvider : IPhotometricFilesProvider
    {
        #region IFeatureDataProvider implementation
        public List<File> GetFiles(Article articleReference)
        {
            return new List<File>();
        }
        #endregion
    }

    [Serializable]
    public class VoidSketchImageProvider : ISketchImageProvider
    {
        #region IFeatureDataProvider implementation
        /// <summary>
        /// Returns an empty list, never null, just like the photometric variant.
        /// </summary>
        public List<File> GetFiles(Article articleReference)
        {
            return new List<File>();
        }
        #endregion
    }
}
