using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Landeno.Ralneren.LuminaireData;
using StructureEnums;

namespace Structure
{
    /// <summary>
    ///managementclass for the photometry file data.
    /// </summary>
    public partial class Photometry
    {
        /// <summary>
        /// The default size of a generated photometry image.
        /// </summary>
        public static int DefaultPhotometrySize = 150;
        /// <summary>
        /// The default tolerance factor for comparison of LOR to 100 percent.
        /// </summary>
        public const string DefaultLorToleranceFactor = "3";

        private byte[] _fileContent;
        private string _fileName = string.Empty;

        /// <summary>
        /// simple constructor
        /// </summary>
        public Photometry()
        {
        }

        /// <summary>
        /// constructor sets the actual Photometry input remembering the original filename
        /// </summary>
        /// <param name="fileName">filename of the photometry</param>
        public Photometry(string fileName)
        {
            // Throws if the name is null, empty or the file does not exist, before the name is
            // stored.
            _fileContent = ReadPhotometryFile(fileName);
            _fileName = fileName;
        }

        /// <summary>
        /// constructor sets the actual Photometry input without remembering the filename
        /// </summary>
        /// <param name="fileData">Photometryfile as bytearray</param>
        public Photometry(byte[] fileData)
        {
            _fileContent = fileData;
        }

        /// <summary>
        /// constructor sets the actual Photometry input but remembers the original filename
        /// </summary>
        /// <param name="fileData">photometry data</param>
        /// <param name="fileName">source filename</param>
        public Photometry(byte[] fileData, string fileName)
        {
            _fileContent = fileData;
            _fileName = fileName;
        }

        /// <summary>
        /// Filename is used by server to save the local file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Data is used by server to save the local file
        /// </summary>
        public byte[] FileContent
        {
            get { return _fileContent; }
        }

        /// <summary>
        /// store the Photometry file data in the properties
        /// </summary>
        /// <param name="fileName">data to content-property</param>
        public void LoadFromFile(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                _fileContent = ReadPhotometryFile(fileName);
                _fileName = fileName;
            }
        }

        /// <summary>
        /// store the Photometry file data in the properties without remembering the filenname
        /// </summary>
        /// <param name="fileData">data to content-property</param>
        public void LoadByteArray(byte[] fileData)
        {
            // The array is cloned, so later changes by the caller do not reach this object; the
            // byte[] constructors keep the caller's array instead.
            _fileContent = (byte[])fileData.Clone();
            _fileName = string.Empty;
        }

        /// <summary>
        /// store the Photometry file data in the properties and remembering the filenname
        /// </summary>
        /// <param name="fileData">data to content-property</param>
        /// <param name="fileName">filename</param>
        public void LoadByteArray(byte[] fileData, string fileName)
        {
            _fileContent = (byte[])fileData.Clone();
            _fileName = fileName;
        }

