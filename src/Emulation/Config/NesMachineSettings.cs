using System;
using System.Collections.Generic;

namespace Drarevan.Emulation.Config
{
    /// <summary>
    /// Settings of the emulated machine itself, kept with each profile.
    /// </summary>
    [Serializable]
    public class NesMachineSettings
    {
        public static NesMachineSettings Default
        {
            get { return new NesMachineSettings(); }
        }
    }

    public enum ConfigurationEventType
    {
        Added,
        Removed,
        Changed
    }

    /// <summary>
    /// A list of recently used items, the newest first.
    /// </summary>
    public class MruList<T> : List<T>
    {
    }
}
