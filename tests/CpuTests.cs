using Drarevan.Emulation.Processor;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    /// <summary>
    /// Programs run from 0xC000 by the processor over its memory map; each ends in a jump to itself.
    /// </summary>
    public class CpuTests
    {
        private static CpuMemoryMap Run(params byte[] code)
        {
            TestParts parts = TestCarts.Parts(code);
            parts.Cpu.Execute(500);
            return parts.Memory;
        }

        [Fact]
        public void Loads_stores_and_transfers_move_values_between_registers_and_memory()
        {
            CpuMemoryMap memory = Run(
                0xA9, 0x80, 0x85, 0x10,         // LDA #$80, STA $10
                0xA2, 0x00, 0xE8, 0x8A,         // LDX #0, INX, TXA
                0x8D, 0x00, 0x03,               // STA $0300
                0xA0, 0x07, 0x98, 0x9D, 0x00, 0x03, // LDY #7, TYA, STA $0300,X
                0x4C, 0x11, 0xC0);

            Assert.Equal(0x80, memory.Read(0x10));
            Assert.Equal(0x01, memory.Read(0x300));
            Assert.Equal(0x07, memory.Read(0x301));
        }

        [Fact]
        public void Add_and_subtract_set_carry_overflow_and_sign()
        {
            CpuMemoryMap memory = Run(
                0x18, 0xA9, 0x7F, 0x69, 0x01, 0x85, 0x00, 0x08, 0x68, 0x85, 0x01, // CLC, 0x7F + 1, PHP, PLA
                0x38, 0xA9, 0x00, 0xE9, 0x01, 0x85, 0x02, 0x08, 0x68, 0x85, 0x03, // SEC, 0 - 1, PHP, PLA
                0x38, 0xA9, 0xFF, 0x69, 0x01, 0x85, 0x04, 0x08, 0x68, 0x85, 0x05, // SEC, 0xFF + 1 + carry
                0x4C, 0x21, 0xC0);

            Assert.Equal(0x80, memory.Read(0x00));
            Assert.Equal(0xC0, memory.Read(0x01) & 0xC3);   // sign and overflow, no carry
            Assert.Equal(0xFF, memory.Read(0x02));
            Assert.Equal(0x80, memory.Read(0x03) & 0xC3);   // sign, borrow clears carry
            Assert.Equal(0x01, memory.Read(0x04));
            Assert.Equal(0x01, memory.Read(0x05) & 0xC3);   // carry out
        }

        [Fact]
        public void Branches_compares_and_subroutines_follow_the_flags_and_the_stack()
        {
            CpuMemoryMap memory = Run(
                0xA2, 0x05, 0xA9, 0x00,         // LDX #5, LDA #0
                0x18, 0x69, 0x03, 0xCA, 0xD0, 0xFA, // loop: CLC, ADC #3, DEX, BNE loop
                0x85, 0x00,                     // STA $00
                0xC9, 0x0F, 0xF0, 0x02,         // CMP #15, BEQ +2
                0xA9, 0xEE,                     // LDA #$EE (skipped)
                0x20, 0x1A, 0xC0,               // JSR $C01A
                0x85, 0x01,                     // STA $01
                0x4C, 0x17, 0xC0,
                0xA9, 0x42, 0x60);              // $C01A: LDA #$42, RTS

            Assert.Equal(15, memory.Read(0x00));
            Assert.Equal(0x42, memory.Read(0x01));
        }

        [Fact]
        public void Subroutine_calls_and_returns_take_six_cycles_and_the_stack_holds_the_return_address()
        {
            Cpu6502 cpu = TestCarts.Parts(new byte[] { 0x20, 0x06, 0xC0, 0x4C, 0x03, 0xC0, 0x60 }).Cpu; // JSR $C006, JMP *, RTS

            Assert.Equal(7 + 6, cpu.Execute(1));        // the reset, then JSR
            Assert.Equal(0xC002, cpu.CurrentStackAddress);
            Assert.Equal(6, cpu.Execute(1));            // RTS
        }

        [Fact]
        public void The_accumulator_value_keeps_its_sign_and_ninth_bit_in_the_flags()
        {
            Cpu6502 cpu = TestCarts.Parts(TestCarts.Loop).Cpu;
            foreach (short value in new short[] { 5, 300, -5, -300 })
            {
                cpu.RegisterAccumulator = value;
                Assert.Equal(value, cpu.RegisterAccumulator);
            }

            cpu.RegisterAccumulator = -600;              // out of range: overflow and zero
            Assert.Equal(0, cpu.RegisterAccumulator);
        }

        [Fact]
        public void Shifts_and_rotates_pass_bits_through_the_carry()
        {
            CpuMemoryMap memory = Run(
                0xA9, 0x81, 0x0A, 0x85, 0x00,   // LDA #$81, ASL A
                0x6A, 0x85, 0x01,               // ROR A
                0x4A, 0x85, 0x02,               // LSR A
                0x2A, 0x85, 0x03,               // ROL A
                0x4C, 0x0E, 0xC0);

            Assert.Equal(0x02, memory.Read(0x00));
            Assert.Equal(0x81, memory.Read(0x01));
            Assert.Equal(0x40, memory.Read(0x02));
            Assert.Equal(0x81, memory.Read(0x03));
        }
    }
}
