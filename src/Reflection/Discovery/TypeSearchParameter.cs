/*
 * A type search criterion: a search kind paired with an argument checked for that kind, which
 * IsValid tests against a Type. The constructor and the Parameter setter both pass the argument
 * through CheckParameterValue. That method turns type names into Type objects, turns a null
 * TypeAttributes argument into no flags, and throws for any argument that does not fit, so a bad
 * criterion fails when built rather than when used. IsValid picks the static filter for the kind
 * and calls it with the type and the stored argument. A default-constructed value skips the checks
 * and holds a null argument, so IsValid on it throws.
 */
using System;
using System.Reflection;

namespace Drarevan.Reflection.Discovery
{
    public struct TypeSearchParameter
    {
        private object _Parameter;
        /// <summary>
        /// The kind is readonly, so only the argument can change after construction.
        /// </summary>
        private readonly TypeSearchParameterType _SearchType;

        public TypeSearchParameter(TypeSearchParameterType searchType, object arg)
        {
            this._SearchType = searchType;
            this._Parameter = CheckParameterValue(searchType, arg);
        }

        public TypeSearchParameterType ParameterType
        {
            get { return this._SearchType; }
        }

        public object Parameter
        {
            get { return this._Parameter; }
            // Being a struct, setting Parameter on a copy, such as one read from a list, leaves
            // the stored value unchanged.
            set
            {
                // object == compares references: the very same instance returns early, while an
                // equal string held in another instance, or a freshly boxed enum, is checked
                // again.
                if (value == this._Parameter)
                    return;
                this._Parameter = CheckParameterValue(this._SearchType, value);
            }
        }
   
        public bool IsValid(Type type)
        {
            // Every listed kind assigns a filter, and any other kind throws
            // InvalidOperationException before func is used.
            TypeFilter func = null;

            switch (this._SearchType)
            {
                case TypeSearchParameterType.HasAttrbiute:
                    func = TypeFilterHasAttribute;
                    break;
                case TypeSearchParameterType.HasAttributeInherit:
                    func = TypeFilterHasAttributeInherit;
                    break;
                case TypeSearchParameterType.ImplementsInterface:
                    func = TypeFilterImplementsInterface;
                    break;
                case TypeSearchParameterType.InheiritsFrom:
                    func = TypeFilterInherits;
                    break;
                case TypeSearchParameterType.MemberTypeEquals:
                    func = TypeFilterMemberTypeEquals;
                    break;
                case TypeSearchParameterType.NameContains:
                    func = TypeFilterNameContains;
                    break;
                case TypeSearchParameterType.NameEquals:
                    func = TypeFilterNameEquals;
                    break;
                case TypeSearchParameterType.NamespaceEquals:
                    func = TypeFilterNamespaceEquals;
                    break;
                case TypeSearchParameterType.NamespaceIn:
                    func = TypeFilterNamespaceIn;
                    break;
                case TypeSearchParameterType.TypeAttributesEqual:
                    func = TypeFilterTypeAttributesEqual;
                    break;
                case TypeSearchParameterType.TypeAttributesContains:
                    func = TypeFilterTypeAttributesContains;
                    break;
                default:
                    throw new InvalidOperationException();
            }

            return func(type, this._Parameter);
        }

        private static object CheckParameterValue(TypeSearchParameterType searchParameterType, object value)
        {
            // Each case either sets parameter or throws, so null is never returned.
            object parameter = null;
            Type attributeType = null;

