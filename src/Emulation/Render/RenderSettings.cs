/*
 * Groups the graphics, audio and input settings used for rendering. The setters let one part be
 * swapped in place, and Clone and Equals work part by part.
 */
using System;
using Drarevan.Emulation.Render.Audio;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.Render.Input;

namespace Drarevan.Emulation.Render
{
    [Serializable]
    public class RenderSettings : ICloneable, IEquatable<RenderSettings>
    {
        private GraphicRenderSettings _GraphicsSettings;
        private SoundDeviceSettings _AudioSettings;
        private ControllerSettings _InputSettings;

        public RenderSettings(GraphicRenderSettings graphicsRender, SoundDeviceSettings audioSettings, ControllerSettings controllerSettings)
        {
            _GraphicsSettings = graphicsRender;
            _AudioSettings = audioSettings;
            _InputSettings = controllerSettings;
        }

        public GraphicRenderSettings GraphicsSettings
        {
            get { return _GraphicsSettings; }
            set { _GraphicsSettings = value; }
        }

        public SoundDeviceSettings AudioSettings
        {
            get { return _AudioSettings; }
            set { _AudioSettings = value; }
        }

        public ControllerSettings InputSettings
        {
            get { return _InputSettings; }
            set { _InputSettings = value; }
        }





        #region ICloneable Members

        public RenderSettings Clone()
        {
            // Each part is cloned by its own Clone method, so a null part throws
            // NullReferenceException here.
            return new RenderSettings(_GraphicsSettings.Clone(), _AudioSettings.Clone(), _InputSettings.Clone());
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region IEquatable<RenderSettings> Members

        /// <summary>
        /// Equal when the graphics, audio and input settings are each equal.
        /// </summary>
        public bool Equals(RenderSettings other)
        {
            // other != null is a reference check, since this class defines no == operator. Each
            // part's Equals is called on this object's parts, so a null part here throws.
            return other != null && _GraphicsSettings.Equals(other._GraphicsSettings) &&
                _AudioSettings.Equals(other._AudioSettings) && _InputSettings.Equals(other._InputSettings);
        }

        #endregion
    }
}
