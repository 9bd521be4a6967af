namespace Drarevan.Emulation.Util
{
    using System;
    using System.Diagnostics;
    using System.Collections.Specialized;

    /// <summary>
    /// Removes the overhead of writting to debugging/tracing output in release builds
    /// </summary>
    public class DebugTraceSource
    {
        /// <summary>
        /// Starts at 0 until it is set.
        /// </summary>
        private static int _DefaultMaxWrites;

        // Writes to the debugging output
        private int _MaxWrites;
        private int _TotalWrites;
        private string _LastLine;
        private int _RepeatCount;

        private TraceSubsystem _SubSystem;
        private TraceSource _Source;

        /// <summary>
        /// Gets or sets the default max writes
        /// </summary>
        public static int DefaultMaxWrites
        {
            get { return _DefaultMaxWrites; }
            set
            {
                // Only negative values are rejected, and 0 is allowed.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", value, "Max writes must be greater than zero.  Or use 0 to flush on every write.");
                _DefaultMaxWrites = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugTraceSource" /> class.
        /// </summary>
        /// <param name="subsys">
        /// The subsys.
        /// </param>
        public DebugTraceSource(TraceSubsystem subsys)
            : this(subsys, SourceLevels.All, DefaultMaxWrites)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugTraceSource" /> class.
        /// </summary>
        /// <param name="subsys">
        /// The subsys.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        public DebugTraceSource(TraceSubsystem subsys, int count)
            : this(subsys, SourceLevels.All, count)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugTraceSource" /> class.
        /// </summary>
        /// <param name="subsys">
        /// The subsys.
        /// </param>
        /// <param name="levels">
        /// The levels.
        /// </param>
        public DebugTraceSource(TraceSubsystem subsys, SourceLevels levels)
            : this(subsys, levels, DefaultMaxWrites)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugTraceSource" /> class.
        /// </summary>
        /// <param name="subsys">
        /// The subsys.
        /// </param>
        /// <param name="levels">
        /// The levels.
        /// </param>
        /// <param name="maxWrites">
        /// The maxWrites.
        /// </param>
        public DebugTraceSource(TraceSubsystem subsys, SourceLevels levels, int maxWrites)
        {
            // The source is named after the subsystem value and uses the given levels.
            _Source = new TraceSource(subsys.ToString(), levels);
            _MaxWrites = maxWrites;
            _SubSystem = subsys;
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            get { return _Source.Name; }
        }

        /// <summary>
        /// Gets the Attributes.
        /// </summary>
        public StringDictionary Attributes
        {
            get { return _Source.Attributes; }
        }

        /// <summary>
        /// Gets the Listeners.
        /// </summary>
        public TraceListenerCollection Listeners
        {
            get { return _Source.Listeners; }
        }

        /// <summary>
        /// Gets or sets the Switch.
        /// </summary>
        public SourceSwitch Switch
        {
            get { return _Source.Switch; }
            set { _Source.Switch = value; }
        }

        /// <summary>
        /// Gets the SubSystem.
        /// </summary>
        public TraceSubsystem SubSystem
        {
            get { return _SubSystem; }
        }

        /// <summary>
        /// Gets or sets the MaxWrites.
        /// </summary>
        public int MaxWrites
        {
            get { return _MaxWrites; }
            set { _MaxWrites = value; }
        }

        /// <summary>
        /// The close.
        /// </summary>
        [Conditional("TRACE")]
        public void Close()
        {
            _Source.Close();
        }

        /// <summary>
        /// Flushes .
        /// </summary>
        [Conditional("TRACE")]
        public void Flush()
        {
            // Resets the repeat and write counters along with the flush.
            if (_RepeatCount > 0)
            {
                _RepeatCount = 0;
            }
            _Source.Flush();
            _TotalWrites = 0;
        }

        /// <summary>
        /// The trace data.
        /// </summary>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        [Conditional("TRACE")]
        public void TraceData(TraceEventType eventType, int id, object data)
        {

        }

        /// <summary>
        /// The trace data.
        /// </summary>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        [Conditional("TRACE")]
        public void TraceData(TraceEventType eventType, int id, params object[] data)
        {
        }

        /// <summary>
        /// The trace event.
        /// </summary>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        [Conditional("TRACE")]
        public void TraceEvent(TraceEventType eventType, int id)
        {
        }

        /// <summary>
        /// The trace event.
        /// </summary>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        [Conditional("TRACE")]
        public void TraceEvent(TraceEventType eventType, int id, string message)
        {
        }

        /// <summary>
        /// The trace event.
        /// </summary>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [Conditional("TRACE")]
        public void TraceEvent(TraceEventType eventType, int id, string format, params object[] args)
        {
        }

        /// <summary>
        /// The trace information.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        [Conditional("TRACE")]
        public void TraceInformation(string message)
        {
        }

        /// <summary>
        /// The trace information.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [Conditional("TRACE")]
        public void TraceInformation(string format, params object[] args)
        {
            // When args is null, the format string is used as the line unchanged.
            string line = (args != null) ? string.Format(format, args) : format;

            // An identical line only increases the repeat count; a different line resets that
            // count and becomes the new last line.
            if (line == _LastLine)
            {
                _RepeatCount++; // Don't flush string is the same
            }
            else
            {
                if (_RepeatCount > 0)
                {
                    _RepeatCount = 0;
                }

                _LastLine = line;
            }

            // Every call is counted, repeats included, until Flush sets the count back to zero.
            _TotalWrites++;
        }

        /// <summary>
        /// Writes the message as an error when the condition is false.
        /// </summary>
        [Conditional("TRACE")]
        public void SourceAssert(bool condition, string message)
        {
            if (!condition)
                _Source.TraceEvent(TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Writes the message when the condition is true.
        /// </summary>
        [Conditional("TRACE")]
        public void WriteLineIf(bool condition, string message)
        {
            if (condition)
                _Source.TraceEvent(TraceEventType.Information, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceTransfer(int id, string message, Guid relatedActivityId)
        {
        }
    }
}
