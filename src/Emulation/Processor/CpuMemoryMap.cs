using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Input;
using Drarevan.Emulation.Memory;
using Drarevan.Emulation.PPU;
using Drarevan.Emulation.Sound;

namespace Drarevan.Emulation.Processor
{
    /// <summary>
    /// The processor's address space: 2 KB of RAM mirrored up to 0x1FFF, the picture unit's
    /// registers mirrored through 0x2000-0x3FFF, sound and controller registers at 0x4000, and the
    /// cartridge's program memory from 0x8000.
    /// </summary>
    public class CpuMemoryMap : MemoryMap
    {
        private const int _DmaRegister = 0x4014;

        private readonly MemoryBankStream _MainMemory = new MemoryBankStream(0x800, "Main Memory");

        /// <summary>
        /// Catches 0x4000-0x7FFF where no register answers, so that no read or write there fails.
        /// </summary>
        private readonly MemoryBankStream _ExpansionMemory = new MemoryBankStream(0x4000, "Expansion Memory");

        private readonly CartridgeSlot _CartridgeSlot;
        private readonly PictureProcessingUnit _Ppu;
        private readonly SoundController _Sound;
        private readonly ControllerIO _Controller;
        private bool _HasDma;

        public CpuMemoryMap(CartridgeSlot cartridgeSlot, PictureProcessingUnit ppu, SoundController sound, ControllerIO controller)
        {
            _CartridgeSlot = cartridgeSlot;
            _Ppu = ppu;
            _Sound = sound;
            _Controller = controller;
        }

        protected override MemoryItem[] OnInit()
        {
            // Later blocks win where they overlap, so the registers cover the expansion memory.
            MemoryItem[] program = _CartridgeSlot.ProgramMemory;
            return new MemoryItem[]
                {
                    new MemoryItem(_MainMemory,
                        new MemoryBlock(0x0000, 0x800, 0x0000),
                        new MemoryBlock(0x0800, 0x800, 0x0800),
                        new MemoryBlock(0x1000, 0x800, 0x1000),
                        new MemoryBlock(0x1800, 0x800, 0x1800)),
                    new MemoryItem(_Ppu.CpuMemoryMapper, new MemoryBlock(0x2000, 0x2000, 0x2000)),
                    new MemoryItem(_ExpansionMemory, new MemoryBlock(0x4000, 0x4000, 0x4000)),
                    // 0x4015 lands on the sound bank's last byte.
                    new MemoryItem(_Sound, new MemoryBlock(0x4000, 0x14, 0x4000), new MemoryBlock(0x4015, 0x01, 0x4001)),
                    new MemoryItem(_Controller, new MemoryBlock(0x4016, 0x02, 0x4016)),
                    program[0],
                    program[1]
                };
        }

        /// <summary>
        /// A write to 0x4014 copies page N (0xN00-0xNFF) into the sprite memory.
        /// </summary>
        public override void Write(int address, byte data)
        {
            if (address != _DmaRegister)
            {
                base.Write(address, data);
                return;
            }

            byte[] spriteRam = _Ppu.SpriteRam;
            int page = data << 8;
            for (int i = 0; i < spriteRam.Length; i++)
                spriteRam[i] = Read(page + i);

            _HasDma = true;
        }

        /// <summary>
        /// True once after each sprite memory transfer, so the processor charges its cycles.
        /// </summary>
        public bool HasDma
        {
            get
            {
                bool hasDma = _HasDma;
                _HasDma = false;
                return hasDma;
            }
        }

        public byte[] MainMemoryBuffer
        {
            get { return _MainMemory.InternalBuffer; }
        }
    }
}
