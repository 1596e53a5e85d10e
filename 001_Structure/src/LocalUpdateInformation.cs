using System;
using System.Xml.Serialization;

namespace Structure
{
    /// <summary>
    /// Contains Informations about a found Update.
    /// </summary>
    [Serializable]
    public class LocalUpdateInformation
    {
        /// <summary>
        /// Get or set the DateTime, the Server was checked last time for available updates.
        /// </summary>
        public DateTime LastUpdateCheck
        {
            get { return m_LastUpdateCheck; }
            set { m_LastUpdateCheck = value; }
        }

        /// <summary>
        /// Get or set the version number of the last update found at the server or installed
        /// </summary>
        public string LastVersionFound
        {
            get { return m_LastVersionFound; }
            set { m_LastVersionFound = value; }
        }

        /// <summary>
        /// Get or set the update information for the last updated found on the server.
        /// This can also be the information of an installed version.
        /// </summary>
        public string LastUpdateInformation
        {
            get { return m_LastUpdateInformation; }
            set { m_LastUpdateInformation = value; }
        }

        /// <summary>
        /// Get or set the priority of the last updated found on the server.
        /// This can also be the information of an installed version.
        /// </summary>
        public int LastPriority
        {
            get { return m_LastPriority; }
            set { m_LastPriority = value; }
        }

        /// <summary>
        /// Get or set the download URL of the last updated found on the server.
        /// This can also be the information of an installed version.
        /// </summary>
        public string LastDownloadURL
        {
            get { return m_LastDownloadURL; }
            set { m_LastDownloadURL = value; }
        }

        /// <summary>
        /// Get or set the Checksum of an update or installed version.
        /// </summary>
        public string LastCheckSum
        {
            get { return m_LastCheckSum; }
            set { m_LastCheckSum = value; }
        }


        /// <summary>
        /// Fields are initialized before the constructor runs, so XmlSerializer keeps these
        /// defaults for any element missing from the XML. DateTime.MinValue stands for a check that
        /// has never happened.
        /// </summary>
        private DateTime m_LastUpdateCheck = DateTime.MinValue;
        private string m_LastVersionFound = "0.0.0.0";
        private string m_LastUpdateInformation = string.Empty;
        /// <summary>
        /// Stored as an int, so the XML holds the number of the UpdatePriority value rather than
        /// its name. The default is Normal.
        /// </summary>
        private int m_LastPriority = (int)StructureEnums.UpdatePriority.Normal;
        private string m_LastDownloadURL = string.Empty;
        private string m_LastCheckSum = string.Empty;
        


        public LocalUpdateInformation()
        { 
            //parameterless constructor needed for xml serialization
        }
    }
}
