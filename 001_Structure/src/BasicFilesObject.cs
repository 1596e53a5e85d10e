using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// A node object that also holds files.
    /// </summary>
    [Serializable]
    public class BasicFilesObject : BasicObject
    {
        protected List<File> m_Files = new List<File>();

        public List<File> Files
        {
            get { return m_Files; }
            set { m_Files = value; }
        }
    }
}
