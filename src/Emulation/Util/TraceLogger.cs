/*
 * Sets up trace logging once, in the static constructor. It creates a Logs folder under the
 * current directory and adds a shared trace file to the global Trace listeners. It then builds one
 * DebugTraceSource per TraceSubsystem value, each writing to its own file named from the same
 * timestamped prefix. Calls name a subsystem, which GetSubsystem resolves to its source, falling
 * back to the Other source. Some overloads write through the global Trace listeners, some through
 * the source's own listener, and the subsystem-less ones through the Other source. Because the
 * public methods are marked Conditional, their calls are dropped from callers compiled without
 * TRACE or DEBUG. Flush and FlushAll stop working once the inner LoggerInternal object reports
 * itself disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Drarevan.Emulation.Util
{
    public static class TraceLogger
    {
        static TraceLogger()
        {
            // The prefix is the Logs folder plus "nes." plus the start time in
            // day-month-year.hour-minute-second form and a trailing dot. Every log file of this
            // run shares it.
            String normalFormat = Path.Combine("Logs", "nes.") + DateTime.Now.ToString("ddMMyy.HHmmss.");
            Directory.CreateDirectory("Logs");
			Trace.Listeners.Add( new TextWriterTraceListener(normalFormat + @"trace.log") );
            // AutoFlush writes each global trace line to disk at once, so little is lost if the
            // process ends abruptly.
            Trace.AutoFlush = true;
            DebugTraceSource.DefaultMaxWrites = 25;

            TraceSubsystem[] subsystems = ((System.Enum.GetValues(typeof(TraceSubsystem))) as TraceSubsystem[]);

			_Sources = new DebugTraceSource[subsystems.Length];

			for (int i = 0; i < _Sources.Length; i++)
				_Sources[i] = CreateLogSource(subsystems[i], normalFormat);

            // Array.Find returns null when no source matches, and GetSubsystem would then return
            // null for unknown subsystems.
            _OtherSource = Array.Find<DebugTraceSource>(_Sources, delegate(DebugTraceSource src)
            { return (src.SubSystem == TraceSubsystem.Other);});

            // This runs only after _Sources and _OtherSource are set, since GetSubsystem reads
            // both.
            GetSubsystem(TraceSubsystem.Ppu).MaxWrites = 50;
            GetSubsystem(TraceSubsystem.MainMemory).MaxWrites = 100;

            _LoggerInternal = new LoggerInternal();
        }

        [DebuggerHidden]
        static private DebugTraceSource CreateLogSource(TraceSubsystem subsystem, string prefix)
        {
            DebugTraceSource source = new DebugTraceSource( subsystem, 0 );
            // Removing the default listeners leaves each source writing only to its own file.
            source.Listeners.Clear();
			source.Listeners.Add(new TextWriterTraceListener( prefix + subsystem + @".log"));

            return source;
        }

        #region Functions

        [DebuggerHidden]
        internal static DebugTraceSource GetSubsystem(TraceSubsystem subsystem)
        {
            // A linear scan that returns the first source with the subsystem, or the Other source
            // when none matches.
            for (int i = 0; i < _Sources.Length; i++)
            {
                if (_Sources[i].SubSystem == subsystem)
                    return _Sources[i];
            }

            return _OtherSource;
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceInformation(string message)
        {
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceInformation(string message, params object[] param)
        {
            _OtherSource.TraceInformation( message, param );
        }

        [DebuggerHidden]
        [Conditional("DEBUG")]
        static public void WriteException(Exception excep, string message)
        {
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void Assert(bool condition, string message, string category)
        {
            _OtherSource.SourceAssert(condition, message);
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void WriteLineIf(bool condition, string message, string category)
        {
            _OtherSource.WriteLineIf( condition, message );
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void WriteObjectFields(bool condition, object obj)
        {
            // obj.GetType() is evaluated before the condition is tested, so a null obj throws even
            // when condition is false. A string obj with a true condition writes "Message : True"
            // and "Source : String".
            string message = "Message : {0}\r\nSource : {1}";
            _OtherSource.WriteLineIf( condition, string.Format( message, condition, obj.GetType().Name ) );
        }

        #endregion

        ///<summary>
        ///   Causes the Visual Studio task to break if the environment is attached.
        ///</summary>
        [DebuggerHidden]
        [Conditional("DEBUG")]
        static public void BreakIfAttached()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        #region --- Functions. ---

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceInformation(TraceSubsystem subsys, string message)
        {
            DebugTraceSource source = GetSubsystem(subsys);

            // WriteLineIf evaluates its arguments first, so the event text is built even when the
            // switch rejects Information. The line goes to the global listeners, not to the
            // source's own file.
            Trace.WriteLineIf( source.Switch.ShouldTrace(TraceEventType.Information), LogServiceEvent.Create(EventType.Information, message, source.Name));
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceInformation(TraceSubsystem subsys, string message, params object[] param)
        {
            DebugTraceSource source = GetSubsystem(subsys);
            // The switch is checked before formatting, so string.Format runs only when the message
            // will be written. Mismatched placeholders throw FormatException.
            if (source.Switch.ShouldTrace(TraceEventType.Information))
                Trace.TraceInformation(LogServiceEvent.Create(EventType.Information, string.Format(message, param), source.Name));
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceEvent(TraceSubsystem subsys, TraceEventType type, int eventId)
        {
            DebugTraceSource source = GetSubsystem(subsys);
            // Unlike the TraceInformation overloads, the TraceEvent and TraceData overloads write
            // through the source itself, so the output lands in that subsystem's own file.
            source.TraceEvent(type, eventId);
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceEvent(TraceSubsystem subsys, TraceEventType type, int eventId, string message)
        {
            DebugTraceSource source = GetSubsystem(subsys);
            source.TraceEvent(type, eventId, message);
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceEvent(TraceSubsystem subsys, TraceEventType type, int eventId, string message, params object[] args)
        {
            DebugTraceSource source = GetSubsystem(subsys);
            source.TraceEvent(type, eventId, message, args);
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceData(TraceSubsystem subsys, TraceEventType type, int id, object data)
        {
            DebugTraceSource source = GetSubsystem(subsys);
            source.TraceData(type, id, data);
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        static public void TraceData(TraceSubsystem subsys, TraceEventType type, int id, object[] data)
        {
            DebugTraceSource source = GetSubsystem(subsys);

			source.TraceData(type, id, data);
        }

        [Conditional("TRACE"), DebuggerHidden]
        public static void Flush(TraceSubsystem subsys)
        {
            // The flag is set only by LoggerInternal's finalizer, so once that has run, flushing
            // is skipped.
            if (_LoggerInternal.IsDisposed)
                return;

			DebugTraceSource source = GetSubsystem(subsys);

            source.Flush();
        }

        [DebuggerHidden]
        [Conditional("TRACE")]
        public static void FlushAll()
        {
            if ( _LoggerInternal.IsDisposed )
                return;

            for (int i = 0; i < _Sources.Length; i++)
            {
				_Sources[i].Flush();
            }
        }
        #endregion

        #region - Instance Fields. ---
        static private DebugTraceSource[] _Sources;
        static private LoggerInternal _LoggerInternal;
        static private DebugTraceSource _OtherSource;
        #endregion

        /// <summary>
        /// Tracks disposal through its finalizer only. The static field keeps it reachable, so it
        /// is normally finalized only as the application shuts down.
        /// </summary>
        class LoggerInternal
        {
            bool _IsDisposed = false;

            public LoggerInternal()
            {

            }
            public bool IsDisposed
            {
                get { return _IsDisposed; }
            }

            ~LoggerInternal()
            {
                if (_IsDisposed)
                    return;

                _IsDisposed = true;
            }
        }
    }
}
