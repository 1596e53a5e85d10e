// Stand-in for the database update check (Dial.Catalogues.UpdateDetection) of the catalogue maker's outside library
// "Dial": compares the version in the update server's information file (read from the location of UpdateLocation) with
// the version that the catalogue database states (its manufacturer info).
using System;
using System.Linq;
using Dial.Infrastructure.Logging;
using Structure;

namespace Dial.Catalogues.UpdateDetection
{
    public class UpdateDetector
    {
        private readonly string _manufName;
        private readonly string _dbPath;
        private readonly ILogger _logger;
        private volatile bool _aborted;

        /// <summary>
        /// The program version is not needed by this stand-in.
        /// </summary>
        public UpdateDetector(string manufName, string dbPath, string appVersion, ILogger logger)
        {
            _manufName = manufName;
            _dbPath = dbPath;
            _logger = logger;
        }

        /// <summary>
        /// The result of a check: true if the server has a newer database, false if not, null if the check failed
        /// (server information or database unreadable). Raised on the thread that runs the check.
        /// </summary>
        public event Action<bool?> IsUpdateAvailable;

        public void CheckForDatabaseUpdate()
        {
            bool? available;
            try
            {
                UpdateInformation update = UpdateLocation.Read(UpdateLocation.Resolve(_manufName + "/" + UpdateLocation.InformationFile));
                available = IsNewer(update.Version, InstalledVersion());
            }
            catch (Exception e)
            {
                _logger.Error("Update check failed: " + e.Message);
                available = null;
            }

            Action<bool?> handler = IsUpdateAvailable;
            if (!_aborted && handler != null)
                handler(available);
        }

        /// <summary>
        /// A check that is running when this is called reports nothing.
        /// </summary>
        public void AbortUpdateCheck()
        {
            _aborted = true;
        }

        /// <summary>
        /// The database version of the manufacturer info (language 0, else its main language), empty if it states none.
        /// </summary>
        private string InstalledVersion()
        {
            var dba = new DBA(_dbPath);
            dba.OpenDBConnection();
            try
            {
                LanguageDependentInformation version = dba.GetManufacturerInfoList(false)
                    .Select(info => info.GetDialDefinedLDI(StructureEnums.LanguageDependentInfoTypes.Manufacturer_DatabaseVersion)).FirstOrDefault();
                return version == null ? string.Empty : version.GetContent(0, true);
            }
            finally
            {
                dba.CloseDBConnection();
            }
        }

        /// <summary>
        /// Versions like "2.1.0" compare by their numbers; others by their text.
        /// </summary>
        private static bool IsNewer(string version, string installed)
        {
            Version a, b;
            return Version.TryParse(version, out a) && Version.TryParse(installed, out b) ? a > b : string.CompareOrdinal(version, installed) > 0;
        }
    }
}