            switch (searchParameterType)
            {
                // Only these kinds accept null, which becomes the empty TypeAttributes value.
                case TypeSearchParameterType.TypeAttributesEqual:
                case TypeSearchParameterType.TypeAttributesContains:
                    // null becomes TypeAttributes 0. With TypeAttributesEqual that matches only a
                    // type whose Attributes are 0; with TypeAttributesContains it matches every
                    // type, since x & 0 is always 0.
                    if (value == null)
                    {
                        parameter = default(TypeAttributes);
                    }
                    else if (value is TypeAttributes)
                    {
                        // Reached only when the boxed value is a TypeAttributes itself; a plain
                        // int such as 1 goes to the throw below.
                        parameter = value;
                    }
                    else
                    {
                        throw new ArgumentException("The value argument is of a invalid type !", "value");
                    }
                    break;
                case TypeSearchParameterType.HasAttrbiute:
                case TypeSearchParameterType.HasAttributeInherit:
                    attributeType = GetTypeParameterValue(value);
                    // IsSubclassOf is false for the type itself, so typeof(Attribute) is rejected
                    // and only derived attribute classes pass.
                    if (!attributeType.IsSubclassOf(typeof(Attribute)))
                        throw new ArgumentException("The Type must be a class that is derived from System.Attribute !", "value");
                    parameter = attributeType;
                    break;
                case TypeSearchParameterType.ImplementsInterface:
                    attributeType = GetTypeParameterValue(value);
                    if (!attributeType.IsInterface)
                        throw new ArgumentException("The Type must be of an interface !", "value");
                    parameter = attributeType;
                    break;
                case TypeSearchParameterType.InheiritsFrom:
                    attributeType = GetTypeParameterValue(value);
                    if (!attributeType.IsClass)
                        throw new ArgumentException("The Type must be a class !", "value");
                    // Sealed classes are refused, since nothing derives from them and the subclass
                    // filter could match no type.
                    if(attributeType.IsSealed)
                        throw new ArgumentException("The Type cannot be a sealed class !", "value");
                    parameter = attributeType;
                    break;
                case TypeSearchParameterType.MemberTypeEquals:
                    if (value == null)
                        throw new ArgumentNullException("value", "Must specify the member type. !");
                    // The boxed value must be a MemberTypes itself, so an int flag value is
                    // refused.
                    if (value is MemberTypes)
                    {
                        parameter = value;
                    }
                    else
                    {
                        throw new ArgumentException("The value argument is of a invalid type !", "value");
                    }
                    break;
                case TypeSearchParameterType.NameEquals:
                case TypeSearchParameterType.NameContains:
                case TypeSearchParameterType.NamespaceEquals:
                case TypeSearchParameterType.NamespaceIn:
                    // An empty string passes this check: NameContains then matches every type,
                    // NameEquals compares against it directly, and both namespace filters return
                    // false for it.
                    if (value == null)
                        throw new ArgumentNullException("value", "The value cannot be null !");
                    if (value is string)
                    {
                        parameter = value;
                    }
                    else
                    {
                        throw new ArgumentException("The value argument is of a invalid type !", "value");
                    }
                    break;
                default:
                    throw new InvalidOperationException();
            }

            return parameter;
        }

        /// <summary>
        /// Accepts a Type as it is or a type name, and throws for anything else or null. With
        /// throwOnError true, a name that does not resolve throws instead of returning null. A name
        /// without assembly qualification is searched only in this code's assembly and the core
        /// library.
        /// </summary>
        private static Type GetTypeParameterValue(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value", "Must specify the attribute type. !");
            Type attributeType = value as Type;
            if (attributeType == null)
            {
                if (value is string)
                {
                    attributeType = Type.GetType(value.ToString(), true);
                }
                else
                {
                    throw new ArgumentException("The value argument is of a invalid type !", "value");
                }
            }
            return attributeType;
        }

        #region Filters

        /// <summary>
        /// With inherit true, an attribute applied to a base class counts too, if its
        /// AttributeUsage allows inheritance.
        /// </summary>
        private static bool TypeFilterHasAttributeInherit(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if(!(filter is Type))
                throw new ArgumentException("filter", "The filter argument me be a type !");
            Type attributeType = filter as Type;
            return type.GetCustomAttributes(attributeType, true).Length > 0;

        }

