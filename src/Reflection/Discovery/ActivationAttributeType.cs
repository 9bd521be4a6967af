/*
 * Activation attribute target flags plus a plain argument-kind enum.
 */
using System;

namespace Drarevan.Reflection.Discovery
{
	[Flags]
	public enum ActivationAttributeType : byte
	{
		Unknown = 0,

		InstanceDeclaration = 0x01,
		Constructor = 0x02,
		Property = 0x04,

		ProviderType = 0x08,

		/// <summary>
		/// All is 0x07, the first three flags, leaving out ProviderType.
		/// </summary>
		All = 0x07
	}

	public enum ArgumentType
	{
		Unknown = 0,

		InstanceDeclaration = 0x01,
		Constructor = 0x02,
		Property = 0x04
	}
}
