using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Dial.Data.OleDatabases;

namespace Structure
{
    /// <summary>
    /// Data base administration class. Uses DBInterface for OleDbDatabase operators
    /// </summary>
    public partial class DBA
    {
        /// <summary>
        /// Saves LampGeometry object into database, converts it in database objects and saves all! 
        /// May be expensive! Transaction controlled!
        /// </summary>
        /// <param name="lamp"></param>
        /// <param name="newNode"></param>
        /// <returns></returns>
        public int SaveLamp(LampGeometry lamp, bool newNode)
        {
            int result = -1; // -1 is failed
            int dbReturn;
            if (lamp == null)
            {
                return -1;
            }
            if (String.IsNullOrEmpty(lamp.UpdateGUID))
            {
                lamp.UpdateGUID = Guid.NewGuid().ToString();
            }
            if (newNode)
            {
                // new lamp to add!
                BeginTransaction();
                try
                {
                    // find and set new UpdateGUID
                    foreach (Information tInfo in lamp.Infos)
                    {
                        // Only the predefined UpdateGUID information gets a fresh GUID, and only
                        // the first match is changed. Any later UpdateGUID entries keep their old
                        // content.
                        if (tInfo.DialDefined == (int)StructureEnums.Bool.True && tInfo.InformationTypeID == (int)StructureEnums.InfoTypes.UpdateGUID)
                        {
                            // set new GUID
                            tInfo.Content = Guid.NewGuid().ToString(); // new Guid for the new lamp version!
                            break;
                        }
                    }
                    // Set LampGeometry 
                    result = lamp.ID; // use this if an error is thrown.
                    // Create new Node object.
                    dbReturn = CreateNewNode((int)StructureEnums.NodeTypes.LampNode, (int)StructureEnums.NodeSubTypes.LampNode, String.Empty, true);
                    if (dbReturn == -1)
                    {
                        throw new Exception();
                    }
                    lamp.ID = dbReturn;
                    // check: gibt es schon einen Link mit der geraden erzeugten LampNode als ChildID
                    if (!CheckLinkInDB((int)StructureEnums.TableNames.Root, StructureEnums.TableNames.Node, lamp.ID, StructureEnums.TableNames.Node, true))
                    {
                        CreateLink((int)StructureEnums.TableNames.Root, StructureEnums.TableNames.Node, lamp.ID, StructureEnums.TableNames.Node);
                    }

                    // LampTypeNode, if (ID > -1) then link it, the ID should be checked to avoid wrong values
                    if (lamp.LampTypeID != -1)
                    {
                        if (AssertNodeInDB(lamp.LampTypeID, (int)StructureEnums.NodeTypes.DesignCategorieNode, (int)StructureEnums.NodeSubTypes.DesignCategorie, false, true) != NodeResult.Success)
                        {
                            throw new ReferenceNotFoundException("LampTypeNode check failed!");
                        }
                        if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.LampTypeID, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.LampTypeID, StructureEnums.TableNames.Node);
                        }
                    }

                    // SpectrumRef, if (ID > -1) then link it that means to find and link it. if (SpectrumRef == null) or (ID == -1) save it before!. IDs should not be created in any case! Call GetNextFreeID!
                    if (lamp.SpectrumRef != null)
                    {
                        // get spectrum
                        Spectrum lSpectrum = GetSpectrum(lamp.SpectrumRef.ID, true);
                        if (lSpectrum.ID == -1)
                        {
                            // Spectrum not in DB. Save it if possible.
                            // Only native Spectrum can be saved
                            if ((lamp.SpectrumRef.ID != -1) && (!String.IsNullOrEmpty(lamp.SpectrumRef.Label)) && (lamp.SpectrumRef.Type == (int)StructureEnums.SpectrumTypes.Native) && (!String.IsNullOrEmpty(lamp.SpectrumRef.Content)))
                            {
                                if (!SaveSpectrum(lamp.SpectrumRef, true))
                                {
                                    throw new ReferenceNotFoundException("Spectrum could not be saved.");
                                }
                                else // construct save report and give feedback.
                                {
                                    DBAEventArgs feedback = new DBAEventArgs();
                                    feedback.MessageCode = (int)StructureEnums.DBAEventMessageCodes.DebugOnly;
                                    feedback.Message = "Spectrum saved during lamp creation!";
                                    feedback.MethodeName = "SaveLamp";
                                    feedback.ThrownException = null;
                                    OnOperationDebug(feedback);
                                }
                            }
                            else
                            {
                                throw new ReferenceNotFoundException("Spectrum not found.");
                            }
                        }
                        // link the spectrum to the node
                        if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, true))
                        {
                            CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.SpectrumRef.ID, StructureEnums.TableNames.Spectrum);
                        }
                    }

                    // Group List, any ID > -1, that means this, throw exception if invalid ID
                    foreach (Group tGroup in lamp.Groups)
                    {
                        if (tGroup.LinkOnly)
                        {
                            // only need to link it
                            if (!CheckLinkInDB(dbReturn, StructureEnums.TableNames.Node, tGroup.ID, StructureEnums.TableNames.Node, true))
                            {
                                CreateLink(dbReturn, StructureEnums.TableNames.Node, tGroup.ID, StructureEnums.TableNames.Node);
                            }
                        }
                        else
                        {
                            // Any group not marked LinkOnly aborts the whole save and rolls back,
                            // even when earlier groups were already linked.
                            throw new Exception("Groups should not be saved while lamp is saved. Groups should be linked");
                        }
                    }

                    // LampMFList, if lampMF is already in DB, link it, otherwise save it. for new created file set new ID.
                    if ((lamp.LampMFs != null) && (lamp.LampMFs.Count > 0))
                    {
                        foreach (LampMF tLampMF in lamp.LampMFs)
                        {
                            // The ID is overwritten with the database lookup. A LampMF that is not
                            // found in the database gets -1 here, whatever ID it carried before.
                            tLampMF.ID = CheckLampMFInDB(tLampMF, true); // check for validity
                            if (tLampMF.ID == -1)
                            {
                                // LampMF is new!
                                tLampMF.ID = GetNextFreeID("LampMF", true);
                                // If SaveLampMF returns false, the LampMF keeps its newly reserved
                                // ID but is never linked, and the save carries on without an
                                // error.
                                if (SaveLampMF(tLampMF))
                                {
                                    if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF, true))
                                    {
                                        CreateLink(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF);
                                    }
                                }
                            }
                            else
                            {
                                // LampMF is in DB already, link it
                                if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF, true))
                                {
                                    CreateLink(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF);
                                }
                            }
                        }
                    }

                    // File List [LampPhotometryFile, ReadMe], reset IDs so the files are saved as new and linked to node
                    foreach (File tFile in lamp.Files)
                    {
                        if (tFile != null)
                        {
                            // Setting the ID to -1 makes every file count as new, so the new lamp
                            // version stores its own copies of the files instead of sharing the
                            // old ones. Null entries are skipped here but are still passed to
                            // SaveFileList.
                            tFile.ID = -1;
                        }
                    }
                    SaveFileList(lamp.ID, lamp.Files, true);

                    // Information], 
                    foreach (Information tInfo in lamp.Infos)
                    {
                        int infoID = CheckInformationInDB(tInfo, true);
                        if (infoID == -1)
                        {
                            // new information
                            int nextInfoID = GetNextFreeID("Information", true);
                            // Both Information loops save a not-yet-stored item under a freshly
                            // taken ID before linking it. SaveInformation's return value is not
                            // checked, so the link is made either way.
                            tInfo.ID = nextInfoID;
                            SaveInformation(tInfo);
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.Information, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.Information);
                            }
                        }
                        else
                        {
                            // info is already in db, just link it
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.Information, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.Information);
                            }
                        }
                    }
                    // LanguageDependentInformation, if (ID == -1) create new ID save it and attach the type 
                    foreach (LanguageDependentInformation tInfo in lamp.LangDepInfos)
                    {
                        int infoID = CheckLanguageDependentInformationInDB(tInfo, true);
                        if (infoID == -1)
                        {
                            // new information
                            int nextInfoID = GetNextFreeID("LanguageDependentInfo", true);
                            tInfo.ID = nextInfoID;
                            SaveLanguageDependentInformation(tInfo);
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName);
                            }
                        }
                        else
                        {
                            // info is already in db, just link it
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName);
                            }
                        }
                    }

                    // LampData, get new ID, save data, link lampGeo - lampData
                    lamp.LampData.ID = GetNextFreeID("LampData", true); // no check occurs because this is the actual data
                    SaveLampData(lamp.LampData);
                    if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.LampData.ID, StructureEnums.TableNames.LampData, true))
                    {
                        CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.LampData.ID, StructureEnums.TableNames.LampData);
                    }
                    EndTransaction();
                    result = lamp.ID;
                }
                catch (Exception ex)
                {
                    DBAEventArgs e = new DBAEventArgs();
                    e.MessageCode = (int)StructureEnums.DBAEventMessageCodes.Error;
                    if (ex is ReferenceNotFoundException)
                    {
                        e.MessageCode = (int)StructureEnums.DBAEventMessageCodes.CorrectableError;
                    }
                    e.Message = ex.Message;
                    e.ThrownException = ex;
                    e.MethodeName = "SaveLamp";
                    OnOperationFailed(e);
                    RollBackTransaction();
                    // Puts back the ID the lamp had before the node was created, so a failed
                    // creation does not leave the lamp pointing at a node that was rolled back.
                    lamp.ID = result; // reset ID
                    // The caller only ever sees -1 on failure. The restored ID lives in lamp.ID,
                    // not in the return value.
                    result = -1;
                }
            }
            else
            {
                // update an existing node. changes may or may not be marked as a new node version!
                if (lamp.ID < 0)
                {
                    // This throws outside the transaction and the try block, so an invalid ID
                    // reaches the caller as an exception instead of a -1 return.
                    throw new Exception("Update failed: Invalid node id " + lamp.ID);
                }
                BeginTransaction();
                try
                {
                    // The result decides which repair runs: a node marked deleted is undeleted, a
                    // missing node is re-inserted under the same ID, and any other non-success
                    // result aborts.
                    NodeResult tempNodeResult = AssertNodeInDB(lamp.ID, (int)StructureEnums.NodeTypes.LampNode, (int)StructureEnums.NodeSubTypes.LampNode, true, true);
                    if (tempNodeResult == NodeResult.NodeMarkedDeleted)
                    {
                        // undelete node
                        if (!UndeleteLamp(lamp.ID, true))
                        {
                            throw new Exception("LampNode is marked deleted, undelete failed!");
                        }
                    }
                    else if (tempNodeResult == NodeResult.NodeNotFound)
                    {
                        // recreate the node!
                        string sqlString = "INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID) VALUES ([LampID:], [NodeTypeID:], [NodeSubTypeID:])";
                        OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        OleDatabaseCommandParameter lampIDParam = new OleDatabaseCommandParameter("LampID", OleDbType.Integer, lamp.ID);
                        OleDatabaseCommandParameter nodeTypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.LampNode);
                        OleDatabaseCommandParameter nodeSubTypeIDParam = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.LampNode);
                        parameters.Add(lampIDParam);
                        parameters.Add(nodeTypeIDParam);
                        parameters.Add(nodeSubTypeIDParam);
                        // Exactly one inserted row counts as success. Any other row count rolls
                        // back the whole update.
                        if (ExecuteDBNonQuery(sqlString, parameters, true) != 1)
                        {
                            throw new Exception();
                        }
                        else
                        {
                            DBAEventArgs dbaEvent = new DBAEventArgs();
                            dbaEvent.MessageCode = (int)StructureEnums.DBAEventMessageCodes.DebugOnly;
                            dbaEvent.Message = "LampNode recreated";
                            dbaEvent.MethodeName = "SaveLamp";
                            dbaEvent.ThrownException = null;
                            OnOperationDebug(dbaEvent);
                        }
                    }
                    else if (tempNodeResult != NodeResult.Success)
                    {
                        throw new ReferenceNotFoundException("Lamp node check failed!");
                    }

                    // SpectrumRef, if (ID > -1) then link it that means to find and link it. if (SpectrumRef == null) or (ID == -1) save it before!. IDs should not be created in any case! Call GetNextFreeID!
                    DeleteLinkByChildType(lamp.ID, (int)StructureEnums.TableNames.Spectrum, true);
                    if (lamp.SpectrumRef != null)
                    {
                        // get spectrum
                        Spectrum lSpectrum = GetSpectrum(lamp.SpectrumRef.ID, true);
                        if (lSpectrum.ID == -1) // NOT in DB
                        {
                            // Spectrum not in DB. Save it if possible.
                            // Only native Spectrum can be saved
                            if ((lamp.SpectrumRef.ID != -1) && (!String.IsNullOrEmpty(lamp.SpectrumRef.Label)) && (lamp.SpectrumRef.Type == (int)StructureEnums.SpectrumTypes.Native) && (!String.IsNullOrEmpty(lamp.SpectrumRef.Content)))
                            {
                                if (!SaveSpectrum(lamp.SpectrumRef, true))
                                {
                                    throw new ReferenceNotFoundException("Spectrum could not be saved.");
                                }
                                else // construct save report and give feedback.
                                {
                                    DBAEventArgs feedback = new DBAEventArgs();
                                    feedback.MessageCode = (int)StructureEnums.DBAEventMessageCodes.DebugOnly;
                                    feedback.Message = "Spectrum saved during lamp creation!";
                                    feedback.MethodeName = "SaveLamp";
                                    feedback.ThrownException = null;
                                    OnOperationDebug(feedback);
                                }
                            }
                            else
                            {
                                throw new ReferenceNotFoundException("Spectrum not found.");
                            }
                        }
                        // link the spectrum to the node
                        if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.SpectrumRef.ID, StructureEnums.TableNames.Spectrum, true))
                        {
                            CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.SpectrumRef.ID, StructureEnums.TableNames.Spectrum);
                        }
                    }

                    // LampMFList, if lampMF is already in DB, link it, otherwise save it. for new created file set new ID. delete all first!
                    DeleteLinkByChildType(lamp.ID, (int)StructureEnums.TableNames.LampMF, true);
                    if ((lamp.LampMFs != null) && (lamp.LampMFs.Count > 0))
                    {
                        foreach (LampMF tLampMF in lamp.LampMFs)
                        {
                            tLampMF.ID = CheckLampMFInDB(tLampMF, true); // check for validity
                            if (tLampMF.ID == -1)
                            {
                                // LampMF is new!
                                tLampMF.ID = GetNextFreeID("LampMF", true);
                                if (SaveLampMF(tLampMF))
                                {
                                    if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF, true))
                                    {
                                        CreateLink(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF);
                                    }
                                }
                            }
                            else
                            {
                                // LampMF is in DB already, link it
                                if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF, true))
                                {
                                    CreateLink(lamp.ID, StructureEnums.TableNames.Node, tLampMF.ID, StructureEnums.TableNames.LampMF);
                                }
                            }
                        }
                    }

                    // LampTypeNode, if (ID > -1) then link it, the ID should be checked to avoid wrong values
                    DeleteNodeLinkByChildNodeType(lamp.ID, (int)StructureEnums.NodeTypes.DesignCategorieNode, (int)StructureEnums.NodeSubTypes.DesignCategorie, true); // alway delete old!
                    if (lamp.LampTypeID != -1)
                    {
                        if (AssertNodeInDB(lamp.LampTypeID, (int)StructureEnums.NodeTypes.DesignCategorieNode, (int)StructureEnums.NodeSubTypes.DesignCategorie, false, true) != NodeResult.Success)
                        {
                            throw new ReferenceNotFoundException("LampTypeNode check failed!");
                        }
                        if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.LampTypeID, StructureEnums.TableNames.Node, true))
                        {
                            CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.LampTypeID, StructureEnums.TableNames.Node);
                        }
                    }

                    // File List [LampPhotometryFile, ReadMe], save it and link to node
                    SaveFileList(lamp.ID, lamp.Files, true);

                    // Information, delete all infoLinks and create new informations
                    DeleteAllInfoLinks(lamp.ID, true); // delete all infoLinks to be save and as new as possible!
                    foreach (Information tInfo in lamp.Infos)
                    {
                        int infoID = CheckInformationInDB(tInfo, true);
                        if (infoID == -1)
                        {
                            // new information
                            int nextInfoID = GetNextFreeID("Information", true);
                            tInfo.ID = nextInfoID;
                            SaveInformation(tInfo);
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.Information, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.Information);
                            }
                        }
                        else
                        {
                            // info is already in db, just link it
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.Information, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.Information);
                            }
                        }
                    }

                    // LanguageDependentInformation, delete all links, then if (ID == -1) create new ID save it and attach the type 
                    DeleteAllLangDepInfoLinks(lamp.ID, true);
                    foreach (LanguageDependentInformation tInfo in lamp.LangDepInfos)
                    {
                        int infoID = CheckLanguageDependentInformationInDB(tInfo, true);
                        if (infoID == -1)
                        {
                            // new information
                            int nextInfoID = GetNextFreeID("LanguageDependentInfo", true);
                            tInfo.ID = nextInfoID;
                            SaveLanguageDependentInformation(tInfo);
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, tInfo.ID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName);
                            }
                        }
                        else
                        {
                            // info is already in db, just link it
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, infoID, StructureEnums.TableNames.LanguageDependentInfo, tInfo.TypeName);
                            }
                        }
                    }

                    // Group List, any ID > -1, that means this, throw exception if invalid ID !!!!, then Link it
                    DeleteAllGroupLinks(lamp.ID, true);
                    foreach (Group tGroup in lamp.Groups)
                    {
                        if (tGroup.LinkOnly)
                        {
                            // only need to link it
                            if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, tGroup.ID, StructureEnums.TableNames.Node, true))
                            {
                                CreateLink(lamp.ID, StructureEnums.TableNames.Node, tGroup.ID, StructureEnums.TableNames.Node);
                            }
                        }
                        else
                        {
                            throw new Exception("Groups should not be saved while lamp is saved. Groups should be linked");
                        }
                    }

                    // LampData, create the lamp relavant link after objects are really saved
                    int tempLDataID = lamp.LampData.ID;
                    // Dereferences lamp.LampData, so a null LampData throws here and rolls back
                    // the update. The null test below never sees null.
                    if (!UpdateLampData(lamp.LampData))
                    {
                        if ((lamp.LampData != null) && (lamp.LampData.ID != -1))
                        {
                            // Even when this save succeeds, the exception below is still thrown
                            // and the transaction is rolled back, so the save has no lasting
                            // effect.
                            SaveLampData(lamp.LampData);
                        }
                        throw new ReferenceNotFoundException("LampData not found!");
                    }
                    if (lamp.LampData.ID != tempLDataID)
                    {
                        // delete old link
                        DeleteLink(lamp.ID, StructureEnums.TableNames.Node, tempLDataID, StructureEnums.TableNames.LampData, true);
                    }
                    // Checking first keeps the link unique when the LampData ID did not change.
                    if (!CheckLinkInDB(lamp.ID, StructureEnums.TableNames.Node, lamp.LampData.ID, StructureEnums.TableNames.LampData, true))
                    {
                        CreateLink(lamp.ID, StructureEnums.TableNames.Node, lamp.LampData.ID, StructureEnums.TableNames.LampData);
                    }
                    EndTransaction();
                    result = lamp.ID;
                }
                catch (Exception ex)
                {
                    DBAEventArgs e = new DBAEventArgs();
                    e.MessageCode = (int)StructureEnums.DBAEventMessageCodes.Error;
                    if (ex is ReferenceNotFoundException)
                    {
                        e.MessageCode = (int)StructureEnums.DBAEventMessageCodes.CorrectableError;
                    }
                    e.Message = ex.Message;
                    e.ThrownException = ex;
                    e.MethodeName = "SaveLamp";
                    OnOperationFailed(e);
                    RollBackTransaction();
                    result = -1;
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes the node with the specified ID from the database.
        /// </summary>
        /// <param name="nodeID">ID of the node to be deleted.</param>
        /// <param name="transaction"></param>
        public void DeleteNode(int nodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> delParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter iDParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, nodeID);
            delParameters.Add(iDParam);
            // Removes only the Node row. Its links have to be deleted separately beforehand, as
            // CleanUpDatabase does.
            ExecuteDBNonQuery("DELETE FROM Node WHERE ID=[ID:]", delParameters, transaction);
        }

        /// <summary>
        /// Cleans up the database. This methode deletes all orphan node objects fom Database! This is a cascade operation, so also children node
        /// objects will be deleted. 
        /// </summary>
        /// <returns>Returns the amount of Node objects deleted.</returns>
        public int CleanUpDatabase(bool transaction)
        {
            int result = 0;
            bool done = false;
            // The check is repeated after every pass because deleting a node can make its child
            // nodes unused. For example, if removing node 10 leaves its only child, node 11,
            // unlinked, the next pass deletes 11 and the one after that finds nothing.
            while (!done)
            {
                CheckInfo tempCInfo = CheckUnusedNodes(null, transaction);
                // Assumes AdditionalInfo is always a List<int>. A null value here would throw.
                if (((List<int>)tempCInfo.AdditionalInfo).Count == 0)
                {
                    done = true;
                }
                else
                {
                    foreach (int tNodeID in (List<int>)tempCInfo.AdditionalInfo)
                    {
                        // All link kinds are removed before the node itself, so no link row is
                        // left pointing at a deleted node.
                        DeleteAllNodeLinks(tNodeID, transaction);
                        DeleteAllInfoLinks(tNodeID, transaction);
                        DeleteAllLangDepInfoLinks(tNodeID, transaction);
                        DeleteLinks(tNodeID, transaction);
                        DeleteNode(tNodeID, transaction);
                        // Counts nodes across every pass. For example, 3 nodes in the first pass
                        // and 2 in the second return 5.
                        result++;
                    }
                }
            }
            // Articles are cleaned only after the nodes, because removing nodes can remove the
            // links that kept an article in use.
            CleanUpArticleInfos(transaction);
            return result;
        }

        /// <summary>
        /// Deletes unused articles in the current database.
        /// </summary>
        /// <returns>Amount of articles deleted.</returns>
        public int CleanUpArticleInfos(bool transaction)
        {
            // A left join filtered on a null ChildID returns the articles that no link refers to.
            // The table ID is part of the join condition so that links to other tables with the
            // same numeric ID do not count.
            string sqlSelect = "SELECT Article.ID\r\n            FROM Article LEFT JOIN Link ON (Article.ID = Link.ChildID AND Link.ChildTableNameID=[TableNameID:]) \r\n            WHERE Link.ChildID Is Null";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters1 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();            
            OleDatabaseCommandParameter tableNameIDParam1 = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.Article);
            parameters1.Add(tableNameIDParam1);
            DataTable tempTable = ExecuteDBQuery(sqlSelect, parameters1, transaction);
            int rowCount = tempTable.Rows.Count;
            List<int> articleIDs = new List<int>();
            for (int row = 0; row < rowCount; row++)
            {
                int currentID = Convert.ToInt32(tempTable.Rows[row]["ID"]);
                articleIDs.Add(currentID);
            }
            int result = 0;
            if(articleIDs.Count > 0)
            {
                string tIDs = string.Empty;
                foreach (int tID in articleIDs)
                {
                    // Builds an ID list such as "4,7,9". The values come from integer conversion,
                    // so only digits and commas end up in the statement.
                    tIDs = tIDs + tID + ",";                    
                }
                tIDs = tIDs.TrimEnd(',');
                sqlSelect = "DELETE * FROM Article WHERE Article.ID in (" + tIDs + ")";
                // The DELETE runs only when at least one orphaned article was found, which avoids
                // an empty IN () list. Zero orphans returns 0.
                result = ExecuteDBNonQuery(sqlSelect, null, transaction);
            }
            return result;
        }

        /// <summary>
        /// Deletes unused LampMF objects, LanguageDependentInformation and Information objects from the database.
        /// </summary>
        public void CleanUpUnusedInfos(bool transaction)
        {
            // Information
            CheckInfo tempCInfoInformation = CheckInformationOrphans(transaction);
            List<int> AddInfoInformation = (List<int>)tempCInfoInformation.AdditionalInfo;
            // The orphan checks return a null list when the connection is not open. In that case
            // the matching delete is skipped.
            if (AddInfoInformation != null)
            {
                DeleteInformation(AddInfoInformation, transaction);
            }
            // LanguageDependentInformation
            CheckInfo tempCInfoLDInformation = CheckLangDepInfoOrphans(transaction);
            List<int> AddInfoLDInformation = (List<int>)tempCInfoLDInformation.AdditionalInfo;
            if (AddInfoLDInformation != null)
            {
                DeleteLangDepInformation(AddInfoLDInformation, transaction);
            }
            // LampMFs
            CheckInfo tempCInfoLampMFs = CheckLampMFOrphans(transaction);
            List<int> AddInfoLampMFs = (List<int>)tempCInfoLampMFs.AdditionalInfo;
            if (AddInfoLampMFs != null)
            {
                DeleteLampMF(AddInfoLampMFs, transaction);
            }
            // GeometriyHeight and light emitting objects
            CheckInfo tempCInfoGeoHeightLEO = CheckGeoHeightLEOOrphans(transaction);
            List<int> AddInfoGeoHeightLEO = (List<int>)tempCInfoGeoHeightLEO.AdditionalInfo;
            if (AddInfoGeoHeightLEO != null)
            {
                DeleteGeometryHeightLEO(AddInfoGeoHeightLEO, transaction);
            }
        }

        /// <summary>
        /// This methode imports nealy all enums used and saves the strings in database. On database installation, call it once for disposition
        /// of all strings and enum objects used! Respectively Id's.
        /// </summary>
        /// <returns>True on success and false on error.</returns>
        public bool ImportEnums()
        {
            bool result = true;
            // Every import is attempted even after one fails, because &= does not short-circuit.
            // Each import runs in its own transaction, so a failure rolls back only that one
            // table.
            result &= ImportTableNames();
            result &= ImportEnum(Enum.GetValues(typeof(StructureEnums.NodeTypes)), "NodeType");
            result &= ImportEnum(Enum.GetValues(typeof(StructureEnums.NodeSubTypes)), "NodeSubType");
            result &= ImportEnum(Enum.GetValues(typeof(StructureEnums.LanguageDependentInfoTypes)), "LanguageDependentInfoType", true);
            result &= ImportEnum(Enum.GetValues(typeof(StructureEnums.InfoTypes)), "InformationType", true);
            return result;
        }

        /// <summary>
        /// Imports all table names into the database.
        /// </summary>
        /// <returns>True on success and false on error.</returns>
        private bool ImportTableNames()
        {
            bool result = true;
            string sqlStr;
            try
            {
                BeginTransaction();
                // clear table first
                ExecuteDBNonQuery("DELETE FROM TableName", null, true);
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters; 
                foreach (StructureEnums.TableNames tableName in Enum.GetValues(typeof(StructureEnums.TableNames)))
                {
                    sqlStr = "INSERT INTO TableName ([ID], [Content], [PrimaryKeyName]) VALUES ([ID:], [Content:], [PrimaryKeyName:])";
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    // These parameter names include the brackets, unlike the other imports. That
                    // is kept as written here.
                    parameters.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, (int)tableName));
                    parameters.Add(new OleDatabaseCommandParameter("[Content:]", OleDbType.VarWChar, tableName.ToString()));
                    parameters.Add(new OleDatabaseCommandParameter("[PrimaryKeyName:]", OleDbType.VarWChar, String.Empty));
                    ExecuteDBNonQuery(sqlStr, parameters, true);
                }
            }
            catch
            {
                result = false;
            }
            // The commit or rollback happens after the try block. An exception from
            // BeginTransaction itself would also reach the rollback branch.
            if (result)
            {
                EndTransaction();
            }
            else
            {
                RollBackTransaction();
            }
            return result;
        }

        /// <summary>
        /// Imports a specified enum object to Database.
        /// </summary>
        /// <param name="enumValues">Enum array to import.</param>
        /// <param name="tableName">Name of the destination table for the enum object.</param>
        /// <returns>False on any exception, if enum object could not be imported.</returns>
        private bool ImportEnum(Array enumValues, string tableName)
        {
            // The table name is formatted into the SQL text, so it has to come from code and not
            // from outside input.
            const string SQL_SELECT = "DELETE FROM [{0}]";
            string sqlSelect = string.Format(SQL_SELECT, tableName);
            const string SQL_INSERT = "INSERT INTO [{0}] (ID, [Label]) VALUES ([ID:], [Label:])";
            string sqlInsert = string.Format(SQL_INSERT, tableName);
            bool result = true;
            // The delete and all inserts share one transaction, so a failed insert rolls back the
            // delete as well and the table keeps its previous contents.
            BeginTransaction();
            try
            {
                // Clear table before import
                ExecuteDBNonQuery(sqlSelect, null, true);
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters;
                foreach (Object j in enumValues)
                {
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameters.Add(new OleDatabaseCommandParameter("ID:", OleDbType.Integer, (int)j));
                    parameters.Add(new OleDatabaseCommandParameter("Label:", OleDbType.VarWChar, j.ToString()));
                    ExecuteDBNonQuery(sqlInsert, parameters, true);
                }
            }
            catch
            {
                result = false;
            }
            if (result)
            {
                EndTransaction();
            }
            else
            {
                RollBackTransaction();
            }
            return result;
        }

        /// <summary>
        /// Imports a specified enum object to Database.
        /// </summary>
        /// <param name="enumValues">Enum array to import.</param>
        /// <param name="tableName">Name of the destination table for the enum object.</param>
        /// <param name="dialDefined">specifies if an enum is predefined. 0/false=User defined value; 1/true=predefined value</param>
        /// <returns>False on any exception, if enum object could not be imported.</returns>
        private bool ImportEnum(Array enumValues, string tableName, bool dialDefined)
        {
            const string SQL_SELECT = "DELETE FROM [{0}]";
            string sqlSelect = string.Format(SQL_SELECT, tableName);
            const string SQL_INSERT = "INSERT INTO [{0}] (ID, [Label], [DialDefined]) VALUES ([ID:], [Label:], [DialDefined:])";
            string sqlInsert = string.Format(SQL_INSERT, tableName);
            bool result = true;
            BeginTransaction();
            try
            {
                // Clear table before import
                ExecuteDBNonQuery(sqlSelect, null, true);
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters;
                foreach (Object j in enumValues)
                {
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameters.Add(new OleDatabaseCommandParameter("ID:", OleDbType.Integer, (int)j));
                    parameters.Add(new OleDatabaseCommandParameter("Label:", OleDbType.VarWChar, j.ToString()));
                    // The same DialDefined flag is written for every enum value in the table.
                    parameters.Add(new OleDatabaseCommandParameter("DialDefined:", OleDbType.Integer, dialDefined ? 1 : 0));
                    ExecuteDBNonQuery(sqlInsert, parameters, true);
                }
            }
            catch
            {
                result = false;
            }
            if (result)
            {
                EndTransaction();
            }
            else
            {
                RollBackTransaction();
            }
            return result;
        }

        /// <summary>
        /// Deletes all relavant links by parentID. CAREFULL! USE IT WITH CARE! Links might be needed for other nodes!
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="transaction"></param>
        public void DeleteLinks(int parentID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
            parameters.Add(nodeIDParam);
            // This removes every Link row with this parent, no matter which child table the link
            // points to.
            ExecuteDBNonQuery("DELETE FROM Link WHERE ParentID=[ID:]", parameters, transaction);
        }

        /// <summary>
        /// Deletes all NodeLinks of the specified node.
        /// </summary>
        /// <param name="parentID">ID of the parent node.</param>
        public void DeleteAllNodeLinks(int parentID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, parentID);
            parameters.Add(nodeIDParam);
            ExecuteDBNonQuery("DELETE FROM NodeLink WHERE ParentID=[ID:]", parameters, transaction);
        }

        /// <summary>
        /// Deletes all group links of a particular Node. Only links, no information!
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="transaction"></param>
        public void DeleteAllGroupLinks(int parentID, bool transaction)
        {
            // Only the node type is passed here, unlike the call in SaveLamp, which also passes a
            // subtype.
            DeleteNodeLinkByChildNodeType(parentID, (int)StructureEnums.NodeTypes.GroupNode, transaction);
        }

        /// <summary>
        /// Deletes all DesignCategorie links of a particular node. Only links, no information!
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="transaction"></param>
        public void DeleteAllDesignCategorieLinks(int parentID, bool transaction)
        {
            DeleteNodeLinkByChildNodeType(parentID, (int)StructureEnums.NodeTypes.DesignCategorieNode, transaction);
        }

        /// <summary>
        /// Determines if a lamp geometry node has a LampPhotometry file linked.
        /// </summary>
        /// <param name="lampNodeID">ID of the lamp geometry node.</param>
        /// <param name="transaction">Specifies if the current methode is encapsulated in a database transaction loop.</param>
        /// <returns>ID of the LampPhotometry file.</returns>
        public int GetLampPhotometryFileNodeID(int lampNodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter lampNodeIDParam = new OleDatabaseCommandParameter("LampNodeID", OleDbType.Integer, lampNodeID);
            OleDatabaseCommandParameter nodeTypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.FileNode);
            OleDatabaseCommandParameter nodeSubTypeIDParam = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.LampPhotometry);
            parameters.Add(lampNodeIDParam);
            parameters.Add(nodeTypeIDParam);
            parameters.Add(nodeSubTypeIDParam);
            DataTable tempTable = ExecuteDBQuery(@"SELECT FileNode.ID AS FileNodeID
            FROM (Node INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID) INNER JOIN Node AS FileNode ON NodeLink.ChildID = FileNode.ID
            WHERE (((Node.ID)=[LampNodeID:]) AND ((FileNode.NodeTypeID)=[NodeTypeID:]) AND ((FileNode.NodeSubTypeID)=[NodeSubTypeID:]))", parameters, transaction);
            if (tempTable.Rows.Count > 0)
            {
                // When several photometry files are linked, only the first row is used, and
                // database row order is not guaranteed. -1 means no file is linked.
                return Convert.ToInt32(tempTable.Rows[0]["FileNodeID"]);
            }
            return -1;
        }

        /// <summary>
        /// Checks for lang dep info orphans, that means language dependant informations that are 
        /// unlinked.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public CheckInfo CheckLangDepInfoOrphans(bool transaction)
        {
            CheckInfo result = new CheckInfo();
            // A closed connection yields Result false with AdditionalInfo left unset.
            // CleanUpUnusedInfos relies on that null to skip the delete.
            if (_dbi.State == ConnectionState.Open)
            {
                // DISTINCT is not needed for the left-join null filter itself, because an
                // unmatched row appears only once.
                DataTable tempTable = ExecuteDBQuery(@"SELECT DISTINCT LanguageDependentInfo.ID
                FROM LanguageDependentInfo LEFT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID
                WHERE (((LanguageDependentInfoLink.ChildID) Is Null));", null, transaction);
                int rowCount = tempTable.Rows.Count;
                List<int> idList = new List<int>();
                if (rowCount > 0)
                {
                    for (int i = 0; i < rowCount; i++)
                    {
                        int tempID = Convert.ToInt32(tempTable.Rows[i]["ID"]);
                        idList.Add(tempID);
                    }
                }
                // Result true means no orphans were found. An empty list is still provided so that
                // callers can cast and iterate without a null check.
                if (rowCount == 0)
                {
                    result.Result = true;
                    result.AdditionalInfo = idList;
                }
                else
                {
                    result.Message = "Some language dependent information are unlinked!";
                    result.Result = false;
                    result.AdditionalInfo = idList;
                }
            }
            else
            {
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Checks for information orphans, that means informations that are 
        /// unlinked.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public CheckInfo CheckInformationOrphans(bool transaction)
        {
            CheckInfo result = new CheckInfo();
            if (_dbi.State == ConnectionState.Open)
            {

                // Returns Information rows that no InformationLink refers to. The whole link table
                // is checked, regardless of the parent.
                DataTable tempTable = ExecuteDBQuery(@"SELECT Information.ID AS ID
                FROM Information LEFT JOIN InformationLink ON Information.ID = InformationLink.ChildID
                WHERE (((InformationLink.ChildID) Is Null));", null, transaction);
                int rowCount = tempTable.Rows.Count;
                List<int> idList = new List<int>();
                if (rowCount > 0)
                {
                    for (int i = 0; i < rowCount; i++)
                    {
                        int tempID = Convert.ToInt32(tempTable.Rows[i]["ID"]);
                        idList.Add(tempID);
                    }
                }
                if (rowCount == 0)
                {
                    result.Result = true;
                    result.AdditionalInfo = idList;
                }
                else
                {
                    result.Message = "Not all information are linked.!";
                    result.Result = false;
                    result.AdditionalInfo = idList;
                }
            }
            else
            {
                result.Result = false;
            }
            return result;
        }
    }
}
