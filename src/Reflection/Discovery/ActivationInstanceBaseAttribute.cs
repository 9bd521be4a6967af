using System;

namespace Drarevan.Reflection.Discovery
{
    /// <summary>
    /// Base of the attributes that declare a named instance of a type to activate.
    /// </summary>
    public abstract class ActivationInstanceBaseAttribute : DiscoveryAttribute
    {
        private readonly string _InstanceName;
        private readonly Type _InstanceType;
        private readonly ActivationAttributeType _AttributeType;
        private readonly bool _AllowConfig;

        protected ActivationInstanceBaseAttribute(string instanceName, Type instanceType, ActivationAttributeType attributeType, bool allowConfig)
        {
            _InstanceName = instanceName;
            _InstanceType = instanceType;
            _AttributeType = attributeType;
            _AllowConfig = allowConfig;
        }
    }
}
