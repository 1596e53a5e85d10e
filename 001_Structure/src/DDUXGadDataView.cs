/*
 * Shared enumerations for luminaire and light-direction options, four licence feature bit sets,
 * and the template database version limit. Each licence enum is a ulong [Flags] set with one bit
 * per member, so features combine with | and are tested with &. A bit's meaning depends on which
 * of the four enums it belongs to.
 */
using System;

namespace Structure
{
    public enum LuminaireType { Simple, SimpleWithModel, SimpleLED, SimpleWithModelLED, Complex };

    /// <summary>
    /// The values are powers of two like flags, but the enum lacks [Flags], so a combined value
    /// such as Down | Front is printed as the number 3.
    /// </summary>
    public enum LightDirection { Down = 1, Front = 2, Side = 4 };

    public enum UpDownType { BestFit, Rotation, UseDefaultValue, Saturation };

    [Flags]
    public enum LicenseFeatures3 : ulong { Demo = 1, LampMode = 1 << 1, LumSearchMode = 1 << 2 };
    [Flags]
    public enum LicenseFeatures2 : ulong { GroupNamesEdit = 1 << 0 };
    [Flags]
    public enum LicenseFeatures1 : ulong { 
        /// <summary>
        /// Standard is zero, so it names the empty set: (features &amp; Standard) is always 0, and
        /// HasFlag(Standard) is true for every value.
        /// </summary>
        Standard = 0, 
        CreatePdfFromDB = 1 << 0, 
        AdvancedStati = 1 << 1, 
        UserDefinedMountingTypes = 1 << 2, 
        AdvancedGroups5 = 1 << 3, 
        AdvancedGroups10 = 1 << 4, 
        Hierarchy = 1 << 5, 
        EnableModels = 1 << 6, 
        AdditionalTexts = 1 << 7, 
        AdditionalFiles = 1 << 8, 
        MaintenanceSpecialLuminaire = 1 << 9,
        CompactLuminaireInput = 1 << 10,
        GraphicSpektraEditor = 1 << 11,
        LDTExport = 1 << 12,
        GroupPictures = 1 << 13,
        LDTEditor = 1 << 14,
        TimeBasedStati = 1 << 15,
        DataImportExport = 1 << 16,
        AccessoryManagement = 1 << 17,
        MultiUser = 1 << 18,
        DisableDesignCriteria = 1 << 19,
        EnableExportCheckSettings = 1 << 20,
        ExportGAEB = 1 << 21,
        ExportB2063 = 1 << 22,
        ULDExport = 1 << 23,
        AdditionalLinks = 1 << 24,
        AdditionalTextsLamp = 1 << 25,
        AdditionalFilesLamp = 1 << 26,
        AdditionalLinksLamp = 1 << 27,
        GroupDescriptionText = 1 << 28,
        AdditionalTextsGroup = 1 << 29,
        AdditionalFilesGroup = 1 << 30,
        /// <summary>
        /// From bit 31 on, the shifts use 1ul, because in int arithmetic 1 &lt;&lt; 31 is negative
        /// and 1 &lt;&lt; 32 wraps back to 1, since the shift count is taken modulo 32.
        /// </summary>
        AdditionalLinksGroup = 1ul << 31,
        ManufacturerInformation = 1ul << 32,
        LampGroups = 1ul << 33,
        AccessoryOrderMatters = 1ul << 34,
        AdditionalInfoTemplatesLamp = 1ul << 35,
        MarkLampAsPowerSupply = 1ul << 36,
        UserDefinedSockets = 1ul << 37,
        ArticleNameExport = 1ul << 38,
        EnableEmptyPhotometries = 1ul << 39,
        AdditionalInfoTemplatesLuminaire = 1ul << 40,
        AdditionalInfoTemplatesAccessory = 1ul << 41,
        AdditionalTextsAccessory = 1ul << 42,
        AdditionalFilesAccessory = 1ul << 43,
        AdvancedGroups20 = 1ul << 44,
        AdditionalInfoTemplatesGroups = 1ul << 45,
        AdditionalInfoTemplatesLampGroups = 1ul << 46,
        AdditionalTextsAccessoryCombi = 1ul << 47,
        AdditionalFilesAccessoryCombi = 1ul << 48,
        AccessoryFluxReductionFactor = 1ul << 49,
        DisableGroupRequirements = 1ul << 50
    };

    [Flags]
    public enum LicenseFeatures4 : ulong
    {
        /// <summary>
        /// Members are single bits assigned in declaration order, and the numbers in their names do
        /// not follow the bit positions; for example, L1054 is bit 29 and L1042 is bit 30.
        /// </summary>
        L1028 = 1 << 0,
        L1029 = 1 << 1,
        L1030 = 1 << 2,
        L1031 = 1 << 3,
        L1032 = 1 << 4,
        L1033 = 1 << 5,
        L1034 = 1 << 6,
        L1035 = 1 << 7,
        L1036 = 1 << 8,
        L1038 = 1 << 9,
        L1040 = 1 << 10,
        L1041 = 1 << 11,
        L1043 = 1 << 12,
        L1044 = 1 << 13,
        L1045 = 1 << 14,
        L1048 = 1 << 15,
        L1049 = 1 << 16,
        L1050 = 1 << 17,
        L1051 = 1 << 18,
        L1053 = 1 << 19,
        L1055 = 1 << 20,
        L1060 = 1 << 21,
        L1061 = 1 << 22,
        L1062 = 1 << 23,
        L1063 = 1ul << 24,
        L2052 = 1ul << 25,
        L2057 = 1ul << 26,
        L2067 = 1ul << 27,
        L2070 = 1ul << 28,
        L1054 = 1ul << 29,
        L1042 = 1ul << 30
    };

    /// <summary>
    /// Constants describing the version of the template database
    /// </summary>
    public static class TemplateDbConstants
    {
        /// <summary>
        /// This constant defines the highest number of the versions that can be incrementially loaded by the configuration. If the incremental database version is greater
        /// than this value, the whole database has to be loaded.
        /// </summary>
        public const int IncrementalDatabaseVersion = 12;
    }
}
