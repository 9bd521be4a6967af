/*
 * Whether a search targets types, members or attributes; None is zero.
 */
using System;

namespace Drarevan.Reflection.Discovery
{
	public enum SearchType
	{
		None = 0,
		
		Type,
		Member,
		Attribute
	}
}
