/*
 * Fills in missing lamp color temperatures in a database file. FixIssue checks that the file
 * exists and gates on UpdateRequired, then runs two passes over the path stored in
 * _pathToDatabase. GetColorTemperaturesToWrite reads every lamp row and derives a temperature from
 * the geometry's first lamp color wherever the ColorTemp column is empty, keyed by LampDataID.
 * WriteColorTemperaturesToDatabase then applies those values as UPDATE statements inside one
 * transaction. Read failures are added to the shared error list, while write failures are only
 * rolled back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Structure.FixTools
{
    ///<summary>
    /// A converter which fix issues with missing color temperature inside dms databases. The problem is that
    /// new lamps can't fully read out/use the color temperature written inside the luminaire header.
    ///</summary>
    internal class LampColorTemperatureSetter : IIssueFixer
    {
        /// <summary>
        /// Assigned by FixIssue before UpdateRequired and both passes run; the two DBA constructors
        /// read it.
        /// </summary>
        private string _pathToDatabase;
        /// <summary>
        /// Shared with the caller; only the read pass appends to it.
        /// </summary>
        private List<DatabaseStructureUpdater.ErrorItem> _errors;


        public LampColorTemperatureSetter(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }


        public void FixIssue(string pathToDatabaseToUpdate)
        {

            if (string.IsNullOrEmpty(pathToDatabaseToUpdate) || !File.Exists(pathToDatabaseToUpdate))
            {
                return;
            }

            _pathToDatabase = pathToDatabaseToUpdate;
            // UpdateRequired looks at Helper's static last-opened version, not at the file passed
            // in here.
            if (!UpdateRequired()) return;

            // An empty map still reaches the write pass, which then opens a transaction and
            // executes no updates.
            Dictionary<int, int> colorTemperaturesToWrite = GetColorTemperaturesToWrite();
            WriteColorTemperaturesToDatabase(colorTemperaturesToWrite);


        }

        private void WriteColorTemperaturesToDatabase(Dictionary<int, int> colorTemperaturesToWrite)
        {
            DBA dba;

            try
            {
                dba = new DBA(_pathToDatabase, false);
            }
            catch
            {
                // If the connection object cannot be built, nothing is written and no error is
                // recorded.
                return;
            }

            try
            {
                dba.OpenDBConnection();
                dba.BeginTransaction();

                int colorTemp;

                foreach (int id in colorTemperaturesToWrite.Keys)
                {
                    if (colorTemperaturesToWrite.TryGetValue(id, out colorTemp))
                    {
                        // Both values are ints, so the interpolated SQL contains only digits and
                        // an optional minus sign.
                        string updateString = $"UPDATE LampData SET ColorTemp = {colorTemp} WHERE ID={id};";
                        dba.ExecuteDBNonQuery(updateString);

                    }
                }

            }
            catch (Exception)
            {
                // One failing update undoes all earlier updates in the loop, and the exception is
                // not added to _errors.
                dba.RollBackTransaction();
            }
            finally
            {
                dba.EndTransaction();
                if (dba.State == System.Data.ConnectionState.Open)
                {
                    dba.CloseDBConnection();
                }
            }
        }

        private Dictionary<int, int> GetColorTemperaturesToWrite()
        {
            DBA dba;
            Dictionary<int, int> colorTemperatureDictionary = new Dictionary<int, int>();

            try
            {
                dba = new DBA(_pathToDatabase);
            }
            catch
            {
                return colorTemperatureDictionary;
            }


            try
            {
                dba.OpenDBConnection();

                DataTable lamps = dba.GetLampList();
                foreach (DataRow row in lamps.Rows)
                {
                    // Rows without an Id are skipped; LampDataID is converted without a null
                    // check.
                    if (row["Id"] != DBNull.Value)
                    {
                        int lampGeomID = Convert.ToInt32(row["Id"]);
                        int lampDataID = Convert.ToInt32(row["LampDataID"]);

                        string currentColorTemp = string.Empty;

                        if (row["ColorTemp"] != DBNull.Value)
                        {
                            currentColorTemp = Convert.ToString(row["ColorTemp"]);
                        }
                        LampGeometry lampGeom = dba.GetLampUsingFileCache(lampGeomID);

                        //no color temp exists in the colorTemp column, but colorTemp was written in the luminaire header.
                        //The design manager wasn't able to read out the color temp and now the colorTemp column is not set. 
                        if (lampGeom != null && !string.IsNullOrEmpty(lampGeom.GetLampColor(0)) && string.IsNullOrEmpty(currentColorTemp))
                        {
                            // Only the lamp color at index 0 is considered, even if the geometry
                            // holds more.
                            string cleanLampColor = CleanLampColor(lampGeom.GetLampColor(0));

                            int lampColorNumeric = 0;
                            // For example, " 3000K " becomes "3000" and parses; a value such as
                            // "WW" fails to parse and is skipped.
                            if (int.TryParse(cleanLampColor, out lampColorNumeric))
                            {
                                int colorTemp = GetColorTemperatureFromLampColor(lampColorNumeric);

                                // Keying by LampDataID means that geometries sharing one lamp data
                                // row produce a single update, and the first derived value wins.
                                if (!colorTemperatureDictionary.ContainsKey(lampDataID) && colorTemp != -1)
                                {
                                    colorTemperatureDictionary.Add(lampDataID, colorTemp);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // An exception partway through the loop keeps the entries collected so far, and
                // the caller still writes them.
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(exception, "Exception occured in LampColorTemperatureSetter."));
            }
            finally
            {
                if (dba.State == System.Data.ConnectionState.Open)
                {
                    dba.CloseDBConnection();
                }
            }


            return colorTemperatureDictionary;
        }




        /// <summary>
        /// Maps 4000 to 4000 and 930 to 3000; 901 gives 100, and exactly 1000, 900 or anything
        /// lower gives -1, which the caller drops.
        /// </summary>
        private int GetColorTemperatureFromLampColor(int lampColorNumeric)
        {
            int colorTemp = -1;

            if (lampColorNumeric > 1000)
            {
                //lampcolor = 4000 -> color temp = 4000
                colorTemp = lampColorNumeric;
            }

            if (lampColorNumeric < 1000 && lampColorNumeric > 900)
            {
                //lampcolor = 930 -> color temp = 30 * 100 = 3000
                colorTemp = (lampColorNumeric - 900) * 100;
            }

            return colorTemp;
        }

        private string CleanLampColor(string lampColor)
        {
            string cleanLampColor = lampColor.Trim();
            // Every K anywhere in the string is removed, not only a trailing unit.
            cleanLampColor = cleanLampColor.Replace("K", "");
            cleanLampColor = cleanLampColor.Replace("k", "");
            return cleanLampColor;
        }



        /// <summary>
        /// Public, so it can also be called on its own, but its result does not depend on any
        /// database path.
        /// </summary>
        public bool UpdateRequired()
        {

            //the fixer is only needed for databases last opened with a version below 3.8.1.0
            if (!Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.1.0"))
            {
                return false;
            }

            return true;
        }
    }
}
