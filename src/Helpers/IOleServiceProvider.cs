/*
 * Declares a COM interface whose QueryService returns its HRESULT instead of throwing and hands
 * the service back as IDispatch.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENROVIK.Helpers
{
    [ComImport]
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleServiceProvider
    {
        [PreserveSig]
        int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
    }
}
