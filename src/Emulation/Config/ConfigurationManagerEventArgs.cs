/*
 * Holds a render device type and a configuration change type in readonly fields.
 */
namespace Drarevan.Emulation.Config
{
    using Drarevan.Emulation.Render;

    public class ConfigurationManagerEventArgs
    {
        private readonly RenderDeviceType _DeviceType;
        private readonly ConfigurationEventType _ChangeType;
    }
}
