/*
 * Loads luminaire geometry nodes and their attached data from an OLE DB database into Geometry,
 * PhotometricGeometry, maintenance-factor, height and information objects, and saves new
 * hierarchies. The three public Get…Geometry methods each build a result by calling the smaller
 * loaders in turn: node type and subtype, geometry data, information, language-dependent
 * information and files, then GetGeometryModificationList, which fills the result it is given.
 * Most loaders follow one pattern: find child IDs through the Link table by parent node ID and a
 * TableNames value for the child table, then read that child table's columns into an object. The
 * transaction flag is passed through unchanged to every query. GetLuminaireCase also records in
 * the shared _tempIDTable any structure ID stored as a Dial-defined information entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Dial.Data.OleDatabases;
using Dial;
using StructureEnums;
using GeometryEdit;
using DialGeometryEditData;
using HorizontalPanel;
using Structure.Properties;


using SynOpusSharedData;
using DGEDL;
using LumListDataNamespace;
using DialObjects;

namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Builds the same Geometry as GetGeometry, then extracts a stored structure ID from the
        /// information list into _tempIDTable, keyed by the returned object. The entry is added
        /// with a null value before the search, so a case without a structure ID information still
        /// has a key, and the indexer assignment below replaces the value of a key that already
        /// exists.
        /// </summary>
        public Geometry GetLuminaireCase(int nodeID, int langID, bool transaction)
        {
            Geometry result = new Geometry();
            result.NodeType = GetNodeTypeID(nodeID, transaction);
            result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
            result.ID = nodeID;
            result.GeoData = GetGeometryData(nodeID, transaction);
            result.Infos = GetInformationList(nodeID, transaction);
            result.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            result.Files = GetFileList(nodeID, transaction);
            // Sets ModX, ModY and ModZ on result from linked GeometryModification rows; it must
            // run after result.ID is set because it reads geo.ID.
            GetGeometryModificationList(result, transaction);

            _tempIDTable.Add(result, null);
            if (result.Infos.Count > 0)
            {
                // Walks backwards and stops at the first hit, so only the last matching entry in
                // list order is taken and removed, and RemoveAt cannot shift an entry that has not
                // been visited yet. For example, with three infos where only index 2 is
                // Dial-defined (DialDefined == 1) with type StructureID and NumericContent 42.0,
                // the table maps result to 42 and Infos keeps two entries.
                for (int i = result.Infos.Count - 1; i >= 0; --i)
                {
                    if (result.Infos[i].DialDefined == 1 && result.Infos[i].InformationTypeID == (int)InformationTypes.StructureID)
                    {
                        // The cast truncates toward zero, so a NumericContent of 42.9 would give
                        // 42.
                        int sid = (int)result.Infos[i].NumericContent;
                        _tempIDTable[result] = sid;
                        result.Infos.RemoveAt(i);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a plain geometry node: type, subtype, geometry data, information,
        /// language-dependent information for langID, files and axis modifications, with no
        /// structure ID extraction. Each part comes from its own query, so a node without a
        /// geometry row still returns a Geometry whose GeoData is null.
        /// </summary>
        public Geometry GetGeometry(int nodeID, int langID, bool transaction)
        {
            Geometry result = new Geometry();
            result.ID = nodeID;
            result.NodeType = GetNodeTypeID(nodeID, transaction);
            result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
            result.GeoData = GetGeometryData(nodeID, transaction);
            result.Infos = GetInformationList(nodeID, transaction);
            result.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            result.Files = GetFileList(nodeID, transaction);
            GetGeometryModificationList(result, transaction);

            return result;
        }

        /// <summary>
        /// Extends the GetGeometry set with the photometry row, the C-plane heights and the list of
        /// photometric maintenance factors. PhotoData and CHeights are null when the node has no
        /// linked row of that kind; PhotometryMFs is an empty list when none are linked.
        /// </summary>
        public PhotometricGeometry GetPhotometricGeometry(int nodeID, int langID, bool transaction)
        {
            PhotometricGeometry result = new PhotometricGeometry();
            result.ID = nodeID;
            result.NodeType = GetNodeTypeID(nodeID, transaction);
            result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
            result.GeoData = GetGeometryData(nodeID, transaction);
            result.Infos = GetInformationList(nodeID, transaction);
            result.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            result.PhotoData = GetPhotoData(nodeID, transaction);
            result.Files = GetFileList(nodeID, transaction);
            result.CHeights = GetGeometryHeightLEO(nodeID, transaction);
            result.PhotometryMFs = GetPhotometryMFList(nodeID, transaction);
            GetGeometryModificationList(result, transaction);

            return result;
        }

        /// <summary>
        /// Collects every maintenance-factor record linked to nodeID, in the row order of the Link
        /// query. One query fetches the child IDs, then GetPhotometryMF runs one more query per ID;
        /// an ID without a LightEmittingObjMF row is skipped, so the list can be shorter than the
        /// number of links.
        /// </summary>
        private List<PhotometryMF> GetPhotometryMFList(int nodeID, bool transaction)
        {
            List<PhotometryMF> result = new List<PhotometryMF>();
            int tempID = nodeID;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, tempID);
            // The child table ID selects only links to photometric maintenance factors, since the
            // Link table holds links of many kinds under the same parent.
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.PhotometricMFLuminaireCaseLink);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);


            DataTable dt = ExecuteDBQuery(@"SELECT Link.ChildID
            FROM Link
            WHERE Link.ParentID=[NodeID:] AND Link.ChildTableNameID=[TableNameID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int photoMFID = Convert.ToInt32(dt.Rows[i]["ChildID"]);
                PhotometryMF pmf = GetPhotometryMF(photoMFID, transaction);
                if (pmf != null)
                {
                    result.Add(pmf);
                }
            }

            return result;
        }

        private PhotometryMF GetPhotometryMF(int photoMFID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter = new OleDatabaseCommandParameter("ID", OleDbType.Integer, photoMFID);
            parameterCollection.Add(parameter);

            DataTable dt = ExecuteDBQuery(@"SELECT MaintenanceInterval, MaintenanceFactorVeryClean, MaintenanceFactorClean, MaintenanceFactorNormal, MaintenanceFactorDirty FROM LightEmittingObjMF WHERE ID=[ID:]", parameterCollection, transaction);
            // Only the first row is used; further rows with the same ID are ignored.
            if (dt.Rows.Count > 0)
            {
                double MaintenanceInterval = Convert.ToDouble(dt.Rows[0]["MaintenanceInterval"]);
                double MaintenanceFactorVeryClean = Convert.ToDouble(dt.Rows[0]["MaintenanceFactorVeryClean"]);
                double MaintenanceFactorClean = Convert.ToDouble(dt.Rows[0]["MaintenanceFactorClean"]);
                double MaintenanceFactorNormal = Convert.ToDouble(dt.Rows[0]["MaintenanceFactorNormal"]);
                double MaintenanceFactorDirty = Convert.ToDouble(dt.Rows[0]["MaintenanceFactorDirty"]);

                return new PhotometryMF() {ID = photoMFID, MaintenanceInterval = MaintenanceInterval, MFVeryClean = MaintenanceFactorVeryClean, MFClean = MaintenanceFactorClean, MFNormal = MaintenanceFactorNormal, MFDirty = MaintenanceFactorDirty };
            }

            return null;
        }

        /// <summary>
        /// retrieves the GeometryModification objects of the geo geometry 
        /// from the DB and adds them to the geo geometry 
        /// </summary>
        /// <param name="geo"></param>
        /// <param name="transaction"></param>
        public void GetGeometryModificationList(Geometry geo, bool transaction)
        {
            // The node ID comes from the geometry itself, so geo.ID has to be set before this
            // call.
            int tempID = geo.ID;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, tempID);
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.GeometryModification);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);


            DataTable dt = ExecuteDBQuery(@"SELECT Link.ChildID
            FROM Link
            WHERE Link.ParentID=[NodeID:] AND Link.ChildTableNameID=[TableNameID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            // Each linked modification is assigned by its Axis value: 1 to ModX, 2 to ModY, 3 to
            // ModZ. Any other axis value is read but assigned nowhere. When two linked rows share
            // an axis, the one later in the query result replaces the earlier, and an axis with no
            // linked row leaves that property as it was on geo.
            for (int i = 0; i < count; i++)
            {
                int modID = Convert.ToInt32(dt.Rows[i]["ChildID"]);

                GeometryModification mod = GetGeometryModification(modID, transaction);

                if (mod != null)
                {
                    if (mod.Axis == 1)//x Geo
                    {
                        geo.ModX = mod;
                    }
                    if (mod.Axis == 2)//y Geo
                    {
                        geo.ModY = mod;
                    }
                    if (mod.Axis == 3)//z Geo
                    {
                        geo.ModZ = mod;
                    }
                }
            }
        }

        /// <summary>
        /// retrieves the LampMF objects of luminairecase 
        /// from the DB and adds them to a List of LampMF objects 
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="transaction"></param>
        public List<LampMF> GetLampMFList(int parentID, bool transaction)
        {
            // The list gets one entry per link row, in query order, holding whatever GetLampMF
            // returns for that ID, which is null when the LampMF row is missing.
            List<LampMF> result = new List<LampMF>();
            int tempID = parentID;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, tempID);
            // Links are filtered by parent ID and the LampMF-to-luminaire-case child table ID, the
            // same lookup as for photometric maintenance factors but against a different table.
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.LampMFLuminaireCaseLink);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);


            DataTable dt = ExecuteDBQuery(@"SELECT Link.ChildID
            FROM Link
            WHERE Link.ParentID=[NodeID:] AND Link.ChildTableNameID=[TableNameID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int lampMFID = Convert.ToInt32(dt.Rows[i]["ChildID"]);

                LampMF lmf = GetLampMF(lampMFID, transaction);
                result.Add(lmf);
            }

            return result;
        }

        /// <summary>
        /// Joins Link to GeometryHeightLightEmittingObject so that one query both finds and reads
        /// the height record; only the first joined row is used, and null comes back when the node
        /// has none. The four heights are stored per C-plane: 0, 90, 180 and 270.
        /// </summary>
        private GeometryHeightLEO GetGeometryHeightLEO(int nodeID, bool transaction)
        {
            GeometryHeightLEO result = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            // The parameter here is named GeoHeightLEO, and it is the name the query placeholder
            // below refers to.
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("GeoHeightLEO", OleDbType.Integer, (int)StructureEnums.TableNames.GeometryHeightLightEmittingObject);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);


            DataTable dt = ExecuteDBQuery(@"SELECT GeometryHeightLightEmittingObject.ID, GeometryHeightLightEmittingObject.HeightC0, GeometryHeightLightEmittingObject.HeightC90, GeometryHeightLightEmittingObject.HeightC180, GeometryHeightLightEmittingObject.HeightC270
            FROM Link INNER JOIN GeometryHeightLightEmittingObject ON Link.ChildID = GeometryHeightLightEmittingObject.ID
            WHERE Link.ParentID=[NodeID:] AND Link.ChildTableNameID=[GeoHeightLEO:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            if (count > 0)
            {
                result = new GeometryHeightLEO();
                result.ID = Convert.ToInt32(dt.Rows[0]["ID"]);
                result.HeightC0 = Convert.ToDouble(dt.Rows[0]["HeightC0"]);
                result.HeightC90 = Convert.ToDouble(dt.Rows[0]["HeightC90"]);
                result.HeightC180 = Convert.ToDouble(dt.Rows[0]["HeightC180"]);
                result.HeightC270 = Convert.ToDouble(dt.Rows[0]["HeightC270"]);
            }

            return result;
        }

        /// <summary>
        /// Reads the photometry record linked to nodeID through Link, covering position, rotation,
        /// distribution type, dimming, emergency flag and lamp-related settings. Only the first
        /// joined row is used; null means no linked row.
        /// </summary>
        public PhotometryData GetPhotoData(int nodeID, bool transaction)
        {
            PhotometryData result = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("PhotometryDataTableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.PhotometryData);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);

            DataTable dt = ExecuteDBQuery(@"SELECT PhotometryData.ID, PhotometryData.PosX, PhotometryData.PosY, PhotometryData.PosZ, PhotometryData.RotX, PhotometryData.RotY, PhotometryData.RotZ, PhotometryData.LumDistTypeID, PhotometryData.DimValue, PhotometryData.Emergency, PhotometryData.CIELightEmittingObjTypeID, PhotometryData.ParasiticPower, PhotometryData.FluxCorrectionFactor, PhotometryData.LampCanOverridePhotometry, PhotometryData.LampUpdateFlag, PhotometryData.LDTInsertionSide
            FROM (Node INNER JOIN Link ON (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID)) INNER JOIN PhotometryData ON Link.ChildID = PhotometryData.ID
            WHERE Node.ID=[NodeID:] AND Link.ChildTableNameID=[PhotometryDataTableNameID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            if (count > 0)
            {
                result = new PhotometryData();
                result.ID = Convert.ToInt32(dt.Rows[0]["ID"]);
                result.PosX = Convert.ToDouble(dt.Rows[0]["PosX"]);
                result.PosY = Convert.ToDouble(dt.Rows[0]["PosY"]);
                result.PosZ = Convert.ToDouble(dt.Rows[0]["PosZ"]);
                result.RotX = Convert.ToDouble(dt.Rows[0]["RotX"]);
                result.RotY = Convert.ToDouble(dt.Rows[0]["RotY"]);
                result.RotZ = Convert.ToDouble(dt.Rows[0]["RotZ"]);
                result.LumDistType = Convert.ToInt32(dt.Rows[0]["LumDistTypeID"]);
                result.DimValue = Convert.ToDouble(dt.Rows[0]["DimValue"]);
                // A direct cast requires the column to hold a Boolean; a DBNull there throws
                // InvalidCastException, and so does the cast for LampCanOverridePhotometry.
                result.Emergency = (bool)dt.Rows[0]["Emergency"];
                result.CIELightEmittingObjTypeID = Convert.ToInt32(dt.Rows[0]["CIELightEmittingObjTypeID"]);
                result.ParasiticPower = Convert.ToDouble(dt.Rows[0]["ParasiticPower"]);
                result.FluxCorrectionFactor = Convert.ToDouble(dt.Rows[0]["FluxCorrectionFactor"]);
                result.LampCanOverridePhotometry = (bool)dt.Rows[0]["LampCanOverridePhotometry"];
                result.LampUpdateFlag = Convert.ToInt32(dt.Rows[0]["LampUpdateFlag"]);
                result.LDTInsertionSide = Convert.ToInt32(dt.Rows[0]["LDTInsertionSide"]);
            }

            return result;
        }

        /// <summary>
        /// Reads the one Geometry row linked to nodeID through a Link row whose child table is
        /// GeometryData. The ID column is aliased to GeometryDataID in the query and read under
        /// that alias. Returns null when the node has no linked geometry row; later rows are
        /// ignored.
        /// </summary>
        public GeometryData GetGeometryData(int nodeID, bool transaction)
        {
            GeometryData result = null;

            string query = @"SELECT Geometry.ID AS GeometryDataID, Geometry.Shape2DID, Geometry.Shape3DID, Geometry.SizeX, Geometry.SizeY, Geometry.SizeZ, Geometry.Color, Geometry.IncludedInMeasurement, Geometry.Rotatable
            FROM (Node INNER JOIN Link ON (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID)) INNER JOIN Geometry ON Link.ChildID = Geometry.ID
            WHERE Node.ID=[NodeID:] AND Link.ChildTableNameID=[GeometryTableName:]";

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("GeometryTableName", OleDbType.Integer, (int)StructureEnums.TableNames.GeometryData);

            parameterCollection.Add(parameter1);
            parameterCollection.Add(parameter2);


            DataTable dt = ExecuteDBQuery(query, parameterCollection, transaction);
            int count = dt.Rows.Count;
            if (count > 0)
            {
                result = new GeometryData();
                result.ID = Convert.ToInt32(dt.Rows[0]["GeometryDataID"]);
                result.Shape2D = Convert.ToInt32(dt.Rows[0]["Shape2DID"]);
                result.Shape3D = Convert.ToInt32(dt.Rows[0]["Shape3DID"]);
                result.SizeX = Convert.ToDouble(dt.Rows[0]["SizeX"]);
                result.SizeY = Convert.ToDouble(dt.Rows[0]["SizeY"]);
                result.SizeZ = Convert.ToDouble(dt.Rows[0]["SizeZ"]);
                result.Color = Convert.ToInt32(dt.Rows[0]["Color"]);
                // IncludedInMeasurement and Rotatable are cast straight to bool, so these columns
                // must not be null.
                result.IncludedInMeasurement = (bool)dt.Rows[0]["IncludedInMeasurement"];
                result.Rotatable = (bool)dt.Rows[0]["Rotatable"];
            }

            return result;
        }

        /// <summary>
        /// Reads one LampMF row by primary key; the ID on the result is taken from the argument,
        /// not from the row. Returns null when no row matches, which GetLampMFList passes on as a
        /// list entry.
        /// </summary>
        public LampMF GetLampMF(int lampMFID, bool transaction)
        {
            LampMF result = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, lampMFID);

            parameterCollection.Add(parameter1);


            DataTable dt = ExecuteDBQuery(@"SELECT ID, BurningTime, LumenMaintenanceFactor, SurvivalFactor
            FROM LampMF WHERE ID = [ID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            if (count > 0)
            {
                result = new LampMF();
                result.ID = lampMFID;
                result.BurningTime = Convert.ToDouble(dt.Rows[0]["BurningTime"]);
                result.LumenMaintenanceFactor = Convert.ToDouble(dt.Rows[0]["LumenMaintenanceFactor"]);
                result.SurvivalFactor = Convert.ToDouble(dt.Rows[0]["SurvivalFactor"]);
            }

            return result;
        }

        /// <summary>
        /// Like GetInformationList, but wraps each Information in a NumberedObject that carries the
        /// sort number taken from the link row (InformationLink.SortNo), not from the Information
        /// row. A null SortNo becomes 0, so unsorted entries share position 0 with any entry stored
        /// as 0. Column names are kept in the constants above.
        /// </summary>
        public List<NumberedObject> GetInformationListWithSortNo(int nodeID, bool transaction)
        {
            const string InformationIDColumn1 = "ID";
            const string InformationDialDefinedColumn1 = "DialDefined";
            const string SortNoColumn1 = "SortNo";
            const string InformationTypeIDColumn1 = "InformationTypeID";
            const string ContentColumn1 = "Content";
            const string NumericContentColumn1 = "NumericContent";

            List<NumberedObject> result = new List<NumberedObject>();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);

            parameterCollection.Add(parameter1);

            DataTable dt = ExecuteDBQuery(@"SELECT Information.ID, Information.DialDefined, InformationLink.SortNo, Information.InformationTypeID, Information.Content, Information.NumericContent
            FROM Information INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((InformationLink.ParentID)=[NodeID:]))", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int iID = Convert.ToInt32(dt.Rows[i][InformationIDColumn1]);
                int iDialDefined = Convert.ToInt32(dt.Rows[i][InformationDialDefinedColumn1]);
                int iSortNo = 0;
                if (dt.Rows[i][SortNoColumn1] != System.DBNull.Value)
                {
                    iSortNo = Convert.ToInt32(dt.Rows[i][SortNoColumn1]);
                }
                int iInformationTypeID = Convert.ToInt32(dt.Rows[i][InformationTypeIDColumn1]);
                string iContent = (string)dt.Rows[i][ContentColumn1];
                double iNumericContent = Convert.ToDouble(dt.Rows[i][NumericContentColumn1]);

                Information info = new Information(iContent);
                info.ID = iID;
                info.InformationTypeID = iInformationTypeID;
                info.DialDefined = iDialDefined;
                info.NumericContent = iNumericContent;
                NumberedObject nInfo = new NumberedObject();
                nInfo.SortNo = iSortNo;
                nInfo.Content = info;

                result.Add(nInfo);
            }

            return result;
        }
        /// <summary>
        /// Returns every Information linked to nodeID through InformationLink, in query order.
        /// SortNo is selected but not read into the result. GetLuminaireCase later removes a
        /// structure ID entry from this list, so the list can hold entries that callers do not end
        /// up seeing.
        /// </summary>
        public List<Information> GetInformationList(int nodeID, bool transaction)
        {
            List<Information> result = new List<Information>();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);

            parameterCollection.Add(parameter1);


            DataTable dt = ExecuteDBQuery(@"SELECT Information.ID, Information.DialDefined, Information.SortNo, Information.InformationTypeID, Information.Content, Information.NumericContent
            FROM Information INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((InformationLink.ParentID)=[NodeID:]))", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int iID = Convert.ToInt32(dt.Rows[i]["ID"]);
                int iDialDefined = Convert.ToInt32(dt.Rows[i]["DialDefined"]);
                int iInformationTypeID = Convert.ToInt32(dt.Rows[i]["InformationTypeID"]);
                string iContent = (string)dt.Rows[i]["Content"];
                double iNumericContent = Convert.ToDouble(dt.Rows[i]["NumericContent"]);

                Information info = new Information(iContent);
                info.ID = iID;
                info.InformationTypeID = iInformationTypeID;
                info.DialDefined = iDialDefined;
                info.NumericContent = iNumericContent;

                result.Add(info);
            }

            return result;
        }

        /// <summary>
        /// Merges all language rows of each text linked to nodeID into one
        /// LanguageDependentInformation per key made of DialDefined, ID and TypeName. The entry's
        /// Content holds the text in langID, and Translations holds the texts in other languages.
        /// Each result entry is wrapped in a NumberedObject with the sort number from the first row
        /// seen for that key, with null read as 0.
        /// </summary>
        public List<NumberedObject> GetLanguageDependentInformationListWithSortNo(int nodeID, int langID, bool transaction)
        {
            // Holds the keys already in result, formatted as DialDefined_ID_TypeName; for example,
            // DialDefined 1, ID 7 and TypeName Case give "1_7_Case". An empty TypeName still
            // yields a distinct key such as "1_7_".
            List<string> dLanguageDependentInfoIDs = new List<string>();//DialDefined + LanguageDependentInfoID + typename

            List<NumberedObject> result = new List<NumberedObject>();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);

            parameterCollection.Add(parameter1);


            DataTable dt = ExecuteDBQuery(@"SELECT LanguageDependentInfo.ID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.SortNo, LanguageDependentInfo.LanguageDependentInfoTypeID, LanguageDependentInfo.Content, LanguageDependentInfoLink.TypeName
            FROM LanguageDependentInfoLink INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID
            WHERE LanguageDependentInfoLink.ParentID=[NodeID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int ldiID = Convert.ToInt32(dt.Rows[i]["ID"]);
                int ldiDialDefined = Convert.ToInt32(dt.Rows[i]["DialDefined"]);
                int ldiSortNo = 0;
                if (dt.Rows[i]["SortNo"] != System.DBNull.Value)
                {
                    ldiSortNo = Convert.ToInt32(dt.Rows[i]["SortNo"]);
                }
                int ldiLanguageDependentInfoTypeID = Convert.ToInt32(dt.Rows[i]["LanguageDependentInfoTypeID"]);
                int ldiLanguageID = Convert.ToInt32(dt.Rows[i]["LanguageID"]);
                // Content is trimmed here, so surrounding whitespace stored in the database never
                // reaches Content or Translations.
                string ldiContent = ((string)dt.Rows[i]["Content"]).Trim();
                string ldiTypeName = String.Empty;
                try
                {
                    // TypeName stays empty unless the result set has that column; any error while
                    // reading it is swallowed and also leaves it empty.
                    if (dt.Columns.IndexOf("TypeName") >= 0)
                        ldiTypeName = dt.Rows[i]["TypeName"].ToString();
                }
                catch
                { }

                // The first row for a key creates the entry. Later rows for the same key take the
                // else branch below and are merged into the existing entry.
                if ((!dLanguageDependentInfoIDs.Contains(ldiDialDefined + "_" + ldiID + "_" + ldiTypeName)))
                {
                    // When the row is in the requested language, its text becomes Content
                    // directly.
                    if (ldiLanguageID == langID)
                    {
                        LanguageDependentInformation relInfo = new LanguageDependentInformation();
                        relInfo.ID = ldiID;
                        relInfo.Content = ldiContent;
                        relInfo.InformationTypeID = ldiLanguageDependentInfoTypeID;
                        relInfo.DialDefined = ldiDialDefined;
                        relInfo.LangID = ldiLanguageID;
                        relInfo.TypeName = ldiTypeName;
                        NumberedObject relNInfo = new NumberedObject();
                        relNInfo.SortNo = ldiSortNo;
                        relNInfo.Content = relInfo;
                        result.Add(relNInfo);

                        dLanguageDependentInfoIDs.Add(ldiDialDefined + "_" + ldiID + "_" + ldiTypeName);
                    }
                    else
                    {
                        LanguageDependentInformation relInfo = new LanguageDependentInformation();
                        relInfo.ID = ldiID;
                        relInfo.InformationTypeID = ldiLanguageDependentInfoTypeID;
                        relInfo.DialDefined = ldiDialDefined;
                        // For a row in another language, LangID is still set to the requested
                        // langID. Content stays unset until a row in that language arrives, and
                        // the text goes into Translations under the row's language. For example,
                        // with langID 2 and rows (ID 7, lang 1, "A") then (ID 7, lang 2, "B"), the
                        // first row creates an entry with Translations {1: "A"} and the second
                        // sets Content to "B".
                        relInfo.LangID = langID;
                        relInfo.TypeName = ldiTypeName;
                        relInfo.Translations.Add(ldiLanguageID, ldiContent);
                        NumberedObject relNInfo = new NumberedObject();
                        relNInfo.SortNo = ldiSortNo;
                        relNInfo.Content = relInfo;
                        result.Add(relNInfo);

                        dLanguageDependentInfoIDs.Add(ldiDialDefined + "_" + ldiID + "_" + ldiTypeName);
                    }
                }
                else
                {
                    // Finds the existing entry for this key with a linear scan of result, so the
                    // work grows with the square of the number of rows. Because every key added to
                    // the list goes with an entry added to result, the exception below is reached
                    // only if the two get out of step.
                    LanguageDependentInformation info = null;
                    foreach (NumberedObject nInfo in result)
                    {
                        // This lookup matches on ID, DialDefined and TypeName, the same parts as
                        // the key, so each TypeName of a text gets its own rows.
                        if (((LanguageDependentInformation)nInfo.Content).ID == ldiID && ((LanguageDependentInformation)nInfo.Content).DialDefined == ldiDialDefined && ((LanguageDependentInformation)nInfo.Content).TypeName == ldiTypeName)
                        {
                            info = (LanguageDependentInformation)nInfo.Content;
                            break;
                        }
                    }
                    if (info == null)
                    {
                        throw new NullReferenceException("LanguageDependentInformation is null");
                    }

                    // A repeated row in the requested language overwrites Content. For other
                    // languages, the first text per language is kept and later duplicates are
                    // ignored.
                    if (ldiLanguageID == langID)
                    {
                        info.Content = ldiContent;
                    }
                    else
                    {
                        if (!info.Translations.ContainsKey(ldiLanguageID))
                        {
                            info.Translations.Add(ldiLanguageID, ldiContent);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads all rows of LanguageDependentInfo with this ID and merges them into a single
        /// object, one row per language, using the same rule as the list version: the langID row
        /// fills Content and every other language goes into Translations. Returns null when no row
        /// has this ID. There is no link table in the query, so no SortNo or parent filter applies.
        /// </summary>
        public LanguageDependentInformation GetLanguageDependentInformation(int ldiID, int langID, bool transaction)
        {
            LanguageDependentInformation result = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, ldiID);

            parameterCollection.Add(parameter1);


            DataTable dt = ExecuteDBQuery(@"SELECT * FROM LanguageDependentInfo WHERE ID=[ID:]", parameterCollection, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int ldiCompleteID = Convert.ToInt32(dt.Rows[i]["ID"]);
                int ldiDialDefined = Convert.ToInt32(dt.Rows[i]["DialDefined"]);
                int ldiLanguageDependentInfoTypeID = Convert.ToInt32(dt.Rows[i]["LanguageDependentInfoTypeID"]);
                int ldiLanguageID = Convert.ToInt32(dt.Rows[i]["LanguageID"]);
                string ldiContent = ((string)dt.Rows[i]["Content"]).Trim();
                string ldiTypeName = String.Empty;
                try
                {
                    // TypeName is filled only if the result set has a column under this exact
                    // name; otherwise it stays empty, and any error in reading it is swallowed.
                    if (dt.Columns.IndexOf("LanguageDependentInfoLink.TypeName") >= 0)
                        ldiTypeName = dt.Rows[i]["LanguageDependentInfoLink.TypeName"].ToString();
                }
                catch
                { }

                // The first row creates the object. Which branch runs depends on whether that row
                // is in the requested language, as in the list version, where LangID is set to
                // langID either way.
                if (result == null)
                {
                    if (ldiLanguageID == langID)
                    {
                        result = new LanguageDependentInformation();
                        result.ID = ldiCompleteID;
                        result.Content = ldiContent;
                        result.InformationTypeID = ldiLanguageDependentInfoTypeID;
                        result.DialDefined = ldiDialDefined;
                        result.LangID = ldiLanguageID;
                        result.TypeName = ldiTypeName;
                    }
                    else
                    {
                        result = new LanguageDependentInformation();
                        result.ID = ldiCompleteID;
                        result.InformationTypeID = ldiLanguageDependentInfoTypeID;
                        result.DialDefined = ldiDialDefined;
                        result.LangID = langID;
                        result.TypeName = ldiTypeName;
                        result.Translations.Add(ldiLanguageID, ldiContent);
                    }
                }
                else
                {
                    if (ldiLanguageID == langID)
                    {
                        result.Content = ldiContent;
                    }
                    else
                    {
                        // Unlike the list version, there is no ContainsKey check before adding, so
                        // a second row in the same non-requested language is passed straight to
                        // Translations.Add.
                        result.Translations.Add(ldiLanguageID, ldiContent);
                    }
                }
            }

            return result;
        }

        #region Hierarchy
        /// <summary>
        /// Stores a new hierarchy, identified by an ID of -1, and returns the node ID it receives.
        /// Any other ID throws NotSupportedException, so existing hierarchies cannot be updated
        /// through this method. The node is created with type LuminaireCase and the given subtype
        /// before anything else, because every later save and link uses hierarchy.ID.
        /// </summary>
        public int SaveHierarchy(Hierarchy hierarchy, StructureEnums.NodeSubTypes hierarchyType, bool transaction)
        {
            if (hierarchy.ID == -1)
            {
                // Assigning the new node ID back onto the hierarchy is what the following save
                // calls rely on, as each of them reads hierarchy.ID.
                hierarchy.ID = CreateNewNode((int)StructureEnums.NodeTypes.LuminaireCase, (int)hierarchyType, String.Empty, transaction);
                SaveInformationList(hierarchy, transaction);
                SaveLangDepInfoList(hierarchy, transaction);
                SaveFileList(hierarchy.ID, hierarchy.Files, transaction);

                // Links the root node to the hierarchy under the PhotometricMFHierarchyLink table
                // name on both sides, after checking that the same link does not already exist, so
                // repeated saves cannot duplicate it.
                if (!CheckLinkInDB((int)NodeTypes.RootNode, TableNames.PhotometricMFHierarchyLink, hierarchy.ID, TableNames.PhotometricMFHierarchyLink, transaction))
                {
                    CreateLink((int)NodeTypes.RootNode, TableNames.PhotometricMFHierarchyLink, hierarchy.ID, TableNames.PhotometricMFHierarchyLink, 0, transaction);
                }

                // Runs before the top-level links below, which read each item's ItemID after this
                // call has completed.
                SaveHierarchyItemList(hierarchy, hierarchyType, transaction);

                // Only top-level items are linked directly to the hierarchy node, and each link is
                // created only if the same parent–child pair is not already in the database.
                foreach (HierarchyItem item in hierarchy.HierarchyTopLevelItems)
                {
                    if (!CheckLinkInDB(hierarchy.ID, TableNames.PhotometricMFHierarchyLink, item.ItemID, TableNames.HIERARCHYITEM, transaction))
                    {
                        CreateLink(hierarchy.ID, TableNames.PhotometricMFHierarchyLink, item.ItemID, TableNames.HIERARCHYITEM, 0, transaction);
                    }
                }

                return hierarchy.ID;
            }
            else
            {
                //Hierarchy already exists
                throw new NotSupportedException();
            }
        }
        #endregion Hierarchy
    }
}
