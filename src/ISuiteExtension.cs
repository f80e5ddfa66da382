using System;
using System.Runtime.InteropServices;

namespace ObteTor
{
    /// <summary>
    /// This interface is used by the product installer to access installer properties.
    /// </summary>
    [ComImport, Guid("BAFAEAED-08C6-4679-B94E-487A4D89DE63")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ISuiteExtension
    {
        /// <summary>
        /// Dispatch IDs must match the installer's interface. Changing them breaks late-bound
        /// calls.
        /// </summary>
        [DispId(0x00000001)]
        String get_Attribute(String bstrName);

        [DispId(0x00000002)]
        void LogInfo(String bstr);

        [DispId(0x00000003)]
        String get_Property(String bstrName);

        /// <summary>
        /// This shares ID 3 with get_Property, so the pair acts as one property's read and write.
        /// </summary>
        [DispId(0x00000003)]
        void set_Property(String bstrName, String bstrValue);
    }
}
