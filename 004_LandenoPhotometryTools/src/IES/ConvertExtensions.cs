/*
 * Translates a symmetry value read from an IES file into the LdtSymmetry used by the shared
 * distribution types; IESFile.Read relies on it when filling IESData.
 */
namespace Landeno.PhotometryTools.IES
{
    using System;
    using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
    using Landeno.PhotometryTools.Core;

    public static class ConvertExtensions
    {
        public static LdtSymmetry ToLdtSymmetry(this Symmetry that)
        {
            switch (that)
            {
                case Symmetry.C0To180AndC90To270:
                    return LdtSymmetry.C0ToC180C90ToC270;
                case Symmetry.Rotation:
                    return LdtSymmetry.Rotation;
                case Symmetry.C0To180:
                    return LdtSymmetry.C0ToC180;
                case Symmetry.None:
                    return LdtSymmetry.SymmetryNone;
                default:
                    // Any value other than the four mapped above ends the read with this
                    // exception.
                    throw new ArgumentException("Not a valid symmetry.");
            }
        }
    }
}
