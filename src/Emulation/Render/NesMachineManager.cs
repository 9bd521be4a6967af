/*
 * Owns one host window and a list of emulated machines, and drives them all from a single loop on
 * the calling thread. Start creates and shows the window and hooks its close event. Run must
 * follow Start, because only the FormClosed handler sets the flag that ends the loop.
 * CreateMachine appends machines to the shared list. Each pass of Run pumps pending window
 * messages and then calls every machine's Run in list order.
 */
using System;
using System.Collections.Generic;
using Drarevan.Emulation.Config;
using System.Windows.Forms;
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Render
{
    public class NesMachineManager<THostForm> : IDisposable, IMachineHost
        where THostForm: HostForm, new()
    {
        private THostForm _HostForm;
        /// <summary>
        /// Set only by the window's FormClosed handler. Once it is true, Run returns after the
        /// current pass.
        /// </summary>
        private bool _ShouldQuit;
        private bool _IsDisposed;
        private List<NesMachineHost> _Devices = new List<NesMachineHost>();
        /// <summary>
        /// Run recomputes this on each pass as whether the device list has any machines.
        /// </summary>
        private bool _ShouldRun = true;

        public NesMachineManager()
        {
            
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:Drarevan.Emulation.Render.NesMachineManager`1"/> is reclaimed by garbage collection.
        /// </summary>
        ~NesMachineManager()
        {
            // Dispose checks _IsDisposed, so cleanup runs once whether it is reached from here or
            // from an explicit call.
            Dispose();
        }

        public void Start()
        {
            _HostForm = new THostForm();
            _HostForm.InternalHost = this;

            _HostForm.FormClosed += HostForm_FormClosed;
            _HostForm.FormClosing += HostForm_FormClosing;

            _HostForm.Show();
        }

        public void Run()
        {
            int i = 0;
            while (!_ShouldQuit)
            {
                // With an empty list, the inner loop below waits instead of cycling machines.
                _ShouldRun = _Devices.Count > 0;
                if (_ShouldRun == false)
                {
                    // With no machines, pending window messages are pumped, or the thread sleeps
                    // 60 ms so the loop does not spin, until the window has closed.
                    while (_ShouldRun == false && !_ShouldQuit)
                    {
                        if (PeekMessage.HasMessage == true)
                        {
                            Application.DoEvents();
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(60);
                        }
                        // Rechecked after each pump, so a machine created by an event handler
                        // during DoEvents ends the wait.
                        _ShouldRun = _Devices.Count > 0;
                    }
                }
                else if (PeekMessage.HasMessage == true)
                {
                    //Pump the calls to the window.
                    Application.DoEvents();
                }

                // When a machine's Run throws, the loop stops at that machine. i still holds its
                // index, so only that machine is removed. The rest of that pass is skipped, and
                // the next pass resumes with the remaining machines.
                try
                {
                    //Cycle each device one at at time.
                    for (i = 0; i < _Devices.Count; i++)
                    {
                        _Devices[i].Run();
                    }
                }
                catch (Exception)
                {
                    _Devices.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:Drarevan.Emulation.Render.NesMachineManager`1"/> instance.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls, including the one from the finalizer, return here without doing
            // anything.
            if (_IsDisposed)
            {
                return;
            }

            _IsDisposed = true;
            if (_HostForm != null)
            {
                // Any exception from disposing the form is swallowed, and the reference is cleared
                // either way.
                try
                {
                    _HostForm.Dispose();
                }
                catch
                { }
                finally
                {
                    _HostForm = null;
                }
            }

            GC.SuppressFinalize(this);
        }

        public NesMachineHost CreateMachine()
        {
            // Uses the default configuration profile, with no surface control and default flags.
            return CreateMachine(NesConfigurationManager.Default);
        }

        public NesMachineHost CreateMachine(NesConfigurationProfile profile)
        {
            return CreateMachine(profile, null, MachineHostFlags.Default);
        }

        public NesMachineHost CreateMachine(NesConfigurationProfile profile, Control surfaceControl, MachineHostFlags flags)
        {
            // Adding the host to the list is what makes the next pass of Run start cycling it.
            NesMachineHost host = new NesMachineHost(profile, surfaceControl, flags);
            _Devices.Add(host);

            return host;
        }

        private void HostForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _ShouldQuit = true;
        }

        private void HostForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        public NesMachineHost this[int index]
        {
            get
            {
                return _Devices[index];
            }
        }

        public bool ShouldQuit
        {
            get { return _ShouldQuit; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it change what Run cycles.
        /// </summary>
        public IList<NesMachineHost> HostedDevices
        {
            get { return _Devices; }
        }
    }
}
