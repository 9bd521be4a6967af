/*
 * Byte-sized option for TryGetReference: none, acquire, or release.
 */
namespace Drarevan.Emulation.Util
{
	public enum PersistReferenceType : byte
	{
		None		= 0,
		Acquire		= 1,
		Release		= 2,
	}
}
