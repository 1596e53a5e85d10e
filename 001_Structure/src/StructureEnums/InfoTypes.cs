namespace StructureEnums
{
    /// <summary>
    /// IDs of the table InformationType (Information.InformationTypeID); some are also used as
    /// language dependent info types. Fixed by the code: Status 8 (the deleted lists' SQL),
    /// NameDxCode 10 (design category names, DBA.GetSearchCriterion), UpdateGUID 25, Ean 31,
    /// LanguageDependentContent 39 (LUMsearch application names). Other literals in the SQL
    /// without a name here: 22, 41, 46, 51, 52.
    /// </summary>
    public enum InfoTypes
    {
        ApplianceClass = 1,
        ApplyFilterSpectrum = 2,
        BatteryPowerSupply = 3,
        ChannelInternalName = 4,
        DESCRIPTION = 5,
        ElectricCurrent = 6,
        ExpirationDate = 7,
        GeometryRotationOrder = 21,
        LanguageID = 9,
        HIERARCHY_LANGUAGE_ID = LanguageID, // Hierarchy writes, DBA.GetHierarchyByLangID reads
        NameDxCode = 10,
        IkRating = 11,
        InternalMark = 12,
        LUMSEARCH_APPLICATION_UPDATE_GUID = 13,
        Light_TotalLoad = 14,
        Manufacturer_InternalName = 15,
        NameGeometry = 16,
        PartName = NameGeometry, // Geometry.PartName writes, DBA.GetGeometryPartName reads
        NominalVoltage = 17,
        PhotometryIncomplete = 18,
        ProductTypeID = 19,
        ReferenceNodeId = 20,
        Status = 8, // deletion mark of lamps, modules, filters and accessories
        StructureID = 23,
        UpdateGUID = 25,
        Ean = 31,
        LanguageDependentContent = 39,
        NumberOfLamps = 42,
        LdcRotation = 43,
        OverrideModelGeometry = 44,
        FileInternalName = 45,
        NAME = LanguageDependentContent // LUMsearchApplication.GetName on the names DBA stores as 39
    }

    /// <summary>
    /// Constants, because DBA assigns them uncast to int.
    /// </summary>
    public static class InformationType
    {
        public const int ParentGeometryID = (int)InfoTypes.StructureID; // DbaLuminaire writes, DBA.GetGeometryAndInformation.cs reads as StructureID
        public const int LumSearchExcludingServices = 24;
    }

    public enum InformationTypes
    {
        LampDeleted = InfoTypes.Status,
        StructureID = InfoTypes.StructureID
    }

    public enum InformationTypeNames
    {
        Status = InfoTypes.Status,
        MountingType = 36 // language dependent info type of the mounting type names
    }

    public enum DialInformationTypes
    {
        UpdateGuid = InfoTypes.LUMSEARCH_APPLICATION_UPDATE_GUID // DBA.SaveLUMsearchApplication checks the application's GUID
    }

    public enum Status
    {
        Deleted = 0 // DBA.MarkLampDeleted stores "0" under InformationTypes.LampDeleted
    }

    /// <summary>
    /// The editor's ten texts use the language dependent info types 12-21, its further ten 26-35
    /// (AddInfoPanel.Values.cs).
    /// </summary>
    public enum PossibleInformationTypes
    {
        CustomerSpecific1 = 12, CustomerSpecific2, CustomerSpecific3, CustomerSpecific4, CustomerSpecific5,
        CustomerSpecific6, CustomerSpecific7, CustomerSpecific8, CustomerSpecific9, CustomerSpecific10,
        LMK_ProductInformation_1 = 26, LMK_ProductInformation_2, LMK_ProductInformation_3,
        LMK_CoolgoodGrade_1, LMK_CoolgoodGrade_2, LMK_CoolgoodGrade_3, LMK_CoolgoodGrade_4,
        LMK_CoolgoodGrade_5, LMK_CoolgoodGrade_6, LMK_CoolgoodGrade_7
    }

    public enum eInformationTypes
    {
        iMiscT1 = PossibleInformationTypes.CustomerSpecific1, iMiscT2, iMiscT3, iMiscT4, iMiscT5,
        iMiscT6, iMiscT7, iMiscT8, iMiscT9, iMiscT10,
        iMiscT11 = PossibleInformationTypes.LMK_ProductInformation_1, iMiscT12, iMiscT13, iMiscT14, iMiscT15,
        iMiscT16, iMiscT17, iMiscT18, iMiscT19, iMiscT20
    }

    public enum PossibleDefinitions
    {
        UserDefined = 1
    }

    public enum PossibleMultiLanguage
    {
        Monolanguage = 0
    }

    public enum LDIDialDefinedTypes
    {
        Dial = 1
    }

    public enum Bool
    {
        True = 1
    }
}