        /// <summary>
        /// load a photometryfile from a given location in the filesystem
        /// </summary>
        /// <param name="fileName">filename and path of photometryfile</param>
        /// <returns>Bytearray of given file.</returns>
        private byte[] ReadPhotometryFile(string fileName)
        {
            // The empty check comes before the null check, so a null name throws
            // ArgumentNullException from the second test.
            if (fileName == string.Empty)
                throw new ArgumentException();
            if (fileName == null)
                throw new ArgumentNullException();
            if (!System.IO.File.Exists(fileName))
                throw new FileNotFoundException();

            return System.IO.File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// creates an image from the actual filedata
        /// </summary>
        /// <param name="pictureSize">the width and height of the desired picture</param>
        /// <returns>an image representing the photometry data (hopefully)</returns>
        public Image GetPictureAsImage(int pictureSize)
        {
            return GetPictureAsImage(pictureSize, ImageFileFormat.BMP);
        }


        /// <summary>
        /// Checks the given byte array. Returns wether it is a ldt or ies.
        /// </summary>
        /// <param name="bytes">bytes of a photometry</param>
        /// <param name="fileName">filename with extention of the photometry</param>
        /// <returns>Returns wether it is a ldt or a ies.</returns>
        public static PhotometryMeasurementType GetPhotometryType(byte[] bytes, string fileName)
        {
            // Encode the bytes to a string.
            String fileContent = Encoding.UTF8.GetString(bytes);

            // Ies type
            if (fileName.ToLower().EndsWith("ies"))
            {
                // Carriage returns are removed first, so CRLF and LF files split into the same
                // lines.
                List<string> lines = fileContent.Replace("\r", "").Split('\n').ToList();

                string[] outlines;
                Landeno.PhotometryTools.IES.PhotometricIESFunctions.GetMultipleUseLine(lines, out outlines);
                // Parsed with the current culture, so a decimal point can be read differently on a
                // comma-decimal system; a negative value here selects C12.
                double lumens = Double.Parse(outlines[1]);

                if (lumens >= 0)
                    return PhotometryMeasurementType.C;
                else
                    return PhotometryMeasurementType.C12;
            }
            if (fileName.ToLower().EndsWith("ldt"))
            {
                // Line numbers are 1-based; GetLine returns null when the file is shorter, and
                // Trim on null then throws NullReferenceException.
                String symmIndicator = GetLine(fileContent, 26);
                if (symmIndicator.Trim() != "1") return PhotometryMeasurementType.C;
                // Throws FormatException if line 27 is not an integer.
                int measurementType = Convert.ToInt32(GetLine(fileContent, 27).Trim());

                if (measurementType < 0) return PhotometryMeasurementType.C12;

                // Type B needs all three: line 26 equal to "1", a non-negative value on line 27,
                // and line 23 within the LOR tolerance.
                if (!IsWithinLorToleranceFactor(fileContent))
                    return PhotometryMeasurementType.C;

                return PhotometryMeasurementType.B;
            }

            //no valid type found
            return PhotometryMeasurementType.C;
        }

        /// <summary>
        /// True when line 23 is within the tolerance of 100; for example, 98.5 with tolerance 3
        /// gives |100 - 98.5| = 1.5 &lt;= 3.
        /// </summary>
        private static bool IsWithinLorToleranceFactor(String ldcContent)
        {
            //the tolerance factor has default value of 3
            var tolerance = ToolSettingsAccess.GetOption("LORtoleranceFactor");
            // If the option is missing, the default is written back, so later calls read the
            // stored value.
            if (tolerance == null)
            {
                tolerance = DefaultLorToleranceFactor;
                ToolSettingsAccess.SetOption("LORtoleranceFactor", tolerance);
            }

            try
            {
                var lor = double.Parse(GetLine(ldcContent, 23), CultureInfo.InvariantCulture);
                // The tolerance must be an integer string; "2.5" throws and is treated as out of
                // tolerance.
                var toleranceFactor = Convert.ToInt32(tolerance, CultureInfo.InvariantCulture);
                return Math.Abs(100 - lor) <= toleranceFactor;
            }
            catch
            {
                // Any parse error, including a missing line 23, counts as out of tolerance and
                // makes the file type C.
                return false;
            }
        }

        /// <summary>
        /// lineNo is 1-based; returns null when the text has fewer lines.
        /// </summary>
        private static String GetLine(String text, Int32 lineNo)
        {
            String[] lines = text.Replace("\r", "").Split('\n');
            if (lines.Length < lineNo)
                return null;
            return lines[lineNo - 1];
        }

        /// <summary>
        /// Converts a ldt-file into an ldtA-file.
        /// It is stored with a modified filename in the database and links to the
        /// original filename are removed.
        /// </summary>
        /// <param name="file">The ldt-file.</param>
        /// <param name="dba">The database.</param>
        public static void SetAbsoluteLdtIndicator(File file, DBA dba)
        {
            if (!file.FileName.ToLower().EndsWith("ldt"))
                throw new ArgumentException("Setting absolute indicator is only possible on LDTs", "file");

            bool success = false;

            try
            {
                dba.BeginTransaction();
                byte[] newContent = SetAbsoluteLdtIndicator(file.BinaryContent);

                File aFile = (File)file.Clone();
                //modify stuff: Array, filename
                aFile.BinaryContent = newContent;
                // The suffix goes before the last dot, for example "lamp.ldt" becomes
                // "lamp_abs.ldt". The name must contain a dot: with none, LastIndexOf returns -1
                // and Insert throws. That throw happens inside the try, so the transaction is
                // rolled back.
                aFile.FileName = file.FileName.Insert(file.FileName.LastIndexOf(".", StringComparison.Ordinal), "_abs");

                //insert new data
                dba.SaveFileWithoutNode(aFile, true, true);

                // Setting the ID to -1 makes SaveFile insert a new row, and the links are then
                // removed by the ID it assigns.
                file.ID = -1; //so that it will be inserted in every case
                dba.SaveFile(file, true);
                dba.DeleteLinks(file.ID, true);
            }
            catch (Exception)
            {
                // The flag is set on failure so that finally skips EndTransaction once the
                // transaction has been rolled back; the error then goes on to the caller.
                success = true;
                dba.RollBackTransaction();
                throw;
            }
            finally
            {
                if (!success)
                    dba.EndTransaction();
            }
        }

        /// <summary>
        /// Legacy method for filesystem only. Please use the method with DBA instead to use also with db.
        /// </summary>
        /// <param name="binaryContent">Ldt-file bytes.</param>
        public static byte[] SetAbsoluteLdtIndicator(byte[] binaryContent)
        {
            String fileAsString = Encoding.UTF8.GetString(binaryContent);
            // Line 27 is overwritten with "-1"; GetPhotometryType reads a negative value there as
            // C12.
            fileAsString = SetLine(fileAsString, 27, "-1");

            return Encoding.UTF8.GetBytes(fileAsString);
        }

        private static String SetLine(String text, Int32 lineNo, String value)
        {
            // All line endings are rewritten to Environment.NewLine, so the returned bytes can
            // differ from the input beyond the changed line.
            String[] lines = text.Replace("\r", "").Split('\n');

            if (lines.Count() < lineNo)
                throw new ArgumentException("lineNo is higher than the linecount of the text", "lineNo");

            lines[lineNo - 1] = value;

            // Aggregate with no seed throws on an empty sequence; Split always returns at least
            // one element, so that cannot happen here.
            return lines.Aggregate((aggregate, next) => aggregate + Environment.NewLine + next);
        }
    }
}
