/*
 * Declares a COM collection interface, identified by its GUID, that .NET code can walk with
 * foreach. GetEnumerator uses dispatch ID -4, the standard COM new-enum member, and a custom
 * marshaler converts the COM enumerator into an IEnumerator.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace Landeno.Ralneren.M3DToolBox
{
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [Guid("D3162C97-DE97-11D1-B6C8-204C4F4F5020")]
    public interface IStaticCollection : IEnumerable
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

}
