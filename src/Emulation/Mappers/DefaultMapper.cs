namespace Drarevan.Emulation.Mappers
{
    using Drarevan.Emulation.Cartridge;

    /// <summary>
    /// Mapper 0 has no registers: program ROM ignores writes and graphics memory keeps them.
    /// </summary>
    public class DefaultMapper : Mapper
    {
        public DefaultMapper()
            : base("None", "No Mapper", MapperTypeNumber.None)
        { }

        internal override bool OnBankWrite(RomBankType romBank, ushort address, byte romByte)
        {
            return (romBank & RomBankType.ProgramRom) == RomBankType.ProgramRom;
        }
    }
}
