/*
 * Searches assemblies through reflection. SearchBase walks each assembly's modules and keeps the
 * types that an ITypeFilter accepts. When asked, it also reads their members and attributes,
 * handing each batch to a caller's delegate together with a caller state object. TypeSearch uses
 * its criteria as the type filter, can limit the assemblies with predicates, gathers the found
 * types into one list and pairs them with their members or attributes.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
namespace Drarevan.Reflection.Discovery
{

    public abstract class SearchBase
    { 
        /// <summary>
        /// The handlers return a Boolean, but the search methods shown discard it.
        /// </summary>
        public  delegate Boolean AttributeFoundHandler(IList<CustomAttributeData> attributeData, object state);
        public  delegate Boolean MemberFoundHandler(MemberInfo [] memberInfo, object state);
        public  delegate Boolean TypeFoundHandler(Type[] type, object state);
        #region Constructors
        protected internal SearchBase() { }
        #endregion

        /// <summary>
        /// Searches one assembly module by module, passing each module's matching types to the
        /// handler.
        /// </summary>
        protected virtual void FindTypes(TypeFoundHandler typeFoundAction, ITypeFilter typeFilter,   Assembly assembly, object state) 
        {
            if (typeFoundAction == null)
                throw new ArgumentNullException("locateAction", "The locate action argument cannot be null !");
            if (assembly == null)
                throw new ArgumentNullException("assembly", "The assembly argument cannot be null !"); 

            // The filter's CheckType becomes the callback, and its Filter object becomes the
            // criteria that Module.FindTypes passes to it.
            TypeFilter locator = new TypeFilter(typeFilter.CheckType); 
            object locatorSettings = typeFilter.Filter ; 

            // GetModules(false) leaves out resource modules.
            Module [] modules = assembly.GetModules(false); 
            Type [] types = null; 

            for (int j = 0; j < modules.Length; j++)
            {
                types = modules[j].FindTypes(locator, locatorSettings);
                // The handler runs once per module, even when that module yields an empty array.
                typeFoundAction(types, state); 
            }
        }

        protected virtual void Find(Assembly[] assemblies, 
                                                            TypeFoundHandler typeFoundHandler, ITypeFilter typeFilter, 
                                                            MemberFoundHandler memberFoundHandler, IMemberFilter memberFilter)
        { 
            
        }

        protected void FindTypes(Assembly assembly,  MemberFoundHandler attributeFoundHandler, IMemberFilter attributeFilter, object state)
        { }

        protected void FindMembers(Assembly assembly, MemberFoundHandler attributeFoundHandler, IMemberFilter attributeFilter, object state)
        {
        
        }

        protected  void FindAttributes(Assembly assembly, TypeFoundHandler attributeFoundHandler, IAttributeFilter attributeFilter, object state)
        {
            
        }
        
        
        protected void Find(Assembly [] assemblies, 
                                            TypeFoundHandler typeFoundHandler, ITypeFilter typeFilter, 
                                            MemberFoundHandler memberFoundHandler, IMemberFilter memberFilter, 
                                            AttributeFoundHandler attributeFoundHandler, IAttributeFilter attributeFilter, object state)
        {
            // Requires a non-null, non-empty assembly array; every handler and filter is optional.
            if (assemblies == null)
                throw new ArgumentNullException("assemblies", "The assembly argument cannot be null !");
            if (assemblies.Length < 1)
                throw new ArgumentException("There must be at least one assembly !"); 

            Module[] modules = null;
            Type[] types = null;
            MemberInfo[] members = null;
            IList<CustomAttributeData> attributes = null;
           
            // Walking each type is needed both to report members and to read type-level
            // attributes.
            bool hasMember = (memberFoundHandler != null) || 
                (attributeFilter != null && (attributeFilter.SearchType == SearchType.Member || attributeFilter.SearchType == SearchType.Type));
            // Assembly-level attributes are read only for SearchType.Attribute with a handler
            // present.
            bool hasAttribute = attributeFilter != null && (attributeFilter.SearchType == SearchType.Attribute) && attributeFoundHandler != null; 

            
            for (int i = 0; i < assemblies.Length; i++)
            {
                if (hasAttribute)
                {
                    // Assembly attributes are reported before any of that assembly's types.
                    attributes = CustomAttributeData.GetCustomAttributes(assemblies[i]) ;
                    attributeFoundHandler(attributes, state); 
                }
                
                modules = assemblies[i].GetModules(false);
                for (int j = 0; j < modules.Length; j++)
                {
                    // With no type filter, every type of the module is taken, including non-public
                    // ones.
                    types = typeFilter == null? modules[j].GetTypes(): modules[j].FindTypes(new TypeFilter(typeFilter.CheckType), typeFilter.Filter);
                    if (typeFoundHandler != null)
                        typeFoundHandler(types, state); 

                    if (hasMember)
                    {
                        // Each type's members are reported once, through the member filter when
                        // there is one.
                        for (int k = 0; k < types.Length; k++)
                        {
                            // A type's attributes are reported just before its members.
                            if (attributeFilter != null && attributeFilter.SearchType == SearchType.Type && attributeFoundHandler != null)
                            {
                                attributes = CustomAttributeData.GetCustomAttributes(types[k]);
                                attributeFoundHandler(attributes, state);
                            }

                            // Without a member filter, GetMembers() returns only public members;
                            // with one, FindMembers applies its member types, binding flags,
                            // CheckMember callback and Filter object. Example: two assemblies of
                            // one module with three types each, plus a member handler, give two
                            // type-handler calls and six member-handler calls.
                            members = memberFilter == null ?
                                types[k].GetMembers() :
                                types[k].FindMembers(memberFilter.MemberTypes, memberFilter.BindingFlags, new MemberFilter(memberFilter.CheckMember), memberFilter.Filter);
                            if (memberFoundHandler != null)
                                memberFoundHandler(members, state);
                        }
                    }
                }
            }
        }
    }

    public class TypeSearch : SearchBase
    {
        #region Fields
        /// <summary>
        /// Passed as the ITypeFilter of every type search.
        /// </summary>
        TypeSearchCriteria _SearchCriteria;
        #endregion

        #region Constructors
        public TypeSearch()
            :this(new TypeSearchCriteria())
        { 
        
        }
        /// <summary>
        /// Stores the criteria as given; the parameterless constructor supplies a new
        /// TypeSearchCriteria.
        /// </summary>
        public TypeSearch(TypeSearchCriteria searchCriteria)
        {
            _SearchCriteria = searchCriteria; 
        } 
        #endregion

        /// <summary>
        /// Pairs each type that FindTypes() finds with its public members.
        /// </summary>
        public IList<KeyValuePair<Type, IList<MemberInfo >>> FindMembers()
        {
            List<KeyValuePair<Type, IList<MemberInfo>>> result = new List<KeyValuePair<Type, IList<MemberInfo>>>();
            // Searches every assembly loaded in the current application domain; GetMembers()
            // returns public members only.
            foreach (Type type in FindTypes())
                result.Add(new KeyValuePair<Type, IList<MemberInfo>>(type, type.GetMembers()));
            return result;
        }

        /// <summary>
        /// Pairs each type found in the assemblies with the attributes declared on it.
        /// </summary>
        public IList<KeyValuePair<Type, IList<Attribute >>> FindAttributes(Assembly[] assemblies)
        {
            List<KeyValuePair<Type, IList<Attribute>>> result = new List<KeyValuePair<Type, IList<Attribute>>>();
            foreach (Type type in FindTypes(assemblies))
                result.Add(new KeyValuePair<Type, IList<Attribute>>(type, Attribute.GetCustomAttributes(type, false)));
            return result;
        }

        public IList<Type> FindTypes()
        { 
            // Takes the assemblies loaded at the moment of the call; ones loaded later are not
            // searched.
            return this.FindTypes(AppDomain.CurrentDomain.GetAssemblies(), false); 
        }

        public IList<Type> FindTypes(Assembly[] assemblies)
        {
            return this.FindTypes(assemblies, false); 
        }

        /// <summary>
        /// Searches every given assembly; with includeAssembly, only the assembly that holds
        /// TypeSearch among them.
        /// </summary>
        internal IList<Type> FindTypes(Assembly[] assemblies, bool includeAssembly)
        {
            // The single predicate compares each assembly by reference with TypeSearch's own
            // assembly.
            return this.FindTypes(assemblies, !includeAssembly ? null : delegate(Assembly asm) { return asm == typeof(TypeSearch).Assembly; });
        }

        /// <summary>
        /// Each delegate in a multicast filter is tested separately; a match stops the filters for
        /// that assembly, and the assembly's types that pass the search criteria are added to the
        /// list. With no filter, every assembly is searched.
        /// </summary>
        private IList<Type> FindTypes(Assembly[] assemblies, Predicate<Assembly> assemblyFilters)
        {
            try
            {
                // 20 is only a starting capacity; the list grows as needed.
                List<Type> types = new List<Type>(20);
                // GetInvocationList splits a multicast predicate into its delegates so each can be
                // tried alone; a null filter yields an empty array.
                Predicate<Assembly>[] filters =
                    assemblyFilters == null ? new Predicate<Assembly>[0] :
                    Array.ConvertAll<Delegate, Predicate<Assembly>>(assemblyFilters.GetInvocationList(), delegate(Delegate del) { return del as Predicate<Assembly>; }); 
          
                bool continueRun = true; 

                for(int i = 0; i < assemblies.Length; i++)
                {
                    if (filters.Length > 0)
                    {
                        // Example: with predicates A and B, an assembly where A is false and B
                        // true leaves continueRun false and is searched, while one where both are
                        // false leaves it true and is skipped.
                        for (int j = 0; j < filters.Length; j++)
                        {
                            continueRun = !filters[j](assemblies[i]);
                            if(!continueRun)break;
                        }
                    }

                    // Searched when there are no filters or a filter matched; the handler appends
                    // each module's types as they arrive, and its true result is ignored.
                    if (filters.Length == 0 || !continueRun)
                        FindTypes(delegate(Type[] found, object state) { types.AddRange(found); return true; }, _SearchCriteria, assemblies[i], null);
                }

                return types; 
            }
            catch
            {
                // throw; rethrows the same exception with its original stack trace.
                throw; 
            }
        }
        public TypeSearchCriteria Criteria { get { return _SearchCriteria; } } 
    }
}
