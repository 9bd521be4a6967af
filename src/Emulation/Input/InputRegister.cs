using System;

namespace Drarevan.Emulation.Input
{
    /// <summary>
    /// A class that represents an input register.
    /// </summary>
    public class InputRegister
    {
        private byte _RegisterReadCount;
        private byte _Signature;
        private NesInputDeviceType _DeviceType;
        private bool _InStrobe;

        ///<summary>
        /// The first register is read first, then register two.
        /// Specialized controllers and accessories may require additional
        /// Registers be used.
        /// </summary>
        internal byte _RegisterOne;

        ///<summary>
        /// The first register is read first, then register two.
        /// Specialized controllers and accessories may require additional
        /// Registers be used.
        /// </summary>
        internal byte _RegisterTwo;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputRegister"/> class.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        internal InputRegister(NesInputDeviceType deviceType)
        {
            _DeviceType = deviceType;
            SetSignature(deviceType);
        }

        /// <summary>
        /// Reads the current register value being requested.
        /// </summary>
        /// <returns>0,1</returns>
        internal byte Read()
        {
            // Returns one bit per call: reads 0–7 give register one, 8–15 register two, 16–19 the
            // signature, and 20–23 give 0.
            byte ret = 0;
            if (_RegisterReadCount < 8)
            {
                //Register 1
                ret = (byte)(_RegisterOne >> _RegisterReadCount & 0x01);
            }
            else if (_RegisterReadCount < 16)
            {
                //Register 2
                ret = (byte)(_RegisterTwo >> (_RegisterReadCount - 8) & 0x01);
            }
            else if (_RegisterReadCount < 20)
            {
                //Signature
                ret = (byte)(_Signature >> (_RegisterReadCount - 16) & 0x01);
            }

            // 23 becomes 255, and the increment overflows the byte to 0, so the sequence repeats
            // every 24 reads.
            if (_RegisterReadCount == 23)
            {
                _RegisterReadCount = 255;
            }
            _RegisterReadCount++;

            return ret;
        }

        /// <summary>
        /// Gets or sets the read count of the register.
        /// </summary>
        /// <value>The read count.</value>
        internal byte ReadCount
        {
            get
            {
                return _RegisterReadCount;
            }
            set
            {
                _RegisterReadCount = value;
            }
        }

        /// <summary>
        /// Writes data to the input register.
        /// </summary>
        /// <param name="data">The data.</param>
        internal void Write(byte data)
        {
            // Writing 0 while strobing rewinds the read sequence but leaves strobe on, so each
            // further 0 rewinds again.
            if (_InStrobe && data == 0)
            {
                ReadCount = 0;
                return;
            }

            // Only exactly 0x01 starts strobe; any other nonzero value, such as 0x03, ends it.
            if (data == 0x01)
            {
                _InStrobe = true;
            }
            else
            {
                _InStrobe = false;
            }
        }

        /// <summary>
        /// Sets the signature of a specified input device type.
        /// </summary>
        /// <param name="inputDeviceType">Type of the input device.</param>
        internal void SetSignature(NesInputDeviceType inputDeviceType)
        {
            bool IsExpansionPort = ((byte)inputDeviceType & 0x80) == 0x80;

            if (IsExpansionPort == true)
            {
                inputDeviceType = (NesInputDeviceType)((byte)inputDeviceType ^ 0x80);
            }
            // The signature is always 0x00 here, so reads 16–19 return 0.
            _Signature = 0x00;
        }

        /// <summary>
        /// Gets or sets the type of the input device.
        /// </summary>
        /// <value>The type of the input device.</value>
        internal NesInputDeviceType RegisterType
        {
            get
            {
                return _DeviceType;
            }
            set
            {
                _DeviceType = value;
                // Changing the device type recomputes the signature.
                SetSignature(_DeviceType);
            }
        }
    }
}
