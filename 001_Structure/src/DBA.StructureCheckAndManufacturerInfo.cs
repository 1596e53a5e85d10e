/*
 * Validates the node graph stored in an OleDb database and provides assorted reads and writes on
 * the same `DBA` partial class: file contents, picture and file lists, mounting type names,
 * manufacturer information and luminaire lookups. The structure check starts at node 1 and walks
 * child links through `NodeLink` recursively, building a `TreeNode` tree whose tags carry each
 * node's type and ancestor IDs. Every child is tested for an allowed parent/child type pair, a
 * minimum child count, a link that leads back to an ancestor, and three-level Language/Country
 * nesting; every failure adds to one shared error counter. Progress and cancellation flow through
 * the `BackgroundWorker`, with the article counters `m_ProcessedArticles` and `m_NoArticles`
 * shared between the entry method and the recursion.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;

using System.Collections.Generic;
using Dial.Data.OleDatabases;
using StructureEnums;

namespace Structure
{
	public partial class DBA
	{
		public CheckInfo CheckDBStructure(BackgroundWorker worker, DoWorkEventArgs e)
		{
			// Reset before every run because `GetChildren` only increments this counter while it
			// walks; a value left from an earlier check would inflate the reported percentage.
			m_ProcessedArticles = 0;

			// Denominator for the percentage that `GetChildren` reports each time it reaches an
			// Article node.
			m_NoArticles = this.GetNoNodesByType(NodeTypes.Article, false);
			CheckInfo info = new CheckInfo();
			info.Name = "DB Struktur Check";
			if (_dbi.State == System.Data.ConnectionState.Open)
			{
				//check if assigned/not assigned nodes are correct
				string sel = "SELECT DISTINCT Node.[ID], Node.[Label] FROM ([Node] INNER JOIN NodeType ON Node.NodeTypeID = NodeType.ID )" +
							 "WHERE (Node.[ID] = 1 AND Node.[Label] = \"Assigned\" AND NodeType.[Label] = \"Assigned\") OR " +
							 "(Node.[ID] = 0 AND Node.[Label] = \"NotAssigned\" AND NodeType.[Label] = \"NotAssigned\")";
				// With DISTINCT, a healthy database yields exactly two rows: one for the Assigned
				// node with ID 1 and one for the NotAssigned node with ID 0, each with a matching
				// type label.
				DataTable data = ExecuteDBQuery(sel, null, false);
				int cnt = data.Rows.Count;
				// Anything other than two rows means one of the fixed root nodes is missing,
				// relabelled or has the wrong type, so the walk is skipped entirely.
				if (cnt != 2)
				{
					info.Result = false;
					info.Message = "Assigned- und/oder NotAssigned-Knoten fehlen oder sind fehlerhaft!";
					// Moves the progress display straight to 100, since no traversal will run to
					// advance it.
					worker.ReportProgress(100);
				}
				else
				{
					int errors = 0;
					// Only node 1 can match the filter, so this loop runs at most once per
					// distinct row and starts the walk at the Assigned root.
					sel = "SELECT DISTINCT TOP 50 [ID], [Label] FROM [Node] WHERE [ID] = 1";
					data = ExecuteDBQuery(sel, null, false);
					cnt = data.Rows.Count;
					for (int i = 0; i < cnt; i++)
					{
						// Cancelling before the walk starts leaves `errors` at zero, so the result
						// below still reads as valid; `e.Cancel` tells the caller to disregard it.
						if (worker.CancellationPending)
						{
							e.Cancel = true;
							break;
						}
						int id = Convert.ToInt32(data.Rows[i]["ID"]);
						string label = (string)data.Rows[i]["Label"];
						TreeNode topNode = new TreeNode(label);
                        
						NodeInfo nInf = new NodeInfo(id, label);
						// The root lists its own ID as an ancestor, so any link pointing back to
						// node 1 from anywhere below it is reported as a loop by `IsLoopFree`.
						nInf.Ancestors.Add(1);
						
						topNode.Tag = nInf;
						
						// Errors from every level of the recursion accumulate in `errors` through
						// the ref parameter; only the total decides the message below.
						topNode = GetChildren(topNode, worker, ref errors, false);
					}
					// One error anywhere in the tree makes the whole check fail; the message does
					// not say which node caused it.
					if(errors == 0)
					{
						info.Result = true;
						info.Message = "Die Datenbankstruktur entspricht den gültigen Eingaberegeln!";
					}
					else
					{
						info.Result = false;
						info.Message = "Die Datenbankstruktur entspricht nicht den gültigen Eingaberegeln!";
					}
				}
			}
			else
			{
				info.Result = false;
				info.Message = "Die Datenbank konnte nicht geöffnet werden!";
			}
			// `GetChildren` stops its loops on cancellation without touching `e`, so the flag is
			// set here once the recursion has unwound.
			if(worker.CancellationPending)
				e.Cancel = true;
			return info;
		}

		/// <summary>
		/// Returns whether a node of `parentType` may have a child of `childType`; any pair not
		/// listed, including an unknown parent type, is false. For example Article→Geometry is true
		/// while Geometry→Article is false. NotAssigned is the one permissive parent: it accepts
		/// every child type except Assigned.
		/// </summary>
		private bool IsValidLink(string parentType, string childType)
		{
			bool retValue = false;
			switch(parentType)
			{
				case "Assigned":
					switch (childType)
					{
						case "Range":
							retValue = true;
							break;
						case "Article":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "NotAssigned":
					switch (childType)
					{
						case "Assigned":
							retValue = false;
							break;
						default:
							retValue = true;
							break;
					}
					break;
				case "Article":
					switch (childType)
					{
						case "Geometry":
							retValue = true;
							break;
						case "GeometryCombi":
							retValue = true;
							break;
						case "GeometryOptionals":
							retValue = true;
							break;
						case "GeometryCombiOptionals":
							retValue = true;
							break;
						case "Language":
							retValue = true;
							break;
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						case "FileCombi":
							retValue = true;
							break;
						case "Mounting":
							retValue = true;
							break;
						case "MountingOptionals":
							retValue = true;
							break;
						case "Group":
							retValue = true;
							break;
						case "DesignCriterion":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "GeometryCombi":
					switch (childType)
					{
						case "Geometry":
							retValue = true;
							break;
						case "GeometryCombi":
							retValue = true;
							break;
						case "GeometryOptionals":
							retValue = true;
							break;
						case "GeometryCombiOptionals":
							retValue = true;
							break;
						case "Language":
							retValue = true;
							break;
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						case "Mounting":
							retValue = true;
							break;
						case "MountingOptionals":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "GeometryCombiOptionals":
					switch (childType)
					{
						case "GeometryCombi":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "Geometry":
					switch (childType)
					{
						case "Language":
							retValue = true;
							break;
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						case "DesignCriterion":
							retValue = true;
							break;
						case "LampOptionals":
							retValue = true;
							break;
						case "Mounting":
							retValue = true;
							break;
						case "MountingOptionals":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "GeometryOptionals":
				// LampOptionals shares this branch, so it too accepts only Geometry children.
				case "LampOptionals":
					switch (childType)
					{
						case "Geometry":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "FileCombi":
					switch (childType)
					{
						case "File":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
					
				// File nodes are leaves; any child under a File counts as an invalid link.
				case "File":
					retValue = false;
					break;
				case "Language":
					switch (childType)
					{
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "Mounting":
					switch (childType)
					{
						case "Language":
							retValue = true;
							break;
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "MountingOptionals":
					switch (childType)
					{
						case "Mounting":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "Country":
					switch (childType)
					{
						case "Language":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				case "Group":
					switch (childType)
					{
						case "Language":
							retValue = true;
							break;
						case "Country":
							retValue = true;
							break;
						case "File":
							retValue = true;
							break;
						default:
							retValue = false;
							break;
					}
					break;
				default:
					retValue = false;
					break;
			}
			return retValue;
		}

		/// <summary>
		/// Combination and optional node types must group at least two children; for example a
		/// GeometryCombi with one child returns false and a FileCombi with three returns true. All
		/// other types accept any count, including zero.
		/// </summary>
		private bool IsValidChildNumber(string nodeType, int noChildren)
		{
			bool retVal;
			switch(nodeType)
			{
				case "GeometryCombi":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				case "GeometryOptionals":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				case "FileCombi":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				case "MountingOptionals":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				case "GeometryCombiOptionals":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				case "LampOptionals":
					if(noChildren < 2)
						retVal = false;
					else
						retVal = true;
					break;
				default:
					retVal = true;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Detects a cycle by asking whether the child's ID already appears among the parent's
		/// ancestors. Example: walking 1→5→7, node 7 carries ancestors [1, 1, 5], so a link from 7
		/// back to 5 is found here and reported.
		/// </summary>
		private bool IsLoopFree(TreeNode parent, TreeNode child)
		{
			NodeInfo parentInfo = (NodeInfo)parent.Tag;
			NodeInfo childInfo = (NodeInfo)child.Tag;
			if(parentInfo.Ancestors.Contains(childInfo.ID))
				return false;
			else
				return true;
		}

		/// <param name="transaction">Specifies if the method should take part of the current transaction</param>
		private TreeNode GetChildren(TreeNode node, BackgroundWorker worker, ref int errors, bool transaction)
		{
			NodeInfo parentInfo = (NodeInfo)node.Tag;
			// An article reached through several parents is counted once per visit, because the
			// walk follows links rather than distinct nodes.
			if (parentInfo.Type == "Article")
			{
				m_ProcessedArticles ++;
				// Guards against division by zero when the database holds no articles. Example: 30
				// of 120 articles processed gives 25 percent.
				if(m_NoArticles != 0)
				{
					double perc = (((double)m_ProcessedArticles)/((double)m_NoArticles))*100;
					if(worker.WorkerReportsProgress)
						worker.ReportProgress((int)perc);				
				}
			}
			int parentID = parentInfo.ID;
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;
			// parameter for parent-id (command)
			parm = new OleDatabaseCommandParameter("nodeID", OleDbType.Integer, parentID);
			parms.Add(parm);

			// The inner join on NodeSubType means a child without a matching subtype row is not
			// returned and so is never checked.
			DataTable data = ExecuteDBQuery("SELECT DISTINCT NodeLink.ChildID, NodeType.[Label], NodeSubType.[Label] AS SubType " +
							"FROM ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) INNER JOIN NodeLink ON " +
							"Node.ID = NodeLink.ChildID) INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID "+ 
							"WHERE (((NodeLink.ParentID)=[nodeID:]))",parms, transaction);

			int cnt = data.Rows.Count;
			// The count is tested even when it is zero, so a combination node with no children at
			// all is an error.
			if(!IsValidChildNumber(parentInfo.Type, cnt))
			{
				errors++;
			}

			if (cnt > 0)
			{
				for (int i = 0; i < cnt; i++)
				{
					if (worker.CancellationPending)
					{
						break;
					}
					int id = Convert.ToInt32(data.Rows[i]["ChildID"]);
					string childType = (string)data.Rows[i]["Label"];
					string childSubType = (string)data.Rows[i]["SubType"];
					// An invalid link is counted but the child is still attached and walked
					// further, so problems deeper in that branch are found as well.
					if (!IsValidLink(parentInfo.Type, childType))
					{
						errors++;
					}

					TreeNode child = new TreeNode(childType);
					NodeInfo nInf = new NodeInfo(id, childType);
			
					// A child's ancestor list is the parent's ancestors followed by the parent's
					// own ID; the node's own ID is not included, except at the root.
					nInf.Ancestors.AddRange(parentInfo.Ancestors);
					nInf.Ancestors.Add(parentInfo.ID);
					nInf.SubType = childSubType;
			
					child.Tag = nInf;
					
					// When a loop is found, this child is not attached and the remaining child
					// rows of this parent are not read. That keeps the recursion from following
					// the cycle forever.
					if(!IsLoopFree(node,child))
					{
						errors++;
						break;
					}

					node.Nodes.Add(child);
					if (!LCTest(node, child))
					{
						errors++;
					}
				}
				// The recursion runs only after all children of this node have been attached, so
				// `LCTest` and the ancestor lists always see a complete parent chain.
				foreach (TreeNode child in node.Nodes)
				{
					if (worker.CancellationPending)
					{
						break;
					}
					this.GetChildren(child, worker, ref errors, transaction);
				}
			}
			return node;
		}

		/// <summary>
		/// Method to Clear all tables in the database without taking in to account referential integrity errors.
		/// </summary>
		/// <param name="transaction">Specifies if the method should take part of the current transaction</param>
		public int ClearAllTablesInOldDB(bool transaction)
		{
			// Tables in this list keep their rows; every other table returned by `DBGetTableNames`
			// is emptied.
			List<string> dictionaryTables = new List<string>();

			dictionaryTables.Add("_Criteria");
			dictionaryTables.Add("_CriteriaNames");
			dictionaryTables.Add("_CriteriaTables");
			dictionaryTables.Add("_ReturnFields");
			dictionaryTables.Add("_Tables");
			dictionaryTables.Add("CIELampType");
			dictionaryTables.Add("CIELightEmittingObjType");
			dictionaryTables.Add("DataItemType");
			dictionaryTables.Add("Language");
			dictionaryTables.Add("LumDistType");
			dictionaryTables.Add("MountingType");
			dictionaryTables.Add("ReferencePlane");
			dictionaryTables.Add("ProductType");
			dictionaryTables.Add("Shape2D");
			dictionaryTables.Add("Shape3D");
			int offset = 0;
			// Three full passes give a table whose delete failed earlier another chance after
			// other tables have been emptied.
			for (int i = 0; i < 3; i++)
			{
				// Reset at the start of every pass, so the return value is 1 only if the final
				// pass cleared every table and -1 if any delete failed in that pass.
				offset = 1;
				ArrayList TableNamesTables = DBGetTableNames(transaction);
				for (int j = 0; j < TableNamesTables.Count; j++)
				{
					if (!dictionaryTables.Contains(TableNamesTables[j].ToString()))
					{
						if (!this.DBClearTable(TableNamesTables[j].ToString(), transaction))
						{
							offset = -1;
						}
					}
				}
			}
			return offset;
		}

		private ArrayList DBGetTableNames(bool transaction)
		{
			// Reads table names from the database's MSysObjects catalogue, filtered by Type and
			// Flags and sorted by name.
			string sel = "SELECT Name FROM MSysObjects WHERE Type=1 AND Flags=0 ORDER BY Name ;";
			DataTable Linkstabelle = ExecuteDBQuery(sel, null, transaction);

			int offset = Linkstabelle.Rows.Count;
			ArrayList Names = new ArrayList();

			for (int i = 0; i < offset; i++)
			{
				// Stores the raw first-column value of each row; callers call `ToString` on each
				// entry to get the table name.
				Names.Add(Linkstabelle.Rows[i][0]);
			}
			return Names;
		}

		private bool DBClearTable(string TabName, bool transaction)
		{
			try
			{
				// The name is wrapped in square brackets below, so a name containing ']' would end
				// the identifier early; such a table is reported as not cleared and no statement
				// runs.
				if (TabName.Contains("]"))
					return false;
				string upd = "DELETE * FROM [" + TabName + "] ;";
				ExecuteDBNonQuery(upd, null, transaction);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Rejects a chain of three Language or Country nodes in a row, in any mix. Example:
		/// Language→Country→Language returns false, while Article→Language→Country returns true. A
		/// parent with no parent of its own, such as the root, always passes.
		/// </summary>
		private bool LCTest(TreeNode parent, TreeNode child)
		{
			if (parent.Parent!=null)
			{
				NodeInfo grandparentInfo = (NodeInfo)parent.Parent.Tag;
				NodeInfo parentInfo = (NodeInfo)parent.Tag;
				NodeInfo childInfo = (NodeInfo)child.Tag;
					
				if ((grandparentInfo.Type=="Language") || (grandparentInfo.Type=="Country"))
				{
					if ((parentInfo.Type=="Language") || (parentInfo.Type=="Country"))
					{
						if ((childInfo.Type=="Language") || (childInfo.Type=="Country"))
						{
							return false;
						}
					}
				}
				
			}
			return true;
		}

		/// <summary>This method gets a binary image file from the database.</summary>
		/// <deprecated>Use GetFileContentUsingFileCache for improved performance.</deprecated>
		[System.Obsolete("Use GetFileContentUsingFileCache for improved performance.")]
		public Byte[] GetPictureBinaryContent(int fileContentID, bool transaction)
		{
			// Delegates directly, so pictures are read exactly like any other stored file.
			return GetFileContent(fileContentID, transaction);
		}

		/// <summary>This method gets a binary file from the database.</summary>
		/// <deprecated>Use GetFileContentUsingFileCache for improved performance</deprecated>
		[System.Obsolete("Use GetFileContentUsingFileCache for improved performance")]
		public Byte[] GetFileContent(int fileContentID, bool transaction)
		{
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;
			// parameter for file content identifier
			parm = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
			parms.Add(parm);

			// Only the first matching row is used; when no row matches, the method returns null
			// instead of throwing.
			DataTable data = ExecuteDBQuery("SELECT BinaryContent FROM FileContent WHERE ID = [FileContentID:]",parms, transaction);
			Byte[] BinaryContent = null;
			if(data.Rows.Count > 0)
				BinaryContent = (Byte[])data.Rows[0]["BinaryContent"];
			return BinaryContent;
		}

		/// <summary>
		/// Looks up the text of one mounting type mapping in one language; it returns an empty
		/// string when the ID, DialDefined flag and language do not all match a row.
		/// </summary>
		public string GetMountingTypeName(int mountingType, int dialDefined, int langID, bool transaction)
		{
			string mTypeName = string.Empty;
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;
			// parameter for Language identifier
			parm = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			parms.Add(parm);
			// parameter for dialux mounting type identifier
			parm = new OleDatabaseCommandParameter("MTID", OleDbType.Integer, mountingType);
			parms.Add(parm);
			// parameter for dialux defined flag
			parm = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);
			parms.Add(parm);

			DataTable data = ExecuteDBQuery("SELECT LanguageDependentInfo.[Content] " +
											"FROM MountingTypeMapping INNER JOIN LanguageDependentInfo " +
											"ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID " + 
											"WHERE LanguageDependentInfo.LanguageID=[LangID:] " +
											"AND MountingTypeMapping.ID=[MTID:] " +
											"AND MountingTypeMapping.DialDefined=[DialDefined:]", parms, transaction);
			int cnt = data.Rows.Count;
			if(cnt > 0)
				mTypeName = (string)data.Rows[0]["Content"];
			
			return mTypeName;
		}

		/// <summary>
		/// Equivalent to `GetFileItemList` with category 1. Each item holds the FileName ID, the
		/// file label and the FileContent ID boxed as its payload, sorted by label.
		/// </summary>
		public List<Item> GetPictureList(bool transaction)
		{
			List<Item> pictureItems = new List<Item>();
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;

			parm = new OleDatabaseCommandParameter("FC", OleDbType.Integer, 1);			// filecontent=image
			parms.Add(parm);
			DataTable data = ExecuteDBQuery("SELECT [FileName].[Label], [FileName].[ID] AS [FileNameID], [FileContent].[ID] AS [FCID] " +
                                            "FROM [FileName] INNER JOIN [FileContent] ON [FileName].[FileContentID] = [FileContent].[ID] " +
                                            "WHERE [FileContent].[FileCategory]=[FC:] ORDER BY [FileName].[Label]",parms, transaction);
  
			int cnt = data.Rows.Count;
			for (int i = 0; i < cnt; i++)
			{
				int fileNameID = Convert.ToInt32(data.Rows[i]["FileNameID"]);
				string fileName = (string)data.Rows[i]["Label"];
				int fileContentID = Convert.ToInt32(data.Rows[i]["FCID"]);
				// The FileContent ID is kept as the item's payload so a caller can later load the
				// bytes through `GetFileContent`.
				Item pictItem = new Item(fileNameID, fileName, (object)fileContentID);
				pictureItems.Add(pictItem);
			}
			return pictureItems;
		}

		/// <summary>
		/// Lists every file of the given category sorted by label. A FileContent row shared by
		/// several FileName rows appears once per name.
		/// </summary>
		public List<Item> GetFileItemList(FileCategories fileCategory, bool transaction)
		{
			List<Item> fileItems = new List<Item>();
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;
			// parameter for file category
			parm = new OleDatabaseCommandParameter("FC", OleDbType.Integer, (int)fileCategory);
			parms.Add(parm);
			DataTable data = ExecuteDBQuery("SELECT [FileName].[Label], [FileName].[ID] AS [FileNameID], [FileContent].[ID] AS [FCID] " +
											   "FROM [FileName] INNER JOIN [FileContent] ON [FileName].[FileContentID] = [FileContent].[ID] " +
											   "WHERE [FileContent].[FileCategory]=[FC:] ORDER BY [FileName].[Label]", parms, transaction);

			int cnt = data.Rows.Count;
			for (int i = 0; i < cnt; i++)
			{
				int fileNameID = Convert.ToInt32(data.Rows[i]["FileNameID"]);
				string fileName = (string)data.Rows[i]["Label"];
				int fileContentID = Convert.ToInt32(data.Rows[i]["FCID"]);
				Item pictItem = new Item(fileNameID, fileName, (object)fileContentID);
				fileItems.Add(pictItem);
			}
			return fileItems;
		}

		#region ManufacturerInformation
		
		/// <summary>
		/// An ID of -1 marks new information: a ManufacturerInfo node is created first and its ID
		/// is written back into `manufInfo`. For an existing ID, the old info and
		/// language-dependent links are deleted before the lists are saved again. In both cases the
		/// method saves the info lists and files and then ensures a single NotAssigned→node link,
		/// checking before creating it. It returns the node ID, newly assigned for new data.
		/// </summary>
		public int SaveManufacturerInformation(ManufacturerInfo manufInfo, bool transaction)
		{
			// new information (data)?
			if (manufInfo.ID == -1)
			{
				// create information node
				manufInfo.ID = this.CreateNewNode((int)NodeSubTypeNames.ManufacturerInfo, 0, string.Empty, transaction);

				// informations
				this.SaveInformationList(manufInfo, transaction);

				// language dependent informations
				this.SaveLangDepInfoList(manufInfo, transaction);
				
				// save all files
				this.SaveFileList(manufInfo.ID, manufInfo.Files, transaction);
				
				// is the 'auxiliary node' inforamtion belonging to nodetypename 'NotAssigned'?
				if (!this.CheckLinkInDB((int)NodeTypeNames.NotAssigned, TableNames.Node,
											manufInfo.ID, TableNames.Node, transaction))
				{
					// create link: NotAssigned-Node -> manufInfo-node
					this.CreateLink((int)NodeTypeNames.NotAssigned, TableNames.Node,
									manufInfo.ID, TableNames.Node, 0, transaction);
				}
			}
			else // update existing manufacturer information
			{
				// remove any existing info links
				DeleteAllInfoLinks(manufInfo.ID, transaction);
				// remove any existing language dependent info links
				DeleteAllLangDepInfoLinks(manufInfo.ID, transaction);

				// informations
				this.SaveInformationList(manufInfo, transaction);

				// language dependent informations
				this.SaveLangDepInfoList(manufInfo, transaction);

				// save all files
				this.SaveFileList(manufInfo.ID, manufInfo.Files, transaction);

				// is the 'auxiliary node' inforamtion belonging to nodetypename 'NotAssigned'?
				if (!this.CheckLinkInDB((int)NodeTypeNames.NotAssigned, TableNames.Node,
											manufInfo.ID, TableNames.Node, transaction))
				{
					// create link: NotAssigned-Node -> manufInfo-node
					this.CreateLink((int)NodeTypeNames.NotAssigned, TableNames.Node,
									manufInfo.ID, TableNames.Node, 0, transaction);
				}
			}
			return manufInfo.ID;
		}

		/// <summary>
		/// Builds the object from three separate lookups keyed by the node ID. No check is made
		/// that the node exists, so an unknown ID yields an object with whatever those lookups
		/// return.
		/// </summary>
		public ManufacturerInfo GetManufacturerInformation(int manufInfoNodeID, bool transaction)
		{
			ManufacturerInfo manufInfo = new ManufacturerInfo();
			manufInfo.ID = manufInfoNodeID;

			// informations
			manufInfo.Infos = GetInformationList(manufInfo.ID, transaction);
			// language dependent informations
			manufInfo.LangDepInfos = GetLanguageDependentInformationList(manufInfo.ID, 0, transaction);

			// files
			manufInfo.Files = GetFileListUsingCache(manufInfo.ID, transaction);

			return manufInfo;
		}

		public List<ManufacturerInfo> GetManufacturerInfoList(bool transaction)
		{
			List<ManufacturerInfo> listManufInfo = new List<ManufacturerInfo>();

			// all nodes that are subnodes of the manufactorers node
			List<Node> manufInfoNodes = GetSubNodes(WhichNode.Manufacturer, 22, transaction); // 22 = manufacturer info
			// Each node triggers its own set of queries through `GetManufacturerInformation`, so
			// the cost grows with the number of manufacturer info nodes.
			foreach (Node node in manufInfoNodes)
			{
				listManufInfo.Add(GetManufacturerInformation(node.Id, transaction));
			}

			return listManufInfo;
		}
		#endregion ManufacturerInformation

		#region LuminaireNodes-Access
		/// <summary>
		/// Returns the IDs of Article nodes that link to the given group node as their child.
		/// DISTINCT keeps an article that links to the group more than once from appearing twice.
		/// </summary>
		public List<int> GetLuminaireIDsByGroupNode(int groupNodeID, bool transaction)
		{
			List<int> nodeIDList = new List<int>();
			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			OleDatabaseCommandParameter parm;
			// parameter for group node identifier
			parm = new OleDatabaseCommandParameter("GroupNodeID", OleDbType.Integer, groupNodeID);
			parms.Add(parm);
			// parameter for node type identifier (node type = article)
			parm = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypeNames.Article);
			parms.Add(parm);

			DataTable dataTable = ExecuteDBQuery("SELECT DISTINCT Node.ID FROM (NodeLink INNER JOIN Node ON NodeLink.ParentID = Node.ID) INNER JOIN Node AS Node_1 ON NodeLink.ChildID = Node_1.ID WHERE Node_1.ID=[GroupNodeID:] AND Node.NodeTypeID=[NodeTypeID:]", parms, transaction);
			int dataTableCount = dataTable.Rows.Count;
			for (int i = 0; i < dataTableCount; i++)
			{
				int nodeID = Convert.ToInt32(dataTable.Rows[i]["ID"]);
				nodeIDList.Add(nodeID);
			}

			return nodeIDList;
		}
		#endregion LuminaireNodes-Access

		#region Mounting
		/// <summary>
		/// Gets a list of dialux mounting types.
		/// </summary>
		/// <param name="langID">Language identifier.</param>
		/// <param name="dialuxMountingTypes">The subset of dialux mounting types to be processed.</param>
		/// <param name="transaction">Specifies if the method should take part of the current transaction</param>
		/// <returns>A list of items.</returns>
		public List<Item> GetMountingTypeList(int langID, List<int> dialuxMountingTypes, bool transaction)
		{
			List<Item> mTypeItems = new List<Item>();
			// With an empty subset no query runs and an empty list is returned.
			if(dialuxMountingTypes.Count > 0)
			{
				string strMaskVal = string.Empty;
				foreach(int mVal in dialuxMountingTypes)
				{
					// Builds the IN list from the integers. For example [3, 7] gives "3,7," and
					// then "3,7" after the trailing comma is trimmed.
					strMaskVal += mVal + ",";
				}
                strMaskVal = strMaskVal.TrimEnd(',');

				string sel = "SELECT MountingTypeMapping.ID, Content, DialuxID, MountingTypeMapping.DialDefined " +
								"FROM MountingTypeMapping INNER JOIN LanguageDependentInfo " +
								"ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID " +
								"WHERE LanguageDependentInfo.LanguageID = [LangID:] AND " +
								"DialuxID in (" + strMaskVal + ")";
				OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
				OleDatabaseCommandParameter parm;
				parm = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
				parms.Add(parm);

				// First query: mapping texts in the requested language.
				DataTable data = ExecuteDBQuery(sel, parms, transaction);
				sel = "SELECT MountingTypeMapping.ID, Content, DialuxID, MountingTypeMapping.DialDefined " +
								"FROM MountingTypeMapping INNER JOIN LanguageDependentInfo " +
								"ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID " +
								"WHERE LanguageDependentInfo.LanguageID = [LangID:] AND " +
								"DialuxID in (" + strMaskVal + ")";
				parms = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
				// Second query: the same mappings in language 0. Its rows decide which items
				// exist; a mounting type with no language-0 entry is left out even if the
				// requested language has text for it.
				parm = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, 0);
				parms.Add(parm);

				DataTable data1 = ExecuteDBQuery(sel, parms, transaction);

        int count1 = data.Rows.Count;
				int temp;
				int tempDialDefined;
				string tempContent;
				for (int i = 0; i < data1.Rows.Count; i++)
				{
					temp = Convert.ToInt32(data1.Rows[i]["ID"]);
					tempContent = (string)data1.Rows[i]["Content"];
					tempDialDefined = Convert.ToInt32(data1.Rows[i]["DialDefined"]);

					for (int j = 0; j < count1; j++)
					{
						int OldID = Convert.ToInt32(data.Rows[j]["ID"]);
						int OldDialDefined = Convert.ToInt32(data.Rows[j]["DialDefined"]);
					   
						// A requested-language row matches when both the mapping ID and the
						// DialDefined flag agree. Its text replaces the language-0 text only when
						// it is neither DBNull nor empty; otherwise the language-0 text is kept.
						if (OldID == temp && OldDialDefined == tempDialDefined)
						{
							if (data.Rows[j]["Content"] != DBNull.Value)
							{
								string OldContent = (string)data.Rows[j]["Content"];
								if (!String.IsNullOrEmpty(OldContent))
								{
									tempContent = OldContent;
									break;
								}
							}
						}
					}

					int dialuxID = Convert.ToInt32(data1.Rows[i]["DialuxID"]);
					// The payload holds two values, DialuxID and DialDefined, the same pair of
					// values that `GetMountingTypeName` takes as its mountingType and dialDefined
					// arguments.
					int[] IDValue = new int[] { dialuxID, tempDialDefined };
					Item mTypeItem = new Item(temp, tempContent, IDValue);
					mTypeItems.Add(mTypeItem);
				}
			}
			return mTypeItems;
		}
		#endregion Mounting


	}
}
