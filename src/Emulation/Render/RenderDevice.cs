namespace Drarevan.Emulation.Render
{
    using System;

    /// <summary>
    /// An dynamic base class for rendering a <see cref="NesMachine"/>.
    /// <remarks>
    /// A wrapper around the render mechanism of a host OS / framework.
    /// </remarks>
    /// </summary>
    public abstract class RenderDevice<TCaps, TDeviceSettings, TRenderBase> : IDisposable
        where TCaps : RenderDeviceCapabilities<TCaps, TDeviceSettings, TRenderBase>
        where TDeviceSettings : RenderDeviceSettings<TCaps, TDeviceSettings, TRenderBase>
        where TRenderBase : RenderDevice<TCaps, TDeviceSettings, TRenderBase>
    {
        private readonly RenderDeviceType _DeviceType;
        private TDeviceSettings _DeviceSettings;
        private bool _IsDisposed;

        protected SurfaceAreaControl _SurfaceControl;
        protected NesMachineHost _NesMachineHost;

        protected internal RenderDevice(TDeviceSettings settings)
        {
            _DeviceSettings = settings;
        }

        /// <summary>
        /// The finalizer still runs OnDispose when Dispose was never called, so an override must
        /// not touch other managed objects that may already be finalized.
        /// </summary>
        ~RenderDevice()
        {
            if (_IsDisposed)
                return;

            _IsDisposed = true;
            OnDispose();
        }

        /// <summary>
        /// Initializes the device's resources.
        /// </summary> 
        public void InitDevice()
        {
            // Settings are read only here, so changing DeviceSettings has no effect until
            // InitDevice runs again.
            OnRecreateDevice();
        }

        /// <summary>
        /// Disposes the current instance releasing all of its resources.
        /// </summary>
        public void Dispose()
        {
            if (_IsDisposed)
                return;

            // The flag is set before OnDispose, so a second Dispose or the finalizer will not
            // release twice.
            _IsDisposed = true;
            OnDispose();
            // Once resources are released, the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When implemented on a inherited classed recreates the device with new settings.
        /// </summary>
        protected abstract void OnRecreateDevice();

        /// <summary>
        /// Invoked when a given instance has being disposed.
        /// </summary>
        protected abstract void OnDispose();

        /// <summary>
        /// Called when the a surface control has been attached 
        /// to this device.
        /// </summary>
        /// <param name="newValue">
        /// The newly attached surface area.
        /// </param>
        protected virtual void OnSurfaceAttached(SurfaceAreaControl newValue)
        { }

        protected virtual void OnMachineAttached()
        { }

        /// <summary>
        /// The device settings for the current device.
        /// </summary>
        /// <remarks>
        /// The settings can be changed at any time, including while rendering however,
        /// modifying the settings wont update the current rendering device - you 
        /// must call <see cref="InitDevice"/> again.
        /// </remarks>
        public virtual TDeviceSettings DeviceSettings
        {
            get { return _DeviceSettings; }
            set { _DeviceSettings = value; }
        }

        internal NesMachineHost NesHost
        {
            get { return _NesMachineHost; }
            // Setting the host always calls OnMachineAttached, even when the value is null, so
            // overrides must handle a detach.
            set
            {
                _NesMachineHost = value;
                OnMachineAttached();
            }
        }

        internal virtual SurfaceAreaControl SurfaceControl
        {
            get { return _SurfaceControl; }
            set
            {
                // The exception names "surfaceAreaControl" rather than "value".
                if (value == null)
                    throw new ArgumentNullException("surfaceAreaControl");

                // The hook runs before the field is assigned, so an override still sees the
                // previous control in _SurfaceControl.
                OnSurfaceAttached(value);
                _SurfaceControl = value;
            }
        }
    }
}
