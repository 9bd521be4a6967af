/*
 * Drives the processor-side memory map of a test cartridge through its address ranges. Main memory
 * mirroring, single-byte and buffer transfers across the mirror edge, the sprite page copy through
 * 0x4014 and the controller shift through 0x4016 are each checked by what later reads return. Each
 * test builds fresh parts from TestCarts, so no state carries between tests.
 */
using Drarevan.Emulation.Processor;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class MemoryMapTests
    {
        [Fact]
        public void Main_memory_is_mirrored_up_to_0x1FFF_and_no_address_throws()
        {
            CpuMemoryMap memory = TestCarts.Parts(TestCarts.Loop).Memory;

            memory.Write(0x0801, 7);
            Assert.Equal(7, memory.Read(0x0001));
            Assert.Equal(7, memory.Read(0x1801));

            memory.Write(0x6000, 9);
            Assert.Equal(9, memory.Read(0x6000));
            memory.Write(0x4003, 1);
            // These reads have no assertion; the test passes as long as they and the 0x4003 write
            // do not throw.
            memory.Read(0x4015);
            memory.Read(0x5000);
            Assert.Equal(0x4C, memory.Read(0xC000));
            Assert.Equal(0x4C, memory.Read(0x8000));    // one 16 KB bank shows at both windows
        }

        [Fact]
        public void Buffer_reads_and_writes_across_two_blocks_keep_each_byte_in_its_place()
        {
            CpuMemoryMap memory = TestCarts.Parts(TestCarts.Loop).Memory;

            // The four bytes cover 0x07FE to 0x0801, so the last two land in the mirror: 3 goes to
            // 0x0000 and 4 to 0x0001.
            memory.Write(new byte[] { 1, 2, 3, 4 }, 0x07FE, 4);
            Assert.Equal(2, memory.Read(0x07FF));
            Assert.Equal(3, memory.Read(0x0000));       // 0x0800 mirrors 0x0000

            byte[] read = new byte[4];
            // Reading the same span back must follow the same wrap to return the four bytes in
            // order.
            memory.Read(read, 0x07FE, 4);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, read);
        }

        [Fact]
        public void Writing_0x4014_copies_a_page_into_sprite_memory_and_raises_dma_once()
        {
            TestParts parts = TestCarts.Parts(TestCarts.Loop);
            CpuMemoryMap memory = parts.Memory;
            for (int i = 0; i < 0x100; i++)
                memory.Write(0x0300 + i, (byte)i);

            // The written value picks the source page, so 0x03 copies 0x0300 through 0x03FF, and
            // byte i lands at sprite index i.
            memory.Write(0x4014, 0x03);

            Assert.Equal(0x10, parts.Ppu.SpriteRam[0x10]);
            Assert.Equal(0xFF, parts.Ppu.SpriteRam[0xFF]);
            Assert.True(memory.HasDma);
            // Reading HasDma clears it, so a second read reports false.
            Assert.False(memory.HasDma);
        }

        [Fact]
        public void Controller_port_one_hands_out_its_buttons_after_a_strobe()
        {
            TestParts parts = TestCarts.Parts(TestCarts.Loop);
            CpuMemoryMap memory = parts.Memory;
            // 0x05 sets bits 0 and 2, so the shift-out reads 1, 0, 1 from the lowest bit up.
            parts.Controller.PortOne._RegisterOne = 0x05;

            // Writing 1 and then 0 latches the buttons so that each following read shifts out one
            // bit.
            memory.Write(0x4016, 1);
            memory.Write(0x4016, 0);

            Assert.Equal(1, memory.Read(0x4016));
            Assert.Equal(0, memory.Read(0x4016));
            Assert.Equal(1, memory.Read(0x4016));
        }
    }
}
