/*
 * Declares a COM interface, matched by its GUID, with one dispatch method whose VARIANT result
 * arrives as a .NET object.
 */
using System.Runtime.InteropServices;

namespace Landeno.Ralneren.M3DToolBox
{
    [ComImport]
    [Guid("2af1d4af-b782-476d-9899-18f4f14d2429")]
    [TypeIdentifier]
    public interface IPreview
    {
        #region Methods

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SavePictureToSafearray();

        #endregion Methods
    }
}
