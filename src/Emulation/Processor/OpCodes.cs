using System;
using System.Collections.Generic;

namespace Drarevan.Emulation.Processor
{
	#region Instruction Set

	/// <summary>
	/// One member per opcode byte, so a fetched byte can be cast straight to this type; the
	/// reserved members fill in codes with no named instruction so the cast still gives a named
	/// member.
	/// </summary>
	public enum OpCodes : byte
	{
		// Instructions

		#region Break

		BRK		= 0x00,	// Force Break

		#endregion

		#region Or - Accumulator

		ORA_IX	= 0x01,	// OR Indirect X
		ORA_Z	= 0x05,	// OR Zero Page
		ORA		= 0x09,	// OR Immediate
		ORA_A	= 0x0D,	// OR Absolute
		ORA_IY	= 0x11,	// OR Indirect Y
		ORA_ZX	= 0x15,	// OR Zero Page X
		ORA_AY	= 0x19,	// OR Absolute Y
		ORA_AX	= 0x1D,	// OR Absolute X

		#endregion

		#region Arithmetic Shift Left

		ASL_Z	= 0x06,	// Arithmetic Shift Left ZP
		ASL_ACC	= 0x0A,	// Arithmetic Shift Left Accumulator
		ASL_A	= 0x0E,	// Arithmetic Shift Left Absolute
		ASL_ZX	= 0x16,	// Arithmetic Shift Left ZP X
		ASL_AX	= 0x1E,	// Arithmetic Shift Left Absolute X

		#endregion

		#region Jump to subroutine

		JSR		= 0x20, // Transfer control to a subroutine

		#endregion

		#region And - Accumulator

		AND_IX	= 0x21, // And Indirect X
		AND_Z	= 0x25, // And Zero Page
		AND		= 0x29, // And Immediate
		AND_A	= 0x2D, // And Absolute
		AND_IY	= 0x31, // And Indirect Y
		AND_ZX	= 0x35, // And Zero Page X
		AND_AY	= 0x39, // And Absolute Y
		AND_AX	= 0x3D, // And Absolute X

		#endregion

		#region Bit Test

		BIT_Z	= 0x24, // Test bits at the ZP address
		BIT_A	= 0x2C, // Test bits at the Absolute address

		#endregion

		#region Rotate Left

		ROL_Z	= 0x26, // Rotate Left ZP
		ROL_ACC	= 0x2A, // Rotage Left Accumulator
		ROL_A	= 0x2E, // Rotage Left Absolute
		ROL_ZX	= 0x36, // Rotage Left ZP X
		ROL_AX	= 0x3E, // Rotate Left Absolute X

		#endregion

		#region Return from Interrupt

		RTI		= 0x40, // Return from interrupt

		#endregion

		#region Exclusive Or - Accumulator

		EOR_IX	= 0x41, // Exclusive Or Indirect X
		EOR_Z	= 0x45, // Exclusive Or Zero Page
		EOR		= 0x49, // Exclusive Or Immediate
		EOR_A	= 0x4D, // Exclusive Or Absolute
		EOR_IY	= 0x51, // Exclusive Or Indirect Y
		EOR_ZX	= 0x55, // Exclusive Or Zero Page X
		EOR_AY	= 0x59, // Exclusive Or Absolute Y
		EOR_AX	= 0x5D, // Exclusive Or Absolute X

		#endregion

		#region Logical Shift Right
	
		LSR_Z	= 0x46, // Logical shift right ZP
		LSR_ACC	= 0x4A, // Logical shift right accumulator
		LSR_A	= 0x4E, // Logical shift right absolute
		LSR_ZX	= 0x56, // Logical shift right ZP X
		LSR_AX	= 0x5E, // Logical shift right absolute X

		#endregion

		#region Jump

		JMP_A	= 0x4C, // Jump to the address given
		JMP_I	= 0x6C, // Jump to indirect memory address

		#endregion

		#region Return from subroutine

		RTS		= 0x60, // Return from subroutine

		#endregion

		#region Add with Carry - Accumulator
	
		ADC_IX	= 0x61, // Add accumulator with carry Indirect X
		ADC_Z	= 0x65, // Add accumulator with carry Zero Page
		ADC		= 0x69, // Add accumulator with carry Immediate
		ADC_A	= 0x6D, // Add accumulator with carry Absolute
		ADC_IY	= 0x71, // Add accumulator with carry Indirect Y
		ADC_ZX	= 0x75, // Add accumulator with carry Zero Page X
		ADC_AY	= 0x79, // Add accumulator with carry Absolute Y
		ADC_AX	= 0x7D, // Add accumulator with carry Absolute X

