/*
 * Keeps the 64 console colours as ARGB integers and copies them into System.Drawing palettes.
 * CreateDefault gives its entries as plain RGB values, so their alpha byte is zero. The indexers
 * return entries as stored, and FillColorPalette is where they are made opaque. The array passed
 * to the constructor is kept, not copied, so ChangeColor also edits the caller's array.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Drarevan.Emulation.PPU
{
    [Serializable]
    public class ColorPaletteSettings
    {
        public const int TotalColors = 64;

        /// <summary>
        /// readonly fixes only the array reference; ChangeColor still rewrites its entries.
        /// </summary>
        readonly int[] _Colors;


        public static ColorPaletteSettings CreateDefault()
        {
              return new ColorPaletteSettings(new int[] 
                {
                    Color.FromArgb(0x757575).ToArgb(), Color.FromArgb(0x271B8F).ToArgb(), Color.FromArgb(0x0000AB).ToArgb(), Color.FromArgb(0x47009F).ToArgb(), 
                    Color.FromArgb(0x8F0077).ToArgb(), Color.FromArgb(0xAB0013).ToArgb(), Color.FromArgb(0xA70000).ToArgb(), Color.FromArgb(0x7F0B00).ToArgb(), 
                    Color.FromArgb(0x432F00).ToArgb(), Color.FromArgb(0x004700).ToArgb(), Color.FromArgb(0x005100).ToArgb(), Color.FromArgb(0x003F17).ToArgb(),
                    Color.FromArgb(0x1B3F5F).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), 
                    
                    Color.FromArgb(0xBCBCBC).ToArgb(), Color.FromArgb(0x0073EF).ToArgb(), Color.FromArgb(0x233BEF).ToArgb(), Color.FromArgb(0x8300F3).ToArgb(), 
                    Color.FromArgb(0xBF00BF).ToArgb(), Color.FromArgb(0xE7005B).ToArgb(), Color.FromArgb(0xDB2B00).ToArgb(), Color.FromArgb(0xCB4F0F).ToArgb(), 
                    Color.FromArgb(0x8B7300).ToArgb(), Color.FromArgb(0x009700).ToArgb(), Color.FromArgb(0x00AB00).ToArgb(), Color.FromArgb(0x00933B).ToArgb(),
                    Color.FromArgb(0x00838B).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), 

                    Color.FromArgb(0xFFFFFF).ToArgb(), Color.FromArgb(0x3FBFFF).ToArgb(), Color.FromArgb(0x5F97FF).ToArgb(), Color.FromArgb(0xA78BFD).ToArgb(), 
                    Color.FromArgb(0xF77BFF).ToArgb(), Color.FromArgb(0xFF77B7).ToArgb(), Color.FromArgb(0xFF7763).ToArgb(), Color.FromArgb(0xFF9B3B).ToArgb(),
                    Color.FromArgb(0xF3BF3F).ToArgb(), Color.FromArgb(0x83D313).ToArgb(), Color.FromArgb(0x4FDF4B).ToArgb(), Color.FromArgb(0x58F898).ToArgb(), 
                    Color.FromArgb(0x00EBDB).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), 

                    Color.FromArgb(0xFFFFFF).ToArgb(), Color.FromArgb(0xABE7FF).ToArgb(), Color.FromArgb(0xC7D7FF).ToArgb(), Color.FromArgb(0xD7CBFF).ToArgb(),
                    Color.FromArgb(0xFFC7FF).ToArgb(), Color.FromArgb(0xFFC7DB).ToArgb(), Color.FromArgb(0xFFBFB3).ToArgb(), Color.FromArgb(0xFFDBAB).ToArgb(), 
                    Color.FromArgb(0xFFE7A3).ToArgb(), Color.FromArgb(0xE3FFA3).ToArgb(), Color.FromArgb(0xABF3BF).ToArgb(), Color.FromArgb(0xB3FFCF).ToArgb(),
                    Color.FromArgb(0x9FFFF3).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb(), Color.FromArgb(0x000000).ToArgb()
                });
        }



        [CLSCompliant(false)]
        public ColorPaletteSettings(int[] colors)
        {
            if (colors == null)
                throw new ArgumentNullException("colors");
            // Exactly 64 entries are required, and any other length throws
            // IndexOutOfRangeException.
            if (colors.Length != TotalColors)
                throw new IndexOutOfRangeException("colors");
            _Colors = colors;
        }

        public void ChangeColor(NesColors color, int newColor)
        {
            // The int is read as ARGB with alpha in the top byte, and ToArgb stores it back
            // unchanged.
            ChangeColor(color, Color.FromArgb(newColor));
        }

        [CLSCompliant(false)]
        public void ChangeColor(NesColors color, Color newColor)
        {
            // The enum is cut to a byte first, so the index is 0 to 255 and only values above 0x3F
            // are rejected; for example, 0x40 throws.
            int index = (byte)color;
            if (index < 0 || index > 0x3F)
                throw new ArgumentOutOfRangeException("color", color, "Invalid nes color !");
            _Colors[index] = newColor.ToArgb();
        }
        
        public void FillColorPalette(ColorPalette palette)
        {
            FillColorPalette(palette, Color.Black);
        }

        public void FillColorPalette(ColorPalette palette, Color emptyColor)
        {
            if(palette == null)
                throw new ArgumentNullException("palette");
            int count = palette.Entries.Length;
            
            // A palette shorter than 64 entries is refused. A 256-entry palette gets the colours
            // in entries 0 to 63 and emptyColor in entries 64 to 255.
            if(count < TotalColors)
                throw new ArgumentException("The palette is to small !", "palette");
            
            // The first 64 entries take the console colours, made opaque, and the entries past
            // them the empty colour.
            for(int i = 0; i < palette.Entries.Length; i++)
            {
                palette.Entries[i] = i < _Colors.Length ? Color.FromArgb(0xFF, Color.FromArgb(_Colors[i])) : emptyColor;
            }
        }

        public int this[NesColors color]
        {
            // Goes through the int indexer, so enum values of 64 or more get the transparent
            // colour rather than an exception.
            get { return this[(byte)color]; }
        }

        public int this[int color]
        {
            get
            {
                // Any index of 64 or more, such as 70, gives the ARGB value of Color.Transparent;
                // a negative index still fails on the array.
                if (color < TotalColors)
                    return _Colors[color];
                return Color.Transparent.ToArgb();
            }
        }

        internal unsafe void SetPointers(byte* _Buffer, byte size, byte* _R, byte* _G, byte* _B, byte* _A)
        {
        }
    }
}
