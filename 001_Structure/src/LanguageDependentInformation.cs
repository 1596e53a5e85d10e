using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// LanguagedependentInformation is used to store formatted text. Can be used to store titles for products, object types and so on.
    /// </summary>

    [Serializable]
    public class LanguageDependentInformation : Information,IComparable<LanguageDependentInformation>
    {
        private bool m_SaveTranslations = false;

        private int m_LangID = 0;

        /// <summary>
        /// Keep this non-null, because GetContent calls ContainsKey on it for any language other
        /// than LangID.
        /// </summary>
        private Dictionary<int, string> m_Translations = new Dictionary<int, string>();

        /// <summary>
        /// Get or SetTheSaveMode if to save or not to save translations in 
        /// the database when inserting or updating
        /// </summary>
        /// <default value="false" />
        public bool SaveTranslations
        {
            get { return m_SaveTranslations; }
            set { m_SaveTranslations = value; }
        }

        /// <summary>
        /// Get or set the LanguageID of the main translated content
        /// </summary>
        /// <default value="0" />
        public int LangID
        {
            get { return m_LangID; }
            set { m_LangID = value; }
        }

        /// <summary>
        /// Get or set a dictionary containing translations for the content, indexed by language ids.
        /// </summary>
        /// <default value="new Dictionary<int, string>()" />
        public Dictionary<int, string> Translations
        {
            get { return m_Translations; }
            set { m_Translations = value; }
        }


        private string m_TypeName = string.Empty;
        /// <summary>
        /// Get or Set the sql name of the type which handles the LDI.
        /// </summary>
        /// <default value="string.Empty" />
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        /// <summary>
        /// Parameterless constructor needed for XmlSerialization
        /// </summary>
        public LanguageDependentInformation()
        {
            DialDefined = (int)StructureEnums.LDIDialDefinedTypes.Dial;
        }

        /// <summary>
        /// Get the translation for the passed language id.
        /// </summary>
        /// <param name="langID">The language id, the translation should be returned for</param>
        /// <returns>The translation for the passed language id, as string</returns>
        public string GetContent(int langID)
        {
            // Content is returned only when langID equals LangID. Otherwise the result is only a
            // translation, or string.Empty when none exists, with no fallback to Content.
            string content = string.Empty;

            if (LangID == langID)
            {
                content = Content;
            }
            else
            {
                if (Translations.ContainsKey(langID))
                    content = Translations[langID];
            }
            return content;
        }

        /// <summary>
        /// Get the translation for passed language id.
        /// </summary>
        /// <param name="langID">The language id, the translation should be returned for</param>
        /// <param name="returnDefaultValue">If true, the main content will always be returned, 
        /// if no translation is available for the passed language.</param>
        /// <returns>The translation for the passed language</returns>
        public string GetContent(int langID, bool returnDefaultValue)
        {
            // Here a translation takes precedence over Content even for LangID itself. For
            // example, with LangID 1, Content "A" and Translations[1] = "B", this returns "B",
            // while GetContent(1) returns "A".
            if (returnDefaultValue)
            {
                if (Translations.ContainsKey(langID))
                {
                    return Translations[langID];
                }
                else
                {
                    return Content;
                }
            }
            else
            {
                return GetContent(langID);
            }
        }

        public int CompareTo(LanguageDependentInformation other)
        {
            // Null or empty Content on either side compares as equal, so such entries can sort
            // anywhere. The other argument must not be null. The string comparison is
            // culture-sensitive.
            if ((!string.IsNullOrEmpty(this.Content)) && (!(string.IsNullOrEmpty(other.Content))))
            {
                return Content.CompareTo(other.Content);
            }

            return 0;
        }
    }


}
