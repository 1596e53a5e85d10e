/*
 * Filter is a Geometry node whose constructor sets NodeType 1 and NodeSubType 31, and whose other
 * members are thin wrappers over storage in the base class. Picture finds or replaces the entry
 * with NodeSubType 5 in the inherited Files list. UpdateGUID and the name, number and description
 * accessors read and write dial-defined info and per-language strings. The Name and Number setters
 * accept only a dial-defined LDI whose information type ID matches the property.
 */
using System;
using StructureEnums;

namespace Structure
{
    [Serializable]
    public class Filter : Geometry
    {
        public File Picture
        {
            get
            {
                // Only the first non-null entry with NodeSubType 5 counts as the picture, so any
                // later entries of that subtype are ignored.
                foreach (File file in Files)
                {
                    if (file != null && file.NodeSubType == 5)
                    {
                        return file;
                    }
                }
                return null;
            }
            set
            {
                // A replacement keeps the old entry's position in Files. Setting null replaces an
                // existing picture entry with null in place. When there is no existing picture,
                // setting null adds nothing.
                bool replaced = false;
                for (int i = 0; i < Files.Count; i++)
                {
                    if (Files[i] != null && Files[i].NodeSubType == 5)
                    {
                        Files[i] = value;
                        replaced = true;
                        break;
                    }
                }
                if (!replaced && value != null)
                {
                    value.NodeSubType = 5;
                    Files.Add(value);
                }
            }
        }

        public string UpdateGUID
        {
            // string.Empty is passed to GetDialDefinedInfoValue as the default argument.
            get { return GetDialDefinedInfoValue(InfoTypes.UpdateGUID, string.Empty); }
            internal set { SetDialDefinedInfoValue(InfoTypes.UpdateGUID, value); }
        }

        public string GetNumber(int langID)
        {
            return GetDialDefinedLDIString(LanguageDependentInfoTypes.Number, langID);
        }

        public string GetDescription(int langID)
        {
            return GetDialDefinedLDIString(LanguageDependentInfoTypes.Description, langID);
        }

        public string GetName(int langID)
        {
            return GetDialDefinedLDIString(LanguageDependentInfoTypes.Name, langID);
        }

        public void SetName(int langID, string name)
        {
            SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, langID, name);
        }

        public void SetDescription(int langID, string description)
        {
            SetDialDefinedLDIString(LanguageDependentInfoTypes.Description, langID, description);
        }

        public void SetNumber(int langID, string number)
        {
            SetDialDefinedLDIString(LanguageDependentInfoTypes.Number, langID, number);
        }

        public LanguageDependentInformation Name
        {
            get { return GetDialDefinedLDI(LanguageDependentInfoTypes.Name); }
            set
            {
                // A name LDI must have InformationTypeID 0, while Number requires 1, so an LDI
                // built for one property is rejected by the other.
                if (value != null && value.DialDefined == 1 && value.InformationTypeID == 0)
                {
                    SetDialDefinedLDI(value);
                    return;
                }
                // Null, a non-dial-defined LDI or a wrong type ID all raise this exception; none
                // of them is silently ignored.
                throw new ArgumentException("The LDI is null, has the wrong information type or is not dialdefined!");
            }
        }

        public LanguageDependentInformation Number
        {
            get { return GetDialDefinedLDI(LanguageDependentInfoTypes.Number); }
            set
            {
                if (value != null && value.DialDefined == 1 && value.InformationTypeID == 1)
                {
                    SetDialDefinedLDI(value);
                    return;
                }
                throw new ArgumentException("The LDI is null, has the wrong information type or is not dialdefined!");
            }
        }

        public Filter()
        {
            NodeType = 1;
            NodeSubType = 31;
        }
    }
}
