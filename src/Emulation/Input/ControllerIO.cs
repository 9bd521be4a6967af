/*
 * Presents two controller input registers as a two-byte memory stream. A read at address 0 or
 * 0x4016 returns port one's next value, and a read at 1 or 0x4017 returns port two's. Writes run a
 * strobe that rewinds both registers' read counts. Bulk and 16-bit access throw
 * NotSupportedException.
 */
using System;
using System.Windows.Forms;
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.Input
{
    public class ControllerIO : IMemoryStream
    {
        private InputRegister _RegisterOne;
        private InputRegister _RegisterTwo;
        /// <summary>
        /// Set by a write with bit 0 set while not strobing, and cleared by the next write.
        /// </summary>
        private bool _InStrobe;

        public ControllerIO()
        {
            _RegisterOne = new InputRegister(NesInputDeviceType.PortOne);
            _RegisterTwo = new InputRegister(NesInputDeviceType.PortTwo);
        }

        #region IMemoryStream Members

        public byte Read(int address)
        {
            switch(address)
            {
                case 0:
                case 0x4016:
                    return _RegisterOne.Read();
                case 1:
                case 0x4017:
                    return _RegisterTwo.Read();
                default:
                    throw new ArgumentOutOfRangeException("address");
            }
        }

        public void Read(byte[] buffer, int address, int count)
        {
            throw new NotSupportedException();
        }

        public void Write(byte[] buffer, int address, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The address is ignored and only bit 0 of data matters. Writing 1 and then 0 enters the
        /// strobe and then rewinds both read counts. A second 1 while strobing, or a 0 while not
        /// strobing, also rewinds the counts and leaves the strobe.
        /// </summary>
        public void Write(int address, byte data)
        {
            if(_InStrobe && (data & 0x1) == 0)
            {
                _RegisterOne.ReadCount = 0;
                _RegisterTwo.ReadCount = 0;

                _InStrobe = false;
            }
            else if((data & 0x1) == 1 && !_InStrobe)
            {
                _InStrobe = true;
            }
            else
            {
                _RegisterOne.ReadCount = 0;
                _RegisterTwo.ReadCount = 0;
                _InStrobe = false;
            }
        }

        #endregion

        #region IMemoryStream Members

        /// <summary>
        /// Accepts only offsets 0 and 1, unlike the int overload, which also maps 0x4016 and
        /// 0x4017.
        /// </summary>
        public byte Read(ushort address)
        {
            if(address == 0)
            {
                return _RegisterOne.Read();
            }
            else if(address == 1)
            {
                return _RegisterTwo.Read();
            }

            throw new ArgumentOutOfRangeException();
        }



        public ushort ReadUInt16(int address)
        {
            throw new NotSupportedException();
        }

        public ushort ReadUInt16(ushort address)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// One byte for each port.
        /// </summary>
        public int Length
        {
            get { return 2; }
        }

        #endregion

        internal InputRegister PortOne
        {
            get { return _RegisterOne; }
        }

        internal InputRegister PortTwo
        {
            get { return _RegisterTwo; }
        }
    }
}
