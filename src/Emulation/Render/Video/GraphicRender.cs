using System;
using System.Drawing;
using Drarevan.Emulation.PPU;

namespace Drarevan.Emulation.Render.Video
{
    /// <summary>
    /// Base of the video devices: draws the picture unit's name table and sprites into a locked
    /// 32-bit pixel buffer of 256 x 256 pixels, where Color.Pink marks what is transparent.
    /// </summary>
    public abstract class GraphicRender : RenderDevice<GraphicRenderCapabilities, GraphicRenderSettings, GraphicRender>
    {
        private const int _AreaSize = 256;
        private const int _TableColumns = 32;
        private const int _TableRows = 30;
        private const int _AttributeOffset = 0x3C0;
        private const int _SpriteCount = 64;
        private const byte _HiddenSpriteY = 0xEF;

        protected GraphicRender(GraphicRenderSettings settings)
            : base(settings)
        {
        }

        /// <summary>
        /// Draws one frame onto the surface control.
        /// </summary>
        public abstract void DrawScreen();

        protected abstract void OnUpdateRenderSettings(GraphicRenderSettings renderSettings);

        /// <summary>
        /// Draws the picture unit's current name table.
        /// </summary>
        protected void WriteTable(IntPtr buffer, int stride, byte pixelSize)
        {
            WriteTableArea(Ppu.BackgroundNameTable, buffer, stride, pixelSize);
        }

        /// <summary>
        /// Draws the given name table, or the current one when it is null, into a buffer of the
        /// given width in pixels.
        /// </summary>
        protected void WriteTable(NameAttributeTable table, IntPtr buffer, int width, byte pixelSize)
        {
            WriteTableArea(table ?? Ppu.BackgroundNameTable, buffer, width * pixelSize, pixelSize);
        }

        /// <summary>
        /// Fills the area with the transparent colour, then draws the 32 x 30 tiles, each with the
        /// two palette bits of its 16 x 16 pixel square from the attribute table.
        /// </summary>
        private unsafe void WriteTableArea(NameAttributeTable table, IntPtr buffer, int stride, byte pixelSize)
        {
            byte* start = (byte*)buffer;
            int transparent = Color.Pink.ToArgb();
            for (int y = 0; y < _AreaSize; y++)
            {
                for (int x = 0; x < _AreaSize; x++)
                    *(int*)(start + (y * stride) + (x * pixelSize)) = transparent;
            }

            PatternTable patterns = Ppu.BackgroundPatternTable;
            PaletteTable palette = Ppu.PpuMemory.BackgroundColorPalette;
            for (int row = 0; row < _TableRows; row++)
            {
                for (int column = 0; column < _TableColumns; column++)
                {
                    byte tile = table.Read((row * _TableColumns) + column);
                    byte attribute = table.Read(_AttributeOffset + ((row / 4) * 8) + (column / 4));
                    int shift = ((row & 0x02) << 1) | (column & 0x02);
                    byte colorAttribute = (byte)(((attribute >> shift) & 0x03) << 2);

                    patterns[tile].DrawTile(start + (row * PatternTile.TileHeight * stride) + (column * PatternTile.TileWidth * pixelSize),
                        stride, pixelSize, colorAttribute, palette);
                }
            }
        }

        /// <summary>
        /// Draws the 64 sprites of sprite memory (Y + 1, tile, attributes, X) on top, leaving out
        /// hidden sprites and any pixel outside the 256 x 256 area.
        /// </summary>
        protected unsafe void DrawSprites(IntPtr buffer, int stride, byte pixelSize)
        {
            byte[] spriteRam = Ppu.SpriteRam;
            PatternTable patterns = Ppu.SpritePatternTable;
            PaletteTable palette = Ppu.PpuMemory.SpriteColorPalette;
            byte* start = (byte*)buffer;
            int* tilePixels = stackalloc int[PatternTile.PatternTilePixelSize];

            for (int i = 0; i < _SpriteCount; i++)
            {
                int index = i * 4;
                if (spriteRam[index] >= _HiddenSpriteY)
                    continue;

                int top = spriteRam[index] + 1;
                int left = spriteRam[index + 3];
                byte attributes = spriteRam[index + 2];
                PatternTile tile = patterns[spriteRam[index + 1]];
                tile.Flip((SpriteFlags)attributes);

                // The tile is drawn apart first, so that only its visible pixels are copied.
                for (int p = 0; p < PatternTile.PatternTilePixelSize; p++)
                    tilePixels[p] = 0;
                tile.DrawTile((byte*)tilePixels, PatternTile.TileWidth * 4, 4, (byte)((attributes & 0x03) << 2), palette);

                for (int y = 0; y < PatternTile.TileHeight && top + y < _AreaSize; y++)
                {
                    for (int x = 0; x < PatternTile.TileWidth && left + x < _AreaSize; x++)
                    {
                        int pixel = tilePixels[(y * PatternTile.TileWidth) + x];
                        if (pixel != 0)
                            *(int*)(start + ((top + y) * stride) + ((left + x) * pixelSize)) = pixel;
                    }
                }
            }
        }

        public PictureProcessingUnit Ppu
        {
            get { return NesHost.Machine.Ppu; }
        }

        public Rectangle RenderArea
        {
            get { return SurfaceControl.ClientRectangle; }
        }

        public int Width
        {
            get { return SurfaceControl.Width; }
        }

        public int Height
        {
            get { return SurfaceControl.Height; }
        }
    }
}
