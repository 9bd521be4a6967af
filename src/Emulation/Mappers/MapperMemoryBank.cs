/*
 * Wraps a memory bank stream so that a mapper sees every write before it reaches the bank. Each
 * write goes first to the mapper's OnBankWrite with the bank type, the address and the byte. If
 * the mapper returns true, the write stops there; otherwise it is stored in the stream. The file
 * also declares a parameterless exception for mapper setup failures.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Security;
using System.Security.AccessControl;

using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.Mappers;

namespace Drarevan.Emulation.Mappers
{
    public class MapperMemoryBank : Drarevan.Emulation.Memory.MemoryBankStream
    {
        private readonly Mapper _Mapper;
        private readonly Cartridge.RomBankType _BankType;

        internal MapperMemoryBank( Mapper mapper, System.IO.MemoryStream stream, Cartridge.RomBankType bank )
            : this(mapper, stream, bank, 0 )
        {
        }

        /// <summary>
        /// The bank type's name becomes the stream's name, and the type is kept so each write can
        /// report which bank it hit.
        /// </summary>
        internal MapperMemoryBank( Mapper mapper, System.IO.MemoryStream stream, Cartridge.RomBankType bank, int offset )
            : base( stream, bank.ToString(), offset )
        {
            _Mapper = mapper;
            _BankType = bank;
        }

        public override void Write(int address, byte romByte)
        {
            // The address is cut to 16 bits before the mapper sees it, so 0x18000 arrives as
            // 0x8000. A true return means the mapper has handled the byte and the stream stays
            // unchanged.
            if( _Mapper.OnBankWrite( this._BankType, (ushort)address, romByte ) == true )
                return;

            base.Write( address, romByte );
        }
    }

    public class MapperInitializationException : Exception
    {
        public MapperInitializationException()
            : base()
        {
        }
    }

}
