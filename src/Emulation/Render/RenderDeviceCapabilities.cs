/*
 * Generic base describing one kind of render device. Its type and instance limit are fixed at
 * construction, while subclasses list the available devices, name a default and build settings for
 * a device. The self-referencing type parameters tie each capabilities class to its settings and
 * device classes.
 */
using System.Collections.Generic;
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Render
{
    public abstract class RenderDeviceCapabilities<TCaps, TDeviceSettings, TRenderBase>
        where TCaps : RenderDeviceCapabilities<TCaps, TDeviceSettings, TRenderBase>
        where TDeviceSettings : RenderDeviceSettings<TCaps, TDeviceSettings, TRenderBase>
        where TRenderBase : RenderDevice<TCaps, TDeviceSettings, TRenderBase>
    {
        int _MaxInstance;

        RenderDeviceType _DeviceType;

        protected internal RenderDeviceCapabilities(RenderDeviceType deviceType, int maxInstance)
        {
            this._DeviceType = deviceType;
            this._MaxInstance = maxInstance;
        }

        public abstract RenderDeviceItem DefaultDevice { get; }

        public abstract TDeviceSettings CreateSettings(RenderDeviceItem item);

        public abstract IList<RenderDeviceItem> GetDevices();

        public int MaxInstance
        {
            get { return this._MaxInstance; }
        }

        public virtual TDeviceSettings DefaultSettings
        {
            // Builds new settings from DefaultDevice on every read.
            get { return this.CreateSettings(this.DefaultDevice); }
        }
    }
}
