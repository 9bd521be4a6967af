using System;
using Drarevan.Emulation.Render.Audio;
using Drarevan.Emulation.Render;

namespace Drarevan.Emulation.Render.Audio.DxSound
{
    /// <summary>
    /// DirectSound output settings.
    /// </summary>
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
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool IsValid()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Equals(SoundDeviceSettings other)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateRender and CreateDevice both build a new render bound to these settings.
        /// </summary>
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
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
