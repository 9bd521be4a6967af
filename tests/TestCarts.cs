using System;
using System.IO;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Input;
using Drarevan.Emulation.PPU;
using Drarevan.Emulation.Processor;
using Drarevan.Emulation.Sound;

namespace Drarevan.Emulation.Tests
{
    internal class TestParts
    {
        public readonly ControllerIO Controller = new ControllerIO();
        public PictureProcessingUnit Ppu;
        public CpuMemoryMap Memory;
        public Cpu6502 Cpu;
    }

    /// <summary>
    /// Builds small iNES cartridges from bytes, and the machine parts that run them.
    /// </summary>
    internal static class TestCarts
    {
        /// <summary>
        /// JMP $C000: a program that only loops.
        /// </summary>
        public static readonly byte[] Loop = { 0x4C, 0x00, 0xC0 };

        /// <summary>
        /// Writes an iNES image to a new temporary file: program banks of 16 KB, graphics banks of
        /// 8 KB, the mapper number in the high nibbles of bytes 6 and 7.
        /// </summary>
        public static string Write(byte[] program, byte[] graphics, int mapper)
        {
            string path = Path.Combine(TempFolder(), "cart.nes");
            using (FileStream stream = File.Create(path))
            {
                stream.Write(Header(program.Length / 0x4000, graphics.Length / 0x2000, mapper), 0, 16);
                stream.Write(program, 0, program.Length);
                stream.Write(graphics, 0, graphics.Length);
            }
            return path;
        }

        public static byte[] Header(int programBanks, int graphicsBanks, int mapper)
        {
            return new byte[] { 0x4E, 0x45, 0x53, 0x1A, (byte)programBanks, (byte)graphicsBanks,
                (byte)((mapper & 0x0F) << 4), (byte)(mapper & 0xF0), 0, 0, 0, 0, 0, 0, 0, 0 };
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A 16 KB bank with the code at its start (0xC000 when it is the last bank), the reset
        /// vector pointing there and the NMI vector at the given address.
        /// </summary>
        public static byte[] ProgramBank(byte[] code, ushort nmi)
        {
            byte[] bank = new byte[0x4000];
            Array.Copy(code, bank, code.Length);
            bank[0x3FFA] = (byte)nmi;
            bank[0x3FFB] = (byte)(nmi >> 8);
            bank[0x3FFC] = 0x00;
            bank[0x3FFD] = 0xC0;
            return bank;
        }

        public static CartridgeFileInfo Info(string path)
        {
            CartridgeFileInfo info;
            Assert(DumpManager.TryGetCartInfo(path, out info));
            return info;
        }

        /// <summary>
        /// The processor, memory map, picture unit and controllers over a mapper-0 cartridge of the
        /// given code, wired as NesMachine wires them; the processor takes the reset vector first.
        /// </summary>
        public static TestParts Parts(byte[] code)
        {
            TestParts parts = new TestParts();
            CartridgeSlot slot = new CartridgeSlot();
            slot.LoadCart(Info(Write(ProgramBank(code, 0xC000), new byte[0x2000], 0)));
            slot.Init();
            parts.Ppu = new PictureProcessingUnit(slot);
            parts.Ppu.Init();
            parts.Memory = new CpuMemoryMap(slot, parts.Ppu, new SoundController(), parts.Controller);
            parts.Memory.Init();
            parts.Cpu = new Cpu6502(parts.Memory);
            parts.Cpu.SetInterrupt(InterruptType.Reset);
            return parts;
        }

        private static void Assert(bool condition)
        {
            if (!condition)
                throw new InvalidOperationException("The test cartridge could not be read.");
        }
    }
}
