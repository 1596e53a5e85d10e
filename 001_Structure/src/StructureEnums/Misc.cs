using System;

namespace StructureEnums
{
    /// <summary>
    /// Status bits of _ArticleStatus.ArticleStatusID; 16 marks a deleted article (DBA.DeletedStatusAndNodeSearch.cs).
    /// </summary>
    [Flags]
    public enum ArticleStatus
    {
        lightEmitting = 1,
        Obsolet = 2
    }

    public enum DBAEventMessageCodes
    {
        Error,
        CorrectableError,
        DebugOnly
    }

    /// <summary>
    /// _Logging.Action. DBA.SetMissingArticleUpdateGuids reports its three outcomes under the
    /// names on the right, MissingArticleUpdateGuidFixer logs them under the names on the left.
    /// </summary>
    public enum LoggingEvent
    {
        Exception,
        SystemEvent,
        DataImport,
        DataCorrection,
        MissingArticleUpdateGuids,
        NoMissingArticleUpdateGuids,
        DatabaseCorrupted = Exception,
        DatabaseCorruptionResolved = MissingArticleUpdateGuids,
        LightingSetupSaveDatabaseCorrected = NoMissingArticleUpdateGuids
    }

    public enum DatabaseTypes
    {
        Access,
        AccessOld,
        MsSqlServer,
        PostgreSQL
    }

    public enum SortMode
    {
        Name,
        SortNumber
    }

    public enum PhotometryMeasurementType
    {
        C,
        C12,
        B,
        LdtAbsolutePhotometry = B // Photometry.GetPhotometryType names an absolute LDT type B
    }

    public enum LUMsearchManufFeatureAddtionalPDFTypes
    {
        Other,
        CataloguePage,
        DataSheet,
        MountingInstruction,
        MaintenanceInstruction,
        SecurityAnnotations
    }

    public enum SpectrumTypes
    {
        Native = 1 // Spectrum.Type 1 = spectrum, 2 = filter (DBA.GetSpectrumList)
    }

    public enum ModificationType
    {
        XDepending,
        YDepending,
        ZDepending
    }

    public enum MountingType
    {
        None
    }

    public enum RalnerenMountingType
    {
        UserDefined // Mounting's default 0
    }

    public enum UpdatePriority
    {
        Normal
    }

    public enum ImageFileFormat
    {
        BMP
    }
}
