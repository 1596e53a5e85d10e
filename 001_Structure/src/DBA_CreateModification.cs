using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.OleDb;

namespace Structure
{
	public partial class DBA
	{
		#region Modification
		/// <summary>
		/// gets a modification object out of the database
		/// </summary>
		/// <param name="nodeId">the id of the node in the database</param>
		public Modification GetModification(int nodeId, bool transaction)
		{
			// Only the ID, language-dependent infos, infos and files are filled; other members
			// keep their defaults.
			Modification m = new Modification();
			m.ID = nodeId;
			List<LanguageDependentInformation> langDepInfos = GetLanguageDependentInformationList(nodeId, 0, transaction);
			m.LangDepInfos = langDepInfos;

			List<Information> infoList = GetInformationList(nodeId, transaction);
			m.Infos = infoList;

			// Files are read through the cached lookup rather than GetFileList.
			List<File> fileList = GetFileListUsingCache(nodeId, transaction);
			m.Files = fileList;

			return m;
		}
		/// <summary>
		/// Deletes a modification from the database
		/// </summary>
		/// <param name="nodeId">the id</param>
		public void DeleteModification(int nodeId, bool transaction)
		{
			//Delete links to email-contacts
			//ATTENTION: This operation works only because the nodes do not have 
			//subnodes which are connected to other nodes than himself. Nodes as
			//Information do have subnodes which could be deleted as well. 
			//Therefore you have to rewrite the Delete-Operation if you use (for 
			//example) the delete operation for Journalist-Informations which are
			//also nodes.
			List<Node> modLinkedNodes = GetSubNodes(nodeId, (int)StructureEnums.NodeType.ProducerCompany, transaction);

			// ProducerCompany subnodes lose their links first, while they can still be found as
			// subnodes of nodeId; after the node's own links go they would no longer be reached.
			foreach (Node n in modLinkedNodes)
			{
				DeleteNodeLinks(n.Id, transaction);
			}

			DeleteNodeLinks(nodeId, transaction);
			// Cleanup runs after all deletes, so nodes left without links by them are included.
			CleanUpDatabase(transaction);
		}
		#endregion
		#region Accessory
		/// <summary>
		/// Deletes an accessory from the database
		/// </summary>
		/// <param name="nodeId">the node to delete</param>
		public void DeleteAccessory(int nodeId, bool transaction)
		{
			// Unlike DeleteModification, subnodes are not unlinked here; only the accessory's own
			// links are removed before cleanup.
			DeleteNodeLinks(nodeId, transaction);
			CleanUpDatabase(transaction);
		}
		#endregion
	}
}