        private static bool TypeFilterHasAttribute(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is Type))
                throw new ArgumentException("filter", "The filter argument me be a type !");
            Type attributeType = filter as Type;
            // Only attributes declared on the type itself count, not those on its base classes.
            return type.GetCustomAttributes(attributeType, false).Length > 0;
        }

        private static bool TypeFilterMemberTypeEquals(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is MemberTypes))
                throw new ArgumentException("filter", "The filter argument me be a member type !");
            MemberTypes member = (MemberTypes)filter;
            // A Type reports MemberType TypeInfo, or NestedType when it is nested, and every flag
            // in the filter must be set. So NestedType matches only nested types, and TypeInfo |
            // NestedType matches none.
            return (type.MemberType & member) == member;
        }

        private static bool TypeFilterNamespaceEquals(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            string @namespace = type.Namespace;
            string other = filter.ToString();
            // An empty filter never matches, and neither does a type in the global namespace,
            // whose Namespace is null.
            if (string.IsNullOrEmpty(other))
                return false;
            if (string.IsNullOrEmpty(@namespace))
                return false;
            // string.Equals here is ordinal and case-sensitive, so "a.b" does not match "A.B".
            return @namespace.Equals(other);
        }

        private static bool TypeFilterNamespaceIn(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            string ns = filter.ToString();
            string other = type.Namespace;
            if (string.IsNullOrEmpty(ns))
                return false;
            if (string.IsNullOrEmpty(other))
                return false;
            // The namespace itself or any namespace below it matches. With "A.B", types in A.B and
            // A.B.C match, but those in A.BC do not, because of the added dot.
            return other.StartsWith(ns + ".") || other == ns;
        }

        private static bool TypeFilterNameEquals(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            // Compares the simple name without its namespace, ordinal and case-sensitive; a
            // generic definition's name carries its arity, as in List`1.
            return type.Name.Equals(filter.ToString());
        }

        private static bool TypeFilterNameContains(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            // Ordinal, case-sensitive substring test, so an empty filter matches every type.
            return type.Name.Contains(filter.ToString());
        }

        private static bool TypeFilterImplementsInterface(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is Type))
                throw new ArgumentException("filter", "The filter argument me be a type !");
            Type targetInterface = filter as Type;
            // GetInterfaces includes inherited interfaces, but the == test is exact, so an open
            // generic interface filter such as IList<> does not match a type implementing
            // IList<int>.
            Type[] interfaces = type.GetInterfaces();
            foreach (Type @interface in interfaces)
            {
                if (@interface == targetInterface)
                    return true;
            }
            return false;
        }

        private static bool TypeFilterInherits(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if(!(filter is Type))
                throw new ArgumentException("filter", "The filter argument me be a type !");
            Type classType = filter as Type;
            // Only strict subclasses match: with a filter of MemoryMap, PpuMemoryManager matches
            // but MemoryMap itself does not.
            return type.IsSubclassOf(classType);
        }

        private static bool TypeFilterTypeAttributesEqual(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is TypeAttributes))
                throw new ArgumentException("filter", "The filter argument me be a TypeAttributes type !");
            TypeAttributes flags = (TypeAttributes)filter;
            // Every attribute flag, including the visibility, layout and semantics bits, must
            // equal the filter exactly.
            return type.Attributes == flags;
        }

        private static bool TypeFilterTypeAttributesContains(Type type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is TypeAttributes))
                throw new ArgumentException("filter", "The filter argument me be a TypeAttributes type !");
            TypeAttributes flags = (TypeAttributes)filter;
            // Every flag in the filter must be set on the type, and extra flags on the type are
            // allowed.
            return (type.Attributes & flags) == flags;
        }

        private static bool ConstructorFilterHasSignature(ConstructorInfo type, object filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The filter argument cannot be null !");
            if (!(filter is Type))
                throw new ArgumentException("filter", "The filter argument me be a type !");
            Type attributeType = filter as Type;
            return type.GetCustomAttributes(attributeType, true).Length > 0;
        }

        #endregion

    }
}
