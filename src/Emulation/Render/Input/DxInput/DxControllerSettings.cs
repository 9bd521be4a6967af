using System;
using Drarevan.Emulation.Render.Input.Win32;

namespace Drarevan.Emulation.Render.Input.DxInput
{
    /// <summary>
    /// Settings of the DirectInput keyboard: keyboard settings, played through the keyboard device.
    /// </summary>
    [Serializable]
    public class DxControllerSettings : KeyboardInputSettings
    {
        public DxControllerSettings(RenderDeviceItem item)
            : base(item)
        {
        }
    }
}
