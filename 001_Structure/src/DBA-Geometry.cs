/*
 * Saves three kinds of geometry container node (combi, combi-optional and optional), each stored
 * as a node with its children linked to it. The methods call one another recursively. A combi
 * saves its combi-optionals, nested combis, optionals and geometries; a combi-optional saves
 * nested combis; an optional saves geometries. Each child is saved before the parent links to the
 * ID it returns. An ID of -1 means create a node of that type and write the ID back; any other ID
 * means update, which clears the node's links before relinking. The transaction flag is passed
 * unchanged down the whole tree.
 */
using Structure;
using StructureEnums;

namespace Structure
{
    partial class DBA
    {
        #region GeometryCombi

        /// <summary>
        /// Stores a combi-geometry in the database. If another combi-geometry is part of it - due to the recursive nature of the combi-geometry
        /// they have to be stores separatly. That will be done by the DataAccess.
        /// </summary>
        /// <param name="geoCombi">The combi-geometry that should stored.</param>
        /// <param name="transaction">If a transaction should be started, than true else false.</param>
        /// <returns>ID of the saved node.</returns>
        public int SaveGeometryCombi(GeometryCombi geoCombi, bool transaction)
        {
            // A new combi gets a node of type Combi, and its ID is stored on the object at once.
            // If the same object appears again later in the tree, that second call therefore takes
            // the update branch instead of creating another node.
            if (geoCombi.ID == -1)
            {
                //Save new
                int nodeID = CreateNewNode((int)StructureEnums.NodeType.Combi, 0, string.Empty, transaction);
                geoCombi.ID = nodeID;

                //Delete Links
                DeleteAllNodeLinks(geoCombi.ID, transaction);

                //Save Informations
                SaveInformationList(geoCombi, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoCombi, transaction);

                //Save Modifications if they exist
                int nextFreeId0 = -1;
                int nextFreeId1 = -1;
                int nextFreeId2 = -1;
                // Each slot holds the ID returned by SaveGeometryModification, or stays -1 when
                // that axis has no modification. ModX, ModY and ModZ are saved with the X-, Y- and
                // Z-dependent modification types, so the axis is recorded in the stored type while
                // all three links look alike.
                if (geoCombi.ModX != null)
                    nextFreeId0 = SaveGeometryModification(geoCombi.ModX, (int)StructureEnums.ModificationType.XDepending, transaction);
                if (geoCombi.ModY != null)
                    nextFreeId1 = SaveGeometryModification(geoCombi.ModY, (int)StructureEnums.ModificationType.YDepending, transaction);
                if (geoCombi.ModZ != null)
                    nextFreeId2 = SaveGeometryModification(geoCombi.ModZ, (int)StructureEnums.ModificationType.ZDepending, transaction);

                //Create Modification-Links
                if (nextFreeId0 != -1)
                {
                    // Only a saved slot gets a link. For example, with ModX and ModZ set and ModY
                    // null, two GeometryModification links are created and the ModY block does
                    // nothing.
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId0, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId0, StructureEnums.TableNames.GeometryModification);
                    }
                }

