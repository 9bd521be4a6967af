/*
 * Describes one address window into a memory bank. It holds a start address and a length, plus an
 * offset and an index into the source data, each as a ushort in a fixed eight-byte layout. Address
 * checks treat the window as half-open, from Address up to but not including EndAddress. The sums
 * are done in int, so a window that ends at 0x10000 does not wrap.
 */
using System;
using System.Runtime.InteropServices;

namespace Drarevan.Emulation.Memory
{
    /// <summary>
    /// Represents a memory block which is a section of an array of bytes that belongs to a single memory bank.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, Size = 8)]
    public struct MemoryBlock
    {
        #region Fields
        /// <summary>
        /// Gets the target address of the memory block in the host memory bank.
        /// </summary>
        [CLSCompliant(false)]
        public readonly ushort BlockAddress;
        
        /// <summary>
        /// Gets the length of the memory segment.
        /// </summary>
        [CLSCompliant(false)]
        public readonly ushort BlockLength;

        internal readonly ushort _BlockIndex;
        internal readonly ushort _BlockOffset;
        #endregion

        #region Initialization

        /// <summary>
        /// The source offset defaults to the address itself and the index to 0. All four values are
        /// cast to ushort, so each must fit in 0 to 65535.
        /// </summary>
        public MemoryBlock(int address, int length) :
            this(address, length, address, 0)
        { }

        public MemoryBlock(int address, int length, int blockOffset) :
            this(address, length, blockOffset, 0)
        { }

        public MemoryBlock(int address, int length, int blockOffset, int blockIndex)
        {
            BlockAddress = (ushort)address;
            BlockLength = (ushort)length;
            _BlockIndex = (ushort)blockIndex;
            _BlockOffset = (ushort)blockOffset;
        }

        #endregion

        #region Properties

        public int Address
        {
            get { return BlockAddress; }
        }

        public int EndAddress
        {
            get { return BlockAddress + BlockLength; }
        }

        public int Length
        {
            get { return BlockLength; }
        }


        public int SourceStreamOffset
        {
            get { return _BlockOffset; }
        }

        public int SourceIndex
        {
            get { return _BlockIndex; }
        }
        #endregion

        #region Methods
        public bool ContainsAddress(ushort address)
        {
            return ContainsAddress((int)address);
        }

        public bool ContainsAddress(int address)
        {
            return address >= BlockAddress && address < BlockAddress + BlockLength;
        }

        /// <summary>
        /// Returns how many of the count bytes starting at address stay inside the window, or 0 if
        /// address lies outside it. For example, a window at 0x8000 of length 0x4000, with address
        /// 0xBFF0 and count 0x40, gives 0x10.
        /// </summary>
        [CLSCompliant(false)]
        public ushort GetLength(ushort address, ushort count)
        {
            int blockEnd = BlockAddress + BlockLength;
            if(address >= BlockAddress && address < blockEnd)
            {
                int length = blockEnd - address;
                return (ushort)(length < count ? length : count);
            }
            return 0;
        }
        #endregion
    }
}
