#region Using Statements

using System.Collections.Generic;

#endregion

namespace Drarevan.Emulation.Render.Audio.DxSound
{
    public class DxSoundCapabilities : SoundDeviceCapabilities
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DxSoundCapabilities"/> class.
        /// </summary>
        public DxSoundCapabilities()
            :base(1)
        {

        }

        /// <summary>
        /// Gets the default renderable device.
        /// </summary>
        public override RenderDeviceItem DefaultDevice
        {
            get
            {
                return new RenderDeviceItem("None", "jj", RenderDeviceType.Audio, 0);
            }
        }

        /// <summary>
        /// Creates the settings.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override SoundDeviceSettings CreateSettings(RenderDeviceItem item)
        {
            // Settings are built for the requested item.
            return new DxSoundSettings(item);
        }

        /// <summary>
        /// Gets the devices.
        /// </summary>
        /// <returns></returns>
        public override IList<RenderDeviceItem> GetDevices()
        {
            // An empty array is a fixed-size list, so callers cannot add to it.
            return new RenderDeviceItem[0];
        }
    }
}
