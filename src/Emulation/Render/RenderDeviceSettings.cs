/*
 * Serializable base for one device's settings, bound to the RenderDeviceItem whose name, id and
 * type it exposes. Subclasses create the device, check validity, compare settings and report
 * capabilities. Cloning goes through SerializationHelper, and the untyped ICloneable.Clone
 * forwards to the typed virtual one, so overrides apply to both.
 */
using System;
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Render
{
    [Serializable]
    public abstract class RenderDeviceSettings<TCaps, TDeviceSettings, TRenderBase> : ICloneable, IEquatable<TDeviceSettings>
        where TCaps : RenderDeviceCapabilities<TCaps, TDeviceSettings, TRenderBase>
        where TDeviceSettings : RenderDeviceSettings<TCaps, TDeviceSettings, TRenderBase>
        where TRenderBase : RenderDevice<TCaps, TDeviceSettings, TRenderBase>
    {


        private readonly RenderDeviceItem _Item;

        protected internal RenderDeviceSettings(RenderDeviceItem deviceItem, RenderDeviceType deviceType)
        {
            // An item whose RenderType differs from the expected type throws ArgumentException,
            // and a null item throws NullReferenceException here.
            if (deviceType != deviceItem.RenderType)
                throw new ArgumentException();
            this._Item = deviceItem;
        }

        public abstract TRenderBase CreateDevice();

        public abstract bool IsValid();

        public abstract bool Equals(TDeviceSettings other);

        public virtual TDeviceSettings Clone()
        {
            // as yields null if the copy is not a TDeviceSettings.
            return SerializationHelper.Clone(this) as TDeviceSettings;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public string DeviceName
        {
            get { return this._Item.Name; }
        }

        public object DeviceId
        {
            get { return this._Item.Id; }
        }

        public RenderDeviceType RenderDeviceType
        {
            get { return this._Item.RenderType; }
        }

        public RenderDeviceItem DeviceItem
        {
            get { return this._Item; }
        }

        public abstract TCaps Capabilities { get; }
    }
}
