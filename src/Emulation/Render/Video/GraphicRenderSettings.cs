/*
 * Serves as the abstract base of video render settings and registers every subclass with the base
 * as a Video device type. It keeps the full-screen choice, which starts true. The palette is
 * created on first read and reused after that. The surface control style is the same for every
 * subclass unless one overrides it.
 */
using System.Windows.Forms;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.PPU;

namespace Drarevan.Emulation.Render.Video
{
    [System.Serializable]
    public abstract class GraphicRenderSettings : RenderDeviceSettings<GraphicRenderCapabilities, GraphicRenderSettings, GraphicRender>
    {
        #region --- Constructors. ---
        protected GraphicRenderSettings(RenderDeviceItem item)
            : base(item, RenderDeviceType.Video)
        {
        }
        #endregion

        #region --- Instance Fields. ---
        private ResolutionDepthSettings _FullscreenResolution;
        private ResolutionDepthSettings _WindowedResolution;
        private bool _IsFullScreen = true;
        private ColorPaletteSettings _Palette;
        #endregion

        #region - Properties. ---
        public virtual bool IsFullScreen
        {
            get { return _IsFullScreen; }
            set { _IsFullScreen = value; }
        }

        public virtual ColorPaletteSettings Palette
        {
            get
            { 
                // The default palette is created on the first read and the same object is returned
                // afterwards.
                if( _Palette == null )
                {
                    _Palette = ColorPaletteSettings.CreateDefault();
                }

                return _Palette;
            }
        }

        public virtual ControlStyles SurfaceControlStyle
        {
            get
            {
                // These WinForms styles make the control draw itself. The background is never
                // erased, and all painting happens in the paint handler, so the render surface
                // does not flicker between frames.
                return ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque  |
                    ControlStyles.UserPaint;
            }
        }
        #endregion

    }
}
