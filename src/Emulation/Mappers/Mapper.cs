/*
 * Base for cartridge mappers: Init runs OnInit, which copies the cart's program and graphics ROM
 * into memory streams and builds two program banks and two pattern tables over them.
 * CreateMemoryStream records where each bank starts in those streams, and SwapBank later points a
 * bank at one of those recorded offsets by index. Subclasses react to ROM writes through
 * OnBankWrite, as Cnrom does. The cart and its info are kept only after the banks are built.
 */
namespace Drarevan.Emulation.Mappers
{
    using System;
    using System.Drawing.Imaging;
    using System.IO;

    using Drarevan.Emulation.Cartridge;
    using Drarevan.Emulation.Config;
    using Drarevan.Emulation.Memory;
    using Drarevan.Emulation.PPU;

    public abstract class Mapper
    {
        private readonly MapperInformation _MapperInformation;
        private Cart _Cart;
        private CartridgeFileInfo _CartFileInfo;

        /// <summary>
        /// Start of each 4 KB graphics half in the graphics memory stream, filled by
        /// CreateMemoryStream.
        /// </summary>
        private int[] _VideoRomOffsets;
        /// <summary>
        /// Start of each 16 KB program bank in the program memory stream, filled by
        /// CreateMemoryStream.
        /// </summary>
        private int[] _ProgramRomOffsets;

        protected MapperMemoryBank _ProgramRomOne;
        protected MapperMemoryBank _ProgramRomTwo;

        protected PatternTable _VideoRomOne;
        protected PatternTable _VideoRomTwo;

        internal abstract bool OnBankWrite(RomBankType romBankType, ushort address, byte romByte);

        public void WritePatternImages()
        {
            WritePatternImages(_VideoRomOne);

            // When both slots reference the same table, it is written only once.
            if (_VideoRomOne != _VideoRomTwo)
            {
                WritePatternImages(_VideoRomTwo);
            }
        }

        public void WritePatternImages(PatternTable table)
        {
            var image = table.CreateImage();
            // The name is the output path, the cart file name without extension, and the table
            // offset in 4 KB units; a table at 0x1000 gives "name.1.bmp".
            var path = NesConfigurationManager.Profiles.PatternTableImageOutputPath +
                       Path.GetFileNameWithoutExtension(_Cart.FileInfo.FileName) + "." + table.InternalOffset / 4096 + ".bmp";
            // An image that already exists is left as it is.
            if (!File.Exists(path))
                image.Save(path, ImageFormat.Bmp);
            image.Dispose();
        }

        protected Mapper(string mapperName, string mapperDescription, MapperTypeNumber mapperTypeNumber)
        {
            _MapperInformation = new MapperInformation(mapperName, mapperDescription, GetType(), mapperTypeNumber);
        }

        public Cart GameCart
        {
            get { return _Cart; }
        }

        public CartridgeFileInfo CartInfo
        {
            get { return _CartFileInfo; }
        }

        public MemoryBankStream PrgRomBankOne
        {
            get { return _ProgramRomOne; }
        }

        public MemoryBankStream PrgRomBankTwo
        {
            get { return _ProgramRomTwo; }
        }

        public MemoryBankStream ChrRomOne
        {
            get { return _VideoRomOne; }
        }

        public MemoryBankStream ChrRomTwo
        {
            get { return _VideoRomTwo; }
        }

        /// <summary>
        /// Gets the MapperInfo.
        /// </summary>
        public virtual MapperInformation MapperInfo
        {
            get { return _MapperInformation; }
        }

        /// <summary>
        /// Gets the MapperName.
        /// </summary>
        public string MapperName
        {
            get { return _MapperInformation.MapperName; }
        }

        /// <summary>
        /// Gets the MapperDescription.
        /// </summary>
        public string MapperDescription
        {
            get { return _MapperInformation.MapperDescription; }
        }

        public MapperTypeNumber MapperTypeNumber
        {
            get { return _MapperInformation.MapperTypeNumber; }
        }

        public void Init(Cart cart)
        {
            if (cart == null)
                throw new NullReferenceException("The cartridge cannot be null !");

            // GameCart and CartInfo are set only after this, so during OnInit they still hold
            // their earlier values, null on a first Init.
            OnInit(cart);

            // An override that leaves any of the four banks unset makes Init fail here.
            if (_ProgramRomOne == null || _ProgramRomTwo == null || _VideoRomOne == null || _VideoRomTwo == null)
                throw new MapperInitializationException();

            _Cart = cart;
            _CartFileInfo = cart.FileInfo;
        }

