/*
 * Checks bank switching for mappers 0, 2 and 3 through a CartridgeSlot, and checks that
 * Program.Main refuses bad input with exit code 1. Load marks the first byte of each bank with a
 * distinct value, so a read at offset 0 of a bank window shows which bank is mapped there.
 */
using System.IO;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Memory;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class MapperTests
    {
        /// <summary>
        /// Each 16 KB program bank starts with its number; each 8 KB graphics bank with 0x10 more.
        /// </summary>
        private static CartridgeSlot Load(int programBanks, int graphicsBanks, int mapper)
        {
            byte[] program = new byte[programBanks * 0x4000];
            for (int i = 0; i < programBanks; i++)
                program[i * 0x4000] = (byte)i;
            byte[] graphics = new byte[graphicsBanks * 0x2000];
            for (int i = 0; i < graphicsBanks; i++)
            {
                graphics[i * 0x2000] = (byte)(0x10 + i);
                // The second 4 KB half of each graphics bank is marked with 0x20 plus the bank
                // number, so the ChrRomTwo window can be told apart from ChrRomOne.
                graphics[(i * 0x2000) + 0x1000] = (byte)(0x20 + i);
            }

            CartridgeSlot slot = new CartridgeSlot();
            slot.LoadCart(TestCarts.Info(TestCarts.Write(program, graphics, mapper)));
            slot.Init();
            return slot;
        }

        [Fact]
        public void Unrom_selects_the_bank_at_0x8000_and_keeps_the_last_bank_at_0xC000()
        {
            // Four program banks and no graphics banks; the last assert shows that such a
            // cartridge gets writable graphics memory.
            CartridgeSlot slot = Load(4, 0, 2);
            Assert.Equal(0, slot.CurrentMapper.PrgRomBankOne.Read(0));
            Assert.Equal(3, slot.CurrentMapper.PrgRomBankTwo.Read(0));

            // 0x3FFF is the last byte of the upper program window, and a write there still selects
            // the bank for the lower window.
            slot.CurrentMapper.PrgRomBankTwo.Write(0x3FFF, 2);
            Assert.Equal(2, slot.CurrentMapper.PrgRomBankOne.Read(0));
            // 5 % 4 = 1, so bank 1 appears in the lower window while the upper window stays on
            // bank 3.
            slot.CurrentMapper.PrgRomBankOne.Write(0, 5);   // modulo the bank count
            Assert.Equal(1, slot.CurrentMapper.PrgRomBankOne.Read(0));
            Assert.Equal(3, slot.CurrentMapper.PrgRomBankTwo.Read(0));

            slot.CurrentMapper.ChrRomOne.Write(0, 0x5A);    // graphics RAM
            Assert.Equal(0x5A, slot.CurrentMapper.ChrRomOne.Read(0));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void Cnrom_selects_the_8_KB_graphics_bank_from_either_program_window(int programBanks)
        {
            CartridgeSlot slot = Load(programBanks, 2, 3);
            MemoryBankStream graphicsOne = slot.CurrentMapper.ChrRomOne;
            MemoryBankStream graphicsTwo = slot.CurrentMapper.ChrRomTwo;
            Assert.Equal(0x10, graphicsOne.Read(0));

            // Selecting graphics bank 1 switches both 4 KB halves, which now read 0x11 and 0x21.
            slot.CurrentMapper.PrgRomBankTwo.Write(0, 1);
            Assert.Equal(0x11, graphicsOne.Read(0));
            Assert.Equal(0x21, graphicsTwo.Read(0));

            slot.CurrentMapper.PrgRomBankOne.Write(0, 0);
            Assert.Equal(0x10, graphicsOne.Read(0));
            Assert.Equal(0x20, graphicsTwo.Read(0));
            Assert.Equal(0, slot.CurrentMapper.PrgRomBankOne.Read(0));   // the write is not stored

            // With two graphics banks, 3 % 2 = 1.
            slot.CurrentMapper.PrgRomBankOne.Write(0, 3);   // modulo the bank count
            Assert.Equal(0x11, graphicsOne.Read(0));
        }

        [Fact]
        public void Mapper_zero_ignores_program_writes()
        {
            CartridgeSlot slot = Load(1, 1, 0);
            // The byte keeps the 0 that Load left there.
            slot.CurrentMapper.PrgRomBankOne.Write(0, 0x77);
            Assert.Equal(0, slot.CurrentMapper.PrgRomBankOne.Read(0));
        }

        [Fact]
        public void The_start_refuses_an_unsupported_mapper_and_a_file_that_is_no_cartridge()
        {
            // Mapper 5 must be refused. The same exit code is expected for a text file and for a
            // path that does not exist.
            string unsupported = TestCarts.Write(new byte[0x4000], new byte[0x2000], 5);
            string text = Path.Combine(TestCarts.TempFolder(), "notes.txt");
            File.WriteAllText(text, "This is no cartridge at all.");

            Assert.Equal(1, Program.Main(new[] { unsupported }));
            Assert.Equal(1, Program.Main(new[] { text }));
            Assert.Equal(1, Program.Main(new[] { text + ".missing" }));
        }
    }
}
