/*
 * Lists the photometric file formats an export can target, plus NONE.
 */
namespace PhotometryExport
{
    public enum PhotometryType
    {
        LDT,
        IES,
        TM14,
        LTLI,
        NONE
    }
}