		#endregion

		#region Rotate right

		ROR_Z	= 0x66, // Rotate right ZP
		ROR_ACC	= 0x6A, // Rotate right accumulator
		ROR_A	= 0x6E, // Rotate right absolute
		ROR_ZX	= 0x76, // Rotate right ZP X
		ROR_AX	= 0x7E, // Rotate right absolute X

		#endregion

		#region Store - Accumulator or Index X

		/// <summary>
		/// STA_A and STA share 0x8D, so ToString and Enum.GetName on that value may return either
		/// name; switch statements can use only one of them.
		/// </summary>
		STA_A	= 0x8D,	// Store accumulator absolute
		STA_IX	= 0x81,	// Store accumulator indirect X
		STY_Z	= 0x84,	// Store index register Y Zero Page
		STA_Z	= 0x85,	// Store accumulator Zero Page
		STX_Z	= 0x86,	// Store index register X Zero Page
		STY_A	= 0x8C,	// Store index register Y Absolute
		STA		= 0x8D,	// Store accumulator Absolute
		STX_A	= 0x8E,	// Store index register X Absolute
		STA_IY	= 0x91,	// Store accumulator indirect Y
		STY_ZX	= 0x94,	// Store index register Y Zero Page X
		STA_ZX	= 0x95,	// Store accumulator Zero Page X
		STX_ZY	= 0x96,	// Store index register X Zero Page Y
		STA_AY	= 0x99,	// Store accumulator Absolute Y
		STA_AX	= 0x9D,	// Store accumulator Absolute X

		#endregion

		#region Load - Index X or Index Y

		LDY		= 0xA0, // Load index Y with Immediate

		LDA_IX	= 0xA1, // Load accumulator Indirect X
		LDX		= 0xA2, // Load index X with Immediate
		LDY_Z	= 0xA4, // Load index Y with Zero Page
		LDA_Z	= 0xA5, // Load accumulator with Zero Page
		LDX_Z	= 0xA6, // Load index X with Zero Page
		LDA		= 0xA9, // Load accumulator with Immediate
		LDY_A	= 0xAC, // Load index Y with Absolute
		LDA_A	= 0xAD, // Load accumulator with Absolute
		LDX_A	= 0xAE, // Lode index X with Absolute

		LDA_IY	= 0xB1, // Load accumulator Indirect Y
		LDY_ZX	= 0xB4, // Load index Y with Zero Page X
		LDA_ZX	= 0xB5, // Load accumulator with Zero Page X
		LDX_ZY	= 0xB6, // Load index X with Zero Page Y
		LDA_AY	= 0xB9, // Load accumulator Absolute Y
		LDY_AX	= 0xBC, // Load index Y with Absolute X
		LDA_AX	= 0xBD, // Load accumulator Absolute X
		LDX_AY	= 0xBE, // Load index X with Absolute Y

		#endregion

		#region Compare

		CPY		= 0xC0, // Compare index Y with Immediate
		CPY_Z	= 0xC4, // Compare index Y with Zero Page
		CPY_A	= 0xCC, // Compare index Y with Absolute

		CPX		= 0xE0, // Compare index X with Immediate
		CPX_Z	= 0xE4, // Compare index X with Zero Page
		CPX_A	= 0xEC, // Compare index X with Absolute

		#endregion

		#region Compare accumulator - Indirect and Immediate

		CMP_IX	= 0xC1, // Compare accumulator with Indirect X
		CMP_Z	= 0xC5, // Compare accumulator with Zero Page
		CMP		= 0xC9, // Compare accumulator with Immediate
		CMP_A	= 0xCD, // Compare accumulator with Absolute
		CMP_IY	= 0xD1, // Compare accumulator with Indirect Y
		CMP_ZX	= 0xD5, // Compare accumulator with Zero Page X
		CMP_AY	= 0xD9, // Compare accumulator with Absolute Y
		CMP_AX	= 0xDD, // Compare accumulator with Absolute X

		#endregion

		#region Decrement memory or X or Y

		DEC_Z	= 0xC6, // Decrement memory Zero Page
		/// <summary>
		/// DEY is 0x88 and sits in this group by meaning, not by value order, as do DEX and the
		/// flag and transfer codes further down.
		/// </summary>
		DEY		= 0x88, // Decrement index Y
		DEX		= 0xCA, // Decrement index X
		DEC_A	= 0xCE, // Decrement memory Absolute

