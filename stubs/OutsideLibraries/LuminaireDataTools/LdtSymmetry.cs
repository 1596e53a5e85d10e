// Stand-in for the outside library Landeno.Ralneren.LuminaireData.LuminaireDataTools (EULUMDAT data):
// the symmetry indicator Isym of EULUMDAT line 3.
namespace Landeno.Ralneren.LuminaireData.LuminaireDataTools
{
    /// <summary>
    /// The values are the Isym codes 0-4; each code has two names, both used by the callers.
    /// </summary>
    public enum LdtSymmetry
    {
        None360 = 0, SymmetryNone = None360,
        IsotropicalMirrored = 1, Rotation = IsotropicalMirrored,
        C0ToC180Mirrored = 2, C0ToC180 = C0ToC180Mirrored,
        C90ToC270Mirrored = 3, C90ToC270 = C90ToC270Mirrored,
        Rotation90Mirrored = 4, C0ToC180C90ToC270 = Rotation90Mirrored
    }
}
