/*
 * Ties one emulated machine to its graphics, input and sound devices, and to a surface control
 * placed inside a host control. SetControlHost must be called before Init. Init makes that surface
 * visible and hands it to each device it creates from the configuration profile. After Init,
 * Render runs one frame: input first, then drawing, then audio. Shutdown disposes whichever
 * devices were actually created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.Config;
using System.Drawing;
using Drarevan.Emulation.Render.Input;
using Drarevan.Emulation.Render.Audio;

namespace Drarevan.Emulation.Render
{
    public class NesMachineRender
    {
        private GraphicRender _GraphicsRender;
        private ControllerDeviceManager _InputDevice;
        private SoundDevice _SoundRender;
        private SurfaceAreaControl _SurfaceControl;
        private NesConfigurationProfile _Config;
        private NesMachineHost _Machine;
        
        internal NesMachineRender(NesMachineHost nesMachine, NesConfigurationProfile config)
        {
            // Both arguments are required; the config supplies the settings for all three devices
            // later, in Init.
            if (nesMachine == null)
            {
                throw new ArgumentNullException("nesMachine");
            }
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            _Config = config;
            _Machine = nesMachine;
        }

        /// <summary>
        /// Initializes graphics devices bound to the currently configured host control.
        /// </summary>
        public void Init()
        {
            // _SurfaceControl is null until SetControlHost runs, so calling Init before it throws
            // a NullReferenceException here.
            _SurfaceControl.Visible = true;

            // Each device is created from its settings and given the machine and the surface
            // before InitDevice runs, so initialization can rely on both being set.
            _GraphicsRender = _Config.GraphicsSettings.CreateDevice();
            _GraphicsRender.NesHost = _Machine;
            _GraphicsRender.SurfaceControl = _SurfaceControl;
            _GraphicsRender.InitDevice();

            _InputDevice = _Config.InputSettings.CreateDevice();
            _InputDevice.NesHost = _Machine;
            _InputDevice.SurfaceControl = _SurfaceControl;
            _InputDevice.InitDevice();

            _SoundRender = _Config.AudioSettings.CreateDevice();
            _SoundRender.NesHost = _Machine;
            _SoundRender.SurfaceControl = _SurfaceControl;            
            _SoundRender.InitDevice();
        }

        /// <summary>
        /// Releases all resources held by this instance of <see cref="NesMachineRender"/>
        /// </summary>
        internal void Shutdown()
        {
            // The null checks let Shutdown run even when Init never ran or stopped partway.
            if (_InputDevice != null)
                _InputDevice.Dispose();

            if (_GraphicsRender != null)
                _GraphicsRender.Dispose();

            if (_SoundRender != null)
                _SoundRender.Dispose();

            Control parent = _SurfaceControl.Parent;
            parent.Controls.Remove(parent);
            parent.Dispose();
        }

        /// <summary>
        /// Renders a single frame.
        /// </summary>
        public void Render()
        {
            // Controls are processed before the screen is drawn and the audio is rendered, in
            // every frame.
            _InputDevice.ProcessControls();
            _GraphicsRender.DrawScreen();
            _SoundRender.RenderAudio();
        }

        public Control SetControlHost(Control hostControl)
        {
            _SurfaceControl = CreateSurfaceControl(hostControl);

            return _SurfaceControl;
        }

        /// <summary>
        /// A null control throws. A control with more than one child throws. A single child is
        /// reused only if it is a SurfaceAreaControl; otherwise it throws. A control with no
        /// children gets a new surface bound to this machine and config.
        /// </summary>
        private SurfaceAreaControl CreateSurfaceControl(Control control)
        {
            SurfaceAreaControl surfaceControl = null;
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            else if (control.Controls.Count > 1)
            {
                throw new ArgumentException("The host control cannot contain any other controls !");
            }
            else if (control.Controls.Count == 1)
            {
                surfaceControl = control.Controls[0] as SurfaceAreaControl;
                if (surfaceControl == null)
                {
                    throw new ArgumentException("The host control cannot contain any other controls !");
                }
            }
            else
            {
                surfaceControl = new SurfaceAreaControl(_Machine, _Config);
            }

            // The surface is added to the host, docked to fill it, and kept hidden until Init
            // shows it.
            control.Controls.Add(surfaceControl);
            surfaceControl.Location = new Point(0, 0);
            surfaceControl.Dock = DockStyle.Fill;
            surfaceControl.Visible = false;

            return surfaceControl;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="NesMachineRender"/> has a surface control
        /// children currently attached.
        /// </summary>
        /// <value><c>true</c> if has surface; otherwise, <c>false</c>.</value>
        public bool HasSurface
        {
            // Becomes true once SetControlHost has run.
            get { return _SurfaceControl != null; }
        }

        /// <summary>
        /// Gets the surface control currently associated with this instance.
        /// </summary>
        internal SurfaceAreaControl SurfaceControl
        {
            get
            {
                return _SurfaceControl;
            }
        }
    }
}
