/*
 * Saves a mounting as a node plus one row in the MountingInformation table, which holds its
 * distance, height, type and DialDefined values. Creation inserts that row under the next free ID,
 * links it to the new node and records the row ID in MountingInfoID. An update rewrites the row
 * found by MountingInfoID. Both branches then save the mounting's information and
 * language-dependent lists; the update branch clears their links first.
 */
using System;
using Structure;
using StructureEnums;
using DBI;
using Dial.Data.OleDatabases;
using System.Data.OleDb;

namespace Structure
{
    partial class DBA
    {
        /// <summary>
        /// Saves a mounting to database
        /// </summary>
        /// <param name="mount"></param>
        /// <param name="transaction"></param>
        /// <returns>ID of the saved mounting</returns>
        public int SaveMounting(Mounting mount, bool transaction)
        {
            if (mount.ID == -1)
            {
                //Create mounting
                int nodeID = CreateNewNode((int)StructureEnums.NodeType.Mounting, 0, "Mounting", transaction);
                // If CreateNewNode returns -1, the save ends with an exception before any
                // MountingInformation row is written.
                if (nodeID != -1)
                {
                    // The row ID comes from GetNextFreeID for the MountingInformation table and is
                    // read before the insert.
                    int nextFree = GetNextFreeID("MountingInformation", transaction);
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                        new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, nextFree);
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("DefaultDistance", OleDbType.Double, mount.DefaultDistance);
                    OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("MountingHeight", OleDbType.Double, mount.MountingHeight);
                    OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("MountingTypeMappingID", OleDbType.Integer, mount.MountingType);
                    OleDatabaseCommandParameter param5 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, mount.DialDefined);

                    // Parameters are added in the order their placeholders appear in the INSERT,
                    // from [ID:] to [DialDefined:].
                    parameters.Add(param1);
                    parameters.Add(param2);
                    parameters.Add(param3);
                    parameters.Add(param4);
                    parameters.Add(param5);

                    // The insert must affect exactly one row, and any other count throws. In that
                    // case mount.ID and MountingInfoID are still unset, so the object stays marked
                    // as new even though its node was created.
                    if (ExecuteDBNonQuery("INSERT INTO MountingInformation (ID, " +
                                                  "DefaultDistance, MountingHeight, MountingTypeMappingID, DialDefined) " +
                                                  "VALUES ([ID:], [DefaultDistance:], [MountingHeight:], " +
                                                  "[MountingTypeMappingID:], [DialDefined:])"
                                                  , parameters, transaction) != 1)
                                throw new Exception("Cannot save Mounting-Information");

                    mount.MountingInfoID = nextFree;

                    // mount.ID is set only here, after the row has been saved, so the list saves
                    // below run against the new node.
                    mount.ID = nodeID;

                    // This link from the node to the MountingInformation row is what makes the row
                    // reachable from the mounting node.
                    if (!CheckLinkInDB(nodeID, TableNames.Node, nextFree, TableNames.MountingInformation, true))
                    {
                        CreateLink(nodeID, TableNames.Node, nextFree, TableNames.MountingInformation);
                    }

                    //Save Informations
                    SaveInformationList(mount, transaction);

                    //Save Language-Dependencies
                    SaveLangDepInfoList(mount, transaction);

                    return nodeID;
                }
                else
                    throw new Exception("Mounting-Node-Creation failed");
            }
            else
            {
                //Update
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                    new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("DefaultDistance", OleDbType.Double, mount.DefaultDistance);
                OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("MountingHeight", OleDbType.Double, mount.MountingHeight);
                OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("MountingTypeMappingID", OleDbType.Integer, mount.MountingType);
                OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, mount.DialDefined);
                // ID is the last parameter because [ID:] is the last placeholder, in the WHERE
                // clause. Its value is MountingInfoID, so a mounting whose row ID was not kept
                // matches no row, and the update throws.
                OleDatabaseCommandParameter param5 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, mount.MountingInfoID);

                parameters.Add(param1);
                parameters.Add(param2);
                parameters.Add(param3);
                parameters.Add(param4);
                parameters.Add(param5);
                if (ExecuteDBNonQuery(
                         "UPDATE MountingInformation SET DefaultDistance=[DefaultDistance:], MountingHeight=[MountingHeight:]," +
                            " MountingTypeMappingID=[MountingTypeMappingID:], DialDefined=[DialDefined:]" +
                            " WHERE ID=[ID:]", parameters, transaction) != 1)
                                throw new Exception("Update Article-Information failed");

                //delete all node links to children
                DeleteAllInfoLinks(mount.ID, transaction);
                // Only information and language-dependent links are cleared here. The link to the
                // MountingInformation row stays, since that row was updated in place.
                DeleteAllLangDepInfoLinks(mount.ID, transaction);

                //Save Informations
                SaveInformationList(mount, transaction);

                //Save Language-Dependencies
                SaveLangDepInfoList(mount, transaction);

                return mount.ID;
            }
        }

    }
}
