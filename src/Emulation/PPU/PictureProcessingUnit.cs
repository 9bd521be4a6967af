using System;
using Drarevan.Emulation.Memory;
using Drarevan.Emulation.Cartridge;
using System.Drawing;

namespace Drarevan.Emulation.PPU
{
    /// <summary>
    /// Models the picture unit as the CPU sees it. The properties below decode register bits, and
    /// the CPU-mapped members keep the two-write toggle, the VRAM address and the read buffer.
    /// </summary>
    public class PictureProcessingUnit
    {
        private PpuMemoryManager _MemoryManager;
        private PpuCpuMemoryMapper _CpuMemoryMapper;
        
        /// <summary>
        /// Bit 0 is the shared write toggle. It is set after the first write to the scroll or
        /// address register and cleared after the second. Reading the status register clears it.
        /// </summary>
        private PpuState _CurrentState;

        /// <summary>
        /// Stays within 0x0000–0x3FFF: an address write builds at most 0x3FFF, and every increment
        /// is masked back to 14 bits.
        /// </summary>
        private ushort _CurrentVRamAddress;
        /// <summary>
        /// Holds the high byte from the first address write until the second write completes it.
        /// </summary>
        private ushort _CurrentVRamAddressBuffer;
        private byte _CurrentSprRamAddress;

        /// <summary>
        /// Holds the byte fetched by the previous data read, which the next data read returns.
        /// </summary>
        private byte _LastReadBuffer;

        private CartridgeSlot _CartIO;

        //PPU register values
        /// <summary>
        /// Data representing the state of the first control register on the PPU.
        /// </summary>
        private PPUControlRegisterOneFlags _RegisterControlOne;

        /// <summary>
        /// Data representing the state of the second control register on the PPU
        /// </summary>
        private PPUControlRegisterTwoFlags _RegisterControlTwo;

        /// <summary>
        /// Data representing the state of the PPU Status Register
        /// </summary>
        private PPUStatusRegister _RegisterStatus;

        /// <summary>
        /// Data representing the address of the sprite memory currently being
        /// edited or read.
        /// </summary>
        private byte _RegisterSpriteMemoryAddress;

        /// <summary>
        /// Data representing the current sprite ram value indicated
        /// by the current sprite ram address.
        /// </summary>
        private byte _RegisterSpriteMemoryData;

        /// <summary>
        /// Data representing the current vertical scroll position
        /// set by the running game.
        /// </summary>
        private byte _VerticalScrollRegister;

        /// <summary>
        /// Data representing the current horizontal scroll position
        /// set by the running game.
        /// </summary>
        private byte _HorizontalScrollRegister;

        /// <summary>
        /// Data representing the address in PPU memory that
        /// the game is currently reading or editing.
        /// </summary>
        private byte _RegisterPpuMemoryAddress;

        /// <summary>
        /// Data representing the value stored at the provided memory address.
        /// </summary>
        private byte _RegisterPpuMemoryData;
        
        #region Debugging items
        public void LogEvent(PpuDebugEvents eventType, string message, params object[] args)
        {
        }
        #endregion

        /// <summary>
        /// Data representing the current status of sprite memory.
        /// Sprite Memory MUST only be updated when NMI is called or when the 
        /// 0-vertical blank counter triggers the first scanline. Any attempts to
        /// make adjustments after this point are useless as the sprite memory is buffered
        /// and only rendered at the specified interval.
        /// </summary>
        private byte[] _SpriteMemory = new byte[0x100];

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureProcessingUnit"/> class.
        /// </summary>
        /// <param name="cartIO">The cart IO.</param>
        public PictureProcessingUnit(CartridgeSlot cartIO)
        {
            // The memory manager gets the cartridge slot, while the CPU mapper gets this instance
            // so it can reach the CPU-mapped registers.
            _MemoryManager = new PpuMemoryManager(cartIO);
            _CpuMemoryMapper = new PpuCpuMemoryMapper(this);

            _CartIO = cartIO;
        }

        public void Init()
        {
            _MemoryManager.Init();
        }

        public NameAttributeTable BackgroundNameTable
        {
            get
            {
                // Only the low two bits of control register one select the name table. Two of the
                // four selections lead to each table, and PpuMemory is the same manager as
                // _MemoryManager.
                switch ((PPUControlRegisterOneFlags)((byte)_RegisterControlOne & 0x03))
                {
                    case PPUControlRegisterOneFlags.NameTableAddress_0x2000:
                    case PPUControlRegisterOneFlags.NameTableAddress_0x2800:
                        return PpuMemory.NameAttributeTableOne;

                    case PPUControlRegisterOneFlags.NameTableAddress_0x2400:
                    case PPUControlRegisterOneFlags.NameTableAddress_0x2C00:
                        return PpuMemory.NameAttributeTableTwo;
                    // Reached only when the masked value matches none of the four named members.
                    default:
                        return _MemoryManager.NameAttributeTableOne;

                }
            }
        }

