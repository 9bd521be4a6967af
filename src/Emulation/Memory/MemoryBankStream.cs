/*
 * Presents a fixed byte array as a memory bank in which every address is shifted by an internal
 * offset before it indexes the array. Byte reads, 16-bit reads and single-byte writes use the
 * array directly. Block writes go through a MemoryStream over the same array, so both paths see
 * the same bytes. Length is the stream's length and ignores the offset.
 */
using System;
using System.IO;

namespace Drarevan.Emulation.Memory
{
    public class MemoryBankStream : IMemoryStream
    {
        private string _Name;
        private MemoryStream _Stream;
        protected byte[] _Buffer;
        protected int _InternalOffset;

        internal MemoryBankStream(int size, string name)
            : this(size, name, 0)
        { }

        internal MemoryBankStream(int size, string name, int offset)
        {
            this._Name = name;
            this._Buffer = new byte[size];
            // The stream wraps the same array and is writable but cannot grow, so a block write
            // that runs past the array's end fails.
            this._Stream = new MemoryStream(_Buffer, true);
            this._InternalOffset = offset;
        }

        internal MemoryBankStream(MemoryStream stream, string name)
            : this(stream, name, 0)
        { }

        internal MemoryBankStream(MemoryStream stream, string name, int offset)
        {
            this._Name = name;
            this._Stream = stream;
            // The array comes from the stream's GetBuffer, so it can be longer than Length when
            // the stream's capacity exceeds its content.
            this._Buffer = stream.GetBuffer();
            this._InternalOffset = offset;
        }


        #region IMemoryStream Members

        public byte Read(int address)
        {
            return _Buffer[address + _InternalOffset];
        }

        public byte Read(ushort address)
        {
            return _Buffer[address + _InternalOffset];
        }

        public ushort ReadUInt16(int address)
        {
            // Little-endian: the byte at the shifted address is the low half, so bytes 0x34 then
            // 0x12 read as 0x1234.
            return (ushort)((_Buffer[address + _InternalOffset + 1] << 8) | (_Buffer[address + _InternalOffset]));
        }

        public ushort ReadUInt16(ushort address)
        {
            return (ushort)((_Buffer[address + _InternalOffset + 1] << 8) | (_Buffer[address + _InternalOffset]));
        }

        public void Read(byte[] buffer, int address, int count)
        {
            int sourceOffset = address + _InternalOffset;
            // The bytes always land at index 0 of the destination array, and callers that want
            // another position copy them on themselves.
            Buffer.BlockCopy(_Buffer, sourceOffset, buffer, 0, count);
        }

        public virtual void Write(int address, byte romByte)
        {
            _Buffer[address + _InternalOffset] = romByte;
        }

        public virtual void Write(byte[] buffer, int address, int count)
        {
            _Stream.Seek(address + _InternalOffset, SeekOrigin.Begin);
            _Stream.Write(buffer, 0, count);
        }

        public int Length
        {
            get { return (int)_Stream.Length; }
        }

        internal int InternalOffset
        {
            get { return _InternalOffset; }
            set { _InternalOffset = value; }
        }

        public byte[] InternalBuffer
        {
            get { return _Buffer; }
        }

        #endregion
    }
}
