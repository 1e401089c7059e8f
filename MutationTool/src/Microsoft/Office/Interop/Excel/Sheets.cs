/*
 * COM interface for an Excel sheets collection, whose default indexer (dispatch id 0) returns the
 * sheet for the given Index as an IDispatch object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000208D7-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Sheets : IEnumerable
    {
        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)][return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }


}
