/*
 * A memory stream for sound registers, built on MemoryBankStream with 0x15 and "Sound Memory".
 * Single-byte writes are decoded by address, bulk writes go to the base class, and Reg4015 gives
 * internal code direct access to one register field.
 */
using System;
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.Sound
{
    public class SoundController : MemoryBankStream
    {
        #region Fields
        private ApuPulse _PulseOne;
        private ApuPulse _PulseTwo;

        private byte _Reg4009;
        private byte _Reg400A;
        private byte _Reg400B;
        private byte _Reg400C;
        private byte _Reg400D;
        private byte _Reg400E;
        private byte _Reg400F;
        private byte _Reg4011;
        private byte _Reg4012;
        private byte _Reg4013;
        private byte _Reg4015VerticalClockSignalRegister;
        #endregion

        #region Initialization
        public SoundController()
            : base(0x15, "Sound Memory")
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reg 4015: Vertical Clock Signal Register - VCSR (VCLK2 / VCLK1)
        /// </summary>
        internal byte Reg4015
        {
            get { return _Reg4015VerticalClockSignalRegister; }
            set { _Reg4015VerticalClockSignalRegister = value; }
        }
        #endregion

        #region IMemoryStream Implementation
        public override void Write(int address, byte romByte)
        {
            // Only 0x4009 is stored; a write to any other address changes nothing and is not
            // passed to the base class.
            switch(address)
            {
                case 0x4009:
                    _Reg4009 = romByte;
                    break;
            }
        }

        public override void Write(byte[] buffer, int address, int count)
        {
            // Bulk writes bypass the address switch above, so they do not update the register
            // fields.
            base.Write(buffer, address, count);
        }
        #endregion
    }
}
