/*
 * Tests cartridge files end to end: DumpManager scanning a folder and converting a dump, and a
 * CartridgeSlot writing pattern table bitmaps. Each cartridge is built with TestCarts.Write from
 * raw program bytes, graphics bytes and a mapper number. As the asserts show, 0x4000 program bytes
 * make one bank and 0x2000 graphics bytes make one bank, so the expected bank counts follow from
 * the array sizes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Config;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class CartridgeFileTests
    {
        [Fact]
        public void A_folder_scan_returns_the_cartridges_and_calls_the_handler_for_each()
        {
            string folder = TestCarts.TempFolder();
            // The first cartridge is mapper 0 with one program and one graphics bank; the second
            // is mapper 2 with two program banks and no graphics. The text file must be passed
            // over by the scan.
            File.Copy(TestCarts.Write(new byte[0x4000], new byte[0x2000], 0), Path.Combine(folder, "one.nes"));
            File.Copy(TestCarts.Write(new byte[0x8000], new byte[0], 2), Path.Combine(folder, "two.nes"));
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "no cartridge here");
            List<string> found = new List<string>();

            CartridgeFileInfoCollection carts = DumpManager.ScanDirectory(folder, delegate(CartridgeFileInfo info) { found.Add(info.FileName); });

            Assert.Equal(2, carts.Count);
            // Sorted, because the order in which the handler is called is not part of the
            // assertion.
            found.Sort();
            Assert.Equal(new[] { "one.nes", "two.nes" }, found);
        }

        [Fact]
        public void A_converted_cartridge_reads_back_with_the_same_header_and_banks()
        {
            byte[] program = new byte[0x8000];
            byte[] graphics = new byte[0x4000];
            // Distinct byte patterns (i*7 and i*3, truncated to a byte) make any bank copied to
            // the wrong place show up in the final comparison.
            for (int i = 0; i < program.Length; i++)
                program[i] = (byte)(i * 7);
            for (int i = 0; i < graphics.Length; i++)
                graphics[i] = (byte)(i * 3);
            string source = TestCarts.Write(program, graphics, 3);
            byte[] image = File.ReadAllBytes(source);
            // In 0x33, the high nibble keeps the mapper's low bits at 3, and bits 0 and 1 set the
            // flags the comment names.
            image[6] = 0x33;                            // vertical, battery
            image[9] = 0x01;                            // PAL
            File.WriteAllBytes(source, image);
            string copy = Path.Combine(TestCarts.TempFolder(), "copy.nes");

            DumpManager.Convert(DumpManager.LoadCart(source), new iNesCartDumpReader(), copy);
            // An exclusive open throws IOException if any handle to the source is still open,
            // which fails the test.
            using (File.Open(source, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }   // loading let go of the file
            // TempFolder must give a new folder on each call, or File.Copy would throw because
            // copy.nes already exists.
            string second = Path.Combine(TestCarts.TempFolder(), "copy.nes");
            File.Copy(copy, second);
            // The copy stays open for reading during the compare, and OpenRead shares read access
            // only, so the compare must open both files read-only.
            using (File.OpenRead(copy))
                Assert.True(CartDumpReaderWriter.FileBinaryCompare(copy, second));   // read-only opens

            CartridgeFileInfo info = TestCarts.Info(copy);
            Assert.Equal(2, info.PrgRomBankCount);
            Assert.Equal(2, info.ChrRomBankCount);
            Assert.Equal(Mappers.MapperTypeNumber.CNROM, info.MapperInformation.MapperTypeNumber);
            Assert.True(info.UseVerticalMirroring && info.HasBatteryPackRam && info.IsPal);
            Assert.False(info.HasTrainer);
            // Skip(16) passes over the 16-byte header, so the banks after it must match byte for
            // byte.
            Assert.Equal(File.ReadAllBytes(source).Skip(16), File.ReadAllBytes(copy).Skip(16));
        }

        [Fact]
        public void Pattern_table_images_are_bitmaps_of_the_tiles()
        {
            string path = TestCarts.Write(TestCarts.ProgramBank(new byte[0], 0xC000), MachineTests.PictureGraphics(), 0);
            // The file is renamed to its own name plus its folder's name, and the bitmaps are
            // looked up by that name with .0.bmp and .1.bmp.
            string name = Path.GetFileNameWithoutExtension(path) + "-" + Path.GetFileName(Path.GetDirectoryName(path));
            string cart = Path.Combine(Path.GetDirectoryName(path), name + ".nes");
            File.Move(path, cart);
            CartridgeSlot slot = new CartridgeSlot();
            slot.LoadCart(TestCarts.Info(cart));
            slot.Init();
            Assert.False(slot.CurrentMapper.GameCart.IsOpen);   // closed once its banks are read

            slot.CurrentMapper.WritePatternImages();

            string folder = NesConfigurationManager.Profiles.PatternTableImageOutputPath;
            using (Bitmap first = new Bitmap(Path.Combine(folder, name + ".0.bmp")))
            {
                // 128 pixels is 16 tiles of 8 pixels across: pixel (3,3) falls in tile 0 and pixel
                // (11,3) in tile 1.
                Assert.Equal(128, first.Width);
                Assert.Equal(Color.Black.ToArgb(), first.GetPixel(3, 3).ToArgb());      // tile 0 is empty
                Assert.NotEqual(Color.Black.ToArgb(), first.GetPixel(11, 3).ToArgb());  // tile 1 is filled
            }
            // The 8 KB graphics bank holds two 4 KB pattern tables, so a second image is expected.
            Assert.True(File.Exists(Path.Combine(folder, name + ".1.bmp")));
        }
    }
}
