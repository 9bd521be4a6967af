/*
 * A serializable record of a cart Guid, picture processor memory, main memory and CPU state, kept
 * in private fields without accessors.
 */
using System;
using Drarevan.Emulation.Processor;
using Drarevan.Emulation.Memory;
using Drarevan.Emulation.PPU;

namespace Drarevan.Emulation
{
    [Serializable]
    public class DeviceSaveState
    {
        #region Fields

        private Guid    _CartGuid;
        private byte[]  _PictureProcessorMemory;
        private byte[]  _MainMemory;
        private Cpu6502State _CpuState;
        #endregion
    }
}
