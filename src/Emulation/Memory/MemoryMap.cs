/*
 * Abstract address decoder that spreads one address space over several memory streams that a
 * subclass describes. Init must run before any access. It takes the items from OnInit, keeps their
 * streams in order and tags copies of their blocks with the index of the owning stream. It then
 * fills a lookup table with one block per address, counted from the first block's address. Each
 * read or write indexes the table by the address minus that base, subtracts the block's own offset
 * and forwards to the stream the block names. Multi-byte reads and writes walk the range block by
 * block.
 */
using System;
using System.Collections.Generic;

namespace Drarevan.Emulation.Memory
{
    public abstract class MemoryMap
    {
        private IMemoryStream[] _MemoryStreams;
        /// <summary>
        /// One entry per address from _MapOffset up; an address that no block covers stays null, so
        /// reading or writing it throws NullReferenceException.
        /// </summary>
        private MemoryBlock[] _LookupTable;
        private MemoryBlock[] _MemoryBlocks;
        private int _MapOffset;

        public MemoryMap()
        { }

        public void Init()
        {
            MemoryItem[] mapBank = OnInit();
            this._MemoryStreams = new IMemoryStream[mapBank.Length];
            List<MemoryBlock> blocks = new List<MemoryBlock>(mapBank.Length * 2);
            for (int j = 0; j < mapBank.Length; j++)
            {
                _MemoryStreams[j] = mapBank[j].Memory;
                foreach (MemoryBlock block in mapBank[j].Blocks)
                {
                    // The copy keeps the block's address, length and offset and records j, the
                    // position of its stream in _MemoryStreams.
                    blocks.Add(
                    new MemoryBlock(
                    block.BlockAddress,
                    block.BlockLength,
                    block._BlockOffset,
                    j));
                }
            }

            this._MemoryBlocks = blocks.ToArray();

            #region Lookup Table
            // The base is the first block's address, so OnInit must list a block with the lowest
            // address first; any lower address would give a negative table index.
            int baseAddress = this._MemoryBlocks[0].Address;
            int endAddress = this._MemoryBlocks[this._MemoryBlocks.Length - 1].EndAddress;

            foreach (MemoryBlock block in _MemoryBlocks)
            {
                if (endAddress < block.EndAddress)
                    endAddress = block.EndAddress;
            }

            _MapOffset = baseAddress;
            _LookupTable = new MemoryBlock[endAddress - baseAddress + 1];

            // Blocks are tried in list order and each match overwrites the slot, so where blocks
            // overlap the one listed last wins.
            for (int i = baseAddress; i < endAddress; i++)
            {
                for (int j = 0; j < _MemoryBlocks.Length; j++)
                {
                    if (_MemoryBlocks[j].ContainsAddress(i))
                    {
                        try
                        {
                            _LookupTable[i - _MapOffset] = _MemoryBlocks[j];
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }


                }
            }
            #endregion
        }

        public virtual byte Read(ushort address)
        {
            try
            {
                // With a base of 0x2000, address 0x2005 reads table slot 5.
                int offset = address - _MapOffset;
                MemoryBlock block = _LookupTable[offset];
                int index = block._BlockIndex;
                // The stream at the block's index receives the address less the block's offset,
                // not the table-relative offset computed above.
                offset = address - block._BlockOffset;

                return _MemoryStreams[index].Read(offset);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public virtual byte Read(int address)
        {
            try
            {
                int offset = address - _MapOffset;
                MemoryBlock block = _LookupTable[offset];
                int index = block._BlockIndex;
                offset = address - block._BlockOffset;

                return _MemoryStreams[index].Read(offset);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Read(byte[] buffer, ushort address, ushort count)
        {
            // The table is indexed by the rebased address; each block after the first is read
            // apart and copied in behind the bytes already read, since a stream copies to the
            // start of the buffer it is given.
            MemoryBlock block = _LookupTable[address - _MapOffset];
            int numtoread = count;
            int length;
            int blockOffset = block._BlockOffset;
            int blockIndex = block._BlockIndex;
            int offset = address - blockOffset;
            // GetLength gives how much of the remaining request this block serves from address,
            // and the rest is read from the blocks after it.
            length = block.GetLength(address, (ushort)numtoread);
            _MemoryStreams[blockIndex].Read(buffer, offset, length);
            // address is a ushort, so the sum wraps past 0xFFFF.
            address += (ushort)length;
            numtoread -= length;

            while (numtoread > 0)
            {
                block = _LookupTable[address - _MapOffset];
                length = block.GetLength(address, (ushort)numtoread);
                blockOffset = block._BlockOffset;
                blockIndex = block._BlockIndex;
                offset = address - blockOffset;
                byte[] part = new byte[length];
                _MemoryStreams[blockIndex].Read(part, offset, length);
                // Example: count 10 with 4 bytes from the first block leaves numtoread 6, so this
                // part lands at buffer index 4.
                Buffer.BlockCopy(part, 0, buffer, count - numtoread, length);
                address += (ushort)length;
                numtoread -= length;
            }
        }

        public virtual void Write(byte[] buffer, int address, int count)
        {
            try
            {
                // The table is indexed by the rebased address, and each block takes only its own
                // bytes; those after the first block are copied apart, since a stream writes from
                // the start of the buffer it is given.
                MemoryBlock block = this._LookupTable[address - _MapOffset];
                int numtowrite = count;
                // The address is cut to 16 bits for GetLength, while the table index and the
                // stream address use the full int.
                int length = block.GetLength((ushort)address, (ushort)numtowrite);
                this._MemoryStreams[block._BlockIndex].Write(buffer, address - block._BlockOffset, length);
                address += (ushort)length;
                numtowrite -= length;

                while (numtowrite > 0)
                {
                    block = this._LookupTable[address - _MapOffset];
                    length = block.GetLength((ushort)address, (ushort)numtowrite);
                    byte[] part = new byte[length];
                    // Example: count 10 after a 4-byte first block leaves numtowrite 6, so bytes
                    // are taken from buffer index 4.
                    Buffer.BlockCopy(buffer, count - numtowrite, part, 0, length);
                    this._MemoryStreams[block._BlockIndex].Write(part, address - block._BlockOffset, length);
                    address += (ushort)length;
                    numtowrite -= length;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public virtual void Write(int address, byte data)
        {
            try
            {
                MemoryBlock block = _LookupTable[address - _MapOffset];
                // The cast applies to address alone, so the address is cut to 16 bits before the
                // block's offset is subtracted; the stream is chosen by the block's SourceIndex.
                _MemoryStreams[block.SourceIndex].Write((ushort)address - block._BlockOffset, data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Called once per Init. The items must hold at least one block in total, because Init
        /// reads the first block to set the base.
        /// </summary>
        protected abstract MemoryItem[] OnInit();
    }
}
