/*
 * Draws the emulator screen with Direct3D onto the surface control. Recreating the device builds a
 * device and a 256 by 256 texture from the current settings. Each DrawScreen fills the texture
 * through WriteTable, clears to the PPU background color, draws the texture as a sprite and
 * presents the result. New settings trigger a rebuild only when they differ from the current ones.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Drarevan.Emulation.PPU;


namespace Drarevan.Emulation.Render.Video.Direct3d
{
    public class Dx3dGraphicRender : GraphicRender
    {
        private Device _RenderDevice;
        private Dx3dRenderSettings _Settings;

        private Texture _BackgroundTexture;
        private Sprite _BackgroundSprite;

        private bool _IsDisposed;


        public Dx3dGraphicRender(Dx3dRenderSettings settings)
            : base(settings)
        {
            _Settings = settings;
        }

        protected override void OnRecreateDevice()
        {
            // Without a surface control no device is made, so DrawScreen needs a surface set and a
            // device recreated first.
            if (this.SurfaceControl == null) return;

            try
            {
                // A device and texture made before are released first.
                OnDispose();
                _RenderDevice = new Device(
                    _Settings.DeviceIndex, 
                    _Settings.D3dDeviceType, 
                    SurfaceControl, 
                    _Settings.CreateFlags,
                    _Settings.PresentParam);


                _RenderDevice.DeviceReset += new EventHandler(RenderDevice_DeviceReset);

                // Zero levels asks for a full mipmap chain, and the managed pool lets Direct3D
                // restore the texture after a device reset; A8R8G8B8 uses four bytes per pixel.
                _BackgroundTexture = new Texture(_RenderDevice, 256, 256, 0, 0, Format.A8R8G8B8, Pool.Managed);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void RenderDevice_DeviceReset(object sender, EventArgs e)
        {
            
        }

        protected override void OnUpdateRenderSettings(GraphicRenderSettings renderSettings)
        {
            Dx3dRenderSettings dx = renderSettings as Dx3dRenderSettings;
            
            if (dx == null)
                throw new ArgumentException();
            // Equal settings keep the current device and texture.
            bool changed = !_Settings.Equals(dx);

            // Assigned before the rebuild, so OnRecreateDevice reads the new settings.
            _Settings = dx;
            if (changed)
                this.OnRecreateDevice();
        }

        protected override void OnDispose()
        {
            if (_BackgroundTexture != null)
                _BackgroundTexture.Dispose();
            if (_RenderDevice != null)
                _RenderDevice.Dispose();
        }

        public override void DrawScreen()
        {
            try
            {
                // A failure to fill the texture is written to the console and the frame is still
                // drawn, showing whatever the texture held before.
                CreateTable();
            }
            catch (Exception e)
            {
                Console.WriteLine(e); 
            }
            
            // The back buffer is cleared to the PPU background color before the scene draws over
            // it.
            _RenderDevice.Clear(ClearFlags.Target, Ppu.BackgroundColor, 1.0f, 0); 
            _RenderDevice.BeginScene();
            
            RenderBackground();

            RenderSprites(); 

            _RenderDevice.EndScene();
            _RenderDevice.Present();
        }

        private unsafe void CreateTable()
        {
            // Level 0 is locked for the whole texture; WriteTable receives the raw pointer, the
            // level's width in pixels and 4, the byte size of an A8R8G8B8 pixel, and the level
            // must be unlocked before drawing.
            GraphicsStream gs = this._BackgroundTexture.LockRectangle(0, LockFlags.None);
            SurfaceDescription desc = this._BackgroundTexture.GetLevelDescription(0);
            WriteTable(null, gs.InternalData, desc.Width, 4);
            this._BackgroundTexture.UnlockRectangle(0); 
        }

        protected void RenderBackground()
        { 
            Rectangle sourceRectangle = new Rectangle(0, 0, 256, 256);
            // A new sprite is made each frame and disposed when the using block ends.
            using (this._BackgroundSprite = new Sprite(this._RenderDevice))
            {
                _BackgroundSprite.Begin(Microsoft.DirectX.Direct3D.SpriteFlags.None);
                _BackgroundSprite.Draw2D(this._BackgroundTexture, sourceRectangle, new SizeF(this.Width, this.Height * 4), new PointF(0, 0), Color.White); 
                _BackgroundSprite.End(); 
            }            
        }

        private void RenderSprites()
        {
            
        }

        private void Test()
        {
            TextureLoader.FromFile(_RenderDevice, @"..\..\..\donut.bmp", 320, 384, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int)0xff000000));
            Texture t = new Texture(_RenderDevice, (Bitmap)System.Drawing.Image.FromFile(@"..\..\..\donut.bmp"), 0, Pool.Managed);
            Texture residentBackBuffer_ = new Texture(_RenderDevice, 256, 256, 1, 0, Format.A8R8G8B8, Pool.Managed);
            Texture pmt = new Texture(_RenderDevice, 256, 256, 1, 0, Format.A8R8G8B8, Pool.Managed);
        }
    }
}
