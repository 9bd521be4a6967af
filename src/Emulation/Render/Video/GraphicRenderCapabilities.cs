/*
 * Abstract capabilities base for video renders, registering them as RenderDeviceType.Video and
 * forwarding the instance limit to the generic base.
 */
using Drarevan.Emulation; 
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D; 

namespace Drarevan.Emulation.Render.Video
{
    public abstract class GraphicRenderCapabilities : RenderDeviceCapabilities<GraphicRenderCapabilities, GraphicRenderSettings, GraphicRender>
    {
        protected GraphicRenderCapabilities(int maxInstance)
            : base(RenderDeviceType.Video, maxInstance)
        {
        }
    }
}
