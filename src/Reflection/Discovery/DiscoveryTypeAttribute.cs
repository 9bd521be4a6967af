using System;


namespace  Drarevan.Reflection.Discovery
{
    public class DiscoveryTypeAttribute : DiscoveryAttribute
    {
        private string _TypeName;

        /// <summary>
        /// Stores the assembly-qualified name, so CreateType resolves the type from its own
        /// assembly.
        /// </summary>
        public DiscoveryTypeAttribute(Type type)
            : this(type.AssemblyQualifiedName)
        { }

        public DiscoveryTypeAttribute(string typeName)
        {
            this._TypeName = typeName;
        }

        public string TypeName
        {
            get { return this._TypeName; }
        }

        public Type CreateType()
        {
            // Returns null rather than throwing when the name cannot be resolved.
            return Type.GetType(_TypeName);
        }
    }
}
