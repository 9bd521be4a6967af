/*
 * Declares MapperSwapException, which adds only a default constructor, and an MMC1Mapper class
 * that has only an empty constructor.
 */
using System;

namespace Drarevan.Emulation.Mappers
{
    public class MapperSwapException : Exception
    {
        public MapperSwapException()
            : base()
        {
        }
    }
}

namespace Drarevan.Emulation.Mappers
{ 
    class MMC1Mapper
    {
        #region Initialization
        public MMC1Mapper()
        {
        }
        #endregion


    }
}
