/*
 * Holds the metadata read from a cartridge image: file path, format name, hash, RAM bank count,
 * flag bits, mapper information and the file offset of each program and video ROM bank. The first
 * constructor takes ready-made offset arrays. The second builds evenly spaced offsets with
 * CreateSequentialOffsets and passes them to the first, which checks its inputs and stores them.
 * The flag properties test single bits of the stored RomFlags. GetOffset turns a bank type and
 * number into a file offset, and the offset properties hand out copies so callers cannot change
 * the stored tables.
 */
using System;
using System.Text;
using System.IO;
using Drarevan.Emulation.Mappers;

namespace Drarevan.Emulation.Cartridge
{
    [Serializable]
    public class CartridgeFileInfo
    {
        #region Internal Constructors

        /// <summary>
        /// Throws ArgumentException on a null or empty file or format name, or on a null or empty
        /// program bank array. The program array is stored as given, so its length fixes
        /// PrgRomBankCount.
        /// </summary>
        internal CartridgeFileInfo(string fileName, string formatName, Guid fileHash, int fileSize, int[] prgRoms, int[] chrRoms, 
            int ramBankCount, RomFlags romFlags, MapperInformation mapperInfo)
        {
            if(string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException( "The file name is invalid !", "fileName");
            }

            if(string.IsNullOrEmpty(formatName))
            {
                throw new ArgumentException("The format Name is invalid !" , "formatName");
            }

            if( prgRoms == null || prgRoms.Length < 1)
            {
                throw new ArgumentException( "There must be at least one program rom !", "prgRoms" );
            }

            _FileName = fileName;
            _FormatName = formatName;
            _FileHash = fileHash;

            _RamBankCount = ramBankCount;
            _RomFlags = romFlags;

            _PrgRomBankOffsets = prgRoms;
            // A null video array becomes an empty one, so ChrRomBankCount reads 0 and GetOffset
            // rejects every video bank number instead of hitting null.
            _ChrRomBankOffsets = chrRoms == null ? new int[0] : chrRoms;

            _MapperInfo = mapperInfo;
        }

        /// <summary>
        /// Both offset tables are computed before the body runs. For example, a program start of
        /// 16, a bank size of 16384 and 2 banks give {16, 16400}.
        /// </summary>
        internal CartridgeFileInfo(string fileName, string formatName, Guid hash, int fileSize,
            MapperInformation mapperInfo, int prgRomBankCount, int chrBankCount, int ramBankCount,
            RomFlags flags, int prgRomStartOffset, int chrStartOffset, int chrBankSize, int prgBankSize)
            : this(fileName, formatName, hash, fileSize, CreateSequentialOffsets(prgRomStartOffset, prgBankSize, prgRomBankCount),
            CreateSequentialOffsets(chrStartOffset, chrBankSize, chrBankCount), ramBankCount, flags, mapperInfo)
        {
            if(fileName == null)
			{
                throw new ArgumentNullException("fileName", "The filename cannot be null !");
            }

        }
        #endregion
        #region --- Properties. ---

        public int RamBankCount
        {
            get { return _RamBankCount; }
        }

        public int PrgRomBankCount
        {
            get { return this._PrgRomBankOffsets.Length; }
        }

        public int ChrRomBankCount
        {
            get { return this._ChrRomBankOffsets.Length; }
        }

        public Guid RomHash
        {
            get { return _FileHash; }
        }

        public string FormatName
        {
            get { return _FormatName; }
        }

        public bool UseVerticalMirroring
        {
            // The MirrorOption bit alone decides vertical mirroring; the four-screen bit is read
            // separately below.
            get { return ( _RomFlags & RomFlags.MirrorOption ) == RomFlags.MirrorOption; }
        }

        public bool UseFourScreenMirroring
        {
            get { return ( _RomFlags & RomFlags.FourScreenOption ) == RomFlags.FourScreenOption; }
        }

        public bool HasBatteryPackRam
        {
            get { return ( _RomFlags & RomFlags.BatteryPackRam ) == RomFlags.BatteryPackRam; }
        }

        public bool HasTrainer
        {
            get { return ( _RomFlags & RomFlags.TrainerOption ) == RomFlags.TrainerOption; }
        }

        public bool IsPal
        {
            get { return (_RomFlags & RomFlags.IsRomPal) == RomFlags.IsRomPal; }
        }

        public bool HasVSCart
        {
            get { return ( _RomFlags & RomFlags.VSCart ) == RomFlags.VSCart; }
        }


