/*
 * Enumerates the symmetry cases a light distribution can have: none, rotational, or mirrored about
 * C0-C180, C90-C270 or both.
 */
namespace PhotometryExport
{
    public enum SymmetryType
    {
        NoSymmetry,
        RotationSymmetry,
        SymmetryC0C180,
        SymmetryC90C270,
        SymmetryC0C180C90C270
    }
}
