/*
 * Tests a MemberInfo against a filter, exposing its type filter, member kinds and binding flags.
 */
using System.Reflection;

namespace Drarevan.Reflection.Discovery
{
	public interface IMemberFilter
	{
		ITypeFilter TypeFilter { get; }
		MemberTypes MemberTypes { get; }
		BindingFlags BindingFlags { get; }
		object Filter { get; }

		bool CheckMember(MemberInfo type, object filter);
	}
}
