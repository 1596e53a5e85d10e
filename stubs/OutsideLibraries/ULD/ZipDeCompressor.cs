// Stand-in for the outside zip library ZipDeCompressor, on System.IO.Compression.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace ZipDeCompressor
{
    public static class DeCompressor
    {
        /// <summary>
        /// Writes a flat zip (entry name = file name), replacing an existing file.
        /// </summary>
        public static void CompressToFile(string zipPath, List<string> filePaths)
        {
            using (ZipArchive zip = new ZipArchive(System.IO.File.Create(zipPath), ZipArchiveMode.Create))
            {
                foreach (string filePath in filePaths)
                    zip.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
            }
        }
    }
}
