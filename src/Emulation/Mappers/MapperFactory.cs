/*
 * Maps mapper numbers to MapperInformation records and builds mapper objects from those records.
 * The static constructor fills a dictionary with three registered mappers. GetMapperInfo returns
 * the registered record or, for any other number, a new record flagged Unsupported with no mapper
 * type. CreateMapper refuses such records before creating an instance by reflection.
 */
using System;
using System.Collections.Generic;
using Drarevan.Emulation.Cartridge;

namespace Drarevan.Emulation.Mappers
{
    public static class MapperFactory
    {
        private static Dictionary<MapperTypeNumber, MapperInformation> _Mappers;

        static MapperFactory()
        {
            _Mappers = new Dictionary<MapperTypeNumber, MapperInformation>(20);

            Init();
        }

        #region Methods
        #region CreateMapper
        /// <summary>
        /// Must run only once: the static constructor already calls it, and Dictionary.Add throws
        /// an ArgumentException for a key that is already present.
        /// </summary>
        public static void Init()
        {
            _Mappers.Add(MapperTypeNumber.None, new MapperInformation("None", "No Mapper", typeof(DefaultMapper), MapperTypeNumber.None));
            _Mappers.Add(MapperTypeNumber.UNROM, new MapperInformation("UNROM", "UNROM", typeof(UnromMapper), MapperTypeNumber.UNROM));
            _Mappers.Add(MapperTypeNumber.CNROM, new MapperInformation("CNROM", "CNROM", typeof(Cnrom), MapperTypeNumber.CNROM));
        }

        /// <summary>
        /// Creates a new Mapper object depending on the type in the cart.
        /// </summary>
        /// <param name="fileInfo">Cart file to read the mapper type from.</param>
        /// <returns>The new created mapper instance.</returns>
        public static Mapper CreateMapper(CartridgeFileInfo fileInfo)
        {
            return CreateMapper(fileInfo.MapperInformation);
        }


        public static Mapper CreateMapper(MapperInformation mapperInfo)
        {
            if(mapperInfo.IsEmpty || mapperInfo.IsUnsupported)
                throw new UnknownMapperException();

            // The MapperType needs a public parameterless constructor, and the as cast gives null
            // if the type is not a Mapper.
            return Activator.CreateInstance(mapperInfo.MapperType) as Mapper;
        }
        #endregion

        #region GetMapperInfo
        internal static MapperInformation GetMapperInfo(MapperTypeNumber mapperType)
        {
            MapperInformation result;
            
            if(!_Mappers.TryGetValue(mapperType, out result))
            {
                string name;

                // Numbers the enum does not define get the name "Unknown", while defined but
                // unregistered numbers keep their enum name.
                if(Enum.IsDefined(typeof(MapperTypeNumber), mapperType))
                    name = mapperType.ToString();
                else
                    name = "Unknown";

                return new MapperInformation(name, "Unsupported Mapper", null, mapperType | MapperTypeNumber.Unsupported);
            }
            else
                return result;
        }
        #endregion
        #endregion
    }
}
