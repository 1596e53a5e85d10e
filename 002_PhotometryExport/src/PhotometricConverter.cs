/*
 * Holds one LDT-style photometry file as raw bytes and as an array of text lines, and writes it
 * out as IES LM-63 text or as LDT text again. Loading through LoadFromFile, LoadByteArray or the
 * FileData setter fills both buffers. Each property then reads or writes one line: header fields
 * sit at fixed indices, and the tables sit at offsets built from the equipment, C-plane and gamma
 * counts, so those counts must parse correctly before any table is used. The table properties
 * re-parse the lines on every read and throw InvalidDataException when a declared count exceeds
 * the lines present. ConvertFile calls the writer for the requested type, and each writer stores
 * its output back into the byte buffer.
 */
using System;
using System.Text;
using System.IO;
using File = System.IO.File;
using Structure;
using System.Globalization;

namespace PhotometryExport
{
    class PhotometricConverter
    {
        /// <summary>
        /// Raw file bytes. A load replaces them with a clone, and each writer overwrites them with
        /// its output, so after a conversion FileData returns the converted text.
        /// </summary>
        private byte[] _binaryFileData = new byte[0];
        /// <summary>
        /// One entry per text line. It stays empty until a load, so before then every indexed
        /// property throws IndexOutOfRangeException.
        /// </summary>
        private string[] _textFileContent = new string[0];

        /// <summary>
        /// When non-zero, ConvertToIES02 uses this as the intensity multiplier instead of deriving
        /// one from the first equipment's flux.
        /// </summary>
        public double MultiplierFactor { get; set; }

