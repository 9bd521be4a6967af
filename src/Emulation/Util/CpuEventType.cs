/*
 * Kinds of CPU event, numbered from 1 so that 0 names no member.
 */
namespace Drarevan.Emulation.Util
{
	public enum CpuEventType
	{
		InstructionProcessed = 1,

		MemoryRead,
		MemoryWrite,

		Interrupt,

		StackPush,
		StackPop
	}
}
