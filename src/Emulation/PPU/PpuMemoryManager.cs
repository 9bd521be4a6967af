/*
 * Builds the video address space on MemoryMap from the cartridge slot's two video banks, two
 * name/attribute tables and two palette tables. Each Init calls OnInit, which makes new tables and
 * default palettes and replaces any from an earlier Init. The tables alternate in 0x400 steps from
 * 0x2000. The palettes alternate in 0x10 steps from 0x3F00, background first. Each object is
 * listed at several addresses, so one object serves every range that names it.
 */
using System;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.PPU
{
    public class PpuMemoryManager : MemoryMap
    {
        CartridgeSlot _CartIO;

        NameAttributeTable _TableOne;
        NameAttributeTable _TableTwo;

        private PaletteTable _BackgroundColorPalette;
        private PaletteTable _SpriteColorPalette;

        /// <summary>
        /// Only the slot is stored here; its video banks are read when Init runs and by the pattern
        /// table properties.
        /// </summary>
        public PpuMemoryManager(CartridgeSlot cartIO)
        {
            _CartIO = cartIO;
        }

        protected override MemoryItem[] OnInit()
        {
            _BackgroundColorPalette = new PaletteTable(ColorPaletteType.Background, ColorPaletteSettings.CreateDefault());
            _SpriteColorPalette = new PaletteTable(ColorPaletteType.Sprite, ColorPaletteSettings.CreateDefault());
        
            _TableOne = new NameAttributeTable();
            _TableTwo = new NameAttributeTable();

            // The last name-table block is 0x300 long and ends at 0x3F00, where the palettes
            // start. Background and sprite blocks alternate every 0x10 bytes: 0x3F25 falls in the
            // 0x3F20 block and reaches the background palette, while 0x3F35 falls in the 0x3F30
            // block and reaches the sprite palette.
            MemoryItem[] item = new MemoryItem[] 
                {
                    new MemoryItem(_CartIO.VideoMemoryBankOne.Memory, _CartIO.VideoMemoryBankOne.Blocks),
                    new MemoryItem(_CartIO.VideoMemoryBankTwo.Memory, _CartIO.VideoMemoryBankTwo.Blocks),
                    new MemoryItem(_TableOne, 
                        new MemoryBlock(0x2000, 0x400),
                        new MemoryBlock(0x2800, 0x400),
                        new MemoryBlock(0x3000, 0x400),
                        new MemoryBlock(0x3800, 0x400)
                    ),
                    new MemoryItem(_TableTwo, 
                        new MemoryBlock(0x2400, 0x400),
                        new MemoryBlock(0x2C00, 0x400),
                        new MemoryBlock(0x3400, 0x400),
                        new MemoryBlock(0x3C00, 0x300)
                        ),

                    new MemoryItem(_BackgroundColorPalette,
                        new MemoryBlock(0x3F00, 0x10),
                        new MemoryBlock(0x3F20, 0x10),
                        new MemoryBlock(0x3F40, 0x10),
                        new MemoryBlock(0x3F60, 0x10),
                        new MemoryBlock(0x3F80, 0x10),
                        new MemoryBlock(0x3FA0, 0x10),
                        new MemoryBlock(0x3FC0, 0x10),
                        new MemoryBlock(0x3FE0, 0x10)
                    ),
                     new MemoryItem(_SpriteColorPalette,
                        new MemoryBlock(0x3F10, 0x10),
                        new MemoryBlock(0x3F30, 0x10),
                        new MemoryBlock(0x3F50, 0x10),
                        new MemoryBlock(0x3F70, 0x10),
                        new MemoryBlock(0x3F90, 0x10),
                        new MemoryBlock(0x3FB0, 0x10),
                        new MemoryBlock(0x3FD0, 0x10),
                        new MemoryBlock(0x3FF0, 0x10)
                    )
                    
                };
            return item;
        }

        /// <summary>
        /// Only this single-byte write folds addresses; reads and block writes pass the address to
        /// MemoryMap unchanged. For example, 0x6005 becomes 0x2005, 0x9005 becomes 0x1005 and
        /// 0xC123 becomes 0x0123.
        /// </summary>
        public override void Write(int address, byte data)
        {
            //Never need this but, keep it here for posiablity sake !
            if (address >= 0xC000)
            {
                address -= 0xC000;
            }
            else if (address >= 0x8000)
            {
                address -= 0x8000;
            }
            else if (address >= 0x4000)
            {
                address -= 0x4000;
            }

            base.Write(address, data);
        }

        public PatternTable PatternTableOne
        {
            // as gives null when the bank's memory is not a PatternTable.
            get { return _CartIO.VideoMemoryBankOne.Memory as PatternTable; }
        }

        public PatternTable PatternTableTwo
        {
            get { return _CartIO.VideoMemoryBankTwo.Memory as PatternTable; }
        }

        public NameAttributeTable NameAttributeTableOne
        {
            get { return _TableOne; }
        }

        public NameAttributeTable NameAttributeTableTwo
        {
            get { return _TableTwo; }
        }

        public PaletteTable BackgroundColorPalette
        {
            get { return _BackgroundColorPalette; }
        }

        public PaletteTable SpriteColorPalette
        {
            get { return _SpriteColorPalette; }
        }
    }
}
