/*
 * DefaultRender builds a new RenderSettings on every read from the default settings of three
 * capability objects: DirectDraw video, DxSound audio and keyboard input, passed in that order.
 */
using Drarevan.Emulation.Render.Video.Direct3d;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Video;
using Drarevan.Reflection.Discovery;
using Drarevan.Emulation.Render.Audio;
using Drarevan.Emulation.Render.Video.DirectDraw;
using Drarevan.Emulation.Render.Audio.DxSound;
using Drarevan.Emulation.Render.Input.Win32;

namespace Drarevan.Emulation.Render
{
    public abstract class RenderManager
    {
        
		public static RenderSettings DefaultRender
        {
            get
            {
				return new RenderSettings(new DirectDrawRenderCapabilities().DefaultSettings,
					new DxSoundCapabilities().DefaultSettings, new KeyboardInputCapabilities().DefaultSettings);
            }
        }
    }
}
