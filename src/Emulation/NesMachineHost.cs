/*
 * Couples a NesMachine with a NesMachineRender under one configuration profile. The constructor
 * makes the render before the machine, Start starts the machine and then initializes the render,
 * and each Run emulates a frame, draws it and adds the elapsed time. Fps turns the frame and time
 * totals that Run keeps into frames per second and resets them after 200 frames.
 */
using System;

using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Security.Permissions;
 
using System.Windows.Forms; 
using Drarevan.Emulation.Render.Video; 
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Config;
using Drarevan.Emulation.Cartridge;

namespace Drarevan.Emulation
{
    public class NesMachineHost
    { 
        private event NesHostEvent _MachineEvent; 
 
        private readonly NesMachine _Machine;
        
        private NesMachineRender _MachineRender;
         
        private NesConfigurationProfile _Configuration;
        private MachineHostState _MachineState;

        /// <summary>
        /// Frames run and their total milliseconds; Run adds to them and Fps clears them.
        /// </summary>
        private int _Frame;
        private Double _Time;
        private Control _hostControl;

        #region Constructors
        internal NesMachineHost()
            :this(NesConfigurationManager.Default, null, MachineHostFlags.Default )
        {
            
        }

        internal NesMachineHost(NesConfigurationProfile profile)
            : this(profile, null, MachineHostFlags.Default)
        { 
        }

        internal NesMachineHost(Control hostControl)
            : this(NesConfigurationManager.Default, hostControl, MachineHostFlags.Default)
        {
            
        }
        /// <summary>
        /// Field initializers run before any constructor body, so the watch exists for every
        /// constructor chain.
        /// </summary>
        private Stopwatch _FpsWatch = new Stopwatch(); 

        internal NesMachineHost(NesConfigurationProfile profile, Control hostControl, MachineHostFlags flags)
        {
            if (profile == null)
                throw new ArgumentNullException("profile", "The configuration profile cannot be null !");

            this._Configuration = profile;
            // The render gets this host before _Machine is assigned, so Machine is still null
            // while the render is constructed.
            this._MachineRender = new NesMachineRender(this, this._Configuration);
          
            if(hostControl != null)
                this._hostControl = this.SetControlHost(hostControl);  
            this._Machine = new NesMachine(profile.MachineSettings);
        }
        #endregion


        public void Start()
        {
            this._Machine.Start();
            this._MachineRender.Init();
        }

        public Control SetControlHost(Control hostControl)
        {
            return this._MachineRender.SetControlHost(hostControl);    
        }
  
        public void LoadCartridge(CartridgeFileInfo cartFileInfo)
        {
            // A machine that has never started is reset before the cart goes in.
            if (_Machine.Status == MachineState.NeverStarted)
                _Machine.Reset();
          this._Machine.CartridgeSlot.LoadCart(cartFileInfo); 
        }

        internal float Run()
        {
            // With skipFrame at 0, each call emulates one frame; the frame count and the Run
            // argument both use 1 + skipFrame, so they stay equal.
            int skipFrame = 0;
          
				// The watch is reset before Start so that it times only this call's emulation and
				// drawing.
				_FpsWatch.Reset();
				this._FpsWatch.Start();
                _Machine.Run(1 +skipFrame);
                this._MachineRender.Render();

                this._FpsWatch.Stop();

				this._Frame += 1 + skipFrame;
				this._Time += _FpsWatch.Elapsed.TotalMilliseconds; 
            
            return 1f; 
        }

        private void RaiseEvent(MachineHostEventType eventType)
        {
            if(this._MachineEvent != null)
                this._MachineEvent(this, new NesMachineEventArgs(eventType, this)); 
        }

        public void Close()
        { 
            try
            {
                // If machine shutdown throws, the render is not shut down and the error goes only
                // to the console.
                this._Machine.Shutdown();
                this._MachineRender.Shutdown();
            }
            catch(Exception fe)
            { 
                Console.WriteLine(fe); 
            }
        }

        internal void Dispose()
        {
            
        } 

        #region Properties
        public NesMachine Machine
        {
            get
            {
                return this._Machine; 
            }
        }

        public NesMachineRender MachineRender
        {
            get { return _MachineRender; }
        }

        public bool CanRender
        {
            get
            {
                return false;
            }
        }

        public bool HasCart
        {
            get
            {
                return !this._Machine.CartridgeSlot.IsEmpty;
            }
        }

        public bool HasSurface
        {
            get
            {
                return this._MachineRender.HasSurface;
            }
        }

        public MachineHostState HostState
        { 
            get { return _MachineState; }
        }
        #endregion

        public CartridgeFileInfo CurrentCart
        {
            // Throws CartNotInsertedException through CurrentCart when the slot is empty.
            get { return this._Machine.CartridgeSlot.CurrentCart.FileInfo;  }
        }

        public float Fps
        {
            get
            {
                
                // Guards against division by zero before any frame has run.
                if (this._Frame == 0 || this._Time == 0)
                    return 0;
                double millisecondsPerFrame = this._Time / this._Frame;

                // Example: 201 frames over 4020 ms give 20 ms per frame and 50 fps; the totals
                // reset after that value is computed, so the next read returns 0 until Run adds a
                // frame.
                if (this._Frame > 200)
                {
                    this._Frame = 0;
                    this._Time = 0; 
                }

                return (float)Math.Round(1000 / millisecondsPerFrame, 3); 
            }
        }
    }
}
