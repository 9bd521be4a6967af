namespace Drarevan.Emulation.Processor
{
    /// <summary>
    /// Each interrupt's value is the address of its vector, which the processor reads to find the
    /// handler.
    /// </summary>
    public enum InterruptType : ushort
    {
        Unknown = 0,
        NonMaskable = 0xFFFA,
        Reset = 0xFFFC,
        Break = 0xFFFE
    }
}
