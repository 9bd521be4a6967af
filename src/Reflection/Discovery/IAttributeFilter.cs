/*
 * Tests CustomAttributeData against a filter object and exposes the attribute type, search kind,
 * inheritance setting, and nested type and member filters.
 */
using System;
using System.Reflection;

namespace Drarevan.Reflection.Discovery
{
	public interface IAttributeFilter
	{
		bool CheckAttribute(CustomAttributeData type, object filter);

		Type AttributeType { get; }
		object Filter { get; }
		SearchType SearchType { get; }
		bool Inherit { get; }
		ITypeFilter TypeFilter { get; }
		IMemberFilter MemberFilter { get; }
	}
}
