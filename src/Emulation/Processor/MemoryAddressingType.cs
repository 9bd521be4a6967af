namespace Drarevan.Emulation.Processor
{
    /// <summary>
    /// The addressing mode held in bits 2 to 4 of an opcode byte.
    /// </summary>
    public enum MemoryAddressingType : byte
    {
        IndirectX = 0x00,
        ZeroPage = 0x04,
        Immediate = 0x08,
        Absolute = 0x0C,
        IndirectY = 0x10,
        ZeroPageX = 0x14,
        AbsoluteY = 0x18,
        AbsoluteX = 0x1C
    }
}
