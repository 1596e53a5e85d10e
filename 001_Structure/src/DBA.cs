/*
 * Reads catalogue data (article descriptions, spectra, lamp and luminaire type records, geometry
 * settings and stored file bytes) from an OLE DB database through ExecuteDBQuery. Nearly every
 * method builds a named parameter collection, runs one SQL statement, and then either maps the
 * DataTable rows into Item or Spectrum objects, returns a single ID or string, or hands the raw
 * table back. When no row matches, the fallback is -1, a "not assigned" Spectrum, a resource
 * string or null, depending on the method. File bytes are kept in _fileContentCache, keyed by
 * checksum, unless _deactivateFileCache is set; a lookup by file ID first resolves the checksum
 * and then uses the same cache. Methods with a transaction argument pass it straight to
 * ExecuteDBQuery, and the rest pass false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using Dial.Data.OleDatabases;
using StructureEnums;

namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Returns one Item per article description in the given language, leaving out obsolete
        /// articles. Each Item's id is its row position in the query result, not a database key, so
        /// ids are only unique within one call. They can also skip numbers where rows were filtered
        /// out.
        /// </summary>
        public List<Item> GetArticleDescriptionList(int langID, bool transaction)
        {
            // Each [Name:] placeholder in the SQL below carries the name of one parameter added to
            // this collection.
            List<Item> itemList = new List<Item>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The description type, TableName 0 and NodeType 0 narrow the join to description
            // texts of article nodes, as the comments below state.
            OleDatabaseCommandParameter langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter langDepInfoTypeParam = 
                new OleDatabaseCommandParameter("LangDepInfoType", OleDbType.Integer, (int)StructureEnums.LanguageDependentInfoTypes.Description);
            //ID for article  from table TableName
            OleDatabaseCommandParameter tableNameParam = new OleDatabaseCommandParameter("TableName", OleDbType.Integer, 0);
            //ID for NodeType article from table NodeType
            OleDatabaseCommandParameter nodeTypeParam = new OleDatabaseCommandParameter("NodeType", OleDbType.Integer, 0);
            // The parameters are added in the same order as their placeholders appear in the WHERE
            // clause.
            parameters.Add(langIDParam);
            parameters.Add(langDepInfoTypeParam);
            parameters.Add(tableNameParam);
            parameters.Add(nodeTypeParam);
            // Descriptions are joined to Node through LanguageDependentInfoLink, and to Article
            // through Link. _ArticleStatus is joined by ArticleID = Node.ID. Only rows where
            // DialDefined is 1 are returned.
            DataTable res = ExecuteDBQuery("SELECT LanguageDependentInfo.Content, Article.InternalIdentifier, [_ArticleStatus].ArticleStatusID\r\n" +
                                           "FROM _ArticleStatus INNER JOIN ((Link INNER JOIN ((LanguageDependentInfoLink INNER JOIN LanguageDependentInfo ON " +
                                           "LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) INNER JOIN Node ON LanguageDependentInfoLink.ParentID = " +
                                           "Node.ID) ON Link.ParentID = Node.ID) INNER JOIN Article ON Link.ChildID = Article.ID) ON [_ArticleStatus].ArticleID = Node.ID\r\n" +
                                           "WHERE LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoType:] AND Link.ChildTableNameID=[TableName:] AND Node.NodeTypeID=[NodeType:]", parameters, transaction);
            int length = res.Rows.Count;

            for (int i = 0; i < length; i++)
            {
                // A row is kept when its status is NULL, or when the Obsolet bits are not all set
                // in ArticleStatusID. The status is widened to UInt64 before masking, so a
                // combined flag value with Obsolet among its bits drops the row.
                if ((res.Rows[i]["ArticleStatusID"] == System.DBNull.Value) || ((Convert.ToUInt64(res.Rows[i]["ArticleStatusID"]) & (uint)StructureEnums.ArticleStatus.Obsolet) != (uint)StructureEnums.ArticleStatus.Obsolet))
                {
                    // The loop index, not a column, becomes the Item id.
                    int id = i;
                    string label = (string)res.Rows[i]["InternalIdentifier"];
                    string content = (string)res.Rows[i]["Content"];
                    Item item = new Item(id, label, content);
                    itemList.Add(item);            
                }
            }
            return itemList;
        }
        //Get list of all available Spectrums
        public List<Spectrum> GetSpectrumList()
        {
            // Returns every Spectrum row in query order, with no type filter and no sorting,
            // behind a leading "not assigned" entry.
            List<Spectrum> spectrumList = new List<Spectrum>();

            // No parameters are needed, so null is passed, and the query runs with the transaction
            // flag false.
            DataTable dt = ExecuteDBQuery("SELECT ID, Label, Content, [Type] FROM Spectrum", null, false);
            int ln = dt.Rows.Count;

            // The placeholder with ID -1 is always first, so the list is never empty, even when
            // the table has no rows.
            spectrumList.Add(new Spectrum(-1, Resource1.NotAssigned, Resource1.NotAssignedSpectrum));

            for (int i = 0; i < ln; i++)
            {
                int id = Convert.ToInt32(dt.Rows[i]["ID"]);
                //get Label of each spectrum
                string label = (string)dt.Rows[i]["Label"];
                string content = (string)dt.Rows[i]["Content"];
                // A NULL Type column maps to 0, so untyped spectra still get a numeric type.
                int stype = 0;
                if (dt.Rows[i]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[i]["Type"]);
                }
                Spectrum spectrum = new Spectrum(id, label, content, stype);
                spectrumList.Add(spectrum);
            }
            return spectrumList;
        }
        /// <summary>
        /// Returns the spectra of one type, sorted by Label, after an optional placeholder. The
        /// query runs with the transaction flag false.
        /// </summary>
        public List<Spectrum> GetSpectrumList(int type)
        {
            List<Spectrum> spectrumList = new List<Spectrum>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter typeParam = new OleDatabaseCommandParameter("TypeID", OleDbType.Integer, type);
            parameters.Add(typeParam);
            //@Content contans spectrum values
            DataTable dt = ExecuteDBQuery("SELECT ID, Label, Content, [Type] FROM Spectrum WHERE [Type] = [TypeID:]", parameters, false);
            int ln = dt.Rows.Count;
            // The placeholder depends on the type. Type 1 gets the spectrum wording and type 2
            // gets the filter wording. Any other type gets no placeholder, and the list then holds
            // only real rows.
            if (type == 1) { spectrumList.Add(new Spectrum(-1, Resource1.NotAssigned, Resource1.NotAssignedSpectrum)); } //if the type is for spectrums      
            if (type == 2) { spectrumList.Add(new Spectrum(-1, Resource1.NotAssigned, Resource1.NotAssignedFilterSpectrum)); } // if the type is for Filter
            // Rows are collected in a separate list so that only they are sorted, and the
            // placeholder stays at index 0.
            List<Spectrum> listTemp = new List<Spectrum>();
            for (int i = 0; i < ln; i++)
            {
                //get ID of each spectrum
                int id = Convert.ToInt32(dt.Rows[i]["ID"]);
                //get Label of each spectrum
                string label = (string)dt.Rows[i]["Label"];
                string content = (string)dt.Rows[i]["Content"];
                int stype = 0;
                if (dt.Rows[i]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[i]["Type"]);
                }
                listTemp.Add(new Spectrum(id, label, content, stype));
            }
            // OrderBy is a stable sort on Label. Labels that compare equal keep their query order,
            // for example two spectra both labelled "A".
            spectrumList.AddRange(listTemp.OrderBy(x => x.Label).ToList());
            return spectrumList;
        }
        //Get list of all available Spectrums by type
        public List<Spectrum> GetSpectrumList(int type, bool transaction)
        {
            // Matches GetSpectrumList(int) in filtering and placeholder, but passes the caller's
            // transaction flag. The rows are kept in query order rather than sorted by Label.
            List<Spectrum> spectrumList = new List<Spectrum>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter typeParam = new OleDatabaseCommandParameter("TypeID", OleDbType.Integer, type);
            parameters.Add(typeParam);
            //@Content contans spectrum values
            DataTable dt = ExecuteDBQuery("SELECT ID, Label, Content, [Type] FROM Spectrum WHERE [Type] = [TypeID:]", parameters, transaction);
            //@Content contans spectrum values
            int ln = dt.Rows.Count;
            // The same placeholder rule applies: type 1 and type 2 each get their own "not
            // assigned" entry, and other types get none.
            if (type == 1) { spectrumList.Add(new Spectrum(-1, Resource1.NotAssigned, Resource1.NotAssignedSpectrum)); }//if the type is for spectrums       
            if (type == 2) { spectrumList.Add(new Spectrum(-1, Resource1.NotAssigned, Resource1.NotAssignedFilterSpectrum)); }//if the type is for Filter       
            // Each row maps to a Spectrum in the same way as the other list methods, with a NULL
            // Type becoming 0.
            for (int i = 0; i < ln; i++)
            {
                //get ID of each spectrum
                int id = Convert.ToInt32(dt.Rows[i]["ID"]);
                //get Label of each spectrum
                string label = (string)dt.Rows[i]["Label"];
                string content = (string)dt.Rows[i]["Content"];
                int stype = 0;
                if (dt.Rows[i]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[i]["Type"]);
                }
                Spectrum spectrum = new Spectrum(id, label, content, stype);
                spectrumList.Add(spectrum);
            }
            return spectrumList;
        }
        /// <summary>
        /// Looks up one spectrum by primary key. An unknown id returns a placeholder with ID -1
        /// instead of null.
        /// </summary>
        public Spectrum GetSpectrum(int id)
        {
            // The placeholder's label is the literal "Not Assigned" rather than
            // Resource1.NotAssigned, so it does not follow the resource text used by the list
            // methods.
            Spectrum spectrum = new Spectrum(-1, "Not Assigned", Resource1.NotAssignedSpectrum);
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, id);
            parameters.Add(idParam);
            // ID is the key column, so at most one row is expected. Only row 0 is read in any
            // case.
            DataTable dt = ExecuteDBQuery("SELECT ID, Label, Content, [Type] FROM Spectrum WHERE ID=[ID:]", parameters, false);
            int ln = dt.Rows.Count;
            // With no match the default built above is returned unchanged. Callers can test for ID
            // -1.
            if (ln > 0)
            {
                int id_typed = Convert.ToInt32(dt.Rows[0]["ID"]);
                //get Label of each spectrum
                string label = (string)dt.Rows[0]["Label"];
                string content = (string)dt.Rows[0]["Content"];
                //get type for spectrum
                int stype = 0;
                if (dt.Rows[0]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[0]["Type"]);
                }
                spectrum = new Spectrum(id_typed, label, content, stype);
            }
            return spectrum;
        }
        /// <summary>
        /// Same lookup as GetSpectrum(int), but forwards the caller's transaction flag to
        /// ExecuteDBQuery.
        /// </summary>
        public Spectrum GetSpectrum(int id, bool transaction)
        {
            // The fallback placeholder again uses the literal label "Not Assigned" with ID -1.
            Spectrum spectrum = new Spectrum(-1, "Not Assigned", Resource1.NotAssignedSpectrum);
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, id);
            parameters.Add(idParam);
            DataTable dt = ExecuteDBQuery("SELECT ID, Label, Content, [Type] FROM Spectrum WHERE ID=[ID:]", parameters, transaction);
            int ln = dt.Rows.Count;
            if (ln > 0)
            {
                int id_typed = Convert.ToInt32(dt.Rows[0]["ID"]);
                //get Label of each spectrum
                string label = (string)dt.Rows[0]["Label"];
                string content = (string)dt.Rows[0]["Content"];
                //get type for spectrum
                int stype = 0;
                if (dt.Rows[0]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[0]["Type"]);
                }
                spectrum = new Spectrum(id_typed, label, content, stype);
            }
            return spectrum;
        }
        //get LampTypeID by lampID
        public int GetLampTypeID(int nodeID, bool transaction)
        {
            // Finds a child node linked to nodeID through NodeLink whose type is LampNode and
            // whose subtype is DistributionNode. It returns that child's Node ID, or -1.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            //lamp node type like NodeType in LamypModel (LampNode)
            OleDatabaseCommandParameter nodeTypeParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.LampNode);
            // node sub type like NodeType in LampyModel
            OleDatabaseCommandParameter nodeChildsubtypeParam = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.DistributionNode);
            parameters.Add(nodeIDParam);
            parameters.Add(nodeTypeParam);
            parameters.Add(nodeChildsubtypeParam);
            // The Node table is joined twice, as LampNode (the parent given by the caller) and
            // DCNode (the linked child). Only the child is filtered by type and subtype.
            DataTable dt = ExecuteDBQuery("SELECT DCNode.ID\r\n" +
                        "FROM (Node AS LampNode INNER JOIN NodeLink ON LampNode.ID = NodeLink.ParentID) INNER JOIN Node AS DCNode ON NodeLink.ChildID = DCNode.ID\r\n" +
                        "WHERE LampNode.ID=[NodeID:] AND DCNode.NodeTypeID=[NodeTypeID:] AND DCNode.NodeSubTypeID=[NodeSubTypeID:]", parameters, transaction);
            // -1 marks "no matching child". If several children match, only the first row returned
            // is used.
            int lamptypeID = -1;
            if (dt.Rows.Count > 0)
            {
                lamptypeID = Convert.ToInt32(dt.Rows[0]["ID"]);
            }
            return lamptypeID;
        }
        // get LuminaireinfotypeID information(Item no 8,9 and 10 in Table 2.4 assignment of parameters to geomatry) by mounting type, 
        // Shape3D and LumdistType
        public int GetLuminaireInfoID(int mountingTypeID, int shape3DID, int lumDistTypeID, bool transaction)
        {
            // Stays -1 unless a LuminaireTypeInformation row matches all three of mounting type,
            // distribution type and 3D shape.
            int id = -1;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter mountingtypeIDParam = new OleDatabaseCommandParameter("MountingTypeID", OleDbType.Integer, mountingTypeID);
            OleDatabaseCommandParameter lumdisttypeIDParam = new OleDatabaseCommandParameter("LumDistTypeID", OleDbType.Integer, lumDistTypeID);
            OleDatabaseCommandParameter shape3DIDParam = new OleDatabaseCommandParameter("Shape3DID", OleDbType.Integer, shape3DID);
            parameters.Add(mountingtypeIDParam);
            parameters.Add(lumdisttypeIDParam);
            parameters.Add(shape3DIDParam);
            // All three columns must match. When more than one row matches, only the first row's
            // ID is returned.
            DataTable dt = ExecuteDBQuery("SELECT ID FROM LuminaireTypeInformation \r\n" +
                        "WHERE MountingType=[MountingTypeID:] AND LumDistType=[LumDistTypeID:] AND Shape3D=[Shape3DID:]", parameters, transaction);
            if (dt.Rows.Count > 0)
            {
                id = Convert.ToInt32(dt.Rows[0]["ID"]);
            }
            return id;

        }
        /// <summary>
        /// Returns the raw table of all article nodes. Each row holds the node ID, the article's
        /// InternalIdentifier, a language-0 text of info type 0 as Content, and a language-0
        /// ArticleNumber text.
        /// </summary>
        public DataTable GetLuminaireTable(bool transaction)
        {
            //return all luminaire values
            //node type---> Article
            //language id --->0
            //langage dependu already
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The info type for Content is the literal 0, while the ArticleNumber column uses the
            // enum value. This lets one query pick two different texts of the same node.
            OleDatabaseCommandParameter nodetypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Article);
            OleDatabaseCommandParameter langdepinfotypeIDParam = new OleDatabaseCommandParameter("LangDepInfoTypeID", OleDbType.Integer, 0);
            OleDatabaseCommandParameter langdepinfotypenumIDParam = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", OleDbType.Integer, (int)StructureEnums.LanguageDependentInfoTypes.ArticleNumber);
            parameters.Add(nodetypeIDParam);
            parameters.Add(langdepinfotypeIDParam);
            parameters.Add(langdepinfotypenumIDParam);
            //Node.ID is ArticleNodeID--> Link.ChildID
            //InternalIdentifier as  Description-->  _Article.InternalIdentifier
            //values return   Content as value--> _LanguageDependentInfo.Content
            DataTable dt = ExecuteDBQuery("SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.[Content], LanguageDependentInfoNum.[Content] AS ArticleNumber\r\n" +
                        "FROM ((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID\r\n" +
                        "WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:]", parameters, transaction);
            // The table is returned as-is. Callers read the columns ArticleNodeID,
            // InternalIdentifier, Content and ArticleNumber by name.
            return dt;
        }
        /// <summary>
        /// Same query as GetLuminaireTable(bool), narrowed to the given article node IDs with an IN
        /// list.
        /// </summary>
        public DataTable GetLuminaireTable(List<int> articleNodeIDs, bool transaction)
        {
            //Get all luinaire information
            /* @articeIDs contain IDs for luoinaires from the query-- >  (Node.ID=[..])
             * Node.ID = Article id --- > Like (ArticleNodeID AS _Node.ID)
             * Join tables as Articles table and table Node________> Like--->  (_Node.ID = _Article.ID);
             * Join tables contains language info table and Node table--->Like--->(_Node.ID = _LanguageDependantInfo.ID);
             * Nose type = Article like ---> _Node.NodeTypeID
             * Language depented info type =  description and  number like ----> _LanguageDependentInfo.LanguageDependentInfoTypeID = 0  and _LanguageDependentInfo.LanguageDependentInfoTypeID = 1
             * Language  id for all items = 0  ---------->  _LanguageDependentInfo.LanguageID = 0
             * Return content of rows
             */
            if (articleNodeIDs.Count == 0)
            {
                // An empty list would produce "IN ( )", which is not valid SQL, so -1 is added and
                // no node matches. This adds to the caller's own list, which therefore holds -1
                // after the call.
                articleNodeIDs.Add(-1);
            }
            // Builds the IN list as text. For [5, 7] the builder holds "( 5, 7, ", TrimEnd removes
            // the trailing comma and space to give "( 5, 7", and appending " )" gives "( 5, 7 )".
            // An emptied list gives "( -1 )".
            StringBuilder sb = new StringBuilder("( ");
            foreach (int articleNodeID in articleNodeIDs)
            {
                sb.Append(articleNodeID + ", ");
            }
            string parameterFilter = sb.ToString();
            // TrimEnd only strips the final ", ", because the digits and the opening "( " end in
            // other characters.
            parameterFilter = parameterFilter.TrimEnd(new char[] {',',' '});
            parameterFilter += " )";

            // The IN list is concatenated into the SQL text, while the other three values still go
            // through named parameters.
            string query = "SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.[Content], LanguageDependentInfoNum.[Content] AS ArticleNumber\r\n" +
                           "FROM ((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID\r\n" +
                           "WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:] AND Node.ID IN " 
                           + parameterFilter;

            // These are the same three parameters as in the unfiltered overload, so both overloads
            // return the same columns.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                   new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodetypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Article);
            OleDatabaseCommandParameter langdepinfotypeIDParam = new OleDatabaseCommandParameter("LangDepInfoTypeID", OleDbType.Integer, 0);
            OleDatabaseCommandParameter langdepinfotypenumIDParam = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", OleDbType.Integer, (int)StructureEnums.LanguageDependentInfoTypes.ArticleNumber);
            parameters.Add(nodetypeIDParam);
            parameters.Add(langdepinfotypeIDParam);
            parameters.Add(langdepinfotypenumIDParam);
            //Node.ID is ArticleNodeID--> Link.ChildID
            //InternalIdentifier as  Description-->  _Article.InternalIdentifier
            //values return   Content as value--> _LanguageDependentInfo.Content
            DataTable dt = ExecuteDBQuery(query, parameters, transaction);

            return dt;
        }
        //get available geometries
        public DataTable GetAvailableGeometries(int dialuxMountingTypeID, int guiShapeID, bool transaction)
        {
            // Returns every LuminaireTypeInformation row for one mounting type and GUI shape, with
            // all geometry, position and text-ID columns.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter mountingTypeIDParam = new OleDatabaseCommandParameter("MountingTypeID", OleDbType.Integer, dialuxMountingTypeID);
            OleDatabaseCommandParameter guiShapeIDParam = new OleDatabaseCommandParameter("GUIShapeID", OleDbType.Integer, guiShapeID);
            parameters.Add(mountingTypeIDParam);
            parameters.Add(guiShapeIDParam);
            // The column list matches GetGeometryValues, so tables from both methods can be read
            // with the same column names.
            DataTable res = ExecuteDBQuery("SELECT LuminaireTypeInformation.ID, LuminaireTypeInformation.MountingType, LuminaireTypeInformation.GUIShapeID, LuminaireTypeInformation.LumDistType, LuminaireTypeInformation.Shape3D, LuminaireTypeInformation.Shape2D, LuminaireTypeInformation.DataItemPosY, LuminaireTypeInformation.LeoPosX, LuminaireTypeInformation.LeoPosY, LuminaireTypeInformation.LeoPosZ, LuminaireTypeInformation.DefaultDistanceID, LuminaireTypeInformation.MountingHeightID, LuminaireTypeInformation.DataItemTextXID, LuminaireTypeInformation.DataItemTextYID, LuminaireTypeInformation.DataItemTextZID, LuminaireTypeInformation.LeoTextXID, LuminaireTypeInformation.LeoTextYID, LuminaireTypeInformation.LeoTextZID, LuminaireTypeInformation.Picture, LuminaireTypeInformation.Comment\r\n" +
                        "FROM LuminaireTypeInformation\r\n" +
                        "WHERE LuminaireTypeInformation.MountingType=[MountingTypeID:] AND LuminaireTypeInformation.GUIShapeID=[GUIShapeID:]", parameters, transaction);
            return res;
        }
        // get geometry values for given ID
        public DataTable GetGeometryValues(int geoID, bool transaction)
        {
            // Fetches the single LuminaireTypeInformation row with the given ID. An unknown ID
            // gives an empty table, not null.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                     new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter geoIDParam = new OleDatabaseCommandParameter("GeoID", OleDbType.Integer, geoID);
            parameters.Add(geoIDParam);
            DataTable res = ExecuteDBQuery("SELECT LuminaireTypeInformation.ID, LuminaireTypeInformation.MountingType, LuminaireTypeInformation.GUIShapeID, LuminaireTypeInformation.LumDistType, LuminaireTypeInformation.Shape3D, LuminaireTypeInformation.Shape2D, LuminaireTypeInformation.DataItemPosY, LuminaireTypeInformation.LeoPosX, LuminaireTypeInformation.LeoPosY, LuminaireTypeInformation.LeoPosZ, LuminaireTypeInformation.DefaultDistanceID, LuminaireTypeInformation.MountingHeightID, LuminaireTypeInformation.DataItemTextXID, LuminaireTypeInformation.DataItemTextYID, LuminaireTypeInformation.DataItemTextZID, LuminaireTypeInformation.LeoTextXID, LuminaireTypeInformation.LeoTextYID, LuminaireTypeInformation.LeoTextZID, LuminaireTypeInformation.Picture, LuminaireTypeInformation.Comment\r\n" +
                        "FROM LuminaireTypeInformation\r\n" +
                        "WHERE LuminaireTypeInformation.ID = [GeoID:]", parameters, transaction);
            return res;
        }
        // get luminaire geometry
        public DataTable GetLuminaireGeometry(int mountingTypeID, int shape3DID, bool transaction)
        {
            // Reads the enabled flags and picture settings from GeometryValues for one mounting
            // type and 3D shape. The table is returned unchanged, so callers decide how to handle
            // zero or several rows.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                     new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter mountingTypeIDParam = new OleDatabaseCommandParameter("MountingTypeID", OleDbType.Integer, mountingTypeID);
            OleDatabaseCommandParameter shape3DIDParam = new OleDatabaseCommandParameter("Shape3DID", OleDbType.Integer, shape3DID);
            parameters.Add(mountingTypeIDParam);
            parameters.Add(shape3DIDParam);
            // Only the flag columns are selected. The ID is not included, so rows cannot be told
            // apart by key.
            DataTable res = ExecuteDBQuery("SELECT Shape2D, DefaultDistanceEnabled, MountingHeightEnabled,\r\n" +
                        "DataItemWidthEnabled, DataItemLengthEnabled, DataItemHeightEnabled, LeoWidthEnabled, \r\n" +
                        "LeoLengthEnabled, PictureSet, Recessed FROM GeometryValues \r\n" +
                        "WHERE MountingType=[MountingTypeID:] AND Shape3D=[Shape3DID:]", parameters, transaction);
            return res;
        }
        //Get SpectrumID for the Node
        public int GetSpectrumID(int nodeID)
        {
            /*Spectrum table contants spectrum value, 
             * Link table contents link with parent child title like lum to spec ect.. 
             * TableName contains table names like Spectrum etc..
             * Node table contains node informtaion like distribution node 
             * 
             * get spectrum table iD
             */
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // Finds the spectrum linked to a node through Link, where the child's table name is
            // "Spectrum". It returns that Spectrum.ID, or -1. The transaction flag is always false
            // here.
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            parameters.Add(nodeIDParam);
            // The TableName join with the literal "Spectrum" is what ties Link.ChildID to the
            // Spectrum table and not to some other child table.
            DataTable dt = ExecuteDBQuery("SELECT Spectrum.ID\r\n" +
                        "FROM Spectrum INNER JOIN (TableName INNER JOIN (Node INNER JOIN Link ON Node.ID = Link.ParentID) ON TableName.ID = Link.ChildTableNameID) ON Spectrum.ID = Link.ChildID\r\n" +
                        "WHERE (((TableName.Content)=\"Spectrum\") AND ((Node.ID)=[NodeID:]))", parameters, false);
            // -1 means the node has no spectrum link. With several links, the first row wins.
            int id = -1;
            if (dt.Rows.Count > 0)
            {
                id = Convert.ToInt32(dt.Rows[0]["ID"]);
            }
            return id;
        }
        //Get spectrum content
        /*
         * Spectrum table contants spectrum value, 
         * Link table contents link with parent child title like lum to spec ect.. 
         * TableName contains table names like Spectrum etc..
         * Node table contains node informtaion like distribution node
         * 
         * get spectrum content@Content
         */
        public string GetSpectrumContent(int nodeID)
        {
           
            // Uses the same Link and TableName join as GetSpectrumID, but returns the Content
            // column instead of the ID.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            parameters.Add(nodeIDParam);
            DataTable dt = ExecuteDBQuery("SELECT Spectrum.Content\r\n" +
                        "FROM Spectrum INNER JOIN (TableName INNER JOIN (Node INNER JOIN Link ON Node.ID = Link.ParentID) ON TableName.ID = Link.ChildTableNameID) ON Spectrum.ID = Link.ChildID\r\n" +
                        "WHERE (((TableName.Content)=\"Spectrum\") AND ((Node.ID)=[NodeID:]))", parameters, false);
            // Starts from the "not assigned" resource text, so a node without a spectrum yields
            // that text rather than null.
            string content =  Resource1.NotAssignedSpectrum;
            if (dt.Rows.Count > 0)
            {
                content = (string)dt.Rows[0]["Content"];
                
            }
            return content;
        }
        /// <summary>
        /// The attribute makes any direct caller produce a compiler warning. The cached overloads
        /// below still call this method to fill the cache.
        /// </summary>
        [Obsolete("Use GetFileContentUsingFileCache for improved performance")]
        public byte[] GetFileContent(string checksum, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter checkSumParam = new OleDatabaseCommandParameter("FileCheckSum", OleDbType.VarChar, checksum);
            parameters.Add(checkSumParam);
            DataTable dt = ExecuteDBQuery("SELECT BinaryContent FROM FileContent WHERE CheckSum = [FileCheckSum:]",
                            parameters, transaction);
            // Returns null when no FileContent row has this checksum.
            byte[] binaryImage = null;
            if (dt.Rows.Count > 0)
            {
                binaryImage = (byte[])dt.Rows[0]["BinaryContent"];
            }          
            return binaryImage;
        }

        /// <summary>
        /// Resolves a FileContent ID to its checksum, and then reads the bytes through the checksum
        /// cache. With the cache switched off it reads directly by ID instead.
        /// </summary>
        public byte[] GetFileContentUsingFileCache(int fileContentID, bool transaction = false)
        {
            // When _deactivateFileCache is set, neither the checksum lookup nor the cache is used.
            if(_deactivateFileCache)
            {
                return GetFileContent(fileContentID, transaction);
            }

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter checkSumParam = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
            parameters.Add(checkSumParam);
            // This first query fetches only the checksum. The bytes come from the cache, or from a
            // second query in the checksum overload.
            DataTable dt = ExecuteDBQuery("SELECT CheckSum FROM FileContent WHERE ID = [FileContentID:]",
                            parameters, transaction);
            if (dt.Rows.Count > 0)
            {
                string checkSum = Convert.ToString(dt.Rows[0]["CheckSum"]);
                // The transaction flag is forwarded, so the checksum lookup and the byte read use
                // the same setting.
                return GetFileContentUsingFileCache(checkSum, transaction);
            }
            // An unknown ID returns null without touching the cache.
            return null;
        }

        /// <summary>
        /// Returns the bytes for a checksum. After the first read for a checksum, later calls are
        /// answered from _fileContentCache without a query.
        /// </summary>
        public byte[] GetFileContentUsingFileCache(string checksum, bool transaction)
        {
            // With the cache switched off, every call queries the database and nothing is stored.
            if (_deactivateFileCache)
            {
                return GetFileContent(checksum, transaction);
            }

            // Entries are keyed only by checksum, so the transaction flag plays no part in a cache
            // hit.
            if (_fileContentCache.ContainsKey(checksum))
            {
                return _fileContentCache.GetItem(checksum);
            }
            else
            {
                // A checksum with no row gives null, and that null is stored too. Later calls for
                // the same checksum therefore return null from the cache without querying again.
                var fileContent = GetFileContent(checksum, transaction);
                _fileContentCache.Add(checksum, fileContent);
                return fileContent;
            }
        }

        /// <summary>
        /// Reads the full spectrum linked to a node through Link and TableName "Spectrum". It
        /// forwards the caller's transaction flag and falls back to an ID -1 placeholder.
        /// </summary>
        public Spectrum GetSpectrumByNodeID(int nodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            parameters.Add(nodeIDParam);
            // The join is the same as in GetSpectrumID and GetSpectrumContent, but this query
            // selects all four Spectrum columns so a complete object can be built.
            DataTable dt = ExecuteDBQuery("SELECT Spectrum.ID, Spectrum.[Label], Spectrum.Content, Spectrum.[Type]\r\n" +
                        "FROM Spectrum INNER JOIN (TableName INNER JOIN (Node INNER JOIN Link ON Node.ID = Link.ParentID) ON TableName.ID = Link.ChildTableNameID) ON Spectrum.ID = Link.ChildID\r\n" +
                        "WHERE (((TableName.Content)=\"Spectrum\") AND ((Node.ID)=[NodeID:]))", parameters, transaction);
            // The placeholder's label here is the literal "Not assigned", with a lower-case a,
            // unlike the "Not Assigned" used in GetSpectrum.
            Spectrum spectrum = new Spectrum(-1, "Not assigned", Resource1.NotAssignedSpectrum);
            if (dt.Rows.Count > 0)
            {
                int id = Convert.ToInt32(dt.Rows[0]["ID"]);
                string label = (string)dt.Rows[0]["Label"];
                string content = (string)dt.Rows[0]["Content"];
                int stype = 0;
                // As in the list methods, a NULL Type becomes 0. When several spectra are linked,
                // only the first row is used.
                if (dt.Rows[0]["Type"] != System.DBNull.Value)
                {
                    stype = Convert.ToInt32(dt.Rows[0]["Type"]);
                }
                spectrum = new Spectrum(id, label, content, stype);
            }
            return spectrum;
        }
    }
}
