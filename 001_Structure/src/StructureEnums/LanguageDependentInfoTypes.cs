namespace StructureEnums
{
    /// <summary>
    /// IDs of the table LanguageDependentInfoType. Fixed by the code: Name 0 and Number 1 (also
    /// under the names the lists of modules, accessories and articles read them by), 7 (moved by
    /// AbsolutePhotometryFixer), GroupName 9 (DBA.GetGroupTable), 10 (NameDxCode), 12-21 and 26-35
    /// (the editor's texts), 39 (LanguageDependentContent). Where names share a value, their order
    /// makes ToString (the label DBA.ImportEnums writes) give the name the SQL looks up.
    /// </summary>
    public enum LanguageDependentInfoTypes
    {
        Basic_Name = 0,
        Name = 0, // label "Name" in the lamp list SQL
        LuminaireName = Basic_Name,
        Number = 1,
        ArticleNumber = Number,
        ExactOrderIdentifier = Number,
        Description = 2,
        AdvertisementText = 3,
        Basic_Description = 4,
        Manufacturer_Adress = 5,
        Manufacturer_DatabaseVersion = 6,
        Manufacturer_EmailAdress = 8,
        GroupName = 9,
        Manufacturer_URL = 11,
        Manufacturer_ReleaseNote = 22,
        LampColor = 23 // label "LampColor" in DBA.GetLampColor
    }

    public enum LanguageDependentInfoType
    {
        ArticleName = LanguageDependentInfoTypes.Name,
        ArticleNumber = LanguageDependentInfoTypes.Number,
        TypeName = InfoTypes.NameDxCode // lamp type names, like the design category names
    }
}
