/*
 * Declares the workbook COM interface used to reach a workbook's sheets, save it under a new name
 * and close it. Each member maps by DispId to an IDispatch member.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion(3) passes the locale ID as a fourth unmanaged argument, after
        /// SaveChanges, Filename and RouteWorkbook.
        /// </summary>
        [DispId(0x115), LCIDConversion(3)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
        /// <summary>
        /// Read-only, with a getter that returns the sheets collection marshalled as an interface
        /// pointer.
        /// </summary>
        Sheets Sheets { [DispId(0x1e5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Twelve parameters come before the locale ID. AccessMode is the only typed enum among
        /// them, so when left out it passes xlNoChange (1) instead of a missing VARIANT.
        /// </summary>
        [DispId(0x785), LCIDConversion(12)]
        void SaveAs([Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object FileFormat, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, In, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [Optional, In, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [Optional, In, MarshalAs(UnmanagedType.Struct)] object AddToMru, [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local);
    }
}
