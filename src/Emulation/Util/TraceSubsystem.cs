namespace Drarevan.Emulation.Util
{
    /// <summary>
    /// The parts of the machine that keep a trace log of their own; Other takes the rest.
    /// </summary>
    public enum TraceSubsystem
    {
        Other,
        Cpu,
        Ppu,
        MainMemory,
        Cartridge,
        Input,
        Render
    }

    public enum EventType
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// Formats one line of a trace log.
    /// </summary>
    public static class LogServiceEvent
    {
        /// <summary>
        /// For example "19:40:02.125 Information Ppu: frame drawn".
        /// </summary>
        public static string Create(EventType eventType, string message, string source)
        {
            return string.Format("{0:HH:mm:ss.fff} {1} {2}: {3}", System.DateTime.Now, eventType, source, message);
        }
    }
}
