/*
 * Tests a Type against a filter object, which it also exposes.
 */
using System;

namespace Drarevan.Reflection.Discovery
{
	public interface ITypeFilter
	{
		object Filter { get; }

		bool CheckType(Type type, object filter);
	}
}
