using System;
using System.Threading;
using Drarevan.Emulation.Cartridge;
using Drarevan.Emulation.Config;
using Drarevan.Emulation.Input;
using Drarevan.Emulation.PPU;
using Drarevan.Emulation.Processor;
using Drarevan.Emulation.Sound;

namespace Drarevan.Emulation
{
    public enum MachineState
    {
        NeverStarted,
        Off,
        Running
    }

    /// <summary>
    /// The console: a processor over its memory map, the picture unit, sound, controllers and the
    /// cartridge slot, run a frame at a time at 60 frames a second.
    /// </summary>
    public class NesMachine
    {
        private const int _ScanLinesPerFrame = 262;
        private const int _VerticalBlankScanLine = 241;
        private const int _PreRenderScanLine = 261;
        private const float _CyclesPerScanLine = 113.667f;
        private const double _MillisecondsPerFrame = 1000.0 / 60;

        private readonly CartridgeSlot _CartridgeSlot;
        private readonly ControllerIO _Controller;
        private readonly PictureProcessingUnit _Ppu;
        private readonly SoundController _Sound;
        private readonly CpuMemoryMap _Memory;
        private readonly Cpu6502 _Cpu;
        private readonly TimingCookie _FrameTiming;
        private MachineState _Status;

        /// <summary>
        /// Cycles owed to the next scan line: negative after the processor ran past the end of one.
        /// </summary>
        private float _CycleBalance;

        public NesMachine(NesMachineSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings", "The machine settings cannot be null !");

            _CartridgeSlot = new CartridgeSlot();
            _Controller = new ControllerIO();
            _Ppu = new PictureProcessingUnit(_CartridgeSlot);
            _Sound = new SoundController();
            _Memory = new CpuMemoryMap(_CartridgeSlot, _Ppu, _Sound, _Controller);
            _Cpu = new Cpu6502(_Memory);
            _FrameTiming = TimingCookie.CreateFromMilliseconds(_MillisecondsPerFrame);
        }

        /// <summary>
        /// Clears the main memory and has the processor take the reset vector when it next runs.
        /// </summary>
        public void Reset()
        {
            Array.Clear(_Memory.MainMemoryBuffer, 0, _Memory.MainMemoryBuffer.Length);
            _Cpu.SetInterrupt(InterruptType.Reset);
            _Status = MachineState.Off;
        }

        public void Start()
        {
            _CartridgeSlot.Init();
            _Ppu.Init();
            _Memory.Init();
            _CycleBalance = 0;
            _Cpu.SetInterrupt(InterruptType.Reset);
            _FrameTiming.Start();
            _Status = MachineState.Running;
        }

        /// <summary>
        /// Runs the given number of frames of 262 scan lines, then waits until the frames are due.
        /// </summary>
        public void Run(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                for (int line = 0; line < _ScanLinesPerFrame; line++)
                {
                    if (line == _VerticalBlankScanLine)
                    {
                        _Ppu.InVBlank = true;
                        if (_Ppu.NmiFlag)
                            _Cpu.SetInterrupt(InterruptType.NonMaskable);
                    }
                    else if (line == _PreRenderScanLine)
                    {
                        _Ppu.InVBlank = false;
                    }

                    _CycleBalance += _CyclesPerScanLine;
                    if (_CycleBalance >= 1)
                        _CycleBalance -= _Cpu.Execute((int)_CycleBalance);
                }
            }

            // A negative count is how many frames this run is ahead of the clock.
            while (_FrameTiming.Update(frames) < 0)
            {
                frames = 0;
                Thread.Sleep(1);
            }
        }

        public void Shutdown()
        {
            _FrameTiming.Reset();
            _Status = MachineState.Off;
        }

        #region Properties
        public MachineState Status
        {
            get { return _Status; }
        }

        public CartridgeSlot CartridgeSlot
        {
            get { return _CartridgeSlot; }
        }

        public ControllerIO Controller
        {
            get { return _Controller; }
        }

        public PictureProcessingUnit Ppu
        {
            get { return _Ppu; }
        }
        #endregion
    }
}
