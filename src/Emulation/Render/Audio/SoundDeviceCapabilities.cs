/*
 * Abstract capabilities base for audio devices, registering them as RenderDeviceType.Audio and
 * passing the subclass's instance limit to the generic base.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Drarevan.Emulation.PPU;


namespace Drarevan.Emulation.Render.Audio
{
    public abstract class SoundDeviceCapabilities : RenderDeviceCapabilities
        <SoundDeviceCapabilities, SoundDeviceSettings, SoundDevice >
    {
        protected SoundDeviceCapabilities(int maxInstance)
            : base(RenderDeviceType.Audio, maxInstance)
        {

        }
    }
}
