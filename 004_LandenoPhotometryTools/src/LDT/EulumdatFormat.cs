/*
 * Holds a static Version1 property of type IEulumdat whose getter always returns null.
 */
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;

namespace Landeno.PhotometryTools.LDT
    {
    public static class EulumdatFormat
        {
        public static IEulumdat Version1
            {
            get
                {
                return null;
                }
            }
        }
    }
