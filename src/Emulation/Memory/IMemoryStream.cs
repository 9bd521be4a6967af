namespace Drarevan.Emulation.Memory
{
    /// <summary>
    /// A block of bytes that a memory map reads and writes at offsets relative to the block.
    /// </summary>
    public interface IMemoryStream
    {
        byte Read(int address);
        byte Read(ushort address);
        void Read(byte[] buffer, int address, int count);

        void Write(byte[] buffer, int address, int count);
        void Write(int address, byte data);

        int Length { get; }
    }
}
