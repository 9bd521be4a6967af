/*
 * Holds video settings for the GDI render, using DirectDraw creation and cooperative-level flags.
 * The device item id is taken as a device GUID when it is a Guid; any other id means no specific
 * device. UseEmulation and UseHardware both write the one stored flag value, and CreateDevice
 * passes these settings to a new GdiGraphicRender. IsValid accepts every instance, and Equals
 * accepts any other GdiRenderSettings without comparing fields.
 */
using System;
using Drarevan.Emulation.Render;
using Drarevan.Emulation.Render.Video;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectDraw;
using System.Windows.Forms;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace Drarevan.Emulation.Render.Video.Gdi
{
    [Serializable]
    public class GdiRenderSettings : GraphicRenderSettings
    {
        #region --- Constructor. ---
        public GdiRenderSettings(RenderDeviceItem item)
            : base(item)
        {
        }
        #endregion
        #region --- Properties. ---

        public bool IsDeviceSpecific
        {
            // True only when the device item id is a Guid other than Guid.Empty.
            get { return DeviceGuid != Guid.Empty; }
        }

        public Guid DeviceGuid
        {
            get
            {
                if ((DeviceItem.Id is Guid))
                {
                    return (Guid)DeviceItem.Id;
                }

                return Guid.Empty;
            }
        }

        public bool UseEmulation
        {
            get { return ( _CreateFlags & Microsoft.DirectX.DirectDraw.CreateFlags.EmulationOnly) == CreateFlags.EmulationOnly; }
            // Replaces the whole flag value instead of setting one bit. Setting true clears
            // HardwareOnly, and setting false clears every flag, including one set through
            // UseHardware.
            set
            {
                if (value)
                    _CreateFlags = Microsoft.DirectX.DirectDraw.CreateFlags.EmulationOnly;
                else
                    _CreateFlags = default( Microsoft.DirectX.DirectDraw.CreateFlags );
            }
        }

        public bool UseHardware
        {
            get { return ( _CreateFlags & Microsoft.DirectX.DirectDraw.CreateFlags.HardwareOnly) == CreateFlags.HardwareOnly; }
            // Shares the stored flags with UseEmulation: true leaves only HardwareOnly set, and
            // false clears everything.
            set
            {
                if (value)
                    _CreateFlags = Microsoft.DirectX.DirectDraw.CreateFlags.HardwareOnly;
                else
                    _CreateFlags = default( Microsoft.DirectX.DirectDraw.CreateFlags );
            }
        }

        public Microsoft.DirectX.DirectDraw.CreateFlags CreateFlags
        {
            get { return _CreateFlags; }
        }

        public CooperativeLevelFlags CooperativeLevelFlags
        {
            get { return _CooperativeFlags; }
        }

        public override GraphicRenderCapabilities Capabilities
        {
            get { return new GdiRenderCapabilities(); }
        }
        #endregion
        #region --- Instance Fields. ---
        private CreateFlags _CreateFlags;
        private CooperativeLevelFlags _CooperativeFlags; 
        #endregion

		#region --- Overrides. ---
		public override GraphicRender CreateDevice()
		{
			return new GdiGraphicRender(this);
		}

		public override bool IsValid()
		{
			return true;
		}

		public override bool Equals(GraphicRenderSettings other)
        {
            // Only the type is compared, so any two GdiRenderSettings are equal whatever their
            // flags or device.
            GdiRenderSettings setting = other as GdiRenderSettings;
            if( setting == null )
                return false;

            return true;
        }
		#endregion
    }
}
