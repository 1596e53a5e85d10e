/*
 * Backfills empty IK rating, appliance class and IP design category on luminaire articles from the
 * LS_AttributeValues table. FixIssue first loads that table and the design category list once
 * through InitRequiredData. It then loads each luminaire by ID, runs all three fixes, and saves
 * the article only when one of them reports a change. Each fix leaves an existing value alone. IK
 * and appliance class come from fixed AttributeID-to-code tables, and IP comes from a concatenated
 * code matched against design category content. The state fields are shared by the helpers and
 * hold usable data only after InitRequiredData succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;

namespace Structure.FixTools
{
    internal class LUMsearchInfoToStructureFixer : IIssueFixer
    {
        string _pathToDatabase;
        private DBA _dba;
        /// <summary>
        /// Holds every attribute row in the database. Each lookup scans all rows and filters by
        /// ArticleNodeID.
        /// </summary>
        private DataTable _lsAttributesTable;
        private List<DesignCategory> _designCategoryList;

        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (String.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !File.Exists(pathToDatabaseToUpdate)) return;

            _pathToDatabase = pathToDatabaseToUpdate;
            if (!UpdateRequired()) return;

            _dba = new DBA(_pathToDatabase, false);
            // Stops before any article is touched when the attribute table is empty or loading
            // throws.
            if (!InitRequiredData()) return;

            var luminaireTable = _dba.GetLuminaireTable(false);

            foreach (DataRow luminaireRow in luminaireTable.Rows)
            {
                int id = (int)luminaireRow[0];
                Article article = _dba.GetLuminaireUsingFileCache(id, 0);

                // All three fixes are called and stored separately, so one result never skips the
                // others and each can change the same article.
                bool ikFixed = FixIKRating(article);
                bool appClassFixed = FixApplianceClass(article);
                bool ipFixed = FixIPRating(article);

                if (ikFixed || appClassFixed || ipFixed)
                {
                    // Saving only when a fix reported a change keeps untouched articles from being
                    // rewritten.
                    _dba.SaveSimpleLuminaire(article, false);
                }
            }
        }

        private bool InitRequiredData()
        {
            try
            {
                var sqlQuery = string.Format(
                    @"SELECT * FROM LS_AttributeValues;");
                _lsAttributesTable = _dba.ExecuteDBQuery(sqlQuery, null, true);

                _designCategoryList = _dba.GetDesignCategoryList(2, 0, false);
                // An empty or missing attribute table counts as failure even when the design
                // categories loaded, because every fix reads that table.
                if (_lsAttributesTable == null ||
                    _lsAttributesTable.Rows == null ||
                    _lsAttributesTable.Rows.Count <= 0)
                {
                    return false;
                }
            }
            catch
            {
                // Any exception during loading is swallowed and reported as false, so FixIssue
                // quietly does nothing.
                return false;
            }
            return true;
        }

        private bool FixIPRating(Article article)
        {
            // An article that already has a design category of NodeSubType 25 keeps its IP values.
            if (ArticleHasIPValues(article)) return false;
            var lsIpValues = GetLSIPValue(article);
            if (lsIpValues != null)
            {
                return SetIPValuesForArticle(article,lsIpValues);
            }
            return false;
        }

        private bool SetIPValuesForArticle(Article article, string lsIpValues)
        {
            try
            {
                DesignCategory category;
                // Only a category found by GetSearchCriterion is added to the article; when none
                // matches, the list is unchanged.
                if (GetSearchCriterion("DCIP", lsIpValues, out category))
                {
                    article.DesignCategories.Add(category);
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        private bool ArticleHasIPValues(Article article)
        {
            if (article.DesignCategories == null ||
                article.DesignCategories.Count <= 0) return false;

            foreach (DesignCategory designcategory in article.DesignCategories)
            {
                if (designcategory.NodeSubType.Equals(25))
                {
                    return true;
                }
            }

            return false;
        }

        private bool GetSearchCriterion(string criterionName, string criterionValue, out DesignCategory category)
        {
            // Enum.Parse ignores case here and throws if the name is not a NodeSubTypes member.
            // The catch in SetIPValuesForArticle turns that into false.
            var searchCriterion = (StructureEnums.NodeSubTypes)Enum.Parse(typeof(StructureEnums.NodeSubTypes), criterionName, true);

            category = null;
            foreach (var designCat in _designCategoryList)
            {
                // A category matches when its subtype equals the parsed criterion and one of its
                // infos has type 10, is dial-defined, and has content equal to the value ignoring
                // case. The first such category in the list wins.
                if (designCat.NodeSubType == (int)searchCriterion)
                {
                    foreach (LanguageDependentInformation langDepInfo in designCat.LangDepInfos)
                    {
                        if (string.Equals(langDepInfo.Content, criterionValue, StringComparison.InvariantCultureIgnoreCase)
                            && langDepInfo.InformationTypeID == 10
                            && langDepInfo.DialDefined == 1)
                        {
                            category = designCat;
                            // LinkOnly is set on the matched category before it is returned to the
                            // caller.
                            category.LinkOnly = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string GetLSIPValue(Article article)
        {
            // -1 marks an attribute that has not been found yet.
            int ip1Id = -1;
            int ip2Id = -1;
            try
            {
                foreach (DataRow lsAttValueRow in _lsAttributesTable.Rows)
                {
                    // Rows of other articles are skipped. For this article, the SingleValue of
                    // attributes 1034 and 1035 is kept, and the last row wins if either appears
                    // more than once.
                    if (Convert.ToInt32(lsAttValueRow["ArticleNodeID"]) != article.ID)
                    {
                        continue;
                    }
                    if (Convert.ToInt32(lsAttValueRow["AttributeID"]) == 1034)
                    {
                        ip1Id = Convert.ToInt32(lsAttValueRow["SingleValue"]);
                    }
                    if (Convert.ToInt32(lsAttValueRow["AttributeID"]) == 1035)
                    {
                        ip2Id = Convert.ToInt32(lsAttValueRow["SingleValue"]);
                    }
                }
            }
            catch
            {
            }

            // If a conversion throws, the scan stops but keeps any IDs read so far. A code is
            // returned only when both IDs were found.
            if (ip1Id != -1 && ip2Id != -1)
            {
                // The two values are joined as text, not added: ip1Id 6 and ip2Id 5 give "65",
                // which is then compared with design category content.
                return ip1Id.ToString() + ip2Id;
            }
            return null;
        }

        private string GetLSIKValue(Article article)
        {
            // An empty result means no IK attribute row was found, and FixIKRating treats that as
            // no change.
            var toReturn = string.Empty;
            try
            {
                foreach (DataRow dataRow in _lsAttributesTable.Rows)
                {
                    if (Convert.ToInt32(dataRow["ArticleNodeID"]) == article.ID)
                    {
                        if (Convert.ToInt32(dataRow["ArticleNodeID"]) == article.ID)
                        {
                            var attributeValueId = Convert.ToInt32(dataRow["AttributeID"]);
                            // The first row of this article whose AttributeID is in the table
                            // decides the result. For example, a row with 953 yields "IK01", while
                            // rows with other IDs are passed over.
                            switch (attributeValueId)
                            {
                                case 962:
                                    return "IK00";
                                case 953:
                                    return "IK01";
                                case 955:
                                    return "IK02";
                                case 954:
                                    return "IK03";
                                case 956:
                                    return "IK04";
                                case 957:
                                    return "IK05";
                                case 958:
                                    return "IK06";
                                case 959:
                                    return "IK07";
                                case 960:
                                    return "IK08";
                                case 961:
                                    return "IK09";
                                case 963:
                                    return "IK10";
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return toReturn;
        }

        private bool FixApplianceClass(Article article)
        {
            // An appliance class that is already set, in any form, is never overwritten.
            if (!string.IsNullOrEmpty(article.ApplianceClass)) return false;
            var lsAppClass = GetLSApplianceClassValue(article);
            if (!string.IsNullOrEmpty(lsAppClass))
            {
                article.ApplianceClass = lsAppClass;
                return true;
            }
            return false;
        }

        private string GetLSApplianceClassValue(Article article)
        {            
                try
                {
                    foreach (DataRow dataRow in _lsAttributesTable.Rows)
                    {
                        if (Convert.ToInt32(dataRow["ArticleNodeID"]) == article.ID)
                        {
                            var attributeValueId = Convert.ToInt32(dataRow["AttributeID"]);
                            // AttributeIDs 857 to 860 map to class strings out of numeric order:
                            // 857 gives "3" and 860 gives "1". The first matching row for the
                            // article wins.
                            switch (attributeValueId)
                            {
                                case 857:
                                    return "3";
                                case 858:
                                    return "2";
                                case 859:
                                    return "0";
                                case 860:
                                    return "1";
                            }
                        }
                    }
                }
                catch
                {
                }
            return string.Empty;
        }

        private bool FixIKRating(Article article)
        {
            // An IK rating that is already set is kept, and the attribute table is not consulted.
            if (!string.IsNullOrEmpty(article.IkRating)) return false;
            var lsIkValue = GetLSIKValue(article);
            if (!string.IsNullOrEmpty(lsIkValue))
            {
                article.IkRating = lsIkValue;
                return true;
            }
            return false;
        }

        public bool UpdateRequired()
        {     
            // The fix runs only when IsSecondVersionBigger(last-opened version, the literal) is
            // true.
            if (!Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.2.1"))
            {
                return false;
            }
            
            return true; 
        }
    }
}
