/*
 * Holds an 8x8 tile at 2 bits per pixel as two 64-bit bit planes, 16 bytes in all. Each pixel's
 * colour index combines one bit from each plane with a colour attribute. SetByte and ReadByte
 * reach the raw 16 bytes through a pointer to the struct; bytes 0-7 are the first plane and bytes
 * 8-15 the second. GetPixel reads a single index, DrawTile maps every index through a palette into
 * a 32-bit pixel buffer, and Flip mirrors the bits in place.
 */
using System;
using System.Runtime.InteropServices;

namespace Drarevan.Emulation.PPU
{
    [StructLayout( LayoutKind.Sequential, Pack = 8, Size = 16)]
    public struct PatternTile
    {
        public const int TileWidth = 8;
        public const int TileHeight = 8;
        public const int PatternTilePixelSize = 64;

        /// <summary>
        /// StructLayout fixes the size, so this is 16 and matches the byte range that SetByte and
        /// ReadByte accept.
        /// </summary>
        public static readonly int PatternTileByteSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(PatternTile));

        internal readonly ulong _Tile_Clr1;
        internal readonly ulong _Tile_Clr2;

        public PatternTile( UInt64 color1, UInt64 color2 ) 
        {
            _Tile_Clr1 = color1;
            _Tile_Clr2 = color2;
        }

        /// <summary>
        /// Writes one raw byte of the struct: indexes 0-7 land in the first plane and 8-15 in the
        /// second. Because this is a struct, calling it on a copy changes only that copy.
        /// </summary>
        public unsafe void SetByte(byte value, int index )
        {
            if( index < 0 || index > 15 )
            {
                throw new ArgumentOutOfRangeException( "index", index, "The index is out of range !" );
            }

            fixed( PatternTile* pThis = &this )
            {
                byte* pData = (byte*)pThis;
                pData += index;
                *pData = value;
            }

        }

        public unsafe byte ReadByte( int index )
        {
            if( index < 0 || index > 15 )
            {
                throw new ArgumentOutOfRangeException( "index", index, "The index is out of range !" );
            }

            byte val;
            fixed( PatternTile* pThis = &this )
            {
                byte* pData = (byte*)pThis;
                pData += index;
                val = *pData;
            }

            return val;
        }

        public byte GetPixel( int x, int y )
        {
            return GetPixel( x, y, 0 );
        }

        public byte GetPixel(int x, int y, byte colorAtr)
        {
            if( x < 0 || x > TileWidth - 1 )
            {
                throw new ArgumentOutOfRangeException( "x", 
                    string.Format(" The pixels X cordindate must be between 0 and {0}", TileWidth - 1) );
            }

            if(y < 0 || y > TileHeight-1 )
            {
				throw new ArgumentOutOfRangeException("y", 
                    string.Format(" The pixels Y cordindate must be between 0 and {0}", TileHeight - 1));
            }

            // Bit y*8+x of each plane holds the pixel. For x=3 and y=2 the shift is 19: bit 19 of
            // the first plane becomes bit 0 of the result and bit 19 of the second becomes bit 1.
            // The attribute is then ORed in, so an attribute of 4 gives results from 4 to 7.
            int pixelShift = (y * 8) + x;
            return (byte) (
                ( _Tile_Clr1 >> pixelShift & 1UL ) | 
                ( _Tile_Clr2 >> pixelShift & 1UL ) << 1 | colorAtr);

        }

