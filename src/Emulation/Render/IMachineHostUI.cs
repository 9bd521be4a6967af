/*
 * Exposes one read-only flag telling whether a host UI is active.
 */
namespace Drarevan.Emulation.Render
{
	public interface IMachineHostUI
	{
		bool IsActive { get; }
	}
}
