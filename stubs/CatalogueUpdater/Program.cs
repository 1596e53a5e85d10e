// Stand-in for the catalogue's updater program (Updater\CatalogueUpdater.exe, started by the catalogue with 14
// arguments, Catalogue.cs StartUpdater): fetches the database update that the update index names from the update
// location (UpdateLocation) and puts it in place of the catalogue database, keeping the old one as <database>.bak.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Dial.Catalogues.UpdateDetection;
using Structure;
using File = System.IO.File;

namespace CatalogueUpdater
{
    public static class Program
    {
        /// <summary>
        /// Arguments by position: 0 catalogue program, 1 "database and GUI language", 2 catalogue database, 3 download
        /// folder, 4 URL of the update information, 5 URL of the update index, 6-10 and 12-13 options, 11 error log.
        /// Only 2, 3, 5 and 11 are needed here; of the URLs only the path counts (read at the update location).
        /// Errors go to the error log; the exit code is 1 then.
        /// </summary>
        public static int Main(string[] args)
        {
            // The catalogue writes Windows paths; under Mono the path functions need this system's separator.
            args = args.Select(a => a.Replace('\\', Path.DirectorySeparatorChar)).ToArray();
            try
            {
                Uri indexUrl = UpdateLocation.Resolve(new Uri(args[5]).AbsolutePath);
                UpdateInformation index = UpdateLocation.Read(indexUrl);
                byte[] database = UpdateLocation.Fetch(new Uri(indexUrl, index.UpdateURL));
                string checkSum = BitConverter.ToString(MD5.Create().ComputeHash(database)).Replace("-", string.Empty);
                if (index.CheckSum.Length > 0 && !checkSum.Equals(index.CheckSum, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException("The checksum of " + index.UpdateURL + " is " + checkSum + ", the index names " + index.CheckSum + ".");

                Directory.CreateDirectory(args[3]);
                string download = Path.Combine(args[3], "Catalogue.update");
                File.WriteAllBytes(download, database);
                File.Replace(download, args[2], args[2] + ".bak");
                Console.WriteLine("The catalogue database is updated to version " + index.Version + ".");
                return 0;
            }
            catch (Exception e)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(args[11]));
                File.AppendAllText(args[11], DateTime.Now + " " + e + Environment.NewLine);
                return 1;
            }
        }
    }
}
