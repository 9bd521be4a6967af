/*
 * Lists the input device kinds a renderer distinguishes: pointing, controller, keyboard.
 */
namespace Drarevan.Emulation.Render.Input
{
	using System.Runtime.CompilerServices;

	public enum RenderInputDeviceType
	{
		Pointing,
		Controller,
		Keyboard
	}
}
