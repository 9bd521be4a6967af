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
            return TestCarts.Parts(new byte[] { 0x4C, 0x00, 0xC0 }).Memory;
        }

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
            memory.Write(0x2000, 0x04);                 // step by 32
            SetAddress(memory, 0x2040);
            memory.Write(0x2007, 0x33);
            memory.Write(0x2000, 0x00);

            SetAddress(memory, 0x2000);
            memory.Read(0x2007);                        // the stale buffer
            Assert.Equal(0x11, memory.Read(0x2007));
            Assert.Equal(0x22, memory.Read(0x3FFF));    // the registers repeat every eight bytes
            SetAddress(memory, 0x2040);
            memory.Read(0x2007);
            Assert.Equal(0x33, memory.Read(0x2007));
        }

        [Fact]
        public void Reading_the_status_clears_vertical_blank_and_the_write_toggle()
        {
            TestParts parts = TestCarts.Parts(new byte[] { 0x4C, 0x00, 0xC0 });
            CpuMemoryMap memory = parts.Memory;
            parts.Ppu.InVBlank = true;
            memory.Write(0x2006, 0x3F);                 // a first write, then the toggle is cleared

            Assert.Equal(0x80, memory.Read(0x2002) & 0x80);
            Assert.Equal(0x00, memory.Read(0x2002) & 0x80);

            SetAddress(memory, 0x3F00);
            memory.Write(0x2007, 0x16);
            Assert.Equal(0x16, parts.Ppu.PpuMemory.BackgroundColorPalette.Read(0));
            Assert.Equal(0x00, memory.Read(0x2000));    // write-only registers read 0
        }

        [Fact]
        public void The_sprite_address_register_sets_where_sprite_data_goes()
        {
            TestParts parts = TestCarts.Parts(new byte[] { 0x4C, 0x00, 0xC0 });
            parts.Memory.Write(0x2003, 0x05);
            parts.Memory.Write(0x2004, 0xAB);
            parts.Memory.Write(0x2004, 0xCD);

            Assert.Equal(0xAB, parts.Ppu.SpriteRam[5]);
            Assert.Equal(0xCD, parts.Ppu.SpriteRam[6]);
        }
    }
}
