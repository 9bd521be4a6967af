namespace Drarevan.Emulation.Input
{
    /// <summary>
    /// The controller's buttons, numbered in the order the port hands them out after a strobe.
    /// </summary>
    public enum NesInputButton : byte
    {
        A = 1,
        B,
        Select,
        Start,
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// The device plugged into a port and the port itself; 0x02 marks the four-player device and
    /// 0x80 the expansion port.
    /// </summary>
    [System.Flags]
    public enum NesInputDeviceType : byte
    {
        StandardController = 0x01,
        PortOne = 0x04,
        PortTwo = 0x08
    }
}
