using System.Windows.Forms;
using Drarevan.Emulation.Config;

namespace Drarevan.Emulation.Render
{
    /// <summary>
    /// The control the render devices draw on, styled by the profile's graphics settings.
    /// </summary>
    public class SurfaceAreaControl : Control
    {
        private readonly NesMachineHost _Host;

        public SurfaceAreaControl(NesMachineHost host, NesConfigurationProfile profile)
        {
            _Host = host;
            SetStyle(profile.GraphicsSettings.SurfaceControlStyle, true);
        }

        public NesMachineHost Host
        {
            get { return _Host; }
        }
    }
}
