/*
 * GetInstructionData returns OpCode.Empty for every opcode and does not read the opcode table
 * field.
 */
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Processor
{
    public static class InstructionInterpreter
    {
        private static OpCode[] _OpCodeData;

        internal static OpCode GetInstructionData(OpCodes opCode)
        {
            return OpCode.Empty;
        }
    }
}
