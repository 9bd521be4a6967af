/*
 * Draws the PPU picture with Managed DirectDraw using three surfaces. These are a 256x256
 * offscreen image, a back buffer sized like the primary surface, and the primary surface clipped
 * to the surface control. OnRecreateDevice builds the device and all three surfaces, and it must
 * run before DrawScreen. Each DrawScreen writes tiles and then sprites into the locked image and
 * fills the back buffer with the PPU background color. It then blits the image at the control's
 * screen rectangle, with pink skipped, and copies the back buffer to the primary surface.
 */
using System;
using Microsoft.DirectX.DirectDraw;
using System.Drawing;
using Drarevan.Emulation.PPU;

namespace Drarevan.Emulation.Render.Video.DirectDraw
{
    public class DirectDrawGraphicRender : GraphicRender
    {
        /// <summary>
        /// The whole 256x256 image surface. It is used for locking, unlocking and as the blit
        /// source.
        /// </summary>
        private static readonly Rectangle _sourceRectangle = new Rectangle(0, 0, 256, 256);

        private Device _RenderDevice;
        private bool _IsDisposed;

        private Surface _NameTableImage;
        private Surface _BackBuffer;
        private Surface _FrameBuffer;
        private Rectangle _drawLocation;
        private DrawEffects effects = new DrawEffects();

        public DirectDrawGraphicRender(DirectDrawRenderSettings settings)
            : base(settings)
        {
            
        }

        protected override void OnUpdateRenderSettings(GraphicRenderSettings renderSettings)
        {
            // Any settings that are not DirectDrawRenderSettings are rejected with an
            // ArgumentException.
            DirectDrawRenderSettings ddSettings = renderSettings as DirectDrawRenderSettings;
            if (ddSettings == null)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Updates the graphics device with new display information.
        /// </summary>
        public override void DrawScreen()
        {
            // The pointer, the row pitch in bytes and the bytes per pixel are passed on; for
            // example, a 32-bit surface gives 32 / 8 = 4. Sprites are written after the background
            // tiles into the same locked image.
            LockedData data = _NameTableImage.Lock(_sourceRectangle, LockFlags.WriteOnly | LockFlags.DoNotWait);

            WriteTable(
                data.Data.InternalData,
                data.Pitch,
                (byte)(data.RGBBitCount / 8));
                
            DrawSprites(
                data.Data.InternalData,
                data.Pitch,
                (byte)(data.RGBBitCount / 8));

            // The image must be unlocked before DirectDraw can use it as a blit source below.
            _NameTableImage.Unlock(_sourceRectangle);

            //paint the backbuffer background onto it.
            _BackBuffer.ColorFill(Ppu.BackgroundColor);

            // Screen coordinates, because the primary surface covers the whole screen. This is
            // computed each frame, so the picture follows the window when it moves.
            _drawLocation = _SurfaceControl.RectangleToScreen(
                new Rectangle(
                    new Point(0, 0),
                    _SurfaceControl.Size));

            //draw the current rectangle to the buffer.
            _BackBuffer.Draw(_drawLocation, _NameTableImage, _sourceRectangle, DrawFlags.DoNotWait | DrawFlags.KeySource, effects);

            //Copy the back buffer to the DirectDraw surface.
            _FrameBuffer.Draw(_BackBuffer, DrawFlags.Wait);
        }

        private void SurfaceControl_Resize(object sender, EventArgs e)
        {
            
        }

        protected override void OnDispose()
        {
            // Only the device is released here, and any error while disposing it is ignored.
            if (_RenderDevice != null && _RenderDevice.Disposed == false)
            {
                try
                {
                    _RenderDevice.Dispose();
                }
                catch
                {
                }
            }
        }

        protected override void OnRecreateDevice()
        {
            DirectDrawRenderSettings settings = DeviceSettings as DirectDrawRenderSettings;

            // When the settings name a specific device, it is picked by GUID; otherwise the device
            // is built from the create flags.
            if (settings.IsDeviceSpecific == true)
            {
                _RenderDevice = new Device(settings.DeviceGuid);
            }
            else
            {
                _RenderDevice = new Device(settings.CreateFlags);
            }

            // The cooperative level is set against the surface control before any surface is
            // created.
            _RenderDevice.SetCooperativeLevel(_SurfaceControl, settings.CooperativeLevelFlags);

            SurfaceDescription descr = new SurfaceDescription();
            descr.Clear();

            // The primary surface is the visible display. The clipper confines drawing on it to
            // the surface control's window.
            descr.SurfaceCaps.PrimarySurface = true;
            _FrameBuffer = new Surface(descr, _RenderDevice);

            Clipper clipper = new Clipper(_RenderDevice);
            clipper.Window = _SurfaceControl;
            _FrameBuffer.Clipper = clipper;
            // The description is cleared between surfaces, so caps and sizes from one do not carry
            // over to the next.
            descr.Clear();

            // The back buffer matches the primary surface's size, so the screen coordinates from
            // RectangleToScreen map onto it directly.
            descr.Width = _FrameBuffer.SurfaceDescription.Width;
            descr.Height = _FrameBuffer.SurfaceDescription.Height;
            descr.SurfaceCaps.OffScreenPlain = true;
            _BackBuffer = new Surface(descr, _RenderDevice);
            _BackBuffer.FillColor = Color.Black;
            descr.Clear();

            #region Resource Initialization
            //initialize the surface and make it blocky
            descr.Width = 256;
            descr.Height = 256;
            descr.SurfaceCaps.OffScreenPlain = true;
            _NameTableImage = new Surface(descr, _RenderDevice);
            // Pink is both the low and the high end of the source color key, so only pixels of
            // exactly that color are skipped when blitting with KeySource.
            _NameTableImage.SetColorKey(
                ColorKeyFlags.SourceDraw, 
                new ColorKey()
                {
                    ColorSpaceHighValue = Color.Pink.ToArgb(),
                    ColorSpaceLowValue = Color.Pink.ToArgb()
                });

            #endregion
        }
    }
}
