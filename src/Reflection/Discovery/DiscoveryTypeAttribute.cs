using System;


namespace  Drarevan.Reflection.Discovery
{
    public class DiscoveryTypeAttribute : DiscoveryAttribute
    {
        private string _TypeName;

        /// <summary>
        /// Stores the full name, not an assembly-qualified name, so CreateType only resolves types
        /// from the calling assembly or the core library.
        /// </summary>
        public DiscoveryTypeAttribute(Type type)
            : this(type.FullName)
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
