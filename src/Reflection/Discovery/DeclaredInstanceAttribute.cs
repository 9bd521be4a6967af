/*
 * Marks a class, possibly several times, with a named instance declaration of a given type,
 * passing the base the InstanceDeclaration kind and the allowConfig choice. The string overload
 * resolves the type name with Type.GetType, which gives null when the type cannot be found.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Drarevan.Reflection.Discovery
{
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    public class DeclaredInstanceAttribute : ActivationInstanceBaseAttribute
    {
        #region Constructors

        public DeclaredInstanceAttribute( string instanceName, string instanceTypeName, bool allowConfig )
            : this( instanceName, Type.GetType( instanceTypeName ), allowConfig )
        {
        }

        public DeclaredInstanceAttribute( string instanceName, Type instanceType, bool allowConfig)
      : base( instanceName, instanceType, ActivationAttributeType.InstanceDeclaration, allowConfig )
        {
        }

        #endregion
    }
}
