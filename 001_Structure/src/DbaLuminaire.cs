/*
 * Writes the luminaire (article) part of the node graph to an OLE DB database through DBA's shared
 * helpers. SaveSimpleLuminaire either creates a new article node or rewrites an existing one. It
 * saves qualifying lamps first and then opens a transaction. Inside it, it stores status,
 * informations, group and design-category links, the Article row, mountings, geometries,
 * combinations and files, links each child under the luminaire node, and patches parent-geometry
 * informations listed in _tempIDTable. SaveFileList and SaveMountingOptionals remove stale links
 * and then re-save and relink their items. DeleteLink, DeleteLinkByChildType and the status
 * helpers each run one parameterised statement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections;

using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


//Dial
using Dial.Data.OleDatabases;




namespace Structure
{
	using System;
	using System.Collections.Generic;

	using Dial.Data.OleDatabases;



    public partial class DBA
    {
        #region Delete

        /// <summary>
        /// Fully deletes the link between a parent and a child. If all links 
        /// to a child have been deleted it should be deleted automatically 
        /// due the delete-cascade-functionality of the microsoft-databases
        /// </summary>
        /// <param name="parentID">id of the parent node</param>
        /// <param name="childID">id of the child node</param>
        /// <param name="childTableNameID">type of the child node</param>
        public void DeleteLink(int parentID, int childID, StructureEnums.TableNames childTableNameID, bool transaction)
        {
            // The switch below picks the link table from the child's type. Information,
            // language-dependent information and plain nodes each have a dedicated link table
            // keyed only by ParentID and ChildID. Every other child type shares the generic Link
            // table, where ChildTableNameID is needed to tell apart children of different types
            // that share an ID.
            string commandString;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdParams;
            OleDatabaseCommandParameter param;

            switch (childTableNameID)
            {
                case StructureEnums.TableNames.Information:
                    // Placeholders written as [Name:] pair with the parameter of the same name
                    // added to cmdParams; the one named ID carries the parent.
                    commandString = @"DELETE FROM InformationLink WHERE ParentID=[ID:] AND ChildID=[ChildID:]";
                    cmdParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    param = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
                    // param2 is declared in this case and only assigned in the later ones, because
                    // all case sections of a C# switch share one scope.
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    cmdParams.Add(param);
                    cmdParams.Add(param2);
                    break;
                case StructureEnums.TableNames.LanguageDepInformation:
                    // Language-dependent informations have their own link table with the same
                    // two-column key as InformationLink.
                    commandString = @"DELETE FROM LanguageDependentInfoLink WHERE ParentID=[ID:] AND ChildID=[ChildID:]";
                    cmdParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    param = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
                    param2 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    cmdParams.Add(param);
                    cmdParams.Add(param2);
                    break;
                case StructureEnums.TableNames.Node:
                    commandString = @"DELETE FROM NodeLink WHERE ParentID=[ID:] AND ChildID=[ChildID:]";
                    cmdParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    param = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
                    param2 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    cmdParams.Add(param);
                    cmdParams.Add(param2);
                    break;
                // Example: for childTableNameID Article the statement deletes from Link where
                // ParentID, the integer value of Article and ChildID all match. A NodeLink row
                // between the same two IDs is left untouched.
                default:
                    commandString = @"DELETE FROM Link WHERE ParentID=[ID:] AND ChildTableNameID=[ChildTableNameID:] AND ChildID=[ChildID:]";
                    cmdParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    param = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, (int)childTableNameID);
                    param2 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    cmdParams.Add(param);
                    cmdParams.Add(param1);
                    cmdParams.Add(param2);
                    break;
            }

            // The affected-row count returned by ExecuteDBNonQuery is not inspected here, unlike
            // in the Article and status writes below.
            ExecuteDBNonQuery(commandString, cmdParams, transaction);
        }

        #endregion




        #region Save
        #region Luminaire



        /// <summary>
        /// Saves a luminaire as a new node or updates the existing one
        /// </summary>
        /// <returns>the node id</returns>
        public int SaveSimpleLuminaire(Article luminaire, bool newNode)
		{
            // The shared _tempIDTable field is replaced with an empty dictionary on every call.
            // Within this method it is read back only by the two loops near the end of each path,
            // which handle the entries whose value is a Geometry.
            _tempIDTable = new Dictionary<Geometry, object>();

			
            // A missing UpdateGUID is filled with a fresh GUID string, so the luminaire object
            // carries one after this call; an existing value is kept.
            if (string.IsNullOrEmpty(luminaire.UpdateGUID))
            {
                luminaire.UpdateGUID = Guid.NewGuid().ToString();
            }


			// Save all lamps.
			IEnumerable<LampGeometry> relLamps = from lampGeometry in luminaire.GetLamps() where lampGeometry.LampData.IsAbsolutePhotometry select lampGeometry;
			// Only lamps with absolute photometry are saved, and this happens before
			// BeginTransaction is called below. An ID of -1 marks a lamp without a node yet, and
			// such a lamp is passed to SaveLamp as a new node.
			foreach (LampGeometry l in relLamps)
			{				
				bool newLampNode = false;
				if (l.ID == -1)
				{
					newLampNode = true;
				}
				SaveLamp(l, newLampNode);
			}

            if (newNode)    //save a new node
            {
                // From here on every helper gets true for its transaction argument. EndTransaction
                // is reached only at the successful return of this branch, so each exception
                // thrown below leaves the method before it.
                BeginTransaction();

                // Looks for the first information with DialDefined 1 and InformationTypeID 25. The
                // loop stops at that information whichever way the check turns out, and later
                // informations are not inspected.
                foreach (Information info in luminaire.Infos)
                {
                    //Set all-njLuminaires-ID
                    if (info.DialDefined == 1 && info.InformationTypeID == 25)
                    {
                        //ATTENTION !!!
                        if (CheckInformationInDB(info, true) == -1)
                        {
                            //ATTENTION: Crashes if the number is NOT unique (this means a node exists with
                            //this all-luminaireId and this all-LUMId)
                            break;
                        }
                        // The GUID replaces Content only in memory; SaveInformationList writes it
                        // later in this branch.
                        info.Content = Guid.NewGuid().ToString();
                        break;
                    }
                }

                // CreateNewNode is called with node type 0 and an empty name inside the
                // transaction. luminaire.ID is assigned before the -1 check, so after a failed
                // creation it holds -1 and the method throws after this block.
                int newID = CreateNewNode(0, 0, string.Empty, true);
                luminaire.ID = newID;
                if (newID != -1)
                {
                    // Status is stored under the new ID; SaveArticleStatus inserts a row because
                    // none exists yet, or updates one if it does.
                    SaveArticleStatus(newID, luminaire.Status, true);

                    //Link via article-section
                    if (!CheckLinkInDB(parentID: 1, childTable: StructureEnums.TableNames.Node, childID: newID, parentTable: StructureEnums.TableNames.Node, transaction: true))
                    {
                        CreateLink(parentId: 1, childTable: StructureEnums.TableNames.Node, childId: newID, parentTable: StructureEnums.TableNames.Node);
                    }

                    //save all-informations
                    SaveInformationList(luminaire, true);

                    //save langDepInfos
                    SaveLangDepInfoList(luminaire, true);

                    //set lums-application
                    SaveLUMsearchApplicationForArticle(luminaire, true);

                    //Handle Category-Lisken
                    foreach (Group g in luminaire.Groups)
                    {
                        // Groups must already exist and are only linked as children of the
                        // luminaire. A group not marked LinkOnly aborts the save with an exception
                        // after the earlier writes of this transaction have run.
                        if (g.LinkOnly)
                        {
                            if (!CheckLinkInDB(parentID: newID, childTable: StructureEnums.TableNames.Node
                                    , childID: g.ID, parentTable: StructureEnums.TableNames.Node, transaction: true))
                            {
                                CreateLink(parentId: newID, childTable: StructureEnums.TableNames.Node
                                    , childId: g.ID, parentTable: StructureEnums.TableNames.Node);
                            }
                        }
                        else
                        {
                            throw new Exception("Groups should not be saved while luminaire is saved. Groups should be linked");
                        }
                    }

                    //Handle DesignCategory-Lisken
                    foreach (DesignCategory designCategorie in luminaire.DesignCategories)
                    {
                        // Design categories follow the same rule as groups: they are linked when
                        // LinkOnly, and otherwise the save is aborted.
                        if (designCategorie.LinkOnly)
                        {
                            if (!CheckLinkInDB(parentID: newID, childTable: StructureEnums.TableNames.Node, 
                                childID: designCategorie.ID, parentTable: StructureEnums.TableNames.Node, transaction: true))
                            {
                                CreateLink(parentId: newID, childTable: StructureEnums.TableNames.Node,
                                    childId: designCategorie.ID, parentTable: StructureEnums.TableNames.Node);
                            }
                        }
                        else
                        {
                            throw new Exception("Design criteria should not be saved while luminaire is saved. Design criteria should be linked");
                        }
                    }

                    // ArticleInfoID is reset to -1 here, so the condition on the next line is
                    // always true on this path. Every new luminaire therefore gets a freshly
                    // numbered Article row, whatever ArticleInfoID the object arrived with.
                    luminaire.ArticleInfoID = -1;
                    if (luminaire.ArticleInfoID == -1)
                    { //create index-node and link it to article
                        // GetNextFreeID supplies the Article row's ID. It is stored on the
                        // luminaire at once, so the link below and later updates refer to the same
                        // row.
                        int mainInfoID = GetNextFreeID("Article", true);
                        luminaire.ArticleInfoID = mainInfoID;
                        string cmd = @"INSERT INTO Article (ID, InternalIdentifier, [TimeStamp], Manufacturer, LastModified) VALUES ([ID:], [InternalIdentifier:], [TimeStamp:], [Manufacturer:], [LastModified:])";
                        OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> p = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        OleDatabaseCommandParameter p0 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, mainInfoID);
                        OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("InternalIdentifier", OleDbType.VarWChar, luminaire.InternalIdentifier);
                        // TimeStamp is passed as its string form to a DBTimeStamp parameter, and
                        // LastModified starts out equal to it. On later updates,
                        // UpdateArticleLastModified replaces LastModified with the current time.
                        OleDatabaseCommandParameter p2 = new OleDatabaseCommandParameter("TimeStamp", OleDbType.DBTimeStamp, luminaire.TimeStamp.ToString());
                        OleDatabaseCommandParameter p3 = new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar, luminaire.Manufacturer);
                        OleDatabaseCommandParameter p4 = new OleDatabaseCommandParameter("LastModified", OleDbType.DBTimeStamp, luminaire.TimeStamp.ToString());
                        p.Add(p0);
                        p.Add(p1);
                        p.Add(p2);
                        p.Add(p3);
                        p.Add(p4);

                        // Exactly one inserted row counts as success; any other count throws
                        // before EndTransaction is reached.
                        if (ExecuteDBNonQuery(cmd, p, true) != 1)
                        {
                            throw new Exception("Save Article-Information failed");
                        }

                        // The luminaire node and the new Article row are linked unless that link
                        // already exists.
                        if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, mainInfoID, StructureEnums.TableNames.Article, true))
                        {
                            CreateLink(luminaire.ID, StructureEnums.TableNames.Node, mainInfoID, StructureEnums.TableNames.Article);
                        }
                    }

                    #region Mounting
                    // The mounting is saved through SaveMounting, and the returned ID is linked
                    // under the luminaire; without a MountingNode nothing is linked.
                    if (luminaire.MountingNode != null)
                    {
                        int mountingId = SaveMounting(luminaire.MountingNode, true);
                        if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, mountingId, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(luminaire.ID, StructureEnums.TableNames.Node, mountingId, StructureEnums.TableNames.Node);
                        }
                    }
                    #endregion

                    #region MountingOptionals
                    // Mounting optionals go through SaveMountingOptionals, which creates a node
                    // when the ID is -1 and rewrites it otherwise. The returned ID is linked the
                    // same way as a mounting.
                    if (luminaire.MountingOptionalsNode != null)
                    {
                        int id = SaveMountingOptionals(luminaire.MountingOptionalsNode, true);
                        if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, id, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(luminaire.ID, StructureEnums.TableNames.Node, id, StructureEnums.TableNames.Node);
                        }
                    }
                    #endregion

                    #region Attributes for Luminaire (at the moment -> Files)
                    // A LinkOnly geometry keeps its current ID and is only linked. Any other
                    // geometry is saved first, and the ID SaveGeometry returns is used. An ID of
                    // -1 from either source is not linked.
                    foreach (Geometry geometry in luminaire.Geometries)
                    {
                        int geometryId = geometry.ID;
                        if (!geometry.LinkOnly)
                        {
                            geometryId = SaveGeometry(geometry, true);
                        }

                        if (geometryId != -1)
                        {
                            if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, geometryId, StructureEnums.TableNames.Node, true))
                            {
                                CreateLink(luminaire.ID, StructureEnums.TableNames.Node, geometryId, StructureEnums.TableNames.Node);
                            }
                        }
                    }
                    #endregion

                    #region Combis aller Geometry-Objekte
                    // Each combination is saved regardless of any LinkOnly flag and linked by the
                    // ID SaveGeometryCombi returns.
                    foreach (GeometryCombi geometryCombi in luminaire.GeometryCombis)
                    {
                        // all-Id's werden gesetzt
                        int geometryCombiId = SaveGeometryCombi(geometryCombi, true);

                        if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, geometryCombiId, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(luminaire.ID, StructureEnums.TableNames.Node, geometryCombiId, StructureEnums.TableNames.Node);
                        }
                    }
                    #endregion

                    // File IDs are reset to -1 before SaveFile, the value this code uses elsewhere
                    // to mark objects without a node yet. The ID SaveFile returns is then linked
                    // under the luminaire.
                    foreach (File file in luminaire.Files)
                    {
                        file.ID = -1;
                        int fileId = SaveFile(file, true);
                        if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, fileId, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(luminaire.ID, StructureEnums.TableNames.Node, fileId, StructureEnums.TableNames.Node);
                        }
                    }
                    //There may be geometries that have been saved without regarding their origin-geometry.
                    foreach (Geometry ng in _tempIDTable.Keys)
                    {
                        // Only entries whose value is a Geometry are handled. That value is
                        // recorded as the parent of the key geometry, and its ID must already be
                        // assigned by the saves above, otherwise the method throws.
                        if (_tempIDTable[ng] != null && _tempIDTable[ng] is Geometry)
                        {
                            int parentID = ((Geometry)_tempIDTable[ng]).ID;
                            if (parentID == -1)
                            {
                                throw new NotSupportedException("ParentID must not be -1");
                            }
                            // The key geometry's informations are reloaded from the database, so
                            // the parent reference is merged into what is stored rather than into
                            // the in-memory list.
                            List<Information> infoList = GetInformationList(ng.ID, transaction: true);


                            bool exists = false;
                            for (int i = 0; i < infoList.Count; i++)
                            {
                                // An existing DialDefined ParentGeometryID information is reused:
                                // its ID is reset to -1 and its NumericContent set to the parent
                                // ID. Only the first match is changed.
                                if (infoList[i].InformationTypeID == (short)StructureEnums.InformationType.ParentGeometryID && infoList[i].DialDefined == 1)
                                {
                                    infoList[i].ID = -1;
                                    infoList[i].NumericContent = parentID;
                                    exists = true;
                                    break;
                                }
                            }
                            // Without such an information, a new one is appended with empty
                            // Content and the parent ID in NumericContent. Example: key geometry
                            // 12 whose value has ID 7 ends up with a ParentGeometryID information
                            // holding 7.
                            if (!exists)
                            {
                                //Information not exists. So create it
                                Information info = new Information();
                                info.ID = -1;
                                info.DialDefined = 1;
                                info.Content = string.Empty;
                                info.InformationTypeID = (int)StructureEnums.InformationType.ParentGeometryID;
                                info.NumericContent = parentID;
                                infoList.Add(info);
                            }

                            ng.Infos = infoList;
                            // The geometry's old information links are removed first, so
                            // SaveInformationList can write the full merged list in their place.
                            DeleteAllInfoLinks(ng.ID, transaction: true);
                            SaveInformationList(ng, transaction: true);
                        }
                    }

                    // The transaction is closed here, after all child saves, and the new node ID
                    // is returned.
                    EndTransaction();
                    return newID;
                }
                // Reached only when CreateNewNode returned -1.
                throw new Exception("Article-Node-Creation failed");
            }

            //update an existing node
            if (luminaire.ID < 0)
            {
                // The update path needs an existing ID; any negative ID, including -1, is refused
                // before a transaction is opened.
                throw new Exception("Update failed: Invalid node id " + luminaire.ID);
            }

            // The update rewrites the article in place. Status and LastModified come first; then
            // the information, language, group, design-category and node links are dropped and
            // rebuilt from the object inside this transaction.
            BeginTransaction();

            SaveArticleStatus(luminaire.ID, luminaire.Status, true);
            // LastModified is set to the current time on the Article row identified by
            // ArticleInfoID; if that is still -1, the statement matches no row.
            UpdateArticleLastModified(luminaire.ArticleInfoID, true);

            // Information and language-dependent links are deleted before their lists are saved
            // again, so entries removed from the object also disappear from the database.
            DeleteAllInfoLinks(luminaire.ID, true);

            DeleteAllLangDepInfoLinks(luminaire.ID, true);
            SaveInformationList(luminaire, true);
            SaveLangDepInfoList(luminaire, true);

            // Group and design-category links are cleared here and recreated below from the
            // object's current lists, whatever was linked before.
            DeleteAllGroupLinks(luminaire.ID, true);
            DeleteAllDesignCategorieLinks(luminaire.ID, true);

            // After DeleteAllNodeLinks, the sections below recreate the links from the luminaire
            // to its mounting, optionals, geometries, combinations and files.
            DeleteAllNodeLinks(luminaire.ID, true);

            //set lums-application
            SaveLUMsearchApplicationForArticle(luminaire, true);

            //Handle Category-Lisken
            foreach (Group g in luminaire.Groups)
            {
                // As in the insert path, only LinkOnly groups are accepted; anything else throws
                // inside the open transaction.
                if (g.LinkOnly)
                {
                    if (!CheckLinkInDB(parentID: luminaire.ID, childTable: StructureEnums.TableNames.Node,
                        childID: g.ID, parentTable: StructureEnums.TableNames.Node, transaction: true))
                    {
                        CreateLink(parentId: luminaire.ID, childTable: StructureEnums.TableNames.Node,
                            childId: g.ID, parentTable: StructureEnums.TableNames.Node);
                    }
                }
                else
                {
                    throw new Exception("Groups should not be saved while luminaire is saved. Groups should be linked");
                }
            }

            //Handle Design-Category-Lists
            foreach (DesignCategory designCategorlie in luminaire.DesignCategories)
            {
                // Design categories must likewise be LinkOnly.
                if (designCategorlie.LinkOnly)
                {
                    if (!CheckLinkInDB(parentID: luminaire.ID, childTable: StructureEnums.TableNames.Node,
                        childID: designCategorlie.ID, parentTable: StructureEnums.TableNames.Node, transaction: true))
                    {
                        CreateLink(parentId: luminaire.ID, childTable: StructureEnums.TableNames.Node,
                            childId: designCategorlie.ID, parentTable: StructureEnums.TableNames.Node);
                    }
                }
                else
                {
                    throw new Exception("Design criteria should not be saved while luminaire is saved. Design criteria should be linked");
                }
            }

            //save info node
            if (luminaire.ArticleInfoID == -1)
            {//create new info node
                // With no Article row known, every row in the generic Link table with this
                // luminaire as parent and Article as child type is deleted. Only then is a new
                // Article row inserted and linked.
                DeleteLinkByChildType(luminaire.ID,(int)StructureEnums.TableNames.Article, true);

                int newID = GetNextFreeID("Article", true);
                luminaire.ArticleInfoID = newID;
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter par = new OleDatabaseCommandParameter("ID", OleDbType.Integer, newID);
                // On this path InternalIdentifier is cut to 255 characters with
                // Helper.ShortenString before it is stored.
                OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("InternalIdentifier", OleDbType.VarWChar, Helper.ShortenString(luminaire.InternalIdentifier, 255));
                OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("TimeStamp", OleDbType.DBTimeStamp, luminaire.TimeStamp.ToString());
                OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar, luminaire.Manufacturer);
                OleDatabaseCommandParameter par4 = new OleDatabaseCommandParameter("LastModified", OleDbType.DBTimeStamp, luminaire.TimeStamp.ToString());
                pc.Add(par);
                pc.Add(par1);
                pc.Add(par2);
                pc.Add(par3);
                pc.Add(par4);

                // The insert must affect exactly one row; otherwise the update aborts with an
                // exception.
                if (ExecuteDBNonQuery(@"INSERT INTO Article (ID, InternalIdentifier, [TimeStamp], Manufacturer, LastModified) VALUES ([ID:], [InternalIdentifier:], [TimeStamp:], [Manufacturer:], [LastModified:])", pc, true) != 1)
                {
                    throw new Exception("Save Article-Information failed");
                }

                if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, newID, StructureEnums.TableNames.Article, true))    //Exception from Access!!!
                {
                    CreateLink(luminaire.ID, StructureEnums.TableNames.Node, newID, StructureEnums.TableNames.Article);
                }
            }
            else
            {//update info node
                // With an existing Article row, only InternalIdentifier and Manufacturer are
                // rewritten. TimeStamp stays as first stored, and LastModified was already updated
                // above.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter p0 = new OleDatabaseCommandParameter("InternalIdentifier", OleDbType.VarWChar, Helper.ShortenString(luminaire.InternalIdentifier, 255));
                OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar, luminaire.Manufacturer);
                OleDatabaseCommandParameter p2 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, luminaire.ArticleInfoID);
                pc.Add(p0);
                pc.Add(p1);
                pc.Add(p2);
                // One affected row is required, so an ArticleInfoID that matches no Article row
                // throws here.
                if (ExecuteDBNonQuery("UPDATE Article SET InternalIdentifier=[InternalIdentifier:], Manufacturer=[Manufacturer:] WHERE ID=[ID:]", pc, true) != 1)
                {
                    throw new Exception("Update Article-Information failed");
                }
            }

            #region Mounting
            // Mounting and mounting-optional saves repeat the insert path's logic, restoring their
            // links after DeleteAllNodeLinks.
            if (luminaire.MountingNode != null)
            {
                int mountingId = SaveMounting(luminaire.MountingNode, true);
                if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, mountingId, StructureEnums.TableNames.Node, true))
                {
                    CreateLink(luminaire.ID, StructureEnums.TableNames.Node, mountingId, StructureEnums.TableNames.Node);
                }
            }
            #endregion

            #region MountingOptionals
            if (luminaire.MountingOptionalsNode != null)
            {
                int id = SaveMountingOptionals(luminaire.MountingOptionalsNode, true);
                if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, id, StructureEnums.TableNames.Node, true))
                {
                    CreateLink(luminaire.ID, StructureEnums.TableNames.Node, id, StructureEnums.TableNames.Node);
                }
            }
            #endregion

            #region Attributes (Files etc.)
            // Geometries are handled as on insert: LinkOnly ones are linked by their current ID,
            // others are saved first, and -1 is never linked.
            foreach (Geometry geom in luminaire.Geometries)
            {
                int geometryId = geom.ID;
                if (!geom.LinkOnly)
                {
                    geometryId = SaveGeometry(geom, true);
                }

                if (geometryId != -1)
                {
                    if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, geometryId, StructureEnums.TableNames.Node, true))
                    {
                        CreateLink(luminaire.ID, StructureEnums.TableNames.Node, geometryId, StructureEnums.TableNames.Node);
                    }
                }
            }
            #endregion

            #region Combis aller Geometry-Objekte
            // Combinations are saved again on every update and relinked by the returned ID.
            foreach (GeometryCombi geometryCombi in luminaire.GeometryCombis)
            {
                // all-Id's werden gesetzt
                int geometryCombiId = SaveGeometryCombi(geometryCombi, true);

                if (!CheckLinkInDB(luminaire.ID, StructureEnums.TableNames.Node, geometryCombiId, StructureEnums.TableNames.Node, true))
                {
                    CreateLink(luminaire.ID, StructureEnums.TableNames.Node, geometryCombiId, StructureEnums.TableNames.Node);
                }
            }
            #endregion

            #region Files

            // Unlike the insert path, files go through SaveFileList, which removes files no longer
            // in the list and does not reset the IDs of the remaining ones.
            SaveFileList(luminaire.ID, luminaire.Files, true);

            //There may be geometries that have been saved without regarding their origin-geometry.
            foreach (Geometry g in _tempIDTable.Keys)
            {
                // This is the same parent-geometry pass as in the insert path, run over the
                // entries in _tempIDTable.
                if (_tempIDTable[g] != null && _tempIDTable[g] is Geometry)
                {
                    int parentID = ((Geometry)_tempIDTable[g]).ID;
                    if (parentID == -1)
                    {
                        throw new NotSupportedException("ParentID must not be -1");
                    }
                    List<Information> infoList = GetInformationList(g.ID, transaction: true);

                    bool exists = false;
                    for (int i = 0; i < infoList.Count; i++)
                    {
                        if (infoList[i].InformationTypeID == (short)StructureEnums.InformationType.ParentGeometryID && infoList[i].DialDefined == 1)
                        {
                            infoList[i].ID = -1;
                            infoList[i].NumericContent = parentID;
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        //Information not exists. So create it
                        Information info = new Information();
                        info.ID = -1;
                        info.DialDefined = 1;
                        info.InformationTypeID = (int)StructureEnums.InformationType.ParentGeometryID;
                        info.Content = string.Empty;
                        info.NumericContent = parentID;
                        infoList.Add(info);
                    }
                    // Assigning the merged list and then rewriting the information links makes the
                    // stored informations of g match infoList.
                    g.Infos = infoList;
                    DeleteAllInfoLinks(g.ID, transaction: true);
                    SaveInformationList(g, transaction: true);
                }
            }

            
            #endregion
            // CleanUpDatabase runs inside the transaction just before it is closed; the insert
            // path does not call it.
            CleanUpDatabase(transaction: true);
            EndTransaction();
            // The update returns the luminaire's unchanged node ID.
            return luminaire.ID;

            #endregion
        }

        #region File related Methods.
        /// <summary>
        /// Saves a List of Files with respect of all references
        /// </summary>
        /// <param name="baseObjectID">The object which has the references.</param>
        /// <param name="fileList">The file list to save.</param>
        /// <param name="transaction">The transaction to use.</param>
        public void SaveFileList(int baseObjectID, List<File> fileList, bool transaction)
        {
            // The files currently linked below baseObjectID are read first, so that any not
            // present in fileList can be removed.
            List<File> existingChildIfs = GetFileList(baseObjectID, transaction);

            // at first, erase all children which shouldn't be in the list
            foreach (File ifdp in existingChildIfs)
            {
                bool childFound = false;
                foreach (File ifs in fileList)
                {
                    // Files are matched by ID only, and null entries in fileList are skipped.
                    // Example: existing IDs 5 and 7 with a list holding IDs 7 and -1 removes file
                    // 5, saves 7 again and adds the new file.
                    if ((ifs != null) && (ifdp.ID == ifs.ID))
                    {
                        childFound = true;
                        break;
                    }
                }

                if (!childFound)
                {
                    // A dropped file is fully removed: its own links, its information and
                    // language-dependent links, and the node itself.
                    DeleteLinks(ifdp.ID, transaction);
                    DeleteAllInfoLinks(ifdp.ID, transaction);
                    DeleteAllLangDepInfoLinks(ifdp.ID, transaction);
                    DeleteNode(ifdp.ID, transaction);
                    // The direct link from baseObjectID is deleted only if CheckLinkInDB still
                    // finds it after the deletes above.
                    if (CheckLinkInDB(baseObjectID, StructureEnums.TableNames.Node, ifdp.ID, StructureEnums.TableNames.Node, transaction))
                    {
                        DeleteLink(baseObjectID, ifdp.ID, StructureEnums.TableNames.Node, transaction);
                    }
                }
            }


            // save all objects in the list
            foreach (File ifs in fileList)
            {
                // Null entries and entries without a FileName are neither saved nor linked.
                if (ifs == null || ifs.FileName == null)
                {
                    continue;
                }

                // The ID SaveFile returns is linked under baseObjectID unless that link already
                // exists.
                int newId = SaveFile(ifs, true);
                if (!CheckLinkInDB(baseObjectID, StructureEnums.TableNames.Node, newId, StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink(baseObjectID, StructureEnums.TableNames.Node, newId, StructureEnums.TableNames.Node);
                }
            }
        }
        #endregion
        #region MountingOptionals
        /// <summary>
        /// Stores a MountingOptional with its mountings, informations and language-dependent
        /// informations and returns its node ID. ID -1 creates a new node; any other ID is
        /// rewritten in place.
        /// </summary>
        public int SaveMountingOptionals(MountingOptional mountOpt, bool transaction)
        {
            if (mountOpt.ID == -1)
            {//create node

                // The new node gets the MountingOptional node type and is linked to each saved
                // mounting in list order.
                int id = CreateNewNode((int)StructureEnums.NodeType.MountingOptional, 0, string.Empty, transaction);

                for (int subId = 0; subId < mountOpt.Mountings.Count; subId++)
                {
                    int mountingID = SaveMounting(mountOpt.Mountings[subId], transaction);
                    if (!CheckLinkInDB(id, StructureEnums.TableNames.Node, mountingID, StructureEnums.TableNames.Node, transaction))
                    {
                        // subId, the mounting's index in Mountings, is passed along with each
                        // link.
                        CreateLink(id, StructureEnums.TableNames.Node, mountingID, StructureEnums.TableNames.Node, subId, transaction);
                    }
                }

                SaveInformationList(mountOpt, transaction);
                SaveLangDepInfoList(mountOpt, transaction);
                // The object keeps the new node ID, so a later call on the same object takes the
                // update path below.
                mountOpt.ID = id;

                return id;

            }

            // For an existing node, the links to its children are dropped first and each mounting
            // is saved and relinked with its index, so mountings removed from the list lose their
            // links.
            DeleteAllNodeLinks(mountOpt.ID, transaction);

            for (int subId = 0; subId < mountOpt.Mountings.Count; subId++)
            {
                int mountingID = SaveMounting(mountOpt.Mountings[subId], transaction);
                if (!CheckLinkInDB(mountOpt.ID, StructureEnums.TableNames.Node, mountingID, StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink(mountOpt.ID, StructureEnums.TableNames.Node, mountingID, StructureEnums.TableNames.Node, subId, transaction);
                }
            }
            // Information and language-dependent links are dropped before the lists are saved
            // again, so removed entries do not remain linked.
            DeleteAllInfoLinks(mountOpt.ID, transaction);
            DeleteAllLangDepInfoLinks(mountOpt.ID, transaction);

            SaveInformationList(mountOpt, transaction);
            SaveLangDepInfoList(mountOpt, transaction);
            return mountOpt.ID;
        }
        #endregion

        #endregion
        #region Security
        /// <summary>
        /// Deletes all link by parent and child type. e.g. Mounting falls down: 
        /// all previous links are deleted because mounting may change
        /// </summary>
        /// <param name="parentID">What is the parent node?</param>
        /// <param name="childTableNameID">What kind of node would you like to clean up?</param>
        /// <param name="transaction">If a transaction or just a single command</param>
        public void DeleteLinkByChildType(int parentID, int childTableNameID, bool transaction)
        {
            // NodeID and ChildTableNameID fill the placeholders. Only the generic Link table is
            // touched, so rows in InformationLink, LanguageDependentInfoLink and NodeLink remain.
            // The type arrives as a plain int, for example (int)StructureEnums.TableNames.Article
            // from the update path above.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> cmdParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, parentID);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, childTableNameID);
            cmdParams.Add(param);
            cmdParams.Add(param2);
            ExecuteDBNonQuery("DELETE FROM Link WHERE ParentID=[NodeID:] AND ChildTableNameID=[ChildTableNameID:]", cmdParams, transaction);
        }
        #endregion

        #region Status
        public void SaveArticleStatus(int articleID, int status, bool transaction)
        {
            // HasArticleStatus decides between updating the existing _ArticleStatus row and
            // inserting a new one; both branches require exactly one affected row.
            if (HasArticleStatus(articleID, transaction))
            {
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter p0 = new OleDatabaseCommandParameter("ArticleStatusID", OleDbType.Integer, status);
                OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("ArticleID", OleDbType.Integer, articleID);
                pc.Add(p0);
                pc.Add(p1);

                // If more than one status row exists for the article, the update affects several
                // rows and throws.
                if (ExecuteDBNonQuery("UPDATE _ArticleStatus SET ArticleStatusID=[ArticleStatusID:] WHERE ArticleID=[ArticleID:]", pc, transaction) != 1)
                {
                    throw new Exception("Save Article-Status-Information failed");
                }
            }
            else
            {
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter p0 = new OleDatabaseCommandParameter("ArticleID", OleDbType.Integer, articleID);
                OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("ArticleStatusID", OleDbType.Integer, status);
                pc.Add(p0);
                pc.Add(p1);
                if (ExecuteDBNonQuery("INSERT INTO _ArticleStatus (ArticleID, ArticleStatusID) VALUES ([ArticleID:], [ArticleStatusID:])", pc, transaction) != 1)
                {
                    throw new Exception("Save Article-Status-Information failed");
                }
            }
        }

        public void UpdateArticleLastModified(int articleId, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameter = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // LastModified gets the current local time as an OleDbType.Date value. The
            // affected-row count is not checked, so an unknown article ID changes nothing and
            // raises no error here.
            OleDatabaseCommandParameter p0 = new OleDatabaseCommandParameter("LastModified", OleDbType.Date, DateTime.Now);
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("ArticleID", OleDbType.Integer, articleId);
            parameter.Add(p0);
            parameter.Add(p1);
            
            ExecuteDBNonQuery("UPDATE Article SET LastModified=[LastModified:] WHERE ID=[ArticleID:]", parameter, transaction);
        }

        /// <summary>
        /// Asks the database whether its article-status-table has defined stati for this article
        /// </summary>
        /// <param name="articleID">The id of the article</param>
        /// <param name="transaction">Use transaction while database is requested</param>
        public bool HasArticleStatus(int articleID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter p = new OleDatabaseCommandParameter("ArticleID", OleDbType.Integer, articleID);
            pc.Add(p);
            // Only the row count is used; any number of status rows above zero yields true.
            DataTable resultTable = ExecuteDBQuery(@"SELECT [_ArticleStatus].ArticleStatusID FROM _ArticleStatus
            WHERE [_ArticleStatus].ArticleID=[ArticleID:]", pc, transaction);
            int resultTableCount = resultTable.Rows.Count;

            if (resultTableCount > 0)
            {//if first article-status is found: Don't save, update it
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the _ArticleStatus of an article
        /// </summary>
        /// <param name="articleID">The article-id</param>
        /// <param name="transaction">Use transaction</param>
        /// <returns>-> 0 if no status-ID is found</returns>
        public int GetArticleStatus(int articleID, bool transaction)
        {
            // 0 is returned when no status row exists, so a caller cannot tell a missing row from
            // a stored status of 0.
            int retValue = 0;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pc = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter p = new OleDatabaseCommandParameter("ArticleID", OleDbType.Integer, articleID);
            pc.Add(p);
            DataTable resultTable = ExecuteDBQuery(@"SELECT [_ArticleStatus].ArticleStatusID FROM _ArticleStatus
            WHERE [_ArticleStatus].ArticleID=[ArticleID:]", pc, transaction);
            int resultTableCount = resultTable.Rows.Count;

            if (resultTableCount > 0)
            {
                // Only the first row is read. The query has no ORDER BY, so when several rows
                // exist, the database decides which one comes first.
                retValue = Convert.ToInt32(resultTable.Rows[0]["ArticleStatusID"]);
            }
            return retValue;
        }
        #endregion
    }
}
