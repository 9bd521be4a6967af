using System;
using System.Text;
using System.IO;
using Drarevan.Emulation.Mappers;

namespace Drarevan.Emulation.Cartridge
{
    public class iNesCartDumpReader : CartDumpReaderWriter
    {
        private const int _RomStartOffsetWithoutTrainer = 16;

        public const int RomHeader = 462;

        public iNesCartDumpReader() : base("iNes")
        {
        }

        public override bool TryGetInfo(FileStream stream, out CartridgeFileInfo cartInfo)
        {
            byte[] bytes = new byte[20];

            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(bytes, 0, bytes.Length);

            // The signature mixes the first three bytes with shifts of 0, 1 and 2, so it must
            // equal RomHeader for the file to be accepted.
            int signature = (bytes[0] | bytes[1] << 1 | bytes[2] << 2);

            if(signature != RomHeader)
            {
                cartInfo = null;
                return false;
            }

            int programSize = bytes[4];
            int characterSize = bytes[5];
            RomFlags flags = (RomFlags)(bytes[6] & 0x0F);
            // The mapper number takes its low nibble from the high nibble of byte 6 and its high
            // nibble from the high nibble of byte 7. For example, 0x10 and 0x20 give mapper 0x21.
            MapperTypeNumber mapperType = (MapperTypeNumber)(((bytes[6] & 0xF0) >> 4) | (bytes[7] & 0xF0));
            // A zero in byte 8 is treated as 1.
            int tableType = bytes[8] == 0 ? 1 : bytes[8];

            // Bit 0 of byte 9 is carried into the flags as IsRomPal, above the four bits taken
            // from byte 6.
            flags = (RomFlags)((byte)flags | ((bytes[9] & 0x01) == 1 ? (int)RomFlags.IsRomPal : 0));

            // When the trainer flag is set, a 512-byte block sits before the program data, so it
            // starts at 528 instead of 16.
            int startIndex = (flags & RomFlags.TrainerOption) == RomFlags.TrainerOption ? _RomStartOffsetWithoutTrainer + 512 : _RomStartOffsetWithoutTrainer;

            FileInfo file = new FileInfo(stream.Name);

            // Character data begins after programSize units of 16384 bytes. For example, 2 units
            // with no trainer gives 16 + 32768 = 32784.
            cartInfo = new CartridgeFileInfo(stream.Name, "iNes", Guid.Empty, (int)file.Length, MapperFactory.GetMapperInfo(mapperType), programSize, characterSize, tableType, flags, startIndex, startIndex + programSize * 16384, 8192, 16384);

            return true;
        }

        public override Cart Load(FileStream stream)
        {
            CartridgeFileInfo cartInfo;

            if(!TryGetInfo(stream, out cartInfo))
                throw new Exception();

            return new Cart(cartInfo);
        }


        /// <summary>
        /// Writes the header, then the trainer when there is one, the program banks and the
        /// graphics banks, read from the cart's file.
        /// </summary>
        protected override void OnWrite(Cart cart, Stream stream)
        {
            CartridgeFileInfo fileInfo = cart.FileInfo;
            WriteHeader(fileInfo, stream);

            using(FileStream source = new FileStream(fileInfo.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if(fileInfo.HasTrainer)
                    CopyBlock(source, _RomStartOffsetWithoutTrainer, 512, stream);

                for(int i = 0; i < fileInfo.PrgRomBankCount; i++)
                    CopyBlock(source, fileInfo.GetOffset(RomBankType.ProgramRom, i), 0x4000, stream);

                for(int i = 0; i < fileInfo.ChrRomBankCount; i++)
                    CopyBlock(source, fileInfo.GetOffset(RomBankType.VideoRom, i), 0x2000, stream);
            }
        }

        /// <summary>
        /// The signature "NES" and 0x1A, the bank counts, the flags with the mapper's low nibble in
        /// byte 6, the mapper's high nibble in byte 7, the RAM bank count and the PAL bit in byte 9.
        /// </summary>
        protected void WriteHeader(CartridgeFileInfo fileInfo, Stream stream)
        {
            int mapper = (int)(fileInfo.MapperInformation.MapperTypeNumber & ~MapperTypeNumber.Unsupported);
            int flags = (fileInfo.UseVerticalMirroring ? (int)RomFlags.MirrorOption : 0) |
                (fileInfo.HasBatteryPackRam ? (int)RomFlags.BatteryPackRam : 0) |
                (fileInfo.HasTrainer ? (int)RomFlags.TrainerOption : 0) |
                (fileInfo.UseFourScreenMirroring ? (int)RomFlags.FourScreenOption : 0);

            byte[] block = new byte[16];
            Encoding.ASCII.GetBytes("NES", 0, 3, block, 0);
            block[3] = 0x1A;
            block[4] = (byte)fileInfo.PrgRomBankCount;
            block[5] = (byte)fileInfo.ChrRomBankCount;
            block[6] = (byte)(flags | ((mapper & 0x0F) << 4));
            block[7] = (byte)(mapper & 0xF0);
            block[8] = (byte)fileInfo.RamBankCount;
            block[9] = (byte)(fileInfo.IsPal ? 1 : 0);

            stream.Write(block, 0, _RomStartOffsetWithoutTrainer);
        }

        private static void CopyBlock(Stream source, int offset, int count, Stream destination)
        {
            byte[] block = new byte[count];
            source.Seek(offset, SeekOrigin.Begin);
            source.Read(block, 0, count);
            destination.Write(block, 0, count);
        }
    }
}