        /// <summary>
        /// Draws the tile row by row into a buffer that starts at startPixel. Each row begins
        /// stride bytes after the previous one, and each pixel sits pixelSize bytes after its
        /// neighbour.
        /// </summary>
        [System.CLSCompliant(false)]
        internal unsafe void DrawTile( byte* startPixel, int stride, byte pixelSize, byte colorAttribute, PaletteTable palette)
        {
            int shift = 63;
            int bitValue;
            byte* p = startPixel;
            byte* pPixelA;
            byte* pPixelR;
            byte* pPixelG;
            byte* pPixelB;

            for( int y = 0; y < TileHeight; y++ )
            {
                // Each row starts at its highest bit and counts down, so here x=0 takes bit y*8+7.
                // This order differs from GetPixel, where x=0 takes bit y*8.
                shift = ( y * 8 ) + 7;
                p = startPixel + (y*stride);

                for( int x = 0; x < TileWidth; x++)
                {
                    // Interpret the color for each pixel

                    bitValue = (int)((_Tile_Clr1 >> shift & 1UL) | (_Tile_Clr2 >> shift & 1UL) << 1 | colorAttribute);

                    // The palette turns the 2-bit index plus attribute into a 32-bit colour value.
                    bitValue = palette.GetColor( bitValue );

                    // Pixels whose colour is not above 0 are skipped, so the buffer keeps what it
                    // already held there.
                    if (bitValue > 0) //else is transparent color
                    {
                        // Writes the colour's four bytes starting at x*pixelSize in blue, green,
                        // red, alpha order, from the lowest byte of the value up.
                        pPixelB = p + (x * pixelSize);
                        pPixelG = pPixelB+1;
                        pPixelR = pPixelG + 1;
                        pPixelA = pPixelR + 1;

                        *pPixelB = (byte)((uint)bitValue & 0x000000FF);			// Blue
                        *pPixelG = (byte)(((uint)bitValue & 0x0000FF00) >> 8);	// Green
                        *pPixelR = (byte)(((uint)bitValue & 0x00FF0000) >> 16); // Red
                        *pPixelA = (byte)(((uint)bitValue & 0xFF000000) >> 24);	// Alpha
                    }

                    shift--;
                }
            }
        }

        internal unsafe void Flip(SpriteFlags flags)
        {
            fixed( PatternTile* thisPtr = &this )
            {
                byte* startPlane = (byte*)thisPtr;

                byte byteIndex = 0;
                byte* pPlane0 = startPlane;
                byte* pPlane1 = startPlane + 8;

                // A horizontal flip reverses the bit order of every one of the 16 bytes through
                // pPlane0, which covers both planes. For example, 0x80 becomes 0x01 and 0x06
                // becomes 0x60.
                if ( ( flags & SpriteFlags.FlipHorizontal ) == SpriteFlags.FlipHorizontal )
                {
                    byteIndex = 0;
                    while( byteIndex < 16 )
                    {
                        byte cache = *pPlane0;

                        *pPlane0 =	(byte)(((cache & 0x80) >> 7)|//7
                            ((cache & 0x40) >> 5)|//6
                            ((cache & 0x20) >> 3 )|//5
                            ((cache & 0x10) >> 1 )|//4
                            ((cache & 0x08) << 1 )|//3
                            ((cache & 0x04) << 3 )|//2
                            ((cache & 0x02) << 5 )|//1
                            ((cache & 0x01) << 7 ));//0

                        pPlane0++;
                        byteIndex++;
                    }

                }

                // A vertical flip reverses the row order inside each plane: bytes 0 and 7, 1 and
                // 6, 2 and 5, and 3 and 4 swap, then the same happens for bytes 8-15. When both
                // flags are set, the horizontal flip runs first.
                if ( ( flags & SpriteFlags.FlipVertical ) == SpriteFlags.FlipVertical )
                {
                    pPlane0 = startPlane;
                    pPlane1 = startPlane + 7;
                    byteIndex = 0;

                    for( ; byteIndex < 4 ; byteIndex++ )
                    {
                        byte cache = *pPlane0;
                        *pPlane0 = *pPlane1;
                        *pPlane1 = cache;
                        pPlane0++;
                        pPlane1--;
                    }

                    pPlane0 = startPlane+8;
                    pPlane1 = startPlane+15;		

                    for( byteIndex = 0; byteIndex < 4 ; byteIndex++ )
                    {
                        byte cache = *pPlane0;
                        *pPlane0 = *pPlane1;
                        *pPlane1 = cache;
                        pPlane0++;
                        pPlane1--;
                    }
                }
            }
        }

    }
}
