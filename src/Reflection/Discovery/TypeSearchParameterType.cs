/*
 * Criteria a type search can apply: name, inheritance, interface, namespace, member type,
 * attributes and type attributes.
 */
namespace Drarevan.Reflection.Discovery
{
	public enum TypeSearchParameterType
	{
		Unknown,

		NameEquals,
		NameContains,
		InheiritsFrom,
		ImplementsInterface,
		NamespaceEquals,
		NamespaceIn,
		MemberTypeEquals,

		HasAttrbiute,
		HasAttributeInherit,

		TypeAttributesEqual,
		TypeAttributesContains,
	}
}
