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
            Assert.Equal(new[] { typeof(Dx3dRenderCapabilities), typeof(DirectDrawRenderCapabilities), typeof(GdiRenderCapabilities) }
                .OrderBy(t => t.Name), video.OrderBy(t => t.Name));

            TypeSearch mappers = new TypeSearch(new TypeSearchCriteria(new TypeSearchParameter(TypeSearchParameterType.NameContains, "Mapper")));
            IList<KeyValuePair<Type, IList<MemberInfo>>> members = mappers.FindMembers();
            Assert.Contains(members, pair => pair.Key == typeof(Mappers.MapperFactory) && pair.Value.Any(m => m.Name == "CreateMapper"));
            Assert.All(members, pair => Assert.Contains("Mapper", pair.Key.Name));
            Assert.Equal(mappers.FindTypes().Count, members.Count);
        }

        [Fact]
        public void Trace_information_for_a_subsystem_is_written_to_the_run_trace_log()
        {
            string message = "frame " + Guid.NewGuid();
            TraceLogger.TraceInformation(TraceSubsystem.Ppu, message);

            string log = Directory.GetFiles("Logs", "nes.*trace.log").OrderBy(File.GetLastWriteTimeUtc).Last();
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("Information Ppu: " + message, reader.ReadToEnd());
        }
    }
}
