/*
 * Writes photometry files for a list of articles into a new temporary folder, with one export pass
 * per requested format. It then packs every file in that folder into a single archive at the
 * target path and deletes the folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Structure;
using ZipDeCompressor;
using System;


namespace PhotometryExport
{
    public class ZipPhotometryExport
    {
        private PhotometryExporter _photometryExporter;
        private string _manufacturerName;

        public ZipPhotometryExport(string manufacturerName)
        {
            _photometryExporter = new PhotometryExporter("");
            _manufacturerName = manufacturerName;
        }

        /// <summary>
        /// IES and LDT photometries are per default exported into a .zip file.
        /// </summary>
        public void Export(List<Article> articles, string targetPath)
        {
            Export(articles, targetPath, new HashSet<PhotometryType>{PhotometryType.IES, PhotometryType.LDT});
        }

        public void Export(List<Article> articles, string targetPath, HashSet<PhotometryType> exportTypes)
        {
            // A GUID-named folder under the temp path keeps separate runs apart, so the archive
            // holds only this run's files.
            var path = Path.GetTempPath() + Guid.NewGuid();
            
            foreach (var exportType in exportTypes)
            {
                _photometryExporter.ExportPhotometries(articles, 0,path, _manufacturerName, exportType);
            }

            {
                
                // EnumerateFiles lists only the folder's top level, so files in any subfolders are
                // not packed.
                var filePaths = Directory.EnumerateFiles(path).ToList();
                DeCompressor.CompressToFile(targetPath, filePaths);

                // Deletion runs only after compression returns, so an exception thrown earlier
                // leaves the temporary folder in place.
                Directory.Delete(path, true);
            }
        }
    }
}
