// Stand-in for Managed DirectX's DirectDraw: a surface is 32-bit memory handed out by Lock; Draw
// copies and stretches with a source colour key; the primary surface is the size of the screen,
// and what is drawn into it is shown through System.Drawing in the window of its clipper.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectDraw
{
    [Flags]
    public enum CreateFlags
    {
        Default = 0,
        EmulationOnly = 0x1,
        HardwareOnly = 0x2
    }

    [Flags]
    public enum CooperativeLevelFlags
    {
        Normal = 0x8
    }

    [Flags]
    public enum LockFlags
    {
        WriteOnly = 0x20,
        DoNotWait = 0x4000
    }

    [Flags]
    public enum DrawFlags
    {
        Wait = 0x1000000,
        DoNotWait = 0x8000000,
        KeySource = 0x8000
    }

    [Flags]
    public enum ColorKeyFlags
    {
        SourceDraw = 0x8
    }

    public class DrawEffects
    {
    }

    public struct ColorKey
    {
        public int ColorSpaceLowValue;
        public int ColorSpaceHighValue;
    }

    public class SurfaceCaps
    {
        public bool PrimarySurface;
        public bool OffScreenPlain;
    }

    public class SurfaceDescription
    {
        private SurfaceCaps _SurfaceCaps = new SurfaceCaps();

        public int Width;
        public int Height;

        public SurfaceCaps SurfaceCaps
        {
            get { return _SurfaceCaps; }
        }

        public void Clear()
        {
            Width = 0;
            Height = 0;
            _SurfaceCaps = new SurfaceCaps();
        }
    }

    public class LockedData
    {
        internal LockedData(GraphicsStream data, int pitch)
        {
            Data = data;
            Pitch = pitch;
        }

        public GraphicsStream Data { get; private set; }
        public int Pitch { get; private set; }
        public int RGBBitCount
        {
            // This stub always reports 32 bits per pixel, whereas DirectDraw reports the bit depth
            // of the surface's actual pixel format.
            get { return 32; }
        }
    }

    public class Device : IDisposable
    {
        public Device(Guid driverGuid)
        {
        }

        /// <summary>
        /// Both constructors ignore their argument, while DirectDraw creates its object for the
        /// given driver or with the given creation flags.
        /// </summary>
        public Device(CreateFlags flags)
        {
        }

        public bool Disposed { get; private set; }

        /// <summary>
        /// In this stub the control and flags are ignored, whereas DirectDraw uses this call to set
        /// how the application shares the display.
        /// </summary>
        public void SetCooperativeLevel(Control control, CooperativeLevelFlags flags)
        {
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }

    public class Clipper
    {
        public Clipper(Device device)
        {
        }

        public Control Window { get; set; }
    }

    public class Surface
    {
        /// <summary>
        /// Surfaces have no alpha channel: the unused top byte is set when pixels are copied, so
        /// System.Drawing shows them opaque.
        /// </summary>
        private const int _Opaque = unchecked((int)0xFF000000);

        private readonly PixelMemory _Memory;
        private readonly bool _IsPrimary;
        private ColorKey _ColorKey;

        public Surface(SurfaceDescription description, Device device)
        {
            _IsPrimary = description.SurfaceCaps.PrimarySurface;
            Size size = _IsPrimary ? Screen.PrimaryScreen.Bounds.Size : new Size(description.Width, description.Height);
            _Memory = new PixelMemory(size.Width, size.Height);
        }

        public Clipper Clipper { get; set; }

        public Color FillColor { get; set; }

        public SurfaceDescription SurfaceDescription
        {
            get
            {
                SurfaceDescription description = new SurfaceDescription();
                description.Width = _Memory.Width;
                description.Height = _Memory.Height;
                description.SurfaceCaps.PrimarySurface = _IsPrimary;
                description.SurfaceCaps.OffScreenPlain = !_IsPrimary;
                return description;
            }
        }

        /// <summary>
        /// Only a source key is kept: Draw with KeySource skips the source pixels that match it.
        /// </summary>
        public void SetColorKey(ColorKeyFlags flags, ColorKey key)
        {
            if ((flags & ColorKeyFlags.SourceDraw) == ColorKeyFlags.SourceDraw)
                _ColorKey = key;
        }

        /// <summary>
        /// The flags are ignored here and the memory is always handed out at once; DirectDraw's
        /// Lock honours flags such as DoNotWait.
        /// </summary>
        public LockedData Lock(Rectangle rectangle, LockFlags flags)
        {
            return new LockedData(new GraphicsStream(_Memory.At(rectangle.X, rectangle.Y)), _Memory.Pitch);
        }

        /// <summary>
        /// Unlock does nothing in this stub, whereas in DirectDraw a locked surface must be
        /// unlocked before it can be drawn again.
        /// </summary>
        public void Unlock(Rectangle rectangle)
        {
        }

        public unsafe void ColorFill(Color color)
        {
            int value = color.ToArgb();
            for (int y = 0; y < _Memory.Height; y++)
            {
                int* row = (int*)_Memory.At(0, y);
                for (int x = 0; x < _Memory.Width; x++)
                    row[x] = value;
            }
            Show();
        }

        /// <summary>
        /// Copies the source rectangle stretched onto the destination rectangle, nearest pixel;
        /// with KeySource, source pixels whose colour equals the source's colour key are skipped.
        /// </summary>
        public unsafe void Draw(Rectangle destination, Surface source, Rectangle sourceRectangle, DrawFlags flags, DrawEffects effects)
        {
            bool useKey = (flags & DrawFlags.KeySource) == DrawFlags.KeySource;
            int key = source._ColorKey.ColorSpaceLowValue & 0xFFFFFF;
            Rectangle visible = Rectangle.Intersect(destination, new Rectangle(0, 0, _Memory.Width, _Memory.Height));

            for (int y = visible.Top; y < visible.Bottom; y++)
            {
                int sourceY = sourceRectangle.Y + (int)((long)(y - destination.Y) * sourceRectangle.Height / destination.Height);
                int* sourceRow = (int*)source._Memory.At(0, sourceY);
                int* row = (int*)_Memory.At(0, y);
                for (int x = visible.Left; x < visible.Right; x++)
                {
                    int pixel = sourceRow[sourceRectangle.X + (int)((long)(x - destination.X) * sourceRectangle.Width / destination.Width)];
                    if (!useKey || (pixel & 0xFFFFFF) != key)
                        row[x] = pixel | _Opaque;
                }
            }
            Show();
        }

        public void Draw(Surface source, DrawFlags flags)
        {
            Rectangle whole = new Rectangle(0, 0, source._Memory.Width, source._Memory.Height);
            Draw(new Rectangle(0, 0, _Memory.Width, _Memory.Height), source, whole, flags & ~DrawFlags.KeySource, null);
        }

        /// <summary>
        /// A primary surface shows the part of the screen under its clipper's window in that window.
        /// </summary>
        private void Show()
        {
            Control window = Clipper == null ? null : Clipper.Window;
            if (!_IsPrimary || window == null || window.IsDisposed || !window.IsHandleCreated)
                return;

            Rectangle client = window.RectangleToScreen(window.ClientRectangle);
            Rectangle area = Rectangle.Intersect(client, new Rectangle(0, 0, _Memory.Width, _Memory.Height));
            if (area.Width <= 0 || area.Height <= 0)
                return;

            using (Bitmap view = new Bitmap(area.Width, area.Height, _Memory.Pitch, PixelFormat.Format32bppRgb, _Memory.At(area.X, area.Y)))
            using (Graphics graphics = window.CreateGraphics())
            {
                graphics.DrawImageUnscaled(view, area.X - client.X, area.Y - client.Y);
            }
        }
    }
}
