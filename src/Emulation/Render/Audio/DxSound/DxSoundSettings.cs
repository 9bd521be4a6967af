/*
 * Holds sound device settings that create DxSoundRender instances. Clone goes through
 * SerializationHelper, and the class is marked serializable. Validity compares the device name
 * with the default device of a freshly built capabilities object. Equality requires the same
 * concrete type, the same name and an equal device id. CreateRender and CreateDevice do the same
 * thing, each returning a new render.
 */
using System;
using Drarevan.Emulation.Render.Audio;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Render.Audio.DxSound
{
    [Serializable]
    public class DxSoundSettings : SoundDeviceSettings
    {
        #region --- Constructor. ---
        public DxSoundSettings(RenderDeviceItem deviceId)
            : base(deviceId)
        {
        }
        #endregion

        #region Overrides of SoundDevice

        public override SoundDeviceSettings Clone()
        {
            return SerializationHelper.Clone(this) as SoundDeviceSettings;
        }

        /// <summary>
        /// Valid when the device is the capabilities' default device.
        /// </summary>
        public override bool IsValid()
        {
            // Each read of Capabilities builds a new DxSoundCapabilities object, so this check
            // queries it afresh on every call.
            return Capabilities.DefaultDevice.Name == DeviceName;
        }

        /// <summary>
        /// Equal when both use the same device.
        /// </summary>
        public override bool Equals(SoundDeviceSettings other)
        {
            DxSoundSettings settings = other as DxSoundSettings;
            // object.Equals treats two null ids as equal and does not throw when either id is
            // null.
            return settings != null && settings.DeviceName == DeviceName && object.Equals(settings.DeviceId, DeviceId);
        }

        public override SoundDevice CreateRender()
        {
            return new DxSoundRender(this);
        }

        public override SoundDevice CreateDevice()
        {
            return new DxSoundRender(this);
        }

        public override SoundDeviceCapabilities Capabilities
        {
            get { return new DxSoundCapabilities(); }
        }

        #endregion
    }
}
