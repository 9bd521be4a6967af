/*
 * Base for controller capabilities that fixes the device type to Input and passes the instance
 * limit up.
 */
namespace Drarevan.Emulation.Render.Input
{
    public abstract class ControllerDeviceCapabilities : RenderDeviceCapabilities<ControllerDeviceCapabilities, ControllerSettings, ControllerDeviceManager>
    {
        protected ControllerDeviceCapabilities(int maxInstance)
            : base(RenderDeviceType.Input, maxInstance)
        { }
    }
}
