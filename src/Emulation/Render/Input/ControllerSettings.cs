/*
 * Serializable input settings holding one device type per player, with the device type fixed to
 * Input. Players one and two default to a standard controller on ports one and two; players three
 * and four start at the enum's zero value.
 */
namespace Drarevan.Emulation.Render.Input
{
    using Drarevan.Emulation.Input;

	[System.Serializable]
	public abstract class ControllerSettings : RenderDeviceSettings<ControllerDeviceCapabilities, ControllerSettings, ControllerDeviceManager>
	{
		private NesInputDeviceType _PlayerOneDeviceType = (NesInputDeviceType.StandardController | NesInputDeviceType.PortOne);
		private NesInputDeviceType _PlayerTwoDeviceType = (NesInputDeviceType.StandardController | NesInputDeviceType.PortTwo);
		private NesInputDeviceType _PlayerThreeDeviceType;
        private NesInputDeviceType _PlayerFourDeviceType;

        protected ControllerSettings(RenderDeviceItem deviceItem)
            : base(deviceItem, RenderDeviceType.Input)
        {
             
        }
             
        public NesInputDeviceType PlayerOne
        {
            get { return _PlayerOneDeviceType; }
            set { _PlayerOneDeviceType = value; }
        }

        public NesInputDeviceType PlayerTwo
        {
            get { return _PlayerTwoDeviceType; }
            set { _PlayerTwoDeviceType = value; }
        }

        public NesInputDeviceType PlayerThree
        {
            get { return _PlayerThreeDeviceType; }
            set { _PlayerThreeDeviceType = value; }
        }

        public NesInputDeviceType PlayerFour
        {
            get { return _PlayerFourDeviceType; }
            set { _PlayerFourDeviceType = value; }
        }

        /// <summary>
        /// Checks if the e-family "four player" device has been specified
        /// </summary>
        public bool IsFourPlayer
        {
            get
            {
                // Only player one's value is tested, for its 0x02 bit; the other three players'
                // types do not affect the result.
                return (byte)((byte)_PlayerOneDeviceType & 0x02) == 0x02;
            }
        }
    }
}
