using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Flashes a window's caption and taskbar button (user32 FlashWindowEx), as for an incoming
    /// call.
    /// </summary>
    public static class FlashTaskbarManager
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        /// <summary>Stop flashing; the window returns to its normal state.</summary>
        private const uint FLASHW_STOP = 0;
        /// <summary>Flash both the caption and the taskbar button.</summary>
        private const uint FLASHW_ALL = 3;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Flashes the window count times; UInt32.MaxValue keeps it flashing until
        /// StopFlashingWindow.
        /// </summary>
        public static void FlashWindow(Window window, uint count)
        {
            Flash(window, FLASHW_ALL, count);
        }

        public static void StopFlashingWindow(Window window)
        {
            Flash(window, FLASHW_STOP, 0);
        }

        private static void Flash(Window window, uint flags, uint count)
        {
            FLASHWINFO info = new FLASHWINFO();
            info.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(FLASHWINFO)));
            info.hwnd = new WindowInteropHelper(window).Handle;
            info.dwFlags = flags;
            info.uCount = count;
            info.dwTimeout = 0;
            FlashWindowEx(ref info);
        }
    }
}
