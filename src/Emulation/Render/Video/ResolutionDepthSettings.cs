using System;
using System.Drawing;

namespace Drarevan.Emulation.Render.Video
{
    /// <summary>
    /// Set structure that holds information about the resolution and video mode settings. This structure is immutable.
    /// </summary>
    [Serializable]
    public struct ResolutionDepthSettings
    {
        #region Fields
        private readonly Size _Resolution;
        private readonly byte _ColorDepth;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructions a new setting within the scope of the specified parameters.
        /// </summary>
        /// <param name="resolution">Screen resolution to be used in the current display mode.</param>
        /// <param name="depth">Color depth of the current display mode.</param>
        public ResolutionDepthSettings(Size resolution, byte depth)
        {
            // Only the upper limit is checked, so depths below 8, including 0, are accepted.
            if(depth > 64)
                throw new ArgumentOutOfRangeException("depth", depth, "The color depth must be between 8 and 64 !");

            _ColorDepth = depth;
            _Resolution = resolution;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the resolution of the video player.
        /// </summary>
        public Size Resolution
        {
            get { return _Resolution; }
        }

        /// <summary>
        /// Gets the color depth of the video player.
        /// </summary>
        public int ColorDepth
        {
            get { return _ColorDepth; }
        }
        #endregion
    }
}
