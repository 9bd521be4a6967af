/*
 * Device host event kinds; the only member marks a rendered frame.
 */
namespace Drarevan.Emulation.Util
{
	public enum DeviceHostEventTypes
	{
		
		FrameRendered = 0x01
	}
}
