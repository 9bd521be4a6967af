/*
 * Groups the delta modulator's four register bytes as internal fields, with warning 0169 for
 * unused fields disabled.
 */
#pragma warning disable 0169

namespace Drarevan.Emulation.Sound
{
	/// <summary>
	/// Delta modulator registers
	/// </summary>
	public struct ApuDeltaModulator
	{
		internal byte	_RegisterModulationControl;
		internal byte	_RegisterDA;				// $4011
		internal byte	_RegisterAddress;			// $4012
		internal byte	_RegisterDataLength;		// $4013
	}
}
