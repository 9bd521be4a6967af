/*
 * Keeps one button bitmask for each of four controller devices and copies them into the machine's
 * two input port registers. Subclasses set and clear bits through NesKeyPressed and NesKeyReleased
 * as input arrives; ProcessControls then publishes the masks. The port registers are looked up
 * when a machine host is attached and dropped when it is cleared.
 */
namespace Drarevan.Emulation.Render.Input
{
    using System;

    using Drarevan.Emulation.Input;

    public abstract class ControllerDeviceManager : RenderDevice<ControllerDeviceCapabilities, ControllerSettings, ControllerDeviceManager>
    {
        private InputRegister _RegisterOne;
        private InputRegister _RegisterTwo;

        // Input masks
        private byte _InputOneBuffer;
        private byte _InputThreeBuffer;
        private byte _InputTwoBuffer;
        private byte _InputFourBuffer;

        protected ControllerDeviceManager(ControllerSettings settings)
            : base(settings)
        { }

        public virtual void ProcessControls()
        {
            // Devices 0 and 2 share port one and devices 1 and 3 share port two, each filling one
            // of the register's two slots.
            _RegisterOne._RegisterOne = _InputOneBuffer;
            _RegisterOne._RegisterTwo = _InputThreeBuffer;
            _RegisterTwo._RegisterOne = _InputTwoBuffer;
            _RegisterTwo._RegisterTwo = _InputFourBuffer;
        }

        protected void NesKeyPressed(byte deviceNumber, NesInputButton button)
        {

            switch (deviceNumber)
            {
                case 0:
                    // A button with value n sets bit n - 1, so value 1 sets 0x01 and value 8 sets
                    // 0x80.
                    _InputOneBuffer |= (byte)(1 << ((byte)button - 1));
                    break;
                case 1:
                    _InputTwoBuffer |= (byte)(1 << ((byte)button - 1));
                    break;
                case 2:
                    _InputThreeBuffer |= (byte)(1 << ((byte)button - 1));
                    break;
                case 3:
                    _InputFourBuffer |= (byte)(1 << ((byte)button - 1));
                    break;

                default:
                    // Only device numbers 0 to 3 are accepted.
                    throw new ArgumentOutOfRangeException("deviceNumber");
            }
        }

        protected void NesKeyReleased(byte deviceNumber, NesInputButton button)
        {
            switch (deviceNumber)
            {
                case 0:
                    // Clearing only the button's bit leaves every other held button pressed.
                    _InputOneBuffer &= (byte)~(byte)(1 << ((byte)button - 1));
                    break;

                case 1:
                    _InputTwoBuffer &= (byte)~(byte)(1 << ((byte)button - 1));
                    break;

                case 2:
                    _InputThreeBuffer &= (byte)~(byte)(1 << ((byte)button - 1));
                    break;

                case 3:
                    _InputFourBuffer &= (byte)~(byte)(1 << ((byte)button - 1));
                    break;

                default:
                    throw new ArgumentOutOfRangeException("deviceNumber");
            }
        }

        protected void AttachDevice(NesInputDeviceType deviceType)
        {

        }

        protected override void OnMachineAttached()
        {
            if (NesHost == null)
            {
                _RegisterOne = null;
                _RegisterTwo = null;
                return;
            }

            _RegisterOne = NesHost.Machine.Controller.PortOne;
            _RegisterTwo = NesHost.Machine.Controller.PortTwo;
            // Port one is marked as holding a standard controller.
            _NesMachineHost.Machine.Controller.PortOne.SetSignature(NesInputDeviceType.StandardController);
        }
    }
}
