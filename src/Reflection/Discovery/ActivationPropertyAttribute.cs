/*
 * A discovery attribute that records, for a named instance type, a property name, a value held as
 * a string, the value's argument type and a TypeConverter type. The int, long and string
 * constructors fill in the matching type and converter and allow configuration. Every constructor
 * passes Constructor as the attribute type to the base class.
 */
using System;
using System.ComponentModel;

namespace Drarevan.Reflection.Discovery
{
    public class ActivationPropertyAttribute : ActivationInstanceBaseAttribute
    {
        private string _PropertyName;
        private string _Value;

        private Type _ArgumentType;
        private Type _TypeConvertorType;

        /// <summary>
        /// The number is stored through ToString, so 42 becomes "42", paired with typeof(int) and
        /// Int32Converter.
        /// </summary>
        public ActivationPropertyAttribute(string instanceName, Type instanceType, string propertyName, int value)
            : this(instanceName, instanceType, propertyName, value.ToString(), typeof(int), typeof(Int32Converter), true)
        {
        }

        /// <summary>
        /// Works like the int form, with typeof(long) and Int64Converter.
        /// </summary>
        public ActivationPropertyAttribute(string instanceName, Type instanceType, string propertyName, long value)
            : this(instanceName, instanceType, propertyName, value.ToString(), typeof(long), typeof(Int64Converter), true)
        {
        }

        /// <summary>
        /// The string, null included, is passed through unchanged.
        /// </summary>
        public ActivationPropertyAttribute(string instanceName, Type instanceType, string propertyName, string value)
            : this(instanceName, instanceType, propertyName, value, typeof(string), typeof(StringConverter), true)
        {
        }

        public ActivationPropertyAttribute(string instanceName, Type instanceType, string propertyName, string value, Type argumentType, Type typeConvertor, bool allowConfig)
            : base (instanceName, instanceType, ActivationAttributeType.Constructor, allowConfig)
        {
            // Only the property name and the argument type are checked, so value and typeConvertor
            // may be null.
            if(propertyName == null)
                throw new ArgumentNullException("propertyName", "The propertyName argument cannot be null !");

            if(propertyName == string.Empty)
                throw new ArgumentException("The propertyName argument cannot be a am empty string !", "propertyName");

            if(argumentType == null)
                throw new ArgumentNullException("argumentType", "The argumentType argument cannot be null !");

            _PropertyName = propertyName;
            _Value = value;
            _ArgumentType = argumentType;
            _TypeConvertorType = typeConvertor;
        }

        public string PropertyName
        {
            get { return _PropertyName; }
        }
        public Type ArgumentType
        {
            get { return _ArgumentType; }
        }
        public Type TypeConvertorType
        {
            get { return _TypeConvertorType; }
        }
        public string Value
        {
            get { return _Value; }
        }
    }

    
}
