/*
 * Holds Direct3D video device settings whose device item id must be an AdapterDetails. DeviceIndex
 * finds that adapter's number in Manager.Adapters. CreateFlags queries that adapter's hardware
 * capabilities each time it is read and picks the vertex processing mode from them. PresentParam
 * builds windowed present parameters from the stored swap effect. CreateDevice hands the settings
 * to a new Dx3dGraphicRender, and IsValid checks the same id type that DeviceIndex needs.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Video;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace Drarevan.Emulation.Render.Video.Direct3d
{
    [Serializable]
    public class Dx3dRenderSettings : GraphicRenderSettings
    {
        #region --- Constructors. ---
		public Dx3dRenderSettings( RenderDeviceItem item ) 
            : base(item)
		{
		}
        #endregion
        #region --- Instance Fields. ---
        private Format _TextureFormat;
        /// <summary>
        /// Defaults used until something changes them: discard swapping, a hardware device, and
        /// software vertex processing until CreateFlags is first read.
        /// </summary>
        private SwapEffect _SwapEffect = SwapEffect.Discard;
        private DeviceType _DeviceType = DeviceType.Hardware;
        private CreateFlags _CreateFlags = CreateFlags.SoftwareVertexProcessing;
        #endregion

		#region --- Properties. ---
        /// <summary>
        /// Throws unless the device item holds an AdapterDetails; the result is the number of the
        /// adapter with those details, or adapter 0 when none has them.
        /// </summary>
        public int DeviceIndex
        {
            get
            {
                if( DeviceItem.Id == null)
                {
                    throw new Exception();
                }

                if( !(DeviceItem.Id is AdapterDetails) )
                {
                    throw new Exception();
                }

                AdapterDetails detail = (AdapterDetails)DeviceItem.Id;
                // Scans the adapters in order and returns the first whose information equals the
                // stored details.
                for (int i = 0; i < Manager.Adapters.Count; i++)
                {
                    if (Manager.Adapters[i].Information.Equals(detail))
                        return i;
                }
                return 0;
            }
        }

        public DeviceType D3dDeviceType
        {
            get { return _DeviceType; }
        }

        public CreateFlags CreateFlags
        {
            get
            {
                // Capabilities are always requested for the hardware device type, whatever
                // D3dDeviceType holds. The adapter comes from DeviceIndex, so this throws under
                // the same conditions.
                Caps d3dCaps = Manager.GetDeviceCaps( DeviceIndex, DeviceType.Hardware );
                DeviceCaps multiUseCaps = d3dCaps.DeviceCaps;
                
                // Each read overwrites the stored flags. For example, an adapter with hardware
                // transform and lighting that also supports a pure device yields
                // HardwareVertexProcessing | PureDevice.
                if (multiUseCaps.SupportsHardwareTransformAndLight)
                {
			        _CreateFlags = CreateFlags.HardwareVertexProcessing;
                }
                else
                {
			        _CreateFlags = CreateFlags.SoftwareVertexProcessing;
                }

                if (d3dCaps.DeviceCaps.SupportsPureDevice)
			        _CreateFlags |= CreateFlags.PureDevice;

                return _CreateFlags;
            }
        }

        public PresentParameters PresentParam
        {
			get
			{
				// A new object on each read, so a caller can change it without affecting later
				// reads. It asks for a windowed display, one back buffer and an automatic 16-bit
				// depth buffer.
				return new PresentParameters()
                {
                        Windowed = true,
                        SwapEffect = _SwapEffect,
                        AutoDepthStencilFormat = DepthFormat.D16,
                        EnableAutoDepthStencil = true,
                        BackBufferCount = 1,
                };
            }
        }
		#endregion

        public override GraphicRender CreateDevice()
		{
			return new Dx3dGraphicRender(this);
		}
        #region --- Overrides. ---
        #region Overrides of GraphicRenderSettings

        /// <summary>
        /// Valid when the device item holds the adapter's details, as DeviceIndex needs.
        /// </summary>
        public override bool IsValid()
        {
            return DeviceItem.Id is AdapterDetails;
        }

        public override GraphicRenderCapabilities Capabilities
        {
            get { return new Dx3dRenderCapabilities(); }
        }

        public Format TextureFormat
        {
            get 
            {
                return _TextureFormat;
            }
        }

        /// <summary>
        /// Returns false for every argument, including this same instance.
        /// </summary>
        public override bool Equals(GraphicRenderSettings other)
        {
            return false;
        }

        #endregion
        #endregion
    }
}
