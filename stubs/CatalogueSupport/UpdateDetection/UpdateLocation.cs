// Stand-in for the catalogue's update server, shared by UpdateDetector and the updater program (CatalogueUpdater
// compiles this file too): a location on this machine named by the setting CATALOGUE_UPDATE_LOCATION (a folder, or a
// file:// or loopback http:// URL) takes the place of the server's root. A file that the code addresses on the server
// as <server>/<manufacturer>/<name> is read from <location>/<manufacturer>/<name>. The update information files are
// Structure.UpdateInformation in XML.
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using Structure;

namespace Dial.Catalogues.UpdateDetection
{
    internal static class UpdateLocation
    {
        public const string Setting = "CATALOGUE_UPDATE_LOCATION";

        public const string InformationFile = "CatalogueUpdateInformation.bin";

        /// <summary>
        /// The setting's location as a URL of the server's root; without the setting the folder CatalogueUpdateServer
        /// in the common application data folder.
        /// </summary>
        public static Uri Root()
        {
            string location = Environment.GetEnvironmentVariable(Setting)
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CatalogueUpdateServer");
            // A folder path becomes a file:// URL; the trailing slash keeps its last part when a path is resolved on it.
            return new Uri(location.TrimEnd('/', '\\') + "/");
        }

        /// <summary>
        /// The URL of a path on the server (e.g. "Quendal/CatalogueUpdateInformation.bin") at the location.
        /// </summary>
        public static Uri Resolve(string serverPath)
        {
            return new Uri(Root(), serverPath.TrimStart('/'));
        }

        public static byte[] Fetch(Uri url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }

        public static UpdateInformation Read(Uri url)
        {
            return (UpdateInformation)new XmlSerializer(typeof(UpdateInformation)).Deserialize(new MemoryStream(Fetch(url)));
        }
    }
}
