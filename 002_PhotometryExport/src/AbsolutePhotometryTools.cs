/*
 * Reports whether luminaire file bytes use absolute photometry by loading them into the library's
 * luminaire object. Any exception during loading gives false. Dispose releases nothing.
 */
using System;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;

namespace PhotometryExport
{
    public class AbsolutePhotometryTools : IDisposable
    {
        public bool IsLDCFileAbsolute(byte[] fileConent)
        {
            try
            {
                Eulumdat2Impl ldc = new Eulumdat2Impl();
                LuminaireFileReader.LoadLuminaireStream(fileConent, ldc);
                return ldc.IsAbsolutePhotometry;
            }
            catch
            {
                return false;
            }
        }
        #region IDisposable implementation
        public void Dispose()
        {

        }
        #endregion
    }
}
