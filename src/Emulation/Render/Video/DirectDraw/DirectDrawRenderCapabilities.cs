/*
 * Describes the DirectDraw video renderer: it builds DirectDrawRenderSettings for a device and
 * offers a single device named "Default".
 */
using System.Collections.Generic;
using Drarevan.Emulation.Render.Video;
using Microsoft.DirectX.DirectDraw;

namespace Drarevan.Emulation.Render.Video.DirectDraw
{
    public class DirectDrawRenderCapabilities : GraphicRenderCapabilities    
    {
        public DirectDrawRenderCapabilities() : base(1)
        {
        }

        #region RenderDeviceCapabilities Members
        
        public override Emulation.Render.Video.GraphicRenderSettings CreateSettings(Emulation.Render.RenderDeviceItem item)
        {
            return new DirectDrawRenderSettings(item);
        }

        public override System.Collections.Generic.IList<Emulation.Render.RenderDeviceItem> GetDevices()
        {

            // GetDevices and DefaultDevice each build a new item on every call, with the same
            // values: Video type and a null last argument.
            RenderDeviceItem main = new RenderDeviceItem("Default", string.Empty, RenderDeviceType.Video, null);
            return new RenderDeviceItem[] {main};
        }

        public override Emulation.Render.RenderDeviceItem DefaultDevice
        {
            get { return new RenderDeviceItem("Default", string.Empty, RenderDeviceType.Video, null); }
        }
        #endregion
    }
}
