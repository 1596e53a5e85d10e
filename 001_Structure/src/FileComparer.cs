using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// Compares two File objects by their ID
    /// </summary>
    [Serializable]
    public class FileComparer : IEqualityComparer<File>
    {
        /// <summary>
        /// Equality is by ID only; both arguments must be non-null.
        /// </summary>
        public bool Equals(File x, File y)
        {
            return x.ID == y.ID;
        }

        /// <summary>
        /// Hashes the ID, matching Equals.
        /// </summary>
        public int GetHashCode(File file)
        {
            return file.ID.GetHashCode();
        }
    }
}
