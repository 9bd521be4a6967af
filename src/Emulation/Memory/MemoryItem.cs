/*
 * Pairs one memory stream with the memory blocks given for it; with no blocks passed, the params
 * array is empty, not null.
 */
namespace Drarevan.Emulation.Memory
{
    public class MemoryItem
    {
        private IMemoryStream _Memory;
        private MemoryBlock[] _MemoryBlocks;

        public MemoryItem(IMemoryStream memory, params MemoryBlock[] blocks)
        {
            _Memory = memory;
            _MemoryBlocks = blocks;
        }

        public MemoryBlock[] Blocks
        {
            get { return _MemoryBlocks; }
        }

        public IMemoryStream Memory
        {
            get { return _Memory; }
        }
    }
}
