/*
 * Builds a temporary data root with five folders, each holding one .dat file whose text is its
 * folder name, and points the mock-up factory at it. Every provider is then called repeatedly, and
 * the distinct files it returns are compared with the one file of its own folder. PDFs,
 * applications and the text provider must also carry the same seven language keys, in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Structure;
using Structure.LUMsearchManufFeatures.Features;
using Structure.LUMsearchManufFeatures.Features.MockupImpl;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    public class MockUpFeatureProviderTests
    {
        /// <summary>
        /// Job 16: each provider of the mock-up factory serves the files of its folder below the
        /// data root (PDFs in every language, applications with texts in every language). The
        /// counts are random, so every provider is asked 20 times.
        /// </summary>
        [Fact]
        public void ProvidersServeTheFilesOfTheirDataFolders()
        {
            // The Guid keeps each run's root separate from earlier runs and from other folders in
            // the temp directory.
            string root = Path.Combine(Path.GetTempPath(), "smaint-mockup-" + Guid.NewGuid());
            foreach (string folder in new[] { "pdfs", "ldcs", "sketches", "application_images", "product_images" })
            {
                Directory.CreateDirectory(Path.Combine(root, folder));
                // Content equals the folder name, so a "name=content" pair shows which folder a
                // served file came from.
                System.IO.File.WriteAllText(Path.Combine(root, folder, folder + ".dat"), folder);
            }
            IFeatureDataProviderFactory factory = new MockUpFeatureDataProviderFactory(root);
            var article = new Article();
            // Calls the getter 20 times, flattens the results and renders each file as name=ASCII
            // text. Distinct collapses repeats, so one right file served many times gives a single
            // entry, while nothing served in all 20 calls gives an empty array and fails.
            Func<Func<Article, IEnumerable<File>>, string[]> served = get =>
                Enumerable.Range(0, 20).SelectMany(i => get(article)).Select(file => file.FileName + "=" + System.Text.Encoding.ASCII.GetString(file.BinaryContent)).Distinct().ToArray();
            var pdfs = Enumerable.Range(0, 20).SelectMany(i => factory.GetAdditionalPdfProvider().GetPdfs(article)).ToList();
            var applications = Enumerable.Range(0, 20).SelectMany(i => factory.GetApplicationImageProvider().GetApplications(article)).ToList();
            var languages = new[] { "de", "en", "es", "fr", "it", "ru", "zh" };

            Assert.Equal(new[] { "ldcs.dat=ldcs" }, served(factory.GetPhotometricFilesProvider().GetFiles));
            Assert.Equal(new[] { "sketches.dat=sketches" }, served(factory.GetSketchImageProvider().GetFiles));
            Assert.Equal(new[] { "product_images.dat=product_images" }, served(factory.GetAdditionalProductImagesProvider().GetFiles));
            Assert.Equal(new[] { "pdfs.dat=pdfs" }, served(a => pdfs.SelectMany(pdf => pdf.Files.Values)));
            // Assert.Equal compares sequences, so the keys must follow the order of languages.
            Assert.All(pdfs, pdf => Assert.Equal(languages, pdf.Files.Keys));
            Assert.Equal(new[] { "application_images.dat=application_images" }, served(a => applications.Select(application => application.Image)));
            Assert.All(applications, application => Assert.Equal(languages, application.Description.Keys));
            Assert.Equal(languages, factory.GetDeepLingProvider().GetTexts(article).Keys);
            Directory.Delete(root, true);
        }
    }
}
