using System;
using System.IO;
using System.Windows.Forms;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Config;
using Drarevan.Emulation.Render;

namespace Drarevan.Emulation
{
    /// <summary>
    /// Starts the emulator on the cartridge named on the command line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: Drarevan.Emulation.exe <cartridge.nes>");
                return 1;
            }

            string fileName = Path.GetFullPath(args[0]);
            CartridgeFileInfo cartInfo;
            if (!File.Exists(fileName))
            {
                Console.WriteLine("{0} does not exist.", args[0]);
                return 1;
            }

            if (!DumpManager.TryGetCartInfo(fileName, out cartInfo))
            {
                Console.WriteLine("{0} is not a cartridge this program can read.", args[0]);
                return 1;
            }

            if (cartInfo.MapperInformation.IsUnsupported)
            {
                Console.WriteLine("{0} needs mapper {1}, which is not supported.", cartInfo.FileName,
                    (int)(cartInfo.MapperInformation.MapperTypeNumber & ~Mappers.MapperTypeNumber.Unsupported));
                return 1;
            }

            Application.EnableVisualStyles();
            MainForm.StartCart = cartInfo;
            using (NesMachineManager<MainForm> manager = new NesMachineManager<MainForm>())
            {
                manager.Start();
                manager.Run();
            }

            return 0;
        }
    }

    /// <summary>
    /// The main window: once it is shown, it creates the machine, loads the cartridge the program was
    /// started with and starts it.
    /// </summary>
    public class MainForm : HostForm
    {
        internal static CartridgeFileInfo StartCart;

        public MainForm()
        {
            ClientSize = new System.Drawing.Size(512, 480);
        }

        /// <summary>
        /// The renderer reads the window's place on the screen when its device is created, so the
        /// machine is created once the window is shown and placed, not when it loads.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Text = StartCart.FileName;

            NesMachineHost host = NesHost.CreateMachine(NesConfigurationManager.Default, this, MachineHostFlags.Default);
            host.LoadCartridge(StartCart);
            host.Start();
        }
    }
}
