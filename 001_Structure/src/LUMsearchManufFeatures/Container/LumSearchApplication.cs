/*
 * A serializable catalogue application that keeps all of its data in one list of NumberedObject
 * entries. Its name, description, picture and plain info values are each found by scanning that
 * list for the first entry of the right content type, info type id and DialDefined flag. Setters
 * either update the matching entry or append a new one. ToString resolves the name in
 * DisplayLanguage and falls back to language 0. CompareTo orders items by that string, or first by
 * SortNo, depending on this instance's SortMode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using StructureEnums;

namespace Structure.LUMsearchManufFeatures.Container
{
    [Serializable()]
    public class LUMsearchApplication : BasicObject, IComparable<LUMsearchApplication>
    {
        /// <summary>
        /// OptionalField lets serialized data that lacks these fields still deserialize. In that
        /// case the fields keep their zero defaults: display language 0 and the enum's zero value.
        /// </summary>
        [OptionalField]
        private int _displayLanguage;
        [OptionalField]
        private SortMode _sortMode;

        public LUMsearchApplication()
        {
            // Tags the object with its node type when it is created.
            this.NodeSubType = (int)Structure.BaseStructure.Node.Types.LUMsearchApplication;
        }
        public StructureEnums.SortMode SortMode
        {
            get { return _sortMode; }
            set { _sortMode = value; }
        }

        /// <summary>
        /// Uses the first NAME LanguageDependentInformation entry with DialDefined 1. Its base
        /// Content wins when its LangID equals langID; otherwise a translation is used. Example:
        /// with LangID 1 and translations {2: "Road"}, GetName(1) returns the base text, GetName(2)
        /// returns "Road" and GetName(3) returns an empty string.
        /// </summary>
        public string GetName(int langID)
        {
            LanguageDependentInformation ldi = null;
            foreach (NumberedObject n in _contentList)
            {
                if (n.Content is LanguageDependentInformation && ((Information)n.Content).InformationTypeID == (int)InfoTypes.NAME && ((Information)n.Content).DialDefined == 1)
                {
                    ldi = (LanguageDependentInformation)n.Content;
                    break;
                }
            }
            

            if (ldi == null)
            {
                return string.Empty;
            }
            else
            {
                string content = string.Empty;
                if (ldi.LangID == langID)
                {
                    content = ldi.Content;
                }
                else if (ldi.Translations.ContainsKey(langID))
                {
                    content = ldi.Translations[langID];
                }
                return content;
            }
        }

        /// <summary>
        /// The single store shared by GetName, GetNameLDI, Description, Picture, UpdateGUID and the
        /// info value helpers below. List order decides which entry wins when several entries
        /// match.
        /// </summary>
        private List<NumberedObject> _contentList = new List<NumberedObject>();
        public List<NumberedObject> ContentList
        {
            get { return _contentList; }
            set { _contentList = value; }
        }

        /// <summary>
        /// Gets the language dependent name information, tagged with ID and NodeSubType
        /// </summary>
        /// <returns></returns>
        public LanguageDependentInformation GetNameLDI()
        {
            LanguageDependentInformation ldi = new LanguageDependentInformation();
            foreach (NumberedObject n in _contentList)
            {
                if (n.Content is LanguageDependentInformation && ((Information)n.Content).InformationTypeID == (int)InfoTypes.NAME && ((Information)n.Content).DialDefined == 1)
                {
                    ldi = (LanguageDependentInformation)n.Content;
                    ldi.Tag = new int[] { this.ID, this.NodeSubType };
                    break;
                }
            }
            return ldi;
        }
        public string NameString {
            get
            {
                return this.ToString();
            }
        }
        /// <summary>
        /// Only this instance's SortMode is consulted. The mode of other is ignored, so both
        /// objects should share a mode for a consistent order.
        /// </summary>
        public int CompareTo(LUMsearchApplication other)
        {
            switch (SortMode)
            {
                case SortMode.SortNumber:
                    if (this.SortNo > other.SortNo)
                    {
                        return 1;
                    }
                    else if (this.SortNo < other.SortNo)
                    {
                        return -1;
                    }
                    else
                    {
                        // Equal sort numbers fall back to the name, for example two items with
                        // SortNo 3 are ordered by their ToString text.
                        return this.ToString().CompareTo(other.ToString());
                    }
                case SortMode.Name:
                    return this.ToString().CompareTo(other.ToString());
                default:
                    // A SortMode value outside the two cases makes every comparison throw,
                    // including comparisons made while a list is being sorted.
                    throw new ArgumentException("SortMode");
            }
        }

        public override string ToString()
        {
            // An empty name in DisplayLanguage leads to a lookup in language 0. That lookup
            // succeeds only if the entry's LangID is 0 or it has a translation keyed 0; otherwise
            // the result is an empty string.
            return (GetName(DisplayLanguage) != String.Empty) ? GetName(DisplayLanguage) : GetName(0);
        }

        /// <summary>
        /// The getter returns null when there is no DESCRIPTION entry. The setter overwrites the
        /// first matching entry's content, or appends a new entry with SortNo 0. Setting null
        /// blanks the matched entry, so that entry no longer matches the getter's type check.
        /// </summary>
        public LanguageDependentInformation Description 
        {
            get
            {
                LanguageDependentInformation ldi = null;

                foreach (NumberedObject no in _contentList)
                {
                    if (no.Content is LanguageDependentInformation && ((Information)no.Content).InformationTypeID == (int)InfoTypes.DESCRIPTION && ((Information)no.Content).DialDefined == 1)
                    {
                        ldi = (LanguageDependentInformation)no.Content;
                        break;
                    }
                }
                return ldi;
            }

            set
            {
                bool isSet = false;
                foreach (NumberedObject no in _contentList)
                {
                    if (no.Content is LanguageDependentInformation && ((Information)no.Content).InformationTypeID == (int)InfoTypes.DESCRIPTION && ((Information)no.Content).DialDefined == 1)
                    {
                        no.Content = value;
                        isSet = true;
                        break;
                    }
                }
                //if not set -> add
                if (!isSet)
                {
                    NumberedObject no = new NumberedObject();
                    no.SortNo = 0;
                    no.Content = value;
                    _contentList.Add(no); 
                }
            }
        }

        /// <summary>
        /// A picture is a File entry with the picture node subtype and SortNo 0. Entries with the
        /// same subtype and another SortNo are ignored.
        /// </summary>
        public File Picture
        {
            get 
            {
                File file = null;

                foreach (NumberedObject obj in _contentList)
                {
                    if (obj.Content is File && ((File)obj.Content) != null && ((File)obj.Content).NodeSubType == (int)Structure.BaseStructure.Node.Types.LUMsearchFeatureApplicationPicture && obj.SortNo == 0)
                    {
                        file = (File)obj.Content; 
                        break;
                    }
                }
                return file; 
            }
            set 
            {
                // Only picture-typed files or null are accepted. Null means remove the existing
                // picture.
                if (value != null && value.NodeSubType != (int)Structure.BaseStructure.Node.Types.LUMsearchFeatureApplicationPicture)
                {
                    throw new ArgumentException("File must have NodeSubType LUMsearchFeatureApplicationPicture");
                }

                bool isSet = false;
                // Scans from the end, so when several entries match, the last one is replaced or
                // removed, while the getter returns the first. Each call removes at most one
                // entry.
                for (int i = _contentList.Count - 1; i >= 0; i--)
                {
                    NumberedObject obj = _contentList[i];
                    if (obj.Content is File && ((File)obj.Content) != null && ((File)obj.Content).NodeSubType == (int)Structure.BaseStructure.Node.Types.LUMsearchFeatureApplicationPicture && obj.SortNo == 0)
                    {
                        if (value != null)
                        {
                            obj.Content = value;
                            isSet = true;
                            break;
                        }
                        else
                        {
                            _contentList.Remove(obj);
                            break;
                        }
                    }
                }
                // A new entry is appended only for a non-null value, so clearing a picture that
                // does not exist changes nothing.
                if (!isSet && value != null)
                {
                    NumberedObject obj = new NumberedObject();
                    obj.SortNo = 0;
                    obj.Content = value;
                    _contentList.Add(obj); 
                }
            }
        }

        /// <summary>
        /// The new modifier hides the base member, so only calls made through this type reach this
        /// version. It matches plain Information entries only, never language-dependent ones. It
        /// stores the text, resets NumericContent to 0 and moves the entry to sortNumber. Because
        /// the Content setter trims its value, a null content throws.
        /// </summary>
        protected new void SetDialDefinedInfoValueNO(InfoTypes infoType, string content, int sortNumber)
        {
            bool isSet = false;
            foreach (NumberedObject obj in _contentList)
            {
                if (obj.Content is Information && !(obj.Content is LanguageDependentInformation) && ((Information)obj.Content).InformationTypeID == (int)infoType && ((Information)obj.Content).DialDefined == 1)
                {
                    ((Information)obj.Content).Content = content;
                    ((Information)obj.Content).NumericContent = 0;
                    obj.SortNo = sortNumber;
                    isSet = true;
                    break;
                }
            }

            if (!isSet)
            {
                { 
                    // The parameterless constructor already sets DialDefined to 1 and leaves ID at
                    // 0.
                    Information info = new Information(); 
                    info.DialDefined = 1; 
                    info.InformationTypeID = (int)infoType; 
                    info.NumericContent = 0; 
                    info.Content = content; 
                    NumberedObject obj = new NumberedObject();
                    obj.SortNo = sortNumber; 
                    obj.Content = info;
                    this._contentList.Add(obj); 
                }
            }
        }
        /// <summary>
        /// This is the numeric twin of the string overload: it stores the number, clears Content to
        /// an empty string and sets the entry's SortNo.
        /// </summary>
        protected new void SetDialDefinedInfoValueNO(InfoTypes infoType, double numericContent, int sortNumber)
        {
            bool isSet = false;
            foreach (NumberedObject obj in _contentList)
            {
                if (obj.Content is Information && !(obj.Content is LanguageDependentInformation) && ((Information)obj.Content).InformationTypeID == (int)infoType && ((Information)obj.Content).DialDefined == 1)
                {
                    ((Information)obj.Content).Content = String.Empty;
                    ((Information)obj.Content).NumericContent = numericContent;
                    obj.SortNo = sortNumber;
                    isSet = true;
                    break;
                }
            }

            if (!isSet)
            {
                {
                    
                    
                    Information info = new Information(); 
                    info.DialDefined = 1; 
                    info.InformationTypeID = (int)infoType; 
                    info.NumericContent = numericContent; 
                    info.Content = String.Empty; 
                    NumberedObject obj = new NumberedObject();
                    obj.SortNo = sortNumber; obj.Content = info; 
                    this._contentList.Add(obj); 
                }
            }
        }

        /// <summary>
        /// Overridden to allow sorting of NumberedObjects
        /// </summary>
        /// <param name="infoType"></param>
        /// <param name="defaultValue"></param>
        /// <param name="sortNumber">-1 => don't care </param>
        /// <returns></returns>
        protected new string GetDialDefinedInfoValueNO(InfoTypes infoType, string defaultValue, int sortNumber)
        {
            // Entries of the right type whose SortNo differs are skipped and the scan goes on, so
            // the first entry with a matching sort number wins. Passing -1 returns the first entry
            // of that type.
            foreach (NumberedObject obj in _contentList)
            {
                if (obj.Content is Information && !(obj.Content is LanguageDependentInformation) && ((Information)obj.Content).InformationTypeID == (int)infoType && ((Information)obj.Content).DialDefined == 1)
                {
                    if (obj.SortNo == sortNumber || sortNumber == -1)
                    {
                        return ((Information)obj.Content).Content;
                    }                    
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Overridden to allow sorting of NumberedObjects
        /// </summary>
        /// <param name="infoType"></param>
        /// <param name="defaultValue"></param>
        /// <param name="sortNumber">-1 => don't care </param>
        /// <returns></returns>
        protected new double GetDialDefinedInfoValueNO(InfoTypes infoType, double defaultValue, int sortNumber)
        {
            // Works like the string overload, but returns NumericContent.
            foreach (NumberedObject obj in this._contentList)
            {
                if (obj.Content is Information && !(obj.Content is LanguageDependentInformation) && ((Information)obj.Content).InformationTypeID == (int)infoType && ((Information)obj.Content).DialDefined == 1)
                {
                    if (obj.SortNo == sortNumber || sortNumber == -1)
                    {
                        return ((Information)obj.Content).NumericContent;
                    }                    
                }
            }
            return defaultValue;
        }

        public string UpdateGUID
        {
            get
            {
                // Reads with sort number -1 but writes at sort number 0. A value written by
                // another path under a different sort number is still found here.
                return GetDialDefinedInfoValueNO(InfoTypes.LUMSEARCH_APPLICATION_UPDATE_GUID, string.Empty, -1);
            }
            set
            {
                SetDialDefinedInfoValueNO(InfoTypes.LUMSEARCH_APPLICATION_UPDATE_GUID, value, 0);
            }
        }

        /// <summary>
        /// Feeds ToString, and through it NameString and both CompareTo modes, so changing it can
        /// change sort order.
        /// </summary>
        public int DisplayLanguage
        {
            get { return _displayLanguage; }
            set { _displayLanguage = value; }
        }

    }
}
