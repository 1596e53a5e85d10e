/*
 * Writes lighting geometry objects and their attached records into a database through
 * parameterized insert and update statements, all run with the caller's transaction flag.
 * SaveGeometry is the entry point: it creates or reuses a node ID, then saves the child records
 * (geometry data, per-axis modifications, files, photometry data, height data and maintenance
 * factors) and links each to the geometry. Each helper follows one convention: an ID of -1 means
 * the record is unsaved, so it is inserted under a newly fetched ID that is written back to the
 * object; any other ID means update, or an exception where update is unsupported. Whenever a
 * statement reports a result other than 1, the helper throws, leaving rollback to the surrounding
 * transaction.
 */
using System;
using System.Data.OleDb;
using Dial.Photometry;
using Dial.Data.OleDatabases;
using Dial.IO;
using Landeno.Ralneren.LuminaireDataTools;
using StructureEnums;
using Dialux.LuminaireDataTools;
using Landeno.Ralneren.UnifiedLuminaireData;
using Dialux.Project;
using System.IO;

namespace Structure
{
	public partial class DBA
	{
        /// <summary>
        /// Inserts or updates one GeometryModification row and returns its ID. The axis is not read
        /// from geoMod but passed in by the caller; SaveGeometry uses 1, 2 and 3 for ModX, ModY and
        /// ModZ, so the same object type serves all three axes and only this column tells them
        /// apart.
        /// </summary>
        public int SaveGeometryModification(GeometryModification geoMod, int axis, bool transaction)
        {
            int id;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> list;
            OleDatabaseCommandParameter idPara;
            OleDatabaseCommandParameter axisPara;
            OleDatabaseCommandParameter minAnglePara;
            OleDatabaseCommandParameter maxAnglePara;
            OleDatabaseCommandParameter stepPara;
            OleDatabaseCommandParameter defAnglePara;
            OleDatabaseCommandParameter basicAnglePara;
            OleDatabaseCommandParameter displacementPara;
            OleDatabaseCommandParameter minDisplacementPara;
            OleDatabaseCommandParameter maxDisplacementPara;
            // An ID of -1 marks a modification that has not been saved yet; any other value is
            // taken as the key of an existing row to overwrite.
            if (geoMod.ID == -1)
            {
                // The new ID is written back to geoMod before the insert runs. If the insert then
                // throws, the object still carries the new ID even though no row exists for it.
                id = this.GetNextFreeID("GeometryModification", transaction);
                geoMod.ID = id;
                list = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                idPara = new OleDatabaseCommandParameter("ID", OleDbType.Integer, geoMod.ID);
                axisPara = new OleDatabaseCommandParameter("Axis", OleDbType.Integer, axis);
                minAnglePara = new OleDatabaseCommandParameter("MinAngle", OleDbType.Double, geoMod.MinAngle);
                maxAnglePara = new OleDatabaseCommandParameter("MaxAngle", OleDbType.Double, geoMod.MaxAngle);
                stepPara = new OleDatabaseCommandParameter("Step", OleDbType.Double, geoMod.Step);
                defAnglePara = new OleDatabaseCommandParameter("DefaultAngle", OleDbType.Double, geoMod.DefaultAngle);
                basicAnglePara = new OleDatabaseCommandParameter("BasicAngle", OleDbType.Double, geoMod.BasicAngle);
                displacementPara = new OleDatabaseCommandParameter("Displacement", OleDbType.Double, geoMod.Displacement);
                minDisplacementPara = new OleDatabaseCommandParameter("MinDisplacement", OleDbType.Double, geoMod.MinDisplacement);
                maxDisplacementPara = new OleDatabaseCommandParameter("MaxDisplacement", OleDbType.Double, geoMod.MaxDisplacement);
                // Parameters are added in the order their placeholders appear in the INSERT column
                // list, starting with ID.
                list.Add(idPara);
                list.Add(axisPara);
                list.Add(minAnglePara);
                list.Add(maxAnglePara);
                list.Add(stepPara);
                list.Add(defAnglePara);
                list.Add(basicAnglePara);
                list.Add(displacementPara);
                list.Add(minDisplacementPara);
                list.Add(maxDisplacementPara);
                // ExecuteDBNonQuery must return exactly 1. Any other value, including 0, stops the
                // save with an exception and no ID is returned.
                if (this.ExecuteDBNonQuery("INSERT INTO GeometryModification (ID, Axis, MinAngle, MaxAngle, Step, DefaultAngle, BasicAngle, Displacement, MinDisplacement, MaxDisplacement) VALUES ([ID:], [Axis:], [MinAngle:], [MaxAngle:], [Step:], [DefaultAngle:], [BasicAngle:], [Displacement:], [MinDisplacement:], [MaxDisplacement:])", list, transaction) != 1)
                {
                    throw new Exception("Cannot save Geometry Modification");
                }
                return id;
            }
            else
            {
                // The update list holds the same values as the insert list, but ID is added last
                // because in the UPDATE statement it appears only in the closing WHERE clause.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> updateList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter axisP = new OleDatabaseCommandParameter("Axis", OleDbType.Integer, axis);
                OleDatabaseCommandParameter minAngleP = new OleDatabaseCommandParameter("MinAngle", OleDbType.Double, geoMod.MinAngle);
                OleDatabaseCommandParameter maxAngleP = new OleDatabaseCommandParameter("MaxAngle", OleDbType.Double, geoMod.MaxAngle);
                OleDatabaseCommandParameter stepP = new OleDatabaseCommandParameter("Step", OleDbType.Double, geoMod.Step);
                OleDatabaseCommandParameter defAngleP = new OleDatabaseCommandParameter("DefaultAngle", OleDbType.Double, geoMod.DefaultAngle);
                OleDatabaseCommandParameter basicAngleP = new OleDatabaseCommandParameter("BasicAngle", OleDbType.Double, geoMod.BasicAngle);
                OleDatabaseCommandParameter displacementP = new OleDatabaseCommandParameter("Displacement", OleDbType.Double, geoMod.Displacement);
                OleDatabaseCommandParameter minDisplacementP = new OleDatabaseCommandParameter("MinDisplacement", OleDbType.Double, geoMod.MinDisplacement);
                OleDatabaseCommandParameter maxDisplacementP = new OleDatabaseCommandParameter("MaxDisplacement", OleDbType.Double, geoMod.MaxDisplacement);
                OleDatabaseCommandParameter idP = new OleDatabaseCommandParameter("ID", OleDbType.Integer, geoMod.ID);
                updateList.Add(axisP);
                updateList.Add(minAngleP);
                updateList.Add(maxAngleP);
                updateList.Add(stepP);
                updateList.Add(defAngleP);
                updateList.Add(basicAngleP);
                updateList.Add(displacementP);
                updateList.Add(minDisplacementP);
                updateList.Add(maxDisplacementP);
                updateList.Add(idP);
                // Every column is overwritten, including Axis. Saving the same object with a
                // different axis argument therefore moves it to that axis.
                if (this.ExecuteDBNonQuery("UPDATE GeometryModification SET Axis=[Axis:], MinAngle=[MinAngle:], MaxAngle=[MaxAngle:], Step=[Step:], DefaultAngle=[DefaultAngle:], BasicAngle=[BasicAngle:], Displacement=[Displacement:], MinDisplacement=[MinDisplacement:], MaxDisplacement=[MaxDisplacement:] WHERE ID=[ID:]", updateList, transaction) != 1)
                {
                    throw new Exception("Cannot update Geometry Modification");
                }
                return geoMod.ID;
            }
        }
        /// <summary>
        /// Saves a geometry node and its whole child graph, then returns the node ID. A geometry
        /// with ID -1 gets a new node and all children are saved as new rows. Otherwise the
        /// existing node's links are removed and rebuilt from the object's current state, so after
        /// an update the database links mirror exactly what the object holds.
        /// </summary>
        public int SaveGeometry(Geometry geo, bool transaction)
        {
            // The subtype check runs before anything is written, so an unknown subtype (-1) fails
            // without creating a node or any rows.
            int subType = geo.NodeSubType;
            if (subType == -1)
            {
                throw new Exception("NodeSubType unknown");
            }
            if (geo.ID == -1)
            {
                // CreateNewNode supplies the geometry's ID here, rather than GetNextFreeID as in
                // the helpers below, and is passed the subtype and an empty string.
                int geoId = this.CreateNewNode(1, subType, string.Empty, transaction);
                int id;
                if (geo.GeoData != null)
                {
                    // The geometry data's ID is reset to -1 so it is saved as a new row. This
                    // follows the convention this file's save methods use to choose insert over
                    // update, even if the object already carried an ID.
                    geo.GeoData.ID = -1;
                    id = this.SaveGeometryData(geo.GeoData, transaction);
                    // Each link is created only when CheckLinkInDB finds none. This guard pattern
                    // repeats for every child below and keeps one pair of IDs from being linked
                    // twice.
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, id, TableNames.GeometryData, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, id, TableNames.GeometryData);
                    }
                }
                // The new node ID is set on the object only after the geometry data is linked. It
                // is in place before the information lists are saved, because those calls receive
                // the geometry object itself.
                geo.ID = geoId;
                this.SaveInformationList(geo, transaction);
                this.SaveLangDepInfoList(geo, transaction);