        public PatternTable SpritePatternTable
        {
            get
            {
                // Bit 3 picks the sprite pattern table and bit 4 the background table. A set bit
                // means table two.
                if ((byte)((byte)_RegisterControlOne & 0x08) == 0x08)
                {
                    return _MemoryManager.PatternTableTwo;
                }
                else
                {
                    return _MemoryManager.PatternTableOne;
                }
            }
        }

        public PatternTable BackgroundPatternTable
        {
            get
            {
                if ((byte)((byte)_RegisterControlOne & 0x10) == 0x10)
                {
                    return _MemoryManager.PatternTableTwo;
                }
                else
                {
                    return _MemoryManager.PatternTableOne;
                }
            }
        }

        public byte MemoryIncrementAmount
        {
            get
            {
                // This is the same bit 2 that RegisterPpuMemoryData tests when it steps the
                // address.
                if ((byte)((byte)_RegisterControlOne & 0x04) == 0x04)
                {
                    return 32;
                }
                else
                {
                    return 1;
                }
            }
        }

        public bool NmiFlag
        {
            get
            {
                return (byte)((byte)_RegisterControlOne & 0x80) == 0x80;
            }
        }

        public bool LargeSprites
        {
            get
            {
                return (byte)((byte)_RegisterControlOne & 0x20) == 0x20;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                // Tests the top three bits of control register two. Any combination without a
                // named member shows lime.
                switch ((PPUControlRegisterTwoFlags)((byte)_RegisterControlTwo & 0xE0))
                {
                    case PPUControlRegisterTwoFlags.BackgroundColorBlack:
                        return Color.Black;

                    case PPUControlRegisterTwoFlags.BackgroundColorBlue:
                        return Color.Blue;

                    case PPUControlRegisterTwoFlags.BackgroundColorGreen:
                        return Color.Green;

                    case PPUControlRegisterTwoFlags.BackgroundColorRed:
                        return Color.Red;

                    default:
                        return Color.Lime;
                }
            }
        }

        public bool IsMonochrome
        {
            get
            {
                return (byte)((byte)_RegisterControlTwo & 0x01) == 0x01;
            }
        }

        public bool BackgroundEnabled
        {
            get
            {
                return (byte)((byte)_RegisterControlTwo & 0x08) == 0x08;
            }
        }

        public bool SpritesEnabled
        {
            get
            {
                return (byte)((byte)_RegisterControlTwo & 0x10) == 0x10;
            }
        }

        public bool IgnoreWrites
        {
            get
            {
                return (_RegisterStatus & PPUStatusRegister.IgnoreWrites) == PPUStatusRegister.IgnoreWrites;
            }
        }

        public bool InVBlank
        {
            get
            {
                return (_RegisterStatus & PPUStatusRegister.VerticalBlank) == PPUStatusRegister.VerticalBlank;
                
            }
            set
            {
                if (value == true)
                {
                    _RegisterStatus |= PPUStatusRegister.VerticalBlank;
                }
                else
                {
                    // XOR clears bit 7 only because the bit is tested first. Without the test it
                    // would set the bit instead.
                    if ((_RegisterStatus & PPUStatusRegister.VerticalBlank) == PPUStatusRegister.VerticalBlank)
                    {
                        _RegisterStatus ^= PPUStatusRegister.VerticalBlank;
                    }
                }
            }
        }
        #region CPU Mapped Registers Members

        internal byte RegisterControlOne 
        {
            get
            {
                return (byte)_RegisterControlOne;
            }
            set
            {
                _RegisterControlOne = (PPUControlRegisterOneFlags)value;
            }
        }

        internal byte RegisterControlTwo
        {
            get
            {
                return (byte)_RegisterControlTwo;
            }
            set
            {
                _RegisterControlTwo = (PPUControlRegisterTwoFlags)value;
            }
        }

