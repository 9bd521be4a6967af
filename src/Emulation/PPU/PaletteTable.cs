/*
 * Holds sixteen palette bytes for either background or object use, and turns them into ARGB colors
 * through a ColorPaletteSettings lookup. Reads and writes go straight to the byte array, so an
 * out-of-range address throws from the array or from Buffer.BlockCopy.
 */
using System;
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.PPU
{
    public class PaletteTable : IMemoryStream
    {
        #region Fields
        private byte[] _PaletteBytes;
        private ColorPaletteType _PaletteType;
        private ColorPaletteSettings _PaletteSettings;

        /// <summary>
        /// Pink's ARGB value, which GetColor returns for entry 0; GdiGraphicRender.DrawScreen makes
        /// Pink transparent.
        /// </summary>
        private int _TransparentColor = System.Drawing.Color.Pink.ToArgb();
        #endregion

        #region Initialization
        public PaletteTable(ColorPaletteType paletteType, ColorPaletteSettings paletteSettings)
        {
            // Any other ColorPaletteType is rejected, so every table is one of these two kinds.
            if(paletteType != ColorPaletteType.Background && paletteType != ColorPaletteType.Object)
                throw new ArgumentException("Palette type is invalid.", "paletteType");

            _PaletteType = paletteType;
            _PaletteSettings = paletteSettings;
            _PaletteBytes = new byte[0x10];
        }
        #endregion

        #region IMemoryStream Implementation
        public byte Read(ushort address)
        {
            return _PaletteBytes[address];
        }

        public byte Read(int address)
        {
            return _PaletteBytes[address];
        }

        /// <summary>
        /// Copies to the start of buffer, and Write copies from the start of it, so the address
        /// applies only to the table side.
        /// </summary>
        public void Read(byte[] buffer, int address, int count)
        {
            Buffer.BlockCopy(_PaletteBytes, address, buffer, 0, count);
        }

        public void Write(byte[] buffer, int address, int count)
        {
            Buffer.BlockCopy(buffer, 0, _PaletteBytes, address, count);
        }

        public void Write(int address, byte romByte)
        {
            _PaletteBytes[address] = romByte;
        }

        public int Length
        {
            get { return _PaletteBytes.Length; }
        }
        #endregion

        #region PaletteTableColors

        public int GetColor(int index)
        {
            if(index == 0)
                return _TransparentColor;
            else
                return _PaletteSettings[_PaletteBytes[index]];
        }

        /// <summary>
        /// Unlike GetColor, this treats entry 0 like any other entry and returns its palette color
        /// instead of Pink.
        /// </summary>
        public int this[int index]
        {
            get { return _PaletteSettings[_PaletteBytes[index]]; }
        } 
        #endregion

        #region Factory Methods
        public static PaletteTable CreateMonochrome()
        {
            return CreateMonochrome(ColorPaletteType.Background);
        }

        public static PaletteTable CreateMonochrome(ColorPaletteType paletteType)
        {
            return new PaletteTable(paletteType, ColorPaletteSettings.CreateDefault());
        }
        #endregion
    }
}
