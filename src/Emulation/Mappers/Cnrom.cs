namespace Drarevan.Emulation.Mappers
{
	using Drarevan.Emulation.Cartridge;

	/// <summary>
	/// For this mapper, a write to program ROM selects the 8 KB graphics bank through the value
	/// written.
	/// </summary>
	public class Cnrom : Mapper
	{
		public Cnrom()
			: base("CNROM", "CNROM", MapperTypeNumber.CNROM)
		{ }

		internal override bool OnBankWrite(RomBankType romBank, ushort address, byte romByte)
		{
			if ((romBank & RomBankType.ProgramRom) == RomBankType.ProgramRom)
			{
				// Bank n, modulo the bank count, is the 4 KB halves 2n and 2n + 1.
				int bank = romByte % CartInfo.ChrRomBankCount;
				SwapBank(RomBankType.VideoRom, bank * 2);
				SwapBank(RomBankType.VideoRomTwo, (bank * 2) + 1);
				return true;
			}
                    
			return false;
		}           
	}
}
