/*
 * Numbers the symmetry kinds explicitly, with Unknown as -1.
 */
namespace Landeno.PhotometryTools.IES
{
    public enum Symmetry
    {
        Rotation = 0, 
        C0To180AndC90To270 = 90, 
        C0To180 = 180, 
        None = 360, 
        Unknown = -1
    }
}