                if (nextFreeId1 != -1)
                {
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId1, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId1, StructureEnums.TableNames.GeometryModification);
                    }
                }

                if (nextFreeId2 != -1)
                {
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId2, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId2, StructureEnums.TableNames.GeometryModification);
                    }
                }

                //Create Child-Links for Geometry-Combi-Optionals
                foreach (GeometryCombiOptional geoCombiOpt in geoCombi.GeometryCombiOptionals)
                {
                    // The child is saved first, so a new child has its ID before the link is made.
                    // The CheckLinkInDB guard keeps a child listed twice from being linked twice.
                    int childID = SaveGeometryCombiOptional(geoCombiOpt, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Links for Geometry-Combis
                foreach (GeometryCombi geoCombiChild in geoCombi.GeometryCombis)
                {
                    // A nested combi runs this same method, so its whole subtree is stored before
                    // this parent links to it.
                    int childID = SaveGeometryCombi(geoCombiChild, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Links for Geometry-Optionals.
                foreach (GeometryOptional geoOpt in geoCombi.GeometryOptionals)
                {
                    int childID = SaveGeometryOptional(geoOpt, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Link for Geometries, if they are part of combi-geometry, and store them.
                foreach (Geometry geo in geoCombi.Geometries)
                {
                    int childID;
                    // A LinkOnly geometry is not saved; its existing ID is linked as it is.
                    if (!geo.LinkOnly)
                        childID = SaveGeometry(geo, transaction);
                    else
                        childID = geo.ID;

                    // An ID of -1, as on a LinkOnly geometry that was never stored, gets no link
                    // here. Other IDs are linked once, guarded by CheckLinkInDB.
                    if (childID != -1)
                    {
                        if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                        {
                            CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                        }
                    }
                }

                //store files
                foreach (Structure.File file in geoCombi.Files)
                {
                    // The file ID is reset to -1, the marker the save methods here treat as new,
                    // before SaveFile is called. The returned ID is then linked as a child of the
                    // combi node.
                    file.ID = -1;
                    int childID = SaveFile(file, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                // Returns the new node ID. The same value is now in geoCombi.ID, which is what a
                // recursive caller links to.
                return nodeID;
            }
            else
            {
                //Update
                int nodeID = geoCombi.ID;

                //Delete Informations-Links
                DeleteAllInfoLinks(geoCombi.ID, transaction);
                // In the update branch, information and language-dependent links are removed
                // before the lists below are saved again, so the saved lists replace the old ones.
                DeleteAllLangDepInfoLinks(geoCombi.ID, transaction);

                //Save Informations
                SaveInformationList(geoCombi, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoCombi, transaction);


                // Link removal comes before the modifications and children below are saved and
                // relinked. Every CheckLinkInDB check there therefore tests the links left after
                // this removal.
                DeleteAllNodeLinks(geoCombi.ID, transaction);

                //------------------------------------------------------------------
                //Build relations for geometry combi                    
                //remove lastly made relations for updates
                DeleteLinkByChildType(geoCombi.ID, (int)StructureEnums.TableNames.GeometryModification, transaction);

                //Save Modifications if they exist
                int nextFreeId0 = -1;
                int nextFreeId1 = -1;
                int nextFreeId2 = -1;
                // Same slot scheme as for a new combi. Each modification is saved again from the
                // object, and the ID it returns replaces -1 before linking.
                if (geoCombi.ModX != null)
                    nextFreeId0 = SaveGeometryModification(geoCombi.ModX, (int)StructureEnums.ModificationType.XDepending, transaction);
                if (geoCombi.ModY != null)
                    nextFreeId1 = SaveGeometryModification(geoCombi.ModY, (int)StructureEnums.ModificationType.YDepending, transaction);
                if (geoCombi.ModZ != null)
                    nextFreeId2 = SaveGeometryModification(geoCombi.ModZ, (int)StructureEnums.ModificationType.ZDepending, transaction);

                //Create Modification-Links
                if (nextFreeId0 != -1)
                {
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId0, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId0, StructureEnums.TableNames.GeometryModification);
                    }
                }

                if (nextFreeId1 != -1)
                {
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId1, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId1, StructureEnums.TableNames.GeometryModification);
                    }
                }

                if (nextFreeId2 != -1)
                {
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, nextFreeId2, StructureEnums.TableNames.GeometryModification, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, nextFreeId2, StructureEnums.TableNames.GeometryModification);
                    }
                }

                //Create Child-Links for Geometry-Combi-Optionals
                foreach (GeometryCombiOptional geoCombiOpt in geoCombi.GeometryCombiOptionals)
                {
                    int childID = SaveGeometryCombiOptional(geoCombiOpt, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Links for Geometry-Combis
                foreach (GeometryCombi geoCombiChild in geoCombi.GeometryCombis)
                {
                    // Nested combis recurse into SaveGeometryCombi. A child that already has an ID
                    // takes the update branch and rebuilds its own links in turn.
                    int childID = SaveGeometryCombi(geoCombiChild, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Links for Geometry-Optionals
                foreach (GeometryOptional geoOpt in geoCombi.GeometryOptionals)
                {
                    int childID = SaveGeometryOptional(geoOpt, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //Create Child-Link for Geometries, if they are part of combi-geometry, and store them.
                foreach (Geometry geo in geoCombi.Geometries)
                {
                    int childID;
                    if (!geo.LinkOnly)
                        childID = SaveGeometry(geo, transaction);
                    else
                        childID = geo.ID;

                    // Same -1 filter as in the new branch. After this loop the update branch hands
                    // the files to SaveFileList as a whole, where the new branch resets and saves
                    // each file one by one.
                    if (childID != -1)
                    {
                        if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                        {
                            CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                        }
                    }
                }

                //store files
                SaveFileList(geoCombi.ID, geoCombi.Files, transaction);

                //------------------------------------------------------------------


                return geoCombi.ID;
            }
        }

        #endregion GeometryCombi

        #region GeometryCombiOptional

        /// <summary>
        /// Stores a combi-optional-geometry in the database. If another combi-geometry is part of it - due to the recursive nature of the combi-geometry
        /// they have to be stores separatly. That will be done by the DataAccess.
        /// </summary>
        /// <param name="geoCombiOpt">The combi-optional-geometry that should stored.</param>
        /// <param name="transaction">If a transaction should be started, than true else false.</param>
        /// <returns>ID of the saved node.</returns>
        public int SaveGeometryCombiOptional(GeometryCombiOptional geoCombiOpt, bool transaction)
        {
            // A new combi-optional gets a CombiOptional node. It holds only nested combis and
            // files: no modifications, optionals or plain geometries.
            if (geoCombiOpt.ID == -1)
            {
                //Save new
                int nodeID = CreateNewNode((int)StructureEnums.NodeType.CombiOptional, 0, string.Empty, transaction);
                geoCombiOpt.ID = nodeID;

                //Delete Links
                DeleteAllNodeLinks(geoCombiOpt.ID, transaction);

                //Save Informations
                SaveInformationList(geoCombiOpt, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoCombiOpt, transaction);

                //Create Child-Links for Geometry-Combis
                foreach (GeometryCombi geoCombiChild in geoCombiOpt.GeometryCombis)
                {
                    // The recursion runs both ways: SaveGeometryCombi calls this method for its
                    // combi-optionals, and this method calls SaveGeometryCombi for its nested
                    // combis.
                    int childID = SaveGeometryCombi(geoCombiChild, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //store files
                foreach (Structure.File file in geoCombiOpt.Files)
                {
                    // As in the combi saver's new branch, each file is reset to -1 and saved
                    // before it is linked. Here the update branch below does the same per-file
                    // save instead of using SaveFileList.
                    file.ID = -1;
                    int childID = SaveFile(file, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                return nodeID;
            }
            else
            {
                //Update
                int nodeID = geoCombiOpt.ID;

                // The update branch differs from creation only in skipping CreateNewNode. Links
                // are cleared, and every nested combi and file is saved and relinked as in the new
                // branch.
                DeleteAllNodeLinks(geoCombiOpt.ID, transaction);

                //Save Informations
                SaveInformationList(geoCombiOpt, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoCombiOpt, transaction);

                //Create Child-Links for Geometry-Combis
                foreach (GeometryCombi geoCombiChild in geoCombiOpt.GeometryCombis)
                {
                    int childID = SaveGeometryCombi(geoCombiChild, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //store files
                foreach (Structure.File file in geoCombiOpt.Files)
                {
                    file.ID = -1;
                    int childID = SaveFile(file, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                return nodeID;
            }
        }

        #endregion GeometryCombiOptional

        #region GeometryOptional

        /// <summary>
        /// Stores a optional-geometry in the database. If another combi-geometry is part of it - due to the recursive nature of the combi-geometry
        /// they have to be stores separatly. That will be done by the DataAccess.
        /// </summary>
        /// <param name="geoOpt">The optional-geometry that should stored.</param>
        /// <param name="transaction">If a transaction should be started, than true else false.</param>
        /// <returns>ID of the saved node.</returns>
        public int SaveGeometryOptional(GeometryOptional geoOpt, bool transaction)
        {
            // A new optional gets an Optional node and holds plain geometries and files.
            if (geoOpt.ID == -1)
            {
                //Save new
                int nodeID = CreateNewNode((int)StructureEnums.NodeType.Optional, 0, string.Empty, transaction);
                geoOpt.ID = nodeID;

                //Delete Links
                DeleteAllNodeLinks(geoOpt.ID, transaction);

                //Save Informations
                SaveInformationList(geoOpt, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoOpt, transaction);

                //Create Child-Link for Geometries, if they are part of optional-geometry, and store them.
                foreach (Geometry geo in geoOpt.Geometries)
                {
                    int childID;

                    // A LinkOnly geometry is linked by its existing ID without being saved. This
                    // loop has no -1 check like the one in SaveGeometryCombi, so the ID is passed
                    // to CheckLinkInDB and CreateLink whatever its value.
                    if (!geo.LinkOnly)
                        childID = SaveGeometry(geo, transaction);
                    else
                        childID = geo.ID;

                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //store files
                foreach (Structure.File file in geoOpt.Files)
                {
                    // Each file is reset to -1 and passed to SaveFile, so every save of this
                    // optional hands its files over as new before linking them.
                    file.ID = -1;
                    int childID = SaveFile(file, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }


                return nodeID;
            }
            else
            {
                //Update
                int nodeID = geoOpt.ID;

                //Delete Links
                DeleteAllNodeLinks(geoOpt.ID, transaction);

                //Save Informations
                SaveInformationList(geoOpt, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(geoOpt, transaction);

                //Create Child-Link for Geometries, if they are part of optional-geometry, and store them.
                foreach (Geometry geo in geoOpt.Geometries)
                {
                    int childID;

                    // Child handling is the same as on creation; with an existing ID only the node
                    // creation is skipped.
                    if (!geo.LinkOnly)
                        childID = SaveGeometry(geo, transaction);
                    else
                        childID = geo.ID;

                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                //store files
                foreach (Structure.File file in geoOpt.Files)
                {
                    file.ID = -1;
                    int childID = SaveFile(file, transaction);
                    if (!CheckLinkInDB(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(nodeID, StructureEnums.TableNames.Node, childID, StructureEnums.TableNames.Node);
                    }
                }

                return nodeID;
            }
        }

        #endregion GeometryOptional       
    }
}