        internal byte RegisterStatus
        {
            get
            {
                // Captured before clearing, so the caller still sees the vertical blank bit as it
                // was.
                var status = _RegisterStatus;

                if ((_RegisterStatus & PPUStatusRegister.VerticalBlank) == PPUStatusRegister.VerticalBlank)
                {
                    _RegisterStatus ^= PPUStatusRegister.VerticalBlank;
                }

                //Clear out all the internal counters since the game
                //checks this register to determine if rendering just occured
                //- there should always be a read occuring after each full rendering
                //pass to know when/if to render a frame.
                _CurrentVRamAddress = 0;
                _CurrentSprRamAddress = 0;
                _CurrentState = PpuState.None; //Clear the 2-write flag
                return (byte)status;
            }
        }

        internal byte RegisterSpriteMemoryAddress
        {
            set
            {
                _CurrentSprRamAddress = value;
            }
        }

        internal byte RegisterSpriteMemoryData
        {
            get
            {
                // The index is a byte, so it wraps from 0xFF to 0x00 and stays inside the
                // 0x100-byte array. Reads and writes share and advance the same index.
                byte ret = _SpriteMemory[_CurrentSprRamAddress];
                _CurrentSprRamAddress++;
                return ret;
            }
            set
            {
                _SpriteMemory[_CurrentSprRamAddress] = value;
                _CurrentSprRamAddress++;
            }
        }

        internal byte RegisterScreenScrollOffsets
        {
            set
            {
                // The first write (toggle clear) sets horizontal scroll, and the second sets
                // vertical scroll.
                if ((_CurrentState & PpuState.SecondWrite) == PpuState.SecondWrite)
                {
                    // Vertical values of 0xF0 and above are past the picture and are dropped; the
                    // toggle still flips.
                    if (value < 0xF0)
                    {
                        _VerticalScrollRegister = value;
                    }
                    _CurrentState ^= PpuState.SecondWrite;
                }
                else
                {
                    _HorizontalScrollRegister = value;
                    _CurrentState |= PpuState.SecondWrite;
                }
            }
        }

        internal byte RegisterPpuMemoryAddress
        {
            set
            {
                // The second write ORs in the low byte and only then puts the completed address
                // into use, e.g. 0x3F00 | 0x10 = 0x3F10.
                if ((_CurrentState & PpuState.SecondWrite) == PpuState.SecondWrite)
                {
                    _CurrentVRamAddressBuffer = (ushort)(_CurrentVRamAddressBuffer | value);
                    _CurrentState ^= PpuState.SecondWrite;
                    _CurrentVRamAddress = _CurrentVRamAddressBuffer;
                }
                else
                {
                    // The first write keeps the low six bits as the high byte, so 0x7F gives
                    // 0x3F00.
                    _CurrentVRamAddressBuffer = (ushort)((value & 0x3F) << 8);
                    _CurrentState |= PpuState.SecondWrite;
                }
            }
        }

        internal byte RegisterPpuMemoryData
        {
            get
            {
                int nxtRead = _CurrentVRamAddress & 0x3FFF;
                // Reads are buffered. After an address is set, the first read returns the old
                // buffer, and the second returns the byte at that address.
                byte ret = _LastReadBuffer;
                _LastReadBuffer = _MemoryManager.Read(nxtRead);

                if (((byte)_RegisterControlOne & 0x04) == 0x04)
                {
                    _CurrentVRamAddress += 32;
                }
                else
                {
                    _CurrentVRamAddress += 1;
                }
                // Wraps to 14 bits. With a step of 32, 0x3FF0 becomes 0x4010, which masks to
                // 0x0010.
                _CurrentVRamAddress &= 0x3FFF;
                return ret;
            }
            set
            {
                // Writes take effect at once and leave the read buffer unchanged.
                _MemoryManager.Write(_CurrentVRamAddress, value);

                if (((byte)_RegisterControlOne & 0x04) == 0x04)
                {
                    _CurrentVRamAddress += 32;
                }
                else
                {
                    _CurrentVRamAddress += 1;
                }
                _CurrentVRamAddress &= 0x3FFF;
            }
        }

        #endregion

        internal PpuCpuMemoryMapper CpuMemoryMapper
        {
            get
            {
                return _CpuMemoryMapper;
            }
        }

        internal PpuMemoryManager PpuMemory
        {
            get
            {
                return _MemoryManager;
            }
        }

        internal byte[] SpriteRam
        {
            get
            {
                // Returns the backing array itself, not a copy, so writes through it change sprite
                // memory.
                return _SpriteMemory;
            }
            set
            {
                // The replacement must hold at least 0x100 bytes, because the byte index ranges
                // over 0x00–0xFF.
                _SpriteMemory = value;
            }
        }
    }
}
