/*
 * Plain containers for feature data keyed by language code: an application with localized names,
 * localized descriptions and an image, and an additional PDF whose files are keyed by language
 * code.
 */
using System;
using System.Collections.Generic;

namespace Structure.LUMsearchManufFeatures.Container
{
    public class Application
    {
        //LanguageCode: Name
        public Dictionary<string, string> Name;
        //LanguageCode: Description
        public Dictionary<string, string> Description;

        public File Image;
    }

    public class AdditionalPDF
    {
        public AdditionalPDF()
        {
            // The defaults make Files an empty dictionary rather than null, and set the type to
            // Other until a caller changes it.
            LUMsearchManufFeatureAdditionalPDFType = StructureEnums.LUMsearchManufFeatureAddtionalPDFTypes.Other;
            Files = new Dictionary<string, File>();
        }
        //Type of additional pdf
        public StructureEnums.LUMsearchManufFeatureAddtionalPDFTypes LUMsearchManufFeatureAdditionalPDFType { get; set; }

        //LanguageCode to File mapping
        public Dictionary<string, File> Files { get; set; }
    }
}
