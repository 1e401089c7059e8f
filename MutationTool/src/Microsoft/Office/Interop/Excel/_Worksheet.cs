namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        /// <summary>
        /// Cells are reached as sheet.Range[cell1, cell2] (Range gives the sheet itself) or as
        /// sheet.get_Range(cell1, cell2); Cell2 may be omitted for a single cell.
        /// </summary>
        _Worksheet Range { get; }
        Range get_Range(object Cell1, [Optional] object Cell2);
        Range this[[In, MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(0xc5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
