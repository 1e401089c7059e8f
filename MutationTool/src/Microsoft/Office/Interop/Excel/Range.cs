/*
 * COM interface for an Excel cell range, called late-bound through IDispatch by dispatch id. It
 * reads and writes the cell contents through Value2 and attaches a cell comment through
 * AddComment. TypeIdentifier marks it as an embedded interop type.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        object Value2
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1388)][return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1388)][param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Text is optional, so callers may omit it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1389)][return: MarshalAs(UnmanagedType.Interface)]
        Comment AddComment([In, Optional, MarshalAs(UnmanagedType.Struct)] object Text);
    }
}
