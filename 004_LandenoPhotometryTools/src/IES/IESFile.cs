/*
 * Builds IESData from IES text given as raw bytes, as a file path, or as a list of lines. The byte
 * and path overloads split the text on newlines and pass the lines to the list overload. That
 * overload asks PhotometricIESFunctions for the symmetry, the horizontal angles (stored as
 * CPlanes), the vertical angles (stored as GAngles) and the intensity values for each horizontal
 * angle. It flattens those intensity values into IValues and parses every number with en-US
 * formatting.
 */
using System;

namespace Landeno.PhotometryTools.IES
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="IESFile" />
    /// </summary>
    public class IESFile
    {
        public static IESData Read(byte[] file)
        {
            // Splitting only on '\n' leaves a trailing '\r' on each line of a file with CRLF line
            // endings.
            var splitFile = Encoding.ASCII.GetString(file).Split('\n');
            return Read(splitFile.ToList());
        }

        public static IESData Read(List<string> file)
        {
            // TotalFlux, IsAbsolutePhotometry and Version keep their default values, because only
            // the symmetry, angles and intensities are read.
            var edgeFile = new IESData
            {
                Symmetry = PhotometricIESFunctions.GetTypeOfSymmetry(file).ToLdtSymmetry(),
                CPlanes = PhotometricIESFunctions.GetHorizontalAngles(file).Select(x => Convert.ToSingle(x, new CultureInfo("en-US").NumberFormat)).ToArray(),
                GAngles = PhotometricIESFunctions.GetVerticalAngles(file).Select(x => Convert.ToSingle(x, new CultureInfo("en-US").NumberFormat)).ToArray(),
                IValues = PhotometricIESFunctions.GetHorizontalAngleValues(file).SelectMany(x => x.Value).Select(x => Convert.ToSingle(x, new CultureInfo("en-US").NumberFormat)).ToArray(),
            };
            return edgeFile;
        }

        public static IESData Read(string file)
        {
            string text;
            // The reader is disposed before parsing begins, so the file is released even if
            // parsing later throws.
            using (var stream = new StreamReader(file))
            {
                text = stream.ReadToEnd();
            }

            return Read(text.Split('\n').ToList());
        }
    }
}
