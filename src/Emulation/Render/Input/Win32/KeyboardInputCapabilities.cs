/*
 * Describes the keyboard as an input device: a fixed default device item, default key bindings for
 * controller device 0, and an empty device list.
 */
namespace Drarevan.Emulation.Render.Input.Win32
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Drarevan.Emulation.Input;

    public class KeyboardInputCapabilities : ControllerDeviceCapabilities
    {
        public KeyboardInputCapabilities()
            : base(1)
        {

        }

        public override RenderDeviceItem DefaultDevice
        {
            get { return new RenderDeviceItem("Keyboard", "Keyboard", RenderDeviceType.Input, 0); }
        }

        public override ControllerSettings CreateSettings(RenderDeviceItem item)
        {
            var settings = new KeyboardInputSettings(item);

            // Defaults bind Z and X to A and B, A and S to Start and Select, and the arrow keys to
            // the directional buttons.
            settings.SetKey(NesInputButton.A, 0, Keys.Z);
            settings.SetKey(NesInputButton.B, 0, Keys.X);
            settings.SetKey(NesInputButton.Start, 0, Keys.A);
            settings.SetKey(NesInputButton.Select, 0, Keys.S);
            settings.SetKey(NesInputButton.Up, 0, Keys.Up);
            settings.SetKey(NesInputButton.Down, 0, Keys.Down);
            settings.SetKey(NesInputButton.Left, 0, Keys.Left);
            settings.SetKey(NesInputButton.Right, 0, Keys.Right);
            return settings;
        }

        public override IList<RenderDeviceItem> GetDevices()
        {
            // Returns an empty array, so device listing reports no devices and only DefaultDevice
            // describes the keyboard.
            return new RenderDeviceItem[] { };
        }
    }
}
