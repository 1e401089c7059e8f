namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        /// <summary>
        /// The IndexerName lets C# index cells as sheet[cell1, cell2]; Cell2 may be omitted for a
        /// single cell.
        /// </summary>
        [IndexerName("Range")]
        Range this[[In, MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(0xc5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
