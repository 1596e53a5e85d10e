using System;
using System.IO;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl.Configuration
{
    [Serializable]
    public class PdfMockupSettings : MockupSettings
    {
        /// <summary>
        /// Mit <b>CataloguePagePercentage</b> Wahrscheinlichkeit wird ein Artikel mit einer Außen-pdf belegt 
        /// </summary>
        public int CataloguePagePercentage
        {
            get { return _cataloguePagePercentage; }
            set { _cataloguePagePercentage = value; }
        }

        /// <summary>
        /// Mit <b>DataSheetPercentage</b> Wahrscheinlichkeit wird ein Artikel mit einer Datenblatt-pdf belegt
        /// </summary>
        public int DataSheetPercentage
        {
            get { return _dataSheetPercentage; }
            set { _dataSheetPercentage = value; }
        }

        /// <summary>
        /// Mit <b>MountingInstructionPercentage</b> Wahrscheinlichkeit wird ein Artikel mit einer Montage-pdf belegt
        /// </summary>
        public int MountingInstructionPercentage
        {
            get { return _mountingInstructionPercentage; }
            set { _mountingInstructionPercentage = value; }
        }

        /// <summary>
        /// Mit <b>MaitenanceInstructionPercentage</b> Wahrscheinlichkeit wird ein Artikel mit einer Monatage-pdf belegt
        /// </summary>
        public int MaitenanceInstructionPercentage
        {
            get { return _maitenanceInstructionPercentage; }
            set { _maitenanceInstructionPercentage = value; }
        }

        /// <summary>
        /// Same meaning as the other values: the percent chance of a safety-notes PDF.
        /// </summary>
        public int SecurityAnnotationsPercentage
        {
            get { return _securityAnnotationsPercentage; }
            set { _securityAnnotationsPercentage = value; }
        }

        public override string GetPathToDataFolder()
        {
            // PDFs are read from the pdfs subfolder of the data root.
            return Path.Combine(PathToDataRootFolder, "pdfs");
        }

        /// <summary>
        /// Defaults in percent: catalogue page 60, data sheet 55, mounting 40, maintenance 40,
        /// safety notes 30.
        /// </summary>
        private int _cataloguePagePercentage = 60;
        private int _dataSheetPercentage = 55;
        private int _mountingInstructionPercentage = 40;
        private int _maitenanceInstructionPercentage = 40;
        private int _securityAnnotationsPercentage = 30;
    }
}
