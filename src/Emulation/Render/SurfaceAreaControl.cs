using System.Windows.Forms;
using Drarevan.Emulation.Config;

namespace Drarevan.Emulation.Render
{
    /// <summary>
    /// The control the render devices draw on, styled by the profile's graphics settings.
    /// </summary>
    public class SurfaceAreaControl : Control
    {
        public SurfaceAreaControl(NesMachineHost host, NesConfigurationProfile profile)
        {
            SetStyle(profile.GraphicsSettings.SurfaceControlStyle, true);
        }
    }
}
