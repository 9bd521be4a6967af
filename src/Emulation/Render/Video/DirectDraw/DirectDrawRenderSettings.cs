using System;
using Drarevan.Emulation.Render.Video.Gdi;

namespace Drarevan.Emulation.Render.Video.DirectDraw
{
    /// <summary>
    /// DirectDraw video settings: the device and creation flags of the GDI/DirectDraw settings,
    /// creating the DirectDraw renderer.
    /// </summary>
    [Serializable]
    public class DirectDrawRenderSettings : GdiRenderSettings
    {
        public DirectDrawRenderSettings(RenderDeviceItem item)
            : base(item)
        {
        }

        public override GraphicRender CreateDevice()
        {
            return new DirectDrawGraphicRender(this);
        }

        public override GraphicRenderCapabilities Capabilities
        {
            get { return new DirectDrawRenderCapabilities(); }
        }

        public override bool Equals(GraphicRenderSettings other)
        {
            return other is DirectDrawRenderSettings;
        }
    }
}
