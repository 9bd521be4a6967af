using System;
using System.Runtime.InteropServices;

namespace Drarevan.Emulation.Util
{
    /// <summary>
    /// Asks user32 whether a window message is waiting for this thread, without removing it.
    /// </summary>
    public static class PeekMessage
    {
        private const uint _NoRemove = 0;

        [DllImport("user32.dll", EntryPoint = "PeekMessage")]
        private static extern bool NativePeekMessage(out MSG msg, IntPtr hWnd, uint filterMin, uint filterMax, uint remove);

        public static bool HasMessage
        {
            get
            {
                MSG msg;
                return NativePeekMessage(out msg, IntPtr.Zero, 0, 0, _NoRemove);
            }
        }
    }
}
