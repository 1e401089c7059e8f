/*
 * Declares, for COM interop, the collection interface through which workbooks are enumerated and
 * opened, with Open returning the opened workbook as a new interface pointer.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// TypeIdentifier with this GUID makes the interface an embedded type, matched to the library's
    /// type by identity, and DefaultMember names the default member.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000208DB-0000-0000-C000-000000000046"), DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(15) adds the caller's locale ID as an extra unmanaged argument after all
        /// fifteen managed parameters. Optional object arguments that are left out reach COM as
        /// missing VARIANTs.
        /// </summary>
        [DispId(0x783), LCIDConversion(15)] [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Format, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, In, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Origin, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Delimiter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Editable, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Notify, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Converter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object AddToMru, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local, [Optional, In, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }
}
