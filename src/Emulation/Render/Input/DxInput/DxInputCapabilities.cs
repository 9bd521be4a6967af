#region Using Statements

using System.Collections;
using System.Collections.Generic;

#endregion

namespace Drarevan.Emulation.Render.Input.DxInput
{
    /// <summary>
    /// Capabilities for the DirectInput Keyboard.
    /// </summary>
    public class DxInputCapabilities : ControllerDeviceCapabilities
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DxInputCapabilities"/> class.
        /// </summary>
        public DxInputCapabilities()
            : base(1)
        {

        }

        /// <summary>
        /// Gets the default renderable device.
        /// </summary>
        public override RenderDeviceItem DefaultDevice
        {
            get
            {
                // Builds a new item on every call.
                return new RenderDeviceItem("None", "jj", RenderDeviceType.Input, 0);
            }
        }

        /// <summary>
        /// Creates the settings.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override ControllerSettings CreateSettings(RenderDeviceItem item)
        {
            // Ignores the requested item and always uses the default device.
            return new DxControllerSettings(DefaultDevice);
        }

        /// <summary>
        /// Gets the devices.
        /// </summary>
        /// <returns></returns>
        public override IList<RenderDeviceItem> GetDevices()
        {
            // An empty array is a fixed-size list, so callers cannot add to it.
            return new RenderDeviceItem[0];
        }

    }
}
