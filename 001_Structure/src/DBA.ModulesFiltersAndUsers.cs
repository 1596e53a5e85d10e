/*
 * Stores and reads geometry rows, modules, channels and filters as nodes joined by links, and
 * manages PostgreSQL login roles for the licensee. The save methods branch on an ID of -1. A new
 * object gets a node or row. An existing one has its info and link rows cleared and rewritten from
 * its current lists. SaveModule wraps the whole module, geometry and channel graph in one
 * transaction of its own, while SaveChannel and SaveFilter only pass on the caller's transaction
 * flag. The user methods act only when DBMSType is PostgreSQL, and AssertNodeInDB reports a node
 * lookup as combinable flags.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Windows.Forms;

namespace Structure
{
    using Dial.Data.OleDatabases;
    using Dial.IO;

    public partial class DBA
    {
        //NEW METHODS
        public int SaveGeometryData(GeometryData geoData, bool transaction)
        {
            // An ID of -1 marks a geometry that is not yet stored, so it gets a fresh ID and an
            // INSERT; any other ID updates that row. The new ID is written into geoData before the
            // insert runs, so the object keeps it even if the insert then throws.
            if (geoData.ID == -1)
            {
                geoData.ID = GetNextFreeID("Geometry", transaction);

                // The ten parameters are added in the same order as their placeholders appear in
                // the INSERT's VALUES list below.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdparams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                // [ID: Integer], [GeometryTypeID: Integer], [Shape2DID: Integer], [Shape3DID: Integer], [SizeX: Double], [SizeY: Double], [SizeZ: Double], [Color: Integer], [IncludedInMeasurement: Boolean], [Rotatable: Boolean]
                OleDatabaseCommandParameter paramID = new OleDatabaseCommandParameter("ID", OleDbType.Integer, geoData.ID);
                OleDatabaseCommandParameter paramGeometryTypeID = new OleDatabaseCommandParameter("GeometryTypeID", OleDbType.Integer, geoData.GeometryTypeID);
                // The Shape2D and Shape3D values are written into the Shape2DID and Shape3DID
                // columns.
                OleDatabaseCommandParameter paramShape2DID = new OleDatabaseCommandParameter("Shape2DID", OleDbType.Integer, geoData.Shape2D);
                OleDatabaseCommandParameter paramShape3DID = new OleDatabaseCommandParameter("Shape3DID", OleDbType.Integer, geoData.Shape3D);
                OleDatabaseCommandParameter paramSizeX = new OleDatabaseCommandParameter("SizeX", OleDbType.Double, geoData.SizeX);
                OleDatabaseCommandParameter paramSizeY = new OleDatabaseCommandParameter("SizeY", OleDbType.Double, geoData.SizeY);
                OleDatabaseCommandParameter paramSizeZ = new OleDatabaseCommandParameter("SizeZ", OleDbType.Double, geoData.SizeZ);
                OleDatabaseCommandParameter paramDColor = new OleDatabaseCommandParameter("Color", OleDbType.Integer, geoData.Color);
                OleDatabaseCommandParameter paramIncludedInMeasurement = new OleDatabaseCommandParameter("IncludedInMeasurement", OleDbType.Boolean, geoData.IncludedInMeasurement);
                OleDatabaseCommandParameter paramRotatable = new OleDatabaseCommandParameter("Rotatable", OleDbType.Boolean, geoData.Rotatable);

                cmdparams.Add(paramID);
                cmdparams.Add(paramGeometryTypeID);
                cmdparams.Add(paramShape2DID);
                cmdparams.Add(paramShape3DID);
                cmdparams.Add(paramSizeX);
                cmdparams.Add(paramSizeY);
                cmdparams.Add(paramSizeZ);
                cmdparams.Add(paramDColor);
                cmdparams.Add(paramIncludedInMeasurement);
                cmdparams.Add(paramRotatable);

                const string cmdText = @"
INSERT INTO Geometry (
ID,
GeometryTypeID,
Shape2DID,
Shape3DID,
SizeX,
SizeY,
SizeZ,
Color,
IncludedInMeasurement,
Rotatable
) VALUES (
[ID:] "
                + @",
[GeometryTypeID:],
[Shape2DID:],
[Shape3DID:],
[SizeX:],
[SizeY:],
[SizeZ:],
[Color:],
[IncludedInMeasurement:],
[Rotatable:]

)";

                // Exactly one affected row counts as success; any other count throws an Exception
                // that carries no message.
                if (ExecuteDBNonQuery(cmdText, cmdparams, true) != 1)
                    throw new Exception();
            }
            else
            {
                // The update binds the same ten values, but ID moves to the end to match its place
                // in the WHERE clause after the SET list.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdparams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                // [ID: Integer], [GeometryTypeID: Integer], [Shape2DID: Integer], [Shape3DID: Integer], [SizeX: Double], [SizeY: Double], [SizeZ: Double], [Color: Integer], [IncludedInMeasurement: Boolean], [Rotatable: Boolean]
                OleDatabaseCommandParameter paramGeometryTypeID = new OleDatabaseCommandParameter("GeometryTypeID", OleDbType.Integer, geoData.GeometryTypeID);
                OleDatabaseCommandParameter paramShape2DID = new OleDatabaseCommandParameter("Shape2DID", OleDbType.Integer, geoData.Shape2D);
                OleDatabaseCommandParameter paramShape3DID = new OleDatabaseCommandParameter("Shape3DID", OleDbType.Integer, geoData.Shape3D);
                OleDatabaseCommandParameter paramSizeX = new OleDatabaseCommandParameter("SizeX", OleDbType.Double, geoData.SizeX);
                OleDatabaseCommandParameter paramSizeY = new OleDatabaseCommandParameter("SizeY", OleDbType.Double, geoData.SizeY);
                OleDatabaseCommandParameter paramSizeZ = new OleDatabaseCommandParameter("SizeZ", OleDbType.Double, geoData.SizeZ);
                OleDatabaseCommandParameter paramDColor = new OleDatabaseCommandParameter("Color", OleDbType.Integer, geoData.Color);
                OleDatabaseCommandParameter paramIncludedInMeasurement = new OleDatabaseCommandParameter("IncludedInMeasurement", OleDbType.Boolean, geoData.IncludedInMeasurement);
                OleDatabaseCommandParameter paramRotatable = new OleDatabaseCommandParameter("Rotatable", OleDbType.Boolean, geoData.Rotatable);
                OleDatabaseCommandParameter paramID = new OleDatabaseCommandParameter("ID", OleDbType.Integer, geoData.ID);

                cmdparams.Add(paramGeometryTypeID);
                cmdparams.Add(paramShape2DID);
                cmdparams.Add(paramShape3DID);
                cmdparams.Add(paramSizeX);
                cmdparams.Add(paramSizeY);
                cmdparams.Add(paramSizeZ);
                cmdparams.Add(paramDColor);
                cmdparams.Add(paramIncludedInMeasurement);
                cmdparams.Add(paramRotatable);
                cmdparams.Add(paramID);


                const string cmdText = @"UPDATE Geometry SET 
GeometryTypeID=[GeometryTypeID:],
Shape2DID=[Shape2DID:],
Shape3DID=[Shape3DID:],
SizeX=[SizeX:],
SizeY=[SizeY:],
SizeZ=[SizeZ:],
Color=[Color:],
IncludedInMeasurement=[IncludedInMeasurement:],
Rotatable=[Rotatable:]
WHERE ID=[ID:]";

                // If no row has this ID, zero rows are affected and the method throws, so an
                // update never creates a missing row.
                if (ExecuteDBNonQuery(cmdText, cmdparams, transaction) != 1)
                    throw new Exception("Update Article-Information failed");
            }

            // Returns either the newly assigned ID or the unchanged existing one, so callers can
            // link the geometry in both cases.
            return geoData.ID;
        }

        public int SaveModule(Module module)
        {
            try
            {
                // A new module gets a node, a link under node 3, its info lists, and links to each
                // geometry and channel, all in this one transaction.
                if (module.ID == -1)
                {
                    int geometryID;
                    int channelID;

                    // Everything from node creation to the last link runs in one transaction ended by
                    // EndTransaction; an exception before that point rolls it back and is passed on.
                    BeginTransaction();
                    // The node is created with an empty string as its third argument, and the
                    // returned ID is stored in module.ID before any links are made to it.
                    module.ID = CreateNewNode(module.NodeType, module.NodeSubType, string.Empty, true);
                    // The link from node 3 is created only if the check finds none, so saving
                    // twice does not add a duplicate parent link.
                    if (!CheckLinkInDB(3, StructureEnums.TableNames.Node, module.ID, StructureEnums.TableNames.Node, true))
                        CreateLink(3, StructureEnums.TableNames.Node, module.ID, StructureEnums.TableNames.Node);
                    SaveLangDepInfoList(module, true);
                    SaveInformationList(module, true);
                    // A geometry flagged LinkOnly is linked under its existing ID without being
                    // saved. Any other geometry is saved first, and the ID that SaveGeometry
                    // returns is the one that gets linked.
                    foreach (Geometry geometry in module.Geometries)
                    {
                        geometryID = geometry.ID;
                        if (!geometry.LinkOnly)
                            geometryID = SaveGeometry(geometry, true);
                        if (!CheckLinkInDB(module.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node, true))
                            CreateLink(module.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node);
                    }
                    // Every channel goes through SaveChannel, which inserts or updates depending
                    // on the channel's own ID, before it is linked under the module.
                    foreach (Channel channel in module.Channels)
                    {
                        channelID = SaveChannel(channel, true);
                        if (!CheckLinkInDB(module.ID, StructureEnums.TableNames.Node, channelID, StructureEnums.TableNames.Node, true))
                            CreateLink(module.ID, StructureEnums.TableNames.Node, channelID, StructureEnums.TableNames.Node);
                    }
                    // Commits only after every geometry and channel is stored and linked; an
                    // exception before this point reaches the catch below.
                    EndTransaction();
                    return module.ID;
                }
                else
                {
                    int geometryID;
                    int channelID;


                    BeginTransaction();
                    // Each delete is followed by its matching save, so the module's info and
                    // language-dependent info in the database end up matching its current lists,
                    // and removed entries do not remain.
                    DeleteAllLangDepInfoLinks(module.ID, true);
                    SaveLangDepInfoList(module, true);
                    DeleteAllInfoLinks(module.ID, true);
                    SaveInformationList(module, true);
                    // Node links are cleared before the loops, so the module's geometry and
                    // channel links are rebuilt from the current Geometries and Channels lists.
                    DeleteAllNodeLinks(module.ID, true);
                    foreach (Geometry geometry in module.Geometries)
                    {
                        geometryID = geometry.ID;
                        if (!geometry.LinkOnly)
                            geometryID = SaveGeometry(geometry, true);
                        if (!CheckLinkInDB(module.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node, true))
                            CreateLink(module.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node);
                    }
                    foreach (Channel channel in module.Channels)
                    {
                        channelID = SaveChannel(channel, true);
                        if (!CheckLinkInDB(module.ID, StructureEnums.TableNames.Node, channelID, StructureEnums.TableNames.Node, true))
                            CreateLink(module.ID, StructureEnums.TableNames.Node, channelID, StructureEnums.TableNames.Node);
                    }
                    // CleanUpDatabase runs inside the same transaction after the links are
                    // rewritten, and only in the update branch.
                    CleanUpDatabase(true);
                    EndTransaction();
                    return module.ID;
                }
            }
            catch
            {
                // Any exception from either branch, including one from BeginTransaction, rolls
                // back and is rethrown with throw;, which keeps the original stack trace.
                RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Removes the node's links and then runs CleanUpDatabase. It starts no transaction of its
        /// own; the transaction flag is passed through to both calls.
        /// </summary>
        public void DeleteModule(int moduleID, bool transaction)
        {
            DeleteNodeLinks(moduleID, transaction);
            CleanUpDatabase(transaction);
        }

        /// <summary>
        /// Same two steps as DeleteModule, applied to a lamp node ID.
        /// </summary>
        public void DestroyLamp(int lampID, bool transaction)
        {
            DeleteNodeLinks(lampID, transaction);
            CleanUpDatabase(transaction);
        }

        /// <summary>
        /// Same two steps as DeleteModule, applied to a filter node ID.
        /// </summary>
        public void DeleteFilter(int filterID, bool transaction)
        {
            DeleteNodeLinks(filterID, transaction);
            CleanUpDatabase(transaction);
        }

        /// <summary>
        /// Builds the Module from one lookup per property. langID selects the language for the
        /// language-dependent info, geometries and channels. NodeType is not filled in here, unlike
        /// in GetFilter.
        /// </summary>
        public Module GetModule(int moduleID, int langID, bool transaction)
        {
            return new Module
            {
                NodeSubType = GetNodeSubTypeID(moduleID, transaction),
                ID = moduleID,
                Infos = GetInformationList(moduleID, transaction),
                LangDepInfos = GetLanguageDependentInformationList(moduleID, langID, transaction),
                Geometries = GetGeometryList(moduleID, langID, transaction),
                Channels = GetChannelList(moduleID, langID, transaction)
            };
        }

        /// <summary>
        /// Mirrors GetModule for a channel node, but loads the channel's file list where GetModule
        /// loads channels.
        /// </summary>
        private Channel GetChannel(int channelID, int langID, bool transaction)
        {
            return new Channel
            {
                NodeSubType = GetNodeSubTypeID(channelID, transaction),
                ID = channelID,
                Infos = GetInformationList(channelID, transaction),
                LangDepInfos = GetLanguageDependentInformationList(channelID, langID, transaction),
                Geometries = GetGeometryList(channelID, langID, transaction),
                Files = GetFileList(channelID, transaction)
            };
        }

        /// <summary>
        /// Filters load their language-dependent info with language ID 0, and they also fill
        /// NodeType and the linked spectrum from the node ID.
        /// </summary>
        public Filter GetFilter(int filterNodeID, bool transaction)
        {
            return new Filter
            {
                NodeType = GetNodeTypeID(filterNodeID, transaction),
                NodeSubType = GetNodeSubTypeID(filterNodeID, transaction),
                ID = filterNodeID,
                Infos = GetInformationList(filterNodeID, transaction),
                LangDepInfos = GetLanguageDependentInformationList(filterNodeID, 0, transaction),
                Files = GetFileList(filterNodeID, transaction),
                SpectrumRef = GetSpectrumByNodeID(filterNodeID, transaction)
            };
        }

        /// <summary>
        /// Starts no transaction itself, so the caller decides whether these steps run inside one;
        /// SaveModule always passes true.
        /// </summary>
        private int SaveChannel(Channel channel, bool transaction)
        {
            if (channel.ID == -1)
            {
                // The new channel node is not linked to a parent here; SaveModule creates that
                // link after this method returns the ID.
                channel.ID = CreateNewNode(channel.NodeType, channel.NodeSubType, string.Empty, transaction);
                SaveLangDepInfoList(channel, transaction);
                SaveInformationList(channel, transaction);
                foreach (Geometry geometry in channel.Geometries)
                {
                    int geometryID = geometry.ID;
                    if (!geometry.LinkOnly)
                        geometryID = SaveGeometry(geometry, transaction);
                    if (!CheckLinkInDB(channel.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node, transaction))
                        CreateLink(channel.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node);
                }
                // The file list is saved after the geometries in both branches, using the
                // channel's now-final ID.
                SaveFileList(channel.ID, channel.Files,transaction);
                return channel.ID;
            }
            else
            {
                // An existing channel has its info and language-dependent info links deleted and
                // rewritten, and its node links cleared and rebuilt from Geometries.
                DeleteAllLangDepInfoLinks(channel.ID, transaction);
                SaveLangDepInfoList(channel, transaction);
                DeleteAllInfoLinks(channel.ID, transaction);
                SaveInformationList(channel, transaction);
                DeleteAllNodeLinks(channel.ID, transaction);
                foreach (Geometry geometry in channel.Geometries)
                {
                    int geometryID = geometry.ID;
                    if (!geometry.LinkOnly)
                        geometryID = SaveGeometry(geometry, transaction);
                    if (!CheckLinkInDB(channel.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node, transaction))
                        CreateLink(channel.ID, StructureEnums.TableNames.Node, geometryID, StructureEnums.TableNames.Node);
                }
                SaveFileList(channel.ID, channel.Files, transaction);
                return channel.ID;
            }
        }

        

        /// <summary>
        /// Starts no transaction itself; every call passes the caller's transaction flag through.
        /// </summary>
        public int SaveFilter(Filter filter, bool transaction)
        {

            // A missing or empty UpdateGUID is filled with a new GUID before branching, so both
            // new and existing filters leave with one; an existing value is kept.
            if (string.IsNullOrEmpty(filter.UpdateGUID))
                filter.UpdateGUID = Guid.NewGuid().ToString();
            if (filter.ID == -1)
            {
                filter.ID = CreateNewNode(filter.NodeType, filter.NodeSubType, string.Empty, transaction);
                // A new filter node is placed under node 3, unless that link already exists.
                if (!CheckLinkInDB(3, StructureEnums.TableNames.Node, filter.ID, StructureEnums.TableNames.Node, transaction))
                    CreateLink(3, StructureEnums.TableNames.Node, filter.ID, StructureEnums.TableNames.Node, 0, transaction);
                SaveLangDepInfoList(filter, transaction);
                SaveInformationList(filter, transaction);
                // A spectrum link is made only when SpectrumRef is set and the link is not already
                // present; the child side of the link is the Spectrum table.
                if ((filter.SpectrumRef != null) && (!CheckLinkInDB(filter.ID, StructureEnums.TableNames.Node, filter.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, transaction)))
                    CreateLink(filter.ID, StructureEnums.TableNames.Node, filter.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, 0, transaction);
                SaveFileList(filter.ID, filter.Files, transaction);
                return filter.ID;

            }
            else
            {
                // The update branch checks the link under node 3 again, so an existing filter that
                // lacks it gets the link when saved.
                if (!CheckLinkInDB(3, StructureEnums.TableNames.Node, filter.ID, StructureEnums.TableNames.Node, transaction))
                    CreateLink(3, StructureEnums.TableNames.Node, filter.ID, StructureEnums.TableNames.Node, 0, transaction);
                DeleteAllInfoLinks(filter.ID, transaction);
                DeleteAllLangDepInfoLinks(filter.ID, transaction);
                SaveLangDepInfoList(filter, transaction);
                SaveInformationList(filter, transaction);
                // Existing spectrum links are removed before the current SpectrumRef is linked, so
                // a null SpectrumRef leaves the filter with no spectrum link.
                DeleteLinkByChildType(filter.ID, (int)StructureEnums.TableNames.Spectrum, transaction);
                if ((filter.SpectrumRef != null) && (!CheckLinkInDB(filter.ID, StructureEnums.TableNames.Node, filter.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, transaction)))
                    CreateLink(filter.ID, StructureEnums.TableNames.Node, filter.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, 0, transaction);
                SaveFileList(filter.ID, filter.Files,transaction);
                return filter.ID;
            }
        }

        /// <summary>
        /// On any other DBMS the method returns a new DataTable with no columns and no rows.
        /// </summary>
        public DataTable GetUserTable()
        {
            DataTable ret = new DataTable();
            if (DBMSType == StructureEnums.DatabaseTypes.PostgreSQL)
            {
                // The licensee comes from the stored license key and is upper-cased, so it matches
                // the prefix that CreateUser builds.
                string licensee = ToolLicense.GetLicensee((string)ToolSettingsAccess.GetOption("LicenseKey")).ToUpper();

                string selectCmdText = "SELECT rolname AS [Username] FROM pg_roles WHERE rolname LIKE [RolePattern:] AND rolcanlogin = \"true\"";

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdparams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                // The pattern is the licensee followed by "_%". For example, licensee "abc" gives
                // "ABC_%", which matches a role such as "ABC_user1". Only roles that can log in
                // are returned.
                cmdparams.Add(new OleDatabaseCommandParameter("RolePattern", OleDbType.VarWChar, licensee + "_%"));

                ret = ExecuteDBQuery(selectCmdText, cmdparams, false);
            }
            return ret;
        }
        /// <summary>
        /// The role name is the upper-cased licensee, an underscore and the trimmed user name; for
        /// example "abc" and " user1 " give "ABC_user1".
        /// </summary>
        public void CreateUser(string userName, string password)
        {
            if (DBMSType == StructureEnums.DatabaseTypes.PostgreSQL)
            {
                BeginTransaction();
                // Both statements run in one transaction; if either fails, it rolls back and the
                // exception is rethrown.
                try
                {
                    string licensee = ToolLicense.GetLicensee((string)ToolSettingsAccess.GetOption("LicenseKey")).ToUpper();
                    // Single quotes in the role name and password are doubled so each value stays
                    // inside its SQL string literal; the product version is passed as the third
                    // argument.
                    string cmdText = "SELECT create_user_log('" + (licensee + "_" + userName.Trim()).Replace("'", "''") + "','" + password.Trim().Replace("'", "''") + "','" + Application.ProductVersion + "');";
                    _dbi.ExecuteDBNonQueryRaw(cmdText, true);
                    // Makes the new role a member of "Users_" plus the licensee. Double quotes
                    // inside the identifiers are doubled because the names are written as quoted
                    // identifiers.
                    cmdText = "GRANT \"Users_" + licensee.Replace("\"", "\"\"") + "\" TO \"" + (licensee + "_" + userName.Trim()).Replace("\"", "\"\"") + "\"";
                    _dbi.ExecuteDBNonQueryRaw(cmdText, true);
                    EndTransaction();
                }
                catch
                {
                    RollBackTransaction();
                    throw;
                }
            }
        }
        /// <summary>
        /// Builds the same prefixed role name as CreateUser, so "user1" under licensee "abc"
        /// changes the password of role "ABC_user1".
        /// </summary>
        public void ChangeUserPassword(string userName, string password)
        {
            if (DBMSType == StructureEnums.DatabaseTypes.PostgreSQL)
            {
                BeginTransaction();
                string licensee = ToolLicense.GetLicensee((string)ToolSettingsAccess.GetOption("LicenseKey")).ToUpper();
                // The role name is a quoted identifier with double quotes doubled, and the trimmed
                // password is a string literal with single quotes doubled.
                string selectCmdText = "ALTER ROLE \"" + (licensee + "_" + userName.Trim()).Replace("\"", "\"\"") + "\" WITH ENCRYPTED PASSWORD '" + password.Trim().Replace("'", "''") + "'";
                _dbi.ExecuteDBNonQueryRaw(selectCmdText, true);
                EndTransaction();
            }
        }
        /// <summary>
        /// Unlike CreateUser, no licensee prefix is added here; the trimmed name is passed to
        /// delete_user_log as given.
        /// </summary>
        public bool DeleteUser(string userName)
        {
            if (DBMSType == StructureEnums.DatabaseTypes.PostgreSQL)
            {
                bool ret = false;
                BeginTransaction();
                string cmdText = "SELECT delete_user_log('" + userName.Trim().Replace("'", "''") + "', '" + Application.ProductVersion + "');";
                 DataTable tempTable = _dbi.ExecuteDBQueryRaw(cmdText, true);
                 // The result is the first cell of the first row converted to bool. No rows, or a
                 // DBMS other than PostgreSQL, gives false.
                 if (tempTable.Rows.Count > 0)
                 {
                     ret = Convert.ToBoolean(tempTable.Rows[0][0]);
                 }
                EndTransaction();
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Prueft ob der Knoten, mit der angegebenen NodeTypeID und der angegebenen NodeSubTypeID existiert.
        /// Meldet einen Fehler, falls die NodeID gar nicht oder nicht eindeutig vorgekommt.
        /// Meldet einen Fehler falls der Knoten, hinter der NodeID, keinen Eintrag fuer NodeTypeID bzw. NodeSubTypeID haben sollte.
        /// Meldet einen Fehler falls der NodeType und NodeSubType hinter der Knoten-ID nicht mit dem gesuchten/definierten uebereinstimmen.
        /// </summary>
        public NodeResult AssertNodeInDB(int nodeID, int nodeType, int nodeSubType, bool checkDeleted, bool transaction)
        {
            // Looks the node up by ID alone. The type checks are then made in code, so a mismatch
            // can be told apart from a missing node.
            string cmd = "SELECT ID, NodeTypeID, NodeSubTypeID FROM Node WHERE ID=[NodeID:]";

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdparams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter paramNodeID = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            cmdparams.Add(paramNodeID);

            DataTable res = ExecuteDBQuery(cmd, cmdparams, transaction);

            // Exactly one row leads to the detailed checks, more than one gives NodeIDNotUnique,
            // and none gives NodeNotFound.
            if (res.Rows.Count == 1)
            {
                // Starts from the zero flag value, and each problem is ORed in, so one call can
                // report several problems at once.
                NodeResult nodeResult = default(NodeResult);
                // Keeps -2 when NodeTypeID is NULL, and the ROAD check below compares against that
                // value.
                int nodeTypeResult = -2;
                if (res.Rows[0]["NodeTypeID"] != System.DBNull.Value)
                {
                    nodeTypeResult = Convert.ToInt32(res.Rows[0]["NodeTypeID"]);
                    // A requested type of -1 skips the comparison. For example, nodeType 5 against
                    // a stored 7 adds NodeTypeMismatch, while nodeType -1 adds nothing.
                    if (nodeType != -1 && nodeTypeResult != nodeType)
                        nodeResult |= NodeResult.NodeTypeMismatch;
                }
                else
                    nodeResult |= NodeResult.NodeTypeNull;
                if (res.Rows[0]["NodeSubTypeID"] != System.DBNull.Value)
                {
                    int nodeSubTypeResult = Convert.ToInt32(res.Rows[0]["NodeSubTypeID"]);
                    // Same rule for the subtype: -1 means any subtype is accepted.
                    if (nodeSubType != -1 && nodeSubTypeResult != nodeSubType)
                        nodeResult |= NodeResult.NodeSubTypeMismatch;
                }
                else
                    nodeResult |= NodeResult.NodeSubTypeNull;
                if (checkDeleted)
                {
                    // The article status check runs when either the requested type or the stored
                    // type is ROAD.
                    if (nodeType == (int)StructureEnums.NodeTypes.ROAD || nodeTypeResult == (int)StructureEnums.NodeTypes.ROAD)
                    {
                        cmd = "SELECT ArticleID, ArticleStatusID FROM _ArticleStatus WHERE ArticleID=[ArticleNodeID:]";

                        // The parameter collection is cleared and reused for the status query.
                        cmdparams.Clear();

                        paramNodeID = new OleDatabaseCommandParameter("ArticleNodeID", OleDbType.Integer, nodeID);
                        cmdparams.Add(paramNodeID);

                        DataTable resRoads = ExecuteDBQuery(cmd, cmdparams, transaction);
                        if (resRoads.Rows.Count == 0)
                            nodeResult |= NodeResult.ArticleStatusMissing;
                        else
                        {
                            if (resRoads.Rows[0]["ArticleStatusID"] != System.DBNull.Value)
                            {
                                int articleStatusID = Convert.ToInt32(resRoads.Rows[0]["ArticleStatusID"]);
                                // Only bit 16 is tested. A status of 18 has it set and adds
                                // NodeMarkedDeleted, while a status of 2 does not.
                                if ((articleStatusID & 16) == 16)
                                    nodeResult |= NodeResult.NodeMarkedDeleted;
                            }
                            else
                                nodeResult |= NodeResult.ArticleStatusNull;
                        }
                    }

                    // This check runs for every node when checkDeleted is set, ROAD or not, and
                    // ORing NodeMarkedDeleted a second time changes nothing.
                    if (IsNodeMarkedDeleted(nodeID, transaction))
                        nodeResult |= NodeResult.NodeMarkedDeleted;
                }

                // Success is returned only when no flag was set by any check above.
                if (nodeResult == default(NodeResult))
                    nodeResult = DBA.NodeResult.Success;

                return nodeResult;
            }
            else if (res.Rows.Count > 1)
                return NodeResult.NodeIDNotUnique;
            else
                return NodeResult.NodeNotFound;
        }
    }
}
