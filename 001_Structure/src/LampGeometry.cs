using System;
using System.Collections.Generic;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// A lamp: a geometry with its lamp data, maintenance factors, groups and lamp type node.
    /// </summary>
    [Serializable]
    public class LampGeometry : Geometry
    {
        public LampDataObj LampData { get; set; }
        public List<LampMF> LampMFs { get; set; } = new List<LampMF>();
        public List<Group> Groups { get; set; } = new List<Group>();
        /// <summary>
        /// -1 when the lamp has no lamp type node.
        /// </summary>
        public int LampTypeID { get; set; } = -1;

        /// <summary>
        /// The first file of subtype Photometry; setting replaces it or adds the file.
        /// </summary>
        public File PhotometryFile
        {
            get { return GetPhotometryFile(Files); }
            set { SetPhotometryFile(Files, value); }
        }

        public LampGeometry()
        {
            NodeSubType = (int)NodeSubTypes.LampGeometry;
        }

        public string GetName(int langID)
        {
            return GetDialDefinedLDIString(LanguageDependentInfoTypes.Name, langID);
        }

        public string GetLampColor(int langID)
        {
            return GetDialDefinedLDIString(LanguageDependentInfoTypes.LampColor, langID);
        }

        internal static File GetPhotometryFile(List<File> files)
        {
            return files.Find(f => f != null && f.NodeSubType == (int)NodeSubTypes.Photometry);
        }

        internal static void SetPhotometryFile(List<File> files, File file)
        {
            files.RemoveAll(f => f != null && f.NodeSubType == (int)NodeSubTypes.Photometry);
            if (file == null)
                return;
            file.NodeSubType = (int)NodeSubTypes.Photometry;
            files.Add(file);
        }
    }
}
