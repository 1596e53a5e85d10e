/*
 * Empty abstract marker types, one for each kind of symmetry, plus a static Symmetry class whose
 * properties all return null typed as one of those markers. The values carry no data; they let a
 * caller pick a MirrorCPlanes overload by writing, for example, Symmetry.C90.
 */
namespace Landeno.PhotometryTools.Core
{
    /// <summary>
    /// Being abstract and empty, these types are only meaningful as compile-time tags.
    /// </summary>
    public abstract class C90Symmetry
    { }

    public abstract class C90ToC270Symmetry
    { }

    public abstract class C0ToC180Symmetry
    { }

    public abstract class NoSymmetry
    { }

    public abstract class RotationSymmetry
    { }

    public static class Symmetry
    {
        public static C0ToC180Symmetry C0ToC180
        {
            get
            {
                return null;
            }
        }

        public static C90Symmetry C90
        {
            get
            {
                return null;
            }
        }

        public static C90ToC270Symmetry C90ToC270
        {
            get
            {
                return null;
            }
        }

        public static NoSymmetry None
        {
            get
            {
                return null;
            }
        }

        public static RotationSymmetry Rotation
        {
            get
            {
                return null;
            }
        }
    }
}
