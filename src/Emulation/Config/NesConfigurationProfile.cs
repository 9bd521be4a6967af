/*
 * A named configuration profile that pairs machine settings with one RenderSettings object. Its
 * graphics, audio and input properties are read-only and read through to that object.
 */
using System;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Audio;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.Render.Input;
using Drarevan.Emulation.Util;

namespace Drarevan.Emulation.Config
{
    [Serializable]
    public class NesConfigurationProfile : ICloneable
    {
        #region Fields
        private string _Name;
        private RenderSettings _RenderSettings;
        private NesMachineSettings _MachineSettings;
        #endregion


        internal NesConfigurationProfile(string name, NesMachineSettings machineSettings)
        {
        }

        internal NesConfigurationProfile(string name, NesMachineSettings machineSettings, RenderSettings renderSettings)
        {
            _Name = name;
            _MachineSettings = machineSettings;
            _RenderSettings = renderSettings;
        }

        #region Properties

        public string Name
        {
            get { return _Name; }
        }


        public NesMachineSettings MachineSettings
        {
            get { return _MachineSettings; }
        }

        /// <summary>
        /// Reads through the held RenderSettings on every get, so a part replaced through that
        /// object's setters shows up here at once.
        /// </summary>
        public GraphicRenderSettings GraphicsSettings
        {
            get { return _RenderSettings.GraphicsSettings; }
        }

        public SoundDeviceSettings AudioSettings
        {
            get { return _RenderSettings.AudioSettings; }
        }

        public ControllerSettings InputSettings
        {
            get { return _RenderSettings.InputSettings; }
        }

        /// <summary>
        /// Gives internal code the same RenderSettings instance, not a copy, so setting a part on
        /// it changes this profile.
        /// </summary>
        internal RenderSettings Settings
        {
            get { return _RenderSettings; }
        }


        #endregion




        #region ICloneable Members

        /// <summary>
        /// A deep copy: the copy shares no settings object with this profile.
        /// </summary>
        public NesConfigurationProfile Clone()
        {
            // The as cast yields null, rather than throwing, if the helper returns an object of
            // some other type.
            return SerializationHelper.Clone(this) as NesConfigurationProfile;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion
    }
}
