/*
 * Builds catalogue objects such as articles, lamps, mountings, templates and geometries from a
 * node-and-link database, using parameterized queries and by walking sub-nodes. The article
 * readers fill their own fields and then descend through geometry lists, combination lists and
 * optional lists, which call each other recursively, with one object for each sub-node found.
 * Shared instance flags change what the walk loads: a search-table flag, an LDC-only flag and a
 * file-content-cache flag are set around a call and reset afterwards. The _tempIDTable dictionary
 * is recreated before each article load and scanned afterwards so that geometries can be linked to
 * their parents. When catalogue caching is on, finished articles and some geometries are kept in
 * caches keyed by node and language, and counters record hits and additions.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Dial.Data.OleDatabases;
using StructureEnums;
using System.Data;
using Landeno.Ralneren.LuminaireDataTools;
using Landeno.Ralneren;
using Dial.IO;


namespace Structure
{
    /// <summary>
    /// Class for data read access
    /// </summary>
    public partial class DBA
    {

        #region Technical Methods

        /// <summary>
        /// Reads the lamp data record linked under a node, joining LampData to Link on the child ID
        /// and Link to Node on the parent ID. Returns null when no row matches, and only the first
        /// row is used when several match. The columns from ID through Socket are read without a
        /// DBNull check, so a null in any of them makes the conversion or string cast throw instead
        /// of giving a default.
        /// </summary>
        public LampDataObj GetLampData(int nodeID, bool transaction)
        {

            // Stays null unless the query returns a row, so callers such as GetLamp get null when
            // no lamp data is linked.
            LampDataObj lampDataObj = null;

            // The parameter names NodeID and TableName match the [NodeID:] and [TableName:]
            // markers in the query text, so renaming one side alone leaves a marker unbound.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParameter
                = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            // Restricts the Link rows to those whose child table code is LampData. Other children
            // linked under the same node are excluded even though they share its parent ID.
            OleDatabaseCommandParameter tableNameIDParameter
                = new OleDatabaseCommandParameter("TableName", OleDbType.Integer, (int)DatabaseTableNames.LampData);

            parms.Add(nodeIDParameter);
            parms.Add(tableNameIDParameter);

         

            // The transaction flag is passed through unchanged, so this read takes part in
            // whatever transaction mode the caller chose.
            DataTable dt = ExecuteDBQuery(@"SELECT LampData.ID, LampData.Load, LampData.Flux, LampData.ColorIndex, LampData.CorrectionFactor, LampData.LifeTime, LampData.CIELampTypeID, LampData.Manufacturer, LampData.ILCOS, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.IsAbsolutePhotometry,
            LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, 
            LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length,
            LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            FROM (LampData INNER JOIN Link ON LampData.ID = Link.ChildID) INNER JOIN Node ON Link.ParentID = Node.ID
            WHERE Node.ID=[NodeID:] AND Link.ChildTableNameID=[TableName:]", parms, transaction);
            
          
            //the first retrieved record is used

            if (dt.Rows.Count > 0)
            {
                    // These columns count as required, and a DBNull in any of them throws an
                    // InvalidCastException here.
                    int id = Convert.ToInt32(dt.Rows[0]["ID"]);
                    double load = Convert.ToDouble(dt.Rows[0]["Load"]);
                    double flux = Convert.ToDouble(dt.Rows[0]["Flux"]);
                    int colorIndex = Convert.ToInt32(dt.Rows[0]["ColorIndex"]);
                    double correctionFactor = Convert.ToDouble(dt.Rows[0]["CorrectionFactor"]);
                    int lifeTime = Convert.ToInt32(dt.Rows[0]["LifeTime"]);
                    int lampType = Convert.ToInt32(dt.Rows[0]["CIELampTypeID"]);
                    // A plain cast is used rather than Convert, so the column must hold a string.
                    // A null value throws instead of becoming empty.
                    string manufacturer = (string)dt.Rows[0]["Manufacturer"];
                    string ilcos = (string)dt.Rows[0]["ILCOS"];
                    double voltage = Convert.ToDouble(dt.Rows[0]["Voltage"]);
                    string socket = (string)dt.Rows[0]["Socket"];

                    // True only when the column is non-null and converts to exactly 1. Null, 0 or
                    // any other number such as 2 all give false.
                    bool isAbsolutePhotometry = ((dt.Rows[0]["IsAbsolutePhotometry"]).GetType() != typeof(DBNull)) && (Convert.ToInt32(dt.Rows[0]["IsAbsolutePhotometry"]) == 1);

                    // The optional columns from here on fall back to a default when DBNull. For
                    // example, a null Efficacy leaves 0 and a null ZVEI leaves an empty string.
                    double efficacy = 0;
                    if (dt.Rows[0]["Efficacy"] != DBNull.Value)
                        efficacy = Convert.ToDouble(dt.Rows[0]["Efficacy"]);

                    int integratedBallast = 0;
                    if (dt.Rows[0]["IntegratedBallast"] != DBNull.Value)
                        integratedBallast = Convert.ToInt32(dt.Rows[0]["IntegratedBallast"]);

                    string zvei = string.Empty;
                    if (dt.Rows[0]["ZVEI"] != DBNull.Value)
                        zvei = (string)(dt.Rows[0]["ZVEI"]);

                    // UtilityFrequency is kept as text. Its default when null is the string "0.0",
                    // not the empty string that the other text columns fall back to.
                    string utilityFrequency = "0.0";
                    if (dt.Rows[0]["UtilityFrequency"] != DBNull.Value)
                        utilityFrequency = (string)(dt.Rows[0]["UtilityFrequency"]);

                    int requiredBallast = 0;
                    if (dt.Rows[0]["RequiredBallast"] != DBNull.Value)
                        requiredBallast = Convert.ToInt32(dt.Rows[0]["RequiredBallast"]);

                    double beamAngle = 0;
                    if (dt.Rows[0]["BeamAngle"] != DBNull.Value)
                        beamAngle = Convert.ToDouble(dt.Rows[0]["BeamAngle"]);

                    string colorTemperature = string.Empty;
                    if (dt.Rows[0]["ColorTemp"] != DBNull.Value)
                        colorTemperature = (string)(dt.Rows[0]["ColorTemp"]);

                    // Convert.ToBoolean turns any non-zero number into true and zero into false.
                    bool isHidden = false;
                    if (dt.Rows[0]["IsHidden"] != DBNull.Value)
                        isHidden = Convert.ToBoolean(dt.Rows[0]["IsHidden"]);

                    int shape = 0;
                    if (dt.Rows[0]["Shape"] != DBNull.Value)
                        shape = Convert.ToInt32(dt.Rows[0]["Shape"]);

                    double length = 0;
                    if (dt.Rows[0]["Length"] != DBNull.Value)
                        length = Convert.ToDouble(dt.Rows[0]["Length"]);

                    double width = 0;
                    if (dt.Rows[0]["Width"] != DBNull.Value)
                        width = Convert.ToDouble(dt.Rows[0]["Width"]);

                    double height = 0;
                    if (dt.Rows[0]["Height"] != DBNull.Value)
                        height = Convert.ToDouble(dt.Rows[0]["Height"]);

                    string energyLabel = string.Empty;
                    if (dt.Rows[0]["EnergyLabel"] != DBNull.Value)
                        energyLabel = (string)(dt.Rows[0]["EnergyLabel"]);

                    int currentType = 0;
                    if (dt.Rows[0]["CurrentType"] != DBNull.Value)
                        currentType = Convert.ToInt32(dt.Rows[0]["CurrentType"]);

                    // The object is built only after every column has been read, so a conversion
                    // failure above leaves nothing half-filled. Note the renames: the Load column
                    // becomes Power, Socket becomes SocketType and CIELampTypeID becomes
                    // CIELampType.
                    lampDataObj = new LampDataObj();
                    lampDataObj.ID = id;
                    lampDataObj.Power = load;
                    lampDataObj.Flux = flux;
                    lampDataObj.ColorIndex = colorIndex;
                    lampDataObj.CorrectionFactor = correctionFactor;
                    lampDataObj.LifeTime = lifeTime;
                    lampDataObj.CIELampType = lampType;
                    lampDataObj.Manufacturer = manufacturer;
                    lampDataObj.ILCOS = ilcos;
                    lampDataObj.Voltage = voltage;
                    lampDataObj.SocketType = socket;
                    lampDataObj.IsAbsolutePhotometry = isAbsolutePhotometry;
                    lampDataObj.Efficacy = efficacy;
                    lampDataObj.IntegratedBallast = integratedBallast;
                    lampDataObj.Zvei = zvei;
                    lampDataObj.UtilityFrequency = utilityFrequency;
                    lampDataObj.RequiredBallast = requiredBallast;
                    lampDataObj.BeamAngle = beamAngle;
                    lampDataObj.ColorTemperature = colorTemperature;
                    lampDataObj.IsHidden = isHidden;
                    lampDataObj.Shape = shape;
                    lampDataObj.Length = length;
                    lampDataObj.Width = width;
                    lampDataObj.Height = height;
                    lampDataObj.EnergyLabel = energyLabel;
                    lampDataObj.CurrentType = currentType;
            }

            return (lampDataObj);
        }


        /// <summary>
        /// Reads one GeometryModification row directly by its own ID rather than through a node
        /// link. Returns null when no row matches.
        /// </summary>
        public GeometryModification GetGeometryModification(int geometryModID, bool transaction)
        {

            GeometryModification geometryModification = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter geoModIDParameter
                = new OleDatabaseCommandParameter("GeoModID", OleDbType.Integer, geometryModID);

            parms.Add(geoModIDParameter);

            DataTable dt = ExecuteDBQuery(@"SELECT GeometryModification.Axis, GeometryModification.MinAngle, GeometryModification.MaxAngle, GeometryModification.Step, GeometryModification.DefaultAngle, GeometryModification.BasicAngle, GeometryModification.Displacement, GeometryModification.MinDisplacement, GeometryModification.MaxDisplacement
            FROM GeometryModification
            WHERE GeometryModification.ID=[GeoModID:]", parms, transaction);
            
            // Only the first row is used. Every column except the two displacement limits must be
            // non-null, or its conversion throws.
            if (dt.Rows.Count > 0)
            {
                    geometryModification = new GeometryModification();
                    // The ID comes from the argument rather than from the row, because the query
                    // does not select it.
                    geometryModification.ID = geometryModID;
                    geometryModification.Axis = Convert.ToInt32(dt.Rows[0]["Axis"]);
                    geometryModification.MaxAngle = Convert.ToDouble(dt.Rows[0]["MaxAngle"]);
                    geometryModification.MinAngle = Convert.ToDouble(dt.Rows[0]["MinAngle"]);
                    geometryModification.Step = Convert.ToDouble(dt.Rows[0]["Step"]);
                    geometryModification.DefaultAngle = Convert.ToDouble(dt.Rows[0]["DefaultAngle"]);
                    geometryModification.BasicAngle = Convert.ToDouble(dt.Rows[0]["BasicAngle"]);
                    geometryModification.Displacement = Convert.ToDouble(dt.Rows[0]["Displacement"]);

                    // When either displacement limit is DBNull, that property is left as the new
                    // object had it.
                    if (dt.Rows[0]["MinDisplacement"] != DBNull.Value)
                        geometryModification.MinDisplacement = Convert.ToDouble(dt.Rows[0]["MinDisplacement"]);

                    if (dt.Rows[0]["MaxDisplacement"] != DBNull.Value)
                        geometryModification.MaxDisplacement = Convert.ToDouble(dt.Rows[0]["MaxDisplacement"]);
            }

            return (geometryModification);
        }
        #endregion


        /// <summary>
        /// Always returns a Template and never null. A node whose type is not Template yields an
        /// empty Template whose ID is not set, so callers cannot rely on a null check to detect a
        /// wrong node.
        /// </summary>
        public Template GetTemplate(int nodeID, bool transaction)
        {
            Template result = new Template();

            // Checking the node type first avoids the four further reads for nodes that are not
            // templates.
            if (GetNodeTypeID(nodeID, transaction) == (int)StructureEnums.NodeTypes.Template)
            {
                result.ID = nodeID;
                result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
                result.Infos = GetInformationList(nodeID, transaction);
                // The language-dependent information is always read for language ID 0, because
                // this method takes no language argument.
                result.LangDepInfos = GetLanguageDependentInformationList(nodeID, 0, transaction);
                result.SubNodes = GetSubNodes(nodeID, transaction);

            }

            return result;
        }

        /// <summary>
        /// Returns a non language dependent list of templates
        /// </summary>
        /// <returns>List of templates</returns>
        public List<Template> GetTemplateList(int nodeSubType, bool transaction)
        {

            // Starts empty and stays empty when no node has both the Template type and the
            // requested subtype.
            List<Template> result = new List<Template>();

            #region Template Set up

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The node type is fixed to Template, and only the subtype comes from the caller.
            OleDatabaseCommandParameter nodeTypeIDParameter
                = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Template);
            OleDatabaseCommandParameter nodeSubTypeIDParameter
                = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, nodeSubType);

            parms.Add(nodeTypeIDParameter);
            parms.Add(nodeSubTypeIDParameter);

            DataTable dt = ExecuteDBQuery(@"SELECT Node.ID FROM Node
            WHERE Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:]", parms, transaction);

            #endregion

            //get List of IDs from database
            int templateID;
            foreach (DataRow dr in dt.Rows)
            {
                // Each matching ID is loaded by GetTemplate, which checks the type again and runs
                // several further reads. One query here therefore becomes many, and the count
                // grows with the number of rows.
                templateID = Convert.ToInt32(dr["ID"]);
                result.Add(GetTemplate(templateID, transaction));
            }

            return result;
        }

        /// <summary>
        /// Reads the mounting information linked under a node and returns null when none is linked.
        /// Mounting.ID holds the node ID, while MountingInfoID holds the ID of the
        /// MountingInformation row.
        /// </summary>
        public Mounting GetMounting(int nodeID, int langID, bool transaction)
        {

            Mounting mounting = null;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParameter
                = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            // Limits the Link rows to children in the MountingInformation table. Other linked
            // children of the node are not mistaken for mounting data.
            OleDatabaseCommandParameter mountingInfoTableParameter
                = new OleDatabaseCommandParameter("MountingInfoTable", OleDbType.Integer, (int)DatabaseTableNames.MountingInformation);


            parms.Add(nodeIDParameter);
            parms.Add(mountingInfoTableParameter);

            //use transaction = true because typ is changed
            DataTable dt = ExecuteDBQuery(@"SELECT MountingInformation.ID, MountingInformation.DefaultDistance, MountingInformation.MountingHeight, MountingInformation.MountingTypeMappingID, MountingInformation.DialDefined
            FROM (Node INNER JOIN Link ON Node.ID = Link.ParentID) INNER JOIN MountingInformation ON Link.ChildID = MountingInformation.ID
            WHERE Node.ID=[NodeID:] AND Link.ChildTableNameID=[MountingInfoTable:]", parms, true);
            
            // Only the first row is used. All five selected columns are converted without a DBNull
            // check, so each must be non-null.
            if (dt.Rows.Count > 0)
            {
                    int id = Convert.ToInt32(dt.Rows[0]["ID"]);
                    double defaultDistance = Convert.ToDouble(dt.Rows[0]["DefaultDistance"]);
                    double mountingHeight = Convert.ToDouble(dt.Rows[0]["MountingHeight"]);
                    int mountingTypeMappingID = Convert.ToInt32(dt.Rows[0]["MountingTypeMappingID"]);

                    int dialDefined = Convert.ToInt32(dt.Rows[0]["DialDefined"]);

                    mounting = new Mounting();
                    mounting.ID = nodeID;
                    mounting.MountingHeight = mountingHeight;
                    mounting.MountingInfoID = id;
                    mounting.DefaultDistance = defaultDistance;
                    mounting.MountingType = mountingTypeMappingID;

                    // Infos and LangDepInfos are read for the node, not for the
                    // MountingInformation row, and both use the caller's transaction flag.
                    mounting.Infos = GetInformationList(nodeID, transaction);
                    mounting.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
                    mounting.DialDefined = dialDefined;

                    // Must come after MountingType and the flag column read last have been
                    // assigned, because both are passed on to translate the mapping ID into the
                    // second mounting type property.
                    mounting.RalnerenMountingType = GetDialuxMountingTypeID(mounting.MountingType, mounting.DialDefined, transaction);
            }

            return (mounting);
        }

        /// <summary>
        /// Runs GetSimpleLuminaire with _forSearchTableBuilderOnly set for the whole call. The
        /// finally block sets the flag back to false even when the read throws, and always leaves
        /// it false, whatever it was before.
        /// </summary>
        public Article GetIncompleteLuminaire(int nodeID, int langID)
        {
            try
            {
                _forSearchTableBuilderOnly = true;
                // The article cache is checked before anything else in GetSimpleLuminaire, so a
                // cached article for the same node and language is returned as it is, whatever
                // this flag says.
                return GetSimpleLuminaire(nodeID, langID);
            }
            finally
            {
                _forSearchTableBuilderOnly = false;
            }
        }

        /// <summary>
        /// Same pattern as GetIncompleteLuminaire, but for _useFileContentCache. The flag is true
        /// while the article is read and false afterwards, including after an exception.
        /// </summary>
        public Article GetLuminaireUsingFileCache(int nodeID, int langID)
        {
            try
            {
                _useFileContentCache = true;

                Article article = GetSimpleLuminaire(nodeID, langID);

               return article;
            }
            finally
            {
                _useFileContentCache = false;
            }
        }

        /// <summary>
        /// Loads a reduced article. It reads only language 0 information, the article row, the
        /// geometries and the geometry combinations, and leaves out status, infos, optional
        /// geometries, mountings, files and groups. The two flags are set before the try block and
        /// cleared in its finally block. While m_GetOnlyLdcInfos is true, GetGeometryList skips
        /// Filter and unlisted subtypes, and GetGeometryCombi skips language-dependent information.
        /// </summary>
        public Article GetLdcInformation(int nodeID)
        {
            _forSearchTableBuilderOnly = true;
            m_GetOnlyLdcInfos = true;

            // A fresh dictionary for each call keeps parent IDs recorded during an earlier load
            // from being resolved against this article's geometries.
            _tempIDTable = new Dictionary<Geometry, object>();
            Article article;
            try
            {
                article = new Article();
                // ID is the node ID. The Article row's own ID goes to ArticleInfoID further down.
                article.ID = nodeID;

                //load in the language specific information  only fro the first language
                article.LangDepInfos = GetLanguageDependentInformationList(nodeID, 0, false);

                #region Load information specific to this luminaire

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                    = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                // The table code keeps only Link rows whose child lies in the Article table.
                OleDatabaseCommandParameter articleTableNameParameter
                    = new OleDatabaseCommandParameter("ArticleTableName", OleDbType.Integer, (int)DatabaseTableNames.Article);
                OleDatabaseCommandParameter nodeIDParameter
                    = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);

                parms.Add(articleTableNameParameter);
                parms.Add(nodeIDParameter);

                DataTable dt = ExecuteDBQuery(@"SELECT Article.ID AS ArticleID, Article.InternalIdentifier, Article.TimeStamp, Article.Manufacturer
            FROM Node INNER JOIN (Article INNER JOIN Link ON Article.ID = Link.ChildID) ON (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID)
            WHERE Link.ChildTableNameID=[ArticleTableName:] AND Node.ID=[NodeID:]", parms, false);
                

                // When no Article row is linked, these four fields keep their defaults and the
                // article is still returned. When a row exists, InternalIdentifier and
                // Manufacturer must be non-null because they are cast directly.
                if (dt.Rows.Count > 0)
                {
                        article.ArticleInfoID = Convert.ToInt32(dt.Rows[0]["ArticleID"]);
                        article.InternalIdentifier = (string)dt.Rows[0]["InternalIdentifier"];
                        article.TimeStamp = Convert.ToDateTime(dt.Rows[0]["TimeStamp"]);
                        article.Manufacturer = (string)dt.Rows[0]["Manufacturer"];
                }

                #endregion

                // Geometries and combinations must be loaded before the loop below, because the
                // loop resolves only the entries in _tempIDTable. Geometries are read with
                // transaction true and combinations with false.
                article.Geometries = GetGeometryList(nodeID, 0, true);
                article.GeometryCombis = GetGeometryCombiList(nodeID, 0, false);

                //Resolve references to other geometry objects
                foreach (Geometry g in _tempIDTable.Keys)
                {
                    // An entry whose value is a boxed int holds the ID of that geometry's parent.
                    // Null or non-int values are skipped. For example, a key geometry with ID 12
                    // and value 7 gets as its Parent the first key whose ID is 7. The value -1 is
                    // rejected outright, and an ID with no matching key throws. Either exception
                    // leaves the method after the finally block has cleared the flags.
                    if (_tempIDTable[g] != null && _tempIDTable[g] is int)
                    {
                        int id = (int)_tempIDTable[g];

                        if (id == -1)
                            throw new NotSupportedException(
                                "ParentID of geometry with ID " + g.ID + " must not be -1");

                        Geometry p = null;
                        // A linear search over all keys, so resolving n entries costs up to n
                        // squared comparisons. Only the first geometry with a matching ID is
                        // taken.
                        foreach (Geometry h in _tempIDTable.Keys)
                        {
                            if (h.ID == id)
                            {
                                p = h;
                                break;
                            }
                        }

                        if (p == null)
                            throw new NotSupportedException(
                                "Unable to locate parent geometry in current article.");

                        // Only the Parent property is set, and the dictionary is not changed, so
                        // assigning it while iterating over Keys is allowed.
                        g.Parent = p;
                    }
                }
            }
            finally
            {
                // Both flags are cleared here even when the load or the parent resolution threw.
                _forSearchTableBuilderOnly = false;
                m_GetOnlyLdcInfos = false;
            }

            return article;
        }//get ldcinformation
        


        /// <summary>
        /// Loads a full article. With catalogue caching on, a hit returns the stored instance and
        /// adds 1 to _articleCacheStats[0]. A miss builds the article and, once parents are
        /// resolved, stores it and adds 1 to _articleCacheStats[1]. Because the stored object
        /// itself is returned, changes made by one caller are visible to later callers.
        /// </summary>
        [Obsolete("Use GetLuminaireUsingFileCache for improved performance")]
        public Article GetSimpleLuminaire(int nodeID, int langID)
        {
            // CacheKey receives both the node and the language ID, so the same node requested in
            // two languages is looked up as two entries.
            if ((_useCatalogueCache) && (_articleCache.ContainsKey(CacheKey(nodeID, langID))))
            {
                _articleCacheStats[0] += 1;
                return (Article)_articleCache.GetItem(CacheKey(nodeID, langID));
            }

            // Recreated for each uncached load, so only the geometries recorded during this
            // article's reads take part in the parent resolution at the end.
            _tempIDTable = new Dictionary<Geometry, object>();
            Article article = new Article();
            article.ID = nodeID;
            // Every read in this method passes true for the transaction flag, because the method
            // takes no transaction argument.
            article.Status = GetArticleStatus(nodeID, true);
            article.Infos = GetInformationList(nodeID, true);
            article.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, true);

            #region Load information specific to this luminaire

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter articleTableNameParameter
                = new OleDatabaseCommandParameter("ArticleTableName", OleDbType.Integer, (int)DatabaseTableNames.Article);
            OleDatabaseCommandParameter nodeIDParameter
                = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);

            parms.Add(articleTableNameParameter);
            parms.Add(nodeIDParameter);

            //use transaction = true because typ is changed
            DataTable dt = ExecuteDBQuery(@"SELECT Article.ID AS ArticleID, Article.InternalIdentifier, Article.TimeStamp, Article.Manufacturer
                FROM Node INNER JOIN (Article INNER JOIN Link ON Article.ID = Link.ChildID) ON (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID) AND (Node.ID = Link.ParentID)
                WHERE Link.ChildTableNameID=[ArticleTableName:] AND Node.ID=[NodeID:]", parms, true);
            
            // Same handling as in GetLdcInformation. Without an Article row these fields keep
            // their defaults, and when a row exists the two string columns must be non-null.
            if (dt.Rows.Count > 0)
            {
                    article.ArticleInfoID = Convert.ToInt32(dt.Rows[0]["ArticleID"]);
                    article.InternalIdentifier = (string)dt.Rows[0]["InternalIdentifier"];
                    article.TimeStamp = Convert.ToDateTime(dt.Rows[0]["TimeStamp"]);
                    article.Manufacturer = (string)dt.Rows[0]["Manufacturer"];
            }

            #endregion
            
            // Unlike GetLdcInformation, all four geometry collections are read with the caller's
            // language ID.
            article.Geometries = GetGeometryList(nodeID, langID, true);
            article.GeometryCombis = GetGeometryCombiList(nodeID, langID, true);
            article.GeometryCombiOptionals = GetGeometryCombiOptionalList(nodeID, langID, true);
            article.GeometryOptionals = GetGeometryOptionalList(nodeID, langID, true);

            #region Mountings

            //mounting
            List<Node> mountings = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.Mounting, true);
            // Only the first Mounting sub-node is used. Any exception from reading it is
            // swallowed, so a null MountingNode can mean either that no mounting exists or that
            // reading it failed.
            try
            {
                if (mountings.Count > 0)
                {
                    article.MountingNode = GetMounting(mountings[0].Id, langID, true);
                }
                else
                    article.MountingNode = null;
            }
            catch
            {
                // For emergency reasons continue
                // Set default

                article.MountingNode = null;
            }

            List<Node> mountingOptionals = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.MountingOptional, true);
            // Same rule for optional mountings: only the first sub-node is read, and a failure
            // leaves MountingOptionalsNode null instead of stopping the article load.
            try
            {
                if (mountingOptionals.Count > 0)
                {
                    article.MountingOptionalsNode = GetMountingOptionals(mountingOptionals[0].Id, langID, true);
                }
                else
                    article.MountingOptionalsNode = null;
            }
            catch
            {
                // For emergency reasons continue
                // Set default

                article.MountingOptionalsNode = null;
            }

            #endregion

            // File records are read with transaction true, as everywhere else in this method.
            article.Files = GetFileList(nodeID, true);

            //We need only the infos stored in the node for modifying the luminaire (e.g. groups may contain writing accesss information),
            //but not the further linked information itself (huge amount of time consuming database access)
            article.Groups = GetNodeGroupList(nodeID, langID, true);
            // Each group is marked LinkOnly after loading.
            foreach (Group g in article.Groups)
            {
                g.LinkOnly = true;
            }

            // These applications are not marked LinkOnly, unlike groups and design categories.
            article.LUMSearchApplications = GetNodeLUMsearchApplicationList(nodeID, langID, true);

            // Design categories get the same LinkOnly marking as groups.
            article.DesignCategories = GetDesignCategoryList(nodeID, langID, true);
            foreach (DesignCategory dc in article.DesignCategories)
            {
                dc.LinkOnly = true;
            }

            //Resolve references to other geometry objects
            foreach (Geometry g in _tempIDTable.Keys)
            {
                // Same resolution as in GetLdcInformation. A boxed int value names the parent ID,
                // -1 is rejected, and a missing parent throws. The first key with a matching ID
                // becomes the Parent.
                if (_tempIDTable[g] != null && _tempIDTable[g] is int)
                {
                    int id = (int)_tempIDTable[g];

                    if (id == -1)

                        throw new NotSupportedException(
                            "ParentID of geometry with ID " + g.ID + " must not be -1");

                    Geometry p = null;
                    foreach (Geometry h in _tempIDTable.Keys)
                    {
                        if (h.ID == id)
                        {
                            p = h;
                            break;
                        }
                    }

                    if (p == null)

                        throw new NotSupportedException(
                            "Unable to locate parent geometry in current article.");

                    g.Parent = p;
                }
            }

            //Add luminaire to cache and increase the cache counter
            if (_useCatalogueCache)
            {
                // Reached only after parent resolution succeeds, so an article whose load threw is
                // never cached. Index 1 counts additions, and index 0 counts hits.
                _articleCacheStats[1] += 1;
                _articleCache.Add(CacheKey(nodeID, langID), article);
            }

            return (article);
        }


        /// <summary>
        /// Always returns an object. Each Mounting sub-node is read through GetMounting, so a
        /// sub-node with no linked mounting information adds a null entry to Mountings.
        /// </summary>
        public MountingOptional GetMountingOptionals(int nodeID, int langID, bool transaction)
        {

            MountingOptional mountingOptional = new MountingOptional();
            mountingOptional.ID = nodeID;

            List<Node> mountings = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.Mounting, transaction);
            
            if (mountings.Count > 0)
            {
                foreach (Node n in mountings)
                {
                    mountingOptional.Mountings.Add(GetMounting(n.Id, langID, transaction));

                }
            }

            // Read after the mountings and with the same language and transaction arguments. The
            // order does not affect the result, since both reads concern this node alone.
            mountingOptional.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            mountingOptional.Infos = GetInformationList(nodeID, transaction);

            return (mountingOptional);
        }

        /// <summary>
        /// Builds the geometry list in two passes: Module sub-nodes first, then Geometry sub-nodes
        /// dispatched on their subtype. Modules therefore always come before the other geometries
        /// in the result. Because it is called again for optional geometries and combinations, this
        /// recursion covers the whole geometry tree.
        /// </summary>
        public List<Geometry> GetGeometryList(int nodeID, int langID, bool transaction)
        {
            List<Geometry> geometries = new List<Geometry>();

            #region Module

            List<Node> modules = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.Module, transaction);
            
            foreach (Node n in modules)
            {
                // The Type check filters the returned nodes once more, so any node of another type
                // is skipped without an error.
                if (n.Type == StructureEnums.NodeTypes.Module)
                {
                    Module module = GetModule(n.Id, langID, transaction);
                    // Modules, lamps and filters are marked LinkOnly. Equipment, photometric, case
                    // and other geometries are added without that marking.
                    module.LinkOnly = true;
                    geometries.Add(module);
                }
            }

            #endregion

            List<Node> nodes = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.Geometry, transaction);
            
            foreach (Node n in nodes)
            {
                //Use the cache of already loaded geometries
                if (_useCatalogueCache && _objectCache.ContainsKey(CacheKey(n.Id, langID)))
                {
                    // The cache is checked before both the subtype and m_GetOnlyLdcInfos, so a
                    // cached filter is returned even during an LDC-only load. Only lamps and
                    // filters are ever stored below, so only those subtypes can hit.
                    geometries.Add((Geometry)_objectCache.GetItem(CacheKey(n.Id, langID)));
                    _objectCacheStats[0] += 1;
                }//if useCatalogueCache  
                else
                {

                    #region Geometry

                    // Geometry sub-nodes whose Type is not Geometry are skipped and do not appear
                    // in the result.
                    if (n.Type == StructureEnums.NodeTypes.Geometry)
                    {

                        switch (n.SubType)
                        {

                            #region LampGeometry

                            case StructureEnums.NodeSubTypes.LampGeometry:

                                // Whether file content is cached during this lamp read depends on
                                // the flag the caller set, such as through
                                // GetLuminaireUsingFileCache.
                                LampGeometry lampGeo = GetLamp(n.Id, langID, transaction);

                                lampGeo.LinkOnly = true;
                                geometries.Add(lampGeo);

                                //add it to the cache after loading it
                                if (_useCatalogueCache)
                                {
                                    // Stored only after a successful read and the LinkOnly
                                    // marking, under the same node-and-language key as the lookup
                                    // above. Index 1 counts additions and index 0 counts hits.
                                    _objectCache.Add(CacheKey(n.Id, langID), lampGeo);
                                    _objectCacheStats[1] += 1;
                                }
                                break;

                            #endregion


                            #region EquipmentGeometry

                            case StructureEnums.NodeSubTypes.EquipmentGeometry:
                                // Equipment, photometric and case geometries are never cached, so
                                // each call reads them again. They are loaded in LDC-only mode
                                // too.
                                Equipment equipmentGeo = GetEquipmentGeometry(n.Id, langID, transaction);
                                geometries.Add(equipmentGeo);
                                break;

                            #endregion


                            #region PhotometricGeometry

                            case StructureEnums.NodeSubTypes.PhotometricGeometry:
                                PhotometricGeometry pGeo = GetPhotometricGeometry(n.Id, langID, transaction);
                                geometries.Add(pGeo);
                                break;

                            #endregion


                            #region Luminaire Case

                            case StructureEnums.NodeSubTypes.LuminaireCase:
                                Geometry caseGeo = GetLuminaireCase(n.Id, langID, transaction);
                                geometries.Add(caseGeo);
                                break;

                            #endregion


                            #region Filter

                            // Filters are skipped entirely when only LDC information is wanted.
                            // GetFilter takes no language, yet the result is cached under a key
                            // that includes langID.
                            case StructureEnums.NodeSubTypes.Filter:
                                if (!m_GetOnlyLdcInfos)
                                {
                                    Filter filter = GetFilter(n.Id, transaction);
                                    filter.LinkOnly = true;
                                    geometries.Add(filter);

                                    //add it to the cache after loading it
                                    if (_useCatalogueCache)
                                    {
                                        _objectCache.Add(CacheKey(n.Id, langID), filter);
                                        _objectCacheStats[1] += 1;
                                    }
                                }
                                break;
                                

                            #endregion


                            #region Other Cases

                            // Any other subtype, including unlisted ones, is read through the
                            // generic GetGeometry unless the LDC-only flag is set, in which case
                            // it is dropped.
                            default:
                                if (!m_GetOnlyLdcInfos)
                                {
                                    //Add SubType to GetGeometry(,,,,Type ) only if there´re all required information are included (e.g. Node) in all following functions like GetModification.
                                    Geometry otherGeo = GetGeometry(n.Id, langID, transaction);
                                    geometries.Add(otherGeo);
                                }
                                break;

                            #endregion


                        }

                    }

                    #endregion
                }
            }


            return (geometries);

        }

        /// <summary>
        /// Reads one Channel for each Channel sub-node, in the order GetSubNodes returns them, and
        /// returns an empty list when there are none.
        /// </summary>
        public List<Channel> GetChannelList(int nodeID, int langID, bool transaction)
        {

            List<Channel> channels = new List<Channel>();

           

            List<Node> nodes = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.Channel, transaction);
            
            foreach (Node n in nodes)
            {
                
                channels.Add(GetChannel(n.Id, langID, transaction));
                
            }

            return (channels);
        }


        /// <summary>
        /// One GeometryCombi for each GeometryCombi sub-node. Since GetGeometryCombi calls this
        /// method again for its own node, nested combinations load to any depth, and the sub-node
        /// links must not form a cycle.
        /// </summary>
        public List<GeometryCombi> GetGeometryCombiList(int nodeID, int langID, bool transaction)
        {
            List<GeometryCombi> geometryCombis = new List<GeometryCombi>();

            List<Node> nodes = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.GeometryCombi, transaction);
            
            foreach (Node n in nodes)
            {
                GeometryCombi gc = GetGeometryCombi(n.Id, langID, transaction);
                geometryCombis.Add(gc);
            }

            return (geometryCombis);
        }


        public List<GeometryCombiOptional> GetGeometryCombiOptionalList(int nodeID, int langID, bool transaction)
        {

            // Same pattern for optional combinations. Each one in turn calls GetGeometryCombiList,
            // which keeps the recursion going.
            List<GeometryCombiOptional> geometryCombiOpts = new List<GeometryCombiOptional>();

            List<Node> nodes = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.GeometryCombiOptional, transaction);
            
            foreach (Node n in nodes)
            {
                GeometryCombiOptional gco = GetGeometryCombiOptional(n.Id, langID, transaction);
                geometryCombiOpts.Add(gco);
            }

            return (geometryCombiOpts);
        }

        public List<GeometryOptional> GetGeometryOptionalList(int nodeID, int langID, bool transaction)
        {
            // Same pattern for optional geometries, each of which calls GetGeometryList for its
            // own node.
            List<GeometryOptional> geometryOpts = new List<GeometryOptional>();

            List<Node> nodes = GetSubNodes(nodeID, (int)StructureEnums.NodeTypes.GeometryOptional, transaction);
            
            foreach (Node n in nodes)
            {
                GeometryOptional go = GetGeometryOptional(n.Id, langID, transaction);
                geometryOpts.Add(go);
            }

            return (geometryOpts);
        }


        /// <summary>
        /// Returns the content of the first Information record joined to the node through
        /// InformationLink whose type is PartName and whose flag column equals 1. Returns an empty
        /// string when there is none. This read uses InformationLink rather than Link and has no
        /// language filter.
        /// </summary>
        public string GetPartName(int nodeID, bool transaction)
        {

            string partName = string.Empty;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms
                = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParameter
                = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            // The information type is fixed to PartName, so other information linked to the node
            // is ignored.
            OleDatabaseCommandParameter infoTypeIDParameter
                = new OleDatabaseCommandParameter("InfoTypeID", OleDbType.Integer, (int)StructureEnums.InfoTypes.PartName);

            parms.Add(nodeIDParameter);
            parms.Add(infoTypeIDParameter);

            DataTable dt = ExecuteDBQuery(@"SELECT Information.[Content]
            FROM Node INNER JOIN (Information INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID) ON Node.ID = InformationLink.ParentID
            WHERE (((Node.ID)=[NodeID:]) AND ((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoTypeID:]));", parms, transaction);

            int records = dt.Rows.Count;

            if (records > 0)
            {
                    // Cast directly, so a null Content value throws here instead of giving an
                    // empty string.
                    partName = (string)dt.Rows[0]["Content"];
            }

            return (partName);
        }

        /// <summary>
        /// Always returns an object, even when the node has no linked information or nested
        /// combinations.
        /// </summary>
        public GeometryCombiOptional GetGeometryCombiOptional(int nodeID, int langID, bool transaction)
        {
            GeometryCombiOptional geometryCombiOptional = new GeometryCombiOptional();
            geometryCombiOptional.ID = nodeID;

            geometryCombiOptional.Infos = GetInformationList(nodeID, transaction);

            geometryCombiOptional.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);

            geometryCombiOptional.GeometryCombis = GetGeometryCombiList(nodeID, langID, transaction);

            return (geometryCombiOptional);
        }

        public GeometryOptional GetGeometryOptional(int nodeID, int langID, bool transaction)
        {
            // Always returns an object. Its Geometries come from GetGeometryList, so the LDC-only
            // and cache rules of that method apply here too.
            GeometryOptional geometryOptional = new GeometryOptional();
            geometryOptional.ID = nodeID;

            geometryOptional.Infos = GetInformationList(nodeID, transaction);

            geometryOptional.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);

            geometryOptional.Geometries = GetGeometryList(nodeID, langID, transaction);

            return (geometryOptional);
        }

        /// <summary>
        /// Assembles one combination from its own information and four nested collections. All of
        /// them use the same language and transaction arguments and recurse back into the list
        /// readers above.
        /// </summary>
        public GeometryCombi GetGeometryCombi(int nodeID, int langID, bool transaction)
        {

            GeometryCombi geometryCombi = new GeometryCombi();

            geometryCombi.ID = nodeID;

            geometryCombi.Infos = GetInformationList(nodeID, transaction);

            // In LDC-only mode the language-dependent information is not read, and LangDepInfos
            // keeps the default the new object has.
            if (!m_GetOnlyLdcInfos)
            {
                geometryCombi.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            }

            geometryCombi.GeometryCombis = GetGeometryCombiList(nodeID, langID, transaction);

            geometryCombi.Geometries = GetGeometryList(nodeID, langID, transaction);

            geometryCombi.GeometryCombiOptionals = GetGeometryCombiOptionalList(nodeID, langID, transaction);

            geometryCombi.GeometryOptionals = GetGeometryOptionalList(nodeID, langID, transaction);

            return (geometryCombi);
        }

        /// <summary>
        /// Assembles a lamp from separate per-node reads. LampData is null when no lamp data record
        /// is linked. Unlike GetSimpleLuminaire, this method does not mark the loaded groups
        /// LinkOnly.
        /// </summary>
        [Obsolete("Use GetLampUsingFileCache for improved performance")]
        public LampGeometry GetLamp(int nodeID, int langID, bool transaction)
        {
            LampGeometry result = new LampGeometry();
            result.ID = nodeID;

            result.NodeType = GetNodeTypeID(nodeID, transaction);
            result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
            result.SpectrumRef = GetSpectrumByNodeID(nodeID, transaction);
            result.Infos = GetInformationList(nodeID, transaction);
            result.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            // Passes result.ID, which was just set to nodeID, so it reads the same node's files.
            result.Files = GetFileList(result.ID, transaction);
            result.LampTypeID = GetLampTypeID(nodeID, transaction);
            result.LampData = GetLampData(nodeID, transaction);
            result.LampMFs = GetLampMFList(nodeID, transaction);

            // Receives the lamp object itself, and any return value is not used.
            GetGeometryModificationList(result, transaction);

            //We need only the infos stored in the node for modifying the luminaire (e.g. groups may contain writing accesss information),
            //but not the further linked information itself  (huge amount of time consuming database access)!
            result.Groups = GetNodeGroupList(nodeID, langID, transaction);

            return (result);
        }

        /// <summary>
        /// Saves the file-cache flag, sets it for the lamp read and then restores the saved value
        /// rather than clearing it. When called inside GetLuminaireUsingFileCache, the flag
        /// therefore stays true for the rest of that call.
        /// </summary>
        public LampGeometry GetLampUsingFileCache(int nodeID, int langID = 0, bool transaction = false)
        {
            
            bool fileCacheSettingBackup = _useFileContentCache;
            _useFileContentCache = true;
            LampGeometry result = GetLamp(nodeID, langID, transaction);
            _useFileContentCache = fileCacheSettingBackup;

            return result;
        }



        /// <summary>
        /// Reads the same common node data as GetLamp, plus geometry data, but has none of the
        /// lamp-specific reads, such as spectrum, lamp type, lamp data and maintenance factors, and
        /// does not read groups.
        /// </summary>
        public Equipment GetEquipmentGeometry(int nodeID, int langID, bool transaction)
        {
            Equipment result = new Equipment();
            result.NodeType = GetNodeTypeID(nodeID, transaction);
            result.NodeSubType = GetNodeSubTypeID(nodeID, transaction);
            result.ID = nodeID;
            result.GeoData = GetGeometryData(nodeID, transaction);
            result.Infos = GetInformationList(nodeID, transaction);
            result.LangDepInfos = GetLanguageDependentInformationList(nodeID, langID, transaction);
            result.Files = GetFileList(nodeID, transaction);

            // As in GetLamp, the partly filled object is handed over and no return value is used.
            GetGeometryModificationList(result, transaction);

            return (result);

        }

    }

}
