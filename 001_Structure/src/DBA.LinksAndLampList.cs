namespace Structure
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.OleDb;

	using Dial.Data.OleDatabases;
	using Dial.IO;

	using StructureEnums;

	/// <summary>
	/// Database Access Class
	/// </summary>
	public partial class DBA
	{
		/// <summary>
		/// Gets a list of all available mounting types in the database.
		/// </summary>
		/// <param name="langID">The user selected language ID.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		/// <returns>The available mounting types as list of <code>Item</code>.</returns>
		public List<Item> GetMountingTypeListExtended(int langID, bool transaction)
		{
			var mountingTypeList = new List<Item>();

			// get mounting type list in the user selected language
			var sql = @"SELECT MountingTypeMapping.ID, Content, DialuxID, MountingTypeMapping.DialDefined FROM MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID WHERE LanguageDependentInfo.LanguageID = [LangID:]";
			var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			parameters.Add(langIDParam);
			var defaultData = this.ExecuteDBQuery(sql, parameters, transaction);

			// get mounting type list with default language (zero) -> contains all available mounting types
			sql = @"SELECT MountingTypeMapping.ID, Content, DialuxID, MountingTypeMapping.DialDefined FROM MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID WHERE LanguageDependentInfo.LanguageID = [LangID:]";
			parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, 0);
			parameters.Add(langIDParam);
			var englishData = this.ExecuteDBQuery(sql, parameters, transaction);

			var defaultRows = defaultData.Rows.Count;
			var dt2Rows = englishData.Rows.Count;
			for (var i = 0; i < dt2Rows; i++)
			{
				var tmpID = System.Convert.ToInt32(englishData.Rows[i]["ID"]);
				var tmpName = (string)englishData.Rows[i]["Content"];
				var tmpDial = System.Convert.ToInt32(englishData.Rows[i]["DialDefined"]);
				int currentID;
				int currentDial;
				string currentName;

				// check if in user selected language a respective entry exists
				for (var j = 0; j < defaultRows; j++)
				{
					currentID = System.Convert.ToInt32(defaultData.Rows[j]["ID"]);
					currentDial = System.Convert.ToInt32(defaultData.Rows[j]["DialDefined"]);
					// A translated row is used only when both ID and DialDefined match, because
					// IDs can repeat between user-defined and factory-defined entries. A NULL or
					// empty translation keeps the language 0 name as the fallback.
					if (currentID == tmpID && currentDial == tmpDial && defaultData.Rows[j]["Content"] != DBNull.Value)
					{
						currentName = (string)defaultData.Rows[j]["Content"];
						if (!string.IsNullOrEmpty(currentName))
						{
							// use current language name
							tmpName = currentName;
							break;
						}
					}
				}

				var tmpMountingTypes = System.Convert.ToInt32(englishData.Rows[i]["DialuxID"]);
				// The Item payload is { DialuxID, DialDefined } in that order. Callers read the
				// values by position.
				var item = new Item(tmpID, tmpName, new int[] { tmpMountingTypes, tmpDial });
				mountingTypeList.Add(item);
			}

			return mountingTypeList;
		}

		/// <summary>
		/// Saves a new mounting type name in the database.
		/// </summary>
		/// <param name="mountingTypeName">A mounting type name.</param>
		/// <param name="dialuxMountingType">The dialux mounting type.</param>
		/// <param name="dialDefined">The DialDefined value (1 user defined, 0 factory defined).</param>
		/// <param name="langID">The language ID.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		/// <returns>True if the insert was successful; otherwise False.</returns>
		public bool SaveNewMountingType(string mountingTypeName, int dialuxMountingType, int dialDefined, int langID, bool transaction)
		{
			if (transaction)
			{
				this.BeginTransaction();
			}

			var langDeptInfo = new LanguageDependentInformation();
			langDeptInfo.Content = mountingTypeName;
			langDeptInfo.InformationTypeID = (int)InformationTypeNames.MountingType;
			// The text entry is always stored as user-defined (1), whatever dialDefined is passed.
			// dialDefined only affects the MountingTypeMapping row.
			langDeptInfo.DialDefined = 1;
			langDeptInfo.LangID = langID;

			var retVal = this.CheckLanguageDependentInformationInDB(langDeptInfo, transaction);
			// -1 means no matching text exists yet. An existing identical name aborts the save and
			// returns false, so duplicate mounting type names in one language are rejected.
			if (retVal == -1)
			{
				retVal = this.GetNextFreeID("LanguageDependentInfo", transaction);
				langDeptInfo.ID = retVal;
				this.SaveLanguageDependentInformation(langDeptInfo);
			}
			else
			{
				if (transaction)
				{
					this.RollBackTransaction();
				}

				return false;
			}

			// Node 3 is the parent every mounting type name is linked under. The link is created
			// only if it is missing, so repeated saves add no duplicate links.
			if (!this.CheckLinkInDB(3, TableNames.Node, langDeptInfo.ID, TableNames.LanguageDependentInformation, transaction))
			{
				this.CreateLink(3, TableNames.Node, langDeptInfo.ID, TableNames.LanguageDependentInformation);
			}

			// The mapping ID is allocated per DialDefined value, so user-defined and
			// factory-defined mappings draw from separate ID ranges.
			var propID = this.GetNextFreeID("MountingTypeMapping", dialDefined, transaction);

			var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var idParam = new OleDatabaseCommandParameter("ID", OleDbType.Integer, propID);
			var dialuxIDParam = new OleDatabaseCommandParameter("DialuxID", OleDbType.Integer, dialuxMountingType);
			var langDeptInfoParam = new OleDatabaseCommandParameter("LanguageDependentInfoID", OleDbType.Integer, langDeptInfo.ID);
			var dialDefinedParam = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);

			parameters.Add(idParam);
			parameters.Add(dialuxIDParam);
			parameters.Add(langDeptInfoParam);
			parameters.Add(dialDefinedParam);

			// This always runs inside the transaction flag true, regardless of the caller's
			// transaction argument. A row count other than 1 rolls back only when this method
			// began the transaction.
			if (this.ExecuteDBNonQuery("INSERT INTO MountingTypeMapping (ID, DialuxID, LanguageDependentInfoID, DialDefined ) VALUES ([ID:], [DialuxID:], [LanguageDependentInfoID:], [DialDefined:])", parameters, true) != 1)
			{
				if (transaction)
				{
					this.RollBackTransaction();
				}

				return false;
			}
			else
			{
				if (transaction)
				{
					this.EndTransaction();
				}

				return true;
			}
		}

		/// <summary>
		/// Retrieve the 3d shape name from shapeID of selected language
		/// </summary>
		/// <param name="shapeID">The shape id.</param>
		/// <param name="langID">The language id.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		/// <returns>The shape name. String.Empty if not found.</returns>
		public string GetShape3DName(int shapeID, int langID, bool transaction)
		{
			var shape3DName = string.Empty;
			var paramCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var shapeIDParam = new OleDatabaseCommandParameter("ShapeID", OleDbType.Integer, shapeID);
			var langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			paramCollection.Add(shapeIDParam);
			paramCollection.Add(langIDParam);

			var shape3DNames = this.ExecuteDBQuery("SELECT Label FROM Shape3D WHERE ID=[ShapeID:] AND LanguageID=[LangID:] ", paramCollection, transaction);

			var shape3DCount = shape3DNames.Rows.Count;
			if (shape3DCount > 0)
			{
				// Only the first matching row is used. A NULL Label would make this cast throw.
				shape3DName = (string)shape3DNames.Rows[0]["Label"];
			}

			return shape3DName;
		}

		/// <summary>
		/// Gets all defined shape names.
		/// </summary>
		/// <param name="langID">The language id.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		/// <returns>All defined shapes as list of <code>Item</code>.</returns>
		public List<Item> GetShapeList(int langID, bool transaction)
		{
			var paramCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			paramCollection.Add(langIDParam);

			var shapes = this.ExecuteDBQuery("SELECT ID, Label FROM Shape3D WHERE LanguageID=[LangID:] ORDER BY ID", paramCollection, transaction);

			var shapeList = new List<Item>();
			var shapeCount = shapes.Rows.Count;
			for (var i = 0; i < shapeCount; i++)
			{
				var tmpID = System.Convert.ToInt32(shapes.Rows[i]["ID"]);
				var tmpName = (string)shapes.Rows[i]["Label"];

				var item = new Item(tmpID, tmpName);
				shapeList.Add(item);
			}

			return shapeList;
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable, int sortNo)
		{
			this.CreateLink(parentId, parentTable, childId, childTable, sortNo, true);
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable)
		{
			this.CreateLink(parentId, parentTable, childId, childTable, 0, true);
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated.
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		/// <param name="typeName">Name of the link type</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable, string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
			{
				// A null or empty link type is stored as "0", the same value the overloads without
				// a type name use.
				typeName = "0";
			}

			this.CreateLink(parentId, parentTable, childId, childTable, 0, typeName, true);
		}

		/// <summary>
		/// Create links between all the id's specified as parent to all the child id's specified.
		/// </summary>
		/// <param name="parentIDs">The parents to link from.</param>
		/// <param name="childIDs">The children to link to.</param>
		/// <param name="childTableName">The table name of the child id's specified.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		public void CreateLinks(List<int> parentIDs, List<int> childIDs, TableNames childTableName, bool transaction)
		{
			foreach (var parentID in parentIDs)
			{
				foreach (var childID in childIDs)
				{
					// Each parent and child pair is checked first, so running this twice with the
					// same lists creates no duplicate links. The cost is parents × children
					// lookups. For example, 3 parents and 4 children give 12 checks.
					if (!this.CheckLinkInDB(parentID, TableNames.Node, childID, childTableName, transaction))
					{
						this.CreateLink(parentID, TableNames.Node, childID, childTableName, 0, transaction);
					}
				}
			}
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated.
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable, int sortNo, bool transaction)
		{
			this.CreateLink(parentId, parentTable, childId, childTable, sortNo, "0", transaction);
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable, int sortNo, string typeName)
		{
			this.CreateLink(parentId, parentTable, childId, childTable, sortNo, typeName, true);
		}

		/// <summary>
		/// Create a link between nodes or for a node to Property or GeometricTranslated
		/// </summary>
		/// <param name="parentId">parent id.</param>
		/// <param name="parentTable">parent table name.</param>
		/// <param name="childId">child id.</param>
		/// <param name="childTable">child table name.</param>
		public void CreateLink(int parentId, TableNames parentTable, int childId, TableNames childTable, int sortNo, string typeName, bool transaction)
		{
			var tableNameId = (int)childTable;

			OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters;
			OleDatabaseCommandParameter parentIdParam;
			OleDatabaseCommandParameter childIdParam;
			OleDatabaseCommandParameter sortNoParam;
			OleDatabaseCommandParameter typeNameParam;
			var selectSQLString = string.Empty;
			// Node parents map to one link table per child kind. InformationType goes to
			// InformationLink, LanguageDependentInformation to LanguageDependentInfoLink (the only
			// one storing TypeName), Node to NodeLink, and every other child kind goes to the
			// generic Link table keyed by the child's table ID. A non-Node parent is allowed only
			// with LanguageDependentInformation children, which go to PropertyTranslation.
			// Anything else throws.
			if (parentTable == TableNames.Node)
			{
				switch (childTable)
				{
				case TableNames.InformationType:
					selectSQLString = @"INSERT INTO InformationLink (ParentID, ChildID, SortNo) VALUES ([ParentID:], [ChildID:], [SortNo:])";
					parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
					parentIdParam = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentId);
					childIdParam = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childId);
					sortNoParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
					parameters.Add(parentIdParam);
					parameters.Add(childIdParam);
					parameters.Add(sortNoParam);
					break;

				case TableNames.LanguageDependentInformation:
					selectSQLString = @"INSERT INTO LanguageDependentInfoLink (ParentID, ChildID, SortNo, TypeName) VALUES ([ParentID:], [ChildID:], [SortNo:], [TypeName:])";
					parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
					parentIdParam = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentId);
					childIdParam = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childId);
					sortNoParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
					typeNameParam = new OleDatabaseCommandParameter("TypeName", OleDbType.Char, typeName);
					parameters.Add(parentIdParam);
					parameters.Add(childIdParam);
					parameters.Add(sortNoParam);
					parameters.Add(typeNameParam);
					break;

				case TableNames.Node:
					selectSQLString = @"INSERT INTO NodeLink (ParentID, ChildID, SortNo) VALUES ([ParentID:], [ChildID:], [SortNo:])";
					parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
					parentIdParam = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentId);
					childIdParam = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childId);
					sortNoParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
					parameters.Add(parentIdParam);
					parameters.Add(childIdParam);
					parameters.Add(sortNoParam);
					break;
					default:
					selectSQLString = @"INSERT INTO Link (ParentID, ChildID, ChildTableNameID, SortNo) VALUES ([ParentID:], [ChildID:], [ChildTableID:], [SortNo:])";
					parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
					parentIdParam = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentId);
					childIdParam = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childId);
					var childTableNameParam = new OleDatabaseCommandParameter("ChildTableID", OleDbType.Integer, tableNameId);
					sortNoParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
					parameters.Add(parentIdParam);
					parameters.Add(childIdParam);
					parameters.Add(childTableNameParam);
					parameters.Add(sortNoParam);
					break;
				}
			}
			else if (childTable == TableNames.LanguageDependentInformation)
			{
				selectSQLString = @"INSERT INTO PropertyTranslation (ParentTableID, ParentID, LanguageDependentInfoID, SortNo) VALUES ([ParentTable:], [ParentID:], [ChildID:], [SortNo:])";
				parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
				var parentTableParam = new OleDatabaseCommandParameter("ParentTable", OleDbType.Integer, (int)parentTable);
				parentIdParam = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentId);
				childIdParam = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childId);
				sortNoParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
				parameters.Add(parentTableParam);
				parameters.Add(parentIdParam);
				parameters.Add(childIdParam);
				parameters.Add(sortNoParam);
			}
			else
			{
				throw new Exception("Invalid parent table.");
			}

			// Exactly one inserted row is required. Any other count throws instead of returning a
			// status.
			if (this.ExecuteDBNonQuery(selectSQLString, parameters, transaction) != 1)
			{
				throw new Exception("Failed to create link.");
			}
		}

		public string GetLampColor(int id, int langID, bool transaction)
		{
			var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var nodeIdParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, id);
			var langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			parameters.Add(nodeIdParam);
			parameters.Add(langIDParam);
			// Only user-defined (DialDefined = 1) entries labelled "LampColor" are read. When
			// there is no match, String.Empty is returned.
			var dataTable = this.ExecuteDBQuery(@"SELECT LanguageDependentInfo.Content AS LampColor
            FROM (LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN (LanguageDependentInfoType INNER JOIN LanguageDependentInfo ON (LanguageDependentInfoType.DialDefined = LanguageDependentInfo.DialDefined) AND (LanguageDependentInfoType.ID = LanguageDependentInfo.LanguageDependentInfoTypeID)) ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID
            WHERE (((LanguageDependentInfoType.Label)=""LampColor"") AND ((LanguageDependentInfoType.DialDefined)=1) AND ((Node.ID)=[NodeID:]) AND ((LanguageDependentInfo.LanguageID)=[LangID:]))", parameters, transaction);

			var numberRows = dataTable.Rows.Count;
			var lampColor = string.Empty;
			if (numberRows > 0)
			{
				lampColor = (string)dataTable.Rows[0]["LampColor"];
			}

			return lampColor;
		}

		public Dictionary<int, string> GetLampNumbers(int langId, bool transaction)
		{
			// The WHERE conditions on LanguageDependentInfo_1 drop unmatched rows, so nodes
			// without a number are not returned despite the LEFT JOINs.
			var sql = @"SELECT Node.ID, LanguageDependentInfo_1.Content, LanguageDependentInfo_1.LanguageID
            FROM (Node LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLink_1 ON Node.ID = LanguageDependentInfoLink_1.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfo_1 ON LanguageDependentInfoLink_1.ChildID = LanguageDependentInfo_1.ID
            WHERE (((Node.NodeTypeID)=1) AND ((Node.NodeSubTypeID)=2) AND ((LanguageDependentInfo_1.LanguageDependentInfoTypeID)=1) AND ((LanguageDependentInfo_1.LanguageID)=[LangId:]));";
			var parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			parameterCollection.Add(new OleDatabaseCommandParameter("LangId", OleDbType.Integer, langId));

			var lampNumbersTable = this.ExecuteDBQuery(sql, parameterCollection, transaction);

			var result = new Dictionary<int, string>();

			foreach (DataRow row in lampNumbersTable.Rows)
			{
				var id = Convert.ToInt32(row["ID"]);
				var number = Convert.ToString(row["Content"]);

				// Dictionary.Add throws if a node has more than one number text in the language.
				result.Add(id, number);
			}

			return result;
		}

		public DataTable GetLampList(int langID = 0, bool transaction = false, bool includeFakeLamps = false)
		{
			// When includeFakeLamps is false, lamps with IsAbsolutePhotometry equal to 1 are
			// excluded. Rows where it is NULL are kept explicitly, because "<> 1" alone would drop
			// them.
			var filter = includeFakeLamps ? string.Empty : " AND ((LampData.IsAbsolutePhotometry IS NULL) OR (LampData.IsAbsolutePhotometry <> 1))";
			// The HAVING clause restricts rows to user-defined (DialDefined = 1) lamp name entries
			// in the requested language, for geometry nodes of subtype "Lamp" linked to LampData.
			// The optional filter is appended after the final condition, so it must start with "
			// AND". Left(...,65000) appears in both SELECT and GROUP BY, so the name text can be
			// used in the grouping. Keep the two expressions identical.
			var sql = string.Format(@"SELECT Left(LanguageDependentInfo.Content,65000) AS Name, LampData.Load AS Power, LampData.IsAbsolutePhotometry, Count(NodeLink.ParentID) AS Used, LampData.Flux AS Flux, LampData.ColorIndex AS ColorIndex, LampData.LifeTime AS LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS AS ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], Node.ID, LampData.ID AS LampDataID, LanguageDependentInfo.ID AS NameID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            FROM LanguageDependentInfoType INNER JOIN ((LanguageDependentInfoLink INNER JOIN ((NodeSubType INNER JOIN (((Link INNER JOIN (NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) ON Link.ParentID = Node.ID) INNER JOIN LampData ON Link.ChildID = LampData.ID) INNER JOIN TableName ON Link.ChildTableNameID = TableName.ID) ON NodeSubType.ID = Node.NodeSubTypeID) INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID) ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) ON (LanguageDependentInfoType.ID = LanguageDependentInfo.LanguageDependentInfoTypeID) AND (LanguageDependentInfoType.DialDefined = LanguageDependentInfo.DialDefined) 
            GROUP BY Left(LanguageDependentInfo.Content,65000), LanguageDependentInfo.ID, LampData.Load, LampData.IsAbsolutePhotometry, LampData.Flux, LampData.ColorIndex, LampData.CorrectionFactor, LampData.LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], TableName.Content, NodeType.[Label], NodeSubType.[Label], LanguageDependentInfo.LanguageID, Node.ID, LampData.ID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            HAVING (((LanguageDependentInfo.DialDefined)=1) AND ((LanguageDependentInfoType.[Label])=""Name"") AND ((TableName.Content)=""LampData"") AND ((NodeType.[Label])=""Geometry"") AND ((NodeSubType.[Label])=""Lamp"") AND ((LanguageDependentInfo.LanguageID)=[LangID:])){0}", filter);
			var paramCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var langIDParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
			paramCollection.Add(langIDParam);
			var tableLampList = this.ExecuteDBQuery(sql, paramCollection, transaction);

			var tableRows = tableLampList.Rows.Count;
			var lampIDsInUse = new List<int>();
			for (var i = 0; i < tableRows; i++)
			{
				var lampID = Convert.ToInt32(tableLampList.Rows[i]["ID"]);
				var used = Convert.ToInt32(tableLampList.Rows[i]["Used"]);

				// Only lamps with exactly one NodeLink parent are checked against the template
				// links. Lamps used two or more times keep their count as is.
				if (used == 1)
				{
					lampIDsInUse.Add(lampID);
				}
			}

			if (lampIDsInUse.Count > 0)
			{
				// check if all lamps that will display as in use, are actually in use
				var idList = string.Empty;
				foreach (var id in lampIDsInUse)
				{
					// Builds "12,15,20," for IDs 12, 15 and 20. The trailing comma is trimmed
					// next, so the IN list is never empty here because the block runs only when at
					// least one ID was collected.
					idList += id + ",";
				}

				idList = idList.TrimEnd(new char[] { ',' });

				// Only the "Used" flag of lamps linked directly under parent node 0 is checked
				// here. A lamp counted once whose single NodeLink parent is node 0 is shown as not
				// in use. The IDs are joined into the text and not passed as parameters. They come
				// from Convert.ToInt32, so the list holds only integers and commas.
				var lampsInTemplatesSQL = @"SELECT NodeLink.ChildID AS ID
                        FROM Node INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID
                        WHERE ((NodeLink.ParentID=0) AND (NodeLink.ChildID In (" + idList + ")))";
				var lampsInTemplates = this.ExecuteDBQuery(lampsInTemplatesSQL, null, transaction);
				var numberTemplateLamps = lampsInTemplates.Rows.Count;
				for (var i = 0; i < numberTemplateLamps; i++)
				{
					var id = Convert.ToInt32(lampsInTemplates.Rows[i]["ID"]);
					foreach (DataRow tableRow in tableLampList.Rows)
					{
						if (Convert.ToInt32(tableRow["ID"]) == id)
						{
							var rowItems = tableRow.ItemArray;
							// Index 3 is the "Used" column in the SELECT list, so reordering the
							// selected columns silently changes which value gets zeroed here. The
							// ItemArray is copied, edited and reassigned because editing the copy
							// alone does not change the row.
							rowItems[3] = 0;
							tableRow.ItemArray = rowItems;
						}
					}
				}
			}

			// do not show lamps that have been deleted.
			var parameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
			var infoTypeParam = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)InformationTypeNames.Status);
			// Status content is stored as text, so the enum value is converted to its decimal
			// string before comparing.
			var statusDeletedParam = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString((int)Status.Deleted));
			parameterCollection.Add(infoTypeParam);
			parameterCollection.Add(statusDeletedParam);
			var deletedLampIDs = this.ExecuteDBQuery(@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))", parameterCollection, transaction);

			// Rows are collected first and removed afterwards, because removing rows from a
			// DataRowCollection while enumerating it with foreach throws.
			var rowsToRemove = new List<DataRow>();

			foreach (DataRow row in tableLampList.Rows)
			{
				foreach (DataRow idRow in deletedLampIDs.Rows)
				{
					if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(idRow["ID"]))
					{
						rowsToRemove.Add(row);
						break;
					}
				}
			}

			foreach (var rowToRemove in rowsToRemove)
			{
				tableLampList.Rows.Remove(rowToRemove);
			}

			foreach (DataRow row in tableLampList.Rows)
			{
				// Trimming after removal writes only to the rows that are returned. Name is the
				// column truncated by Left in the query.
				row["Name"] = row["Name"].ToString().Trim();
			}

			return tableLampList;
		}

		/// <summary>
		/// Gets the available modules with the given node ids from the database.
		/// </summary>
		/// <param name="langID">The language id.</param>
		/// <param name="nodeIds">The list of node ids of which to return module data.</param>
		/// <param name="transaction">Wrap an active transaction around this function.</param>
		/// <returns>The available modules as <code>DataTable</code>.</returns>
		public DataTable GetModuleList(int langID, List<int> nodeIds, bool transaction)
		{
			var unfilteredTable = GetModuleList(langID, transaction);
			var filteredTable = unfilteredTable.Clone();

			// The order of the result follows nodeIds, not the database. A node ID listed twice
			// yields duplicate rows, and an empty list returns an empty table with the same
			// columns.
			if (nodeIds.Count > 0)
			{
				foreach (var nodeId in nodeIds)
				{
					foreach (DataRow dataRow in unfilteredTable.Rows)
					{
						if (Convert.ToInt32(dataRow["ID"]) == nodeId)
						{
							// ItemArray copies the values, because a DataRow cannot belong to two
							// tables.
							filteredTable.Rows.Add(dataRow.ItemArray);
						}
					}
				}
			}

			return filteredTable;
		}
	}
}
