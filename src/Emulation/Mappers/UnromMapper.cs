namespace Drarevan.Emulation.Mappers
{
    using Drarevan.Emulation.Cartridge;

    /// <summary>
    /// Mapper 2: a write to program ROM selects the 16 KB bank at 0x8000, and the last bank stays
    /// at 0xC000.
    /// </summary>
    public class UnromMapper : Mapper
    {
        public UnromMapper()
            : base("UNROM", "UNROM", MapperTypeNumber.UNROM)
        { }

        public override void OnInit(Cart cart)
        {
            base.OnInit(cart);
            SwapBank(RomBankType.ProgramRomTwo, cart.FileInfo.PrgRomBankCount - 1);
        }

        internal override bool OnBankWrite(RomBankType romBank, ushort address, byte romByte)
        {
            if ((romBank & RomBankType.ProgramRom) == RomBankType.ProgramRom)
            {
                SwapBank(RomBankType.ProgramRom, romByte % CartInfo.PrgRomBankCount);
                return true;
            }

            return false;
        }
    }
}
