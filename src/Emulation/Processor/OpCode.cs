/*
 * Immutable description of one CPU instruction: which instruction it is, its length in bytes and
 * its cycle count. Values compare by all three fields, and the addressing mode comes from bits of
 * the opcode byte.
 */
namespace Drarevan.Emulation.Processor
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains information about an single NES CPU instruction or 'OpCode'.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OpCode
    {
        private readonly OpCodes _OpCode;
        private readonly byte _Size;
        private readonly byte _Cycles;

        /// <summary>
        /// The "Empty" instruction
        /// </summary>
        public static OpCode Empty
        {
            get { return new OpCode(); }
        }

        public static bool operator ==(OpCode x, OpCode y)
        {
            // Two values are equal only when instruction, cycles and size all match; Empty equals
            // any value whose three fields are zero.
            return x._OpCode == y._OpCode && x._Cycles == y._Cycles && x._Size == y._Size;
        }

        public static bool operator !=(OpCode x, OpCode y)
        {
            return x._OpCode != y._OpCode || x._Cycles != y._Cycles || x._Size != y._Size;
        }

        public OpCode(OpCodes code, byte size, byte cycles)
        {
            _OpCode = code;
            _Size = size;
            _Cycles = cycles;
        }

        public OpCodes Instruction
        {
            get { return _OpCode; }
        }

        public MemoryAddressingType AddressType
        {
            get
            {
                // Keeps bits 2 to 4 of the opcode byte; for example 0xAD masks to 0x0C.
                byte type = (byte)_OpCode;
                type &= 0x1C;
                return (MemoryAddressingType)type;
            }
        }

        public byte InstructionSize
        {
            get { return _Size; }
        }

        public byte Cycles
        {
            get { return _Cycles; }
        }

        public override string ToString()
        {
            return string.Format("{0}-{1:X2} T:{2} L:{3} M:{4}", _OpCode.ToString(), (byte)_OpCode, _Cycles, _Size, AddressType.ToString());
        }

        public override bool Equals(object obj)
        {
            if (!(obj is OpCode))
                return false;
            var code = ((OpCode)obj);
            return (code == this);
        }

        public override int GetHashCode()
        {
            // Hashing only the instruction stays consistent with equality, since equal values
            // always share it.
            return _OpCode.GetHashCode();
        }
    }
}
