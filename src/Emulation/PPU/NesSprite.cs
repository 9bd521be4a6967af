/*
 * Four-byte packed sprite record laid out as Y position, tile index, flags and X position;
 * ColorAtr returns the low two flag bits, 0 to 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Drarevan.Emulation.PPU
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct NesSprite
    {
        public readonly byte LocationY;
        private byte TilePatternIndex;
        private SpriteFlags Flags;
        private byte LocationX;

        public byte ColorAtr
        {
            get
            {
                return (byte)((byte)this.Flags & 3);
            }
        }
    }
}
