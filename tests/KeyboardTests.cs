/*
 * Drives the Win32 keyboard input through its message filter with made-up key-down and key-up
 * messages. The result is read back the way a game reads it, through the controller's 0x4016 port.
 * The key mapping is the default profile's, with Z, A and the arrow keys bound as the comments
 * show.
 */
using System;
using System.Windows.Forms;
using Drarevan.Emulation.Config;
using Drarevan.Emulation.Input;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Input;
using Drarevan.Emulation.Render.Input.Win32;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class KeyboardTests
    {
        private static void Send(IMessageFilter filter, int message, Keys key)
        {
            // 0x100 and 0x101 are the Windows key-down and key-up message codes, and wParam
            // carries the virtual key.
            Message m = Message.Create(IntPtr.Zero, message, (IntPtr)(int)key, IntPtr.Zero);
            filter.PreFilterMessage(ref m);
        }

        private static int ReadPortOne(ControllerIO controller)
        {
            // Writing 1 then 0 latches the buttons. The next eight reads then give one button each
            // in bit 0, in the order A, B, Select, Start, Up, Down, Left, Right.
            controller.Write(0x4016, 1);
            controller.Write(0x4016, 0);
            int bits = 0;
            for (int i = 0; i < 8; i++)
                bits |= controller.Read(0x4016) << i;
            return bits;
        }

        [Fact]
        public void Mapped_keys_press_and_release_controller_one_buttons_in_port_order()
        {
            NesMachineHost host = new NesMachineManager<HostForm>().CreateMachine(NesConfigurationManager.Default);
            ControllerDeviceManager input = NesConfigurationManager.Default.InputSettings.CreateDevice();
            input.NesHost = host;
            IMessageFilter filter = (GlobalKeyboardInput)input;

            Send(filter, 0x100, Keys.Z);                // A
            Send(filter, 0x100, Keys.A);                // Start
            Send(filter, 0x100, Keys.Right);
            input.ProcessControls();
            Assert.Equal(0x01 | 0x08 | 0x80, ReadPortOne(host.Machine.Controller));

            Send(filter, 0x101, Keys.Right);
            Send(filter, 0x100, Keys.Up);
            Send(filter, 0x100, Keys.Q);                // not mapped
            input.ProcessControls();
            // With Right released and Up pressed, the result is 0x01 | 0x08 | 0x10, which is A,
            // Start and Up; the unmapped Q changes nothing.
            Assert.Equal(0x01 | 0x08 | 0x10, ReadPortOne(host.Machine.Controller));
        }
    }
}
