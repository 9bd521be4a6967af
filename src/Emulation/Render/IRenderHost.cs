/*
 * Defines a factory with one method returning a new RenderManager.
 */
namespace Drarevan.Emulation.Render
{
	public interface IRenderHost
	{
		RenderManager CreateRender();
	}
}
