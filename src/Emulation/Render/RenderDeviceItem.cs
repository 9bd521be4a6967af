/*
 * Holds small immutable records for the render layer. A device item pairs its display name and
 * description with its kind and the id used to open it. The event data pairs a host event kind
 * with the host it concerns.
 */
using System;

namespace Drarevan.Emulation.Render
{
    /// <summary>
    /// One device a render kind offers: its name, a description, its kind and the id the device
    /// is opened with.
    /// </summary>
    [Serializable]
    public class RenderDeviceItem
    {
        private readonly string _Name;
        private readonly string _Description;
        private readonly RenderDeviceType _RenderType;
        /// <summary>
        /// Typed as object so each render kind can use its own identifier. Because the class is
        /// marked Serializable, an item serializes only if its id object is serializable too.
        /// </summary>
        private readonly object _Id;

        public RenderDeviceItem(string name, string description, RenderDeviceType renderType, object id)
        {
            _Name = name;
            _Description = description;
            _RenderType = renderType;
            _Id = id;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Description
        {
            get { return _Description; }
        }

        public RenderDeviceType RenderType
        {
            get { return _RenderType; }
        }

        public object Id
        {
            get { return _Id; }
        }
    }

    /// <summary>
    /// Both the event kind and the host are set once by the constructor and never change.
    /// </summary>
    public class NesMachineEventArgs : EventArgs
    {
        private readonly MachineHostEventType _EventType;
        private readonly NesMachineHost _Host;

        public NesMachineEventArgs(MachineHostEventType eventType, NesMachineHost host)
        {
            _EventType = eventType;
            _Host = host;
        }
    }
}
