/*
 * Routes the processor's accesses to the picture unit's registers by the low three bits of the
 * address alone, so any address works once masked. Each access goes straight to a property of the
 * one PictureProcessingUnit given at construction. Reads serve the status, sprite memory data and
 * memory data registers. Writes reach seven registers, and a write to the status register is
 * dropped. The block overloads make one register access per byte in address order, even when
 * several bytes land on the same register.
 */
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.PPU
{
    /// <summary>
    /// The picture unit's eight registers as the processor sees them, repeated every eight bytes;
    /// a read of a write-only register gives 0.
    /// </summary>
    public class PpuCpuMemoryMapper : IMemoryStream
    {
        /// <summary>
        /// The unit whose register properties every access reads or sets; it is fixed at
        /// construction.
        /// </summary>
        private readonly PictureProcessingUnit _Ppu;

        public PpuCpuMemoryMapper(PictureProcessingUnit ppu)
        {
            _Ppu = ppu;
        }

        #region IMemoryStream Members

        public byte Read(int address)
        {
            // Only bits 0 to 2 count, so for example 0x200A & 7 = 2 selects the status register.
            switch (address & 0x07)
            {
                case 2:
                    return _Ppu.RegisterStatus;
                case 4:
                    return _Ppu.RegisterSpriteMemoryData;
                case 7:
                    return _Ppu.RegisterPpuMemoryData;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Widens to int so both read overloads share one decode.
        /// </summary>
        public byte Read(ushort address)
        {
            return Read((int)address);
        }

        /// <summary>
        /// The buffer is filled from index 0 whatever the address, and a count larger than
        /// buffer.Length throws IndexOutOfRangeException.
        /// </summary>
        public void Read(byte[] buffer, int address, int count)
        {
            for (int i = 0; i < count; i++)
                buffer[i] = Read(address + i);
        }

        /// <summary>
        /// Bytes are sent in order, so writing two bytes at address 6 sends the first to the memory
        /// address register and the second to the memory data register.
        /// </summary>
        public void Write(byte[] buffer, int address, int count)
        {
            for (int i = 0; i < count; i++)
                Write(address + i, buffer[i]);
        }

        public void Write(int address, byte data)
        {
            // There is no arm for 2, so a write to the status register does nothing.
            switch (address & 0x07)
            {
                case 0:
                    _Ppu.RegisterControlOne = data;
                    break;
                case 1:
                    _Ppu.RegisterControlTwo = data;
                    break;
                case 3:
                    _Ppu.RegisterSpriteMemoryAddress = data;
                    break;
                case 4:
                    _Ppu.RegisterSpriteMemoryData = data;
                    break;
                case 5:
                    _Ppu.RegisterScreenScrollOffsets = data;
                    break;
                case 6:
                    _Ppu.RegisterPpuMemoryAddress = data;
                    break;
                case 7:
                    _Ppu.RegisterPpuMemoryData = data;
                    break;
            }
        }

        /// <summary>
        /// Counts only the eight decoded registers, not the mirrored span.
        /// </summary>
        public int Length
        {
            get { return 8; }
        }

        #endregion
    }
}
