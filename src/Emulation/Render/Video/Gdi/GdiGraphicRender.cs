/*
 * Draws frames with GDI+. Each DrawScreen call fills a 256 by 256 bitmap through WriteTable and
 * DrawSprites, scales it onto an off-screen frame buffer, and then copies that buffer to the
 * surface control. OnRecreateDevice builds the bitmaps and Graphics objects and must run before
 * DrawScreen. OnDispose and each recreate release those objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace Drarevan.Emulation.Render.Video.Gdi
{
    public class GdiGraphicRender : GraphicRender
    {
        private Bitmap _NameTableImage;
        private Bitmap _FrameBuffer;

        private Graphics _ScreenGraphics;
        private Graphics _BackBufferGraphics;
        private PixelFormat _PixelFormat = PixelFormat.Format32bppArgb;

        public GdiGraphicRender(GdiRenderSettings settings) : base(settings)
        {
        }

        public override void DrawScreen()
        {
            BitmapData data = _NameTableImage.LockBits(new Rectangle(0, 0, _NameTableImage.Width, _NameTableImage.Height),
                ImageLockMode.WriteOnly, _PixelFormat);

            // Both writers get the locked pixel buffer, its stride, and 4, which is the byte size
            // of one Format32bppArgb pixel; the sprites are written after the table.
            WriteTable(data.Scan0, data.Stride, 4);

            DrawSprites(data.Scan0, data.Stride, 4);

            _NameTableImage.UnlockBits(data);

            MemoryStream stream = new MemoryStream();

            _NameTableImage.Save(stream, ImageFormat.Bmp);
            stream.Position = 0;

            // The bitmap is sent through a BMP round trip, read back from the stream's start, then
            // Pink is made transparent, so Pink pixels let the background fill show through.
            // The copy is drawn and dropped; the name table bitmap is locked again next frame.
            using (Bitmap frame = Image.FromStream(stream) as Bitmap)
            {
                frame.MakeTransparent(Color.Pink);

                using (SolidBrush background = new SolidBrush(Ppu.BackgroundColor))
                    _BackBufferGraphics.FillRectangle(background, RenderArea);
                // The 256 by 256 image is stretched to the surface control's current size on the
                // back buffer.
                _BackBufferGraphics.DrawImage(frame, 0, 0, SurfaceControl.Width, SurfaceControl.Height);
            }

            // Only at this step does the finished frame reach the screen, in a single draw from
            // the frame buffer.
            _ScreenGraphics.DrawImage(_FrameBuffer, new Point(0, 0));
        }

        protected override void OnRecreateDevice()
        {
            // Releases the previous objects before building new ones.
            Dispose(_NameTableImage, _FrameBuffer, _BackBufferGraphics, _ScreenGraphics);

            _NameTableImage = new Bitmap(256, 256, _PixelFormat);
            // The frame buffer follows the renderer's Width and Height, while the name table
            // bitmap stays 256 by 256.
            _FrameBuffer = new Bitmap(Width, Height, _PixelFormat);

            _ScreenGraphics = Graphics.FromHwnd(SurfaceControl.Handle);
            _BackBufferGraphics = Graphics.FromImage(_FrameBuffer);
        }

        protected override void OnUpdateRenderSettings(GraphicRenderSettings renderSettings)
        {

        }

        /// <summary>
        /// Disposes each argument in turn, skipping nulls and swallowing every exception so that
        /// one failure does not stop the rest.
        /// </summary>
        private void Dispose(params IDisposable[] args)
        {
            for(int i = 0; i < args.Length; i++)
            {
                try
                {
                    if(args[i] != null)
                        args[i].Dispose();
                }
                catch(ObjectDisposedException)
                {
                    Console.WriteLine("Ignored the disposed");
                }
                catch(Exception)
                {
                }
            }
        }

        protected override void OnDispose()
        {
            Dispose(_NameTableImage, _FrameBuffer, _BackBufferGraphics, _ScreenGraphics);
        }

        


        private void SurfaceControl_Resize(object sender, EventArgs e)
        {
            
        }


    }
}
