#pragma warning disable 0169

namespace Drarevan.Emulation.Sound
{
	/// <summary>
	/// NoiseChannel registers (Channel 4)
	/// </summary>
	public struct ApuNoise
	{
		/// <summary>
		/// Noise channel register layout; the comments give bit use per register, with $400D
		/// skipped because the channel has no register there.
		/// </summary>
		private byte _RegisterControl;			// $400C Bits set: 1 1 1 1 Not used, 1 1 0 0 Env Dec Aud Cmp Ring Vol
		private byte _RegisterFrequencyOne;		// $400E Bits set: Not used, P _ _ 1 \1\1\1\1 Freq
		private byte _RegisterFrequencyTwo;		// $400F Bits set: L L L L Not used, Aud Ring Vol Len
	}
}
