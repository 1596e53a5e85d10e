/*
 * Loads and saves accessory nodes. GetAccessory builds an Accessory from separate lookups of its
 * spectrum, language-dependent information, information list and files, all keyed by the node ID.
 * SaveAccessory branches on an ID of -1. A new accessory gets a fresh node, its child lists, a
 * root link, an optional spectrum link and a stored timestamp information. An existing one first
 * has its information and spectrum links removed and is then rebuilt the same way, without the
 * timestamp. In both branches the accessory ID is set before any child is saved, since every child
 * save and link is keyed on it.
 */
using System;
using System.Globalization;
using System.Linq;
using Structure;
using StructureEnums;
using System.Data.OleDb;
using Dial.Data.OleDatabases;

namespace Structure
{
    partial class DBA
    {
        #region Accessory

        /// <summary>
        /// Returns an accessory and all child-nodes from the database
        /// </summary>
        /// <param name="nodeId">ID of the node to return</param>
        /// <param name="transaction"></param>
        /// <returns>Accessory</returns>
        public Accessory GetAccessory(int nodeId, bool transaction)
        {
            // Each property comes from its own lookup on nodeId. The method does not check that
            // the node exists; nodeId is only copied into the result.
            Accessory accessory = new Accessory();
            accessory.ID = nodeId;
            accessory.SpectrumRef = GetSpectrumByNodeID(nodeId, transaction);
            accessory.LangDepInfos = GetLanguageDependentInformationList(nodeId, 0, transaction);
            accessory.Infos = GetInformationList(nodeId, transaction);
            accessory.Files = GetFileListUsingCache(nodeId, transaction);

            return accessory;
        }
        /// <summary>
        /// Saves an accessory and all child-nodes to the database
        /// </summary>
        /// <param name="accessory"></param>
        /// <param name="transaction"></param>
        /// <returns>ID of the saved accessory</returns>
        public int SaveAccessory(Accessory accessory, bool transaction)
        {
            int nodeIDAccessory;
            int NextFreeIDInfos;

            // An ID of -1 marks an accessory not yet in the database. Any other value is treated
            // as an existing node whose child links are replaced.
            if (accessory.ID == -1)
            {
                //Create new Accessory
                nodeIDAccessory = CreateNewNode((int)StructureEnums.NodeType.Accessory, 0, string.Empty, transaction);
                // The new node ID is written back into the passed object before the lists are
                // saved. SaveLangDepInfoList and SaveInformationList take the accessory itself,
                // and the file list is saved under accessory.ID.
                accessory.ID = nodeIDAccessory;

                SaveLangDepInfoList(accessory, transaction);
                SaveInformationList(accessory, transaction);
                SaveFileList(accessory.ID, accessory.Files, transaction);

                //Link to root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root, StructureEnums.TableNames.Node,
                                   accessory.ID, StructureEnums.TableNames.Node, transaction))
                {
                    // The CheckLinkInDB guard keeps CreateLink from adding a second root link for
                    // the same accessory.
                    CreateLink((int)StructureEnums.NodeType.Root, StructureEnums.TableNames.Node,
                               accessory.ID, StructureEnums.TableNames.Node);
                }

                //save spectrum
                if (accessory.SpectrumRef != null)
                {
                    //check if reference already exist
                    if (GetSpectrum(accessory.SpectrumRef.ID, transaction).ID == -1)
                    {
                        //save spectrum to DB, because it does not exist yet (save to DB)
                        if ((accessory.SpectrumRef.ID != -1) && (!string.IsNullOrEmpty(accessory.SpectrumRef.Label)) 
                            && (accessory.SpectrumRef.Type == 1) && (!string.IsNullOrEmpty(accessory.SpectrumRef.Content)))
                        {
                            // The spectrum is written only if GetSpectrum finds no record for its
                            // ID (returned ID -1) and the reference has a non -1 ID, a label, Type
                            // 1 and content. A failed write throws and ends the save at this
                            // point. If the fields are incomplete, nothing is written, but the
                            // accessory is still linked to the spectrum ID below. For example, a
                            // reference with ID 7, no label and no stored record gets only the
                            // link.
                            if (!SaveSpectrum(accessory.SpectrumRef, transaction))
                                throw new ReferenceNotFoundException("Spectrum could not be saved.");
                            else
                            {
                                // On success a debug event with message code 1 is raised through
                                // OnOperationDebug, so callers can see that a spectrum was added
                                // as a side effect of saving the accessory.
                                DBAEventArgs args = new DBAEventArgs();
                                args.MessageCode = 1;
                                args.Message = "Spectrum saved during accessory creation!";
                                args.MethodeName = "SaveAccessory";
                                args.ThrownException = null;
                                OnOperationDebug(args);
                                //start debug event and info that a spectrum was saved automatically
                            }
                        }
                    }

                    //Link to Spectrum
                    if (!CheckLinkInDB(accessory.ID, TableNames.Node, accessory.SpectrumRef.ID, TableNames.Spectrum, transaction))
                        CreateLink(accessory.ID, TableNames.Node, accessory.SpectrumRef.ID, TableNames.Spectrum);
                }

