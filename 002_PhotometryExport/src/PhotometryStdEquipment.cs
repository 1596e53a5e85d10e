/*
 * Exposes one equipment record from a shared photometric string array as typed properties, reading
 * the slot again on each get. Record n occupies the six slots starting at n*6+26: lamp count, lamp
 * type, total flux, color, color index and load. For example, record 1 reads slots 32 to 37.
 */
using System;

namespace PhotometryExport
{
    public class PhotometryStdEquipment
    {
        public int NrLamps
        {
            // Convert.ToInt32 returns 0 for a null slot and throws on text that is not numeric.
            get { return Convert.ToInt32(_fileData[_index * 6L + 26L]); }
        }
        public string LampType
        {
            get { return _fileData[_index * 6L + 27L]; }
        }

        public long TotalFlux
        {
            get
            {
                long totalFlux;
                PhotometricConverter.ParseToInt64(_fileData[_index * 6L + 28L], out totalFlux);
                return totalFlux;
            }
        }
        public string LampColor
        {
            get { return _fileData[_index * 6L + 29L]; }
        }
        public string ColorIndex
        {
            get { return _fileData[_index * 6L + 30L]; }
        }

        public double TotalLoad
        {
            get
            {
                Double totalLoad = 0;
                PhotometricConverter.ParseToDouble(_fileData[_index * 6L + 31L], out totalLoad);
                return totalLoad;
            }
        }

        private readonly string[] _fileData;
        private readonly long _index;

        /// <summary>
        /// The array is held by reference, so later changes to its slots show up in the properties.
        /// </summary>
        public PhotometryStdEquipment(long index, string[] fileData)
        {
            _index = index;
            _fileData = fileData;
        }

        public PhotometryStdEquipment()
        {
        }
    }
}
