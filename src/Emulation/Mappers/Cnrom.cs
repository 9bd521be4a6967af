namespace Drarevan.Emulation.Mappers
{
	using Drarevan.Emulation.Cartridge;

	/// <summary>
	/// For this mapper, a write to program ROM selects the graphics bank through the value written.
	/// </summary>
	public class Cnrom : Mapper
	{
		public Cnrom()
			: base("CNROM", "CNROM", MapperTypeNumber.CNROM)
		{ }

		internal override bool OnBankWrite(RomBankType romBank, ushort address, byte romByte)
		{
			if (romBank == RomBankType.ProgramRom)
			{
				// The byte written is used directly as the graphics bank index.
				SwapBank(RomBankType.VideoRom, romByte);
				return true;
			}
                    
			return false;
		}           
	}
}
