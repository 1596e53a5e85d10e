using System;
using System.Collections.Generic;
using System.Linq;
using Structure;
using System.IO;

namespace PhotometryExport
{
    /// <summary>
    /// Builds export file names that follow each manufacturer's own naming rule.
    /// </summary>
    public class ManufDependentTools
    {
        /// <summary>
        /// Generates filename for the Dormetra manufacturer.
        /// </summary>
        /// <param name="targetPath">The path of the exported file or the path where the file will be written to</param>
        /// <param name="artNo">The article number</param>
        /// <param name="manuName">The manufacturer name</param>
        /// <returns></returns>
        public string GenerateDormetraFileNameInPath(string targetPath, string artNo, string manuName)
        {

            string ext = Path.GetExtension(targetPath);
            string path = Path.GetDirectoryName(targetPath);

            // The separator is hard-coded as a backslash, so the result is a Windows path, e.g.
            // dir "C:\out", manuName "Acme", artNo "123" and ".ies" give "C:\out\Acme_123.ies".
            string fullPath = path + @"\" + manuName + "_" + artNo + ext;

            return fullPath;
        }

        /// <summary>
        /// Generates filename for the Evrivio manufactuer.
        /// </summary>
        /// <param name="targetPath">The path of the exported file or the path where the file will be written to</param>
        /// <param name="lamps">The lamps list of the lum-data</param>
        /// <param name="artNo">The article number</param>
        /// <returns></returns>
        public string GenerateEvrivioFileNameInPath(string targetPath, List<LampData> lamps, string artNo)
        {
            string artNumPart = GetEvrivioArticleNumberPart(artNo);
            string lampNamePart = GetEvrivioLampNamePart(lamps);

            string ext = System.IO.Path.GetExtension(targetPath);
            string path = System.IO.Path.GetDirectoryName(targetPath);

            // Name is the eight-character article part, an underscore, then the first lamp's name,
            // keeping the extension of targetPath.
            string fullPath = path + @"\" + artNumPart + "_" + lampNamePart + ext;

            return fullPath;
        }

        /// <summary>
        /// Gets the evrivio lamp name part from the lamp data.
        /// </summary>
        /// <param name="lamps">The lamps list of the lum-data</param>
        /// <returns>The first part of the lamp name, if the lamp list is empty, an empty string</returns>
        private string GetEvrivioLampNamePart(List<LampData> lamps)
        {
            // A null or empty lamp list gives an empty lamp part, so the name ends in "_" before
            // the extension.
            if (lamps == null || lamps.Count <= 0)
                return "";

            return lamps[0].Lamp.GetName((byte)0);
        }

        /// <summary>
        /// Always returns exactly 8 characters: longer input is cut to its first 8, shorter input
        /// is left-padded with zeros, and null or empty gives "00000000".
        /// </summary>
        private string GetEvrivioArticleNumberPart(string artName)
        {
            // take the first 8 characters
            string p = string.Empty;
            if (string.IsNullOrEmpty(artName))
                p = "00000000";
            else
            {
                int cnt = 0;
                foreach (char c in artName)
                {
                    if (cnt == 8)
                        break;

                    p += c;
                    cnt++;
                }

                // if the part is less than 8 characters, fill in leading zeros
                if (p.Length < 8)
                {
                    string l = string.Empty;
                    // Adds 8 - p.Length zeros, e.g. "123" becomes "00000123".
                    for (int i = p.Length; i <= 7; i++)
                    {
                        l += "0";
                    }

                    p = l + p;
                }
            }

            return p;
        }
    }
}