        public virtual void OnInit(Cart cart)
        {
            var cartFileInfo = cart.FileInfo;

            // The stream is needed only for copying; it is closed again right after both copies.
            if (!cart.IsOpen)
                cart.OpenCart();

            var stream = cart.CartridgeStream;
            var prgRomStream = CreateMemoryStream(RomBankType.ProgramRom, stream, cartFileInfo);
            var chrRomStream = CreateMemoryStream(RomBankType.VideoRom, stream, cartFileInfo);

            cart.CloseCart();

            var prgRomBanks = cartFileInfo.PrgRomBankCount;
            if (prgRomBanks == 1)
            {
                _ProgramRomOne = new MapperMemoryBank(this, prgRomStream, RomBankType.SBRom | RomBankType.ProgramRom);
                // With one 16 KB program bank, both slots reference the same bank object, so the
                // two halves mirror each other.
                _ProgramRomTwo = _ProgramRomOne; //SBROM
            }
            else if (prgRomBanks > 1)
            {
                _ProgramRomOne = new MapperMemoryBank(this, prgRomStream, RomBankType.ProgramRom);
                // The second slot begins at 0x4000, the second 16 KB bank in the copied program
                // data.
                _ProgramRomTwo = new MapperMemoryBank(this, prgRomStream, RomBankType.ProgramRomTwo, 0x4000);
            }
            else
                throw new InvalidCartridgeHeaderException("PrgRomBankCount", prgRomBanks, "The bank count must be greater than zero !");

            var chrRomBanks = cartFileInfo.ChrRomBankCount;

            if (chrRomBanks > 0)
            {
                // The two pattern tables cover the 0x0 and 0x1000 halves of the first 8 KB
                // graphics bank.
                _VideoRomOne = new PatternTable(this, chrRomStream, 0x0, false);
                _VideoRomTwo = new PatternTable(this, chrRomStream, 0x1000, true);
            }
            else
            {
                _VideoRomOne = new PatternTable(this, chrRomStream, 0x0, false);
                _VideoRomTwo = new PatternTable(this, chrRomStream, 0x1000, true);
            }
        }

        protected void SwapBank(RomBankType romBank, int index)
        {
            // Other flags, such as SBRom, are stripped so a combined value still matches its base
            // case.
            romBank &= (RomBankType.ChrRomBank0 | RomBankType.ProgramRom | RomBankType.ProgramRomTwo | RomBankType.VideoRom);
            switch (romBank)
            {
                case RomBankType.ProgramRom:
                    _ProgramRomOne.InternalOffset = _ProgramRomOffsets[index];
                    break;

                case RomBankType.ProgramRomTwo:
                    _ProgramRomTwo.InternalOffset = _ProgramRomOffsets[index];
                    break;

                case RomBankType.VideoRom:
                    // For example, with two graphics banks the offsets are 0x0, 0x1000, 0x2000 and
                    // 0x3000, so index 3 moves this table to 0x3000.
                    _VideoRomOne.InternalOffset = _VideoRomOffsets[index];
                    break;

                case RomBankType.VideoRomTwo:
                    _VideoRomTwo.InternalOffset = _VideoRomOffsets[index];
                    break;

                default:
                    throw new MapperSwapException();
            }
        }

        private MemoryStream CreateMemoryStream(RomBankType romBank, Stream stream, CartridgeFileInfo cartFileInfo)
        {
            var romOffset = 0;
            // Only the ProgramRom and VideoRom bits choose which ROM is copied; a value with
            // neither ends in the exception below.
            romBank &= (RomBankType.ProgramRom | RomBankType.VideoRom);

            if (romBank == RomBankType.ProgramRom)
            {
                var prgRom = new byte[0x4000];
                var prgRomStream = new MemoryStream(cartFileInfo.TotalProgramRomByteSize);
                var prgOffsets = cartFileInfo.PrgRomBankOffsets;
                _ProgramRomOffsets = new int[prgOffsets.Length];

                // Each 16 KB bank is read from its file offset and appended, so bank i lands at i
                // * 0x4000 and that start is recorded.
                for (var i = 0; i < prgOffsets.Length; ++i)
                {
                    stream.Seek(prgOffsets[i], SeekOrigin.Begin);
                    stream.Read(prgRom, 0, 0x4000);
                    prgRomStream.Write(prgRom, 0, 0x4000);

                    _ProgramRomOffsets[i] = romOffset;
                    romOffset += 0x4000;
                }

                return prgRomStream;
            }
            if (romBank == RomBankType.VideoRom)
            {
                // With no graphics ROM, a single offset of 0 and an empty stream with an 8 KB
                // capacity stand in.
                if (cartFileInfo.ChrRomBankCount < 1)
                {
                    _VideoRomOffsets = new[] { 0x000 };
                    return new MemoryStream(0x2000);
                }
                else
                {
                    var chrMapperIndex = 0;
                    var chrRomBank = new byte[0x2000];
                    var chrRomStream = new MemoryStream(cartFileInfo.TotalVideoRomByteSize);
                    var chrOffsets = cartFileInfo.ChrRomBankOffsets;
                    _VideoRomOffsets = new int[chrOffsets.Length * 2];

                    // Each 8 KB bank is appended whole but recorded as two 4 KB halves, so bank i
                    // yields offsets i * 0x2000 and i * 0x2000 + 0x1000.
                    for (var i = 0; i < chrOffsets.Length; ++i)
                    {
                        stream.Seek(chrOffsets[i], SeekOrigin.Begin);
                        stream.Read(chrRomBank, 0, 0x2000);
                        chrRomStream.Write(chrRomBank, 0, 0x2000);

                        _VideoRomOffsets[chrMapperIndex] = romOffset;
                        romOffset += 0x1000;
                        _VideoRomOffsets[chrMapperIndex + 1] = romOffset;
                        romOffset += 0x1000;

                        chrMapperIndex += 2;
                    }

                    return chrRomStream;
                }
            }

            throw new MapperInitializationException();
        }
    }
}
