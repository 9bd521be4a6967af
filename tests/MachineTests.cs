/*
 * Runs the whole machine against real windows. A small hand-assembled program and its tiles are
 * written as a mapper-0 cartridge and run for some frames. The screen is then sampled with
 * CopyFromScreen to check a background colour, the sprite, the picture following the window, and
 * the frame rate. Other tests start the program through Program.Main with a timer that closes its
 * window, check the frame clock's rate, and check that closing a host form ends the manager's
 * message loop. The cartridge tests reuse PictureCode and PictureGraphics.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Drarevan.Emulation.Config;
using Drarevan.Emulation.Render;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class MachineTests
    {
        /// <summary>
        /// Waits for vertical blank twice, writes both palettes, fills the name table with tile 1
        /// and the attribute table with palette 0, puts sprite 0 (tile 3) at 100,100 in page 2,
        /// turns on NMI and both layers; the NMI copies page 2 to the sprites through 0x4014.
        /// </summary>
        internal static readonly byte[] PictureCode =
        {
            0x78, 0xD8, 0xA2, 0xFF, 0x9A,                   // SEI, CLD, LDX #$FF, TXS
            0x2C, 0x02, 0x20, 0x10, 0xFB,                   // BIT $2002, BPL
            0x2C, 0x02, 0x20, 0x10, 0xFB,                   // BIT $2002, BPL
            0xA9, 0x3F, 0x8D, 0x06, 0x20, 0xA9, 0x00, 0x8D, 0x06, 0x20,
            0xA2, 0x00, 0xBD, 0x82, 0xC0, 0x8D, 0x07, 0x20, // LDX #0, LDA palette,X, STA $2007
            0xE8, 0xE0, 0x20, 0xD0, 0xF5,                   // INX, CPX #32, BNE
            0xA9, 0x20, 0x8D, 0x06, 0x20, 0xA9, 0x00, 0x8D, 0x06, 0x20,
            0xA9, 0x01, 0xA0, 0x04, 0xA2, 0x00,             // LDA #1, LDY #4, LDX #0
            0x8D, 0x07, 0x20, 0xE8, 0xD0, 0xFA, 0x88, 0xD0, 0xF5,
            0xA9, 0x23, 0x8D, 0x06, 0x20, 0xA9, 0xC0, 0x8D, 0x06, 0x20,
            0xA9, 0x00, 0xA2, 0x40, 0x8D, 0x07, 0x20, 0xCA, 0xD0, 0xFA,
            0xA9, 0xFF, 0xA2, 0x00, 0x9D, 0x00, 0x02, 0xE8, 0xD0, 0xFA,
            0xA9, 0x64, 0x8D, 0x00, 0x02, 0x8D, 0x03, 0x02, // sprite 0: Y = X = 100
            0xA9, 0x03, 0x8D, 0x01, 0x02, 0xA9, 0x00, 0x8D, 0x02, 0x02,
            0xA9, 0x80, 0x8D, 0x00, 0x20, 0xA9, 0x18, 0x8D, 0x01, 0x20,
            0x4C, 0x79, 0xC0,                               // JMP $C079
            0xA9, 0x02, 0x8D, 0x14, 0x40, 0x40,             // NMI at $C07C: LDA #2, STA $4014, RTI
            0x0F, 0x16, 0x2A, 0x12, 0x0F, 0x16, 0x2A, 0x12, 0x0F, 0x16, 0x2A, 0x12, 0x0F, 0x16, 0x2A, 0x12,
            0x0F, 0x30, 0x30, 0x30, 0x0F, 0x30, 0x30, 0x30, 0x0F, 0x30, 0x30, 0x30, 0x0F, 0x30, 0x30, 0x30
        };

        /// <summary>
        /// Tile 1 is colour 1 all over, tile 3 colour 3.
        /// </summary>
        internal static byte[] PictureGraphics()
        {
            // One 8 KB graphics bank of 16-byte tiles, each with 8 bytes of bit plane 0 followed
            // by 8 bytes of bit plane 1. Bytes 16 to 23 set only plane 0 of tile 1, which gives
            // colour 1. Bytes 48 to 63 set both planes of tile 3, which gives colour 3.
            byte[] graphics = new byte[0x2000];
            for (int i = 0; i < 8; i++)
            {
                graphics[16 + i] = 0xFF;
                graphics[48 + i] = 0xFF;
                graphics[56 + i] = 0xFF;
            }
            return graphics;
        }

        /// <summary>
        /// Reads whatever is visible on screen at that point, so the window must be shown and not
        /// covered.
        /// </summary>
        private static int ScreenPixel(Point point)
        {
            using (Bitmap screen = new Bitmap(1, 1))
            {
                using (Graphics graphics = Graphics.FromImage(screen))
                    graphics.CopyFromScreen(point, Point.Empty, screen.Size);
                return screen.GetPixel(0, 0).ToArgb();
            }
        }

        [Fact]
        public void A_mapper_zero_cartridge_is_drawn_in_its_palette_colours_at_sixty_frames_a_second()
        {
            string path = TestCarts.Write(TestCarts.ProgramBank(PictureCode, 0xC07C), PictureGraphics(), 0);

            using (Form window = new Form())
            using (NesMachineManager<HostForm> manager = new NesMachineManager<HostForm>())
            {
                // A 256 by 256 client area; the pixels sampled below are in client coordinates.
                window.ClientSize = new Size(256, 256);
                window.Show();
                NesMachineHost host = manager.CreateMachine(NesConfigurationManager.Default, window, MachineHostFlags.Default);
                host.LoadCartridge(TestCarts.Info(path));
                host.Start();

                // Application.DoEvents lets the window handle its messages and paint between
                // frames. Thirty frames give the program time to pass its two waits for vertical
                // blank and start drawing.
                for (int frame = 0; frame < 30; frame++)
                {
                    Application.DoEvents();
                    host.Run();
                }

                Rectangle area = window.RectangleToScreen(window.ClientRectangle);
                using (Bitmap screen = new Bitmap(area.Width, area.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(screen))
                        graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);

                    // Pixel (20,20) lies on background tiles and pixel (104,105) inside sprite 0
                    // placed at 100,100, so this line checks a background colour and the next the
                    // sprite's.
                    Assert.Equal(Color.FromArgb(0xDB, 0x2B, 0x00).ToArgb(), screen.GetPixel(20, 20).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), screen.GetPixel(104, 105).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(20, 250).ToArgb());
                }

                // Sampling again after the move checks that drawing goes to the window's new place
                // on screen.
                window.Left += 300;                     // the picture follows the moved window
                for (int frame = 0; frame < 5; frame++)
                {
                    Application.DoEvents();
                    host.Run();
                }
                area = window.RectangleToScreen(window.ClientRectangle);
                Assert.Equal(Color.FromArgb(0xDB, 0x2B, 0x00).ToArgb(), ScreenPixel(area.Location + new Size(20, 20)));

                // 50 to 70 allows for timing jitter around the expected 60 frames a second.
                Assert.InRange(host.Fps, 50f, 70f);
                host.Close();
            }
        }
    
        [Fact]
        public void The_started_window_shows_the_cartridge_from_its_top_left_corner_until_it_is_closed()
        {
            string path = TestCarts.Write(TestCarts.ProgramBank(PictureCode, 0xC07C), PictureGraphics(), 0);
            int corner = 0;

            // A Forms timer ticks on the thread running Program.Main's message loop, so the check
            // runs while the program is up. Ten ticks of 100 ms give it about a second to draw
            // first.
            using (Timer timer = new Timer())
            {
                int ticks = 0;
                timer.Tick += delegate
                {
                    if (++ticks < 10)
                        return;
                    timer.Stop();
                    // The last open MainForm is taken as the one that Program.Main opened.
                    Form window = Application.OpenForms.OfType<MainForm>().Last();
                    // PointToScreen(Point.Empty) gives the screen position of the client area's
                    // top-left corner.
                    corner = ScreenPixel(window.PointToScreen(Point.Empty));
                    window.Close();
                };
                timer.Interval = 100;
                timer.Start();

                // Main returns only after the timer closes the window, and 0 means a normal end.
                Assert.Equal(0, Program.Main(new[] { path }));
            }

            Assert.Equal(Color.FromArgb(0xDB, 0x2B, 0x00).ToArgb(), corner);
        }

        [Fact]
        public void The_frame_clock_counts_operations_per_millisecond()
        {
            // A period of one sixtieth of a second, about 16.67 ms.
            TimingCookie clock = TimingCookie.CreateFromMilliseconds(1000.0 / 60);
            clock.Start();
            System.Threading.Thread.Sleep(20);
            // 1000 operations over at least 20 ms gives at most 50 per millisecond, the top of the
            // asserted range.
            clock.Update(1000);

            Assert.InRange(clock.CurrentOpsPerMillisecond, 1f, 50f);
        }

        [Fact]
        public void Closing_the_window_ends_the_message_loop_when_no_machine_is_left()
        {
            using (NesMachineManager<HostForm> manager = new NesMachineManager<HostForm>())
            using (Timer timer = new Timer())
            {
                // Start opens a HostForm, and the test takes the newest one so that the timer can
                // close it.
                manager.Start();
                HostForm form = Application.OpenForms.OfType<HostForm>().Last();
                int ticks = 0;
                // A second tick would add a machine, which ends the loop even when closing does not.
                timer.Tick += delegate
                {
                    if (++ticks == 1)
                        form.Close();
                    else
                        manager.CreateMachine();
                };
                timer.Interval = 100;
                timer.Start();

                // Run blocks in the message loop until the loop ends. ticks is still 1 only if
                // closing the form alone ended it.
                manager.Run();

                Assert.Equal(1, ticks);
            }
        }
    }
}
