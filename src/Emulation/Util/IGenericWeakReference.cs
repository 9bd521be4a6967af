/*
 * Typed weak-reference contract over class types, with liveness and address checks, target reads,
 * and optional holding of a strong reference.
 */
using System;

namespace Drarevan.Emulation.Util
{
	public interface IGenericWeakReference<TObj> where TObj : class
	{
		bool IsAlive { get; }
		IntPtr Address { get; }
		TObj Target { get; }

		bool TryGetReference(out TObj obj);
		bool TryGetReference(PersistReferenceType persist, out TObj obj);

		bool AcquireStrongReference();
		void ReleaseStrongReference();
	}
}
