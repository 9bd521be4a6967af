// Stand-in for Managed DirectX's Direct3D: one adapter, textures kept in plain memory that
// LockRectangle hands out, and a device whose Present shows nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType
    {
        Hardware = 1
    }

    [Flags]
    public enum CreateFlags
    {
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40,
        PureDevice = 0x10
    }

    public enum SwapEffect
    {
        Discard = 1
    }

    public enum DepthFormat
    {
        D16 = 80
    }

    public enum Format
    {
        A8R8G8B8 = 21
    }

    public enum Pool
    {
        Managed = 1
    }

    [Flags]
    public enum ClearFlags
    {
        Target = 1
    }

    [Flags]
    public enum LockFlags
    {
        None = 0
    }

    [Flags]
    public enum SpriteFlags
    {
        None = 0
    }

    public enum Filter
    {
        Point = 1
    }

    [Flags]
    public enum Usage
    {
        None = 0
    }

    public class AdapterDetails
    {
        public string Description
        {
            get { return "Stand-in adapter"; }
        }

        public override string ToString()
        {
            return Description;
        }
    }

    public class AdapterInformation
    {
        private readonly AdapterDetails _Information = new AdapterDetails();

        public AdapterDetails Information
        {
            get { return _Information; }
        }
    }

    public class AdapterListCollection
    {
        private readonly AdapterInformation _Default = new AdapterInformation();

        public int Count
        {
            get { return 1; }
        }

        public AdapterInformation this[int index]
        {
            get
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                return _Default;
            }
        }

        public AdapterInformation Default
        {
            get { return _Default; }
        }
    }

    public struct DeviceCaps
    {
        public bool SupportsHardwareTransformAndLight
        {
            get { return false; }
        }

        public bool SupportsPureDevice
        {
            get { return false; }
        }
    }

    public struct Caps
    {
        public DeviceCaps DeviceCaps
        {
            get { return new DeviceCaps(); }
        }
    }

    public static class Manager
    {
        private static readonly AdapterListCollection _Adapters = new AdapterListCollection();

        public static AdapterListCollection Adapters
        {
            get { return _Adapters; }
        }

        /// <summary>
        /// Always reports no hardware transform and lighting and no pure device, whatever the
        /// adapter, where Managed DirectX reports the driver's real capabilities.
        /// </summary>
        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            return new Caps();
        }
    }

    public class PresentParameters
    {
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public int BackBufferCount { get; set; }
    }

    public class SurfaceDescription
    {
        internal SurfaceDescription(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class Device
    {
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags flags, PresentParameters presentationParameters)
        {
        }

        public event EventHandler DeviceReset;

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void Present()
        {
        }

        /// <summary>
        /// The stand-in device holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Texture
    {
        private readonly PixelMemory _Memory;

        public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
        {
            _Memory = new PixelMemory(width, height);
        }

        /// <summary>
        /// Takes only the bitmap's size and copies none of its pixels, unlike Managed DirectX,
        /// which fills the texture from the image.
        /// </summary>
        public Texture(Device device, Bitmap image, Usage usage, Pool pool)
            : this(device, image.Width, image.Height, 1, usage, Format.A8R8G8B8, pool)
        {
        }

        public GraphicsStream LockRectangle(int level, LockFlags flags)
        {
            return new GraphicsStream(_Memory.Bits);
        }

        public void UnlockRectangle(int level)
        {
        }

        public SurfaceDescription GetLevelDescription(int level)
        {
            return new SurfaceDescription(_Memory.Width, _Memory.Height);
        }

        public void Dispose()
        {
            _Memory.Free();
        }
    }

    public static class TextureLoader
    {
        /// <summary>
        /// Ignores srcFile and gives a blank texture of the requested size, where Managed DirectX
        /// loads the image from the file.
        /// </summary>
        public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage,
            Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
        {
            return new Texture(device, width, height, mipLevels, usage, format, pool);
        }
    }

    public class Sprite : IDisposable
    {
        public Sprite(Device device)
        {
        }

        public void Begin(SpriteFlags flags)
        {
        }

        /// <summary>
        /// Draws nothing, unlike Managed DirectX, which draws the texture region with the sprite.
        /// </summary>
        public void Draw2D(Texture srcTexture, Rectangle srcRectangle, SizeF destinationSize, PointF position, Color color)
        {
        }

        public void End()
        {
        }

        public void Dispose()
        {
        }
    }
}