        public MapperInformation MapperInformation
        {
            get { return _MapperInfo; }
        }

        public string FileName
        {
            // Returns only the name part of the stored path.
            get { return Path.GetFileName( _FileName ); }
        }

        public string FilePath
        {
            get
            {
                // A relative path has no reliable directory, so only a rooted path yields one; any
                // other path gives an empty string.
                if( Path.IsPathRooted( _FileName ) )
                    return Path.GetDirectoryName( _FileName );

                return string.Empty;
            }
        }

        public string FullPath
        {
            get { return this._FileName; }
        }

        public bool RomExits
        {
            get
            {
                // Checks the disk on every read, so the result can change between calls.
                if( this._FileName == null )
                    return false;

                return File.Exists( _FileName );
            }
        }

        public int TotalProgramRomByteSize
        {
            // Counts 16 KiB per program bank, so 2 banks give 32768 bytes. The figure comes from
            // the bank count, not from the spacing of the offsets.
            get { return 1024 * 16 * this.PrgRomBankCount; }
        }

        public int TotalVideoRomByteSize
        {
            // Counts 8 KiB per video bank, so 1 bank gives 8192 bytes and no banks give 0.
            get { return 1024 * 8 * this.ChrRomBankCount; }
        }

        public Int32[] PrgRomBankOffsets
        {
            // Clone makes a new array of the same ints, so changing the result leaves this object
            // unchanged.
            get { return this._PrgRomBankOffsets.Clone() as Int32[]; }
        }

        public Int32[] ChrRomBankOffsets
        {
            get { return this._ChrRomBankOffsets.Clone() as Int32[]; }
        }

        #endregion 

        public virtual int GetOffset( RomBankType bankType, int bankNumber )
        {
            // Masking with RomMask drops any extra bits carried in the bank type, leaving only the
            // ROM kind to compare.
            bankType = bankType & RomBankType.RomMask;

            if( bankType == RomBankType.ProgramRom )
            {
                // Only the upper bound is checked here. A negative bank number fails at the array
                // access with IndexOutOfRangeException.
                if( bankNumber >= this._PrgRomBankOffsets.Length )
                    throw new ArgumentOutOfRangeException( "bankNumber", bankNumber, "The bank number is out of range !" );

                return this._PrgRomBankOffsets[ bankNumber ];
            }
            else if( bankType == RomBankType.VideoRom )
            {
                if( bankNumber >= this._ChrRomBankOffsets.Length )
                    throw new ArgumentOutOfRangeException( "bankNumber", bankNumber, "The bank number is out of range !" );

                return this._ChrRomBankOffsets[ bankNumber ];
            }

            // Reached for any masked type that is neither program nor video ROM.
            throw new ArgumentException( "Invalid bank type !", "bankType" );
        }

        /// <summary>
        /// Returns count offsets, each size bytes after the one before it. A start of 16, a size of
        /// 8192 and a count of 3 give {16, 8208, 16400}. A count of 0 gives an empty array, and a
        /// negative count makes the array allocation throw.
        /// </summary>
        public static int[] CreateSequentialOffsets( int startOffset, int size, int count )
        {
            int[] offsets = new int[ count ];
            for( int i = 0; i < offsets.Length; i++ )
            {
                offsets[ i ] = startOffset;
                startOffset += size;
            }

            return offsets;
        }


        #region Overrides of Object

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();

            // Shows the file name without its extension, followed by the hash, the PAL flag and
            // the RAM bank count, each ending in an explicit CRLF.
            strBuilder.AppendFormat( "File : {0}\r\n", Path.GetFileNameWithoutExtension( _FileName ) );
            strBuilder.AppendFormat( "Hash : {0}\r\n", _FileHash.ToString() );
            strBuilder.AppendLine( "---------------------------------" );

            strBuilder.AppendFormat( "Is Pal : {0}\r\n", IsPal.ToString() );
            strBuilder.AppendFormat( "Battery Ram Bank Count : {0}\r\n", _RamBankCount.ToString() );

            return strBuilder.ToString();

        }

        #endregion

        #region --- Instance Fields. ---
        private string _FileName;
        private string _FormatName;
        private Guid _FileHash;
        private int _FileSize;
        private int[] _PrgRomBankOffsets;
        private int[] _ChrRomBankOffsets;
        private int _RamBankCount;
        private RomFlags _RomFlags;
        private MapperInformation _MapperInfo;
        #endregion
    }
}
