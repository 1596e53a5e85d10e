using System;
using System.Security.Cryptography;

namespace Structure
{
    /// <summary>
    /// A file node: name, content and the content's checksum, which the database uses to store
    /// equal contents once. Setting the content sets the checksum.
    /// </summary>
    [Serializable]
    public class File : BasicObject, ICloneable
    {
        public enum Category { FeatureMultimediaFile = 7 }

        private byte[] m_BinaryContent;

        public string Checksum { get; set; }
        public int FileCategory { get; set; }
        public int FileContentID { get; set; } = -1;
        public string FileName { get; set; }
        public int FileNameID { get; set; } = -1;
        /// <summary>
        /// The slot name and language of the file, stored as dial-defined infos.
        /// </summary>
        public string InternalName
        {
            get { return GetDialDefinedInfoValue(StructureEnums.InfoTypes.FileInternalName, string.Empty); }
            set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.FileInternalName, value); }
        }

        public int LanguageID
        {
            get { return (int)GetDialDefinedInfoValue(StructureEnums.InfoTypes.LanguageID, 0d); }
            set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.LanguageID, (double)value); }
        }
        /// <summary>
        /// Free slot for the editor (AddInfoPanel keeps a bool here).
        /// </summary>
        public object VolatileTag { get; set; }

        public byte[] BinaryContent
        {
            get { return m_BinaryContent; }
            set
            {
                m_BinaryContent = value;
                using (MD5 md5 = MD5.Create())
                    Checksum = value == null ? null : BitConverter.ToString(md5.ComputeHash(value)).Replace("-", string.Empty);
            }
        }

        public File()
        {
            NodeType = (int)StructureEnums.NodeTypes.File;
        }

        public File(byte[] binaryContent) : this()
        {
            BinaryContent = binaryContent;
        }

        /// <summary>
        /// Reads the file; its name without the folder becomes FileName.
        /// </summary>
        public File(string path) : this(System.IO.File.ReadAllBytes(path))
        {
            FileName = System.IO.Path.GetFileName(path);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        // Structure's own code calls these unqualified, where File names this class.
        public static bool Exists(string path) { return System.IO.File.Exists(path); }
        public static void Delete(string path) { System.IO.File.Delete(path); }
        public static void WriteAllBytes(string path, byte[] bytes) { System.IO.File.WriteAllBytes(path, bytes); }
    }
}
