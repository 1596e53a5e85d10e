/*
 * Generates mock additional PDFs from the files in a data folder, using only the PdfMockupSettings
 * given at construction. Each call to GetPdfs lists the folder once. It then makes one random draw
 * per PDF kind to decide whether that kind is included, and one more draw for each language code
 * to pick its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Structure.LUMsearchManufFeatures.Container;
using Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration;
using StructureEnums;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    [Serializable]
    public class MockUpPdfProvider : IPdfProvider
    {
        /// <summary>
        /// Supplies the percentages, language codes, data folder and the random generator that
        /// every draw below uses.
        /// </summary>
        private readonly PdfMockupSettings _settings;

        public MockUpPdfProvider(PdfMockupSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Each kind of PDF is attached with the percentage the settings give for it, with a file
        /// picked at random from the data folder for every language; the article is not used.
        /// </summary>
        public List<AdditionalPDF> GetPdfs(Article articleReference)
        {
            List<AdditionalPDF> mockUpPdfs = new List<AdditionalPDF>();
            // Taken from the settings rather than created per call, so successive calls continue
            // one random sequence.
            Random rand = _settings.RandomGenerator;
            // Only the top level is listed. With an empty folder, rand.Next(0) returns 0 and
            // filePaths[0] throws IndexOutOfRangeException, but only once some kind passes its
            // draw.
            string[] filePaths = Directory.GetFiles(_settings.GetPathToDataFolder(), "*.*", SearchOption.TopDirectoryOnly);
            // A percentage of 0 or less never attaches its kind, and 100 or more always does.
            Dictionary<LUMsearchManufFeatureAddtionalPDFTypes, int> percentages = new Dictionary<LUMsearchManufFeatureAddtionalPDFTypes, int>
            {
                { LUMsearchManufFeatureAddtionalPDFTypes.CataloguePage, _settings.CataloguePagePercentage },
                { LUMsearchManufFeatureAddtionalPDFTypes.DataSheet, _settings.DataSheetPercentage },
                { LUMsearchManufFeatureAddtionalPDFTypes.MountingInstruction, _settings.MountingInstructionPercentage },
                { LUMsearchManufFeatureAddtionalPDFTypes.MaintenanceInstruction, _settings.MaitenanceInstructionPercentage },
                { LUMsearchManufFeatureAddtionalPDFTypes.SecurityAnnotations, _settings.SecurityAnnotationsPercentage }
            };
            foreach (KeyValuePair<LUMsearchManufFeatureAddtionalPDFTypes, int> percentage in percentages)
            {
                // Next(100) gives 0 to 99, so a percentage of 60 attaches the PDF in 60 of 100 cases.
                if (rand.Next(100) >= percentage.Value)
                    continue;
                // The entry carries its kind and gets one file per language code in the loop
                // below.
                AdditionalPDF pdf = new AdditionalPDF { LUMsearchManufFeatureAdditionalPDFType = percentage.Key };
                foreach (string languageCode in _settings.LanguageCodes)
                {
                    // Drawn separately for each language, so two languages can get the same file.
                    string pathToFile = filePaths[rand.Next(filePaths.Length)];
                    pdf.Files.Add(languageCode, new File(pathToFile) { FileCategory = (int)File.Category.FeatureMultimediaFile });
                }
                mockUpPdfs.Add(pdf);
            }
            // Empty when no kind passes its draw.
            return mockUpPdfs;
        }
    }
}
