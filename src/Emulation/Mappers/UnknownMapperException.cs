/*
 * An exception type that carries no message or data of its own.
 */
using System;

namespace Drarevan.Emulation.Mappers
{
    public class UnknownMapperException : Exception
    {
        public UnknownMapperException()
        {
        }
    }
}
