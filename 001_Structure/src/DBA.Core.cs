using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using Dial.Data.OleDatabases;
using Dial.Security.Cryptography;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// The core of the database access: the database interface, connection and transaction,
    /// the caches and the events.
    /// </summary>
    public partial class DBA
    {
        #region Fields
        /// <summary>
        /// The lowest DBStructure status (_DatabaseStatus) a database must have for this code.
        /// </summary>
        public const string MinRequiredDBStructure = "3.5.0.0";

        private readonly DBI.DBInterface _dbi;
        private readonly string _dbPath;

        /// <summary>
        /// Geometries read or saved for the current article, with their parent geometry or the ID
        /// of their parent still to resolve.
        /// </summary>
        private Dictionary<Geometry, object> _tempIDTable = new Dictionary<Geometry, object>();

        private readonly ObjectCache _objectCache = new ObjectCache();
        private readonly ObjectCache _articleCache = new ObjectCache();
        /// <summary>
        /// [0] counts the cache hits, [1] the misses.
        /// </summary>
        private readonly int[] _objectCacheStats = new int[2];
        private readonly int[] _articleCacheStats = new int[2];

        /// <summary>
        /// Key of a node in the catalogue caches: an object loaded in one language is not served
        /// for another.
        /// </summary>
        private static string CacheKey(int nodeID, int langID)
        {
            return nodeID + "_" + langID;
        }

        private readonly bool _useCatalogueCache;
        private bool _useFileContentCache;
        private bool _deactivateFileCache;
        private bool _forSearchTableBuilderOnly;
        private bool m_GetOnlyLdcInfos;
        private int m_NoArticles;
        private int m_ProcessedArticles;
        #endregion

        #region Construction
        public DBA(string dbPath)
            : this(dbPath, false)
        {
        }

        /// <summary>
        /// With useCatalogueCache, articles and the objects linked to them are read once and then
        /// served from the caches; only for a database that doesn't change meanwhile.
        /// </summary>
        public DBA(string dbPath, bool useCatalogueCache)
        {
            _dbPath = dbPath;
            _dbi = new DBI.DBInterface(dbPath);
            _useCatalogueCache = useCatalogueCache;
        }
        #endregion

        #region Connection
        public ConnectionState State
        {
            get { return _dbi.State; }
        }

        public string PathToDatabaseFile
        {
            get { return _dbPath; }
        }

        public DbConnection OleDbConnection
        {
            get { return _dbi.Connection; }
        }

        /// <summary>
        /// The database interface takes the SQL of the Access dialect.
        /// </summary>
        public DatabaseTypes DBMSType
        {
            get { return DatabaseTypes.Access; }
        }

        public void OpenDBConnection()
        {
            _dbi.OpenDBConnection();
        }

        public void CloseDBConnection()
        {
            _dbi.CloseDBConnection();
        }

        /// <summary>
        /// Needs an open connection. A second call joins the open transaction.
        /// </summary>
        public void BeginTransaction()
        {
            _dbi.BeginTransaction();
        }

        public void EndTransaction()
        {
            _dbi.EndTransaction();
        }

        /// <summary>
        /// Does nothing when no transaction is open.
        /// </summary>
        public void RollBackTransaction()
        {
            _dbi.RollBackTransaction();
        }
        #endregion

        #region Events
        public event DBAEventHandler OperationDebug;
        public event DBAEventHandler OperationFailed;

        private void OnOperationDebug(DBAEventArgs e)
        {
            OperationDebug?.Invoke(this, e);
        }

        private void OnOperationFailed(DBAEventArgs e)
        {
            OperationFailed?.Invoke(this, e);
        }
        #endregion

        #region Nodes
        /// <summary>
        /// -1 when the node doesn't exist or has no type.
        /// </summary>
        public int GetNodeTypeID(int nodeID, bool transaction)
        {
            return GetNodeTypeIDs(nodeID, transaction)[0];
        }

        /// <summary>
        /// -1 when the node doesn't exist or has no subtype.
        /// </summary>
        public int GetNodeSubTypeID(int nodeID, bool transaction)
        {
            return GetNodeTypeIDs(nodeID, transaction)[1];
        }

        private int[] GetNodeTypeIDs(int nodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            parameters.Add(new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID));
            DataTable res = ExecuteDBQuery("SELECT NodeTypeID, NodeSubTypeID FROM Node WHERE ID=[NodeID:]", parameters, transaction);
            return new[] { "NodeTypeID", "NodeSubTypeID" }.Select(column =>
                res.Rows.Count == 0 || res.Rows[0][column] == DBNull.Value ? -1 : Convert.ToInt32(res.Rows[0][column])).ToArray();
        }

        /// <summary>
        /// The design categories linked below the given node, each with its informations and its
        /// texts in the given language (the others as translations).
        /// </summary>
        public List<DesignCategory> GetDesignCategoryList(int nodeID, int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            parameters.Add(new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID));
            parameters.Add(new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.DesignCategory));
            DataTable res = ExecuteDBQuery("SELECT Node.ID, Node.NodeSubTypeID FROM NodeLink INNER JOIN Node ON NodeLink.ChildID = Node.ID " +
                "WHERE NodeLink.ParentID=[NodeID:] AND Node.NodeTypeID=[NodeTypeID:] ORDER BY NodeLink.SortNo", parameters, transaction);
            return res.Rows.Cast<DataRow>().Select(row => new DesignCategory(Convert.ToInt32(row["NodeSubTypeID"]))
            {
                ID = Convert.ToInt32(row["ID"]),
                Infos = GetInformationList(Convert.ToInt32(row["ID"]), transaction),
                LangDepInfos = GetLanguageDependentInformationList(Convert.ToInt32(row["ID"]), langID, transaction)
            }).ToList();
        }

        /// <summary>
        /// The names of the groups of one subtype in one language, one entry per group. Each Tag
        /// holds {group node ID, subtype}.
        /// </summary>
        public List<LanguageDependentInformation> GetGroupAssignmentList(int langID, int groupSubTypeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            parameters.Add(new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.GroupNode));
            parameters.Add(new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, groupSubTypeID));
            parameters.Add(new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID));
            parameters.Add(new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, (int)LanguageDependentInfoTypes.GroupName));
            DataTable res = ExecuteDBQuery("SELECT Node.ID AS NodeID, LanguageDependentInfo.ID AS LangDepInfoID, LanguageDependentInfo.Content " +
                "FROM (LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID " +
                "WHERE Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.DialDefined=1 " +
                "AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]", parameters, transaction);
            return res.Rows.Cast<DataRow>().Select(row => new LanguageDependentInformation
            {
                ID = Convert.ToInt32(row["LangDepInfoID"]),
                Content = (string)row["Content"],
                LangID = langID,
                InformationTypeID = (int)LanguageDependentInfoTypes.GroupName,
                DialDefined = 1,
                Tag = new int[] { Convert.ToInt32(row["NodeID"]), groupSubTypeID }
            }).ToList();
        }
        #endregion

        #region Accessories
        /// <summary>
        /// The key of an accessory combination: the MD5 of its IDs in list order, or in ascending
        /// order when the order doesn't matter (then [7, 4] and [4, 7] give one key).
        /// </summary>
        private string ComputeAccessoryCombinationHash(List<int> accessoryIds, bool accessoryOrderMatters)
        {
            IEnumerable<int> ids = accessoryOrderMatters ? accessoryIds : accessoryIds.OrderBy(id => id);
            return MD5Hash.ComputeHash((accessoryOrderMatters ? "ordered:" : "any order:") + string.Join(",", ids));
        }
        #endregion
    }
}
