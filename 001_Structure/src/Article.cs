/*
 * Models a serializable article node that keeps its data in three kinds of storage. Plain list and
 * scalar properties are set up by the constructors, info entries are read and written through
 * inherited helpers such as GetDialDefinedInfoValue and SetDialDefinedInfoValue, and
 * language-dependent strings are reached by language ID. File slots such as the M4D file, picture
 * and ULD file are located in the inherited file list by sub-type or category, and are replaced in
 * place rather than added twice. Lamp, equipment and lamp-data queries all ask ULDEngine for this
 * article's data items and walk each item's LEO list, taking a LEO's main lamp data before its
 * optional entries. Clone makes a deep copy by round-tripping the whole object graph through
 * BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DialexManager;
using Dial.IO;
using System.Xml.XPath;
using System.IO;
using Structure.LUMsearchManufFeatures;
using Structure.LUMsearchManufFeatures.Container;

namespace Structure
{
    #region class Article
    /// <summary>
    /// A Dial article.
    /// </summary>
    [Serializable]
    public class Article : BasicFilesObject, ICloneable
    {
      #region Public properties

      private bool _useNotInLumSearch;

        /// <summary>
        /// Treats the file list as having one M4D slot, identified by a NodeSubType equal to
        /// _BasicFile_M4DFile; no separate field holds this file.
        /// </summary>
        public File M4D
        {
            // Returns the first non-null entry with the M4D sub-type, or null when there is none,
            // so any later entry with the same sub-type is never returned.
            get
            {
                foreach (File file in this.Files)
                    if (file != null && file.NodeSubType == (int)StructureEnums.NodeSubTypes._BasicFile_M4DFile)
                        return file;
                return null;
            }
            // Assigning a file replaces the first M4D entry at the same index, or appends the file
            // when there is none; assigning null removes only that first entry. Example: with
            // Files = [picture, m4dA], setting m4dB gives [picture, m4dB] and then setting null
            // gives [picture]; with no M4D entry and a null value, nothing changes.
            set
            {
                bool fileFound = false;
                for (int i = 0; i < this.Files.Count; i++)
                {
                    if (this.Files[i] != null && this.Files[i].NodeSubType == (int)StructureEnums.NodeSubTypes._BasicFile_M4DFile)
                    {
                        if (value == null)
                        {
                            Files.RemoveAt(i);
                            break;
                        }
                        // The incoming file's sub-type is overwritten so the getter recognizes it,
                        // whatever sub-type it carried before.
                        value.NodeSubType = (int)StructureEnums.NodeSubTypes._BasicFile_M4DFile;
                        this.Files[i] = value;
                        fileFound = true;
                        break;
                    }
                }
                //
                if (fileFound || value == null)
                    return;
                //
                value.NodeSubType = (int)StructureEnums.NodeSubTypes._BasicFile_M4DFile;
                this.Files.Add(value);
            }
        }

        /// <summary>
        /// Same single-slot pattern as M4D, keyed on the File_ArticlePicture sub-type: the getter
        /// returns the first match, a non-null value replaces it in place or is appended, and null
        /// removes the first match.
        /// </summary>
        public File Picture
        {
            get
            {
                foreach (File file in this.Files)
                    if (file != null && file.NodeSubType == (int)StructureEnums.NodeSubTypes.File_ArticlePicture)
                        return file;
                return null;
            }
            set
            {
                bool fileFound = false;
                for (int i = 0; i < this.Files.Count; i++)
                {
                    if (this.Files[i] != null && this.Files[i].NodeSubType == (int)StructureEnums.NodeSubTypes.File_ArticlePicture)
                    {
                        if (value == null)
                        {
                            Files.RemoveAt(i);
                            break;
                        }
                        value.NodeSubType = (int)StructureEnums.NodeSubTypes.File_ArticlePicture;
                        this.Files[i] = value;
                        fileFound = true;
                        break;
                    }
                }
                //
                if (fileFound || value == null)
                    return;
                //
                value.NodeSubType = (int)StructureEnums.NodeSubTypes.File_ArticlePicture;
                this.Files.Add(value);
            }
        }

        #region Data properties
        /// <summary>
        /// Gets or sets the integer status.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the design categories.
        /// </summary>
        /// <value>The design categories.</value>
        public List<DesignCategory> DesignCategories { get; set; }

        /// <summary>
        /// Gets or sets the groups.
        /// </summary>
        /// <value>The groups.</value>
        public List<Group> Groups { get; set; }

        /// <summary>
        /// Gets or sets the geometry optionals.
        /// </summary>
        /// <value>The geometry optionals.</value>
        public List<GeometryOptional> GeometryOptionals { get; set; }

        /// <summary>
        /// Every constructor starts this at -1 rather than at the int default of 0.
        /// </summary>
        public int ArticleInfoID { get; set; }

        /// <summary>
        /// Gets or sets the geometry combi optionals.
        /// </summary>
        /// <value>The geometry combi optionals.</value>
        public List<GeometryCombiOptional> GeometryCombiOptionals { get; set; }

        /// <summary>
        /// Gets or sets the mounting node of this product.
        /// </summary>
        /// <value>The mounting.</value>
        public Mounting MountingNode { get; set; }

        /// <summary>
        /// Gets or sets the mounting optionals.
        /// </summary>
        /// <value>The mouting optional.</value>
        public MountingOptional MountingOptionalsNode { get; set; }

        /// <summary>
        /// Gets or sets the internal identifier.
        /// </summary>
        /// <value>The internal identifier.</value>
        public string InternalIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the manufacturere.
        /// </summary>
        /// <value>The manufacturer.</value>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the TimeStamp. Can be used for DBCompare.
        /// </summary>
        /// <value>The timeStamp.</value>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the geometry combis.
        /// </summary>
        /// <value>The geometry combis.</value>
        public List<GeometryCombi> GeometryCombis { get; set; }

        /// <summary>
        /// Gets or sets the geometries.
        /// </summary>
        /// <value>The geometries.</value>
        public List<Geometry> Geometries { get; set; }

        /// <summary>
        /// Gets or sets a list with LUMsearch application nodes.
        /// </summary>
        public List<LUMsearchApplication> LUMSearchApplications { get; set; }

        /// <summary>
        /// NominalVoltage, IkRating and ApplianceClass have no backing field: each reads and writes
        /// an info entry keyed by its InfoTypes member, passing string.Empty as the default on
        /// read.
        /// </summary>
        public string NominalVoltage
        {
            get { return GetDialDefinedInfoValue(StructureEnums.InfoTypes.NominalVoltage, string.Empty); }
            set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.NominalVoltage, value); }
        }
        public string IkRating
        {
            get { return GetDialDefinedInfoValue(StructureEnums.InfoTypes.IkRating, string.Empty); }
            set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.IkRating, value); }
        }
        public string ApplianceClass
        {
            get { return GetDialDefinedInfoValue(StructureEnums.InfoTypes.ApplianceClass, string.Empty); }
            set { SetDialDefinedInfoValue(StructureEnums.InfoTypes.ApplianceClass, value); }
        }
        /// <summary>
        /// Kept as a string info entry; the getter and setter convert between text and DateTime in
        /// the current culture's format, through DateTime.TryParse and Convert.ToString.
        /// </summary>
        public DateTime ExpirationDate
        {
          get
          {
            try
            {
              String value = GetDialDefinedInfoValue(StructureEnums.InfoTypes.ExpirationDate, string.Empty);
              // A missing or empty entry yields today's date at midnight.
              if (string.IsNullOrEmpty(value))
                return DateTime.Now.Date;
              DateTime returnValue;
              // If parsing fails, TryParse leaves returnValue at DateTime.MinValue, and that is
              // what the property returns, not today's date.
              DateTime.TryParse(value, out returnValue);
              return returnValue;
            }
            catch
            {
              // Unlike the empty case above, this fallback keeps the current time of day.
              return DateTime.Now;
            }
          }
          set
          {
            try
            {
              // Only the date part is saved, so a value at 15:30 on a given day is stored as
              // midnight of that day.
              String valueToSave = Convert.ToString(value.Date);
              SetDialDefinedInfoValue(StructureEnums.InfoTypes.ExpirationDate, valueToSave);
            }
            catch
            {
              // If saving throws, a second attempt stores today's date in place of the requested
              // one.
              String valueToSave = Convert.ToString(DateTime.Now.Date);
              SetDialDefinedInfoValue(StructureEnums.InfoTypes.ExpirationDate, valueToSave);
            }
          }
        }

        /// <summary>
        /// Name, Number and Description return the LanguageDependentInformation objects for all
        /// languages at once, while GetName, GetNumber and GetDescription below return the string
        /// for one language.
        /// </summary>
        public LanguageDependentInformation Name
        {
            get { return GetDialDefinedLDI(StructureEnums.LanguageDependentInfoTypes.Name); }
        }

        public LanguageDependentInformation Number
        {
            get { return GetDialDefinedLDI(StructureEnums.LanguageDependentInfoTypes.Number); }
        }

        public LanguageDependentInformation Description
        {
            get { return GetDialDefinedLDI(StructureEnums.LanguageDependentInfoTypes.Description); }
        }

        /// <summary>
        /// Gets the LUMsearch manufacturer features of this article.
        /// </summary>
        public LUMsearchManufFeatures.LUMsearchManufFeatures LUMSearchManufFeatures { get; private set; }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Article"/> class.
        /// </summary>
        public Article()
            : base()
        {
            // Every constructor gives each list property a new empty list, so callers can add to
            // Groups, Geometries and the others without a null check; MountingNode and
            // MountingOptionalsNode are not set and stay null.
            GeometryCombiOptionals = new List<GeometryCombiOptional>();
            ArticleInfoID = -1;
            Groups = new List<Group>();
            DesignCategories = new List<DesignCategory>();
            GeometryOptionals = new List<GeometryOptional>();
            Geometries = new List<Geometry>();
            GeometryCombis = new List<GeometryCombi>();
            // Records when this object was built, in local time.
            TimeStamp = DateTime.Now;

            Manufacturer = String.Empty;
            InternalIdentifier = String.Empty;
            NodeType = (int)StructureEnums.NodeTypes.Article;
            // LUMSearchManufFeatures has a private setter and gets its value in the constructors,
            // where the features object is handed this article.
            LUMSearchManufFeatures = new LUMsearchManufFeatures.LUMsearchManufFeatures(this);
            LUMSearchApplications = new List<LUMsearchApplication>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Article"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public Article(int id)
            : base()
        {
            GeometryCombiOptionals = new List<GeometryCombiOptional>();
            ArticleInfoID = -1;
            Groups = new List<Group>();
            DesignCategories = new List<DesignCategory>();
            GeometryOptionals = new List<GeometryOptional>();
            Geometries = new List<Geometry>();
            GeometryCombis = new List<GeometryCombi>();
            TimeStamp = DateTime.Now;

            Manufacturer = String.Empty;
            InternalIdentifier = String.Empty;
            // The id is stored in the inherited m_ID field.
            m_ID = id;
            NodeType = (int)StructureEnums.NodeTypes.Article;
            LUMSearchManufFeatures = new LUMsearchManufFeatures.LUMsearchManufFeatures(this);
            LUMSearchApplications = new List<LUMsearchApplication>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Article"/> class.
        /// </summary>
        /// <param name="internalIdentifier">The internal identifier.</param>
        public Article(string internalIdentifier)
        {
            // Even without an explicit ": base()", the parameterless base constructor runs first,
            // because C# calls it implicitly.
            GeometryCombiOptionals = new List<GeometryCombiOptional>();
            ArticleInfoID = -1;
            Groups = new List<Group>();
            DesignCategories = new List<DesignCategory>();
            GeometryOptionals = new List<GeometryOptional>();
            Geometries = new List<Geometry>();
            GeometryCombis = new List<GeometryCombi>();
            TimeStamp = DateTime.Now;
            Manufacturer = String.Empty;
            NodeType = (int)StructureEnums.NodeTypes.Article;
            // InternalIdentifier takes the argument as given, so a null argument leaves it null,
            // unlike the String.Empty set by the first two constructors.
            InternalIdentifier = internalIdentifier;
            LUMSearchManufFeatures = new LUMsearchManufFeatures.LUMsearchManufFeatures(this);
            LUMSearchApplications = new List<LUMsearchApplication>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Article"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="internalIdentifier">The internal identifier.</param>
        public Article(int id, string internalIdentifier)
        {
            GeometryCombiOptionals = new List<GeometryCombiOptional>();
            ArticleInfoID = -1;
            Groups = new List<Group>();
            DesignCategories = new List<DesignCategory>();
            GeometryOptionals = new List<GeometryOptional>();
            Geometries = new List<Geometry>();
            GeometryCombis = new List<GeometryCombi>();
            TimeStamp = DateTime.Now;
            Manufacturer = String.Empty;
            NodeType = (int)StructureEnums.NodeTypes.Article;
            m_ID = id;
            InternalIdentifier = internalIdentifier;
            LUMSearchManufFeatures = new LUMsearchManufFeatures.LUMsearchManufFeatures(this);
            LUMSearchApplications = new List<LUMsearchApplication>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Article"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="internalIdentifier">The internal identifier.</param>
        /// <param name="timeStamp">The time stamp.</param>
        public Article(int id, string internalIdentifier, DateTime timeStamp)
        {
            GeometryCombiOptionals = new List<GeometryCombiOptional>();
            ArticleInfoID = -1;
            Groups = new List<Group>();
            DesignCategories = new List<DesignCategory>();
            GeometryOptionals = new List<GeometryOptional>();
            Geometries = new List<Geometry>();
            GeometryCombis = new List<GeometryCombi>();
            Manufacturer = String.Empty;
            NodeType = (int)StructureEnums.NodeTypes.Article;
            m_ID = id;
            InternalIdentifier = internalIdentifier;
            // The only constructor that keeps a time stamp supplied by the caller instead of
            // DateTime.Now.
            TimeStamp = timeStamp;
            LUMSearchManufFeatures = new LUMsearchManufFeatures.LUMsearchManufFeatures(this);
            LUMSearchApplications = new List<LUMsearchApplication>();
        }
        #endregion

        /// <summary>
        /// Scans all groups and overwrites the result on each match, so the name of the last group
        /// whose NodeSubType equals groupType wins; returns an empty string when no group matches.
        /// Example: two groups of that type named A then B give B.
        /// </summary>
        public string Dx4GetFamiliyName(StructureEnums.NodeSubTypes groupType, int langID)
        {
            string retVal = "";
            foreach (Group actGr in this.Groups)
            {
                if (actGr.NodeSubType == (int)groupType)
                {
                    retVal = actGr.GetName(langID);
                }
            }
            return retVal;
        }
        
        public string Dx4GetAssortmentName(StructureEnums.NodeSubTypes groupType, int langID)
        {
            // Forwards unchanged; the two methods differ only in the group type the caller passes.
            return Dx4GetFamiliyName( groupType, langID);
        }

        /// <summary>
        /// Kept as a double info entry; the getter casts with (int), which truncates, and a missing
        /// entry gives 0 through the 0.0 default.
        /// </summary>
        public int ProductTypeID
        {
            get
            {
                return (int)GetDialDefinedInfoValue(StructureEnums.InfoTypes.ProductTypeID, 0.0);
            }
            set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.ProductTypeID, (double)value);
            }
        }

        /// <summary>
        /// Gets or sets the EAN number.
        /// </summary>
        public string Ean
        {
            get
            {
                return GetDialDefinedInfoValue(StructureEnums.InfoTypes.Ean, string.Empty);
            }
            set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.Ean, value);
            }
        }

        /// <summary>
        /// Gets and sets battery power supply values.
        /// </summary>
        public List<string> BatteryPowerSupplyValues
        {
            get
            {
                // With no entry, the "None" default makes this return a one-item list ["None"]
                // rather than an empty list.
                var value = this.GetDialDefinedInfoValue(StructureEnums.InfoTypes.BatteryPowerSupply, "None");
                return value.Split(';').ToList();
            }
            set
            {
                // The list must be non-null and hold at least one item, otherwise Aggregate
                // throws. Items are joined with ';', so an item containing ';' reads back as two
                // items.
                // set decimal separator to period
                var joinedValue = value.Select(t => t.Replace(',', '.')).Aggregate((l, t) => {
                  return l + ";" + t;
                });
                // Example: ["1,5", "3"] is saved as "1.5;3" and reads back as ["1.5", "3"].
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.BatteryPowerSupply, joinedValue);
            }
        }

        /// <summary>
        /// Kept as one ';'-joined info entry; reading a blank entry returns null, not an empty
        /// list.
        /// </summary>
        public List<string> ElectricCurrentValues
        {
          get
          {
            var value = this.GetDialDefinedInfoValue(StructureEnums.InfoTypes.ElectricCurrent, string.Empty);
            if (string.IsNullOrWhiteSpace(value)) return null;
            return value.Split(';').ToList();
          }
          set
          {
            // Commas are not replaced here, unlike in BatteryPowerSupplyValues; Aggregate throws
            // on an empty list, and a single item ["2"] is saved as just "2".
            var joinedValue = value.Aggregate((l, t) => {
              return l + ";" + t;
            });
            SetDialDefinedInfoValue(StructureEnums.InfoTypes.ElectricCurrent, joinedValue);
          }
        }

        /// <summary>
        /// Gets a list of all internal marks set in this article.
        /// </summary>
        /// <returns></returns>
        public List<string> GetInternalMarks()
        {
            // Internal marks form a list-valued info entry under InfoTypes.InternalMark; this
            // method and the three below only forward to the inherited list helpers.
            return GetDialDefinedInfoValueList(StructureEnums.InfoTypes.InternalMark, "");
        }

        /// <summary>
        /// Clears all internal marks of this article.
        /// </summary>
        public void ClearInternalMarks()
        {
            ClearDialDefinedInfoList(StructureEnums.InfoTypes.InternalMark);
        }

        /// <summary>
        /// Deletes the given internal mark.
        /// </summary>
        /// <param name="value">The value.</param>
        public void DeleteInternalMark(string value)
        {
            DeleteDialDefinedInfoFromList(StructureEnums.InfoTypes.InternalMark, value);
        }

        /// <summary>
        /// Adds the given internal mark if it not yet exists.
        /// </summary>
        /// <param name="value">The value.</param>
        public void AddInternalMark(string value)
        {
            AddDialDefinedInfoToList(StructureEnums.InfoTypes.InternalMark, value);
        }

        /// <summary>
        /// Stores the UpdateGUID, so that we can detect duplicate updated articles, e.g. when having articles from DsiPlus and Article4DivaRoom
        /// </summary>
        public String UpdateGUID
        {
            get
            {
                return GetDialDefinedInfoValue(StructureEnums.InfoTypes.UpdateGUID, string.Empty);
            }
            // The internal setter lets only code in this assembly change the stored value, while
            // any caller can read it.
            internal set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.UpdateGUID, value);
            }
        }

        /// <summary>
        /// Returns the article id string of the article.
        /// </summary>
        /// <param name="langID">The lang ID.</param>
        /// <returns></returns>
        public string GetNumber(int langID)
        {
            // These getters and setters forward to the language-dependent string helpers with a
            // fixed LanguageDependentInfoTypes member and the caller's language ID.
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Number, langID);
        }

        /// <summary>
        /// Returns the description string of the article.
        /// </summary>
        /// <param name="langID">The lang ID.</param>
        /// <returns></returns>
        public string GetDescription(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Description, langID);
        }

        /// <summary>
        /// Returns the advertising text of the article.
        /// </summary>
        /// <param name="langID">The lang ID.</param>
        /// <returns></returns>
        public string GetAdvertisementText(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.AdvertisementText, langID);
        }

        /// <summary>
        /// Returns the article name of the article.
        /// </summary>
        /// <param name="langID">The lang ID.</param>
        /// <returns></returns>
        public string GetName(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Name, langID);
        }

        /// <summary>
        /// Sets the name of the article.
        /// </summary>
        /// <param name="langID">The language ID.</param>
        /// <param name="name">The name.</param>
        public void SetName(int langID, string name)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Name, langID, name);
        }

        /// <summary>
        /// Sets the description of the article.
        /// </summary>
        /// <param name="langID">The language ID.</param>
        /// <param name="description">The description.</param>
        public void SetDescription(int langID, string description)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Description, langID, description);
        }

        /// <summary>
        /// Sets the advertising text of the article.
        /// </summary>
        /// <param name="langID">The language ID.</param>
        /// <param name="advertisementText">The advertising text.</param>
        public void SetAdvertisementText(int langID, string advertisementText)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.AdvertisementText, langID, advertisementText);
        }

        /// <summary>
        /// Sets the article number of the article.
        /// </summary>
        /// <param name="langID">The language ID.</param>
        /// <param name="number">The number.</param>
        public void SetNumber(int langID, string number)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Number, langID, number);
        }

        /// <summary>
        /// Gets or sets the ULD file.
        /// </summary>
        /// <value>The ULD file.</value>
        public File ULDFile
        {
            // Unlike M4D and Picture, this slot is looked up in m_Files by FileCategory, not by
            // NodeSubType.
            get
            {

                // Returns the first entry with the ULD category, or null when no entry has it.
                foreach (File file in m_Files)
                {
                    if (file.FileCategory == (int)StructureEnums.FileCategories.File_ULDFile)
                        return file;
                }
                return null;
            }
            set
            {
                // Are there alreay ULD-files? Delete them
                for (int i = 0; i < this.m_Files.Count; i++)
                    if (m_Files[i].FileCategory == (int)StructureEnums.FileCategories.File_ULDFile)
                    {
                        m_Files.RemoveAt(i);
                        // Stepping i back keeps the index on the entry that slid into the removed
                        // slot. Example: [u1, u2, x] loses u1 at i = 0, i returns to 0, u2 is
                        // removed next, and [x] is left before the new file is appended.
                        i--;
                    }
                // Add the new one
                m_Files.Add(value);
            }
        }

        /// <summary>
        /// Gathers lamp geometries in LEO order: for each LEO, its main lamp first, then the lamps
        /// of its optional lamp data; entries without lamp data or without a lamp are skipped.
        /// </summary>
        public List<LampGeometry> GetLamps()
        {
            List<DataItem> dataItems = ULDEngine.GetDataItems(this);
            List<LampGeometry> lampGeos = new List<LampGeometry>();
            if (dataItems.Count > 0)
                foreach (DataItem item in dataItems)
                {
                    List<LEO> dataItemList = item.LEOList;

                    foreach (LEO singleLeo in dataItemList)
                    {
                        if (singleLeo.LampData != null && singleLeo.LampData.Lamp != null)
                        {
                            lampGeos.Add(singleLeo.LampData.Lamp);
                        }
                        if (singleLeo.LampDataOptionals != null && singleLeo.LampDataOptionals.Count > 0)
                        {
                            // Only this method sorts the optional list before reading it, so its
                            // optional lamps come out in sorted order; Sort is called on the list
                            // the LEO returns.
                            singleLeo.LampDataOptionals.Sort();
                            foreach (LampData optLampData in singleLeo.LampDataOptionals)
                            {
                                if (optLampData != null)
                                    if (optLampData.Lamp != null)
                                        lampGeos.Add(optLampData.Lamp);
                            }
                        }
                    }
                }
            return lampGeos;
        }

        /// <summary>
        /// Passes this article to the given strategy, which does all the sorting.
        /// </summary>
        public void SortLamps(ILampSortMethod lampSortMethod)
        {
            lampSortMethod.Sort(this);
        }

        /// <summary>
        /// Same walk as GetLamps, collecting Equip instead of Lamp, and without sorting the
        /// optional entries.
        /// </summary>
        public List<Equipment> GetEquipments()
        {
            List<DataItem> dataItems = ULDEngine.GetDataItems(this);
            List<Equipment> equipGeos = new List<Equipment>();
            if (dataItems.Count > 0)                
                foreach (DataItem item in dataItems)
                {
                    List<LEO> dataItemList = item.LEOList;

                    foreach (LEO singleLeo in dataItemList)
                    {
                        if (singleLeo.LampData != null && singleLeo.LampData.Equip != null)
                        {
                            equipGeos.Add(singleLeo.LampData.Equip);
                        }
                        if (singleLeo.LampDataOptionals != null && singleLeo.LampDataOptionals.Count > 0)
                        {
                            foreach (LampData optLampData in singleLeo.LampDataOptionals)
                            {
                                if (optLampData != null)
                                    if (optLampData.Equip != null)
                                        equipGeos.Add(optLampData.Equip);
                            }
                        }
                    }
                }
            return equipGeos;
        }

        /// <summary>
        /// Collects the LampData objects themselves: for each LEO, the main entry and then each
        /// non-null optional, even when their Lamp or Equip is null.
        /// </summary>
        public List<LampData> GetLampData()
        {
            List<DataItem> dataItems = ULDEngine.GetDataItems(this);
            List<LampData> lampData = new List<LampData>();
            if (dataItems.Count > 0)
                foreach (DataItem item in dataItems)
                {
                    List<LEO> dataItemList = item.LEOList;

                    foreach (LEO singleLeo in dataItemList)
                    {
                        if (singleLeo.LampData != null)
                        {
                            lampData.Add(singleLeo.LampData);
                        }
                        if (singleLeo.LampDataOptionals != null && singleLeo.LampDataOptionals.Count > 0)
                        {
                            foreach (LampData optLampData in singleLeo.LampDataOptionals)
                            {
                                if (optLampData != null)
                                        lampData.Add(optLampData);
                            }
                        }
                    }
                }
            return lampData;
        }

        /// <summary>
        /// Picks the equipment of the first lamp data whose Equip.SortNo is 0, or else that of the
        /// first lamp data. Example: SortNo values 2, 0, 1 give the second entry, and 2, 1 give the
        /// first. With no lamp data at all, First() throws InvalidOperationException.
        /// </summary>
        public Equipment GetDefaultEquipment()
        {
            List<LampData> equips = GetLampData();
            var defaultSorts = equips.Where(x => x.Equip.SortNo == 0);
            if (defaultSorts.Any())
                return defaultSorts.First().Equip;
            else
                return equips.First().Equip;
        }

        /// <summary>
        /// Returns the lamp of the first lamp data, main or optional, whose Equip.SortNo is 1; when
        /// none has it, the last lamp visited is returned. Example: main lamps with SortNo 2 and 3
        /// return the second lamp. Note that default equipment above keys on SortNo 0 instead.
        /// </summary>
        public LampGeometry GetDefaultLamp()
        {
            List<DataItem> dataItems;
            LampGeometry retVal = new LampGeometry();
            retVal.LampData = new LampDataObj(); //in case dataItems is empty

            // Any exception from GetDataItems is caught and treated as having no data, so the
            // placeholder lamp built above is returned.
            try
            {
                dataItems = ULDEngine.GetDataItems(this);
            }
            catch (Exception)
            {
                dataItems = new List<DataItem>();
            }
            if (dataItems.Count > 0)
                foreach (DataItem dataItem in dataItems)
                {
                    foreach (LEO singleLeo in dataItem.LEOList)
                    {
                        if (singleLeo.LampData != null)
                        {
                            retVal = singleLeo.LampData.Lamp;
                            if (singleLeo.LampData.Equip.SortNo == 1)
                                return singleLeo.LampData.Lamp;
                        }
                        if (singleLeo.LampDataOptionals != null && singleLeo.LampDataOptionals.Count > 0)
                        {
                            foreach (LampData optLampData in singleLeo.LampDataOptionals)
                            {
                              retVal = optLampData.Lamp;
                                if (optLampData.Equip.SortNo == 1)
                                    return optLampData.Lamp;
                            }
                        }
                    }
                }
            return retVal;
        }

        #region IClone Members

        /// <summary>
        /// Serializing to memory and back copies everything reachable from this article, so every
        /// such object has to be [Serializable] or Serialize throws. The result is a separate
        /// object that the caller casts back to Article.
        /// </summary>
        public object Clone()
        {
            MemoryStream m = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Serialize(m, this);
            m.Position = 0;
            object obj = bf.Deserialize(m);
            m.Close();
            return obj;
        }

        #endregion
    }
    #endregion
}
