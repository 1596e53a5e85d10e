using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Landeno.PhotometryTools.Core;
using Landeno.PhotometryTools.LDT;
using Landeno.PhotometryTools;
using Structure;
using File = Structure.File;
using PhotometricIESFunctions = Landeno.PhotometryTools.IES.PhotometricIESFunctions;

namespace PhotometryExport
{
    /// <summary>
    /// Main class for export
    /// Main class is used to get data from db, write information in dictionaries (values) and lists (lamps, ldc´s...)
    /// and after everything is assigned to the Ldt and Ies file writer.
    /// </summary>
    public class PhotometryExporter
    {
        #region Enum Declaration
        /// <summary>
        /// Enum wich provides mapping for the given lines of every module in ldt
        /// </summary>
        public enum MultipleUseLinePos
        {
            NrLamps = 0,
            LumenPerLamp = 1,
            Multiplier = 2,   // only used with module
            NrVertAngles = 3,
            NrHorzAngles = 4,
            PhotType = 5,
            UnitsType = 6,
            Width = 7,
            Length = 8,
            Height = 9,
            BallastFactor = 10,
            Reserved = 11,
            Wattage = 12 // only used with module
        }

        /// <summary>
        /// Enum wich provides mapping for the given lines after the tilt line of every ies file
        /// </summary>
        public enum FixedIESLinesAfterTILT
        {
            NrLamps = 1,
            LumenPerLamp = 2,
            Multiplier = 3,
            NrVertAngles = 4,
            NrHorzAngles = 5,
            PhotType = 6,
            UnitsType = 7,
            Width = 8,
            Length = 9,
            Height = 10,
            BallastFactor = 11,
            Reserved = 12,
            Wattage = 13,
            BeginVertAngles = 14
        }

        /// <summary>
        /// Enum wich provides mapping for the given lines of every ldt file
        /// </summary>
        public enum FixedLdtLines
        {
            ManufName = 0,
            Type = 1,
            Symmetrie = 2,
            NumberCPlanes = 3,
            DistanceCPlanes = 4,
            NumberLumens = 5,
            DistanceLumens = 6,
            ProtocolNo = 7,
            ArtName = 8,
            ArtNo = 9,
            FileName = 10,
            DateOriginator = 11,
            CaseLength = 12,
            CaseWidth = 13,
            CaseHeight = 14,
            LeoLength = 15,
            LeoWidth = 16,
            C0 = 17,
            C90 = 18,
            C180 = 19,
            C270 = 20,
            PercentLowerFlux = 21,
            Effectivity = 22,
            FactorOpticalToUseLumens = 23,
            Tilt = 24,
            NumberLamps = 25
        }

        /// <summary>
        /// Type (-1 none, 0 m4d, 1 m3d) and content of the model of an article
        /// </summary>
        public struct modelInformation
        {
            public short Type;
            public byte[] Content;
        }
        #endregion //enums

        #region constants and static vars
        private const string TextLeoLength = "leoLength";
        private const string TextLeoWidth = "leoWidth";
        private const string TextCaseLength = "caseLength";
        private const string TextCaseWidth = "caseWidth";
        private const string TextCaseHeight = "caseHeight";
        private const string TextC0 = "c0";
        private const string TextC90 = "c90";
        private const string TextC180 = "c180";
        private const string TextC270 = "c270";
        private const string ConstIsRound = "isRound";
        private const string LeoIsRound = "leoIsRound";
        private const string CaseShape = "caseShape";
        private static double _multiplierFactor;

        private static int _fileCount;

        private static modelInformation modelInf = default(modelInformation);
        #endregion //constants and static vars

        #region properties and variables
        private readonly string _dbPath;
        private readonly DBA _databaseAccess;

        private string _fileNamePattern;
        /// <summary>
        /// Gets the path of the database.
        /// </summary>
        public string DbPath
        {
            get { return _dbPath; }
        }

        /// <summary>
        /// Gets the selected article.
        /// </summary>
        public Article SelectedArticle { get; private set; }

        public string FileNamePattern
        {
            get { return _fileNamePattern; }
            set { _fileNamePattern = value; }
        }

        private readonly Dictionary<string, Exception> _errors = new Dictionary<string, Exception>();

        /// <summary>
        /// Gets a copy of the all errors since last call. KEY: product or photometry name, compound of article name + geometry number VALUE: the exception
        /// </summary>
        public Dictionary<string, Exception> Errors
        {
            // The caller gets a copy, so changes to it do not affect the stored errors.
            get { return new Dictionary<string, Exception>(_errors); }
        }

        /// <summary>
        /// Gets the last exception since an action which is catched.
        /// </summary>
        public Exception LastException { get; private set; }
        #endregion //properties and variables

        #region constructor and destructor
        public PhotometryExporter(string dbPath)
        {
            _dbPath = dbPath;
            _databaseAccess = new DBA(dbPath);
        }
        #endregion //constructor and destructor       

        #region dbActions
        /// <summary>
        /// Opens the internal connection to the given database.
        /// </summary>
        public void OpenCon()
        {
            // Open connection
            if (_databaseAccess != null && _databaseAccess.State != ConnectionState.Open)
            {
                _databaseAccess.OpenDBConnection();
            }
        }

        /// <summary>
        /// Closes the internal connection to the db.
        /// </summary>
        public void CloseCon()
        {
            // Close connection
            if (_databaseAccess.State == ConnectionState.Open)
            {
                _databaseAccess.CloseDBConnection();
            }
        }

        /// <summary>
        /// Checks the db version.
        /// </summary>
        /// <returns>true if this component can handle the db format given by the db.</returns>
        public bool CheckDbVersion()
        {
            // A connection that was already open is left open. Only one opened here is closed
            // again.
            bool keepConOpen = (_databaseAccess.State == ConnectionState.Open);
            if (!keepConOpen)
                _databaseAccess.OpenDBConnection();

            bool isValid;
            try
            {
                string dbStatus = _databaseAccess.GetDatabaseStatus("DBStructure", false);

                var testDb = new Version(dbStatus);
                var minDb = new Version(DBA.MinRequiredDBStructure);
                // DB structure versions are compared numerically. Example: 2.10 is newer than 2.9.
                // An unparsable status counts as unsupported.
                isValid = testDb.CompareTo(minDb) >= 0;
            }
            catch
            {
                isValid = false;
            }
            finally
            {
                if (!keepConOpen && _databaseAccess.State != ConnectionState.Closed)
                    _databaseAccess.CloseDBConnection();
            }
            return isValid;
        }

        /// <summary>
        /// Gets the selected article.
        /// </summary>
        /// <param name="artId">The art id.</param>
        /// <param name="langId">The lang id.</param>
        /// <returns>true if everything worked fine</returns>
        /// <remarks>The internal means of this component are used. Get API runs over this method.</remarks>
        public bool GetSelectedArticle(int artId, int langId)
        {
            bool keepConOpen = (_databaseAccess.State == ConnectionState.Open);
            if (!keepConOpen)
                _databaseAccess.OpenDBConnection();

            try
            {
                SelectedArticle = _databaseAccess.GetLuminaireUsingFileCache(artId, langId);
            }
            catch
            {
                SelectedArticle = null;
            }
            finally
            {
                if (!keepConOpen)
                    _databaseAccess.CloseDBConnection();
            }
            // Success also requires an internal identifier, since it is used for file names.
            return SelectedArticle != null && !String.IsNullOrEmpty(SelectedArticle.InternalIdentifier);
        }

        /// <summary>
        /// Gets the products LDC file.
        /// </summary>
        /// <param name="fileId">The file id.</param>
        /// <returns></returns>
        public File GetFile(int fileId)
        {
            bool keepConOpen = (_databaseAccess.State == ConnectionState.Open);
            if (!keepConOpen)
                _databaseAccess.OpenDBConnection();

            File fi = _databaseAccess.GetFile(fileId, true, false);

            if (!keepConOpen)
                _databaseAccess.CloseDBConnection();

            return fi;
        }

        /// <summary>
        /// checks if file is ies, ldt, ltl or cib
        /// </summary>
        /// <param name="f">Photometry instance, from Database</param>
        /// <returns></returns>
        public static PhotometryType TestPhotometry(File f)
        {
            if (f == null)
                return PhotometryType.NONE;

            var enc = new ASCIIEncoding();
            string ldc = enc.GetString(f.BinaryContent);

            // Line breaks are normalised so the checks below work for CRLF and LF files alike.
            string[] lines = ldc.Replace("\r", String.Empty).Split(new[] { "\n" }, StringSplitOptions.None);

            if (lines.Length > 0)
            {

                if (lines[0].ToUpper().StartsWith("IESNA"))
                    return PhotometryType.IES;
                if (lines[0].ToUpper().StartsWith("CIBSE"))
                    return PhotometryType.TM14;
                if (lines[0].Contains("LTLI"))
                    return PhotometryType.LTLI;

                //LDT testing... not very sure about this:
                int symmetry;
                // The third line of an LDT is the symmetry indicator, 0 to 4. Any file with such a
                // number there counts as LDT.
                if (lines.Length > 2 && int.TryParse(lines[2], out symmetry) && (symmetry >= 0 && symmetry <= 4))
                    return PhotometryType.LDT;

                // An IES file without the IESNA keyword is still recognised by its three standard
                // tags.
                if (ldc.Contains("[MANUFAC]") && ldc.Contains("[LUMINAIRE]") && ldc.Contains("[LUMCAT]"))
                {
                    return PhotometryType.IES;
                }
            }
            return PhotometryType.NONE;
        }

        /// <summary>
        /// Gets the products LDC file from its id.
        /// </summary>
        /// <param name="ldcId">The LDC id.</param>
        /// <returns></returns>
        /// <remarks>
        /// An LDC relates to an LDC geometry of an article and has this in mind. There are LDC´s which are not related to an LDC geometry
        /// e.g. photometric tables of data sheets or general LDC geometries used in modules. This methods was renamed by GetFile for that reason
        /// but we leave it for compatibility.
        /// </remarks>
        public File GetProductLdcFile(int ldcId, int langId)
        {
            return GetFile(ldcId);
        }

        /// <summary>
        /// Gets the product description.
        /// </summary>
        /// <param name="artId">The art id.</param>
        /// <param name="langId">The lang id.</param>
        /// <returns></returns>
        public string GetProductDescription(int artId, int langId)
        {
            if (SelectedArticle == null || SelectedArticle.ID != artId)
            {
                GetSelectedArticle(artId, langId);
            }
            if (SelectedArticle == null)
                return string.Empty;

            string desc = SelectedArticle.GetDescription(langId);

            if (String.IsNullOrEmpty(desc))
                desc = SelectedArticle.GetDescription(0);

            return desc;
        }

        /// <summary>
        /// Use this method if the DescID is known e.g. with a sheet
        /// </summary>
        /// <param name="descId"></param>
        /// <param name="langId"></param>
        /// <returns></returns>
        public string GetProductDescriptionById(int descId, int langId)
        {
            bool keepConOpen = (_databaseAccess.State == ConnectionState.Open);
            if (!keepConOpen)
                _databaseAccess.OpenDBConnection();

            LanguageDependentInformation desc = _databaseAccess.GetLanguageDependentInformation(descId, 0, false);
            // Returning here skips closing a connection that was opened by this method.
            if (desc == null)
                return string.Empty;

            var result = desc.GetContent(langId);
            // if there is no description for the language fallback to english
            if (string.IsNullOrEmpty(result))
            {
                result = desc.GetContent(0);
            }

            if (!keepConOpen)
                _databaseAccess.CloseDBConnection();

            return result;
        }

        /// <summary>
        /// Sends the selected article to dialux.
        /// </summary>
        /// <param name="artId">The art id.</param>
        /// <param name="langId">The lang id.</param>
        /// <param name="toProject">if set to <c>true</c> [to project].</param>
        /// <returns></returns>
        public bool SendSelectedArticleToDialux(int artId, int langId, bool toProject)
        {
            if (SelectedArticle == null || SelectedArticle.ID != artId)
            {
                if (!GetSelectedArticle(artId, langId))
                    return false;
            }

            if (!toProject)
            {
                ULDEngine.CreateULDAndSendToUserDatabase(SelectedArticle);
            }
            else
            {
                ULDEngine.CreateULDAndSendToProject(SelectedArticle);
            }
            return true;
        }
        #endregion //dbActions

