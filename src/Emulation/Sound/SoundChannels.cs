/*
 * Combinable single-bit flags for five sound channels.
 */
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
		ChannelFive	= 0x10,

		/// <summary>
		/// 0xE0 covers bits 5 to 7, above ChannelFive.
		/// </summary>
		Reserved	= 0xE0
	}
}
