/*
 * Base for serializable audio device settings; it fixes the device type to Audio and leaves
 * creating the renderer and cloning to subclasses.
 */
namespace Drarevan.Emulation.Render.Audio
{
    [System.Serializable]
    public abstract class SoundDeviceSettings : RenderDeviceSettings<SoundDeviceCapabilities, SoundDeviceSettings, SoundDevice>
    {
        public abstract SoundDevice CreateRender();
        public abstract SoundDeviceSettings Clone();

        protected SoundDeviceSettings(RenderDeviceItem deviceItem)
            : base(deviceItem, RenderDeviceType.Audio)
        {

        }
    }
}
