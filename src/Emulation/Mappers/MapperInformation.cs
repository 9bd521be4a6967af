using System;

namespace Drarevan.Emulation.Mappers
{
    /// <summary>
    /// The iNES mapper numbers; Unsupported is set on top of a number that has no mapper.
    /// </summary>
    public enum MapperTypeNumber
    {
        None = 0,
        UNROM = 2,
        CNROM = 3,
        Unsupported = 0x100
    }

    /// <summary>
    /// Names a mapper and the type that implements it.
    /// </summary>
    [Serializable]
    public class MapperInformation
    {
        private readonly string _MapperName;
        private readonly string _MapperDescription;
        private readonly Type _MapperType;
        private readonly MapperTypeNumber _MapperTypeNumber;

        public MapperInformation(string name, string description, Type mapperType, MapperTypeNumber mapperTypeNumber)
        {
            _MapperName = name;
            _MapperDescription = description;
            _MapperType = mapperType;
            _MapperTypeNumber = mapperTypeNumber;
        }

        public string MapperName
        {
            get { return _MapperName; }
        }

        public string MapperDescription
        {
            get { return _MapperDescription; }
        }

        public Type MapperType
        {
            get { return _MapperType; }
        }

        public MapperTypeNumber MapperTypeNumber
        {
            get { return _MapperTypeNumber; }
        }

        /// <summary>
        /// True when no type implements the mapper.
        /// </summary>
        public bool IsEmpty
        {
            get { return _MapperType == null; }
        }

        public bool IsUnsupported
        {
            get { return (_MapperTypeNumber & MapperTypeNumber.Unsupported) == MapperTypeNumber.Unsupported; }
        }
    }
}
