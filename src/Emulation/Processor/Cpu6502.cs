using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Drarevan.Emulation.Processor
{
	public class Cpu6502  
	{
		private const int _StackOffset = 0x100;

		private const int _CarryValue = 0x01;

		private const int _CarrySubtractValue = 0xFE;

		private const int _SignedBit = 0x80;

		private byte[] _MainMemory;

		private byte _RegisterX;

		private byte _RegisterY;
		
		private StatusRegisterFlags _RegisterStatus = StatusRegisterFlags.Normal|StatusRegisterFlags.Reserved;
		
		private byte _RegisterAccumulator;
	
		private ushort _RegisterProgramCounter;
		
		private byte _RegisterStackPointer;

		private InterruptType _PendingInterrupt;

		private InterruptType _CurrentInterrupt;

		private CpuMemoryMap _Memory;

		private byte[] _BufferTemp;

		internal bool _IsDma;

		private ushort _MemoryAddress;

        #region DocumentedOpCodes
		
		public Cpu6502(CpuMemoryMap mem)
		{
			if(mem == null)
				throw new ArgumentNullException();
			_Memory=mem;
		}

		private void Push(byte value)
		{
			_RegisterStackPointer--;
			_MainMemory[_RegisterStackPointer + 1 + _StackOffset] = value;
		}

		private void PushAddress(ushort value)
		{
			_RegisterStackPointer -= 2;
			_MainMemory[_RegisterStackPointer + 1 + _StackOffset] = (byte)(0xFF & value);
			_MainMemory[_RegisterStackPointer + 2 + _StackOffset] = (byte)((0xFF00 & value) >> 8);
		}

		private byte Pop()
		{
			_RegisterStackPointer++;
			return _MainMemory[_RegisterStackPointer + _StackOffset];
		}

		private void PopAddress()
		{
			_RegisterStackPointer += 2;
			_RegisterProgramCounter = (ushort)(_MainMemory[_RegisterStackPointer - 1 + _StackOffset] | _MainMemory[_RegisterStackPointer + _StackOffset] << 8);
		}

		private void ReadAddressIndirectX()
		{
			_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
			_MemoryAddress = (ushort)(_MainMemory[_MemoryAddress] | (_MemoryAddress == 0xFF ? _MainMemory[0] : _MainMemory[_MemoryAddress + 1]) << 8);
		}

		private void ReadAddressIndirectY()
		{
			_MemoryAddress = _BufferTemp[1];
			_MemoryAddress = (ushort)((_Memory.Read(_MemoryAddress) | _Memory.Read(_MemoryAddress == 0xFF ? 0 : _MemoryAddress + 1) << 8) + _RegisterY);
		}

        internal ushort CurrentStackPosition
        {
            get
            {
                return (ushort)(_RegisterStackPointer + _StackOffset);
            }
            set
            {
                if (value < _StackOffset || value > 0x1FF)
                    throw new System.ArgumentOutOfRangeException("value", value, "The value must be in the zero page between 0x100-0x1FF !");

                _RegisterStackPointer = (byte)(value - _StackOffset);
            }
        }

        internal ushort CurrentStackAddress
        {
            get
            {
                int position = CurrentStackPosition;
                return (ushort)(_Memory.Read(position + 2) << 8 | _Memory.Read(position + 1));

            }
        }

        internal short RegisterAccumulator
        {
            get
            {
                if ((byte)(_RegisterStatus & (StatusRegisterFlags)_SignedBit) == _SignedBit)
                {
                    return (short)(_RegisterAccumulator | ((_RegisterStatus & StatusRegisterFlags.Carry) == StatusRegisterFlags.Carry ? _StackOffset * 2 : _StackOffset) * -1);
                }
                else
                {
                    return (short)((ushort)(_RegisterAccumulator | ((_RegisterStatus & StatusRegisterFlags.Carry) == StatusRegisterFlags.Carry ? _StackOffset : 0)));
                }
            }
            set
            {
                if (value == 0)
                {
                    _RegisterStatus = (StatusRegisterFlags)((byte)(StatusRegisterFlags.Zero | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)|(StatusRegisterFlags.Reserved))|(byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                    _RegisterAccumulator = 0;
                }
                else if (value > 0)
                {

                    if (value <= byte.MaxValue)
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = (byte)(0xFF & value);
                    }
                    else if (value < 0x200)
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((StatusRegisterFlags.Carry | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = (byte)(0xFF & value);
                    }
                    else
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((StatusRegisterFlags.Overflow | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = 0;
                    }
                }
                else
                {
                    if (value >= -256)
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((StatusRegisterFlags.Signed | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = (byte)(0xFF & value);
                    }
                    else if (value >= -512)
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((StatusRegisterFlags.Carry | StatusRegisterFlags.Signed | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = (byte)(0xFF & value);
                    }
                    else
                    {
                        _RegisterStatus = (StatusRegisterFlags)((byte)((StatusRegisterFlags.Overflow | (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) | (_RegisterStatus & StatusRegisterFlags.Break)) | (StatusRegisterFlags.Reserved)) | (byte)(_RegisterStatus & StatusRegisterFlags.Decimal));
                        _RegisterAccumulator = 0;
                    }
                }
            }
        }

        internal bool InterruptsEnabled
        {
            get 
            {
                return (_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) == StatusRegisterFlags.InterruptsEnabled;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.InterruptsEnabled;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.InterruptsEnabled) == StatusRegisterFlags.InterruptsEnabled)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.InterruptsEnabled;
                    }
                }
            }
        }

        internal bool CarryFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Carry) == StatusRegisterFlags.Carry;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Carry;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Carry) == StatusRegisterFlags.Carry)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Carry;
                    }
                }
            }

        }

        internal bool BreakFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Break) == StatusRegisterFlags.Break;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Break;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Break) == StatusRegisterFlags.Break)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Break;
                    }
                }
            }
        }

        internal bool OverFlowFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Overflow) == StatusRegisterFlags.Overflow;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Overflow;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Overflow) == StatusRegisterFlags.Overflow)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Overflow;
                    }
                }
            }
        }

        internal bool DecimalFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Decimal) == StatusRegisterFlags.Decimal;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Decimal;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Decimal) == StatusRegisterFlags.Decimal)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Decimal;
                    }
                }
            }

        }

        internal bool ZeroStatusFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Zero) == StatusRegisterFlags.Zero;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Zero;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Zero) == StatusRegisterFlags.Zero)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Zero;
                    }
                }
            }

        }

        internal bool SignedStatusFlag
        {
            get
            {
                return (_RegisterStatus & StatusRegisterFlags.Signed) == StatusRegisterFlags.Signed;
            }
            set
            {
                if (value)
                {
                    _RegisterStatus |= StatusRegisterFlags.Signed;
                }
                else
                {
                    if ((_RegisterStatus & StatusRegisterFlags.Signed) == StatusRegisterFlags.Signed)
                    {
                        _RegisterStatus ^= StatusRegisterFlags.Signed;
                    }
                }
            }
        }

        internal void ClearRegisters()
        {
            _RegisterAccumulator = 0x00;
            _RegisterProgramCounter = 0x0000;
            _RegisterStackPointer = 0xFF;
            _RegisterStatus = StatusRegisterFlags.Normal | StatusRegisterFlags.Reserved;
            _RegisterX = 0x00;
            _RegisterY = 0x00;
            _MainMemory = _Memory.MainMemoryBuffer;
        }

        public void SetInterrupt(InterruptType interrupt)
        {
            if (_MainMemory == null)
                _MainMemory = _Memory.MainMemoryBuffer;
            _PendingInterrupt = interrupt;
        }

        public Cpu6502State GetState()
        {
            return new Cpu6502State(_RegisterProgramCounter, _RegisterAccumulator, _RegisterX, _RegisterY, _RegisterStackPointer, _RegisterStatus);
        }


        #endregion

        [Conditional("CPU_DEBUG")]
		private void LogInstruction(OpCodes code)
		{
		}
		
		[Conditional("CPU_DEBUG")]
		private void LogInstruction(int instructionSize, int cycles)
		{
		}
		
		[Conditional("CPU_INS_DEBUG")]
		private void LogCpuInstruction(int instructionSize, int cycles)
		{
		}

		[Conditional("CPU_TIMING_DEBUG")]
		private void LogCpuInstructionTiming()
		{
   		}

		public void LogRead(byte data)
		{
        }

		public void LogRead(ushort data)
		{
        }

        private void LogWrite(byte data)
        {
        }

        public void LogWrite(ushort data)
        {
        }


        [Conditional("CPU_MEM_DEBUG")]
		private void LogCpuMemory(bool isRead, ushort data)
		{
   		}

        [Conditional("CPU_INT_DEBUG")]
		private void LogInterrupt(InterruptType type, bool supressed)
		{
   		}
		
		[Conditional("CPU_STACK_DEBUG")]
		private void LogPush(ushort address)
		{
   		}
		
		[Conditional("CPU_STACK_DEBUG")]
		private void LogPop(byte value)
		{
   		}

		[Conditional("CPU_STACK_DEBUG")]
		private void LogPop(ushort value)
		{
   		}

        public byte[] Stack
        {
            get
            {
                byte[] values = new byte[0xFF];
                _Memory.Read(values, 0x101, 0xFF);
                Array.Reverse(values);
                return values;
            }
        }

		#region cpu6502Execution

		public int Execute(int maxCycles)
		{
		    int total = 0;
			var instruction = OpCodes.NOP;
		    ushort tmp;
		    ushort tmp2;
			byte instructionSize = 0;
			byte instructionCycles=0;
			_BufferTemp = new byte[0x10];
			_MemoryAddress=0;
            
			while (total < maxCycles)
			{
				if (_Memory.HasDma)
				{
					total += 512;
					continue;
				}
				
				if (_PendingInterrupt != 0)
				{
					total += 0x07;
					if(_PendingInterrupt != InterruptType.Reset)
					{
						PushAddress(_RegisterProgramCounter);
						Push((byte)_RegisterStatus);
					}
					else
					{
						_RegisterStackPointer = 0xFF;
					}
					
					_RegisterProgramCounter = (ushort) _PendingInterrupt;

					_Memory.Read(_BufferTemp, _RegisterProgramCounter,2);
					_RegisterProgramCounter = (ushort)(_BufferTemp[1] << 8| _BufferTemp[0]);
					
					_CurrentInterrupt = _PendingInterrupt;
					InterruptsEnabled = true;
					_PendingInterrupt = InterruptType.Unknown;
				}

				_Memory.Read(_BufferTemp, _RegisterProgramCounter, 3);
				instruction = (OpCodes)_BufferTemp[0];


				tmp = 0;
				instructionSize = 0;
				instructionCycles = 0;

				LogInstruction(instruction);

				switch(instruction)
				{
					#region OpCodes
					#region 8bit loadAndStore operations
                    case OpCodes.PHA:
                         {
                            instructionSize = 1;
                            instructionCycles = 3;
                            Push(_RegisterAccumulator);
                            break;
                        }
					case OpCodes.PLA:
						{
							instructionSize = 1;
							instructionCycles = 4;
							_RegisterAccumulator =  Pop();
							SignedStatusFlag = ((_SignedBit & _RegisterAccumulator) == 0) ? false : true;
							ZeroStatusFlag = ((0xFF) & _RegisterAccumulator) == 0 ? true : false;
							break;
						}
                    case OpCodes.PHP:
                        {
                            instructionSize = 1;
                            instructionCycles = 3;
                            Push((byte)_RegisterStatus);
                            break;
                        }
					case OpCodes.PLP:
						{
							instructionSize = 1;
							instructionCycles = 4;
							_RegisterStatus = (StatusRegisterFlags) Pop();
							break;
						}
					case OpCodes.DEC_Z:// DEC
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
                            tmp = (byte)(_MainMemory[_MemoryAddress] - 1);
                            _MainMemory[_MemoryAddress] = (byte)(tmp);
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
                            SignedStatusFlag = (tmp & _SignedBit) == _SignedBit;
							break;
						}
					case OpCodes.DEC_ZX:// DEC
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
                            tmp = (byte)(_MainMemory[_MemoryAddress] - 1);
                            _MainMemory[_MemoryAddress] = (byte)(tmp);
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.DEC_A:// DEC  
						{
							instructionSize = 3;
							instructionCycles = 3;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = (byte)(_Memory.Read(_MemoryAddress)-1);
							_Memory.Write(_MemoryAddress, (byte)(tmp));
							ZeroStatusFlag = (tmp) == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.DEC_AX:// DEC
						{
							instructionSize = 3;
							instructionCycles = 3;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = (byte) (_Memory.Read(_MemoryAddress)-1);
                            _Memory.Write(_MemoryAddress, (byte)(tmp));
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.DEX:
						{
                            instructionCycles = 2;
							instructionSize = 1;
							_RegisterX--;
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.DEY:
						{
							instructionSize = 1;
							instructionCycles = 2;
							_RegisterY--;
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.INC_A:// INC
						{
							instructionSize = 3;
							instructionCycles = 3;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = (byte) (_Memory.Read(_MemoryAddress)+ 1);
							_Memory.Write(_MemoryAddress, (byte)(tmp));
							ZeroStatusFlag = (tmp) == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.INC_AX:// INC
						{
							instructionSize = 3;
							instructionCycles = 3;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = (byte) (_Memory.Read(_MemoryAddress)+1);
							_Memory.Write(_MemoryAddress, (byte)(tmp));
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.INC_Z:// INC
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
                            tmp = (byte)(_MainMemory[_MemoryAddress] + 1);
                            _MainMemory[_MemoryAddress] = (byte)(tmp);
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
                            SignedStatusFlag = (tmp & _SignedBit) == _SignedBit;
							break;
						}
					case OpCodes.INC_ZX:// INC
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress =(byte) (_BufferTemp[1] + _RegisterX);
                            tmp = (byte)(_MainMemory[_MemoryAddress] + 1);
                            _MainMemory[_MemoryAddress] = (byte)(tmp);
                            ZeroStatusFlag = (tmp) == 0 ? true : false;
                            SignedStatusFlag = (tmp & _SignedBit) == _SignedBit;
							break;
						}
					case OpCodes.INX:
						{
							instructionSize = 1;
							instructionCycles = 2;
							_RegisterX++;
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.INY:
						{
							instructionSize = 1;
							instructionCycles =2;
							_RegisterY++;
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.SEC:
						{
							instructionSize = 1;
							instructionCycles = 2;
							CarryFlag=true;
							break;
						}
					case OpCodes.SED:
						{
							instructionSize=1;
							instructionCycles=2;
							DecimalFlag = true;
							break;
						}
					case OpCodes.SEI:
						{
							instructionSize=1;
							instructionCycles=2;
							InterruptsEnabled=true;
							break;
						}
					case OpCodes.CLC:
						{
							instructionSize=1;
							instructionCycles=2;
							CarryFlag=false;
							break;
						}
					case OpCodes.CLD:
						{
							instructionSize=1;
							instructionCycles=2;
							DecimalFlag=false;
							break;
						}
					case OpCodes.CLI:
						{
							instructionSize = 1;
							instructionCycles = 2;
							InterruptsEnabled=false;
							break;
						}
					case OpCodes.CLV:
						{
							instructionSize = 1;
							instructionCycles = 2;
							OverFlowFlag=false;
							break;
						}

					#endregion
					#region 16bit loadAndStore operations
					case OpCodes.JMP_A:
						{
							instructionSize = 3;
							instructionCycles = 2;
							_MemoryAddress = (ushort)(_BufferTemp[1] | _BufferTemp[2] << 8);
							_RegisterProgramCounter = (ushort)(_MemoryAddress - 0x03);
							break;
						}
					case OpCodes.JMP_I:
						{
							instructionSize = 3;
							instructionCycles = 2;
                            _MemoryAddress = (ushort)(_BufferTemp[1] | _BufferTemp[2] << 8);
                            if (_BufferTemp[1] == 0xff)
                            {
                                tmp = (ushort)(_Memory.Read(_MemoryAddress));
                                _MemoryAddress = (ushort)(_BufferTemp[2] << 8);
                                tmp |= (ushort)((_Memory.Read(_MemoryAddress)) << 8);
                            }
                            else
                            {
                                tmp = (ushort)((_Memory.Read(_MemoryAddress) | _Memory.Read(_MemoryAddress+1) << 8));
                            }
							_RegisterProgramCounter = (ushort)(tmp-0x03);
							break;
						}
					case OpCodes.JSR:
						{
							instructionSize = 3;
							instructionCycles = 6;
							PushAddress((ushort)(_RegisterProgramCounter+2));
							_MemoryAddress = (ushort)(_BufferTemp[1] | _BufferTemp[2] << 8);
							_RegisterProgramCounter = (ushort)(_MemoryAddress - 0x03);
							break;
						}
					case OpCodes.RTS:
						{
							instructionSize = 1;
							instructionCycles = 6;
							PopAddress();
							break;
						}
					case OpCodes.RTI:
						{
							instructionSize = 1;
							instructionCycles = 6;
							_RegisterStatus = (StatusRegisterFlags) Pop();
							PopAddress();
							_RegisterProgramCounter--;
							break;
						}
					case OpCodes.BCC:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if (!CarryFlag)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BCS:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if((byte)(_RegisterStatus & StatusRegisterFlags.Carry)==(byte)StatusRegisterFlags.Carry)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BEQ:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if ((_RegisterStatus & StatusRegisterFlags.Zero) == StatusRegisterFlags.Zero)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BNE:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if ((_RegisterStatus & StatusRegisterFlags.Zero) != StatusRegisterFlags.Zero)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BVC:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if ((byte)(_RegisterStatus & StatusRegisterFlags.Overflow)!=(byte)StatusRegisterFlags.Overflow)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BVS:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if ((byte)(_RegisterStatus & StatusRegisterFlags.Overflow)==(byte)StatusRegisterFlags.Overflow)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BMI:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if (SignedStatusFlag)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					case OpCodes.BPL:
						{
							instructionSize = 2;
							instructionCycles = 2;
							if (!SignedStatusFlag)
							{
								tmp = (ushort)(_RegisterProgramCounter + (sbyte)_BufferTemp[1]);
								_RegisterProgramCounter = tmp;
							}
							break;
						}
					#endregion
					#region transferOperations
					case OpCodes.TAX:
						{
                            instructionSize = 1;
                            instructionCycles = 2;
                            _RegisterX = _RegisterAccumulator;
                            ZeroStatusFlag = _RegisterX == 0 ? true : false;
                            SignedStatusFlag = ((_SignedBit & _RegisterX) == 0) ? false : true;
							break;
						}
					case OpCodes.TAY:
						{
							instructionSize = 1;
							instructionCycles = 2;
							_RegisterY = _RegisterAccumulator;
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & _RegisterY) == 0) ? false : true;
							break;
						}
					case OpCodes.TXA:
						{
							instructionSize = 1;
							instructionCycles = 2;
							_RegisterAccumulator = _RegisterX;
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & _RegisterAccumulator) == 0) ? false : true;
							break;
						}
					case OpCodes.TYA:
						{
							instructionSize = 1;
							instructionCycles = 2;
							_RegisterAccumulator = _RegisterY;
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & _RegisterAccumulator) == 0) ? false : true;
							break;
						}
					case OpCodes.TXS:
						{
							instructionSize=1;
							instructionCycles=2;
							_RegisterStackPointer=_RegisterX;
							break;
						}
					case OpCodes.TSX:
						{
							instructionSize=1;
							instructionCycles=2;
							_RegisterX=_RegisterStackPointer;
							ZeroStatusFlag=_RegisterX==0 ? true:false;
							SignedStatusFlag=((_SignedBit & _RegisterX) == 0) ? false : true;
							break;
						}
					#endregion
					#region load operations
					case OpCodes.LDA_Z: // LDA
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
							_RegisterAccumulator = _MainMemory[_BufferTemp[1]];
                            ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDA_ZX:// LDA
						{
							instructionSize = 2;
							instructionCycles = 3;
							_RegisterAccumulator = (_MainMemory[(byte)(_BufferTemp[1] + _RegisterX)]);
                            ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDA:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterAccumulator = _BufferTemp[1];
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.LDA_A:// LDA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_RegisterAccumulator = (_Memory.Read(_MemoryAddress));
							LogRead(_RegisterAccumulator);
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDA_AY:// LDA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							_RegisterAccumulator = (_Memory.Read(_MemoryAddress));
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDA_AX:// LDA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							_RegisterAccumulator = (_Memory.Read(_MemoryAddress));
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.LDA_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							_RegisterAccumulator = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDA_IY:
                        {
                            instructionSize = 2;
                            instructionCycles = 6;
                            ReadAddressIndirectY();
                            _RegisterAccumulator = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterAccumulator == 0 ? true : false;
							SignedStatusFlag = (_RegisterAccumulator & _SignedBit)==_SignedBit;
                            break;
                        }
					case OpCodes.LDX:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterX = _BufferTemp[1];
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.LDX_A:// LDX
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_RegisterX = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDX_AY:// LDX
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							_RegisterX = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDX_Z:// LDX
						{
							instructionSize = 2;
							instructionCycles = 3;
							_RegisterX = (_MainMemory[_BufferTemp[1]]);
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDX_ZY:// LDX
						{
							instructionSize = 2;
							instructionCycles = 3;
							_RegisterX = (_MainMemory[(byte)(_BufferTemp[1] + _RegisterY)]);
							ZeroStatusFlag = _RegisterX == 0 ? true : false;
							SignedStatusFlag = (_RegisterX & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDY:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterY = _BufferTemp[1];
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
					case OpCodes.LDY_A:// LDY
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_RegisterY = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDY_AX:// LDY
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							_RegisterY = _Memory.Read(_MemoryAddress);
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDY_Z:// LDY
						{
							instructionSize = 2;
							instructionCycles = 3;
							_RegisterY = (_MainMemory[_BufferTemp[1]]);
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
                    case OpCodes.LDY_ZX:// LDY
						{
							instructionSize = 2;
							instructionCycles = 3;
							_RegisterY = (_MainMemory[(byte)(_BufferTemp[1] + _RegisterX)]);
							ZeroStatusFlag = _RegisterY == 0 ? true : false;
							SignedStatusFlag = (_RegisterY & _SignedBit)==_SignedBit;
							break;
						}
					#endregion

					#region store operation

					case OpCodes.STA_Z:// STA
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
                    case OpCodes.STA_ZX:// STA
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress =(byte)( _BufferTemp[1] + _RegisterX);
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STA_A:// STA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STA_AX:// STA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STA_AY:// STA
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STA_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STA_IY:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectY();
							_Memory.Write(_MemoryAddress, _RegisterAccumulator);
							break;
						}
					case OpCodes.STX_A:// STX
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_Memory.Write(_MemoryAddress, _RegisterX);
							break;
						}
					case OpCodes.STX_Z:// STX
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
							_Memory.Write(_MemoryAddress, _RegisterX);
							break;
						}
                    case OpCodes.STX_ZY:// STX
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterY);
							_Memory.Write(_MemoryAddress, _RegisterX);
							break;
						}
					case OpCodes.STY_A:// STY
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							_Memory.Write(_MemoryAddress, _RegisterY);
							break;
						}
					case OpCodes.STY_Z:// STY
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = _BufferTemp[1];
							_Memory.Write(_MemoryAddress, _RegisterY);
							break;
						}
                    case OpCodes.STY_ZX:// STY
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							_Memory.Write(_MemoryAddress, _RegisterY);
							break;
						}
					#endregion

					#region logicalOperations

					case OpCodes.AND:// AND
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterAccumulator &= _BufferTemp[1];
                            ZeroStatusFlag = _RegisterAccumulator == 0;
                            SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
                    case OpCodes.AND_Z:// AND
                        {
                            instructionSize = 2;
                            instructionCycles = 2;
                            _MemoryAddress = _BufferTemp[1];
                            tmp = _Memory.Read(_MemoryAddress);
                            _RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

                            break;
                        }
					case OpCodes.AND_ZX:// AND
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.AND_A:// AND
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);
							break;
						}
					case OpCodes.AND_AX:// AND
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
                            tmp= _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte) tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.AND_AY:// AND
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.AND_IX:
						{
							instructionSize = 2;
							instructionCycles = 4;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.AND_IY:
						{
							instructionSize = 2;
							instructionCycles = 4;
							ReadAddressIndirectY();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator &= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ASL_A:
						{
							instructionSize = 3;
							instructionCycles = 2;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ASL_ACC:
						{
							instructionSize = 1;
							instructionCycles = 2;
							tmp = (_RegisterAccumulator);
							tmp <<= 1;
							_RegisterAccumulator = ((byte)(tmp & 0xFF));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ASL_AX:
						{
							instructionSize = 3;
							instructionCycles = 2;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ASL_Z:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ASL_ZX:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.EOR:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterAccumulator ^= _BufferTemp[1];
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
                    case OpCodes.EOR_Z:
                        {
                            instructionSize = 2;
                            instructionCycles = 2;
                            _MemoryAddress = _BufferTemp[1];
                            tmp = _Memory.Read(_MemoryAddress);
                            _RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

                            break;
                        }
                    case OpCodes.EOR_ZX:
                        {
                            instructionSize = 2;
                            instructionCycles = 2;
                            _MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
                            tmp = _Memory.Read(_MemoryAddress);
                            _RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

                            break;
                        }

					case OpCodes.EOR_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.EOR_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.EOR_AY:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.EOR_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.EOR_IY:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectY();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator ^= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_RegisterAccumulator |= _BufferTemp[1];
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
                    case OpCodes.ORA_Z:
                        {
							instructionSize = 2;
							instructionCycles = 2;
                            _MemoryAddress =  _BufferTemp[1];
                            tmp = _Memory.Read(_MemoryAddress);
                            _RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
                    case OpCodes.ORA_ZX:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA_AY:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);

							break;
						}
					case OpCodes.ORA_IY:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectY();
							tmp = _Memory.Read(_MemoryAddress);
							_RegisterAccumulator |= (byte)tmp;
                            ZeroStatusFlag = _RegisterAccumulator == 0;
							 SignedStatusFlag = ((_RegisterAccumulator & _SignedBit) == _SignedBit);
							break;
						}
					case OpCodes.LSR_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							CarryFlag = ((tmp & 1) == 0)  ? false : true;
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(tmp));
							
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = false;
							break;
						}
					case OpCodes.LSR_ACC:
						{
							instructionSize = 1;
							instructionCycles = 2;
							tmp = _RegisterAccumulator;
							CarryFlag = ((tmp & 1) == 0)  ? false : true;
							tmp >>= 1;
							_RegisterAccumulator = (byte)tmp;
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = false;
							break;
						}
					case OpCodes.LSR_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
                            CarryFlag = ((tmp & 1) == 0) ? false : true;
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(tmp));							
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = false;
							break;
						}
					case OpCodes.LSR_Z:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
                            CarryFlag = ((tmp & 1) == 0) ? false : true;
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(tmp));							
							ZeroStatusFlag = tmp == 0?true:false;
							SignedStatusFlag = false;
							break;
						}
					case OpCodes.LSR_ZX:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
                            CarryFlag = ((tmp & 1) == 0) ? false : true;
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(tmp));							
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = false;
							break;
						}
					case OpCodes.ROL_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							tmp |= (ushort)(CarryFlag?1:0);
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROL_ACC:
						{
							instructionSize = 1;
							instructionCycles = 2;
							tmp = (_RegisterAccumulator);
							tmp <<= 1;
							tmp |= (ushort)(CarryFlag ? 1 : 0);
							_RegisterAccumulator = ((byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROL_Z:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							tmp |= (ushort)(CarryFlag ? 1 : 0);
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROL_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							tmp |= (ushort)(CarryFlag ? 1 : 0);
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROL_ZX:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp <<= 1;
							tmp |= (ushort)(CarryFlag ? 1 : 0);
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							CarryFlag = ((tmp & _StackOffset) == 0) ? false : true;
							ZeroStatusFlag = ((tmp & (0xFF)) == 0) ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROR_A:
						{
							instructionSize = 3;
							instructionCycles = 2;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp |= (ushort)(CarryFlag?0x100:0);
							CarryFlag = ((tmp & 1) == 0) ? false : true;;	
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROR_ACC:
						{
							instructionSize = 1;
							instructionCycles = 2;
							tmp = (_RegisterAccumulator);
							tmp |= (ushort)(CarryFlag ? 0x100 : 0);
							CarryFlag = ((tmp & 1) == 0) ? false : true;;	
							tmp >>= 1;
							_RegisterAccumulator = ((byte)tmp);
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROR_AX:
						{
							instructionSize = 3;
							instructionCycles = 2;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp |= (ushort)(CarryFlag? 0x100 : 0);
							CarryFlag = ((tmp & 1) == 0) ? false : true;;	
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROR_Z:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_MemoryAddress = (_BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp |= (ushort)(CarryFlag ? 0x100 : 0);
							CarryFlag = ((tmp & 1) == 0) ? false : true;				
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					case OpCodes.ROR_ZX:
						{
							instructionSize = 2;
							instructionCycles = 2;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp |= (ushort)(CarryFlag ? 0x100 : 0);
							CarryFlag = ((tmp & 1) == 0) ? false : true;				
							tmp >>= 1;
							_Memory.Write(_MemoryAddress, (byte)(0xFF & tmp));
							ZeroStatusFlag = tmp == 0 ? true : false;
							SignedStatusFlag = ((_SignedBit & tmp) == 0) ? false : true;
							break;
						}
					#endregion

					#region arithmetic operations

					case OpCodes.ADC:// ADC
						{
							instructionSize = 2;
							instructionCycles = 2;
						  	tmp = ((ushort)_BufferTemp[1]);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + ((CarryFlag) ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == _SignedBit;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
                    case OpCodes.ADC_Z:// ADC
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.ADC_ZX:// ADC
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.ADC_A:// ADC
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.ADC_AX:// ADC
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.ADC_AY:// ADC
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.ADC_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
                    case OpCodes.ADC_IY:
                        {
                            instructionSize = 2;
                            instructionCycles = 5;
                            ReadAddressIndirectY();
                            tmp = _Memory.Read(_MemoryAddress);
                            tmp2 = (ushort)(_RegisterAccumulator + tmp + (CarryFlag ? _CarryValue : 0));
							OverFlowFlag = (~(_RegisterAccumulator ^ tmp) & (_RegisterAccumulator ^ tmp2) & _SignedBit) == 0 ? false : true;
							CarryFlag = tmp2 > 0xFF;
							SignedStatusFlag = (tmp2 & _SignedBit) == 0 ? false : true;
							ZeroStatusFlag = ((tmp2 & 0xFF) == 0) ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
                            break;
                        }
					case OpCodes.SBC:
						{
							instructionSize = 2;
							instructionCycles = 2;
                            tmp =(byte) (_BufferTemp[1]);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_Z:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_ZX:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_AY:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
					case OpCodes.SBC_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
							break;
						}
                    case OpCodes.SBC_IY:
                        {
                            instructionSize = 2;
                            instructionCycles = 5;
                            ReadAddressIndirectY();
                            tmp = _Memory.Read(_MemoryAddress);
                            tmp2 = (ushort)(_RegisterAccumulator - ((CarryFlag) ? 0 : 1) - tmp);
							OverFlowFlag = (((_RegisterAccumulator ^ tmp) & _SignedBit) != 0 && ((_RegisterAccumulator ^ tmp2) & _SignedBit) != 0);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0  ? true : false;
							_RegisterAccumulator = (byte)(0xFF & tmp2);
                            break;
                        }
					case OpCodes.CMP:
						{
							instructionSize = 2;
							instructionCycles = 2;
							tmp = (ushort)(_RegisterAccumulator - _BufferTemp[1]);
							CarryFlag = tmp < _StackOffset || tmp==0 ? true : false;
							SignedStatusFlag = ((tmp & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_Z:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_ZX:
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = (byte)(_BufferTemp[1] + _RegisterX);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_AX:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterX);
							tmp = (ushort)_Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_AY:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)((_BufferTemp[2] << 8 | _BufferTemp[1]) + _RegisterY);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_IX:
						{
							instructionSize = 2;
							instructionCycles = 6;
							ReadAddressIndirectX();
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CMP_IY:
						{
							instructionSize = 2;
							instructionCycles = 5;
							ReadAddressIndirectY();
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPX: // CPX
						{
							instructionSize = 2;
							instructionCycles = 2;
                            tmp = (ushort)(_RegisterX - _BufferTemp[1]);
							CarryFlag = tmp<_StackOffset || tmp==0 ? true : false; 
							SignedStatusFlag = ((tmp & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPX_A:// CPX
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterX - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true: false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPX_Z:// CPX
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterX - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPY: // CPY
						{
							instructionSize = 2;
							instructionCycles = 2;
							tmp = (ushort)(_RegisterY - _BufferTemp[1]);
							CarryFlag = tmp < _StackOffset || tmp==0 ? true : false;
							SignedStatusFlag = ((tmp & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPY_A:// CPY
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterY - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0 ? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.CPY_Z:// CPY
						{
							instructionSize = 2;
							instructionCycles = 4;
							_MemoryAddress = _BufferTemp[1];
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterY - tmp);
							CarryFlag = tmp2 < _StackOffset || tmp2==0? true : false;
							SignedStatusFlag = ((tmp2 & _SignedBit) == 0) ? false : true;
							ZeroStatusFlag = (tmp2 & 0xFF) == 0 ? true : false;
							break;
						}
					case OpCodes.BIT_A:
						{
							instructionSize = 3;
							instructionCycles = 4;
							_MemoryAddress = (ushort)(_BufferTemp[2] << 8 | _BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator & tmp);
							OverFlowFlag = (tmp & 0x40) == 0 ? false : true;
							ZeroStatusFlag = tmp2 == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit) == 0 ? false : true;
							break;
						}
					case OpCodes.BIT_Z:
						{
							instructionSize = 2;
							instructionCycles = 3;
							_MemoryAddress = (_BufferTemp[1]);
							tmp = _Memory.Read(_MemoryAddress);
							tmp2 = (ushort)(_RegisterAccumulator & tmp);
							OverFlowFlag = (tmp & 0x40) == 0 ? false : true;
							ZeroStatusFlag = tmp2 == 0 ? true : false;
							SignedStatusFlag = (tmp & _SignedBit) == 0 ? false : true;
							break;
						}
					#endregion
					#region interrupts

					case OpCodes.BRK:
						{
							instructionSize = 1;
							instructionCycles = 7;
							total += instructionCycles;
							  											 
							_RegisterProgramCounter += 2; // The interrupt the return to the next instruction (not the one next)
							_PendingInterrupt = InterruptType.Break;
							InterruptsEnabled = true;
							continue;
						}
					case OpCodes.NOP:
						{
							instructionSize = 1;
							instructionCycles = 2;
							break;
						}

					#endregion

					#region illegalOperations
					#endregion
					#endregion
					default:
						{
							throw new Exception("Bad instruction !");
						}
				}

				if(instructionSize==0)
					throw new Exception("Bad instruction !");

				total += instructionCycles;
                _RegisterProgramCounter += instructionSize;
			}

			return total;
		}

		#endregion
		
	}
}
