using System;

namespace Structure
{
    /// <summary>
    /// Class, which contains the informations of a manufacturer, like name, country and so on
    /// <seealso cref="ILuminaireData"></seealso>
    /// </summary>
    [Serializable]
    public class ManufacturerInfo : BasicFilesObject
    {
        /// <summary>
        /// Get or set the internal name of a manufacturer.
        /// 
        /// </summary>
        public string InternalName
        {
            get
            {
                // Unlike the name, this value is not language dependent. string.Empty is passed as
                // the default for when no value is stored.
                return GetDialDefinedInfoValue(StructureEnums.InfoTypes.Manufacturer_InternalName,string.Empty);
            }
            set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.Manufacturer_InternalName, value);
            }
        }

        public ManufacturerInfo()
        {
            // The node type is ManufacturerInfo and the sub type is All.
            base.NodeType = (int)StructureEnums.DataNodeTypes.ManufacturerInfo;
            base.NodeSubType = (int)StructureEnums.DataNodeTypeSubs.All;

        }

        /// <summary>
        ///Return the logo for the passed Language.
        /// </summary>
        /// <param name="langID">Language id of the language.</param>
        /// <returns>File object containing the image.</returns>
        public File GetLogo(int langID)
        {
            // Returns the first matching entry and skips null entries in m_Files. Only the exact
            // language matches, with no fallback to another language, and null is returned when
            // none exists.
            foreach (File aFile in  m_Files)
            {
                if ((aFile != null) && (aFile.FileCategory == (int)StructureEnums.FileCategory.Image) &&
                    (aFile.NodeSubType == (int)StructureEnums.EntryTypeSub.ManufacturerLogo) && (aFile.LanguageID == langID) )
                {
                    return aFile;
                }
            }
            return null;
        }

        /// <summary>
        /// Set the logo for the passed Language.
        /// </summary>
        /// <param name="langID">Language id of the language.</param>
        /// <param name="file">File object containing the image.</param>
        public void SetLogo(int langID,File file)
        {
            // The passed file is not checked. Callers must pass an Image file with NodeSubType
            // ManufacturerLogo and LanguageID equal to langID. Otherwise GetLogo(langID) will not
            // find it, and the next SetLogo call appends again instead of replacing.
            bool found = false;
            // There is no break, so every matching entry is replaced and duplicates for one
            // language all point to the new file afterwards.
            for (int i = 0; i < m_Files.Count;i++ )
            {
                  if ((m_Files[i] != null) && (m_Files[i].FileCategory == (int)StructureEnums.FileCategory.Image) &&
                    (m_Files[i].NodeSubType == (int)StructureEnums.EntryTypeSub.ManufacturerLogo) && (m_Files[i].LanguageID == langID) )
                  {
                      // Passing null clears the matching slots, because the lookup ignores null
                      // entries. If nothing matched, a null entry is appended.
                      m_Files[i] = file;
                      found = true;
                  }
            }

            if (!found)
            {
                m_Files.Add(file);
            }
        }

        /// <summary>
        ///Return the picture for the passed Language.
        /// </summary>
        /// <param name="langID">Language id of the language.</param>
        /// <returns>File object containing the image.</returns>
        public File GetPicture(int langID)
        {
            // Same lookup as GetLogo, but for ManufacturerPicture entries.
            foreach (File aFile in m_Files)
            {
                if ((aFile != null) && (aFile.FileCategory == (int)StructureEnums.FileCategory.Image) &&
                    (aFile.NodeSubType == (int)StructureEnums.EntryTypeSub.ManufacturerPicture) && (aFile.LanguageID == langID))
                {
                    return aFile;
                }
            }
            return null;
        }

        /// <summary>
        /// Set the picture for the passed Language.
        /// </summary>
        /// <param name="langID">Language id of the language.</param>
        /// <param name="file">File object containing the image.</param>
        public void SetPicture(int langID, File file)
        {
            // The same rules as SetLogo apply. The file must be an Image with NodeSubType
            // ManufacturerPicture and LanguageID equal to langID, every match is replaced, and
            // null clears the matches.
            bool found = false;
            for (int i = 0; i < m_Files.Count; i++)
            {
                if ((m_Files[i] != null) && (m_Files[i].FileCategory == (int)StructureEnums.FileCategory.Image) &&
                  (m_Files[i].NodeSubType == (int)StructureEnums.EntryTypeSub.ManufacturerPicture) && (m_Files[i].LanguageID == langID))
                {
                    m_Files[i] = file;
                    found = true;
                }
            }

            if (!found)
            {
                m_Files.Add(file);
            }
        }

        /// <summary>
        /// Set the adress for a given language id.
        /// </summary>
        /// <param name="langID">Laguage id.</param>
        /// <param name="address">Adress as string</param>
        public void SetAdress(int langID, string address)
        {
            // The address, name, description, e-mail address, URL, release note and database
            // version are all stored as dial-defined language-dependent texts, one per language
            // ID.
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_Adress, langID, address);
        }

        /// <summary>
        /// Get the address for the passed Language.
        /// </summary>
        /// <param name="langID">Language id of the language for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetAdress(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_Adress, langID);
        }

        /// <summary>
        /// Get the name for the manufacturer name.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetName(int langID)
        {
            // Basic_Name is the same info type that Module uses for its name.
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Name, langID);
        }

     

        /// <summary>
        /// Set the manufacturer name.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="name">string name - Content that should be assigned to the info type.</param>
        public void SetName(int langID, string name)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Name, langID, name);
        }


        /// <summary>
        /// Get the databaseversion for the manufacturers database.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetDBVersion(int langID)
        {
            // Stored per language, so each language can hold its own version string.
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_DatabaseVersion, langID);
        }

        /// <summary>
        /// Set the databaseversion of the manufacturer database.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="databaseVersion">string databaseVersion - Content that should be assigned to the info type.</param>
        public void SetDBVersion(int langID, string databaseVersion)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_DatabaseVersion, langID, databaseVersion);
        }

        /// <summary>
        /// Get the description for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetDescription(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Description, langID);
        }

        /// <summary>
        /// Set the description for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="description">string description - Content that should be assigned to the info type.</param>
        public void SetDescription(int langID, string description)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Description, langID, description);
        }

        /// <summary>
        /// Get the email adress for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetEmailAdress(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_EmailAdress, langID);
        }

        /// <summary>
        /// Set the email adress for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="emailAdress">string emailAdress - Content that should be assigned to the info type.</param>
        public void SetEmailAdress(int langID, string emailAdress)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_EmailAdress, langID, emailAdress);
        }

        /// <summary>
        /// Get the url for the passd language.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetURL(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_URL, langID);
        }

        /// <summary>
        /// Set the URL for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="url">string url - Content that should be assigned to the info type.</param>
        public void SetURL(int langID, string url)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_URL, langID, url);
        }

         /// <summary>
        /// Get the ReleaseNode for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id for the requested content.</param>
        /// <returns>Content, otherwise string.Empty</returns>
        public string GetReleaseNote(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_ReleaseNote, langID);
        }

        /// <summary>
        /// Set the ReleaseNote for the passed language.
        /// </summary>
        /// <param name="langID">int langID - Language id.</param>
        /// <param name="text">string text - Content that should be assigned to the info type.</param>
        public void SetReleaseNote(int langID, string text)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Manufacturer_ReleaseNote, langID, text);
        }

    }
}