        #region initiateFargetForIesLdt
        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articleIds">The given Articles' IDs</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<int> articleIds, int langId, string targetDir, string manufName)
        {
            return ExportPhotometries(articleIds, langId, targetDir, manufName, PhotometryType.NONE);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articleIds">The given Articles' IDs</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <param name="fileType">Photometry file type, which the camera will export into</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<int> articleIds, int langId, string targetDir, string manufName, PhotometryType fileType)
        {
            return ExportPhotometries(articleIds, langId, targetDir, manufName, fileType, false);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articleIds">The given Articles' IDs</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="fileNamePattern">pattern for the names of the exported files</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <param name="fileType">Photometry file type, which the camera will export into</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<int> articleIds, int langId, string targetDir, string fileNamePattern, string manufName, PhotometryType fileType)
        {
            _fileNamePattern = fileNamePattern;
            return ExportPhotometries(articleIds, langId, targetDir, manufName, fileType, false);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articleIds">The given Articles' IDs</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <param name="fileType">Photometry file type, which the camera will export into</param>
        /// <param name="rotateIES">rotate ies luminaires by 90°, to fit ulysses program</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<int> articleIds, int langId, string targetDir, string manufName, PhotometryType fileType, bool rotateIES)
        {
            _errors.Clear();

            var articles = new List<Article>();

            if (articleIds == null)
            {
                AddError("No Article selected", new ArgumentNullException());
                return 0;
            }

            OpenCon();

            foreach (int articleId in articleIds)
            {
                try
                {
                    var article = _databaseAccess.GetLuminaireUsingFileCache(articleId, 0);
                    articles.Add(article);
                }
                catch (Exception e)
                {
                    _errors.Add("Could not get Luminaire from FileCache.", e);
                    // One article that cannot be loaded aborts everything and returns 0. The
                    // connection opened above stays open in that case.
                    return 0;
                }
            }

            //close db connection
            CloseCon();

            return ExportPhotometries(articles, langId, targetDir, manufName, fileType, rotateIES);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articles">The given Article´s</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<Article> articles, int langId, string targetDir, string manufName)
        {
            return ExportPhotometries(articles, langId, targetDir, manufName, PhotometryType.NONE);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articles">The given Article´s</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <param name="fileType">Photometry file type, which the camera will export into</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<Article> articles, int langId, string targetDir, string manufName, PhotometryType fileType)
        {
            return ExportPhotometries(articles, langId, targetDir, manufName, fileType, false);
        }

        /// <summary>
        /// Exports the given photometry to a given directory with different filenames
        /// | How method works:
        /// [1] Get Article from DB by articleId
        /// [2] Get DataItems from Article, for each DataItem get Value of Leo-Points (c0, c90, c180, c270) and LDC´s with Lamps
        /// [3] if LDC is given, with Lamps, a new File (ies / ldt) will be written
        /// [4] After all DataItems and LDC´s are done -> CloseCon Database
        /// | PhotometryTypes:
        /// LDT, IES, NONE, TM14, LTLI
        /// </summary>
        /// <param name="articles">The given Article´s</param>
        /// <param name="langId">The languageID</param>
        /// <param name="targetDir">Target Dir, where the photometry export file will be exported</param>
        /// <param name="manufName">ManufacturerName, new external Identifier</param>
        /// <param name="fileType">Photometry file type, which the camera will export into</param>
        /// <param name="rotateIES">rotate ies luminaires by 90°, to fit ulysses program</param>
        /// <returns>How many files have been generated</returns>
        public int ExportPhotometries(List<Article> articles, int langId, string targetDir, string manufName, PhotometryType fileType, bool rotateIES)
        {
            _errors.Clear();

            if (articles == null)
            {
                AddError("No Article selected", new ArgumentNullException());
                return 0;
            }

            try
            {
                // A directory that cannot be created aborts the whole export with 0 files before
                // any article is touched.
                if (!Directory.Exists(targetDir))
                    Directory.CreateDirectory(targetDir);
            }
            catch (Exception e)
            {
                _errors.Add("Not able to create target directory.", e);
                return 0;
            }

            //rotateIES only for ies allowed
            if (fileType != PhotometryType.IES)
                rotateIES = false;

            // reset filecount
            _fileCount = 0;

            foreach (Article article in articles)
            {
                //default value - Article has no mounting node so wallmount = false
                bool wallMount = false;

                //check if article has mounting node
                if (article.MountingNode != null)
                {
                    //if article is wallmount zero deg rotate leo because of ulysses rendering
                    if (article.MountingNode.RalnerenMountingType == (int)Constants.ULDMountingTypes.ULD_MOUNTING_WALLFLOOR_PARALLEL ||
                        article.MountingNode.RalnerenMountingType == (int)Constants.ULDMountingTypes.ULD_MOUNTING_MOUNT_SERP)
                    {
                        wallMount = true;
                    }
                }

                //default value
                bool useModel = false;
                // The static model information is cleared per article. A model from the previous
                // article is never reused.
                modelInf.Type = -1;
                modelInf.Content = null;

                //check if article has model
                if (article.M4D != null)
                {
                    // An article-level M4D model takes precedence. Per-DataItem M3D models are
                    // only consulted while none has been found.
                    useModel = true;
                    modelInf.Type = 0;
                    modelInf.Content = article.M4D.BinaryContent;
                }

                //default value
                _multiplierFactor = 0;

                //filecount to give every new generated file a new name
                int fileCounter = 0;

                //loop through dataitems of articles
                List<DataItem> dataItems;
                try
                {
                    dataItems = ULDEngine.GetDataItems(article);
                }
                catch (Exception e)
                {
                    _errors.Add("Not able to get DataItems", e);
                    // A failure to read DataItems for one article aborts the whole export and
                    // returns 0, not the count so far.
                    return 0;
                }

                foreach (DataItem di in dataItems)
                {
                    Dictionary<int, int> leoIds = new Dictionary<int, int>();
                    fileCounter = 0;

                    //check if model has been added to article already
                    if (!useModel)
                    {
                        modelInf.Type = -1;
                        modelInf.Content = null;
                        useModel = di.Geo != null && di.Geo.M3D != null;
                        if (useModel)
                        {
                            modelInf.Type = 1;
                            modelInf.Content = di.Geo.M3D.BinaryContent;
                        }
                    }

                    //loop through leos of dataitems
                    if (di != null && di.LEOList != null)
                    {
                        foreach (LEO leo in di.LEOList)
                        {
                            //get rotation angle
                            int rotationAngle;

                            try
                            {
                                // The LDC rotation is rounded to whole degrees. A missing surface
                                // or an unconvertible value falls back to 0, meaning no rotation.
                                rotationAngle = Convert.ToInt32(Math.Round(leo.LightEmittingSurface.LDCRotation));
                            }
                            catch (Exception)
                            {
                                rotationAngle = 0;
                            }

                            //flag, if override should be taken from model
                            bool useModelOverlay = !leo.LightEmittingSurface.OverrideModelGeometry;

                            Dictionary<string, double> values;
                            List<LampData> lamps, lampsWithLdc, equipmentsWithLdc;

                            FillValues(di, leo, wallMount, out values, out lamps, out lampsWithLdc, out equipmentsWithLdc, rotateIES);

                            // With a pattern every light-emitting surface of an article yields the
                            // same base name. Only the _fileCount suffix added later tells the
                            // files apart.
                            string fileName = string.IsNullOrEmpty(_fileNamePattern) ? Structure.Helper.CreateProperFileName(article.InternalIdentifier + "-" + leo.LightEmittingSurface.ID) : CreateFromFileNamePattern(article);
                            fileName = GetValidFileName(fileName);
                            string fileNameForFiles = _fileCount > 0 ? Structure.Helper.CreateProperFileName(fileName + "-" + _fileCount) : fileName;
                            try
                            {
                                int NumberOfLamps = 1;

                                if (lamps.Count != 0)
                                {

                                    if (lamps != null && lamps.Count > 0)
                                    {
                                        if (lamps[0] != null)
                                        {
                                            if (lamps[0].Equip != null)
                                            {
                                                NumberOfLamps = lamps[0].Equip.NoLamps;
                                            }
                                        }
                                    }

                                    if (leo != null && leo.LampData != null && leo.LampData.Module != null && leo.LampData.Module.Channels != null)
                                    {
                                        foreach (LampData lampData in lamps)
                                        {
                                            // _fileCount counts files across the whole call, not
                                            // per article. From the second file on, the suffix
                                            // "-N" keeps names built from the same article or
                                            // pattern apart.
                                            if (_fileCount > 0)
                                            {
                                                fileNameForFiles = Structure.Helper.CreateProperFileName(fileName + "-" + _fileCount);
                                            }

                                            if (lampData.Equip != null && lampData.Equip.PhotometryFile != null)
                                            {
                                                // leoIds holds the FileContentIDs already written
                                                // for this DataItem. The same photometry content
                                                // reached through several lamps is exported only
                                                // once.
                                                if (leoIds.Count != 0)
                                                {
                                                    if (!leoIds.ContainsValue(lampData.Equip.PhotometryFile.FileContentID))
                                                    {
                                                        fileCounter++;
                                                        leoIds.Add(fileCounter, lampData.Equip.PhotometryFile.FileContentID);
                                                        var lampDataListAsEquipViaModul = new List<LampData> { lampData };

                                                        // The static factor is read by ConvertToIES inside
                                                        // WritePhotometricFile. Example: flux 3000 lm with 2
                                                        // lamps gives 3.0 * 2 = 6.0. It is set just before
                                                        // each write and reset to 0 right after, so a later
                                                        // write never inherits it.
                                                        _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                        if (WritePhotometricFile(((BasicFilesObject)lampData.Equip).Files[0], targetDir, fileType, fileNameForFiles,
                                                            values, manufName, article.GetName(0), article.GetNumber(0), lampDataListAsEquipViaModul, useModel,
                                                            article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                        {
                                                            _fileCount++;
                                                        }
                                                        _multiplierFactor = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    fileCounter++;
                                                    leoIds.Add(fileCounter, lampData.Equip.PhotometryFile.FileContentID);
                                                    var listWithLampData = new List<LampData> { lampData };

                                                    _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                    if (WritePhotometricFile(((BasicFilesObject)lampData.Equip).Files[0], targetDir, fileType, fileNameForFiles,
                                                        values, manufName, article.GetName(0), article.GetNumber(0), listWithLampData, useModel,
                                                        article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                    {
                                                        _fileCount++;
                                                    }
                                                    _multiplierFactor = 0;
                                                }
                                            }
                                            //case that there is an lamp (or equipment) which uses the module to get the photometry
                                            else if (lampData.Lamp != null && lampData.Lamp.PhotometryFile != null)
                                            {
                                                if (leoIds.Count != 0)
                                                {
                                                    if (!leoIds.ContainsValue(lampData.Lamp.PhotometryFile.FileContentID))
                                                    {
                                                        fileCounter++;
                                                        leoIds.Add(fileCounter, lampData.Lamp.PhotometryFile.FileContentID);
                                                        var lampDataListAsLampViaModul = new List<LampData> { lampData };

                                                        _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                        if (WritePhotometricFile(((BasicFilesObject)lampData.Lamp).Files[0], targetDir, fileType, fileNameForFiles,
                                                            values, manufName, article.GetName(0), article.GetNumber(0), lampDataListAsLampViaModul, useModel,
                                                            article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                        {
                                                            _fileCount++;
                                                        }
                                                        _multiplierFactor = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    fileCounter++;
                                                    leoIds.Add(fileCounter, lampData.Lamp.PhotometryFile.FileContentID);
                                                    var listWithLampsListAsLampViaModul = new List<LampData> { lampData };

                                                    _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                    if (WritePhotometricFile(((BasicFilesObject)lampData.Lamp).Files[0], targetDir, fileType, fileNameForFiles,
                                                        values, manufName, article.GetName(0), article.GetNumber(0), listWithLampsListAsLampViaModul, useModel,
                                                        article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                    {
                                                        _fileCount++;
                                                    }
                                                    _multiplierFactor = 0;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (leoIds.Count != 0)
                                        {
                                            if (!leoIds.ContainsValue(leo.LightEmittingSurface.LDC.FileContentID))
                                            {
                                                fileCounter++;
                                                leoIds.Add(fileCounter, leo.LightEmittingSurface.LDC.FileContentID);

                                                // Here lamps[0] must hold a lamp with LampData. This
                                                // branch has no guard like the non-module branch
                                                // below.
                                                _multiplierFactor = ((lamps[0].Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                if (WritePhotometricFile(leo.LightEmittingSurface.LDC, targetDir, fileType, fileNameForFiles,
                                                    values, manufName, article.GetName(0), article.GetNumber(0), lamps, useModel,
                                                    article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                {
                                                    _fileCount++;
                                                }
                                                _multiplierFactor = 0;
                                            }
                                        }
                                        else
                                        {
                                            fileCounter++;
                                            leoIds.Add(fileCounter, leo.LightEmittingSurface.LDC.FileContentID);

                                            _multiplierFactor = ((lamps[0].Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                            if (WritePhotometricFile(leo.LightEmittingSurface.LDC, targetDir, fileType, fileNameForFiles,
                                                values, manufName, article.GetName(0), article.GetNumber(0), lamps, useModel,
                                                article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                            {
                                                _fileCount++;
                                            }
                                            _multiplierFactor = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    if (lampsWithLdc != null && lampsWithLdc.Count > 0)
                                    {
                                        if (lampsWithLdc[0] != null && lampsWithLdc[0].Lamp != null && lampsWithLdc[0].Lamp.LampData != null)
                                        {
                                            lamps.Add(lampsWithLdc[0]);
                                        }
                                        else if (lampsWithLdc[0] != null && lampsWithLdc[0].Module != null)
                                        {
                                            lamps.Add(lampsWithLdc[0]);
                                        }
                                    }

                                    if (lamps != null && lamps.Count > 0)
                                    {
                                        if (lamps[0] != null && lamps[0].Equip != null)
                                        {
                                            NumberOfLamps = lamps[0].Equip.NoLamps;
                                        }
                                    }

                                    if (leoIds.Count != 0)
                                    {
                                        if (!leoIds.ContainsValue(leo.LightEmittingSurface.LDC.FileContentID))
                                        {
                                            fileCounter++;
                                            leoIds.Add(fileCounter, leo.LightEmittingSurface.LDC.FileContentID);

                                            if (lamps != null && lamps.Count > 0 && lamps[0].Lamp != null && lamps[0].Lamp.LampData != null && lamps[0].Lamp.LampData.Flux > 0)
                                            {
                                                _multiplierFactor = ((lamps[0].Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                            }
                                            else
                                            {
                                                _multiplierFactor = 0;
                                            }

                                            if (WritePhotometricFile(leo.LightEmittingSurface.LDC, targetDir, fileType, fileNameForFiles,
                                                values, manufName, article.GetName(0), article.GetNumber(0), lamps, useModel,
                                                article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                            {
                                                _fileCount++;
                                            }
                                            _multiplierFactor = 0;
                                        }
                                    }
                                    else
                                    {
                                        fileCounter++;
                                        leoIds.Add(fileCounter, leo.LightEmittingSurface.LDC.FileContentID);

                                        if (lamps != null && lamps.Count > 0 && lamps[0].Lamp != null && lamps[0].Lamp.LampData != null && lamps[0].Lamp.LampData.Flux > 0)
                                        {
                                            _multiplierFactor = ((lamps[0].Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                        }
                                        else
                                        {
                                            _multiplierFactor = 0;
                                        }
                                        if (WritePhotometricFile(leo.LightEmittingSurface.LDC, targetDir, fileType, fileNameForFiles,
                                            values, manufName, article.GetName(0), article.GetNumber(0), lamps, useModel,
                                            article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                        {
                                            _fileCount++;
                                        }
                                        _multiplierFactor = 0;
                                    }
                                }

                                // When the surface forbids lamp overrides, only its own LDC is
                                // exported and the lamp and equipment photometries are skipped.
                                if (leo.LightEmittingSurface.LampCanOverridePhotometry == false)
                                {
                                    continue;
                                }

                                if (lampsWithLdc.Count > 0)
                                {
                                    foreach (LampData lampData in lampsWithLdc)
                                    {
                                        // A lamp photometry with the same file name as the surface
                                        // LDC would duplicate the export, so it is left out.
                                        if (leo.LightEmittingSurface.LDC.FileName != null && leo.LightEmittingSurface.LDC.FileName != lampData.Lamp.PhotometryFile.FileName)
                                        {
                                            if (leoIds.Count != 0)
                                            {
                                                if (!(leoIds.ContainsValue(lampData.Lamp.PhotometryFile.FileContentID)))
                                                {
                                                    fileCounter++;
                                                    leoIds.Add(fileCounter, lampData.Lamp.PhotometryFile.FileContentID);
                                                    if (_fileCount > 0)
                                                    {
                                                        fileNameForFiles = Structure.Helper.CreateProperFileName(fileName + "-" + _fileCount);
                                                    }
                                                    if (lampData != null && lampData.Lamp != null && lampData.Lamp.LampData != null && lampData.Lamp.LampData.Flux > 0)
                                                    {
                                                        _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                    }
                                                    else
                                                    {
                                                        _multiplierFactor = 0;
                                                    }
                                                    if (WritePhotometricFile(lampData.Lamp.PhotometryFile, targetDir, fileType, fileNameForFiles,
                                                        values, manufName, article.GetName(0), article.GetNumber(0), new List<LampData> { lampData }, useModel,
                                                        article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                    {
                                                        _fileCount++;
                                                    }
                                                    _multiplierFactor = 0;
                                                }
                                            }
                                            else
                                            {
                                                fileCounter++;
                                                leoIds.Add(fileCounter, lampData.Lamp.PhotometryFile.FileContentID);
                                                if (lampData != null && lampData.Lamp != null && lampData.Lamp.LampData != null && lampData.Lamp.LampData.Flux > 0)
                                                {
                                                    _multiplierFactor = ((lampData.Lamp.LampData.Flux / 1000d) * NumberOfLamps);
                                                }
                                                else
                                                {
                                                    _multiplierFactor = 0;
                                                }
                                                if (WritePhotometricFile(lampData.Lamp.PhotometryFile, targetDir, fileType, fileNameForFiles,
                                                    values, manufName, article.GetName(0), article.GetNumber(0), new List<LampData> { lampData }, useModel,
                                                    article.GetDescription(0), rotateIES, wallMount, useModelOverlay, NumberOfLamps, rotationAngle))
                                                {
                                                    _fileCount++;
                                                }
                                                _multiplierFactor = 0;
                                            }
                                        }
                                    }
                                }

                                if (equipmentsWithLdc.Count > 0)
                                {
                                    Dictionary<int, List<LampData>> lampsOfEquips = GetLampsOfEquipments(equipmentsWithLdc);
                                    List<int> tempEquipIds = new List<int>();

                                    foreach (LampData lampData in equipmentsWithLdc)
                                    {
                                        int noLamps = 1;
                                        if (lampData != null && lampData.Equip != null)
                                        {
                                            noLamps = lampData.Equip.NoLamps;
                                        }

                                        if (tempEquipIds.Contains(lampData.Equip.ID))
                                            continue;
                                        if (_fileCount > 0)
                                        {
                                            fileNameForFiles = Structure.Helper.CreateProperFileName(fileName + "-" + _fileCount);
                                        }
                                        if (lampsOfEquips.ContainsKey(lampData.Equip.ID))
                                        {
                                            if (leoIds.Count != 0)
                                            {
                                                if (!leoIds.ContainsValue(lampData.Equip.PhotometryFile.FileContentID))
                                                {
                                                    fileCounter++;
                                                    leoIds.Add(fileCounter, lampData.Equip.PhotometryFile.FileContentID);

                                                    // Equipment files use the equipment's own lamp count
                                                    // and all lamps grouped under that equipment ID. No
                                                    // multiplier is set, so conversion to IES runs with
                                                    // factor 0.
                                                    if (WritePhotometricFile(lampData.Equip.PhotometryFile, targetDir, fileType, fileNameForFiles,
                                                        values, manufName, article.GetName(0), article.GetNumber(0), lampsOfEquips[lampData.Equip.ID], useModel,
                                                        article.GetDescription(0), rotateIES, wallMount, useModelOverlay, noLamps, rotationAngle))
                                                    {
                                                        _fileCount++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                fileCounter++;
                                                leoIds.Add(fileCounter, lampData.Equip.PhotometryFile.FileContentID);
                                                if (WritePhotometricFile(lampData.Equip.PhotometryFile, targetDir, fileType, fileNameForFiles,
                                                    values, manufName, article.GetName(0), article.GetNumber(0), lampsOfEquips[lampData.Equip.ID], useModel,
                                                    article.GetDescription(0), rotateIES, wallMount, useModelOverlay, noLamps, rotationAngle))
                                                {
                                                    _fileCount++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // An exception ends only this light-emitting surface. The loop
                                // goes on with the next one, and the error is keyed by the current
                                // output name.
                                AddError(fileNameForFiles, e);
                            }
                        }
                    }
                }
            }

            //close db connection
            CloseCon();

            return _fileCount;
        }

        private string CreateFromFileNamePattern(Article article)
        {
            string name = _fileNamePattern.Replace("<Manufacturer_Name>", article.Manufacturer);
            name = name.Replace("<Article_ID>", article.ID.ToString());
            name = name.Replace("<Article_Name>", article.GetName(0));
            name = name.Replace("<Article_Number>", article.GetNumber(0));
            name = name.Replace("<Article_Identifier>", article.InternalIdentifier);

            return Structure.Helper.CreateProperFileName(name);
        }

        private string GetValidFileName(string fileNameWithoutExt)
        {
            // The doubled backslash is removed before the single one. The order does not change
            // the result, since both end up removed.
            fileNameWithoutExt = fileNameWithoutExt.Replace("\\\\", "");
            fileNameWithoutExt = fileNameWithoutExt.Replace("\\", "");

            return fileNameWithoutExt;
        }

        private void AddError(string fileName, Exception exception)
        {
            LastException = exception;

            // Only the first error per name is kept, but LastException always takes the latest.
            if (!_errors.ContainsKey(fileName))
            {
                _errors.Add(fileName, exception);
            }
        }

        public static Dictionary<int, List<LampData>> GetLampsOfEquipments(List<LampData> equipmentsWithLdc)
        {
            var resultDictionary = new Dictionary<int, List<LampData>>();
            // convert lamp list to dictionary, keyed by equipment ID
            if (equipmentsWithLdc != null)
            {
                foreach (LampData lampData in equipmentsWithLdc)
                {
                    // Duplicates are skipped by LampData reference equality within each equipment
                    // ID.
                    if (resultDictionary.ContainsKey(lampData.Equip.ID))
                    {
                        if (resultDictionary[lampData.Equip.ID] != null)
                        {
                            if (!resultDictionary[lampData.Equip.ID].Contains(lampData))
                            {
                                resultDictionary[lampData.Equip.ID].Add(lampData);
                            }
                        }
                        else
                        {
                            resultDictionary[lampData.Equip.ID] = new List<LampData> { lampData };
                        }
                    }
                    else
                    {
                        resultDictionary.Add(lampData.Equip.ID, new List<LampData> { lampData });
                    }
                }
            }

            return resultDictionary;
        }

        /// <summary>
        /// Returns the current version from the assembly which matches the path.
        /// </summary>
        /// <param name="path">path and file name of the .dll</param>
        /// <returns></returns>
        public static string GetFileVersion(string path)
        {
            if (System.IO.File.Exists(path))
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(path);

                // A file without version info yields an empty string, not null.
                return fileVersionInfo.FileVersion ?? "";
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region helperMethodsIesLdt
        /// <summary>
        /// writes case width, case length, case height according to needs of ies file format
        /// </summary>
        /// <param name="width">case width</param>
        /// <param name="length">case length</param>
        /// <param name="height">case height</param>
        /// <param name="isRound">is case round?</param>
        private static void DoIESDimensions(ref double width, ref double length, ref double height, double isRound, bool rotateIes)
        {
            // A round item with no width and no height becomes a disk whose diameter is the
            // length. Example: length 0.3 gives width -0.3 and length -0.3.
            if (isRound == 1 && width == 0 && height == 0)//RoundSE_Zero
            {
                length = Math.Abs(length);
                width = -length;
                length = -length;
                return;
            }

            // With rotation, a round item with zero length also takes its remaining side as a
            // negative diameter.
            if ((isRound == 1 && width == 0) || (isRound == 1 && length == 0 && rotateIes != false))
            {
                if (length != 0)
                {
                    length = Math.Abs(length);
                    width = -length;
                    length = -length;
                    return;
                }
                if (width != 0)
                {
                    width = Math.Abs(width);
                    length = -width;
                    width = -width;
                    return;
                }
            }
            else
            {
                if (isRound == 1 && width > 0 && length == 0)
                {
                    length = -(width);
                    width = -(width);
                    return;
                }

                if (isRound == 1 && width == 0 && length > 0)
                {
                    width = -(length);
                    length = -(length);
                    return;
                }

                // A round item with both sides set keeps each side as a negative value. Example:
                // 0.2 x 0.4 gives -0.2 x -0.4.
                if (isRound == 1 && width > 0 && length > 0)
                {
                    width = -(width);
                    length = -(length);
                    return;
                }

                // A rectangular item with one side missing becomes square. Example: length 0.5 and
                // width 0 give 0.5 x 0.5.
                if (isRound == 0 && width == 0 && length > 0)
                {
                    width = length;
                    return;
                }

                if (isRound == 0 && width > 0 && length == 0)
                {
                    length = width;
                    return;
                }
            }
        }

        /// <summary>
        /// checks if this line contains tilt
        /// </summary>
        /// <param name="line"></param>
        /// <returns>contains tilt</returns>
        private static bool TiltLineFinder(string line)
        {
            return line.StartsWith("TILT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// final methods to write values in dictionary
        /// </summary>
        /// <param name="di"></param>
        /// <param name="leo"></param>
        /// <param name="wallMount"></param>
        /// <param name="values"></param>
        /// <param name="lamps"></param>
        /// <param name="lampsWithLdc"></param>
        /// <param name="equipmentsWithLdc"></param>
        /// <param name="rotateIes"></param>
        public static void FillValues(DataItem di, LEO leo, bool wallMount, out Dictionary<string, double> values, out List<LampData> lamps, out List<LampData> lampsWithLdc, out List<LampData> equipmentsWithLdc, bool rotateIes)
        {
            values = new Dictionary<string, double>()
            {
                {TextLeoLength, 0.0}, {TextLeoWidth, 0.0},
                {TextCaseLength, 0.0}, {TextCaseWidth, 0.0}, {TextCaseHeight, 0.0},
                {TextC0, 0.0}, {TextC90, 0.0}, {TextC180, 0.0}, {TextC270, 0.0},
                {ConstIsRound, 0.0}, {LeoIsRound, 0.0}
            };

            lamps = new List<LampData>();
            lampsWithLdc = new List<LampData>();
            equipmentsWithLdc = new List<LampData>();

            string length = FillDiValues(di, wallMount, ref values);
            FillLeoValues(leo, length, ref values, rotateIes);
            FillLampLists(leo, ref lamps, ref lampsWithLdc);
            FillLdcEquipmentList(leo, ref equipmentsWithLdc);
        }

        /// <summary>
        /// Fill list of lampData either with lamps or with ldc´s, which are given to leo
        /// </summary>
        /// <param name="leo">dataItem of article, which contains some information about lamp or ldc</param>
        /// <param name="lamps">list, where lamps are added</param>
        /// <param name="lampsWithLdc">list, where ldc´s are added</param>
        private static void FillLampLists(LEO leo, ref List<LampData> lamps, ref List<LampData> lampsWithLdc)
        {
            if (leo != null)
            {
                if (leo.LampData != null && leo.LampData.Equip != null)
                {
                    if (leo.LampData.Lamp != null)
                    {
                        // A lamp goes to the plain list when overriding is forbidden on the
                        // surface or the equipment, or when the lamp has no photometry. Otherwise
                        // its own LDC is exported separately.
                        if (leo.LightEmittingSurface.LampCanOverridePhotometry == false || leo.LampData.Lamp.PhotometryFile == null || leo.LampData.Equip.LampCanOverridePhotometry == false)
                        {
                            lamps.Add(leo.LampData);
                        }
                        else if (leo.LampData.Lamp.PhotometryFile != null && leo.LampData.Equip.LampCanOverridePhotometry)
                        {
                            lampsWithLdc.Add(leo.LampData);
                        }
                    }
                    else if (leo.LampData.Module != null)
                    {
                        FillLampListsWithModules(leo.LampData.Module, leo.LightEmittingSurface.LampCanOverridePhotometry, leo.LampData.Equip.LampCanOverridePhotometry, ref lamps, ref lampsWithLdc);
                    }
                }

                if (leo.LampDataOptionals != null)
                {
                    foreach (LampData lampData in leo.LampDataOptionals)
                    {
                        if (lampData != null)
                        {
                            if (lampData.Lamp != null)
                            {
                                // For optional lamps only the equipment flag is checked here. The
                                // surface flag is checked later in the export loop.
                                if (lampData.Lamp.PhotometryFile == null || lampData.Equip.LampCanOverridePhotometry == false)
                                {
                                    lamps.Add(lampData);
                                }
                                else if (lampData.Lamp.PhotometryFile != null && lampData.Equip.LampCanOverridePhotometry)
                                {
                                    lampsWithLdc.Add(lampData);
                                }
                            }
                            else if (lampData.Module != null)
                            {
                                FillLampListsWithModules(lampData.Module, leo.LightEmittingSurface.LampCanOverridePhotometry, lampData.Equip.LampCanOverridePhotometry, ref lamps, ref lampsWithLdc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fill list of lampData with lamps or ldc´s via a module either to generate dynamic ldc or to get lamps
        /// </summary>
        /// <param name="module">the module of the dataItem of an article</param>
        /// <param name="lamps">here are lamp´s added</param>
        /// <param name="lampsWithLdc">here are ldc´s added, Note: we do support dynamic photometry generation only, because module ldc´s are only used for dynamic generations within inarchi cameras</param>
        private static void FillLampListsWithModules(Structure.Module module, bool leoLetOverwrite, bool equipmentCanOverwrite, ref List<LampData> lamps, ref List<LampData> lampsWithLdc)
        {
            if (module != null)
            {
                //if overwriting is not allowed or the first geometry is no ldc geometry, take the lamps and equipments of the channels
                if (!leoLetOverwrite || !equipmentCanOverwrite || module.Geometries == null || module.Geometries.Count == 0 || !(module.Geometries[0] is PhotometricGeometry))
                {
                    foreach (Channel chan in module.Channels)
                    {
                        // Only channels with exactly an equipment and a lamp geometry, in either
                        // order, yield a lamp entry.
                        if (chan.Geometries.Count == 2)
                        {
                            var lampdata = new LampData();
                            if (chan.Geometries[0] is Equipment)
                            {
                                lampdata.Equip = (Equipment)chan.Geometries[0];
                                lampdata.Lamp = (LampGeometry)chan.Geometries[1];
                            }
                            else
                            {
                                lampdata.Equip = (Equipment)chan.Geometries[1];
                                lampdata.Lamp = (LampGeometry)chan.Geometries[0];
                            }
                            lamps.Add(lampdata);
                        }
                    }
                }
                //otherwise add the ldc of the first geometry
                else
                {
                    PhotometricGeometry phGeo = (PhotometricGeometry)module.Geometries[0];
                    if (phGeo.LDC != null)
                    {
                        var lampdata = new LampData();
                        if (lampdata.Lamp == null)
                            lampdata.Lamp = new LampGeometry();
                        // A placeholder lamp carries the module LDC. It has no LampData, so its
                        // flux counts as unknown.
                        lampdata.Lamp.PhotometryFile = phGeo.LDC;
                        lampsWithLdc.Add(lampdata);
                    }
                }
            }
        }

        /// <summary>
        /// Fill list of lampData with equipments, which override the leo´s photometry
        /// </summary>
        /// <param name="leo">the dataitem for an article</param>
        /// <param name="equipmentsWithLdc">list, to be filled with lampData containing equipments and their ldc´s</param>
        private static void FillLdcEquipmentList(LEO leo, ref List<LampData> equipmentsWithLdc)
        {
            // An equipment photometry is exported separately only when both the equipment and the
            // surface allow lamp overrides.
            if (leo.LampData != null && leo.LampData.Lamp != null && leo.LampData.Equip != null && leo.LampData.Equip.PhotometryFile != null && leo.LampData.Equip.LampCanOverridePhotometry && leo.LightEmittingSurface.LampCanOverridePhotometry)
            {
                equipmentsWithLdc.Add(leo.LampData);
            }

            if (leo.LampDataOptionals != null)
            {
                foreach (LampData lampData in leo.LampDataOptionals)
                {
                    if (lampData != null && lampData.Equip.PhotometryFile != null && lampData.Equip.LampCanOverridePhotometry && leo.LightEmittingSurface.LampCanOverridePhotometry)
                    {
                        equipmentsWithLdc.Add(lampData);
                    }
                }
            }
        }

        /// <summary>
        /// Fill dictionary with values from leo dataItem
        /// </summary>
        /// <param name="leo"></param>
        /// <param name="length"></param>
        /// <param name="values"></param>
        private static void FillLeoValues(LEO leo, string length, ref Dictionary<string, double> values, bool rotateIes)
        {
            values[LeoIsRound] = 0.0;

            // The surface counts as round when its 2D shape is a circle.
            if (leo.LightEmittingSurface.GeoData.Shape2D == (int)Constants.ULDShapes2D.ULD_SHAPE2D_Circle)
                values[LeoIsRound] = 1.0;

            if (leo.LightEmittingSurface.Shape2D == (int)Constants.ULDShapes2D.ULD_SHAPE2D_Parallelogram)
            {
                // The axis named by the housing picks which surface size is its length. The width
                // falls back to Z when the other size is 0.
                switch (length)
                {
                    case "Y":
                        values[TextLeoLength] = leo.LightEmittingSurface.SizeY;
                        values[TextLeoWidth] = (leo.LightEmittingSurface.SizeX == 0) ? leo.LightEmittingSurface.SizeZ : leo.LightEmittingSurface.SizeX;
                        break;
                    case "X":
                        values[TextLeoLength] = leo.LightEmittingSurface.SizeX;
                        values[TextLeoWidth] = (leo.LightEmittingSurface.SizeY == 0) ? leo.LightEmittingSurface.SizeZ : leo.LightEmittingSurface.SizeY;
                        break;
                    case "Z":
                        values[TextLeoLength] = leo.LightEmittingSurface.SizeZ; ;
                        values[TextLeoWidth] = (leo.LightEmittingSurface.SizeX == 0) ? leo.LightEmittingSurface.SizeY : leo.LightEmittingSurface.SizeX;
                        break;
                }
            }
            else
                values[TextLeoWidth] = 0;

            if (values[TextLeoLength] == 0)
            {
                // When the length is still 0, the first nonzero size not already used as width is
                // taken, in the order Z, X, Y. An equal pair still counts as a distinct side.
                if (leo.LightEmittingSurface.SizeZ != 0 && values[TextLeoWidth] != leo.LightEmittingSurface.SizeZ || (leo.LightEmittingSurface.SizeZ != 0 && (leo.LightEmittingSurface.SizeZ == leo.LightEmittingSurface.SizeY || leo.LightEmittingSurface.SizeZ == leo.LightEmittingSurface.SizeX)))
                {
                    values[TextLeoLength] = leo.LightEmittingSurface.SizeZ;
                }
                else if (leo.LightEmittingSurface.SizeX != 0 && values[TextLeoWidth] != leo.LightEmittingSurface.SizeX || (leo.LightEmittingSurface.SizeX != 0 && (leo.LightEmittingSurface.SizeX == leo.LightEmittingSurface.SizeY || leo.LightEmittingSurface.SizeX == leo.LightEmittingSurface.SizeZ)))
                {
                    values[TextLeoLength] = leo.LightEmittingSurface.SizeX;
                }
                else
                {
                    values[TextLeoLength] = leo.LightEmittingSurface.SizeY;
                }
            }
            if (values[TextLeoWidth] == 0)
            {
                if (leo.LightEmittingSurface.SizeZ != 0 && values[TextLeoLength] != leo.LightEmittingSurface.SizeZ || (leo.LightEmittingSurface.SizeZ != 0 && (leo.LightEmittingSurface.SizeZ == leo.LightEmittingSurface.SizeY || leo.LightEmittingSurface.SizeZ == leo.LightEmittingSurface.SizeX)))
                {
                    values[TextLeoWidth] = leo.LightEmittingSurface.SizeZ;
                }
                else if (leo.LightEmittingSurface.SizeX != 0 && values[TextLeoLength] != leo.LightEmittingSurface.SizeX || (leo.LightEmittingSurface.SizeX != 0 && (leo.LightEmittingSurface.SizeX == leo.LightEmittingSurface.SizeY || leo.LightEmittingSurface.SizeX == leo.LightEmittingSurface.SizeZ)))
                {
                    values[TextLeoWidth] = leo.LightEmittingSurface.SizeX;
                }
                else
                {
                    values[TextLeoWidth] = leo.LightEmittingSurface.SizeY;
                }
            }

            // With IES rotation the surface length and width are exchanged.
            if (rotateIes)
            {
                double xxy;
                xxy = values[TextLeoLength];
                values[TextLeoLength] = values[TextLeoWidth];
                values[TextLeoWidth] = xxy;
            }


            if (leo.LightEmittingSurface.CHeights != null)
            {
                values[TextC0] = leo.LightEmittingSurface.CHeights.HeightC0;
                values[TextC90] = leo.LightEmittingSurface.CHeights.HeightC90;
                values[TextC180] = leo.LightEmittingSurface.CHeights.HeightC180;
                values[TextC270] = leo.LightEmittingSurface.CHeights.HeightC270;
            }
        }

        /// <summary>
        /// Fill dictionary with values from dataItem
        /// </summary>
        /// <param name="di">the DataItem of an article</param>
        /// <param name="wallMount">flag, if article is wall mounting</param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string FillDiValues(DataItem di, bool wallMount, ref Dictionary<string, double> values)
        {
            // The shape code is stored in the dictionary so the LDT writer can check it.
            // FillValues does not preset this key.
            values[CaseShape] = di.Geo.Shape3D;

            values[TextCaseWidth] = 0.0;
            values[TextCaseLength] = 0.0;
            values[TextCaseHeight] = 0.0;

            double sizeY = di.Geo.SizeY;
            double sizeX = di.Geo.SizeX;

            string length = "Y";
            values[TextCaseHeight] = di.Geo.SizeZ;

            if (sizeY != 0)
            {
                values[TextCaseLength] = sizeY;
            }

            // For these round shapes the housing width is 0. The truncated cone also loses its
            // height.
            if (di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_Revolution_circle ||
                di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_TruncatedCone ||
                di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_ExtrudedCylinder)
            {
                values[ConstIsRound] = 1.0;
                values[TextCaseWidth] = 0.0;
                if (di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_TruncatedCone)
                {
                    values[TextCaseHeight] = 0.0;
                }
            }
            else if (di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_Sphere ||
                     di.Geo.Shape3D == (int)Constants.ULDShapes3D.ULD_SHAPE3D_Ellispsoid)
            {
                // Spheres and ellipsoids take X as length and Y as width. The first width
                // assignment is overwritten.
                values[TextCaseWidth] = sizeX;
                values[ConstIsRound] = 1.0;
                values[TextCaseLength] = sizeX;
                values[TextCaseWidth] = sizeY;
            }
            else
            {
                values[TextCaseWidth] = sizeX;
                values[ConstIsRound] = 0.0;
            }

            if (wallMount)
            {
                // Wall mounting exchanges housing height and width.
                double temp = values[TextCaseHeight];
                values[TextCaseHeight] = values[TextCaseWidth];
                values[TextCaseWidth] = temp;
            }

            return length;
        }

        private double GetCHeightForIES(double heightC0, double heightC90, double heightC180, double heightC270)
        {
            // C0 is used only when at least one other plane height is positive as well. Otherwise
            // the first positive of C90, C180 and C270 wins. Example: 0.1, 0, 0, 0 gives 0.
            if (heightC0 > 0)
            {
                if (heightC90 > 0 || heightC180 > 0 || heightC270 > 0)
                {
                    return heightC0;
                }
            }
            if (heightC90 > 0)
            {
                return heightC90;
            }
            if (heightC180 > 0)
            {
                return heightC180;
            }
            if (heightC270 > 0)
            {
                return heightC270;
            }
            return 0;
        }

        /// <summary>
        /// | Write new LDT / IES file |
        /// </summary>
        /// <param name="ldc">The ldc of a dataItem of an article</param>
        /// <param name="targetDir">the target direction, where new ies / ldt file has to be written</param>
        /// <param name="outputType">if this is none, ldt & ies will be given, otherwise type=((LDT || IES) -> converted, (CIB || LTL) -> as it is)</param>
        /// <param name="fileNameWithoutExt">new filename without extension</param>
        /// <param name="values">dictionary with values from dataItem to be written inside new file</param>
        /// <param name="manufName">ManufactuerName, originally new External Identifier</param>
        /// <param name="artName">article name</param>
        /// <param name="artNo">article number</param>
        /// <param name="lamps">list of lamps</param>
        /// <param name="hasModel">flag, if article has model</param>
        /// <param name="description">article description</param>
        /// <param name="rotateIes">flag, if ies file has to be rotated by ninety degree (specially made for use inside of ulysses planner)</param>
        /// <param name="useModelLeoSize">value, if leos should override dimensions of model</param>
        /// <returns>generated ok?</returns>
        private bool WritePhotometricFile(File ldc, string targetDir, PhotometryType outputType, string fileNameWithoutExt, IDictionary<string, double> values,
             string manufName, string artName, string artNo, List<LampData> lamps, bool hasModel,
             string description, bool rotateIes, bool wallmount, bool useModelLeoSize, int noLamps, int rotation)
        {
            bool generatedOk = false;
            // The conversions replace the content, so they work on a copy and leave the article's file as stored.
            ldc = (File)ldc.Clone();
            // The source type decides whether a conversion is needed. Unknown content fails to
            // convert and is reported below.
            PhotometryType ldcType = TestPhotometry(ldc);
            string targetFilePath = Path.Combine(targetDir.TrimEnd('\\'), fileNameWithoutExt);

            string extension = string.Empty;
            double CHeight = GetCHeightForIES(values[TextC0], values[TextC90],
                                              values[TextC180], values[TextC270]);
            bool CpHCalculatedWithHomogeneousLDC;

            switch (outputType)
            {
                case PhotometryType.LDT:
                    extension = "ldt";
                    if (ldcType != outputType)
                    {
                        ConvertToLDT(ref ldc);
                    }
                    generatedOk = WritePhotometryToLDT(ldc, values[TextLeoLength], values[TextLeoWidth],
                                            values[TextCaseLength], values[TextCaseWidth], values[TextCaseHeight],
                                            values[TextC0], values[TextC90], values[TextC180], values[TextC270],
                                            manufName, artName, artNo, fileNameWithoutExt,
                                            targetDir, lamps, hasModel, values[ConstIsRound], wallmount, rotateIes, useModelLeoSize, values[LeoIsRound], values[CaseShape], rotation);
                    break;

                case PhotometryType.IES:
                    extension = "ies";
                    CpHCalculatedWithHomogeneousLDC = false;
                    if (ldcType != PhotometryType.IES)
                    {
                        CpHCalculatedWithHomogeneousLDC = ConvertToIES(ref ldc);
                    }
                    // A zero housing side zeroes the matching surface side before the IES is
                    // written.
                    if (values[TextCaseWidth] == 0)
                    {
                        values[TextLeoWidth] = 0;
                    }
                    if (values[TextCaseLength] == 0)
                    {
                        values[TextLeoLength] = 0;
                    }

                    generatedOk = WritePhotometryToIES(ldc, values[TextLeoLength], values[TextLeoWidth], CHeight,
                                            values[LeoIsRound], manufName, artName, artNo,
                                            fileNameWithoutExt, targetDir, lamps,
                                            hasModel, description, rotateIes, wallmount, useModelLeoSize,
                                            noLamps, CpHCalculatedWithHomogeneousLDC, rotation);
                    break;

                case PhotometryType.NONE:
                    // in case we don´t want to convert ldc´s to onother typ, we just write back the old ldc´s
                    switch (ldcType)
                    {
                        case PhotometryType.LDT:
                            extension = "ldt";
                            generatedOk = WritePhotometryToLDT(ldc, values[TextLeoLength], values[TextLeoWidth],
                                                    values[TextCaseLength], values[TextCaseWidth], values[TextCaseHeight],
                                                    values[TextC0], values[TextC90], values[TextC180], values[TextC270],
                                                    manufName, artName, artNo, fileNameWithoutExt,
                                                    targetDir, lamps, hasModel, values[ConstIsRound], wallmount, rotateIes, useModelLeoSize, values[LeoIsRound], values[CaseShape], rotation);
                            break;

                        case PhotometryType.IES:
                            extension = "ies";
                            if (values[TextCaseWidth] == 0)
                            {
                                values[TextLeoWidth] = 0;
                            }
                            if (values[TextCaseLength] == 0)
                            {
                                values[TextLeoLength] = 0;
                            }
                            generatedOk = WritePhotometryToIES(ldc, values[TextLeoLength], values[TextLeoWidth], CHeight,
                                                    values[LeoIsRound], manufName, artName, artNo,
                                                    fileNameWithoutExt, targetDir, lamps,
                                                    hasModel, description, rotateIes, wallmount, useModelLeoSize,
                                                    noLamps, false, rotation);
                            break;

                        case PhotometryType.TM14:
                            extension = "cib";
                            // CIBSE and LTLI files are copied unchanged. Success means only that
                            // the file exists afterwards.
                            Structure.Helper.Bytes2File(ldc.BinaryContent, targetFilePath + ".cib");
                            generatedOk = System.IO.File.Exists(targetFilePath + ".cib");
                            break;

                        case PhotometryType.LTLI:
                            extension = "ltl";
                            Structure.Helper.Bytes2File(ldc.BinaryContent, targetFilePath + ".ltl");
                            generatedOk = System.IO.File.Exists(targetFilePath + ".ltl");
                            break;
                    }

                    break;
            }

            if (!generatedOk)
            {
                // A failed write is recorded with a null exception under the target path and
                // extension.
                AddError(string.Format("{0}.{1}", targetFilePath, extension), null);
            }

            return generatedOk;
        }

        private static bool ConvertToIES(ref File ldc)
        {
            // convert ldt to ies
            if (TestPhotometry(ldc) != PhotometryType.LDT)
            {
                bool worked = ConvertToLDT(ref ldc);
                if (!worked)
                    return false;
            }

            var pc = new PhotometricConverter();
            pc.LoadByteArray(ldc.BinaryContent, ldc.FileName);
            // Takes the multiplier left in the static field by the export loop. It is 0 whenever
            // no lamp flux was known.
            pc.MultiplierFactor = _multiplierFactor;
            ldc.BinaryContent = pc.ConvertFile(PhotometryType.IES);

            return true;
        }

        private static bool ConvertToLDT(ref File ldc)
        {
            try
            {
                var ldcData = (Object)ldc.BinaryContent;
                var uldData = new Landeno.Ralneren.UnifiedLuminaireData.Product();
                uldData.LoadFromSafearray(ref ldcData);

                // Only the first photometry of the first luminaire in the converted product is
                // kept.
                ldc.BinaryContent = (byte[])uldData[0][0].SaveAsSafearray(0);

                return ldc.BinaryContent != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the header of ldt as byte array to have less write actions
        /// </summary>
        /// <param name="ldc"></param>
        /// <param name="leoLength"></param>
        /// <param name="leoWidth"></param>
        /// <param name="caseLength"></param>
        /// <param name="caseWidth"></param>
        /// <param name="caseHeight"></param>
        /// <param name="c0"></param>
        /// <param name="c90"></param>
        /// <param name="c180"></param>
        /// <param name="c270"></param>
        /// <param name="manufName"></param>
        /// <param name="artName"></param>
        /// <param name="artNo"></param>
        /// <param name="targetFileName"></param>
        /// <param name="targetDir"></param>
        /// <param name="lamps"></param>
        /// <param name="hasModel"></param>
        /// <param name="isRound"></param>
        /// <param name="wallmount"></param>
        /// <param name="rotateIES"></param>
        /// <param name="useModelLeoSize"></param>
        /// <returns></returns>
        public static byte[] GetPhotometryFromLDT(File ldc, double leoLength, double leoWidth, double caseLength,
            double caseWidth, double caseHeight, double c0, double c90, double c180, double c270, string manufName,
            string artName, string artNo, string targetFileName, string targetDir, List<LampData> lamps,
            bool hasModel, double isRound, bool wallmount, bool rotateIES, bool useModelLeoSize)
        {
            if (TestPhotometry(ldc) != PhotometryType.LDT)
                return null;

            string allLines = System.Text.Encoding.ASCII.GetString(ldc.BinaryContent);
            var ldcLines = new List<string>(allLines.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n'));

            if (!targetFileName.EndsWith(".ldt", StringComparison.CurrentCultureIgnoreCase))
            {
                targetFileName += ".ldt";
            }

            ldcLines[(int)FixedLdtLines.ManufName] = manufName ?? string.Empty;

            ldcLines[(int)FixedLdtLines.ArtName] = artName;
            ldcLines[(int)FixedLdtLines.ArtNo] = artNo;
            ldcLines[(int)FixedLdtLines.FileName] = targetFileName;

            // no model part
            if (!hasModel)
            {
                // Sizes are held in metres and written to the LDT as whole millimetres. Example:
                // 0.25 m becomes "250".
                ldcLines[(int)FixedLdtLines.CaseLength] = (caseLength * 1000).ToString("0");
                ldcLines[(int)FixedLdtLines.CaseWidth] = (caseWidth * 1000).ToString("0");
                // A round housing with no height gets its length as height, so a disk still has a
                // nonzero third dimension.
                ldcLines[(int)FixedLdtLines.CaseHeight] = (isRound == 1 && caseHeight == 0) ?
                    (caseLength * 1000).ToString("0") : (caseHeight * 1000).ToString("0");
                ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
            }
            else
            {
                // Surface sizes from the database are used only when both are nonzero and the
                // model may not override them. Otherwise the model is measured.
                if (!useModelLeoSize && leoLength != 0 && leoWidth != 0)
                {
                    ldcLines[(int)FixedLdtLines.CaseLength] = (caseLength * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.CaseWidth] = (caseWidth * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.CaseHeight] = (isRound == 1 && caseHeight == 0) ?
                        (caseLength * 1000).ToString("0") : (caseHeight * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
                }
                else
                {
                    double m_caseLength = 0f;
                    double m_caseWidth = 0f;
                    double m_caseHeigth = 0f;
                    double m_leoLength = 0f;
                    double m_leoWidth = 0f;
                    if (GetCaseAndLeoFromModel(ref m_caseLength, ref m_caseWidth, ref m_caseHeigth, ref m_leoLength,
                        ref m_leoWidth, wallmount, rotateIES))
                    {
                        // If reading the model fails, the housing and surface lines keep the
                        // values of the source file.
                        ldcLines[(int)FixedLdtLines.CaseLength] = (m_caseLength * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.CaseWidth] = (m_caseWidth * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.CaseHeight] = (m_caseHeigth * 1000).ToString("0");

                        // The model's surface size is taken only when both sides are nonzero.
                        // Otherwise the database surface sizes are written, with the model's
                        // housing.
                        if (m_leoWidth == 0 || m_leoLength == 0)
                        {
                            ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                            ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
                        }
                        else
                        {
                            ldcLines[(int)FixedLdtLines.LeoLength] = (m_leoLength * 1000).ToString("0");
                            ldcLines[(int)FixedLdtLines.LeoWidth] = (m_leoWidth * 1000).ToString("0");
                        }
                    }
                }
            }

            ldcLines[(int)FixedLdtLines.C0] = (c0 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C90] = (c90 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C180] = (c180 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C270] = (c270 * 1000).ToString("0");

            //customLamps
            if (lamps != null)
            {
                // The lamp count line must hold an integer. Other text throws out of this method.
                int number = Convert.ToInt32(ldcLines[(int)FixedLdtLines.NumberLamps].Trim());
                // The lamp blocks of the LDT are six lines each, starting right after the
                // number-of-lamps line.
                List<string> temp = ldcLines.GetRange((int)FixedLdtLines.NumberLamps + 1, number * 6);
                ldcLines.RemoveRange((int)FixedLdtLines.NumberLamps + 1, (number * 6));
                int numLamp = 0;

                foreach (LampData lampData in lamps)
                {
                    if (lampData.Lamp != null && lampData.Equip != null)
                    {
                        numLamp++;
                        // Every block is inserted at the same fixed position, so each later lamp's
                        // block lands in front of the earlier ones.
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 1, lampData.Equip.NoLamps.ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 2, lampData.Lamp.GetName(0));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 3,
                                        ((lampData.Lamp.LampData.CorrectionFactor * lampData.Equip.NoLamps) *
                                         lampData.Lamp.LampData.Flux).ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 4, lampData.Lamp.GetLampColor(0));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 5,
                                        lampData.Lamp.LampData.ColorIndex.ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 6,
                                        lampData.Equip.TotalLoad.ToString("0"));
                    }
                }

                // The original blocks kept in temp are put back with their count only when no new
                // block was written.
                if (numLamp != 0)
                {
                    ldcLines[(int)FixedLdtLines.NumberLamps] = numLamp.ToString("0");
                }
                else
                {
                    ldcLines[(int)FixedLdtLines.NumberLamps] = number.ToString("0");
                    ldcLines.InsertRange((int)FixedLdtLines.NumberLamps + 1, temp);
                }
            }

            // Lines are joined with CRLF and ASCII-encoded. Characters outside ASCII become "?"
            // through ASCIIEncoding.
            return StringToByteArray(ldcLines.Aggregate("", (current, s) => current + (s + "\r\n")));
        }

        #region GetLdt
        private static byte[] StringToByteArray(string str)
        {
            var enc = new ASCIIEncoding();
            return enc.GetBytes(str);
        }
        #endregion

        /// <summary>
        /// will write back a ldt file, which fits to dialux norms
        /// </summary>
        /// <param name="ldc">the DataPhotometry instance, with binary, which get´s rewritten</param>
        /// <param name="leoLength">how long is the leo</param>
        /// <param name="leoWidth">how long is the leo</param>
        /// <param name="caseLength">how long is the leo</param>
        /// <param name="caseWidth">how long is the leo</param>
        /// <param name="caseHeight">how long is the leo</param>
        /// <param name="c0">c0 plane height</param>
        /// <param name="c90">c90 plane height</param>
        /// <param name="c180">c180 plane height</param>
        /// <param name="c270">c270 plane height</param>
        /// <param name="manufName">ManufacturerName of Product, originally new External Identifier</param>
        /// <param name="artName">Name of product</param>
        /// <param name="artNo">Number of product</param>
        /// <param name="targetFileName">filename</param>
        /// <param name="targetDir">targetDir</param>
        /// <param name="lamps">List of lamps of a dataItem</param>
        /// <param name="hasModel">Flag, if DataItem has model</param>
        /// <param name="isRound">Flag, if model is round or not</param>
        /// <param name="wallmount">Flag, if product is wallmounted</param>
        /// <param name="rotateIES">Flag, if IES has to be rotated (Special manufac. norms)</param>
        /// <param name="useModelLeoSize">value of, if leo has to override model roepresentation</param>
        /// <returns>Flag, if whole process worked</returns>
        public static bool WritePhotometryToLDT(File ldc, double leoLength, double leoWidth, double caseLength,
            double caseWidth, double caseHeight, double c0, double c90, double c180, double c270, string manufName, string artName, string artNo, string targetFileName,
            string targetDir, List<LampData> lamps, bool hasModel, double isRound, bool wallmount, bool rotateIES, bool useModelLeoSize, double leoIsRound, double shape, int rotation)
        {
            if (TestPhotometry(ldc) != PhotometryType.LDT)
                return false;

            //detect absolute photometry
            bool isAbsolutPho = false;
            using (var apt = new AbsolutePhotometryTools())
            {
                if (apt.IsLDCFileAbsolute(ldc.BinaryContent))
                {
                    isAbsolutPho = true;
                }
            }
            //also check the field in camera db
            if (lamps.Count > 0 && lamps[0].Lamp.LampData.IsAbsolutePhotometry)
            {
                isAbsolutPho = true;
            }

            string allLines = System.Text.Encoding.ASCII.GetString(ldc.BinaryContent);
            var ldcLines = new List<string>(allLines.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n'));

            if (!targetFileName.EndsWith(".ldt", StringComparison.CurrentCultureIgnoreCase))
            {
                targetFileName += ".ldt";
            }
            int numPlanes = 0;
            double[] CPlaneValues;
            double parsedNumPlanes;
            // Line 3 of an LDT holds the number of C-planes. It sizes the angle array read later.
            PhotometricConverter.ParseToDouble(ldcLines[3], out parsedNumPlanes);
            numPlanes = Convert.ToInt32(parsedNumPlanes);
            CPlaneValues = new double[numPlanes];

            ldcLines[(int)FixedLdtLines.ManufName] = manufName ?? string.Empty;

            // Line breaks inside the article name would shift every following fixed LDT line.
            artName = artName.Replace("\n", "");

            ldcLines[(int)FixedLdtLines.ArtName] = artName;
            ldcLines[(int)FixedLdtLines.ArtNo] = artNo;
            ldcLines[(int)FixedLdtLines.FileName] = targetFileName;

            // no model part
            if (!hasModel)
            {
                ldcLines[(int)FixedLdtLines.CaseLength] = (caseLength * 1000).ToString("0");
                ldcLines[(int)FixedLdtLines.CaseWidth] = (caseWidth * 1000).ToString("0");
                ldcLines[(int)FixedLdtLines.CaseHeight] = (isRound == 1 && caseHeight == 0) ?
                    (caseLength * 1000).ToString("0") : (caseHeight * 1000).ToString("0");
                // For these housing shape codes the LDT width is forced to 0.
                if (shape == 2.0 || shape == 8.0 || shape == 16.0)
                {
                    ldcLines[(int)FixedLdtLines.CaseWidth] = 0.ToString("0");
                }

                // A round surface is written with its length as diameter and width 0.
                if (leoIsRound == 1)
                {
                    ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.LeoWidth] = 0.ToString("0");
                }
                else
                {
                    ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
                }
            }
            else
            {
                if (!useModelLeoSize && leoLength != 0 && leoWidth != 0)
                {
                    ldcLines[(int)FixedLdtLines.CaseLength] = (caseLength * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.CaseWidth] = (caseWidth * 1000).ToString("0");
                    ldcLines[(int)FixedLdtLines.CaseHeight] = (isRound == 1 && caseHeight == 0) ?
                        (caseLength * 1000).ToString("0") : (caseHeight * 1000).ToString("0");
                    if (leoIsRound == 1)
                    {
                        ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.LeoWidth] = 0.ToString("0");
                    }
                    else
                    {
                        ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
                    }
                }
                else
                {
                    double m_caseLength = 0f;
                    double m_caseWidth = 0f;
                    double m_caseHeigth = 0f;
                    double m_leoLength = 0f;
                    double m_leoWidth = 0f;
                    if (GetCaseAndLeoFromModel(ref m_caseLength, ref m_caseWidth, ref m_caseHeigth, ref m_leoLength,
                        ref m_leoWidth, wallmount, rotateIES))
                    {
                        ldcLines[(int)FixedLdtLines.CaseLength] = (m_caseLength * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.CaseWidth] = (m_caseWidth * 1000).ToString("0");
                        ldcLines[(int)FixedLdtLines.CaseHeight] = (m_caseHeigth * 1000).ToString("0");

                        if (m_leoLength == 0 || m_leoWidth == 0)
                        {
                            if (leoIsRound == 1)
                            {
                                ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                                ldcLines[(int)FixedLdtLines.LeoWidth] = 0.ToString("0");
                            }
                            else
                            {
                                ldcLines[(int)FixedLdtLines.LeoLength] = (leoLength * 1000).ToString("0");
                                ldcLines[(int)FixedLdtLines.LeoWidth] = (leoWidth * 1000).ToString("0");
                            }
                        }
                        else
                        {
                            if (leoIsRound == 1)
                            {
                                ldcLines[(int)FixedLdtLines.LeoLength] = (m_leoLength * 1000).ToString("0");
                                ldcLines[(int)FixedLdtLines.LeoWidth] = 0.ToString("0");
                            }
                            else
                            {
                                ldcLines[(int)FixedLdtLines.LeoLength] = (m_leoLength * 1000).ToString("0");
                                ldcLines[(int)FixedLdtLines.LeoWidth] = (m_leoWidth * 1000).ToString("0");
                            }
                        }
                    }
                }
            }

            ldcLines[(int)FixedLdtLines.C0] = (c0 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C90] = (c90 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C180] = (c180 * 1000).ToString("0");
            ldcLines[(int)FixedLdtLines.C270] = (c270 * 1000).ToString("0");

            //customLamps
            if (lamps != null)
            {
                int number = Convert.ToInt32(ldcLines[(int)FixedLdtLines.NumberLamps].Trim());
                // Each lamp set in an LDT takes six lines: count, type, flux, colour, colour
                // rendering and wattage. The old blocks are cut out and kept so they can be
                // restored if no usable lamp is found.
                List<string> temp = ldcLines.GetRange((int)FixedLdtLines.NumberLamps + 1, number * 6);
                ldcLines.RemoveRange((int)FixedLdtLines.NumberLamps + 1, (number * 6));

                //save CplaneValues for comparison later, they follow the ten direct ratios
                for (int i = 0; i < numPlanes; i++)
                {
                    // The offset of 10 skips the ten direct-ratio lines that follow the lamp
                    // blocks. This must run after the old lamp blocks were removed, so the index
                    // lands on the first C-plane angle.
                    PhotometricConverter.ParseToDouble(ldcLines[i + (int)FixedLdtLines.NumberLamps + 1 + 10],
                        out CPlaneValues[i]);
                }

                int numLamp = 0;

                foreach (LampData lampData in lamps)
                {
                    if (lampData.Lamp != null && lampData.Equip != null)
                    {
                        // The offset numLamp*6 places each new block after the previous one, so
                        // the list order is kept in the file. Absolute photometry writes -1 as
                        // lamp count.
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 1 + (numLamp * 6), isAbsolutPho ? "-1" : lampData.Equip.NoLamps.ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 2 + (numLamp * 6), lampData.Lamp.GetName(0));
                        // Flux written is correction factor times lamp count times lamp flux.
                        // Example: 0.9 * 2 * 1000 = 1800.
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 3 + (numLamp * 6),
                                        ((lampData.Lamp.LampData.CorrectionFactor * lampData.Equip.NoLamps) *
                                        lampData.Lamp.LampData.Flux).ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 4 + (numLamp * 6), lampData.Lamp.GetLampColor(0));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 5 + (numLamp * 6),
                                        lampData.Lamp.LampData.ColorIndex.ToString("0"));
                        ldcLines.Insert((int)FixedLdtLines.NumberLamps + 6 + (numLamp * 6),
                                        lampData.Equip.TotalLoad.ToString("#0.###", CultureInfo.InvariantCulture));
                        numLamp++;
                    }
                }

                if (numLamp != 0)
                {
                    ldcLines[(int)FixedLdtLines.NumberLamps] = numLamp.ToString("0");
                }
                else
                {
                    // Without any usable lamp the original count and blocks are restored
                    // unchanged.
                    ldcLines[(int)FixedLdtLines.NumberLamps] = number.ToString("0");
                    ldcLines.InsertRange((int)FixedLdtLines.NumberLamps + 1, temp);
                }
                // Absolute photometry always declares one lamp set, whatever was written above.
                if (isAbsolutPho) { ldcLines[(int)FixedLdtLines.NumberLamps] = 1.ToString("0"); }
            }

            //Calculate CHeight to write in first line. nessesary to CalculateNewVales after (if CplaneHeights are caculated with HomogenicLDC)
            double calculatedDeltaC = CalculateDeltaC(CPlaneValues);
            double validateCValueHeader = 0;
            PhotometricConverter.ParseToDouble(ldcLines[4], out validateCValueHeader);
            // Line 4 is overwritten only when the derived spacing differs and could be derived
            // (not -1).
            if (validateCValueHeader != calculatedDeltaC && calculatedDeltaC != -1)
            {
                ldcLines[4] = calculatedDeltaC.ToString("#0.###", CultureInfo.InvariantCulture);
            }

            //Write File
            var pathToLdtFileArray = GetTargetPath(targetDir, targetFileName, manufName, lamps, artNo);
            // Non-ASCII characters are removed because the lines are written and re-read with
            // ASCII encoding.
            ldcLines = ldcLines.Select(StripNonAsciiCharacters).ToList();

            //if rotation is needed, the lines are read as eulumdat, rotated and written back
            if (rotation != 0 && CanUseRotation(manufName))
            {
                // The lines are joined with a bare "\r" as the byte stream for LDTFile.Read.
                byte[] ldcByteArray = ldcLines.SelectMany(s => Encoding.ASCII.GetBytes(s + "\r")).ToArray();
                IEulumdat2Writable eulumdat2Writable = LDTFile.Read(ldcByteArray);
                eulumdat2Writable.Rotate(new Rotation() { Direction = Direction.Clockwise, Degree = GetDegreeForRotationAngle(rotation) });
                // Intensities are divided by the OB factor after rotation. Example: OBFactor 0.8
                // scales every value by 1.25.
                eulumdat2Writable.ScaleIValues(Convert.ToSingle(1 / eulumdat2Writable.OBFactor));
                LDTFile.Write(eulumdat2Writable, pathToLdtFileArray, EulumdatFormat.Version1);
            }
            else
            {
                System.IO.File.WriteAllLines(pathToLdtFileArray, ldcLines);
            }

            return System.IO.File.Exists(pathToLdtFileArray);
        }

        private static bool CanUseRotation(string manufacturerName)
        {
            // Rotation of the output is applied only for the manufacturer names listed here,
            // compared in lower case.
            var manufacturersAbleForRotate = new List<string> { "melviza", "braroro" };
            return manufacturerName != null && manufacturersAbleForRotate.Contains(manufacturerName.ToLower(CultureInfo.InvariantCulture));

        }

        private static Degree GetDegreeForRotationAngle(int angle)
        {
            // Only exact quarter turns rotate. Any other angle, such as 45, maps to Degree0.
            switch (angle)
            {
                case 90:
                    return Degree.Degree90;
                case 180:
                    return Degree.Degree180;
                case 270:
                    return Degree.Degree270;
                default:
                    return Degree.Degree0;
            }
        }

        /// <summary>
        /// gets the target path of generated Ies/Ldt file
        /// </summary>
        /// <param name="targetDir"></param>
        /// <param name="targetFileName"></param>
        /// <param name="manufName"></param>
        /// <param name="lamps"></param>
        /// <param name="artNo"></param>
        /// <returns></returns>
        private static string GetTargetPath(string targetDir, string targetFileName, string manufName, List<LampData> lamps, string artNo)
        {
            string targetFilePath = GetFilePath(targetDir, targetFileName);

            // For the manufacturer names listed here and below, a manufacturer-specific tool
            // builds the target name from the lamps and the article number.
            if (manufName.ToLower().Equals("evrivio"))
            {
                var mft = new ManufDependentTools();
                targetFilePath = mft.GenerateEvrivioFileNameInPath(targetFilePath, lamps, artNo);
            }

            else if (manufName.ToLower().Equals("dormetra") || manufName.ToLower().Equals("sbp") || manufName.ToLower().Equals("sbp_urpbanlighting") || manufName.ToLower().Equals("prisma") || manufName.ToLower().Equals("prisma_architectural"))
            {
                var mft = new ManufDependentTools();
                targetFilePath = mft.GenerateDormetraFileNameInPath(targetFilePath, artNo, manufName);
            }

            return targetFilePath;
        }

        private static string GetFilePath(string targetDir, string targetFileName)
        {
            string filePath;
            // A drive root keeps its trailing separator. Other directories lose it before
            // combining.
            if (Path.GetPathRoot(targetDir) != targetDir) filePath = Path.Combine(targetDir.TrimEnd('\\'), targetFileName);
            else filePath = Path.Combine(targetDir, targetFileName);

            if (filePath.Length > 248)
            {
                // Keeps the last four characters (the extension with its dot) and cuts the name so
                // the path fits 248 characters. Example: a directory of 100 characters leaves 248
                // - 4 - 100 = 144 name characters plus ".ldt".
                targetFileName = targetFileName.Substring(0, 248 - 4 - targetDir.Length) + targetFileName.Substring(targetFileName.Length - 4, 4);
                if (Path.GetPathRoot(targetDir) != targetDir) filePath = Path.Combine(targetDir.TrimEnd('\\'), targetFileName);
                else filePath = Path.Combine(targetDir, targetFileName);
            }

            return filePath;
        }

        /// <summary>
        /// will write a completely new IES or back a IES file, to fit norms of dialux
        /// </summary>
        /// <param name="ldc">the DataPhotometry instance, which gets completely new</param>
        /// <param name="leoLength">how long is the leo</param>
        /// <param name="leowidth">how wide is the leo</param>
        /// <param name="cHeight">what are the c-plane heights</param>
        /// <param name="isRound">is leo round?</param>
        /// <param name="manufName">ManufacturerName of product, originally new external identifier</param>
        /// <param name="artName">product name</param>
        /// <param name="artNo">product number</param>
        /// <param name="targetFileName">new filename</param>
        /// <param name="targetDir">target directory</param>
        /// <param name="lamps">list of lamps of a dataItem</param>
        /// <param name="hasModel">flag, if dataItem has model</param>
        /// <param name="description">ldc description</param>
        /// <param name="rotateIes">flag, if ldc needs a rotation by ninety degree (special manufac. norm to fit ulysses rendering)</param>
        /// <param name="wallmount">flag, if product is wallmounted</param>
        /// <param name="useModelLeoSize">boolean, if leos override model or the other way around</param>
        /// <param name="noLamps">number of lamps</param>
        /// <param name="convertedAndValuesAdapted">flag, if photometric values are in right dimension or need recalculation</param>
        /// <returns></returns>
        private static bool WritePhotometryToIES(File ldc, double leoLength, double leowidth, double cHeight, double isRound, string manufName, string artName, string artNo, string targetFileName, string targetDir, List<LampData> lamps, bool hasModel, string description, bool rotateIes, bool wallmount, bool useModelLeoSize, int noLamps, bool convertedAndValuesAdapted, int rotation)
        {
            if (TestPhotometry(ldc) != PhotometryType.IES)
                return false;

            //difference between how dialux recognizes circles and how this module processes it.. dialux is deviating
            double a, b;
            // The surface length and width are swapped unless rotation for a listed manufacturer
            // is applied. For those manufacturers the swap happens only when the rotation is 0.
            if (CanUseRotation(manufName))
            {
                if (rotation == 0)
                {
                    a = leoLength;
                    leoLength = leowidth;
                    leowidth = a;
                }
            }
            else
            {
                b = leoLength;
                leoLength = leowidth;
                leowidth = b;
            }

            var ipf = new PhotometricIESFunctions();

            string allLines = Encoding.ASCII.GetString(ldc.BinaryContent);
            var ldcLines = new List<string>(allLines.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n'));

            //delete every unnessecarry information before TILT
            ldcLines = TrimLdcLines(ldcLines);

            int tiltLine = ldcLines.FindIndex(TiltLineFinder);

            //add new header informations
            var headerInformation = new List<string>();

            headerInformation.Add("IESNA:LM-63-2002");
            headerInformation.Add(string.Format("[OTHER] Exported by Lumora photometric export module version: {0}", GetFileVersion(Assembly.GetExecutingAssembly().Location)));

            headerInformation.Add(string.Format("[MANUFAC] {0}", manufName));
            headerInformation.Add(string.Format("[LUMCAT] {0}", artNo));
            headerInformation.Add(string.Format("[LUMINAIRE] {0}", artName));

            var customLampLines = new List<string>();
            int tempIndex = 0;
            int numberOfLines = 0;
            bool foundIssueDate = false;
            // tiltLine is the TILT index before header lines are removed. Removed or rewritten tag
            // lines do not advance numberOfLines, so the loop stops after the same number of kept
            // lines.
            while (numberOfLines < tiltLine)
            {
                // The first line is the format keyword and is dropped. The new header added above
                // carries its own keyword.
                if (numberOfLines == 0)//delete manufactName
                {
                    ldcLines.RemoveAt(tempIndex);
                    numberOfLines++;
                }
                else if (ldcLines[tempIndex].StartsWith("[MANUFAC]", StringComparison.CurrentCultureIgnoreCase) ||
                    ldcLines[tempIndex].StartsWith("[LUMCAT]", StringComparison.CurrentCultureIgnoreCase) ||
                    ldcLines[tempIndex].StartsWith("[LUMINAIRE]", StringComparison.CurrentCultureIgnoreCase))//delete new header in extra function before
                {
                    ldcLines.RemoveAt(tempIndex);
                }
                else if (ldcLines[tempIndex].StartsWith("[LAMP]", StringComparison.CurrentCultureIgnoreCase) ||
                    ldcLines[tempIndex].StartsWith("[LAMPCAT]", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Existing lamp tags are moved out and are used only if no lamp from the
                    // database could be written.
                    customLampLines.Add(ldcLines[tempIndex]);
                    ldcLines.RemoveAt(tempIndex);
                }
                else if (ldcLines[tempIndex].StartsWith("[DATE]", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A [DATE] tag is renamed to [ISSUEDATE], so no second issue date is added
                    // below.
                    ldcLines[tempIndex] = ldcLines[tempIndex].ToUpper();
                    ldcLines[tempIndex] = ldcLines[tempIndex].Replace("[DATE]", "[ISSUEDATE]");
                    foundIssueDate = true;
                }
                else
                {
                    tempIndex++;
                    numberOfLines++;
                }

            }
            if (!foundIssueDate)
                headerInformation.Add(string.Format("[ISSUEDATE] {0}", DateTime.Today.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture)));

            // The new header lines go first, followed by the remaining original lines from the
            // keyword list through TILT and the data.
            headerInformation.AddRange(ldcLines);
            ldcLines = headerInformation;

            //patterns to detect wattage and flux inside the lamp name
            Regex regexWattage = new Regex(@"\d+W", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            Regex regexFlux = new Regex(@"\d+lm", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

            #region search for lamp name watt flux

            bool isAnyLampWritten = false;
            double totalLoad = 0;
            double sumFluxOfLamps = 0;
            int numLampsTotal = 0;
            var customLamps = new List<string>() { };
            //check all lamps
            foreach (LampData lampData in lamps)
            {
                if (lampData.Lamp != null && lampData.Equip != null)
                {
                    string lampName = lampData.Lamp.GetName(0);
                    // Only the first lamp gets [LAMPCAT] and [LAMP]. Later lamps continue them
                    // with [MORE] lines.
                    if (isAnyLampWritten)
                    {
                        customLamps.Add(string.Format("[MORE] LAMPCAT: {0}", lampName));
                    }
                    else
                    {
                        customLamps.Add(string.Format("[LAMPCAT] {0}", lampName));
                    }

                    //If it´s missing append information (watt and flux)
                    if (!regexWattage.IsMatch(lampName))
                    {
                        // The wattage and flux are appended only when the name has no such token.
                        // Example: a lamp named "T5" with 28 W and 2600 lm becomes "T5 28W
                        // 2600lm".
                        lampName = string.Format("{0} {1}W", lampName, lampData.Lamp.LampData.Power);
                    }
                    if (!regexFlux.IsMatch(lampName))
                    {
                        lampName = string.Format("{0} {1}lm", lampName, lampData.Lamp.LampData.Flux);
                    }
                    if (isAnyLampWritten)
                    {
                        customLamps.Add(string.Format("[MORE] LAMP: {0}", lampName));
                    }
                    else
                    {
                        customLamps.Add(string.Format("[LAMP] {0}", lampName));
                    }

                    // Load and lamp count always come from the first lamp in the list, even when
                    // later lamps are written.
                    totalLoad = lamps[0].Equip.TotalLoad;
                    numLampsTotal = lamps[0].Equip.NoLamps;
                    isAnyLampWritten = true;
                }
            }

            //calculate total lumens and write correctionFactor compensated into ies
            // Without a lamp the file keeps its own lamp line and values.
            if (lamps.Count > 0)
                sumFluxOfLamps = lamps[0].Equip.NoLamps * lamps[0].Lamp.LampData.CorrectionFactor * lamps[0].Lamp.LampData.Flux;
            #endregion

            // tempIndex-1 places the lamp tags just before the last kept line scanned by the loop
            // above.
            ldcLines.InsertRange(tempIndex - 1, (customLamps.Count > 0) ? customLamps : customLampLines);

            // Example: 1800 lm over 2 lamps gives 900 lm per lamp. A lamp count of 0 yields an
            // infinite or NaN result.
            double lumenPerLamp = sumFluxOfLamps / (double)numLampsTotal;

            //multiply all values inside cplane with a factor, which fit´ completely to it
            if (lamps.Count > 0 && lamps[0].Lamp.LampData.IsAbsolutePhotometry)
            {
                var eulumdat = new Eulumdat2Impl();
                LuminaireFileReader.LoadLuminaireStream(ldc.BinaryContent, (IEulumdat2)eulumdat);
                double totalFlux = eulumdat.TotalFlux;
                double lampFlux = lamps[0].Lamp.LampData.Flux;
                // Absolute data is rescaled by lamp flux over total file flux. Example: 1000 /
                // 2000 = 0.5.
                double absoluteFluxFactor = lampFlux / totalFlux;
                ldcLines = CalculateNewValues(lumenPerLamp, ldcLines, noLamps, absoluteFluxFactor);
            }
            else if (!convertedAndValuesAdapted && lamps.Count > 0)
            {
                ldcLines = CalculateNewValues(lumenPerLamp, ldcLines, noLamps, 1);
            }

            /////////////Calculate and write values
            string multiplicatorFactor = lumenPerLamp.ToString("#0.###", CultureInfo.InvariantCulture);
            if (lamps.Count > 0 && lamps[0].Lamp.LampData.IsAbsolutePhotometry)//if photometry is absolute
            {
                // -1 lumens per lamp marks absolute photometry on the IES lamp line.
                multiplicatorFactor = "-1";
            }

            // The surface sizes become IES signs here. Negative width and length mark a round
            // opening in IES.
            DoIESDimensions(ref leowidth, ref leoLength, ref cHeight, isRound, rotateIes);
            tiltLine = ldcLines.FindIndex(TiltLineFinder);

            int useLampLine;
            // TILT=INCLUDE is followed by four tilt data lines, so the lamp line is five lines
            // below TILT instead of one.
            if (string.Compare("TILT=INCLUDE", ldcLines[tiltLine], true) == 0)
                useLampLine = tiltLine + 5;
            else
                useLampLine = tiltLine + 1;

            for (int i = 0; i < ldcLines.Count; i++)
            {
                // Tabs are turned into spaces so the field splitting below sees every value.
                ldcLines[i] = ldcLines[i].Replace("\t", " ");
            }

            var lampLine = ldcLines[useLampLine].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The standard IES lamp data is 13 numbers. Fewer on this line lets the helper search
            // for the line itself.
            if (lampLine == null || lampLine.Length < 13)
            {
                PhotometricIESFunctions.GetMultipleUseLine(ldcLines, out lampLine);
            }

            if (lampLine.Length > 1)
            {
                if (lampLine.Length < 13)
                {
                    var temp = ldcLines[useLampLine + 1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // The 13 numbers may span two lines. They are joined only when the two lines
                    // together give exactly 13.
                    if ((lampLine.Length + temp.Length) == 13)//join to get full line
                    {
                        string[] lampLineTemp = new string[13];
                        int arrayPosition = 0;
                        foreach (var xxy in lampLine)
                        {
                            lampLineTemp[arrayPosition] = xxy;
                            arrayPosition++;
                        }
                        foreach (string xxy in temp)
                        {
                            lampLineTemp[arrayPosition] = xxy;
                            ++arrayPosition;
                        }
                        lampLine = lampLineTemp;
                        ldcLines.RemoveAt(useLampLine + 1);
                    }
                }
                if (customLamps.Count > 0)
                {
                    lampLine[(int)MultipleUseLinePos.NrLamps] = numLampsTotal.ToString(CultureInfo.InvariantCulture);
                    lampLine[(int)MultipleUseLinePos.LumenPerLamp] = multiplicatorFactor;
                    lampLine[(int)MultipleUseLinePos.Wattage] = totalLoad.ToString("#0.###", CultureInfo.InvariantCulture);
                }

                if (!hasModel)
                {
                    // Units type 2 is metres, the unit of the width, length and height written here.
                    lampLine[(int)MultipleUseLinePos.UnitsType] = "2";
                    lampLine[(int)MultipleUseLinePos.Width] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                    lampLine[(int)MultipleUseLinePos.Length] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                    lampLine[(int)MultipleUseLinePos.Height] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                }
                else
                {
                    if (!useModelLeoSize && leowidth != 0 && leoLength != 0)
                    {
                        lampLine[(int)MultipleUseLinePos.UnitsType] = "2";
                        lampLine[(int)MultipleUseLinePos.Width] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                        lampLine[(int)MultipleUseLinePos.Length] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                        lampLine[(int)MultipleUseLinePos.Height] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        double m_caseLength = 0f;
                        double m_caseWidth = 0f;
                        double m_caseHeigth = 0f;
                        double m_leoLength = 0f;
                        double m_leoWidth = 0f;
                        if (GetCaseAndLeoFromModel(ref m_caseLength, ref m_caseWidth, ref m_caseHeigth, ref m_leoLength,
                                                   ref m_leoWidth, wallmount, rotateIes))
                        {
                            // Model sizes get the same round-opening sign rule as the database
                            // sizes.
                            DoIESDimensions(ref m_leoWidth, ref m_leoLength, ref m_caseHeigth, isRound, rotateIes);
                            double swapTemp = m_leoLength;
                            double swapTemp2 = m_leoWidth;
                            lampLine[(int)MultipleUseLinePos.UnitsType] = "2";
                            if (m_leoWidth == 0 || m_leoLength == 0)
                            {
                                lampLine[(int)MultipleUseLinePos.Width] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                                lampLine[(int)MultipleUseLinePos.Length] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                                lampLine[(int)MultipleUseLinePos.Height] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // The model width goes into the length field and the length into
                                // the width field, reversing the order used in the other branches.
                                lampLine[(int)MultipleUseLinePos.Width] = swapTemp.ToString("#0.###", CultureInfo.InvariantCulture);
                                lampLine[(int)MultipleUseLinePos.Length] = swapTemp2.ToString("#0.###", CultureInfo.InvariantCulture);
                                lampLine[(int)MultipleUseLinePos.Height] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }

                ipf.RemoveMultipleUseLine(ref ldcLines);

                #region combine array
                // The lamp data is written back as the first ten fields on one line and the last
                // three on the next.
                string[] beforeSplit = new string[10];
                string[] afterSplit = new string[3];
                int temp1 = 0;
                for (int i = 0; i < lampLine.Length; i++)
                {
                    if (i < 10)
                    {
                        beforeSplit[i] = lampLine[i];
                    }
                    else if (i >= 10 && i < 13)
                    {
                        afterSplit[temp1++] = lampLine[i];
                    }
                }

                ldcLines[useLampLine] = string.Join(" ", beforeSplit);
                ldcLines.Insert(useLampLine + 1, string.Join(" ", afterSplit));
                #endregion

            }
            else // normal lamps not candledried from modules
            {
                //if untouched
                tiltLine = useLampLine - 1;
                if (customLamps.Count > 0)
                {
                    ldcLines[tiltLine + 1] = numLampsTotal.ToString("0", CultureInfo.InvariantCulture);
                    ldcLines[tiltLine + 2] = multiplicatorFactor;

                    ldcLines[tiltLine + 13] = totalLoad.ToString("#0.###", CultureInfo.InvariantCulture);
                }

                if (!hasModel)
                {
                    ldcLines[tiltLine + 7] = "2";
                    ldcLines[tiltLine + 8] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                    ldcLines[tiltLine + 9] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                    ldcLines[tiltLine + 10] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                }
                else
                {
                    if (!useModelLeoSize && leowidth != 0 && leoLength != 0)
                    {
                        ldcLines[tiltLine + 7] = "2";
                        ldcLines[tiltLine + 8] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                        ldcLines[tiltLine + 9] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                        ldcLines[tiltLine + 10] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        double m_caseLength = 0f;
                        double m_caseWidth = 0f;
                        double m_caseHeigth = 0f;
                        double m_leoLength = 0f;
                        double m_leoWidth = 0f;
                        if (GetCaseAndLeoFromModel(ref m_caseLength, ref m_caseWidth, ref m_caseHeigth, ref m_leoLength,
                                                   ref m_leoWidth, wallmount, rotateIes))
                        {
                            DoIESDimensions(ref m_leoWidth, ref m_leoLength, ref m_caseHeigth, isRound, rotateIes);
                            ldcLines[tiltLine + 7] = "2";
                            if (m_leoLength == 0 || m_leoWidth == 0)
                            {
                                ldcLines[tiltLine + 8] = leowidth.ToString("#0.###", CultureInfo.InvariantCulture);
                                ldcLines[tiltLine + 9] = leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                                ldcLines[tiltLine + 10] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                ldcLines[tiltLine + 8] = m_leoWidth.ToString("#0.###", CultureInfo.InvariantCulture);
                                ldcLines[tiltLine + 9] = m_leoLength.ToString("#0.###", CultureInfo.InvariantCulture);
                                ldcLines[tiltLine + 10] = cHeight.ToString("#0.###", CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
            }
            //////////////
            if (!targetFileName.EndsWith(".ies", StringComparison.CurrentCultureIgnoreCase))
            {
                targetFileName += ".ies";
            }

            //apply rotation
            if (rotation != 0 && CanUseRotation(manufName))
            {
                // Rotation runs on the finished IES lines through an LDT round trip, so all header
                // edits must be done before it.
                ldcLines = RotateIES(ldcLines, rotation).ToList();
            }

            var pathToIesFileArray = GetTargetPath(targetDir, targetFileName, manufName, lamps, artNo);
            // Lines are written without non-ASCII characters to stay consistent with the ASCII
            // reads elsewhere.
            System.IO.File.WriteAllLines(pathToIesFileArray, ldcLines.Select(StripNonAsciiCharacters));
            return System.IO.File.Exists(pathToIesFileArray);
        }


        #region rotation
        /// <summary>
        /// calculates new values for photometric data lines to directly write it in exported ldcLines
        /// </summary>
        /// <param name="lumenPerLamp">absolute lumenvalue of lamp</param>
        /// <param name="ldcLines">complete lines of photometry</param>
        /// <param name="noLamps">amount of lamps in fitting</param>
        /// <param name="absoluteFluxFactor"></param>
        /// <returns>ldcLines with modified values due to angle-position</returns>
        private static List<string> CalculateNewValues(double lumenPerLamp, List<string> ldcLines, int noLamps, double absoluteFluxFactor)
        {
            bool errorWithValue = false;
            List<string> returnValuesLines = new List<string>(ldcLines);

            var ipf = new PhotometricIESFunctions();

            // GetLampLumen and GetNumberOfLamps read the lamp line of the lines passed in. This
            // means they must be called before any value lines are replaced.
            double maxIFromLDC = ipf.GetLampLumen(ldcLines);
            int numLampsFromLdc = ipf.GetNumberOfLamps(ldcLines);
            double absoluteMultiplyFactor = 1;

            if (maxIFromLDC >= 0)
            {
                // Scales relative intensities to this lamp set. Example: the file's lamp lumen is
                // 1000 on 1 lamp, lumenPerLamp is 2000 and noLamps is 2, so the factor is 1/1000/1
                // * 2000 * 2 = 4. A negative lamp lumen (absolute data) leaves the factor at 1.
                absoluteMultiplyFactor = (1 / maxIFromLDC / numLampsFromLdc) * lumenPerLamp * noLamps;
            }

            var values = new Dictionary<int, List<string>>();

            values = PhotometricIESFunctions.GetHorizontalAngleValues(ldcLines);

            //cancel method
            if (values == null)
                return ldcLines;

            int startValuesAt = PhotometricIESFunctions.GetValuesStartIndex(ldcLines);
            // Everything from the first value line to the end is dropped and then rebuilt from the
            // parsed dictionary. The header lines above startValuesAt are kept unchanged.
            returnValuesLines.RemoveRange(startValuesAt, ldcLines.Count - startValuesAt);

            for (int i = 0; i < values.Count; i++)
            {
                var currentValues = values[i];
                for (int j = 0; j < currentValues.Count; j++)
                {
                    double valueInCans;
                    if (!PhotometricConverter.ParseToDouble(currentValues[j], out valueInCans))
                    {
                        // One unparsable value cancels the whole recalculation and the original
                        // lines are returned. The file never mixes scaled and unscaled values.
                        errorWithValue = true;
                        break;
                    }
                    double valueInLumen = valueInCans * absoluteMultiplyFactor * absoluteFluxFactor;
                    currentValues[j] = valueInLumen.ToString("#0.###", CultureInfo.InvariantCulture);
                }

                if (errorWithValue)
                    break;

                // The values are parsed back with the invariant culture, so the "." decimal
                // separator written above round-trips regardless of the machine locale.
                string calculatedLine = values[i].Select(x => Convert.ToDouble(x, CultureInfo.InvariantCulture)).Select(x => x.ToString("#0.###", CultureInfo.InvariantCulture)).Aggregate((str, next) => str + " " + next);
                returnValuesLines.Add(calculatedLine);
            }
            if (errorWithValue)
                return ldcLines;
            else
                return returnValuesLines;
        }

        private static File RotateLdcLines(IEnumerable<string> ldcLines, int rotation)
        {
            // Lines are joined with bare "\r" before the conversion to LDT.
            var file = new File(ldcLines.SelectMany(s => Encoding.ASCII.GetBytes(s + "\r")).ToArray());
            ConvertToLDT(ref file);

            // LDTFile.Read is given a temporary file path. The file is deleted right after
            // reading.
            String path = System.IO.Path.GetTempFileName();
            var fs = new System.IO.FileStream(path, System.IO.FileMode.Create);
            fs.Write(file.BinaryContent, 0, file.BinaryContent.Count());
            fs.Close();

            IEulumdat2Writable eulumdat2Writable = LDTFile.Read(path);
            System.IO.File.Delete(path);
            eulumdat2Writable.Rotate(new Rotation() { Direction = Direction.Clockwise, Degree = GetDegreeForRotationAngle(rotation) });

            var memoryStream = new System.IO.MemoryStream();
            LDTFile.Write(eulumdat2Writable, memoryStream);

            return new File(memoryStream.ToArray());
        }

        private static IEnumerable<string> RotateIES(IEnumerable<string> ldcLines, int rotation)
        {
            var rotateLdcLines = RotateLdcLines(ldcLines, rotation);
            // The rotated LDT is converted back to IES using the multiplier currently held in the
            // static field.
            ConvertToIES(ref rotateLdcLines);
            // The lines are split on Environment.NewLine. Any other line ending keeps them
            // together in one line.
            var iesLines = Encoding.ASCII.GetString(rotateLdcLines.BinaryContent).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            //remove leading and trailing blanks of every line
            return iesLines.Select(x => x.Trim());
        }
        #endregion

        /// <summary>
        /// replaces tabs in some ies/ldt files and removes leading and traling blanks
        /// </summary>
        /// <param name="ldcLines">original lines</param>
        /// <returns>trimmed lines</returns>
        private static List<string> TrimLdcLines(List<string> ldcLines)
        {
            // Empty and whitespace-only lines are dropped, so line positions refer to content
            // lines only.
            return ldcLines.Select(x => x.Replace("\t", " ")).Select(ldcLine => ldcLine.Trim()).Where(ldcLine => !String.IsNullOrWhiteSpace(ldcLine)).ToList();
        }

        /// <summary>
        /// will get case length, case height, case width, leolength and leowidth from model
        /// </summary>
        /// <param name="caseX">casesize x</param>
        /// <param name="caseY">casesize y</param>
        /// <param name="caseZ">case size z</param>
        /// <param name="leoX">leo size x</param>
        /// <param name="leoY">leo size y</param>
        /// <param name="leoZ">leo size z</param>
        /// <param name="modelInformation">model to use, if its type is -1 the stored model is used</param>
        /// <returns>successfull conversion</returns>
        private static bool GetModelDimensions(ref double caseX, ref double caseY, ref double caseZ, ref double leoX, ref double leoY, ref double leoZ,
            modelInformation modelInformation)
        {
            // A model with a type replaces the static cache. Type -1 reuses the model stored for
            // the current article.
            if (modelInformation.Type != -1)
            {
                modelInf = modelInformation;
            }

            //m4d
            if (modelInf.Type == 0)
            {
                var mof = new M3dToolboxWrapper.M4dDescr();
                mof.LoadFile(modelInf.Content);

                if (mof.DataItems != null)
                {
                    for (int i = 0; i < mof.DataItems.Count; i++)
                    {
                        // The first model DataItem that has surfaces supplies the housing and the
                        // first surface.
                        if (mof.DataItems[i].Leos != null && mof.DataItems[i].Leos.Count > 0)//if more than one leo, take first one
                        {
                            caseX = mof.DataItems[i].Size.X;
                            caseY = mof.DataItems[i].Size.Y;
                            caseZ = mof.DataItems[i].Size.Z;
                            int leoAngle = Convert.ToInt32(mof.DataItems[i].Leos[0].Rotation.Z);
                            int caseZAngle = Convert.ToInt32(mof.DataItems[i].Rotation.Z);
                            int caseYAngle = Convert.ToInt32(mof.DataItems[i].Rotation.Y);
                            int caseXAngle = Convert.ToInt32(mof.DataItems[i].Rotation.X);
                            // In C#, -90 % 180 is -90, so only positive odd quarter turns exchange
                            // the axes.
                            if (caseZAngle % 180 == 90)
                            {
                                double z = caseX;
                                caseX = caseY;
                                caseY = z;
                            }
                            if (caseXAngle % 180 == 90)
                            {
                                double y = caseY;
                                caseY = caseZ;
                                caseZ = y;
                            }
                            if (caseYAngle % 180 == 90)
                            {
                                double x = caseX;
                                caseX = caseZ;
                                caseZ = x;
                            }

                            // When the housing is turned by 90 degrees but the surface is not, the
                            // surface X and Y sizes are exchanged.
                            bool caseTurned = caseZAngle == 90 || caseZAngle == 270 || caseZAngle == -90 || caseZAngle == -270;
                            bool leoStraight = leoAngle == 0 || leoAngle == 180 || leoAngle == -180;
                            if (caseTurned && leoStraight)
                            {
                                leoX = mof.DataItems[i].Leos[0].Size.Y;
                                leoY = mof.DataItems[i].Leos[0].Size.X;
                            }
                            else
                            {
                                //use old values
                                leoX = mof.DataItems[i].Leos[0].Size.X;
                                leoY = mof.DataItems[i].Leos[0].Size.Y;
                            }
                            leoZ = mof.DataItems[i].Leos[0].Size.Z;
                            break;
                        }
                    }
                    // An M4D whose DataItems exist but have no surfaces still reports success and
                    // leaves the sizes unchanged.
                    return true;
                }

                return false;
            }

            //m3d
            if (modelInf.Type == 1)
            {
                var mof = new M3dToolboxWrapper.M3dDescr();
                mof.LoadM3d(modelInf.Content);

                caseX = mof.Size.X;
                caseY = mof.Size.Y;
                caseZ = mof.Size.Z;
                // An M3D without surfaces leaves the surface sizes unchanged, which is 0 for the
                // callers here.
                if (mof.Leos != null && mof.Leos.Count > 0)//if more than one leo, take first one
                {
                    leoX = mof.Leos[0].Size.X;
                    leoY = mof.Leos[0].Size.Y;
                    leoZ = mof.Leos[0].Size.Z;
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// will get case length, case height, case width, leolength and leowidth from model
        /// </summary>
        /// <param name="caseX">casesize x</param>
        /// <param name="caseY">casesize y</param>
        /// <param name="caseZ">case size z</param>
        /// <param name="leoX">leo size x</param>
        /// <param name="leoY">leo size y</param>
        /// <param name="leoZ">leo size z</param>
        /// <returns>successfull conversion</returns>
        private static bool GetModelDimensions(ref double caseX, ref double caseY, ref double caseZ, ref double leoX, ref double leoY, ref double leoZ)
        {
            var modelInformation = new modelInformation() { Type = -1 };

            return GetModelDimensions(ref caseX, ref caseY, ref caseZ, ref leoX, ref leoY, ref leoZ, modelInformation);
        }

        private static string FillModelCaseValues(double x, double y, double z, ref double caseLength,
            ref double caseHeight, ref double caseWidth, bool wallMount)
        {
            // The model Y axis is always the housing length. The wall-mount flag does not change
            // this mapping.
            caseLength = y;
            caseWidth = x;
            caseHeight = z;

            return "Y";
        }

        private static void FillModelLeoValues(string length, bool rotateIes, ref double leoLength,
            ref double leoWidth, double x, double y, double z)
        {
            if (length == "Y")
            {
                leoLength = y;
                leoWidth = x != 0 ? x : z;
            }
            else if (length == "X")
            {
                leoLength = x;
                leoWidth = y != 0 ? y : z;
            }
            else if (length == "Z")
            {
                leoLength = z;
                leoWidth = x != 0 ? x : y;
            }
            // The same fallback order as for database surfaces is used: the first unused nonzero
            // size of Z, X, Y.
            if (leoLength == 0)
            {
                if (z != 0 && leoWidth != z || (z != 0 && (z == y || z == x)))
                {
                    leoLength = z;
                }
                else if (x != 0 && leoWidth != x || (x != 0 && (x == y || x == z)))
                {
                    leoLength = x;
                }
                else
                {
                    leoLength = y;
                }
            }
            if (leoWidth == 0)
            {
                if (z != 0 && leoLength != z || (z != 0 && (z == y || z == x)))
                {
                    leoWidth = z;
                }
                else if (x != 0 && leoLength != x || (x != 0 && (x == y || x == z)))
                {
                    leoWidth = x;
                }
                else
                {
                    leoWidth = y;
                }
            }
            if (rotateIes)
            {
                double exchangePoint;
                exchangePoint = leoLength;
                leoLength = leoWidth;
                leoWidth = exchangePoint;
            }
        }

        /// <summary>
        /// calls get model dimensions and calcs with rotation and case dimensions to get the leos and case dimensions
        /// </summary>
        /// <param name="caseLength"></param>
        /// <param name="caseWidth"></param>
        /// <param name="caseHeigth"></param>
        /// <param name="leoLength"></param>
        /// <param name="leoWidth"></param>
        /// <param name="wallmount">is wallmounted product</param>
        /// <param name="rotateIes"></param>
        /// <param name="modelInformation"></param>
        /// <returns></returns>
        public static bool GetCaseAndLeoFromModel(ref double caseLength, ref double caseWidth, ref double caseHeigth, ref double leoLength, ref double leoWidth, bool wallmount, bool rotateIes, modelInformation modelInformation)
        {
            try
            {
                double xCase = 0;
                double yCase = 0;
                double zCase = 0;
                double xLeo = 0;
                double yLeo = 0;
                double zLeo = 0;
                string length = "";

                if (modelInformation.Type == -1)
                {
                    GetModelDimensions(ref xCase, ref yCase, ref zCase, ref xLeo, ref yLeo, ref zLeo);
                }
                else
                {
                    GetModelDimensions(ref xCase, ref yCase, ref zCase, ref xLeo, ref yLeo, ref zLeo, modelInformation);
                }
                length = FillModelCaseValues(xCase, yCase, zCase, ref caseLength, ref caseHeigth, ref caseWidth, wallmount);
                FillModelLeoValues(length, rotateIes, ref leoLength, ref leoWidth, xLeo, yLeo, zLeo);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// calls get model dimensions and calculates with rotation and case dimensions to get the leos and case dimensions
        /// </summary>
        /// <param name="caseLength"></param>
        /// <param name="caseWidth"></param>
        /// <param name="caseHeigth"></param>
        /// <param name="leoLength"></param>
        /// <param name="leoWidth"></param>
        /// <param name="wallmount">wallmount flag</param>
        /// <param name="rotateIes">rotate ies flag</param>
        /// <returns></returns>
        public static bool GetCaseAndLeoFromModel(ref double caseLength, ref double caseWidth, ref double caseHeigth, ref double leoLength, ref double leoWidth, bool wallmount, bool rotateIes)
        {
            modelInformation modelInformation = new modelInformation() { Type = -1 };

            return GetCaseAndLeoFromModel(ref caseLength, ref caseWidth, ref caseHeigth, ref leoLength, ref leoWidth, wallmount, rotateIes, modelInformation);
        }

        /// <summary>
        /// Calculates the deltaC of the c-plane values
        /// </summary>
        /// <param name="CPlaneValues"></param>
        /// <returns>delta</returns>
        private static double CalculateDeltaC(double[] CPlaneValues)
        {
            double cHeight = -1;
            try
            {
                // The spacing is taken from the second and third angles. Example: 0, 15, 30 gives
                // 15. A single plane returns its own angle, and exactly two planes return -1.
                if (CPlaneValues.Length > 2)
                {
                    cHeight = CPlaneValues[2] - CPlaneValues[1];
                }
                else if (CPlaneValues.Length == 1)
                {
                    cHeight = CPlaneValues[0];
                }
            }
            catch
            {

            }
            return cHeight;
        }

        private static string StripNonAsciiCharacters(string source)
        {
            return Regex.Replace(source, @"[^\u0000-\u007F]", string.Empty);
        }

        #endregion
    }
}
