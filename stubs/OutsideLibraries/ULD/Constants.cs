// Stand-in for the constants of the outside ULD library (mounting types and 2D/3D shape codes of the
// ULD geometry), reached by 002 through Landeno.Ralneren.LuminaireData.LuminaireDataTools. The numbers
// are the codes the catalogue database stores; 2, 8 and 16 are the round housings (002 PhotometryExporter.cs:2048).
namespace Landeno.Ralneren.LuminaireData.LuminaireDataTools
{
    public static class Constants
    {
        public enum ULDMountingTypes
        {
            ULD_MOUNTING_WALLFLOOR_PARALLEL = 2,
            ULD_MOUNTING_MOUNT_SERP = 3
        }

        public enum ULDShapes2D
        {
            ULD_SHAPE2D_Parallelogram = 1,
            ULD_SHAPE2D_Circle = 2
        }

        public enum ULDShapes3D
        {
            ULD_SHAPE3D_Revolution_circle = 2,
            ULD_SHAPE3D_Sphere = 4,
            ULD_SHAPE3D_TruncatedCone = 8,
            ULD_SHAPE3D_ExtrudedCylinder = 16,
            ULD_SHAPE3D_Ellispsoid = 32
        }
    }
}
