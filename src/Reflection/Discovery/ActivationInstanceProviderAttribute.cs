/*
 * A discovery attribute, usable many times on an assembly or class and not inherited. It records
 * an instance type, a provider type and whether configuring is allowed, storing the values as
 * given, nulls included.
 */
using System;
using Drarevan.Reflection.Discovery;

namespace Drarevan.Reflection.Discovery
{
    [Serializable()]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ActivationInstanceProviderAttribute : DiscoveryAttribute
    {
        private readonly Type _ProviderType;
        private readonly Type _InstanceType;

        private readonly bool _AllowConfigure;

        public ActivationInstanceProviderAttribute(Type instanceType, Type providerType, bool allowConfigure)
        {
            _InstanceType = instanceType;
            _ProviderType = providerType;
            _AllowConfigure = allowConfigure;
        }

        public bool AllowConfigure
        {
            get { return _AllowConfigure; }
        }

        public Type InstanceType
        {
            get { return _InstanceType; }
        }

        public Type ProviderType
        {
            get { return _ProviderType; }
        }
    }
}
