using System;

namespace Drarevan.Emulation.PPU
{
    /// <summary>
    /// Internal state of the picture unit; bit 0x01 is the toggle shared by the two-write
    /// registers.
    /// </summary>
    [Flags]
    public enum PpuState : byte
    {
        None = 0x00,
        SecondWrite = 0x01
    }

    /// <summary>
    /// Control register one (0x2000); the low two bits select the name table.
    /// </summary>
    [Flags]
    public enum PPUControlRegisterOneFlags : byte
    {
        NameTableAddress_0x2000 = 0x00,
        NameTableAddress_0x2400 = 0x01,
        NameTableAddress_0x2800 = 0x02,
        NameTableAddress_0x2C00 = 0x03
    }

    /// <summary>
    /// Control register two (0x2001); bits 5 to 7 give the background colour.
    /// </summary>
    [Flags]
    public enum PPUControlRegisterTwoFlags : byte
    {
        BackgroundColorBlack = 0x00,
        BackgroundColorGreen = 0x20,
        BackgroundColorBlue = 0x40,
        BackgroundColorRed = 0x80
    }

    /// <summary>
    /// The status register (0x2002).
    /// </summary>
    [Flags]
    public enum PPUStatusRegister : byte
    {
        None = 0x00,
        IgnoreWrites = 0x08,
        VerticalBlank = 0x80
    }

    public enum PpuDebugEvents
    {
        RegisterRead,
        RegisterWrite
    }

    /// <summary>
    /// A sprite's attribute byte: the low two bits pick the palette. FlipHorizontal mirrors each
    /// row and FlipVertical swaps the rows, as PatternTile.Flip does.
    /// </summary>
    [Flags]
    public enum SpriteFlags : byte
    {
        FlipHorizontal = 0x40,
        FlipVertical = 0x80
    }

    public enum ColorPaletteType
    {
        Background,
        Object,
        Sprite = Object
    }

    /// <summary>
    /// The console's 64 colour numbers, 0x00 to 0x3F.
    /// </summary>
    public enum NesColors : byte
    {
    }
}