		DEC_ZX	= 0xD6, // Decrement memory Zero Page X
		DEC_AX	= 0xDE, // Decrement memory Absolute X

		#endregion

		#region Increment memory or X or Y

		INY		= 0xC8, // Increment index Y
		INX		= 0xE8, // Increment index X
		INC_Z	= 0xE6, // Increment memory Zero Page
		INC_A	= 0xEE, // Increment memory Absolute

		INC_ZX	= 0xF6, // Increment memory Zero Page X
		INC_AX	= 0xFE, // Increment memory Absolute X


		#endregion
		
		#region Subtract with Carry - Accumulator

		// CPX replicates the pattern here of SBC for Indirect X and Y - cant for the life of me figure out why
		// not a mistype as it was documented/compiled first.

		SBC_IX	= 0xE1, // Subtract with carry accumulator Indirect X
		/// <summary>
		/// These follow the same addressing layout as ADC: low nibble 1 for indirect X, 5 for zero
		/// page, 9 for immediate, D for absolute, and the high nibble plus 1 for the Y and X forms.
		/// </summary>
		SBC_Z	= 0xE5, // Subtract with carry accumulator Zero Page
		SBC		= 0xE9, // Subtract with carry accumulator Immediate
		SBC_A	= 0xED, // Subtract with carry accumulator Absolute
		SBC_IY	= 0xF1, // Subtract with carry accumulator Indirect Y
		SBC_ZX	= 0xF5, // Subtract with carry accumulator Zero Page X
		SBC_AY	= 0xF9, // Subtract with carry accumulator Absolute Y
		SBC_AX	= 0xFD, // Subtract with carry accumulator Absolute X

		#endregion
		
		#region Work on Status flags

		CLC		= 0x18, // Clear the Carry flag
		SEC		= 0x38, // Set the Carry flag
		CLI		= 0x58, // Clear the Interrupt disable flag
		SEI		= 0x78, // Set the Interrupt disable flag
		CLV		= 0xB8, // Clear the Overflow flag
		CLD		= 0xD8, // Clear the Decimal flag
		SED		= 0xF8, // Set the Decimal flag
		#endregion

		#region Stack Registers and Program Counter Control

		PHP		= 0x08, // Push processor status onto stack
		/// <summary>
		/// Branches are spread across groups: BEQ and BNE sit in their own region and among the
		/// reserved codes, so a search for branch handling must cover all three places.
		/// </summary>
		BPL		= 0x10, // Branch plus
		PLP		= 0x28, // Pop stack into processor status
		BMI		= 0x30, // Branch Minus
		PHA		= 0x48, // Push accumulator onto stack
		BVC		= 0x50, // Branch overflow clear
		PLA		= 0x68, // Pop stack into accumulator
		BVS		= 0x70, // Branch overflow set
		TXA		= 0x8A, // Transfer index X to accumulator
		BCC		= 0x90, // Brach Carry clear
		TYA		= 0x98, // Transfer index Y to accumuator
		TXS		= 0x9A, // Transfer index X to stack register
		TAY		= 0xA8, // Transfer accumuator to index Y
		TAX		= 0xAA, // Transfer accumulator to index X
		BCS		= 0xB0, // Branch carry set
		TSX		= 0xBA, // Transfer stack register to transfer index X
		NOP		= 0xEA, // No operation

		#endregion

		#region Branching

		BEQ		= 0xF0,

		#endregion

		#region Reserved

		/// <summary>
		/// Every byte value not named above appears here once; adding a new instruction means
		/// removing its reserved entry, or the value gets two names.
		/// </summary>
		RESERVED_02 = 0x02,
		RESERVED_03 = 0x03,
		RESERVED_04 = 0x04,
		RESERVED_07 = 0x07,

		RESERVED_0B = 0x0B,
		RESERVED_0C = 0x0C,
		RESERVED_0F = 0x0F,

		RESERVED_12 = 0x12,
		RESERVED_13 = 0x13,
		RESERVED_14 = 0x14,
		RESERVED_17 = 0x17,

		RESERVED_1A = 0x1A,
		RESERVED_1B = 0x1B,
		RESERVED_1C = 0x1C,
		RESERVED_1F = 0x1F,

		RESERVED_22 = 0x22,
		RESERVED_23 = 0x23,
		RESERVED_27 = 0x27,

		RESERVED_2B = 0x2B,
		RESERVED_2F = 0x2F,

