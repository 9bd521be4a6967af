using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Mappers;

namespace Drarevan.Emulation.PPU
{
    /// <summary>
    /// A 4 KB window of graphics memory holding 256 tiles of 16 bytes: 8 bytes of plane 0, then 8
    /// of plane 1.
    /// </summary>
    public class PatternTable : MapperMemoryBank
    {
        public const int TileCount = 256;

        /// <summary>
        /// The second table is the window at 0x1000.
        /// </summary>
        internal PatternTable(Mapper mapper, MemoryStream stream, int offset, bool isSecondTable)
            : base(mapper, stream, isSecondTable ? RomBankType.VideoRomTwo : RomBankType.VideoRom, offset)
        {
        }

        public PatternTile this[int tileNumber]
        {
            get
            {
                int offset = _InternalOffset + (tileNumber * PatternTile.PatternTileByteSize);
                return new PatternTile(BitConverter.ToUInt64(_Buffer, offset), BitConverter.ToUInt64(_Buffer, offset + 8));
            }
        }

        /// <summary>
        /// Draws the 256 tiles, 16 to a row, in the monochrome palette.
        /// </summary>
        public unsafe Bitmap CreateImage()
        {
            const int tilesPerRow = 16;
            Bitmap image = new Bitmap(tilesPerRow * PatternTile.TileWidth, (TileCount / tilesPerRow) * PatternTile.TileHeight, PixelFormat.Format32bppRgb);
            PaletteTable palette = PaletteTable.CreateMonochrome();
            BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);

            try
            {
                for (int i = 0; i < TileCount; i++)
                {
                    byte* start = (byte*)data.Scan0 + ((i / tilesPerRow) * PatternTile.TileHeight * data.Stride) + ((i % tilesPerRow) * PatternTile.TileWidth * 4);
                    this[i].DrawTile(start, data.Stride, 4, 0, palette);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }

            return image;
        }
    }
}
