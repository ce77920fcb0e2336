/*
 * Declares an empty Excel Sheets COM interface, identified by its GUID.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets
    {
    }
}