		RESERVED_32 = 0x32,
		RESERVED_33 = 0x33,
		RESERVED_34 = 0x34,
		RESERVED_37 = 0x37,

		RESERVED_3A = 0x3A,
		RESERVED_3B = 0x3B,
		RESERVED_3C = 0x3C,
		RESERVED_3F = 0x3F,

		RESERVED_42 = 0x42,
		RESERVED_43 = 0x43,
		RESERVED_44 = 0x44,
		RESERVED_47 = 0x47,

		RESERVED_4B = 0x4B,
		RESERVED_4F = 0x4F,

		RESERVED_52 = 0x52,
		RESERVED_53 = 0x53,
		RESERVED_54 = 0x54,
		RESERVED_57 = 0x57,

		RESERVED_5A = 0x5A,
		RESERVED_5B = 0x5B,
		RESERVED_5C = 0x5C,
		RESERVED_5F = 0x5F,

		RESERVED_62 = 0x62,
		RESERVED_63 = 0x63,
		RESERVED_64 = 0x64,
		RESERVED_67 = 0x67,

		RESERVED_6B = 0x6B,
		RESERVED_6F = 0x6F,

		RESERVED_72 = 0x72,
		RESERVED_73 = 0x73,
		RESERVED_74 = 0x74,
		RESERVED_77 = 0x77,

		RESERVED_7A = 0x7A,
		RESERVED_7B = 0x7B,
		RESERVED_7C = 0x7C,
		RESERVED_7F = 0x7F,

		RESERVED_80 = 0x80,
		RESERVED_82 = 0x82,
		RESERVED_83 = 0x83,
		RESERVED_87 = 0x87,

		RESERVED_89 = 0x89,
		RESERVED_8B = 0x8B,
		RESERVED_8F = 0x8F,

		RESERVED_92 = 0x92,
		RESERVED_93 = 0x93,
		RESERVED_97 = 0x97,

		RESERVED_9B = 0x9B,
		RESERVED_9C = 0x9C,
		RESERVED_9E = 0x9E,
		RESERVED_9F = 0x9F,

		RESERVED_A3 = 0xA3,
		RESERVED_A7 = 0xA7,

		RESERVED_AB = 0xAB,
		RESERVED_AF = 0xAF,

		RESERVED_B2 = 0xB2,
		RESERVED_B3 = 0xB3,
		RESERVED_B7 = 0xB7,

		RESERVED_BB = 0xBB,
		RESERVED_BF = 0xBF,

		RESERVED_C2 = 0xC2,
		RESERVED_C3 = 0xC3,
		RESERVED_C7 = 0xC7,

		RESERVED_CB = 0xCB,
		RESERVED_CF = 0xCF,

		/// <summary>
		/// BNE is a real branch and is listed here only by value order.
		/// </summary>
		BNE			= 0xD0,
		RESERVED_D2 = 0xD2,
		RESERVED_D3 = 0xD3,
		RESERVED_D4 = 0xD4,
		RESERVED_D7 = 0xD7,

		RESERVED_DA = 0xDA,
		RESERVED_DB = 0xDB,
		RESERVED_DC = 0xDC,
		RESERVED_DF = 0xDF,

		RESERVED_E2 = 0xE2,
		RESERVED_E3 = 0xE3,
		RESERVED_E7 = 0xE7,

		RESERVED_EB = 0xEB,
		RESERVED_EF = 0xEF,

		RESERVED_F2 = 0xF2,
		RESERVED_F3 = 0xF3,
		RESERVED_F4 = 0xF4,
		RESERVED_F7 = 0xF7,

		RESERVED_FA = 0xFA,
		RESERVED_FB = 0xFB,
		RESERVED_FC = 0xFC,
		RESERVED_FF = 0xFF,

		#endregion
	}

	#endregion

	#region Status Register Flags

	/// <summary>
	/// Bit values match the processor status byte, so the whole register can be cast to and from
	/// this type; Reserved is bit 5.
	/// </summary>
	[Flags]
	public enum StatusRegisterFlags : byte
	{
		None		= 0x0,
		CarryFlag	= 0x1,
		ZeroFlag	= 0x2,
		InterruptFlag = 0x4,
		Decimal		= 0x8,
		Break		= 0x10,
		Reserved	= 0x20,
		Overflow	= 0x40,
		Sign		= 0x80,

		// The names the processor uses.
		Normal		= None,
		Carry		= CarryFlag,
		Zero		= ZeroFlag,
		InterruptsEnabled = InterruptFlag,
		Signed		= Sign
	}

	#endregion
}
