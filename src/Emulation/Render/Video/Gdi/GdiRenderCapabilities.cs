/*
 * Describes the GDI+ video renderer: it builds GdiRenderSettings for a device and lists one
 * device, DefaultDevice.
 */
using System.Collections.Generic;
using Drarevan.Emulation.Render;

namespace Drarevan.Emulation.Render.Video.Gdi
{
    public class GdiRenderCapabilities : GraphicRenderCapabilities    
    {
        public GdiRenderCapabilities() : base(1)
        {
        }

        #region RenderDeviceCapabilities Members

        public override GraphicRenderSettings CreateSettings(RenderDeviceItem item)
        {
            return new GdiRenderSettings(item);
        }

        public override System.Collections.Generic.IList<Drarevan.Emulation.Render.RenderDeviceItem> GetDevices()
        {
            return new RenderDeviceItem[] { DefaultDevice };
        }

        public override Drarevan.Emulation.Render.RenderDeviceItem DefaultDevice
        {
            // Builds a new item on every get, named "Gdi Screen 0" with last argument 0;
            // GetDevices wraps one such item.
            get { return new RenderDeviceItem("Gdi Screen 0", "Screen 0", RenderDeviceType.Video, 0); }
        }

        #endregion

        
    }
}
