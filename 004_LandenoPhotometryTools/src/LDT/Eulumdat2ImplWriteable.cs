/*
 * Makes the inherited Eulumdat2Impl writable through IEulumdat2Writable: each setter assigns its
 * argument straight to the matching inherited member, CPlanes, GAngles, IValues or Symmetry, with
 * no checks in these methods.
 */
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Landeno.PhotometryTools.Core;

namespace Landeno.PhotometryTools.LDT {
  
    public class Eulumdat2ImplWriteable : Eulumdat2Impl, IEulumdat2Writable
    {
        public void SetCPlanes(float[] planes)
        {
            CPlanes =planes;
        }

        public void SetGAngles(float[] angles)
        {
            GAngles = angles;
        }

        public void SetIValues(float[] values)
        {
            IValues = values;
        }

        public void SetSymmetry(LdtSymmetry symmetry)
        {
            Symmetry = symmetry;
        }
    }
}