                //store lastupdate date
                try
                {
                    // The timestamp is stored as a new Information record under the next free
                    // Information ID. Its content uses invariant-culture formatting, so it reads
                    // the same whatever the machine's culture. It is linked only if
                    // SaveInformation reports success. Any exception here is caught and dropped,
                    // so a failed timestamp never stops the accessory ID from being returned.
                    NextFreeIDInfos = GetNextFreeID(TableNames.Information.ToString(), true);
                    bool saved = this.SaveInformation(new Information()
                        {
                            Content = DateTime.Now.ToString(CultureInfo.InvariantCulture),
                            DialDefined = 1,
                            ID = NextFreeIDInfos,
                            InformationTypeID = 52,
                        });

                    if (saved) CreateLink(accessory.ID, TableNames.Node, NextFreeIDInfos, TableNames.Information);
                }
                catch { }

                return accessory.ID;
            }
            else
            {
                //Update Accessory
                DeleteAllInfoLinks(accessory.ID, transaction);
                // Information and language-dependent links are removed before the lists are saved
                // again, so the rebuilt lists replace the old ones instead of adding to them.
                DeleteAllLangDepInfoLinks(accessory.ID, transaction);

                // Spectrum links are dropped as well. The block below relinks the current
                // SpectrumRef, and a null SpectrumRef leaves the accessory with no spectrum link.
                DeleteLinkByChildType(accessory.ID, (int)StructureEnums.TableNames.Spectrum, transaction);

                SaveLangDepInfoList(accessory, transaction);
                SaveInformationList(accessory, transaction);
                SaveFileList(accessory.ID, accessory.Files, transaction);

                //Link to root
                if (!CheckLinkInDB((int)StructureEnums.NodeType.Root, StructureEnums.TableNames.Node,
                                   accessory.ID, StructureEnums.TableNames.Node, transaction))
                {
                    CreateLink((int)StructureEnums.NodeType.Root, StructureEnums.TableNames.Node,
                               accessory.ID, StructureEnums.TableNames.Node);
                }

                //update spectrum
                if (accessory.SpectrumRef != null)
                {
                    //check if reference does already exist
                    if (GetSpectrum(accessory.SpectrumRef.ID, transaction).ID == -1)
                    {
                        //save spectrum to DB, because it does not exist yet (save to DB)
                        if ((accessory.SpectrumRef.ID != -1) && (!string.IsNullOrEmpty(accessory.SpectrumRef.Label)) 
                            && (accessory.SpectrumRef.Type == 1) && (!string.IsNullOrEmpty(accessory.SpectrumRef.Content)))
                        {
                            if (!SaveSpectrum(accessory.SpectrumRef, transaction))
                                throw new ReferenceNotFoundException("Spectrum could not be saved.");
                            else
                            {
                                DBAEventArgs args = new DBAEventArgs();
                                args.MessageCode = 1;
                                args.Message = "Spectrum saved during accessory creation!";
                                args.MethodeName = "SaveAccessory";
                                args.ThrownException = null;
                                OnOperationDebug(args);
                                //start debug event and info that a spectrum was saved automatically
                            }
                        }
                    }

                    //Link to Spectrum
                    if (!CheckLinkInDB(accessory.ID, TableNames.Node, accessory.SpectrumRef.ID, TableNames.Spectrum, transaction))                                   
                        CreateLink(accessory.ID, TableNames.Node, accessory.SpectrumRef.ID, TableNames.Spectrum);           
                }
                //we do not store lastchanged information because all children are always saved completetly
                return accessory.ID;
            }
        }

        #endregion
    }
}
