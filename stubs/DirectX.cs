// Stand-in for Managed DirectX (Microsoft.DirectX), which has no build for this machine: only the
// members the emulator calls. It is not DirectX: it keeps surfaces and textures in plain memory.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX
{
    /// <summary>
    /// A pointer to locked surface or texture memory.
    /// </summary>
    public class GraphicsStream
    {
        private readonly IntPtr _Data;

        internal GraphicsStream(IntPtr data)
        {
            _Data = data;
        }

        public IntPtr InternalData
        {
            get { return _Data; }
        }
    }

    /// <summary>
    /// Unmanaged 32-bit pixel memory shared by surfaces and textures, freed with its owner.
    /// </summary>
    internal sealed class PixelMemory
    {
        public readonly int Width;
        public readonly int Height;
        public readonly int Pitch;
        public readonly IntPtr Bits;

        public PixelMemory(int width, int height)
        {
            Width = width;
            Height = height;
            Pitch = width * 4;
            Bits = Marshal.AllocHGlobal(Math.Max(1, Pitch * height));
        }

        private bool _Freed;

        ~PixelMemory()
        {
            Free();
        }

        /// <summary>
        /// Frees the memory once, when its owner is disposed or finalized.
        /// </summary>
        public void Free()
        {
            if (_Freed)
                return;
            _Freed = true;
            Marshal.FreeHGlobal(Bits);
            GC.SuppressFinalize(this);
        }

        public IntPtr At(int x, int y)
        {
            return Bits + (y * Pitch) + (x * 4);
        }
    }
}