                // -1 means "no modification on this axis". For example, with ModX and ModZ set and
                // ModY null, gmId and gmId3 receive row IDs, gmId2 stays -1, and only two links
                // are created below.
                int gmId = -1;
                int gmId2 = -1;
                int gmId3 = -1;
                // Unlike the geometry data, modifications keep their IDs on this path. One that
                // already has an ID is updated in place, and only one with ID -1 is inserted.
                if (geo.ModX != null)
                {
                    gmId = this.SaveGeometryModification(geo.ModX, 1, transaction);
                }
                if (geo.ModY != null)
                {
                    gmId2 = this.SaveGeometryModification(geo.ModY, 2, transaction);
                }
                if (geo.ModZ != null)
                {
                    gmId3 = this.SaveGeometryModification(geo.ModZ, 3, transaction);
                }

                if (gmId != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId, TableNames.GeometryModification);
                    }
                }
                if (gmId2 != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId2, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId2, TableNames.GeometryModification);
                    }
                }
                if (gmId3 != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId3, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId3, TableNames.GeometryModification);
                    }
                }

                // Null entries in the file collection are skipped. Each non-null file gets its ID
                // reset to -1 so it is stored as a new row, and is then linked to the new node.
                foreach (File f in geo.Files)
                {
                    if (f != null)
                    {
                        f.ID = -1;
                        int id2 = this.SaveFile(f, transaction);
                        if (!this.CheckLinkInDB(geoId, TableNames.Geometry, id2, TableNames.Geometry, transaction))
                        {
                            this.CreateLink(geoId, TableNames.Geometry, id2, TableNames.Geometry);
                        }
                    }
                }
                // Only photometric geometries carry photometry data, height data and maintenance
                // factors. Other geometries skip this block entirely.
                if (geo is PhotometricGeometry)
                {
                    PhotometricGeometry pGeo = (PhotometricGeometry)geo;
                    if (pGeo.PhotoData != null)
                    {
                        // The photometry data is always inserted as a new row on this path,
                        // because its ID is forced to -1 before SavePhotometryData runs.
                        pGeo.PhotoData.ID = -1;
                        int photoData = this.SavePhotometryData(pGeo.PhotoData, transaction);
                        if (!this.CheckLinkInDB(geoId, TableNames.Geometry, photoData, TableNames.PhotometryData, transaction))
                        {
                            this.CreateLink(geoId, TableNames.Geometry, photoData, TableNames.PhotometryData);
                        }
                    }
                    if (pGeo.CHeights != null)
                    {
                        // CheckGeometryHeightLEOInDB returns an existing row ID or -1. An existing
                        // row is reused and only linked, so one height row can be shared by
                        // several geometries. Only when none is found is the ID reset and a new
                        // row inserted.
                        int GeometryHeightLEO = this.CheckGeometryHeightLEOInDB(pGeo.CHeights, transaction);
                        if (GeometryHeightLEO == -1)
                        {
                            // The reset to -1 matters because SaveGeometryHeightLEO inserts only;
                            // with any other ID it throws instead of saving.
                            pGeo.CHeights.ID = -1;
                            GeometryHeightLEO = this.SaveGeometryHeightLEO(pGeo.CHeights, transaction);
                        }
                        if (!this.CheckLinkInDB(geoId, TableNames.Geometry, GeometryHeightLEO, TableNames.GeometryHeightLightEmittingObject, transaction))
                        {
                            this.CreateLink(geoId, TableNames.Geometry, GeometryHeightLEO, TableNames.GeometryHeightLightEmittingObject);
                        }
                    }
                    if (pGeo.PhotometryMFs != null)
                    {
                        foreach (PhotometryMF photoMF in pGeo.PhotometryMFs)
                        {
                            // Same reuse-or-insert rule as the height data: a row found by
                            // CheckPhotometryMFInDB is linked as is. Otherwise the ID is reset to
                            // -1, because SavePhotometryMF also accepts only new rows.
                            int pMFId = this.CheckPhotometryMFInDB(photoMF, transaction);
                            if (pMFId == -1)
                            {
                                photoMF.ID = -1;
                                pMFId = this.SavePhotometryMF(photoMF, transaction);
                            }
                            if (!this.CheckLinkInDB(geoId, TableNames.Geometry, pMFId, TableNames.LightEmittingObjMF, transaction))
                            {
                                this.CreateLink(geoId, TableNames.Geometry, pMFId, TableNames.LightEmittingObjMF);
                            }
                        }
                    }
                }

                // A geometry is recorded in _tempIDTable together with its parent only when both
                // it and its parent have NodeSubType 4. A null parent skips this step.
                if ((geo.NodeSubType == 4) && (geo.Parent != null) && (geo.Parent.NodeSubType == 4))
                {
                    this._tempIDTable.Add(geo, geo.Parent);
                }

                return geoId;
                
            }
            else
            {
                // Update path: the existing ID is kept, and no new node is created.
                int geoId = geo.ID;
                int id;
                if (geo.GeoData != null)
                {
                    // The geometry data keeps its own ID here, so SaveGeometryData decides insert
                    // or update. Every old GeometryData link is then removed before the returned
                    // ID is linked, leaving exactly one such link. If GeoData is null, the old
                    // link stays untouched.
                    id = this.SaveGeometryData(geo.GeoData, transaction);
                    this.DeleteLinkByChildType(geoId, (int)TableNames.GeometryData, transaction);
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, id, TableNames.GeometryData, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, id, TableNames.GeometryData);
                    }
                }
                // All information, language-dependent information and node links are removed
                // first, and the two lists are then saved again. Reversing this order would delete
                // the links just written.
                this.DeleteAllInfoLinks(geoId, transaction);
                this.DeleteAllLangDepInfoLinks(geoId, transaction);
                this.DeleteAllNodeLinks(geoId, transaction);
                this.SaveInformationList(geo, transaction);
                this.SaveLangDepInfoList(geo, transaction);
                // All modification links are dropped before the three axes are saved. An axis
                // whose modification is now null therefore loses its link, while its row is left
                // in the table.
                this.DeleteLinkByChildType(geoId, (int)TableNames.GeometryModification, transaction);
                int gmId = -1;
                int gmId2 = -1;
                int gmId3 = -1;
                if (geo.ModX != null)
                {
                    gmId = this.SaveGeometryModification(geo.ModX, 1, transaction);
                }
                if (geo.ModY != null)
                {
                    gmId2 = this.SaveGeometryModification(geo.ModY, 2, transaction);
                }
                if (geo.ModZ != null)
                {
                    gmId3 = this.SaveGeometryModification(geo.ModZ, 3, transaction);
                }
                if (gmId != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId, TableNames.GeometryModification);
                    }
                }
                if (gmId2 != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId2, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId2, TableNames.GeometryModification);
                    }
                }
                if (gmId3 != -1)
                {
                    if (!this.CheckLinkInDB(geoId, TableNames.Geometry, gmId3, TableNames.GeometryModification, transaction))
                    {
                        this.CreateLink(geoId, TableNames.Geometry, gmId3, TableNames.GeometryModification);
                    }
                }

                // Files go through SaveFileList with the geometry ID, instead of the per-file
                // insert loop used for new geometries.
                this.SaveFileList(geo.ID, geo.Files, transaction);

                if (geo is PhotometricGeometry)
                {
                    PhotometricGeometry pGeo = (PhotometricGeometry)geo;
                    if (pGeo.PhotoData != null)
                    {
                        // On update the photometry data keeps its ID, so SavePhotometryData
                        // updates the existing row when the ID is not -1 and returns that same ID.
                        // An existing link is then found and not duplicated.
                        int photoData = this.SavePhotometryData(pGeo.PhotoData, transaction);
                        if (!this.CheckLinkInDB(geoId, TableNames.Geometry, photoData, TableNames.PhotometryData, transaction))
                        {
                            this.CreateLink(geoId, TableNames.Geometry, photoData, TableNames.PhotometryData);
                        }
                    }

                    // Height links are cleared unconditionally. A geometry whose CHeights is now
                    // null ends up with no height link, while a shared height row itself is not
                    // deleted.
                    this.DeleteLinkByChildType(geo.ID, (int)TableNames.GeometryHeightLightEmittingObject, transaction);
                    if (pGeo.CHeights != null)
                    {
                        int GeometryHeightLEO = this.CheckGeometryHeightLEOInDB(pGeo.CHeights, transaction);
                        if (GeometryHeightLEO == -1)
                        {
                            pGeo.CHeights.ID = -1;
                            GeometryHeightLEO = this.SaveGeometryHeightLEO(pGeo.CHeights, transaction);
                        }
                        if (!this.CheckLinkInDB(geoId, TableNames.Geometry, GeometryHeightLEO, TableNames.GeometryHeightLightEmittingObject, transaction))
                        {
                            this.CreateLink(geoId, TableNames.Geometry, GeometryHeightLEO, TableNames.GeometryHeightLightEmittingObject);
                        }
                    }

                    // Delete all PhotometryMF links, since we'll have to establish new ones
                    this.DeleteLinkByChildType(geo.ID, (int)TableNames.LightEmittingObjMF, transaction);



                    // The maintenance-factor links were just removed. If PhotometryMFs is null the
                    // geometry keeps none; otherwise each entry is reused or inserted and then
                    // linked again.
                    if (pGeo.PhotometryMFs != null)
                    {
                        foreach (PhotometryMF photoMF in pGeo.PhotometryMFs)
                        {
                            int pMFId = this.CheckPhotometryMFInDB(photoMF, transaction);
                            if (pMFId == -1)
                            {
                                photoMF.ID = -1;
                                pMFId = this.SavePhotometryMF(photoMF, transaction);
                            }

                            if (!this.CheckLinkInDB(geoId, TableNames.Geometry, pMFId, TableNames.LightEmittingObjMF, transaction))
                            {
                                this.CreateLink(geoId, TableNames.Geometry, pMFId, TableNames.LightEmittingObjMF);
                            }
                        }
                    }
                }

                // The parent pairing is recorded on the update path under the same subtype-4
                // condition as for new geometries.
                if ((geo.NodeSubType == 4) && (geo.Parent != null) && (geo.Parent.NodeSubType == 4))
                {
                    this._tempIDTable.Add(geo, geo.Parent);
                }

                return geoId;
            }
        }

        /// <summary>
        /// Insert-only save for one maintenance-factor row. It returns the new ID and throws for
        /// any object whose ID is not -1, so callers must reset the ID first, as SaveGeometry does.
        /// </summary>
        private int SavePhotometryMF(PhotometryMF pmf, bool transaction)
        {
            if (pmf.ID == -1)
            {
                // The new ID is taken from the LightEmittingObjMF table and stored on the object
                // before the insert executes.
                pmf.ID = this.GetNextFreeID("LightEmittingObjMF", transaction);

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> list = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter idPara = new OleDatabaseCommandParameter("ID", OleDbType.Integer, pmf.ID);
                // Parameter names differ from the column names: MFInterval fills
                // MaintenanceInterval, and the MF* placeholders fill the MaintenanceFactor*
                // columns. Only the placeholders in the VALUES list have to match these names.
                OleDatabaseCommandParameter intervalPara = new OleDatabaseCommandParameter("MFInterval", OleDbType.Double, pmf.MaintenanceInterval);

                OleDatabaseCommandParameter veryCleanPara = new OleDatabaseCommandParameter("MFVeryClean", OleDbType.Double, pmf.MFVeryClean);
                OleDatabaseCommandParameter cleanPara = new OleDatabaseCommandParameter("MFClean", OleDbType.Double, pmf.MFClean);
                OleDatabaseCommandParameter normalPara = new OleDatabaseCommandParameter("MFNormal", OleDbType.Double, pmf.MFNormal);
                OleDatabaseCommandParameter dirtyPara = new OleDatabaseCommandParameter("MFDirty", OleDbType.Double, pmf.MFDirty);


                list.Add(idPara);
                list.Add(intervalPara);
                list.Add(veryCleanPara);
                list.Add(cleanPara);
                list.Add(normalPara);
                list.Add(dirtyPara);

                // The insert binds the interval and the four factor values (very clean, clean,
                // normal, dirty). A result other than 1 throws a plain exception with no message.
                if (this.ExecuteDBNonQuery("INSERT INTO LightEmittingObjMF (ID, MaintenanceInterval, MaintenanceFactorVeryClean, MaintenanceFactorClean, MaintenanceFactorNormal, MaintenanceFactorDirty) VALUES ([ID:], [MFInterval:], [MFVeryClean:], [MFClean:], [MFNormal:], [MFDirty:])", list, transaction) != 1)
                {
                    throw new Exception();
                }
                return pmf.ID;
            }
            // Reached only when the ID is not -1: no update is attempted, and the call always
            // fails.
            throw new Exception("GeometryHeightLEO-Update not implemented");
        }

        /// <summary>
        /// Insert-only save for the four height values stored for the C0, C90, C180 and C270
        /// planes. With ID -1 it assigns a new ID, inserts the row and returns the ID; with any
        /// other ID it throws.
        /// </summary>
        public int SaveGeometryHeightLEO(GeometryHeightLEO geoHeightData, bool transaction)
        {
            if (geoHeightData.ID == -1)
            {
                // The ID comes from the GeometryHeightLightEmittingObject table, the same table
                // name used for the links in SaveGeometry.
                geoHeightData.ID = this.GetNextFreeID("GeometryHeightLightEmittingObject", transaction);

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> list = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter idPara = new OleDatabaseCommandParameter("ID", OleDbType.Integer, geoHeightData.ID);
                OleDatabaseCommandParameter HeightC0Para = new OleDatabaseCommandParameter("HeightC0", OleDbType.Double, geoHeightData.HeightC0);
                OleDatabaseCommandParameter HeightC90Para = new OleDatabaseCommandParameter("HeightC90", OleDbType.Double, geoHeightData.HeightC90);
                OleDatabaseCommandParameter HeightC180Para = new OleDatabaseCommandParameter("HeightC180", OleDbType.Double, geoHeightData.HeightC180);
                OleDatabaseCommandParameter HeightC270Para = new OleDatabaseCommandParameter("HeightC270", OleDbType.Double, geoHeightData.HeightC270);

                list.Add(idPara);
                list.Add(HeightC0Para);
                list.Add(HeightC90Para);
                list.Add(HeightC180Para);
                list.Add(HeightC270Para);

                // The SQL text is split over concatenated literals, and the placeholders keep the
                // same order as the parameter list.
                if (this.ExecuteDBNonQuery("INSERT INTO GeometryHeightLightEmittingObject (ID, HeightC0, " +
                    "HeightC90, HeightC180, HeightC270) VALUES ([ID:], " +
                    "[HeightC0:], [HeightC90:], [HeightC180:], [HeightC270:])", list, transaction) != 1)
                {
                    throw new Exception();
                }
                return geoHeightData.ID;
            }
            // An object that already has an ID cannot be saved here. Callers check for a matching
            // row first and reset the ID only when none exists.
            throw new Exception("GeometryHeightLEO-Update not implemented");
        }

        /// <summary>
        /// Inserts or updates one PhotometryData row with position, rotation, distribution type,
        /// dimming, emergency and lamp settings, and returns its ID. Both branches bind the same
        /// fifteen data columns, so a column added to one statement must be added to the other as
        /// well.
        /// </summary>
        public int SavePhotometryData(PhotometryData photoData, bool transaction)
        {
            if (photoData.ID == -1)
            {
                // As in the other helpers, the ID is fetched and written to the object before the
                // insert, so a failed insert leaves the object holding an ID that has no row.
                photoData.ID = this.GetNextFreeID("PhotometryData", transaction);

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> list = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter idPara = new OleDatabaseCommandParameter("ID", OleDbType.Integer, photoData.ID);
                OleDatabaseCommandParameter posXPara = new OleDatabaseCommandParameter("PosX", OleDbType.Double, photoData.PosX);
                OleDatabaseCommandParameter posYPara = new OleDatabaseCommandParameter("PosY", OleDbType.Double, photoData.PosY);
                OleDatabaseCommandParameter posZPara = new OleDatabaseCommandParameter("PosZ", OleDbType.Double, photoData.PosZ);
                OleDatabaseCommandParameter rotXPara = new OleDatabaseCommandParameter("RotX", OleDbType.Double, photoData.RotX);
                OleDatabaseCommandParameter rotYPara = new OleDatabaseCommandParameter("RotY", OleDbType.Double, photoData.RotY);
                OleDatabaseCommandParameter rotZPara = new OleDatabaseCommandParameter("RotZ", OleDbType.Double, photoData.RotZ);
                // LumDistType is bound as an integer column value, as are the CIE type, the update
                // flag and the insertion side. Emergency and LampCanOverridePhotometry are bound
                // as booleans, and the remaining values as doubles.
                OleDatabaseCommandParameter lumDistType = new OleDatabaseCommandParameter("LumDistTypeID", OleDbType.Integer, photoData.LumDistType);
                OleDatabaseCommandParameter dimValuePara = new OleDatabaseCommandParameter("DimValue", OleDbType.Double, photoData.DimValue);
                OleDatabaseCommandParameter emergencyPara = new OleDatabaseCommandParameter("Emergency", OleDbType.Boolean, photoData.Emergency);
                OleDatabaseCommandParameter ceiLOTypeID = new OleDatabaseCommandParameter("CIELightEmittingObjTypeID", OleDbType.Integer,
                    photoData.CIELightEmittingObjTypeID);
                OleDatabaseCommandParameter parasPowerPara = new OleDatabaseCommandParameter("ParasiticPower", OleDbType.Double,
                    photoData.ParasiticPower);

                OleDatabaseCommandParameter fluxCorrPara = new OleDatabaseCommandParameter("FluxCorrectionFactor", OleDbType.Double,
                    photoData.FluxCorrectionFactor);

                OleDatabaseCommandParameter canOverridePara = new OleDatabaseCommandParameter("LampCanOverridePhotometry", OleDbType.Boolean,
                    photoData.LampCanOverridePhotometry);

                OleDatabaseCommandParameter LampUpdateFlagPara = new OleDatabaseCommandParameter("LampUpdateFlag", OleDbType.Integer,
                    photoData.LampUpdateFlag);

                OleDatabaseCommandParameter insertionSidePara = new OleDatabaseCommandParameter("LDTInsertionSide", OleDbType.Integer,
                    photoData.LDTInsertionSide);


                // The order of this list matches the order of the placeholders in the VALUES
                // clause below, with ID first.
                list.Add(idPara);
                list.Add(posXPara);
                list.Add(posYPara);
                list.Add(posZPara);
                list.Add(rotXPara);
                list.Add(rotYPara);
                list.Add(rotZPara);
                list.Add(lumDistType);

                list.Add(dimValuePara);
                list.Add(emergencyPara);
                list.Add(ceiLOTypeID);
                list.Add(parasPowerPara);
                list.Add(fluxCorrPara);
                list.Add(canOverridePara);
                list.Add(LampUpdateFlagPara);
                list.Add(insertionSidePara);

                // The statement text contains a line break and indentation between the column list
                // and VALUES, which the SQL parser treats as whitespace.
                if (this.ExecuteDBNonQuery("INSERT INTO PhotometryData (ID, PosX, PosY, PosZ, RotX, RotY, RotZ, LumDistTypeID, DimValue, Emergency, CIELightEmittingObjTypeID, ParasiticPower, FluxCorrectionFactor, LampCanOverridePhotometry, LampUpdateFlag, LDTInsertionSide) \r\n                                VALUES ([ID:], [PosX:], [PosY:], [PosZ:], [RotX:], [RotY:], [RotZ:], [LumDistTypeID:], [DimValue:], [Emergency:], [CIELightEmittingObjTypeID:], [ParasiticPower:], [FluxCorrectionFactor:], [LampCanOverridePhotometry:], [LampUpdateFlag:], [LDTInsertionSide:])", list, transaction) != 1)
                {
                    throw new Exception();
                }
                return photoData.ID;
            }
            else
            {
                // Update branch: the same values are rebuilt, but ID is created last and added
                // last, because it is used only in the WHERE clause.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> updateList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter posXPara = new OleDatabaseCommandParameter("PosX", OleDbType.Double, photoData.PosX);
                OleDatabaseCommandParameter posYPara = new OleDatabaseCommandParameter("PosY", OleDbType.Double, photoData.PosY);
                OleDatabaseCommandParameter posZPara = new OleDatabaseCommandParameter("PosZ", OleDbType.Double, photoData.PosZ);
                OleDatabaseCommandParameter rotXPara = new OleDatabaseCommandParameter("RotX", OleDbType.Double, photoData.RotX);
                OleDatabaseCommandParameter rotYPara = new OleDatabaseCommandParameter("RotY", OleDbType.Double, photoData.RotY);
                OleDatabaseCommandParameter rotZPara = new OleDatabaseCommandParameter("RotZ", OleDbType.Double, photoData.RotZ);
                OleDatabaseCommandParameter lumDistType = new OleDatabaseCommandParameter("LumDistTypeID", OleDbType.Integer, photoData.LumDistType);
                OleDatabaseCommandParameter dimValuePara = new OleDatabaseCommandParameter("DimValue", OleDbType.Double, photoData.DimValue);
                OleDatabaseCommandParameter emergencyPara = new OleDatabaseCommandParameter("Emergency", OleDbType.Boolean, photoData.Emergency);
                OleDatabaseCommandParameter ceiLOTypeID = new OleDatabaseCommandParameter("CIELightEmittingObjTypeID", OleDbType.Integer,
                    photoData.CIELightEmittingObjTypeID);
                OleDatabaseCommandParameter parasPowerPara = new OleDatabaseCommandParameter("ParasiticPower", OleDbType.Double,
                    photoData.ParasiticPower);

                OleDatabaseCommandParameter fluxCorrPara = new OleDatabaseCommandParameter("FluxCorrectionFactor", OleDbType.Double,
                    photoData.FluxCorrectionFactor);

                OleDatabaseCommandParameter canOverridePara = new OleDatabaseCommandParameter("LampCanOverridePhotometry", OleDbType.Boolean,
                    photoData.LampCanOverridePhotometry);

                OleDatabaseCommandParameter LampUpdateFlagPara = new OleDatabaseCommandParameter("LampUpdateFlag", OleDbType.Integer,
                    photoData.LampUpdateFlag);


                OleDatabaseCommandParameter insertionSidePara = new OleDatabaseCommandParameter("LDTInsertionSide", OleDbType.Integer,
                    photoData.LDTInsertionSide);

                OleDatabaseCommandParameter idPara = new OleDatabaseCommandParameter("ID", OleDbType.Integer, photoData.ID);

                updateList.Add(posXPara);
                updateList.Add(posYPara);
                updateList.Add(posZPara);
                updateList.Add(rotXPara);
                updateList.Add(rotYPara);
                updateList.Add(rotZPara);
                updateList.Add(lumDistType);
                updateList.Add(dimValuePara);
                updateList.Add(emergencyPara);
                updateList.Add(ceiLOTypeID);
                updateList.Add(parasPowerPara);
                updateList.Add(fluxCorrPara);
                updateList.Add(canOverridePara);
                updateList.Add(LampUpdateFlagPara);
                updateList.Add(insertionSidePara);
                updateList.Add(idPara);

                // Exactly one row must match the ID. An ID with no row, which returns 0, throws
                // instead of falling back to an insert.
                if (this.ExecuteDBNonQuery("UPDATE PhotometryData SET PosX=[PosX:], PosY=[PosY:], PosZ=[PosZ:], RotX=[RotX:], RotY=[RotY:], RotZ=[RotZ:], LumDistTypeID=[LumDistTypeID:], DimValue=[DimValue:], Emergency=[Emergency:], \r\n                CIELightEmittingObjTypeID=[CIELightEmittingObjTypeID:], ParasiticPower=[ParasiticPower:], FluxCorrectionFactor=[FluxCorrectionFactor:], LampCanOverridePhotometry=[LampCanOverridePhotometry:], LampUpdateFlag=[LampUpdateFlag:], LDTInsertionSide=[LDTInsertionSide:] WHERE ID=[ID:]", updateList, transaction) != 1)
                {
                    throw new Exception();
                }
                // On success the existing ID is returned unchanged, so SaveGeometry finds the link
                // it already has and does not create another.
                return photoData.ID;
            }
        }
	}
}
