#pragma warning disable 0169

namespace Drarevan.Emulation.Sound
{
	/// <summary>
	/// TriangleChannel registers
	/// </summary>
	public struct ApuTriangle
	{
		/// <summary>
		/// Triangle channel registers are kept as int although each holds one byte written by the
		/// processor.
		/// </summary>
		private int _RegisterControlOne;		// $4008 Bits set: _ 1 1 1 Not used, _ 1 1 1 1 1 1 1 Comp Len
		private int _RegisterControlTwo;		// $400A Bits set: _ _ _ _ Not used, _ 1 1 1 1 1 1 1 Freq
		private int _RegisterFrequencyOne;		// $400B Bits set: L L L L Not used, _ _ _ _ 1 1 1 1 Hi Len
		private int _RegisterFrequencyTwo;		// $400C Bits set: Not used, _ _ _ 1 1 1 1 1 Freq
	}
}
