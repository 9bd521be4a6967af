/*
 * Tests the reflection search helpers and the trace logger. TypeSearch filters types by base
 * class, by name, or by TypeAttributes. It searches the program's own types unless assemblies are
 * passed, and FindMembers pairs each matching type with its members. The private Search class
 * calls SearchBase.Find directly and counts how often its handlers fire for one type. The last
 * test writes a uniquely tagged trace line and finds it in the newest log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Drarevan.Emulation.Render.Video;
using Drarevan.Emulation.Render.Video.Direct3d;
using Drarevan.Emulation.Render.Video.DirectDraw;
using Drarevan.Emulation.Render.Video.Gdi;
using Drarevan.Emulation.Util;
using Drarevan.Reflection.Discovery;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class DiscoveryAndTraceTests
    {
        [Fact]
        public void A_search_finds_the_program_types_that_pass_its_criteria()
        {
            IList<Type> video = new TypeSearch(new TypeSearchCriteria(
                new TypeSearchParameter(TypeSearchParameterType.InheiritsFrom, typeof(GraphicRenderCapabilities)))).FindTypes();
            // Both sides are sorted by name because order is not part of the result; the search
            // must find exactly these three capability classes.
            Assert.Equal(new[] { typeof(Dx3dRenderCapabilities), typeof(DirectDrawRenderCapabilities), typeof(GdiRenderCapabilities) }
                .OrderBy(t => t.Name), video.OrderBy(t => t.Name));

            TypeSearch mappers = new TypeSearch(new TypeSearchCriteria(new TypeSearchParameter(TypeSearchParameterType.NameContains, "Mapper")));
            IList<KeyValuePair<Type, IList<MemberInfo>>> members = mappers.FindMembers();
            Assert.Contains(members, pair => pair.Key == typeof(Mappers.MapperFactory) && pair.Value.Any(m => m.Name == "CreateMapper"));
            // Every key must contain Mapper, and the count must equal the number of types
            // FindTypes finds, so FindMembers reports each matching type exactly once.
            Assert.All(members, pair => Assert.Contains("Mapper", pair.Key.Name));
            Assert.Equal(mappers.FindTypes().Count, members.Count);
        }

        [Fact]
        public void Searches_take_other_assemblies_type_attributes_and_assembly_qualified_types()
        {
            IList<Type> found = new TypeSearch(new TypeSearchCriteria(new TypeSearchParameter(TypeSearchParameterType.NameEquals, "MapperTests")))
                .FindTypes(new[] { typeof(MapperTests).Assembly });
            Assert.Equal(new[] { typeof(MapperTests) }, found);

            TypeSearchParameter sealedTypes = new TypeSearchParameter(TypeSearchParameterType.TypeAttributesContains, TypeAttributes.Sealed);
            // TypeAttributesContains checks whether a flag is set, and string is sealed while
            // object is not. TypeAttributesEqual compares the whole set, so object's own
            // attributes match object.
            Assert.True(sealedTypes.IsValid(typeof(string)));
            Assert.False(sealedTypes.IsValid(typeof(object)));
            Assert.True(new TypeSearchParameter(TypeSearchParameterType.TypeAttributesEqual, typeof(object).Attributes).IsValid(typeof(object)));

            // A type stored in the attribute comes back from CreateType as the same Type.
            Assert.Equal(typeof(MapperTests), new DiscoveryTypeAttribute(typeof(MapperTests)).CreateType());
        }

        [Fact]
        public void Each_type_reports_its_members_and_attributes_once_to_the_handlers()
        {
            Search search = new Search();
            // Members counts handler calls, not members: it stays at 1 for the single matching
            // type even though MapperTests has several public members.
            search.Run(null, null);                     // a member handler alone
            Assert.Equal(1, search.Members);

            search = new Search();
            search.Run(search, search);                 // member filter and type attributes
            Assert.Equal(1, search.Members);
            Assert.Equal(1, search.Attributes);
        }

        /// <summary>
        /// Finds MapperTests in the test assembly; as filters it passes every public member and
        /// asks for type attributes.
        /// </summary>
        private class Search : SearchBase, IMemberFilter, IAttributeFilter
        {
            /// <summary>
            /// Handler call counts, read by the test after each Run.
            /// </summary>
            public int Members;
            public int Attributes;

            /// <summary>
            /// Passing null for either filter checks that Find works without it. The attribute
            /// handler is created only when an attribute filter is given, so Attributes stays 0
            /// otherwise.
            /// </summary>
            public void Run(IMemberFilter memberFilter, IAttributeFilter attributeFilter)
            {
                Find(new[] { typeof(MapperTests).Assembly },
                    null, new TypeSearchCriteria(new TypeSearchParameter(TypeSearchParameterType.NameEquals, "MapperTests")),
                    delegate { Members++; return true; }, memberFilter,
                    attributeFilter == null ? null : (AttributeFoundHandler)delegate { Attributes++; return true; }, attributeFilter, null);
            }

            public bool CheckMember(MemberInfo member, object filter) { return true; }
            public bool CheckAttribute(CustomAttributeData attribute, object filter) { return true; }
            /// <summary>
            /// Together with BindingFlags below, the filter asks for every kind of member, limited
            /// to public instance members.
            /// </summary>
            public MemberTypes MemberTypes { get { return MemberTypes.All; } }
            public BindingFlags BindingFlags { get { return BindingFlags.Public | BindingFlags.Instance; } }
            public object Filter { get { return null; } }
            public ITypeFilter TypeFilter { get { return null; } }
            public Type AttributeType { get { return null; } }
            public SearchType SearchType { get { return SearchType.Type; } }
            public bool Inherit { get { return false; } }
            public IMemberFilter MemberFilter { get { return null; } }
        }

        [Fact]
        public void Trace_information_for_a_subsystem_is_written_to_the_run_trace_log()
        {
            // A fresh Guid makes the line unique, so a log left by an earlier run cannot satisfy
            // the assertion.
            string message = "frame " + Guid.NewGuid();
            TraceLogger.TraceInformation(TraceSubsystem.Ppu, message);

            // Logs is relative to the working directory, and the file with the latest write time
            // is taken as this run's log.
            string log = Directory.GetFiles("Logs", "nes.*trace.log").OrderBy(File.GetLastWriteTimeUtc).Last();
            // FileShare.ReadWrite lets the read succeed even if the logger still has the file open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("Information Ppu: " + message, reader.ReadToEnd());
        }
    }
}
