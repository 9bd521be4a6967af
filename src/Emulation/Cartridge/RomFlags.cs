using System;

namespace Drarevan.Emulation.Cartridge
{
    /// <summary>
    /// The low nibble of header byte 6, with bit 0 of byte 9 carried in as 0x20.
    /// </summary>
    [Flags]
    public enum RomFlags : byte
    {
        None = 0x00,
        MirrorOption = 0x01,
        BatteryPackRam = 0x02,
        TrainerOption = 0x04,
        FourScreenOption = 0x08,
        VSCart = 0x10,
        IsRomPal = 0x20
    }

    /// <summary>
    /// The kind of a bank window. The second windows carry the 0x04 bit on top of their kind, so
    /// masking with RomMask still tells program ROM from video ROM.
    /// </summary>
    [Flags]
    public enum RomBankType
    {
        ProgramRom = 0x01,
        VideoRom = 0x02,
        RomMask = ProgramRom | VideoRom,
        ProgramRomTwo = 0x04 | ProgramRom,
        VideoRomTwo = 0x04 | VideoRom,
        ChrRomBank0 = 0x08,
        SBRom = 0x10
    }

    public class CartNotInsertedException : Exception
    {
        public CartNotInsertedException()
            : base("No cartridge is inserted !")
        {
        }
    }

    public class UnsupportedCartridgeFormatException : Exception
    {
        public UnsupportedCartridgeFormatException(string fileName)
            : base(string.Format("The file {0} is not a supported cartridge format !", fileName))
        {
        }
    }

    public class InvalidCartridgeHeaderException : Exception
    {
        public InvalidCartridgeHeaderException(string field, object value, string message)
            : base(string.Format("{0} = {1} : {2}", field, value, message))
        {
        }
    }

    /// <summary>
    /// Called for each cartridge a scan finds.
    /// </summary>
    public delegate void CartFoundHandler(CartridgeFileInfo cartInfo);

    public class CartridgeFileInfoCollection : System.Collections.Generic.List<CartridgeFileInfo>
    {
        public CartridgeFileInfoCollection(int capacity)
            : base(capacity)
        {
        }
    }
}
