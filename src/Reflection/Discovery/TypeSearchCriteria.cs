/*
 * A list of type search parameters that is also a type filter. A type passes CheckType only if
 * every parameter's IsValid returns true for it. The list members forward straight to an inner
 * List, so order and duplicates behave as they do in List<T>. Filter returns the object itself, so
 * the criteria serve as their own filter state.
 */
using System;
using System.Collections.Generic;
using Drarevan.Reflection.Discovery.Search;

namespace Drarevan.Reflection.Discovery
{
    public class TypeSearchCriteria : ITypeFilter, IList<TypeSearchParameter>
    {
        #region Fields

        /// <summary>
        /// Every constructor ends in the private one. The params overload copies the array into a
        /// new List, so later changes to that array do not reach this list.
        /// </summary>
        private List<TypeSearchParameter> _Parameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeSearchCriteria"/> class.
        /// </summary>
        public TypeSearchCriteria()
            : this(new List<TypeSearchParameter>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeSearchCriteria"/> class.
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        public TypeSearchCriteria(params TypeSearchParameter[] searchParameters)
            : this(new List<TypeSearchParameter>(searchParameters))
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeSearchCriteria"/> class.
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        private TypeSearchCriteria(List<TypeSearchParameter> searchParameters)
        {
            _Parameters = searchParameters;
        }

        #endregion        

        #region INterface Members

        object ITypeFilter.Filter
        {
            // Hands back this instance, so whatever consumes the filter gets the parameter list
            // itself.
            get { return this; }
        }

        public TypeSearchParameter this[int index]
        {
            get
            {
                return _Parameters[index];
            }
            set
            {
                _Parameters[index] = value;
            }
        }

        public int Count
        {
            get { return _Parameters.Count; }
        }

        bool ICollection<TypeSearchParameter>.IsReadOnly
        {
            // Forwards to the inner List, which reports that it is writable.
            get { return ((IList<TypeSearchParameter>)_Parameters).IsReadOnly; }
        }

        /// <summary>
        /// The filter argument is ignored. Parameters are checked in list order, and the first one
        /// that fails returns false. With no parameters, every type passes.
        /// </summary>
        bool  ITypeFilter.CheckType(Type type, object filter)
        {
            for (int i = 0; i < _Parameters.Count; i++)
            {
                if (_Parameters[i].IsValid(type) == false)
                {
                    return false;
                }
            }

            return true;
        }

        public void Add(TypeSearchParameterType searchParameterType, object value)
        {
            // Wraps the type and value pair in a new parameter and appends it at the end.
            Add(new TypeSearchParameter(searchParameterType, value));
        }

        public void Add(TypeSearchParameter parameter)
        {
            _Parameters.Add(parameter);
        }

        public void Clear()
        {
            _Parameters.Clear();
        }

        public bool Remove(TypeSearchParameter item)
        {
            return _Parameters.Remove(item);
        }

        public IEnumerator<TypeSearchParameter> GetEnumerator()
        {
            return _Parameters.GetEnumerator();
        }

        public void RemoveAt(int index)
        {
            _Parameters.RemoveAt(index);
        }

        /// <summary>
        /// This and the other explicitly implemented members are reachable only through an
        /// ICollection or IList reference. All of them forward unchanged to the inner list.
        /// </summary>
        bool ICollection<TypeSearchParameter>.Contains(TypeSearchParameter item)
        {
            return _Parameters.Contains(item);
        }

        void ICollection<TypeSearchParameter>.CopyTo(TypeSearchParameter[] array, int arrayIndex)
        {
            _Parameters.CopyTo(array, arrayIndex);
        }

        void IList<TypeSearchParameter>.Insert(int index, TypeSearchParameter item)
        {
            _Parameters.Insert(index, item);
        }

        int IList<TypeSearchParameter>.IndexOf(TypeSearchParameter item)
        {
            return _Parameters.IndexOf(item);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _Parameters.GetEnumerator();
        }

        #endregion
    }
}
