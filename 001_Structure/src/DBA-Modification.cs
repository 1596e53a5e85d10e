/*
 * Loads and saves modification combis and the single modifications they group.
 * GetModificationCombi collects the node's Modification-type sub-nodes, loads each through
 * GetModification, and adds the node's information and file lists. SaveModificationCombi and
 * SaveModification both treat an ID of -1 as new: they create a node, write the ID back, save the
 * information, language-dependent and file lists, and link the node under the root. The combi then
 * saves or just links each of its modifications. Only the combi's update branch clears its
 * modification links first and ends with CleanUpDatabase.
 */
using System.Collections.Generic;
using Structure;
using StructureEnums;

namespace Structure
{
    partial class DBA
    {
        #region Modification

        /// <summary>
        /// Returns a modification and all child nodes from database
        /// </summary>
        /// <param name="nodeId">ID of the node to return</param>
        /// <param name="transaction"></param>
        /// <returns>Modification</returns>
        public ModificationCombi GetModificationCombi(int nodeId, bool transaction)
        {
            ModificationCombi modCombi = new ModificationCombi();
            modCombi.ID = nodeId;

            //Get Modifications
            List<Node> modifications = GetSubNodes(nodeId, (int)StructureEnums.NodeType.Modification, transaction);
            foreach (Node n in modifications)
            {
                modCombi.Modifications.Add(GetModification(n.Id, transaction));
            }

            //Get LanguageDependedInformations
            modCombi.LangDepInfos = GetLanguageDependentInformationList(nodeId, 0, transaction);

            //Get Informations
            modCombi.Infos = GetInformationList(nodeId, transaction);

            modCombi.Files = GetFileListUsingCache(nodeId, transaction);

            return modCombi;
        }
        /// <summary>
        /// Saves a modification to database
        /// </summary>
        /// <param name="modCombi"></param>
        /// <param name="transaction"></param>
        /// <returns>ID of the saved modification</returns>
        public int SaveModificationCombi(ModificationCombi modCombi, bool transaction)
        {
            // ID -1 selects creation. The node type is ModificationCombi, distinct from the
            // Modification type used by SaveModification, and that difference is what the type
            // filter in GetModificationCombi relies on to find the children.
            if (modCombi.ID == -1)
            {
                //Create Modification

                //Create new node

                int nodeID = CreateNewNode((int)StructureEnums.NodeType.ModificationCombi, 0, string.Empty, transaction);
                // The ID is written back before the lists are saved, because SaveLangDepInfoList
                // and SaveInformationList take the object and SaveFileList is keyed on
                // modCombi.ID.
                modCombi.ID = nodeID;

                //Save LanguageDependedInformations
                SaveLangDepInfoList(modCombi, transaction);

                //Save Informations
                SaveInformationList(modCombi, transaction);

                //Save Files
                SaveFileList(modCombi.ID, modCombi.Files, transaction);

                //Link into mod-combi-root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root,
                                    StructureEnums.TableNames.Node,
                                    modCombi.ID,
                                    StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink((int)StructureEnums.NodeType.Root,
                                StructureEnums.TableNames.Node,
                                modCombi.ID,
                                StructureEnums.TableNames.Node);
                }

                // A LinkOnly modification keeps its own ID and is only linked. Any other goes
                // through SaveModification, which creates a node for an ID of -1 or updates the
                // existing one, and the returned ID is linked. The CheckLinkInDB guard means a
                // modification listed twice is linked once.
                foreach (Modification modification in modCombi.Modifications)
                {
                    //Save tmp-id
                    int tmpID = modification.ID;

                    //Save Modification
                    if (!modification.LinkOnly)
                        tmpID = SaveModification(modification, transaction);

                    //Link
                    if (!CheckLinkInDB(modCombi.ID, StructureEnums.TableNames.Node,
                                       tmpID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(modCombi.ID, StructureEnums.TableNames.Node,
                                   tmpID, StructureEnums.TableNames.Node);
                    }
                }

                return modCombi.ID;
            }
            else
            {
                //Update Modification

                List<Node> subNodes = GetSubNodes(modCombi.ID, (int)NodeType.Modification, transaction);

                // Before the combi is rebuilt, its link to each current child Modification node is
                // removed; the links of other parents to a shared modification stay.
                foreach (Node delNode in subNodes)
                {
                    DeleteLink(modCombi.ID, StructureEnums.TableNames.Node, delNode.Id, StructureEnums.TableNames.Node, transaction);
                }

                //Delete Links 
                DeleteNodeLinkByChildNodeType(modCombi.ID, (int)NodeType.Modification, transaction);

                //Delete all informations, that are linked to this node
                DeleteAllInfoLinks(modCombi.ID, transaction);
                // Information links are removed before the lists below are saved again, so the
                // lists replace the old ones.
                DeleteAllLangDepInfoLinks(modCombi.ID, transaction);

                //Save LanguageDependedInformations
                SaveLangDepInfoList(modCombi, transaction);

                //Save Informations
                SaveInformationList(modCombi, transaction);

                //Save Files
                SaveFileList(modCombi.ID, modCombi.Files, transaction);

                //Link into mod-combi-root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root,
                                    StructureEnums.TableNames.Node,
                                    modCombi.ID,
                                    StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink((int)StructureEnums.NodeType.Root,
                                StructureEnums.TableNames.Node,
                                modCombi.ID,
                                StructureEnums.TableNames.Node);
                }

                // Modifications are saved and relinked in the order of modCombi.Modifications,
                // using the same LinkOnly rule as the new branch.
                foreach (Modification mod in modCombi.Modifications)
                {
                    //Save tmp-id
                    int tmpID = mod.ID;

                    //Save Modification
                    if (!mod.LinkOnly)
                        tmpID = SaveModification(mod, transaction);

                    //Link
                    if (!CheckLinkInDB(modCombi.ID, StructureEnums.TableNames.Node,
                                       tmpID, StructureEnums.TableNames.Node, transaction))
                    {
                        CreateLink(modCombi.ID, StructureEnums.TableNames.Node,
                                   tmpID, StructureEnums.TableNames.Node);
                    }
                }

                // CleanUpDatabase runs only here, after all of the combi's links have been
                // rebuilt. The new branch and SaveModification never call it.
                CleanUpDatabase(transaction);

                return modCombi.ID;
            }
        }
        /// <summary>
        /// Saves a single modification. Its only children are information, language-dependent
        /// information and files. It is linked under the root in both branches, whether new or
        /// updated.
        /// </summary>
        public int SaveModification(Modification mod, bool transaction)
        {
            if (mod.ID == -1)
            {
                //Create Modification

                //Create new node

                int nodeID = CreateNewNode((int)StructureEnums.NodeType.Modification, 0, string.Empty, transaction);

                mod.ID = nodeID;

                //Save LanguageDependedInformations
                SaveLangDepInfoList(mod, transaction);

                //Save Informations
                SaveInformationList(mod, transaction);

                //Save Files
                SaveFileList(mod.ID, mod.Files, transaction);

                //Link into mod-root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root,
                                    StructureEnums.TableNames.Node,
                                    mod.ID,
                                    StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink((int)StructureEnums.NodeType.Root,
                                StructureEnums.TableNames.Node,
                                mod.ID,
                                StructureEnums.TableNames.Node);
                }

                return mod.ID;
            }
            else
            {
                //Update Modification

                //Delete all informations, that are linked to this node
                DeleteAllInfoLinks(mod.ID, transaction);
                // An update keeps the node and replaces only its information and
                // language-dependent links. Files go through SaveFileList in both branches.
                DeleteAllLangDepInfoLinks(mod.ID, transaction);

                //Save LanguageDependedInformations
                SaveLangDepInfoList(mod, transaction);

                //Save Informations
                SaveInformationList(mod, transaction);

                //Save Files
                SaveFileList(mod.ID, mod.Files, transaction);

                //Link into mod-root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root,
                                    StructureEnums.TableNames.Node,
                                    mod.ID,
                                    StructureEnums.TableNames.Node, transaction))
                {
                    // The root link is checked on update too, so a modification that has no root
                    // link gets one now.
                    CreateLink((int)StructureEnums.NodeType.Root,
                                StructureEnums.TableNames.Node,
                                mod.ID,
                                StructureEnums.TableNames.Node);
                }

                return mod.ID;
            }
        }

        #endregion
    }
}
