/*
 * Abstract base for audio output devices, tying the generic render device to sound capabilities
 * and settings; subclasses supply RenderAudio, while the recreate and dispose hooks do nothing
 * here.
 */
using Drarevan.Emulation; 
using System.Windows.Forms;

namespace Drarevan.Emulation.Render.Audio
{
    public abstract class SoundDevice : RenderDevice<SoundDeviceCapabilities, SoundDeviceSettings, SoundDevice>
    {
        public abstract void RenderAudio();
        protected SoundDevice(SoundDeviceSettings settings)
            : base(settings)
        {
           
        }
        protected override void OnRecreateDevice()
        {
          
        }

        protected override void OnDispose()
        { 
        }
      
    }
}
