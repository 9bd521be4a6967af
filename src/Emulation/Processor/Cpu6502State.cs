/*
 * An immutable snapshot of the processor registers: program counter, accumulator, X, Y, stack
 * pointer and status flags. Every field is readonly and set only by a constructor. The struct is
 * marked serializable, so a binary formatter copy such as SerializationHelper.Clone accepts it.
 */
using System;

namespace Drarevan.Emulation.Processor
{
    [Serializable]
    public struct Cpu6502State
    {
        private readonly ushort _RegisterProgramCounter;

        private readonly byte _RegisterAccumulator;
        private readonly byte _RegisterX;
        private readonly byte _RegisterY;

        private readonly byte _RegisterStackPointer;
        private readonly StatusRegisterFlags _RegisterStatus;


        /// <summary>
        /// Casts the raw status byte to StatusRegisterFlags and forwards it, so both constructors
        /// build the same state from the same values.
        /// </summary>
        public Cpu6502State(ushort programCount, byte regAcc, byte regX, byte regY, byte regSP, byte regStatus)
            : this(programCount, regAcc, regX, regY, regSP, (StatusRegisterFlags)regStatus)
        {
            
        }

        public Cpu6502State(ushort programCount, byte regAcc, byte regX, byte regY, byte regSP, StatusRegisterFlags regStatus)
        {
            _RegisterProgramCounter = programCount;
            _RegisterAccumulator = regAcc;
            _RegisterStackPointer = regSP;
            _RegisterStatus = regStatus;

            _RegisterX = regX;
            _RegisterY = regY;
        }

        public ushort RegisterProgramCounter
        {
            get { return _RegisterProgramCounter; }
        }

        public byte RegisterAccumulator
        {
            get { return _RegisterAccumulator; }
        }

        public byte RegisterX
        {
            get { return _RegisterX; }
        }

        public byte RegisterY
        {
            get { return _RegisterY; }
        }

        public byte RegisterStackPointer
        {
            get { return _RegisterStackPointer; }
        }

        public StatusRegisterFlags RegisterStatus
        {
            get { return _RegisterStatus; }
        }

        /// <summary>
        /// Integers print in decimal, which is string.Format's default; the status prints through
        /// the enum's own string form rather than as a number.
        /// </summary>
        public override string ToString()
        {
            return string.Format("PC : {0} RegAcc : {1} RegX : {2} RegY : {3} RegSp : {4} RegStatus : {5}",
                _RegisterProgramCounter,
                _RegisterAccumulator,
                _RegisterX,
                _RegisterY,
                _RegisterStackPointer,
                _RegisterStatus);
        }
    }
}