        /// <summary>
        /// Reads the same index as OBFactor. A zero value, or text that fails to parse and so
        /// becomes 0, makes the IES writers skip this extra scaling.
        /// </summary>
        public double ConversionFactor
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[23], out outValue);
                return outValue;
            }
        }

        public PhotometricConverter()
        {
            FileName = string.Empty;
        }

        public string FileName { get; set; }
        
        public byte[] FileData
        {
            // Returns the internal array itself, so changes a caller makes to it reach the buffer
            // without updating the line array.
            get { return _binaryFileData; }
            set
            {
                // Cloning keeps later changes to the caller's array out of the buffer. The line
                // array is then rebuilt from the clone, and a null value throws.
                _binaryFileData = (byte[])value.Clone();
                ConvertByte2String();
            }
        }
        
        /// <summary>
        /// Header fields sit at fixed indices 0 to 25, ahead of the variable-length blocks. The
        /// string properties return the raw line, including any trailing spaces.
        /// </summary>
        public string Manufacturer
        {
            get { return _textFileContent[0]; }
            set { _textFileContent[0] = value; }
        }
        
        public int Type
        {
            // Convert.ToInt32 accepts only integer text here, so "1.0" throws FormatException.
            // NrCPlanes behaves differently because it goes through ParseToDouble.
            get { return Convert.ToInt32(_textFileContent[1]); }
            set { _textFileContent[1] = value.ToString(); }
        }
        
        /// <summary>
        /// The symmetry code drives NumOfChunks and the IES horizontal-angle logic. Any code
        /// outside 0 to 4 gives one chunk.
        /// </summary>
        public int Symmetry
        {
            get 
            {
                return Convert.ToInt32(_textFileContent[2]);
            }
            set { _textFileContent[2] = value.ToString(); }
        }
        
        public int NrCPlanes
        {
            get
            {
                double outValue;
                // The text is parsed as a double and then rounded by Convert.ToInt32, so "24,0"
                // and "24.0" both give 24. Unparseable text gives 0.
                ParseToDouble(_textFileContent[3], out outValue); 
                return Convert.ToInt32(outValue);
            }
            set { _textFileContent[3] = value.ToString(); }
        }
        
        public double DeltaC
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[4], out outValue);
                return outValue;
            }
            // Setters write value.ToString() in the current culture. A comma decimal written this
            // way still reads back, because ParseToDouble turns commas into dots.
            set { _textFileContent[4] = value.ToString(); }
        }
        
        public int NrGAngles
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[5], out outValue);
                return Convert.ToInt32(outValue);
            }
            set { _textFileContent[5] = value.ToString(); }
        }
        
        public double DeltaG
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[6], out outValue);
                return outValue;
            }
            set { _textFileContent[6] = value.ToString(); }
        }

        public string MeasureProtocol
        {
            get { return _textFileContent[7]; }
            set { _textFileContent[7] = value; }
        }
        
        public string LumName
        {
            get { return _textFileContent[8]; }
            set { _textFileContent[8] = value; }
        }

        public string LumNr
        {
            get { return _textFileContent[9]; }
            set { _textFileContent[9] = value; }
        }

        /// <summary>
        /// Index 10 sits between LumNr and this field, and no property maps it.
        /// </summary>
        public string DateOperator
        {
            get { return _textFileContent[11]; }
            set { _textFileContent[11] = value; }
        }

        /// <summary>
        /// Before an IES export, SetDimensions may write a negated value into this field and into
        /// Width.
        /// </summary>
        public double Lenght
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[12], out outValue);
                return outValue;
            }
            set { _textFileContent[12] = value.ToString(); }
        }
        
        public double Width
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[13], out outValue);
                return outValue;
            }
            set { _textFileContent[13] = value.ToString(); }
        }

        public double Height
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[14], out outValue);
                return outValue;
            }
            set { _textFileContent[14] = value.ToString(); }
        }

        public double LumLenght
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[15], out outValue);
                return outValue;
            }
            set { _textFileContent[15] = value.ToString(); }
        }

        public double LumWidth
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[16], out outValue);
                return outValue;
            }
            set { _textFileContent[16] = value.ToString(); }
        }

        public double LumHeightC0
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[17], out outValue);
                return outValue;
            }
            set { _textFileContent[17] = value.ToString(); }
        }

        public double LumHeightC90
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[18], out outValue);
                return outValue;
            }
            set { _textFileContent[18] = value.ToString(); }
        }

        public double LumHeightC180
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[19], out outValue);
                return outValue;
            }
            set { _textFileContent[19] = value.ToString(); }
        }

        public double LumHeightC270
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[20], out outValue);
                return outValue;
            }
            set { _textFileContent[20] = value.ToString(); }
        }

        public double EtaBelow
        {
            get 
            {
                double outValue;
                ParseToDouble(_textFileContent[21], out outValue);
                return outValue;
            }
            set { _textFileContent[21] = value.ToString(); }
        }
        
        public double Eta
        {
            get
            {
                double outValue;
                ParseToDouble(_textFileContent[22], out outValue);
                return outValue;
            }
            set { _textFileContent[22] = value.ToString(); }
        }

        /// <summary>
        /// This field shares index 23 with ConversionFactor, so setting it also changes the extra
        /// scaling the IES writers apply.
        /// </summary>
        public double OBFactor
        {
            get 
            {
                double outValue;
                ParseToDouble(_textFileContent[23], out outValue);
                return outValue;
            }
            set { _textFileContent[23] = value.ToString(); }
        }

        public double MeasureTilt
        {
            get 
            {
                double outValue;
                ParseToDouble(_textFileContent[24], out outValue);
                return outValue;
            }
            set { _textFileContent[24] = value.ToString(); }
        }

        /// <summary>
        /// Convert.ToInt64 throws on non-integer text. This count sizes the equipment block, which
        /// holds six lines per entry and shifts every later table offset.
        /// </summary>
        public Int64 NrStdEquipments
        {
            get { return Convert.ToInt64(_textFileContent[25]); }
            set { _textFileContent[25] = value.ToString(); }
        }

        public PhotometryStdEquipment[] StdEquipment
        {
            get
            {
                // Zero equipments gives null, not an empty array. AppendHeader,
                // AppendEquipmentInfo, AppendTotalLoad and the factor choice in ConvertToIES02
                // each test for null.
                if (NrStdEquipments == 0)
                    return null;

                // Both counts are checked against the line count before the allocation, so a
                // corrupt count throws InvalidDataException instead of creating a huge array.
                EnsureValuesPresent(26, NrStdEquipments);
                EnsureValuesPresent(26, NrStdEquipments * 6);

                PhotometryStdEquipment[] result = new PhotometryStdEquipment[NrStdEquipments];

                for (int i = 0; i < NrStdEquipments; i++)
                {
                    // Each entry is built from its index and the whole line array. A new array of
                    // new objects is created on every read of this property.
                    result[i] = new PhotometryStdEquipment(i, _textFileContent);
                }
                
                return result;
            }
        }

        public double[] Drr
        {
            get
            {
                // The ten values start right after the equipment block, at 26 + 6·N. With one
                // equipment they occupy indices 32 to 41. A value that fails to parse stays 0.
                double[] result = new double[10];

                for (int i = 0; i < 10; i++)
                {
                    double ptrVar;
                    if (ParseToDouble(_textFileContent[26 + NrStdEquipments * 6 + i], out ptrVar))
                        result[i] = ptrVar;
                }

                return result;
            }
            set 
            {
                // The value array must hold at least ten entries, and it is written at the same
                // offsets the getter reads.
                for (int i = 0; i < 10; i++)
                {
                    _textFileContent[26 + NrStdEquipments * 6 + i] = value[i].ToString();
                }
            }
        }

        public double[] CPlanes
        {
            get
            {
                // C-plane angles follow the ten DRR lines, starting at 36 + 6·N. With N = 1 and 24
                // planes they occupy indices 42 to 65.
                EnsureValuesPresent(26, NrStdEquipments);
                EnsureValuesPresent(36 + NrStdEquipments * 6, NrCPlanes);

                double[] result = new double[NrCPlanes];

                for (int i = 0; i < NrCPlanes; i++)
                {
                    double ptrVar;
                    if (ParseToDouble(_textFileContent[36 + NrStdEquipments * 6 + i], out ptrVar))
                        result[i] = ptrVar;
                }

                return result;
            }
            set 
            {
                for (int i = 0; i < NrCPlanes; i++)
                {
                    _textFileContent[36 + NrStdEquipments * 6 + i] = value[i].ToString();
                }
            }
        }

        public double[] GAngles
        {
            get
            {
                EnsureValuesPresent(26, NrStdEquipments);
                // Gamma angles follow the C planes. With N = 1, 24 planes and 19 angles they
                // occupy indices 66 to 84.
                EnsureValuesPresent(36 + (long)NrCPlanes + NrStdEquipments * 6, NrGAngles);

                double[] result = new double[NrGAngles];

                for (int i = 0; i < NrGAngles; i++)
                {
                    double ptrVar;
                    if (ParseToDouble(_textFileContent[36 + NrCPlanes + NrStdEquipments * 6 + i], out ptrVar))
                        result[i] = ptrVar;
                }

                return result;
            }
            set 
            {
                for (int i = 0; i < NrGAngles; i++)
                {
                    _textFileContent[36 + NrCPlanes + NrStdEquipments * 6 + i] = value[i].ToString();
                }
            }

            

        }

        public double[][] IValues
        {
            get
            {
                // The row count comes from Symmetry and NrCPlanes, so a symmetric file yields
                // fewer rows than it has C planes.
                int NrChuncks = NumOfChunks;

                EnsureValuesPresent(0, NrChuncks);
                EnsureValuesPresent(0, NrGAngles);
                // The product is taken in long so that large declared counts cannot overflow int
                // before the check. Because every check here uses offset 0, they bound sizes
                // rather than positions.
                EnsureValuesPresent(0, (long)NrChuncks * NrGAngles);
                
                double[][] result = new double[NrChuncks][];

                // First intensity line. With the example counts above it is 36 + 24 + 19 + 6 = 85,
                // and rows of NrGAngles values follow it without gaps.
                Int64 j = 36 + NrCPlanes + NrGAngles + NrStdEquipments * 6;

                for (int i = 0; i < NrChuncks; i++)
                {
                    result[i] = new double[NrGAngles];

                    if (_textFileContent.Length - 1 == j)
                        j = j - NrGAngles;
                    
                    for (int k = 0; k < NrGAngles; k++)
                    {
                        double ptrVar;
                        if (ParseToDouble(_textFileContent[j++], out ptrVar))
                            result[i][k] = ptrVar;
                    }
                }

                return result;
            }
            set 
            {
                StringBuilder sb = new StringBuilder();

                foreach (double[] item in value)
                {
                    foreach (double sub in item)
                    {
                        double d = sub;
                        sb.Append(d + " ");
                    }
                    sb.AppendLine();
                }

                // Writes value[i][k] to base + i·NrGAngles + k, the same layout the getter reads.
                // The value must supply NumOfChunks rows of NrGAngles entries.
                for (int i = 0; i < NumOfChunks; i++)
                {
                    for (int k = 0; k < NrGAngles; k++)
                        _textFileContent[36 + NrCPlanes + NrGAngles + NrStdEquipments * 6 + (long)i * NrGAngles + k] = value[i][k].ToString();
                }

                sb = new StringBuilder();
                foreach (string item in _textFileContent)
                {
                    sb.AppendLine(item);
                }
            }
        }

        /// <summary>
        /// Counts the intensity rows stored for each symmetry code as up - low + 1 over 1-based
        /// plane indices. With 24 planes: code 0 gives 24, code 1 gives 1, code 2 gives 13, code 3
        /// gives low 19 and up 31 and so 13, and code 4 gives 7.
        /// </summary>
        public int NumOfChunks
        {
            get
            {
                int low = 0;
                int up = 0;

                switch (Symmetry)
                {
                    case 0:
                        low = 1;
                        up = NrCPlanes;
                        break;
                    case 1:
                        low = 1;
                        up = 1;
                        break;
                    case 2:
                        low = 1;
                        up = NrCPlanes / 2 + 1;
                        break;
                    case 3:
                        low = 3 * NrCPlanes / 4 + 1;
                        up = low + NrCPlanes / 2;
                        break;
                    case 4:
                        low = 1;
                        up = NrCPlanes / 4 + 1;
                        break;
                }
 	            return up - low + 1;
            }
        }

        /// <summary>
        /// Converts loaded photometric file into a specified file type.
        /// </summary>
        /// <param name="type">File type <see cref="PhotometryType"/></param>
        /// <returns>Returns result file of specified type in byte format.</returns>
        public byte[] ConvertFile(PhotometryType type)
        {
            // Any type other than IES or LDT returns null. IES output always comes from the 2002
            // writer.
            switch (type)
            {
                case PhotometryType.IES:
                    return ConvertToIES02();
                case PhotometryType.LDT:
                    return ConvertToLDT();
                default:
                    return null;
            }
        }

        public void SaveToFile(PhotometryType type, string fileName)
        {
            // The bytes come from ConvertFile, so an unsupported type passes null to
            // Helper.Bytes2File.
            Helper.Bytes2File(ConvertFile(type), fileName);
        }

        public void LoadFromFile(string fileName)
        {
            // A null or empty name is ignored and leaves the previous content. Otherwise the file
            // is read twice. File.ReadAllLines yields no trailing empty entry, whereas
            // ConvertByte2String does when the file ends with a newline.
            if (!string.IsNullOrEmpty(fileName))
            {
                FileName = fileName;
                _binaryFileData = ReadPhotometryFileAsByteArray(fileName);
                _textFileContent = ReadPhotometryFileAsStringArray(fileName);
            }
        }

        public void LoadByteArray(byte[] fileData)
        {
            FileName = string.Empty;
            // The clone separates the buffer from the caller's array. A null fileData throws here.
            _binaryFileData = (byte[])fileData.Clone();
            ConvertByte2String();
        }

        public void LoadByteArray(byte[] fileData, string fileName)
        {
            FileName = fileName;
            _binaryFileData = (byte[])fileData.Clone();
            ConvertByte2String();
        }

        private static byte[] ReadPhotometryFileAsByteArray(string fileName)
        {
            byte[] resultByteArray;

            // LoadFromFile has already rejected null and empty names, so on that path only the
            // missing-file check can fire.
            if (fileName == string.Empty) { throw new ArgumentException(); }
            if (fileName == null) { throw new ArgumentNullException(); }
            if (!File.Exists(fileName)) { throw new FileNotFoundException(); }
            resultByteArray = File.ReadAllBytes(fileName);
            return resultByteArray;
        }

        private static string[] ReadPhotometryFileAsStringArray(string fileName)
        {
            if (fileName == "") { throw new ArgumentException(); }
            if (fileName == null) { throw new ArgumentNullException(); }
            if (!File.Exists(fileName)) { throw new FileNotFoundException(); }
            return File.ReadAllLines(fileName);
        }

        private void ConvertByte2String() 
        {
            // ASCII decoding turns each byte above 127 into '?', so those characters are lost in
            // every property and in both writers.
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            StringBuilder fileContents = new StringBuilder(asciiEncoding.GetString(_binaryFileData));
            // CRLF is replaced first so it does not become two breaks when lone CR is replaced.
            // Each line ending, whether CRLF, CR or LF, ends up as one CRLF. A trailing newline
            // leaves a final empty entry after the split.
            fileContents.Replace("\r\n", "\n");
            fileContents.Replace("\r", "\n");
            fileContents.Replace("\n", "\r\n");

            _textFileContent = fileContents.ToString().Split(new string[]{"\r\n"}, StringSplitOptions.None);
        }

        /// <summary>
        /// Writes an LM-63-1995 layout from the first equipment entry. Both angle lists wrap every
        /// twelve values, and intensity rows hold eight values per line, scaled by that entry's
        /// flux divided by 1000.
        /// </summary>
        private byte[] ConvertToIES95()
        {
            StringBuilder fileContent = new StringBuilder();
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            int i = 0;
           
            
        
          
            fileContent.AppendLine("IESNA:LM-63-1995");
            fileContent.AppendLine("[TEST] " + MeasureProtocol);
            fileContent.AppendLine("[TESTLAB] ");
            fileContent.AppendLine("[DATE] " + DateOperator);
            fileContent.AppendLine("[MANUFAC] " + Manufacturer);
            fileContent.AppendLine("[LUMCAT] " + LumNr);
            fileContent.AppendLine("[LUMINAIRE] " + LumName);
            // LAMPCAT repeats the luminaire number, as the 2002 header also does.
            fileContent.AppendLine("[LAMPCAT] " + LumNr);
            fileContent.AppendLine("[LAMP] " + StdEquipment[0].LampType);
            fileContent.AppendLine("TILT=NONE");
            fileContent.Append(StdEquipment[0].NrLamps + " ");
            // Lumens per lamp is the total flux divided by the lamp count, for example 3000 / 2 =
            // 1500.
            fileContent.Append(StdEquipment[0].TotalFlux / StdEquipment[0].NrLamps + " ");
            fileContent.Append("1.0 ");
            fileContent.Append(NrGAngles+ " ");
            fileContent.Append(NrCPlanes + " ");
            fileContent.Append("1 2 ");
            fileContent.AppendFormat("{0} ", (Width / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.AppendFormat("{0} ", (Lenght / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.AppendFormat("{0}\r\n", (Height / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.Append("1.0 1.0 " + StdEquipment[0].TotalLoad.ToString("#0.###", CultureInfo.InvariantCulture));

            foreach (double item in GAngles)
            {
                double pVar = (double)item;

                // i++ % 12 == 0 starts a new line before the 1st, 13th and 25th value, so every
                // line holds up to twelve values.
                if (i++ % 12 == 0)
                {
                    fileContent.Append("\r\n");
                }

                fileContent.Append(pVar.ToString(" #0.###", CultureInfo.InvariantCulture));
            }

            i = 0;
            foreach (double item in CPlanes)
            {
                double pVar = (double)item;

                if (i++ % 12 == 0)
                {
                    fileContent.Append("\r\n");
                }
                
                fileContent.Append(pVar.ToString(" #0.###", CultureInfo.InvariantCulture));
            }
            fileContent.Append("\r\n");

            // With 3000 lm, d1000 is 3, so a stored 120 becomes 360. That result is further
            // multiplied by ConversionFactor when the factor is non-zero.
            double d1000 = Convert.ToDouble(StdEquipment[0].TotalFlux) / 1000;
            foreach (double[] item in IValues)
            {
                i = 0;
                foreach (double sub in item)
                {
                    double pVar = (double)sub;
                  
                    if (Math.Abs(ConversionFactor - 0) > double.Epsilon)
                    {
                        fileContent.Append((pVar*d1000* ConversionFactor).ToString(" #0.###", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        fileContent.Append((pVar * d1000).ToString(" #0.###", CultureInfo.InvariantCulture));
                    }
                    if (++i % 8 == 0)
                    {
                        fileContent.Append("\r\n");
                    }
                }
                fileContent.Append("\r\n");
            }

            _binaryFileData = asciiEncoding.GetBytes(fileContent.ToString());

            return _binaryFileData;
        }

        /// <summary>
        /// Returns the C-plane step. With more than two planes it is measured between the second
        /// and third; with exactly two, between the first two. It returns -1 when DeltaC is 0 or
        /// there are fewer than two planes. For example, planes 0, 15, 30 give 15.
        /// </summary>
        private double CalculateDeltaCforIES()
        {
            double d = -1;
            if (DeltaC != 0)
            {
                if (CPlanes.Length > 2)
                {
                    d = CPlanes[2] - CPlanes[1];
                }
                else if (CPlanes.Length == 2)
                {
                    d = CPlanes[1] - CPlanes[0];
                }
                return d;
            }
            return d;

            
        }

        private byte[] ConvertToIES02()
        {
            // Must run first because it writes negated dimensions into the line array, which
            // AppendDimensions then reads. Later exports of either type also see the changed
            // values.
            SetDimensions();

            StringBuilder fileContent = new StringBuilder();
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            int i = 0;

            AppendHeader(fileContent);
            fileContent.AppendLine("TILT=NONE");
            AppendEquipmentInfo(fileContent);
            // The 1.0 fills the candela-multiplier slot of the LM-63 lamp line. Scaling is applied
            // to each intensity value instead.
            fileContent.Append("1.0 ");
            fileContent.AppendFormat("{0} ", NrGAngles);
            // One extra horizontal angle is declared when the last C plane stops short of 90, 180
            // or 360. AddMissingHorizontalAngle then writes that angle, and
            // AddMissingHorizontalAngleValues writes its row, so the count, the angle list and the
            // rows stay consistent.
            if (IsCPlaneMissing())
            {
                fileContent.AppendFormat("{0} ", NumOfChunks + 1);
            }
            else
            {
                fileContent.AppendFormat("{0} ", NumOfChunks);
            }
            AppendDimensions(fileContent);
            AppendTotalLoad(fileContent);
            AppendVerticalAngles(fileContent);

            // A negative or oversized chunk count throws InvalidDataException here, before the
            // array below is allocated with that size.
            EnsureValuesPresent(0, NumOfChunks);
            double[] actualCplanes = new double[NumOfChunks];
            // Only code 0 writes the file's C planes directly. The other codes build a reduced
            // list of NumOfChunks angles that starts at 0, or at 90 for code 3.
            switch (Symmetry)
            {
                case 0:
                    AppendCPlanes(fileContent);
                    break;
                case 1:
                case 2:
                case 4:
                    actualCplanes[0] = 0;
                    break;
                case 3:
                    actualCplanes[0] = 90;
                    break;
            }

            if (Symmetry != 0)
            {
                // With a non-zero DeltaC the list is generated by adding the step repeatedly. For
                // example, code 4 with 24 planes 15 degrees apart gives seven entries: 0, 15, 30
                // and so on up to 90.
                if (DeltaC != 0)
                {
                    for (int j = 1; j < NumOfChunks; j++)
                    {
                        actualCplanes[j] = actualCplanes[j - 1] + CalculateDeltaCforIES(); 
                    }
                }
                else if (actualCplanes[0] == 90)
                {
                    // For code 3 with DeltaC 0, the list is copied starting from the first of the
                    // first NumOfChunks planes that equals exactly 90, or from the start when none
                    // of them does.
                    int zeroIndex = -1;
                    for (int j = 0; j < NumOfChunks; j++)
                    {
                        if (CPlanes[j] == 90)
                        {
                            zeroIndex = j;
                            break;
                        }
                    }
                    if (zeroIndex == -1)
                    {
                        for (int j = 0; j < NumOfChunks; j++)
                        {
                            actualCplanes[j] = CPlanes[j];
                        }
                    }
                    else
                    {
                        for (int j = 0; j < actualCplanes.Length; j++)
                        {
                            actualCplanes[j] = CPlanes[zeroIndex++];
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < NumOfChunks; j++)
                    {
                        actualCplanes[j] = CPlanes[j];
                    }
                }

                foreach (double item in actualCplanes)
                {
                    double pVar = (double)item;

                    // i counts from 1 here, so a break comes before the 12th, 24th and later
                    // angles, and the first line holds eleven.
                    i++;

                    if ((i % 12) == 0 && i != 0)
                        fileContent.Append("\r\n");
                    fileContent.Append(pVar.ToString(" #0.###", CultureInfo.InvariantCulture));
                }
            }
            // For code 0 the planes were appended without a break, so any extra angle lands on the
            // same line. The CRLF after it closes the horizontal-angle list.
            bool addedAngle = AddMissingHorizontalAngle(ref fileContent, CPlanes);
            fileContent.Append("\r\n");

            double factor;

            // The intensity multiplier is MultiplierFactor when set. Otherwise it is the first
            // equipment's flux divided by 1000, so 2000 lm gives 2. It falls back to 1 when there
            // is no equipment or that flux is 0.
            if (MultiplierFactor == 0)
            {
                if (StdEquipment != null)
                {
                    if (StdEquipment[0].TotalFlux == 0)
                        factor = 1;
                    else
                        factor = Convert.ToDouble(StdEquipment[0].TotalFlux) / 1000;
                }
                else
                    factor = 1;
            }
            else
            {
                factor = MultiplierFactor;
            }

            // Code 3 writes its rows from last to first and does not apply ConversionFactor. Every
            // access to IValues inside this loop re-parses the whole table.
            if (Symmetry == 3)
            {
                for (int i2 = IValues.Length - 1; i2 >= 0; i2--)
                {
                    foreach (double item in IValues[i2])
                    {
                        double pVar = (double)item;
                        double newVal = pVar * factor;
                        var temp = newVal.ToString(" #0.###", CultureInfo.InvariantCulture);
                        fileContent.Append(temp);
                    }
                    fileContent.Append("\r\n");
                }   
            }
            else {
                foreach (double[] item in IValues)
                {
                    foreach (double sub in item)
                    {
                        double pVar = (double)sub;
                        string temp;
                        // A zero ConversionFactor means no extra scaling. A value of 200 with
                        // factor 2 gives 400, and with 0.8 stored at index 23 it gives 320. Each
                        // row is written on a single line.
                        if (!(Math.Abs(ConversionFactor - 0) > double.Epsilon))
                        {
                            double newVal = pVar * factor;
                            temp = newVal.ToString(" #0.###", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            temp = ((pVar * factor) * ConversionFactor).ToString(" #0.###", CultureInfo.InvariantCulture);
                        }
                        fileContent.Append(temp);
                    }
                    fileContent.Append("\r\n");
                }
            }

            if (addedAngle)
            {
                // The added row repeats the first chunk. It uses the same factor but one decimal
                // place, and it leaves out ConversionFactor.
                AddMissingHorizontalAngleValues(ref fileContent, IValues, factor);
            }

            // The output is stored in the byte buffer, so FileData now returns the IES text, while
            // the line array still holds the source.
            return _binaryFileData = asciiEncoding.GetBytes(fileContent.ToString());
        }

        private void AppendCPlanes(StringBuilder fileContent)
        {
            // Writes every declared C plane on the current line with one decimal, so 15 becomes "
            // 15.0". No closing break is added here.
            foreach (double item in CPlanes)
            {
                double pVar = (double) item;
                fileContent.Append(pVar.ToString(" 0.0", CultureInfo.InvariantCulture));
            }
        }

        private void AppendVerticalAngles(StringBuilder fileContent)
        {
            // Writes all gamma angles on one line with one decimal each and then ends that line.
            foreach (double item in GAngles)
            {
                double pVar = (double)item;
                fileContent.Append(pVar.ToString(" 0.0", CultureInfo.InvariantCulture));
            }
            fileContent.Append("\r\n");
        }

        private void AppendTotalLoad(StringBuilder fileContent)
        {
            // (1.0).ToString("#0.#") yields "1", so this line reads "1 1 <watts>". A 36.5 W load
            // gives "1 1 36.5". With no equipment, or if reading the load throws, it writes 0.
            fileContent.AppendFormat("{0} ", (1.0).ToString("#0.#", CultureInfo.InvariantCulture));
            fileContent.AppendFormat("{0} ", (1.0).ToString("#0.#", CultureInfo.InvariantCulture));
            try
            {
                string temp = StdEquipment == null ? "0" : StdEquipment[0].TotalLoad.ToString("#0.###", CultureInfo.InvariantCulture);
                fileContent.Append(temp);
            }
            catch
            {
                fileContent.Append("0");
            }
            
            fileContent.Append("\r\n");
        }

        private void AppendDimensions(StringBuilder fileContent)
        {
            // "1 2" declares photometric type C and metre units, which is why the millimetre
            // sizes below are divided by 1000.
            fileContent.Append("1 2 ");
            // The order is width, length, height, each in metres with up to three decimals. A
            // width of 600 mm becomes 0.6, and 1234.5678 mm becomes 1.235.
            fileContent.AppendFormat("{0} ", (Width / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.AppendFormat("{0} ", (Lenght / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.AppendFormat("{0}", (Height / 1000.0).ToString("#0.###", CultureInfo.InvariantCulture));
            fileContent.Append("\r\n");
        }

        /// <summary>
        /// Width is checked before length. If width is 0, both take the negated length, so length
        /// 600 gives -600 and -600. If only length is 0, both take the negated width. A second call
        /// changes nothing because neither value is then 0.
        /// </summary>
        private void SetDimensions()
        {
            if (Width == 0)
            {
                Width = -Lenght;
                Lenght = -Lenght;
            }
            else if (Lenght == 0)
            {
                Lenght = -Width;
                Width = -Width;
            }
        }

        private void AppendHeader(StringBuilder fileContent)
        {
            // LUMCAT and LAMPCAT both carry the luminaire number. LAMP falls back to a single
            // space when there is no equipment.
            fileContent.AppendLine("IESNA:LM-63-2002");
            fileContent.AppendFormat("[TEST] {0}\r\n", MeasureProtocol);
            fileContent.AppendLine("[TESTLAB]");
            fileContent.AppendFormat("[ISSUEDATE] {0}\r\n", DateOperator);
            fileContent.AppendFormat("[MANUFAC] {0}\r\n", Manufacturer);
            fileContent.AppendFormat("[LUMCAT] {0}\r\n", LumNr);
            fileContent.AppendFormat("[LUMINAIRE] {0}\r\n", LumName);
            fileContent.AppendFormat("[LAMPCAT] {0}\r\n", LumNr);
            if (StdEquipment == null)
                fileContent.AppendFormat("[LAMP] {0}\r\n", " ");
            else
                fileContent.AppendFormat("[LAMP] {0}\r\n", StdEquipment[0].LampType);
        }

        private void AppendEquipmentInfo(StringBuilder fileContent)
        {
            // Writes the first equipment's lamp count and its lumens per lamp. When the count is 0
            // the flux is divided by 1, which keeps the divisor from being zero. With no equipment
            // both numbers are 0.
            if (StdEquipment == null)
            {
                fileContent.AppendFormat("{0} ", "0");
                fileContent.AppendFormat("{0} ", "0");
                return;
            }

            fileContent.AppendFormat("{0} ", StdEquipment[0].NrLamps);
            if (StdEquipment[0].NrLamps == 0)
                fileContent.AppendFormat("{0} ", StdEquipment[0].TotalFlux / 1);
            else
                fileContent.AppendFormat("{0} ", StdEquipment[0].TotalFlux / StdEquipment[0].NrLamps);
        }

        /// <summary>
        /// Checks if LDT file has missing C plane in vertical angle table
        /// </summary>
        /// <returns>false in case C plane is NOT missing.</returns>
        private bool IsCPlaneMissing()
        {
            try
            {
                // Applies only when the C-plane count equals the row count. A last plane near 0,
                // or a first plane near 90, 180 or 360, rules it out. Otherwise the last plane is
                // compared with 90, 180 and 360 in turn: planes 0 to 345 count as missing because
                // they end below 360, while 0 to 180 does not. Any exception, such as indexing an
                // empty list, gives false.
                if (CPlanes.Length != NumOfChunks)
                    return false;

                //Following 'if' statement prevents from supporting C planes that is not cut by 90 degrees.
                if (CPlanes != null && CPlanes.Length > 0)
                    if (IsApproximatelyEqual(CPlanes[CPlanes.Length - 1], 0, 0.1) ||
                        IsApproximatelyEqual(CPlanes[0], 90, 0.1) ||
                        IsApproximatelyEqual(CPlanes[0], 180, 0.1) ||
                        IsApproximatelyEqual(CPlanes[0], 360, 0.1))
                        return false;

                if (CPlanes[CPlanes.Length - 1] == 90)
                    return false;
                else if (CPlanes[CPlanes.Length - 1] < 90 && CPlanes[CPlanes.Length - 1] != 90)
                    return true;

                if (CPlanes[CPlanes.Length - 1] == 180)
                    return false;
                else if (CPlanes[CPlanes.Length - 1] < 180 && CPlanes[CPlanes.Length - 1] != 180)
                    return true;

                if (CPlanes[CPlanes.Length - 1] == 360)
                    return false;
                else if (CPlanes[CPlanes.Length - 1] < 360 && CPlanes[CPlanes.Length - 1] != 360)
                    return true;

                return true;

            }
            catch { }
            return false;
        }

        private void EnsureValuesPresent(long offset, long count)
        {
            // Comparing count with Length - offset means offset + count is never formed and so
            // cannot overflow. With 100 lines, offset 36 allows up to 64 values.
            if (count < 0 || offset < 0 || offset > _textFileContent.Length || count > _textFileContent.Length - offset)
                throw new InvalidDataException("The photometry data declares more values than the file contains.");
        }

        private bool IsApproximatelyEqual(double x, double y, double acceptableVariance)
        {
            // The comparison is strict, so 89.95 matches 90 within 0.1 but 90.2 does not.
            double diff = x > y ? x - y : y - x;
            return diff < acceptableVariance;
        }

        /// <summary>
        /// Checks if last horizontal angle is missing and sets appropriate value to it.
        /// </summary>
        /// <param name="fileContent">File content buffer of content to be appended.</param>
        /// <param name="cPlanes">The C plane angles.</param>
        /// <returns>True in case horizontal angle is missing.</returns>
        private bool AddMissingHorizontalAngle(ref StringBuilder fileContent, double[] cPlanes)
        {
            // Repeats the checks of IsCPlaneMissing so that the same angle is chosen. The first of
            // 90, 180 and 360 that the last plane falls below is appended, so a last plane of 345
            // appends " 360.0".
            if (!IsCPlaneMissing())
                return false;

            try
            {
                //Following 'if' statement prevents from supporting C planes that is not cut by 90 degrees.
                if (cPlanes != null && cPlanes.Length > 0)
                    if (IsApproximatelyEqual(cPlanes[cPlanes.Length - 1], 0, 0.1) ||
                        IsApproximatelyEqual(cPlanes[0], 90, 0.1) ||
                        IsApproximatelyEqual(cPlanes[0], 180, 0.1) ||
                        IsApproximatelyEqual(cPlanes[0], 360, 0.1))
                        return false;

                if (cPlanes[cPlanes.Length - 1] == 90)
                {
                    return false;
                }
                else if (cPlanes[cPlanes.Length - 1] < 90 && cPlanes[cPlanes.Length - 1] != 90)
                {
                    fileContent.Append(90.ToString(" 0.0", CultureInfo.InvariantCulture));
                    return true;
                }

                if (cPlanes[cPlanes.Length - 1] == 180)
                {
                    return false;
                }
                else if (cPlanes[cPlanes.Length - 1] < 180 && cPlanes[cPlanes.Length - 1] != 180)
                {
                    fileContent.Append(180.ToString(" 0.0", CultureInfo.InvariantCulture));
                    return true;
                }

                if (cPlanes[cPlanes.Length - 1] == 360)
                {
                    return false;
                }
                else if (cPlanes[cPlanes.Length - 1] < 360 && cPlanes[cPlanes.Length - 1] != 360)
                {
                    fileContent.Append(360.ToString(" 0.0", CultureInfo.InvariantCulture));
                    return true;
                }

                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Adds missing gamma angle values using multiplier factor.
        /// </summary>
        /// <param name="fileContent">File content buffer of content to be appended.</param>
        /// <param name="values">IValues in which you can fina multiplying data.</param>
        /// <param name="factor">Multiplier factor to use.</param>
        private void AddMissingHorizontalAngleValues(ref StringBuilder fileContent, double[][] values, double factor)
        {
            string temp;
            // Re-emits the first row as the intensities of the closing plane, with one decimal
            // each. A value of 123.456 with factor 2 gives " 246.9".
            foreach (double item in values[0])
            {
                double pVar = (double)item;
                temp = (pVar * factor).ToString(" 0.0", CultureInfo.InvariantCulture);
                fileContent.Append(temp);
            }
            fileContent.Append("\r\n");
        }
        private byte[] ConvertToLDT()
        {
            StringBuilder fileContent = new StringBuilder();
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();

            // Re-emits the line array with CRLF endings, so any setter changes and any
            // SetDimensions edits appear in the output. The resulting ASCII bytes replace the
            // stored buffer.
            foreach (string item in _textFileContent)
            {
                fileContent.AppendLine(item);
            }

            return _binaryFileData = asciiEncoding.GetBytes(fileContent.ToString());
        }

        /// <summary>
        /// Parses a string into a double value and returns if succeeded.
        /// </summary>
        /// <param name="text">String to be parsed.</param>
        /// <param name="value">Out parameter of double.</param>
        /// <returns>True in case parsing has succeeded.</returns>
        public static bool ParseToDouble(string text, out double value)
        {
            bool result = true;

            try
            {
                // Commas become dots before invariant parsing, so "12,5" gives 12.5, but "1,234.5"
                // becomes "1.234.5" and fails. Null or bad text returns false with 0.
                value = double.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                value = 0;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Parses a string into a Int64 value and returns if succeeded.
        /// </summary>
        /// <param name="text">String to be parsed.</param>
        /// <param name="value">Out parameter of Int64.</param>
        /// <returns>True in case parsing has succeeded.</returns>
        public static bool ParseToInt64(string text, out long value)
        {
            bool result = false;
            value = 0;
            try
            {
                // long.Parse tries the current culture first. On failure, the text before the
                // first comma or dot is parsed, so "42.7" gives 42. Text with neither separator,
                // such as "abc", makes Substring throw, and the method returns false with 0.
                value = long.Parse(text);
                result = true;
            }
            catch (Exception)
            {
                try
                {
                    if (value == 0)
                    {
                        value = long.Parse(text.Substring(0, text.IndexOfAny(new char[] { ',', '.' })), CultureInfo.InvariantCulture);
                    }
                    result = true;
                }
                catch (Exception)
                {

                }
            }
            return result;
        }
    }
}
