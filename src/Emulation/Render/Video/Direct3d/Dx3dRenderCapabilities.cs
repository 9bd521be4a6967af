/*
 * Lists the Direct3D adapters as render device items and creates Dx3dRenderSettings for a chosen
 * item; it passes 1 as the instance limit.
 */
using System.ComponentModel;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Drarevan.Emulation.Config;

namespace Drarevan.Emulation.Render.Video.Direct3d
{
    public class Dx3dRenderCapabilities : GraphicRenderCapabilities
    {
        public Dx3dRenderCapabilities()
            : base(1)
        {
        }

        public override GraphicRenderSettings CreateSettings(RenderDeviceItem item)
        {
            return new Dx3dRenderSettings(item); 
        }

        public override System.Collections.Generic.IList<RenderDeviceItem> GetDevices()
        {
            // One item per adapter, in adapter order, so item i describes adapter i.
            RenderDeviceItem[] items = new RenderDeviceItem[Manager.Adapters.Count];

            for (int i = 0; i < items.Length; i++)
            {
                items[i] = this.CreateDeviceItem(Manager.Adapters[i]);
            }
            return items;
        }

        private RenderDeviceItem CreateDeviceItem(AdapterInformation adapterInformation)
        {
            AdapterDetails adapterDetail = adapterInformation.Information;
            // The item carries the adapter's description, the text of its details and the details
            // object itself, tagged as a video device.
            return new RenderDeviceItem(adapterDetail.Description, adapterInformation.Information.ToString(), RenderDeviceType.Video, adapterInformation.Information); 
        }

        public override RenderDeviceItem DefaultDevice
        {
            // A new item is built on each read.
            get { return CreateDeviceItem(Manager.Adapters.Default); }
        }
    }
}
