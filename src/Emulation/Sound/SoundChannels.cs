using System;

namespace Drarevan.Emulation.Sound
{
	/// <summary>
	/// Sound channel flags
	/// </summary>
	[Flags]
	public enum SoundChannels : int
	{
		Unknown		= 0,
		ChannelOne	= 0x01,
		ChannelTwo	= 0x02,
		ChannelThree= 0x04,
		ChannelFour	= 0x08,
		/// <summary>
		/// ChannelFive is 0x0F, which equals channels one to four combined rather than a separate
		/// bit, so testing it with HasFlag matches any value holding all four.
		/// </summary>
		ChannelFive	= 0x0F,

		/// <summary>
		/// Top three bits of the low byte are kept aside and are not channels.
		/// </summary>
		Reserved	= 0xE0
	}
}
