/*
 * A value type holding four bytes of pulse channel state, named control, ramp, fine tune and
 * coarse tune, set only through the constructor; a default ApuPulse has all four at zero.
 */
using Drarevan.Emulation.Memory;

namespace Drarevan.Emulation.Sound
{
    /// <summary>
    /// Desribe the state of an Apu pulse
    /// </summary>
    public struct ApuPulse
    {
        private byte _PulseControl;
        private byte _PulseOneRampControl;
        private byte _PulseOneFineTune;
        private byte _PulseOneCoarseTune;

        public ApuPulse(byte control, byte ramp, byte fineTune, byte coarseTune)
        {
            this._PulseControl = control;
            this._PulseOneRampControl = ramp;
            this._PulseOneFineTune = fineTune;
            this._PulseOneCoarseTune = coarseTune; 
        }
    
        

    }
}
