/*
 * Turns an article's structure tree into data containers and uses them to build, send or store ULD
 * products through an external creator component. Lookups start at an Article, descend through
 * GeometryCombis and their Geometries or optional groups, and pick nodes by NodeType and
 * NodeSubType codes into DataItem, LEO and LampData containers. Each ULD entry point first rejects
 * articles flagged by IsLUMsearchArticle and then lets CreateComplexULD build the product.
 * WriteUldLog appends errors to a log file, filtered by MinErrorClassToLog. It also tags each
 * logged exception so that outer catch blocks do not write it a second time. The file also has
 * language ID helpers and small serializable settings and option classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using Structure;
using System.Windows.Forms;

namespace Structure
{
    public static partial class ULDEngine
    {
        /// <summary>
        /// Severity levels spaced by 100; WriteUldLog compares them with the less-than operator, so
        /// the numeric order is the severity order, and a new level must keep that ordering.
        /// </summary>
        public enum ErrorClass
        {
            Unknown = 0,
            DebugInfo = 100,
            DebugWarning = 200,
            Warning = 300,
            Error = 400,
            Crashlog = 500
        }

        #region Constants

        private const string m_MinRequiredDLX = "4.8.0.0";
        #endregion

        #region Fields
        private static bool NoSprectrum = false;
        private static bool ImportHack = false;
        public static bool IgnoreRotationOrder = false;

        /// <summary>
        /// Shared by all callers in the process; with the default Warning, DebugInfo and
        /// DebugWarning entries are dropped and only Warning, Error and Crashlog are written.
        /// </summary>
        private static ErrorClass _minErrorClass = ErrorClass.Warning;
        #endregion

        #region Properties

        /// <summary>
        /// set/get the min error class to log exceptions
        /// </summary>
        public static ErrorClass MinErrorClassToLog
        {
            set
            {
                _minErrorClass = value;
            }
            get
            {
                return _minErrorClass;
            }
        }

        /// <summary>
        /// gets the minimum version of the Dialux app
        /// </summary>
        public static string MinRequiredDLXVersion
        {
            get
            {
                return m_MinRequiredDLX;
            }
        }

        #endregion

        #region Utility

        /// <summary>
        /// Returns the first direct geometry of the combination with NodeSubType 31, cast to
        /// Filter, or null when there is none; nested combinations are not searched.
        /// </summary>
        private static Filter GetFilter(GeometryCombi geoCombi)
        {
            foreach (Geometry geo in geoCombi.Geometries)
            {
                if (geo.NodeSubType == 31)
                    return ((Filter)geo);
            }

            return null;
        }

        /// <summary>
        /// Fills one LampData from the direct geometries of a single combination; when several
        /// geometries match the same slot, the last one wins. Lamp and Module are marked LinkOnly
        /// on the tree objects themselves, because the container holds references and not copies.
        /// </summary>
        private static LampData GetLampData(GeometryCombi geoCombi)
        {
            LampData tmpData = new LampData();

            foreach (Geometry geo in geoCombi.Geometries)
            {
                if (geo.NodeSubType == 1)
                    tmpData.Equip = ((Equipment)geo);
                if (geo.NodeSubType == 2) //also Luminaires ! ;
                {
                    tmpData.Lamp = ((LampGeometry)geo);
                    tmpData.Lamp.LinkOnly = true;
                }
                if (geo.NodeType == 23) //Modules (Luminaires don't have modules) ;
                {
                    tmpData.Module = (Module)geo;
                    tmpData.Module.LinkOnly = true;
                }
            }

            // A result needs equipment plus a lamp or a module; anything less throws, and GetLEO
            // relies on that exception to mean "this combination has no lamp data".
            if (tmpData.Equip != null)
                if (tmpData.Lamp != null || tmpData.Module != null)
                    return tmpData;

            throw new ArgumentException("No LampData found");
        }

        /// <summary>
        /// Creates an ULE data container from a GeometryCombi Object
        /// </summary>
        /// <param name="geoCombi">GeometryCombi</param>
        /// <returns>A data container with all needed objects to build an ULE later</returns>
        public static LEO GetLEO(GeometryCombi geoCombi)
        {
            return ULDEngine.GetLEO(geoCombi, true);
        }

        /// <summary>
        /// Creates an ULE data container from a GeometryCombi Object
        /// </summary>
        /// <param name="geoCombi">GeometryCombi</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns>
        /// A data container with all needed objects to build an ULE later
        /// </returns>
        public static LEO GetLEO(GeometryCombi geoCombi, bool throwException)
        {
            // Builds one LEO from a combination: its emitting surface and filters come from the
            // combination itself, and lamp data comes from nested and optional combinations. The
            // throwException flag only controls how a missing result is reported. Exceptions from
            // GetLampData are swallowed.
            LEO tmpLEO = new LEO();
            // Index of the current optional combination group; it starts at -1 so that the first
            // group gets OptionalID 0, the second 1, and so on.
            int k = -1;
            // Only the first geometry with NodeSubType 3 is used as the emitting surface; later
            // ones are ignored.
            foreach (Geometry geo in geoCombi.Geometries)
            {
                if (geo.NodeSubType == 3) //LEO
                {
                    tmpLEO.LightEmittingSurface = (PhotometricGeometry)geo;
                    break;
                }
            }

            tmpLEO.Filter = GetFilter(geoCombi);

            // Filters found in optional geometry lists are kept separately from the main filter,
            // so each one can be offered as an alternative.
            foreach (GeometryOptional optionalGeo in geoCombi.GeometryOptionals)
            {
                foreach (Geometry geo in optionalGeo.Geometries)
                {
                    if (geo is Filter)
                        tmpLEO.FilterOptionals.Add((Filter)geo);
                }
            }

            // Nested combinations are tried in order, and the first one that yields complete lamp
            // data becomes the LEO's main LampData and ends the loop. Combinations before it that
            // fail still contribute: if they have equipment, each optional lamp found on them is
            // added to LampDataOptionals. Combinations after the first success are never visited.
            foreach (GeometryCombi innerGeoCombi in geoCombi.GeometryCombis)
            {
                try
                {
                    tmpLEO.LampData = ULDEngine.GetLampData(innerGeoCombi);
                    break;
                }
                catch
                {
                }

                // Only reached when GetLampData threw; the last geometry with NodeType 1 and
                // NodeSubType 1 wins as the equipment for the optional lamps below.
                Equipment tmpEquip = null;
                foreach (Geometry geo in innerGeoCombi.Geometries)
                {
                    if (geo.NodeType == 1 && geo.NodeSubType == 1) //Equipment
                    {
                        tmpEquip = (Equipment)geo;
                    }
                }

                if (tmpEquip != null)
                {
                    foreach (GeometryOptional optionalGeo in innerGeoCombi.GeometryOptionals)
                    {
                        foreach (Geometry geo in optionalGeo.Geometries)
                        {
                            if (geo.NodeType == 1 && geo.NodeSubType == 2) //Lamp
                            {
                                LampData tmpData = new LampData();
                                tmpData.Equip = tmpEquip;
                                tmpData.Lamp = (LampGeometry)geo;
                                tmpLEO.LampDataOptionals.Add(tmpData);
                            }
                        }
                    }
                }

            }

            // Each optional combination group increments k, and every combination inside it is
            // processed fully with no early exit. A complete LampData gets OptionalID k. Optional
            // lamps paired with the combination's equipment are added as well, without an
            // OptionalID being set.
            foreach (GeometryCombiOptional innerOptionalGeoCombi in geoCombi.GeometryCombiOptionals)
            {
                k = k + 1;

                foreach (GeometryCombi optGeoCombi in innerOptionalGeoCombi.GeometryCombis)
                {
                    try
                    {
                        LampData tmpData = ULDEngine.GetLampData(optGeoCombi);
                        tmpData.OptionalID = k;
                        tmpLEO.LampDataOptionals.Add(tmpData);
                    }
                    catch
                    {
                    }

                    Equipment tmpEquip = null;
                    foreach (Geometry geo in optGeoCombi.Geometries)
                    {
                        if (geo.NodeType == 1 && geo.NodeSubType == 1) //Equipment
                        {
                            tmpEquip = (Equipment)geo;
                        }
                    }

                    if (tmpEquip != null)
                    {
                        foreach (GeometryOptional optionalGeo in optGeoCombi.GeometryOptionals)
                        {
                            foreach (Geometry geo in optionalGeo.Geometries)
                            {
                                if (geo.NodeType == 1 && geo.NodeSubType == 2)
                                {
                                    LampData tmpData = new LampData();
                                    tmpData.Equip = tmpEquip;
                                    tmpData.Lamp = (LampGeometry)geo;
                                    tmpLEO.LampDataOptionals.Add(tmpData);
                                }
                            }
                        }
                    }
                }
            }
            // A LEO is only valid with an emitting surface and at least one lamp source, either
            // main or optional. For example, a surface with only optional lamps still succeeds,
            // while lamp data without a surface does not.
            if (tmpLEO.LightEmittingSurface != null)
                if (tmpLEO.LampData != null || tmpLEO.LampDataOptionals.Count > 0)
                    return tmpLEO;

            if (throwException)
                throw new ArgumentException("No LEO found");
            else
                return null;
        }

        /// <summary>
        /// Gets the data item.
        /// </summary>
        /// <param name="geoCombi">The geo combi.</param>
        /// <returns></returns>
        public static DataItem GetDataItem(GeometryCombi geoCombi)
        {
            return ULDEngine.GetDataItem(geoCombi, true);
        }

        /// <summary>
        /// Gets the data item.
        /// </summary>
        /// <param name="geoCombi">The geo combi.</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns></returns>
        public static DataItem GetDataItem(GeometryCombi geoCombi, bool throwException)
        {
            // Takes the first direct geometry with NodeSubType 4 as the item's geometry and
            // collects the LEOs of the nested combinations. Combinations without a LEO are skipped
            // silently because GetLEO is called with throwException false.
            DataItem tmpItem = new DataItem();
            foreach (Geometry geo in geoCombi.Geometries)
            {
                if (geo.NodeSubType == 4) //DataItemGeo                
                {
                    tmpItem.Geo = geo;
                    break;
                }
            }

            foreach (GeometryCombi innerGeoCombi in geoCombi.GeometryCombis)
            {
                try
                {
                    LEO leo = GetLEO(innerGeoCombi, false);
                    if (leo != null)
                    {
                        tmpItem.LEOList.Add(leo);
                    }
                }
                catch
                {
                };
            }

            // Success depends only on the item geometry; an item with an empty LEOList is still
            // returned.
            if (tmpItem.Geo != null)
                return tmpItem;

            if (throwException)
                throw new ArgumentException("No DataItem found");
            else
                return null;
        }

        /// <summary>
        /// Gets a List of DataItem from the geometry combi array of an article
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>
        /// A list of 'DataItemContainer' objects containing data-containers
        /// </returns>
        public static List<DataItem> GetDataItems(Article article)
        {
            // Collects data items from two levels: from article-level geometries with NodeSubType
            // 4, and from each article combination treated as a data item. Combinations that are
            // not data items return null or throw, and are skipped.
            List<DataItem> items = new List<DataItem>();

            DataItem di;

            //check the Article-data, if the DataItem is on Article Level (no GeometryCombis)

            foreach (Geometry geoInGeoCombiArticle in article.Geometries)
            {
                di = new DataItem();
                if (geoInGeoCombiArticle.NodeSubType == 4) //DataItem
                {
                    di.Geo = geoInGeoCombiArticle;
                }

                if (di.Geo != null)
                    items.Add(di);
            }

            // Article-level LEOs are attached only when exactly one article-level data item
            // exists. With zero or several such items the article combinations are not searched
            // for LEOs here, because it would be unclear which item owns them.
            if (items.Count == 1)
            {
                //use the LEOs on article level
                foreach (GeometryCombi geoInGeoCombiArticle in article.GeometryCombis)
                {
                    try
                    {
                        LEO leo = GetLEO(geoInGeoCombiArticle, false);
                        if (leo != null)
                        {
                            items[0].LEOList.Add(leo);
                        }
                    }
                    catch
                    {
                    };
                }
            }

            DataItem tmp;
            // Runs regardless of the branch above, so the same combination can supply a LEO to
            // items[0] and can also be added as its own DataItem.
            foreach (GeometryCombi innerGeoCombi in article.GeometryCombis)
            {
                try
                {
                    tmp = GetDataItem(innerGeoCombi, false);
                    if (tmp != null)
                        items.Add(tmp);
                }
                catch
                {
                };
            }

            return items;
        }


        /// <summary>
        /// Gets a list of found Language-integer-IDs where the object has content or title or comment informations
        /// </summary>
        /// <returns>
        /// A List&lt;System.Int32&gt; of found IDs. If no languages found no items in this list.
        /// </returns>
        public static List<int> GetCompleteLanguages(BasicObject input)
        {

            // Counts how many language entries mention each language ID, counting both the LangID
            // and every translation key, and returns every ID that reaches the highest count. For
            // example, with infos {LangID 0, translations 1,2} and {LangID 0, translation 1}, the
            // counts are 0→2, 1→2, 2→1, so the result is [0,1]. With no infos the dictionary stays
            // empty and the list is empty.
            List<int> l = new List<int>();
            Dictionary<int, int> ids = new Dictionary<int, int>();

            foreach (LanguageDependentInformation ldi in input.LangDepInfos)
            {
                if (ids.ContainsKey(ldi.LangID))
                    ids[ldi.LangID]++;
                else
                    ids[ldi.LangID] = 1;
                foreach (int i in ldi.Translations.Keys)
                {
                    if (ids.ContainsKey(i))
                        ids[i]++;
                    else
                        ids[i] = 1;
                }
            }

            // The maximum starts at 0, but any ID present has a count of at least 1, so the second
            // loop always returns at least one ID when the dictionary is not empty.
            int maxLanguages = 0;
            foreach (int k in ids.Keys)
            {
                if (ids[k] > maxLanguages)
                    maxLanguages = ids[k];
            }
            foreach (int k in ids.Keys)
            {
                if (ids[k] == maxLanguages)
                    l.Add(k);
            }
            return l;
        }


        /// <summary>
        /// gets a list of all languageids availabe in all langinfos from an object
        /// </summary>
        /// <param name="obj">the object</param>
        /// <param name="recursive">if true all underlying objects are checked automaticaly</param>
        /// <returns></returns>
        public static List<int> GetAllLanguageIds(BasicObject obj, bool recursive)
        {
            // The dictionary serves as a set, with each key mapped to itself; the keys are
            // returned in the dictionary's enumeration order, with no sorting.
            Dictionary<int, int> l = new Dictionary<int, int>();
            GetAllLanguageIds(obj, recursive, ref l);
            if (l == null) return new List<int>();
            return new List<int>(l.Keys);
        }

        /// <summary>
        /// gets a list of all languageids availabe in all langinfos from an object non recursive
        /// </summary>
        /// <param name="obj">the object</param>
        /// <returns></returns>
        public static List<int> GetAllLanguageIds(BasicObject obj)
        {
            return GetAllLanguageIds(obj, false);
        }

        /// <summary>
        /// gets a list of all languageids availabe in all langinfos from an object
        /// </summary>
        /// <param name="obj">the object</param>
        /// <param name="recursive">if true all underlying objects are checked automaticaly</param>
        /// <param name="languageIds">the found languageIds</param>
        private static void GetAllLanguageIds(BasicObject obj, bool recursive, ref Dictionary<int, int> languageIds)
        {
            // Shared worker for the public overloads: it adds IDs into the caller's dictionary so
            // that the recursion accumulates one set. A null object adds nothing, and a null
            // dictionary is created on the spot.
            if (obj == null)
                return;
            if (languageIds == null)
                languageIds = new Dictionary<int, int>();
            // A Group takes its language data from the Content of each ContentList entry, and
            // entries that are not LanguageDependentInformation are skipped. The group's own
            // LangDepInfos are not read in this branch.
            if (obj is Group)
            {
                Group gr = (Group)obj;
                foreach (NumberedObject t in gr.ContentList)
                {
                    LanguageDependentInformation ldi = t.Content as LanguageDependentInformation;
                    if (ldi != null)
                    {
                        languageIds[ldi.LangID] = ldi.LangID;
                        foreach (KeyValuePair<int, string> keyValue in ldi.Translations)
                        {
                            languageIds[keyValue.Key] = keyValue.Key;
                        }
                    }
                }
            }
            else
            {
                foreach (LanguageDependentInformation ldi in obj.LangDepInfos)
                {
                    languageIds[ldi.LangID] = ldi.LangID;
                    foreach (KeyValuePair<int, string> keyValue in ldi.Translations)
                    {
                        languageIds[keyValue.Key] = keyValue.Key;
                    }
                }
            }
            // Recursion walks GetSubNodes depth first and visits only BasicObject nodes. Once
            // started, it always passes recursive true, so the whole subtree is covered.
            if (recursive)
            {
                foreach (object o in obj.GetSubNodes())
                {
                    if (o is BasicObject)
                        GetAllLanguageIds((BasicObject)o, true, ref languageIds);
                }
            }
        }

        /// <summary>
        /// Turns a stored file's binary content back into a product: the bytes go in, boxed as an
        /// object, by reference to CreateFromSafearray, and the returned object is cast to the
        /// product interface.
        /// </summary>
        private static Landeno.Ralneren.UnifiedLuminaireData.IProductDisp6 CreateUldFromFileContent(File uldFileObject)
        {
            Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
            object tmpContent = uldFileObject.BinaryContent;
            object tmpProduct = tmpConverter.CreateFromSafearray(ref tmpContent);
            return (Landeno.Ralneren.UnifiedLuminaireData.IProductDisp6)tmpProduct;
        }

        /// <summary>
        /// Adds a filter to a product and links it to one LEO through the product's filter
        /// controller. It creates the controller if the product has none. A filter with the same ID
        /// is registered only once, and each LEO gets at most one relation object, which collects
        /// filter IDs.
        /// </summary>
        private static void AddFilter(ref Landeno.Ralneren.UnifiedLuminaireData.IProductDisp6 product,
                        ref Landeno.Ralneren.UnifiedLuminaireData.ILightEmittingObjDisp8 leo, Filter filterObj)
        {
            CSpectrumUtilities.CSpectrum spec = new CSpectrumUtilities.CSpectrum(filterObj.SpectrumRef.Content,
                                                    filterObj.SpectrumRef.Label);
            // Spectra with fewer than 81 data pairs are interpolated before conversion; spectra
            // with 81 or more are passed on unchanged.
            if (spec.DataPairCount < 81)
            {
                spec = spec.Interpolate();
            }
            // The controller is created lazily on the first filter, so later calls on the same
            // product reuse it together with its filters and relations.
            if (product.FilterController == null)
                product.FilterController = new Landeno.Ralneren.UnifiedLuminaireData.FilterControllerClass();
            Landeno.Ralneren.UnifiedLuminaireData._SPECTRUM spectrum = new Landeno.Ralneren.UnifiedLuminaireData._SPECTRUM();
            spectrum.Values = spec.ConvertToULDValues().m_arrdIntensities;
            spectrum.Type = Landeno.Ralneren.UnifiedLuminaireData.tagSpectrumType.Transmission;


            Landeno.Ralneren.UnifiedLuminaireData.FilterObj filterObjToPass
                = new Landeno.Ralneren.UnifiedLuminaireData.FilterObjClass();
            filterObjToPass.ID = filterObj.ID;
            if (filterObj.SpectrumRef != null)
                filterObjToPass.SpectrumName = filterObj.SpectrumRef.Label;

            // Language 0 gets the base Content and each translation key gets its own name, cast to
            // short. A failure here is logged as a warning and does not stop the filter being
            // added; the number block below works the same way.
            try {
                if (filterObj.Name != null && !string.IsNullOrEmpty(filterObj.Name.Content))
                {
                    filterObjToPass.set_ArticleName(0, filterObj.Name.Content);
                    if (filterObj.Name.Translations != null)
                    {
                        foreach (int id in filterObj.Name.Translations.Keys)
                        {
                            if (!string.IsNullOrEmpty(filterObj.GetName(id)))
                            {
                                filterObjToPass.set_ArticleName((short)id, filterObj.GetName(id));
                            }
                        }
                    }
                }
            } catch(Exception e) { WriteUldLog(ErrorClass.Warning, "Unable to set filter name", e, filterObj);  }

            try
            {
                if (filterObj.Number != null && !string.IsNullOrEmpty(filterObj.Number.Content))
                {
                    filterObjToPass.set_ArticleNo(0, filterObj.Number.Content);
                    if (filterObj.Number.Translations != null)
                    {
                        foreach (int id in filterObj.Number.Translations.Keys)
                        {
                            if (!string.IsNullOrEmpty(filterObj.GetNumber(id)))
                            {
                                filterObjToPass.set_ArticleNo((short)id, filterObj.GetNumber(id));
                            }
                        }
                    }
                }
            }catch(Exception e) { WriteUldLog(ErrorClass.Warning, "Unable to set filter number", e, filterObj);  }

            // The transmission spectrum is attached after the name and number, so a failed name
            // still leaves a filter with its spectrum.
            filterObjToPass.put_Spectrum(spectrum);

            Landeno.Ralneren.UnifiedLuminaireData.IFilterControllerDisp controller =
                (Landeno.Ralneren.UnifiedLuminaireData.IFilterControllerDisp)product.FilterController;
            bool added = false;

            // The loop scans every registered filter and does not stop at the first hit. It only
            // sets a flag, so that a filter ID already present is not added twice.
            for (int i = 0; i < controller.NrFilterObj; i++)
            {
                Landeno.Ralneren.UnifiedLuminaireData.FilterObj fileObj =
                    (Landeno.Ralneren.UnifiedLuminaireData.FilterObj)controller.get_FilterObj(i);
                if (fileObj.ID == filterObjToPass.ID) added = true;

            }
            if (!added)
                controller.AddFilterObj(filterObjToPass);

            Landeno.Ralneren.UnifiedLuminaireData.IFilterRelationObjDisp relObj
                = new Landeno.Ralneren.UnifiedLuminaireData.FilterRelationObjClass();

            bool addedRelObj = false;

            // Stays pointing at the matching relation after the break, so the else branch below
            // can append to it. When no relation matches, it is left on the last one scanned and
            // is not used.
            Landeno.Ralneren.UnifiedLuminaireData.IFilterRelationObjDisp filterRelObj = null;
            for (int i = 0; i < controller.NrFilterRelationObj; i++)
            {
                filterRelObj = (Landeno.Ralneren.UnifiedLuminaireData.IFilterRelationObjDisp)controller.get_FilterRelationObj(i);

                if (filterRelObj.LeoID == leo.ID)
                {
                    addedRelObj = true;
                    break;
                }
            }

            // A new relation ID is one more than the current relation count; for example, with 2
            // relations present the new one gets ID 3. An existing relation for this LEO just
            // receives one more filter ID.
            if (!addedRelObj)
            {
                relObj.ID = controller.NrFilterRelationObj + 1;
                relObj.LeoID = leo.ID;

                relObj.AddFilterObjID(filterObjToPass.ID);
                controller.AddFilterRelationObj(relObj);
            }
            else
            {
                filterRelObj.AddFilterObjID(filterObjToPass.ID);
            }
        }

        /// <summary>
        /// Returns false for a null article and for any exception while collecting data items.
        /// Otherwise the check looks at the first LEO only.
        /// </summary>
        public static bool IsLUMsearchArticle(Article article)
        {
            try
            {
                if (article == null)
                    return false;
                List<DataItem> itemList = GetDataItems(article);
                if (itemList != null && itemList.Count > 0)
                {
                    foreach (DataItem dataItem in itemList)
                    {
                        if (dataItem.LEOList != null && dataItem.LEOList.Count > 0)
                        {
                            foreach (LEO leo in dataItem.LEOList)
                            {
                                // Returns on the first LEO of the first data item that has any
                                // LEOs, so only that LEO decides the result.
                                return IsLUMsearchLEO(leo);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// A LEO counts as flagged when its surface's LDC file name is the literal "empty"; a null
        /// part anywhere in the chain, or an exception, gives false.
        /// </summary>
        public static bool IsLUMsearchLEO(LEO leo)
        {
            try
            {
                if (leo != null && leo.LightEmittingSurface != null && leo.LightEmittingSurface.LDC != null
                    && leo.LightEmittingSurface.LDC.FileName.Equals("empty"))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Flags a photometry file that has an Infos entry with InformationTypeID 46; null input,
        /// empty Infos or an exception give false.
        /// </summary>
        public static bool IsLUMsearchPhotometryFile(File photometryFile)
        {
            try
            {
                if (photometryFile != null
                    && photometryFile.Infos != null
                    && photometryFile.Infos.Count >= 1)
                {
                    foreach (Information info in photometryFile.Infos)
                    {
                        if (info.InformationTypeID == 46)
                            return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Creates a ULD object and add a command to send it to the running DIALux instance.
        /// </summary>
        /// <param name="luminaire">The object to send.</param>
        public static void CreateULDAndSendToProject(Article luminaire)
        {
            // Flagged articles are logged as a warning and skipped. Any other failure is logged
            // once as an error and is not rethrown to the caller.
            if (IsLUMsearchArticle(luminaire))
            {
                WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                return;
            }
            try
            {
                Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
                tmpConverter.Product = CreateComplexULD(luminaire);
                tmpConverter.SendToProject();
            }
            catch(Exception e) 
            {
                // Skips logging when WriteUldLog has already tagged this exception with
                // LOGSTATUS=LOGGED, so one failure produces a single log entry. The same check
                // appears in the other catch blocks below.
                if (!(e.Data != null && e.Data.Contains("LOGSTATUS") && (string)e.Data["LOGSTATUS"] == "LOGGED"))
                    WriteUldLog(ErrorClass.Error, "Unable to create and/or send ULD.", e, luminaire);
            }
        }


        /// <summary>
        /// Untyped entry point: null and non-Article arguments are ignored with no log entry. A
        /// flagged article is logged here at Error level, while the Article overload it calls
        /// repeats the check and would log at Warning level.
        /// </summary>
        public static void CreateULDAndSendToProject(object luminaire)
        {
            try
            {
                if (luminaire != null && luminaire is Article)
                {
                    if (IsLUMsearchArticle((Article)luminaire))
                    {
                        WriteUldLog(ErrorClass.Error, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                        return;
                    }
                    CreateULDAndSendToProject((Article)luminaire);
                }
            }
            catch (Exception e)
            {
                if (!(e.Data != null && e.Data.Contains("LOGSTATUS") && (string)e.Data["LOGSTATUS"] == "LOGGED"))
                    WriteUldLog(ErrorClass.Error, "Unable to create and/or send ULD.", e, luminaire);
            }
        }

        /// <summary>
        /// Returns the built product serialized by SaveSafeArray. It returns null for a flagged
        /// article or after any logged failure, so callers must handle null.
        /// </summary>
        internal static byte[] CreateULDAndReturnSafearray(Article luminaire)
        {
            try
            {
                if (IsLUMsearchArticle(luminaire))
                {
                    WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                    return null;
                }
                Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
                tmpConverter.Product = CreateComplexULD(luminaire);
                // The product is read back from the converter and cast to the product interface,
                // because SaveSafeArray is called on that interface.
                byte[] sa = (byte[])((Landeno.Ralneren.UnifiedLuminaireData.IProductDisp6)tmpConverter.Product).SaveSafeArray();
                return sa;
            }
            catch (Exception e)
            {
                if (!(e.Data != null && e.Data.Contains("LOGSTATUS") && (string)e.Data["LOGSTATUS"] == "LOGGED"))
                    WriteUldLog(ErrorClass.Error, "Unable to create and/or send ULD.", e, luminaire);
            }
            return null;
        }

        /// <summary>
        /// Creates a ULD test object and send it with a test ID to the running DIALux 
        /// instance. No real object is linked for now.
        /// </summary>
        /// <param name="luminaire"></param>
        public static void CreateTestULDAndSendToProject(Article luminaire)
        {
            if (IsLUMsearchArticle(luminaire))
            {
                WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                return;
            }
            // Test products get negative IDs taken from a counter in the tool settings. The
            // counter resets each day and counts down within a day.
            int num = ToolSettingsAccess.GetOptionSave<int>("TestID", -1);
            DateTime lastArticleSaved = ToolSettingsAccess.GetOptionSave<DateTime>("LastLuminaireTest", DateTime.Now);
            // If the last test was on an earlier day, the counter restarts at -1. Otherwise it
            // steps down: a stored -3 from earlier today becomes -4.
            if (lastArticleSaved.Date < DateTime.Now.Date)
            {
                num = -1;
            }
            else
                num--;
            // The new date and ID are saved before the product is built. A save failure is only
            // logged, and the test send still goes ahead.
            try
            {
                ToolSettingsAccess.SetOption("LastLuminaireTest", DateTime.Now);
                ToolSettingsAccess.SetOption("TestID", num);
                ToolSettingsAccess.SaveSettings();
            }
            catch(Exception e) { WriteUldLog(ErrorClass.Error, "Unable to create and/or send a Test-ULD.", e, luminaire); }

            Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
            try
            {
                // The test ID replaces the product's ArticleID. A build failure returns before
                // anything is sent.
                tmpConverter.Product = CreateComplexULD(luminaire);
                ((Landeno.Ralneren.UnifiedLuminaireData.IProduct5)tmpConverter.Product).ArticleID = num;
            }
            catch (Exception e) { WriteUldLog(ErrorClass.Error, "Unable to create and/or send ULD.", e, luminaire); return; }
            // Sending happens outside any try block, so exceptions from SendToProject reach the
            // caller.
            tmpConverter.SendToProject();
            Console.WriteLine(num);
        }

        /// <summary>
        /// Creates a ULD test object and send it with a test ID to the running DIALux
        /// instance. No real object is linked for now.
        /// </summary>
        /// <param name="luminaire">The Luminaire to Create ULD</param>
        /// <returns>if in the Test-ULD is no Error before sending to Project</returns>
        public static bool TestULD(Article luminaire)
        {
            // Dry run: builds the product only to see whether CreateComplexULD throws. Nothing is
            // sent or saved, and the converter is discarded.
            if (IsLUMsearchArticle(luminaire))
            {
                WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                return false;
            }
            try
            {
                Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
                tmpConverter.Product = CreateComplexULD(luminaire);

                return true;
            }
            catch (Exception e)
            {
                if (!(e.Data != null && e.Data.Contains("LOGSTATUS") && (string)e.Data["LOGSTATUS"] == "LOGGED"))
                    WriteUldLog(ErrorClass.Error, "Unable to create and/or send a Test-ULD.", e, luminaire);
                return false;
            }
        }

        /// <summary>
        /// Creates an ULD object and saves it to the database.
        /// </summary>
        /// <param name="luminaire">The object to Create and Catalog.</param>
        /// <param name="manufacturer">The manufacturer short name.</param>
        public static void CreateULDAndSaveToDatabase(Article luminaire, string manufacturer)
        {
            // No flag check and no try block: a flagged article still gets built, and every
            // exception propagates to the caller.
            Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
            tmpConverter.Product = CreateComplexULD(luminaire);
            tmpConverter.SaveToDatabase(manufacturer, 0, 0);
        }

        public static void CreateULDAndSendToUserDatabase(Article luminaire)
        {
            // Flagged articles are skipped with a warning. Build and send exceptions are not
            // caught here.
            if (IsLUMsearchArticle(luminaire))
            {
                WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                return;
            }
            Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
            tmpConverter.Product = CreateComplexULD(luminaire);
            tmpConverter.SendToUserDatabase();
        }

        /// <summary>
        /// Creates an ULD object and save it in a user ULD file.
        /// </summary>
        /// <param name="luminaire">The object to Create.</param>
        /// <param name="fileName"></param>
        public static void CreateULDAndSaveToFile(Article luminaire, string fileName)
        {
            if (IsLUMsearchArticle(luminaire))
            {
                WriteUldLog(ErrorClass.Warning, "Unable to create and/or send ULD.", new Exception("Article has LUMsearch photometry."), luminaire);
                return;
            }
            // Build and save exceptions propagate to the caller. A flagged article returns early
            // and no file is written.
            Landeno.Ralneren.LuminaireDataTools.ULDCreator tmpConverter = new Landeno.Ralneren.LuminaireDataTools.ULDCreatorClass();
            tmpConverter.Product = CreateComplexULD(luminaire);
            tmpConverter.SaveULD(fileName);
        }

        /// <summary>
        /// Finds one photometry file for a module and returns null for a null module. It first
        /// returns the LDC of the first photometric geometry of the module that has one. Failing
        /// that, it looks through the channels, counting the channels where a file was found.
        /// </summary>
        private static File GetModuleLDC(Module module)
        {
            File ldc = null;

            if (module == null)
                return null;

            int i = 0;

            foreach (Geometry geo in module.Geometries)
            {
                if (geo is PhotometricGeometry && ((PhotometricGeometry)geo).LDC != null)
                    return ((PhotometricGeometry)geo).LDC;
            }

            // In each channel, an equipment file ends that channel's scan, while every lamp with a
            // file is counted and can overwrite ldc. The last file found is the one kept.
            foreach (Channel ch in module.Channels)
            {
                foreach (Geometry geo in ch.Geometries)
                {
                    if (geo is Equipment && ((Equipment)geo).PhotometryFile != null)
                    {
                        ldc = ((Equipment)geo).PhotometryFile;
                        i++;
                        break;
                    }
                    if (geo is LampGeometry && ((LampGeometry)geo).PhotometryFile != null)
                    {
                        ldc = ((LampGeometry)geo).PhotometryFile;
                        i++;
                    }
                }
            }

            // Returns the last file found only when the number of counted finds equals the channel
            // count. For example, two channels with one equipment file each give i = 2, and the
            // last file is returned.
            if (i == module.Channels.Count)
                return ldc;

            return null;
        }

        /// <summary>
        /// Appends one formatted block per call, with the time, application version, severity,
        /// caption, object identity and exception details. Entries below MinErrorClassToLog are
        /// dropped. Any failure, including file I/O, is swallowed, so logging never throws into the
        /// caller.
        /// </summary>
        private static void WriteUldLog(ErrorClass errorClass, string caption, Exception ex, object luminaireStructureObject)
        {
            try
            {
                if (errorClass < _minErrorClass)
                    return;
                // The log folder sits under the user's Personal folder and is created on first
                // use.
                string tmpFolderName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DIALux");
                if (!System.IO.Directory.Exists(tmpFolderName))
                    System.IO.Directory.CreateDirectory(tmpFolderName);

                // The file name is prefixed with the running application's product name, so
                // different host applications write to separate logs.
                string tmpFileName = System.IO.Path.Combine(tmpFolderName, Application.ProductName + "UldEngine.log");

                StringBuilder sb = new StringBuilder();

                sb.AppendLine("----------------------------------------------------------------------");
                sb.AppendLine("Timestamp: " + DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd hh:mm:ss UTC"));
                sb.AppendLine("ApplicationVersion: " + Application.ProductVersion);
                sb.AppendLine("Errorclass: " + errorClass.ToString());
                sb.AppendLine("Caption: " + caption);
                if (luminaireStructureObject != null)
                {
                    if (luminaireStructureObject is Article)
                    {
                        sb.AppendLine("Article: " + (((Article)luminaireStructureObject).InternalIdentifier ?? "<information not available>"));
                    }
                    if (luminaireStructureObject is LampGeometry)
                    {
                        sb.AppendLine("Lamp: " + (((LampGeometry)luminaireStructureObject).GetName(0) ?? "<information not available>"));
                    }
                }
                if (ex != null)
                {
                    sb.AppendLine("Errormessage: " + ex.Message);
                    sb.AppendLine("Source: " + ex.Source);
                    sb.AppendLine("StackTrace: " + ex.StackTrace);

                    sb.AppendLine("MethodeName: " + (ex.TargetSite != null ? ex.TargetSite.Name : "<information not available>"));
                    sb.AppendLine("AssemblyName: " + (ex.TargetSite != null ? ex.TargetSite.Module.Assembly.FullName : "<information not available>"));
                    // Guarded separately because indexing [0] throws when the assembly has no file
                    // version attribute. The catch writes a placeholder line instead.
                    try
                    {
                        sb.AppendLine("AssemblyFileVersion: " + (ex.TargetSite != null ? ((AssemblyFileVersionAttribute)ex.TargetSite.Module.Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version : "<information not available>"));
                    }
                    catch
                    {
                        sb.AppendLine("AssemblyFileVersion: <information not available>");
                    }
                    sb.AppendLine("AssemblyFromGAC: " + (ex.TargetSite != null ? ex.TargetSite.Module.Assembly.GlobalAssemblyCache.ToString() : "<information not available>"));
                }
                sb.AppendLine("----------------------------------------------------------------------");
                sb.AppendLine();

                System.IO.File.AppendAllText(tmpFileName, sb.ToString());
                // Marks the exception as logged only after the file write succeeded. Callers check
                // this tag to avoid logging the same exception twice.
                if (ex != null)
                    ex.Data.Add("LOGSTATUS", "LOGGED");
            }
            catch
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain serializable record of an update's version, link, text, checksum and a priority that
    /// defaults to 5; the fields start as empty strings, not null.
    /// </summary>
    [Serializable]
    public class UpdateInformation
    {
        public string Version = string.Empty;
        public string UpdateURL = string.Empty;
        public string Text = string.Empty;
        public int Priority = 5;
        public string CheckSum = string.Empty;
    }

    [Serializable]
    public class UpdateInformation2 : UpdateInformation
    {
        public ToolSettings ExtendedSettings = new ToolSettings();

    }

    [Serializable]
    public class UpdateInformation2b : UpdateInformation
    {
        /// <summary>
        /// Keys and Values are parallel arrays: index i of one pairs with index i of the other, and
        /// both stay null until the first SetOption.
        /// </summary>
        string[] Keys;
        object[] Values;

        /// <summary>
        /// returns an option as a set oject
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetOption(string key)
        {
            // Linear search with case-sensitive string equality; returns the value of the first
            // matching key, or null when the key is absent or nothing was set.
            if (Keys != null && Values != null)
            {
                for (int i = 0; i < Keys.Length; i++)
                {
                    if (Keys[i] == key)
                        return Values[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Sets an option into the buffer.
        /// </summary>
        /// <param name="key">the options key</param>
        /// <param name="value">the options value</param>
        public void SetOption(string key, object value)
        {
            // Overwrites the value if the key already exists. Otherwise it copies both arrays into
            // new ones that are one element longer and appends the pair. For example, setting "a"
            // then "b" gives Keys ["a","b"], and setting "a" again only replaces Values[0].
            int i;
            if (Keys != null && Values != null)
            {
                for (i = 0; i < Keys.Length; i++)
                {
                    if (Keys[i] == key)
                    {
                        Values[i] = value;
                        return;
                    }
                }
            }
            string[] newKeys;
            object[] newValues;
            // Both arrays are replaced together so their lengths stay equal; a null array on
            // either side is treated as no options at all.
            if (Keys != null && Values != null)
            {
                newKeys = new string[Keys.LongLength + 1];
                newValues = new object[Values.LongLength + 1];
                Keys.CopyTo(newKeys, 0);
                Values.CopyTo(newValues, 0);
            }
            else
            {
                newKeys = new string[1];
                newValues = new object[1];
            }
            newKeys[newKeys.Length - 1] = key;
            newValues[newValues.Length - 1] = value;
            Keys = newKeys;
            Values = newValues;
        }
        /// <summary>
        /// clear options
        /// </summary>
        public void ClearOptions()
        {
            Keys = null;
            Values = null;
        }
    }

    /// <summary>
    /// Serializable node holding a replaceable list of GeometryCombis, marked with NodeType 15.
    /// GetLEO gives every combination of one such group the same OptionalID.
    /// </summary>
    [Serializable]
    public class GeometryCombiOptional : BasicFilesObject
    {
        private List<GeometryCombi> m_OptionalGeometryCombis = new List<GeometryCombi>();
        #region Properties
        public List<GeometryCombi> GeometryCombis
        {
            get
            {
                return m_OptionalGeometryCombis;
            }
            set
            {
                m_OptionalGeometryCombis = value;
            }
        }
        #endregion
        #region Constructors
        public GeometryCombiOptional()
        {
            NodeType = 15; //GeoCombioptional
        }
        #endregion
    }

    /// <summary>
    /// Plain serializable settings with angle limits, step, default and basic angles, displacement
    /// limits and value, and an axis index; the setters store values as given, without range
    /// checks.
    /// </summary>
    [Serializable]
    public class GeometryModification : BasicObject
    {
        #region get/set-vars
        private double m_MinAngle;
        private double m_MaxAngle;
        private double m_Step;
        private double m_DefaultAngle;
        private double m_BasicAngle;
        private double m_MinDisplacement;
        private double m_MaxDisplacement;
        private double m_Displacement;
        private int m_Axis;
        #endregion
        #region Properties
        public int Axis
        {
            get
            {
                return m_Axis;
            }
            set
            {
                m_Axis = value;
            }
        }

        public double MinAngle
        {
            get
            {
                return m_MinAngle;
            }
            set
            {
                m_MinAngle = value;
            }
        }

        public double MaxAngle
        {
            get
            {
                return m_MaxAngle;
            }
            set
            {
                m_MaxAngle = value;
            }
        }

        public double Step
        {
            get
            {
                return m_Step;
            }
            set
            {
                m_Step = value;
            }
        }

        public double DefaultAngle
        {
            get
            {
                return m_DefaultAngle;
            }
            set
            {
                m_DefaultAngle = value;
            }
        }

        public double BasicAngle
        {
            get
            {
                return m_BasicAngle;
            }
            set
            {
                m_BasicAngle = value;
            }
        }

        public double MinDisplacement
        {
            get
            {
                return m_MinDisplacement;
            }
            set
            {
                m_MinDisplacement = value;
            }
        }

        public double MaxDisplacement
        {
            get
            {
                return m_MaxDisplacement;
            }
            set
            {
                m_MaxDisplacement = value;
            }
        }

        public double Displacement
        {
            get
            {
                return m_Displacement;
            }
            set
            {
                m_Displacement = value;
            }
        }
        #endregion
    }
}
