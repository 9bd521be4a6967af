/*
 * Passes 0x400 and "Name Table" to MemoryBankStream and adds nothing else.
 */
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.PPU
{
    public class NameAttributeTable : MemoryBankStream
    {
        public NameAttributeTable() : base(0x400, "Name Table")
        {
        }
    }
}
