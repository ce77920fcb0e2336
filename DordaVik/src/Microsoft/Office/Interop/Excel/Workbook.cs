/*
 * Declares Excel's _Workbook COM interface as an embedded interop type, exposing only saving a
 * copy, the Saved flag and the worksheet collection. Each member is bound by its DispId and
 * implemented by the runtime through COM.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// Filename is marshalled as a VARIANT and may be omitted. LCIDConversion(1) makes the
        /// runtime supply a locale ID as the unmanaged argument at index 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(1), DispId(175)]
        void SaveCopyAs([MarshalAs(UnmanagedType.Struct), In, Optional] object Filename);
        [DispId(298)]
        bool Saved { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(298), LCIDConversion(0)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(0), DispId(298)] [param: In] set; }
        [DispId(494)]
        Sheets Worksheets { [return: MarshalAs(UnmanagedType.Interface)] [DispId(494), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
