using System;
using System.Reflection;

namespace Structure
{
    public class LanguageDependentInformationInstance : LanguageDependentInformation
    {
        /// <summary>
        /// This method copies all public properties from a passed object to this instance.
        /// This is necessary to convert a foreign LDI to our LDI.
        /// </summary>
        /// <param name="obj">The object, the properties should be copied from.</param>
        public void FillFromObject(object obj)
        {
            // obj must not be null. Properties are paired by name and by full type name rather
            // than by type identity, so same-named types from another assembly are matched. A pair
            // that fails to set, such as a read-only property or a type that only shares its name,
            // is skipped silently.
            Type thisType = this.GetType();

            Type objType = obj.GetType();

            PropertyInfo[] type1Properties = thisType.GetProperties();
            PropertyInfo[] type2Properties = objType.GetProperties();

            foreach (PropertyInfo pi1 in type1Properties)
            {
                foreach (PropertyInfo pi2 in type2Properties)
                {
                    if (pi1.Name == pi2.Name && pi1.PropertyType.FullName == pi2.PropertyType.FullName)
                    {
                        try
                        {
                            pi1.SetValue(this, pi2.GetValue(obj, null), null);
                        }
                        catch
                        { }
                        // Only the first matching property of obj is used for each property of
                        // this instance.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Used for local database storage to distingush the following ldi.
        /// </summary>
        public int NodeType{ get; set; }

        /// <summary>
        /// NodeTypeSub is used to distingush between Product and Dash.
        /// </summary>
        public int NodeSubType{ get; set; }
        /// <summary>
        /// Override ToString for debugging purpose.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string label;
            // The label is chosen in this order: the LanguageDependentInfoTypes name when
            // InformationTypeID is defined there, then "DialDefined" for unknown IDs, and
            // "UserDefined" when DialDefined is 0.
            if (DialDefined != 0)
            {
                if (Enum.IsDefined(typeof(StructureEnums.LanguageDependentInfoTypes), InformationTypeID))
                {
                    label = ((StructureEnums.LanguageDependentInfoTypes)InformationTypeID).ToString();
                }
                else
                {
                    label = "DialDefined";
                }
            }
            else
            {
                label = "UserDefined";
            }

            return string.Format("{0}: {1}", label, Content);
        }
    }
}
