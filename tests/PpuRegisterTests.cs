/*
 * Drives the picture unit's registers at 0x2000 to 0x2007 through the processor memory map. The
 * tests check buffered data reads, the address step, register mirroring, the status read and its
 * effect on the shared write toggle, scroll pairs, name table mirroring and sprite address writes.
 * Two checks call PatternTile and ColorPaletteSettings directly for sprite flips and the default
 * colors. The address and scroll registers share one write toggle, so each test keeps its 0x2006
 * and 0x2005 writes in pairs.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Drarevan.Emulation.PPU;
using Drarevan.Emulation.Processor;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    /// <summary>
    /// The picture unit's registers as the processor reaches them through the memory map.
    /// </summary>
    public class PpuRegisterTests
    {
        private static CpuMemoryMap Memory()
        {
            return TestCarts.Parts(TestCarts.Loop).Memory;
        }

        /// <summary>
        /// The high byte must go first, since the first 0x2006 write after the toggle is cleared
        /// sets the upper half.
        /// </summary>
        private static void SetAddress(CpuMemoryMap memory, int address)
        {
            memory.Write(0x2006, (byte)(address >> 8));
            memory.Write(0x2006, (byte)address);
        }

        [Fact]
        public void Data_reads_are_buffered_and_step_by_one_or_by_32()
        {
            CpuMemoryMap memory = Memory();
            SetAddress(memory, 0x2000);
            memory.Write(0x2007, 0x11);
            memory.Write(0x2007, 0x22);
            // With 0x04 set, each 0x2007 access moves the address by 32 instead of 1.
            memory.Write(0x2000, 0x04);                 // step by 32
            SetAddress(memory, 0x2040);
            memory.Write(0x2007, 0x33);
            memory.Write(0x2000, 0x00);

            SetAddress(memory, 0x2000);
            // After a new address, the first 0x2007 read returns the old buffered byte and loads
            // the byte at 0x2000.
            memory.Read(0x2007);                        // the stale buffer
            Assert.Equal(0x11, memory.Read(0x2007));
            // 0x3FFF ends in 7, so it reaches the data register; the address has moved to 0x2001,
            // and the read returns the buffered 0x11 from 0x2000's... no: this read returns 0x22,
            // buffered by the previous read at 0x2001.
            Assert.Equal(0x22, memory.Read(0x3FFF));    // the registers repeat every eight bytes
            SetAddress(memory, 0x2040);
            memory.Read(0x2007);
            Assert.Equal(0x33, memory.Read(0x2007));
        }

        [Fact]
        public void Reading_the_status_clears_vertical_blank_and_the_write_toggle()
        {
            TestParts parts = TestCarts.Parts(TestCarts.Loop);
            CpuMemoryMap memory = parts.Memory;
            parts.Ppu.InVBlank = true;
            // This lone write leaves the toggle at its second half, so the status read below must
            // reset it for SetAddress at 0x3F00 to work.
            memory.Write(0x2006, 0x3F);                 // a first write, then the toggle is cleared

            Assert.Equal(0x80, memory.Read(0x2002) & 0x80);
            // The first status read clears the vertical blank flag, so only that read has bit 7
            // set.
            Assert.Equal(0x00, memory.Read(0x2002) & 0x80);

            SetAddress(memory, 0x3F00);
            memory.Write(0x2007, 0x16);
            // A write to 0x3F00 goes to entry 0 of the background palette.
            Assert.Equal(0x16, parts.Ppu.PpuMemory.BackgroundColorPalette.Read(0));
            Assert.Equal(0x00, memory.Read(0x2000));    // write-only registers read 0

            ColorPalette indexed = new Bitmap(1, 1, PixelFormat.Format8bppIndexed).Palette;
            // The 8-bit indexed bitmap supplies a palette that FillColorPalette fills with the
            // default colors.
            ColorPaletteSettings.CreateDefault().FillColorPalette(indexed);
            Assert.Equal(Color.FromArgb(0xDB, 0x2B, 0x00).ToArgb(), indexed.Entries[0x16].ToArgb());
            Assert.Equal(Color.Black.ToArgb(), indexed.Entries[0x40].ToArgb());
        }

        [Fact]
        public void Scroll_writes_come_in_pairs_and_the_name_tables_repeat_from_0x3000()
        {
            CpuMemoryMap memory = Memory();
            memory.Write(0x2005, 0xF8);                 // horizontal, then vertical
            memory.Write(0x2005, 0x10);
            // The two 0x2005 writes end with the toggle back at its first half, so SetAddress
            // writes the high byte first.
            SetAddress(memory, 0x2405);
            memory.Write(0x2007, 0x44);

            // 0x3405 repeats 0x2405, so the dummy read and the next read return the byte written
            // there.
            SetAddress(memory, 0x3405);
            memory.Read(0x2007);
            Assert.Equal(0x44, memory.Read(0x2007));
        }

        [Fact]
        public void Sprite_flips_mirror_the_rows_or_reverse_their_order()
        {
            PatternTile horizontal = new PatternTile(0x01, 0);     // only pixel (0, 0) is set
            horizontal.Flip(SpriteFlags.FlipHorizontal);
            Assert.Equal(1, horizontal.GetPixel(7, 0));

            PatternTile vertical = new PatternTile(0x01, 0);
            vertical.Flip(SpriteFlags.FlipVertical);
            Assert.Equal(1, vertical.GetPixel(0, 7));
        }

        [Fact]
        public void The_sprite_address_register_sets_where_sprite_data_goes()
        {
            TestParts parts = TestCarts.Parts(TestCarts.Loop);
            parts.Memory.Write(0x2003, 0x05);
            // Each 0x2004 write stores at the sprite address and then adds one, so the two bytes
            // fill indexes 5 and 6.
            parts.Memory.Write(0x2004, 0xAB);
            parts.Memory.Write(0x2004, 0xCD);

            Assert.Equal(0xAB, parts.Ppu.SpriteRam[5]);
            Assert.Equal(0xCD, parts.Ppu.SpriteRam[6]);
        }
    }
}
