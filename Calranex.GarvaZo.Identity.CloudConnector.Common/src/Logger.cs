/*
 * Sends each log message to up to five sinks: CloudLogger's buffer, the console, a TraceSource
 * that feeds the Windows event log and a daily log file, and a direct cloud upload through a
 * replaceable delegate. Logger is one shared instance whose formatting, level threshold and cloud
 * filtering are all delegates a host can replace. Event log and file output start only after
 * EventLogSource is first set, which registers the event source and builds the TraceSource.
 * NetworkSnifferTraceListener writes to a per-day file under the application's base directory,
 * reopens it when the local date changes and deletes older .log files on a background thread.
 * TroubleShootingSwitch is a static gate: no file output happens until StartCapture, and
 * StopCapture closes every cached listener's writer.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using System.IO;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common {
    /// <summary>
    /// One process-wide instance, reached through Instance; the private constructor leaves the
    /// static field as the only place it is created.
    /// </summary>
    public class Logger {
        public string SessionId{get;set;}
        /// <summary>
        /// Serialises the first assignment of EventLogSource; nothing else in the class locks on
        /// it.
        /// </summary>
        private Object locker = new Object();
        /// <summary>
        /// Only read, as the toCloud argument of the Info, Warn and Error overloads that take no
        /// toCloud flag; it stays true, so those calls ask for cloud delivery and IsCloudMessage
        /// makes the final decision.
        /// </summary>
        private bool autoSendToCloud = true;
        private static Logger logger = new Logger();
        private String eventLogSource;
        /// <summary>
        /// False until LogLevelToCloudEnabled is set; while false the default isCloudMessage
        /// returns false for every level, so LogToCloudDelegate is not called.
        /// </summary>
        private bool logLevelToCloudEnabled = false;
        private static bool logToConsole = false;
        /// <summary>
        /// Upper bound in characters for one event log entry, counted after the session tag is
        /// added; longer entries are cut to this length in Log.
        /// </summary>
        const int MaxLogMessageSize = 32766;
        const String EventLogName = "Calranex Directory Connector";
        private TraceSource traceSource;
        /// <summary>
        /// Both listeners are kept in fields so UpdateTraceSource can put them back if the
        /// TraceSource's listener collection has been emptied.
        /// </summary>
        EventLogTraceListener eventLogListener;
        NetworkSnifferTraceListener textListener;
        /// <summary>
        /// Default event log format: Trace gets the level name glued to the front with no space
        /// ("TRACEabc"), and every other level returns fmt unchanged. The result is used as the
        /// format string for args, so a replacement must keep fmt's placeholders and add no
        /// unescaped braces.
        /// </summary>
        EventFormat eventDelegate = delegate(ServiceLogLevel level, MessageId msgId, string fmt) {
            return level == ServiceLogLevel.Trace ? AsString(level) + fmt : fmt;
        };
        /// <summary>
        /// Default cloud sender maps the level with CloudLogLevel and hands the already formatted,
        /// session-tagged text to ConnectorWS.Instance.AddLogMessage.
        /// </summary>
        LogMessageToCloud logToCloudDelegate =
            delegate(ServiceLogLevel level, String msg) {
              ConnectorWS.Instance.AddLogMessage(CloudLogLevel(level), msg);
            };
        /// <summary>
        /// Default console prefix: padded level name, local time with milliseconds, and the
        /// MessageId enum name in parentheses; for Info with MessageId.Base at 09:05:01.250 the
        /// prefix is "INFO  09:05:01.250 (Base) " followed by fmt.
        /// </summary>
        EventFormat consoleDelegate = delegate(ServiceLogLevel level, MessageId msgId, string fmt) {
            return AsString(level) + String.Format(CultureInfo.InvariantCulture, " {0:HH:mm:ss.fff} ({1}) ", System.DateTime.Now, msgId) + fmt;
        };
        /// <summary>
        /// Default threshold read through CurrentLevel; Log drops any message whose level has a
        /// lower numeric value than this, unless it came from the cloud.
        /// </summary>
        GetLogLevel getLogLevel = delegate()
        {
            return ServiceLogLevel.Debug;
        };
        /// <summary>
        /// Default cloud threshold; with the default isCloudMessage only Error messages qualify.
        /// </summary>
        GetLogLevel getLogLevelToCloud = delegate()
        {
            return ServiceLogLevel.Error;
        };
        /// <summary>
        /// Decides cloud delivery from an explicit table rather than enum arithmetic: the message
        /// level must be at or above the threshold in the order Debug, Info, Warning, Error. For
        /// threshold Warning, a Warning or Error message returns true and Info returns false; Trace
        /// messages, any other threshold, or a disabled flag all give false.
        /// </summary>
        LogToCloud isCloudMessage = delegate(
                bool logLevelToCloudEnabled, ServiceLogLevel logLevelToCloud, ServiceLogLevel level, MessageId msgId) {
            bool toCloud = false;
            if (logLevelToCloudEnabled) {
                // If the current log level is at least as severe as the quiesce point, send to cloud.
                if (ServiceLogLevel.Debug == logLevelToCloud) {
                    if (ServiceLogLevel.Debug == level ||
                        ServiceLogLevel.Info == level ||
                        ServiceLogLevel.Warning == level ||
                        ServiceLogLevel.Error == level) {

                        toCloud = true;
                    }

                } else if (ServiceLogLevel.Info == logLevelToCloud) {
                    if (ServiceLogLevel.Info == level ||
                        ServiceLogLevel.Warning == level ||
                        ServiceLogLevel.Error == level) {

                        toCloud = true;
                    }

                } else if (ServiceLogLevel.Warning == logLevelToCloud) {
                    if (ServiceLogLevel.Warning == level ||
                        ServiceLogLevel.Error == level) {
                        toCloud = true;
                    }

                } else if (ServiceLogLevel.Error == logLevelToCloud) {
                    if (ServiceLogLevel.Error == level) {
                        toCloud = true;
                    }
                }
            }
            return toCloud;
        };

        private Logger() {
        }

        public static bool LogToConsole {
            get {
                return logToConsole;
            }
            set {
                logToConsole = value;
            }
        }

        public static Logger Instance {
            get {
                return logger;
            }
        }

        /// <summary>
        /// Log lines also go to the console while the process runs interactively or under a
        /// debugger; as a service they go to the event log only.
        /// </summary>
        public void InitDebug() {
            LogToConsole = Environment.UserInteractive || Debugger.IsAttached;
        }
        
        /// <summary>
        /// Set-once: only the first assignment while the field is null takes effect, and later
        /// values, even different ones, are ignored. The null check is repeated inside the lock so
        /// two threads cannot both run AddTraceSource, and that call, including its polling loops,
        /// runs while the lock is held.
        /// </summary>
        public String EventLogSource {
            get {
                return eventLogSource;
            }
            set {
                if (eventLogSource == null){
                    lock (locker) {
                        if (eventLogSource == null){
                            eventLogSource = value;
                            traceSource = AddTraceSource();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls GetLogLevelDelegate on every read, so a replacement delegate can return a level
        /// that changes while the process runs.
        /// </summary>
        public ServiceLogLevel CurrentLevel {
            get {
                return GetLogLevelDelegate();
            }
        }

        public EventFormat EventDelegate {
            get {
                return eventDelegate;
            }
            set {
                eventDelegate = value;
            }
        }

        public LogMessageToCloud LogToCloudDelegate {
        get {
                return logToCloudDelegate;
            }
            set {
                logToCloudDelegate = value;
            }
        }

        public EventFormat ConsoleDelegate {
            get {
                return consoleDelegate;
            }
            set {
                consoleDelegate = value;
            }
        }

        /// <summary>
        /// Replacing this changes the threshold used by Log, CurrentLevel and IsDebugEnabled from
        /// the next call on.
        /// </summary>
        public GetLogLevel GetLogLevelDelegate {
            get {
                return getLogLevel;
            }
            set {
                getLogLevel = value;
            }
        }
        
		public bool LogLevelToCloudEnabled {
			get {
				return logLevelToCloudEnabled;
			}
			set {
				logLevelToCloudEnabled = value;
			}
		}

        /// <summary>
        /// Supplies the threshold passed to IsCloudMessage on each Log call that has toCloud set.
        /// </summary>
        public GetLogLevel GetLogLevelToCloudDelegate {
            get {
                return getLogLevelToCloud;
            }
            set {
                getLogLevelToCloud = value;
            }
        }

        /// <summary>
        /// A replacement receives the enabled flag, the cloud threshold, the message level and its
        /// MessageId, and its result alone decides whether LogToCloudDelegate runs.
        /// </summary>
        public LogToCloud IsCloudMessage {
            get {
                return isCloudMessage;
            }
            set {
                isCloudMessage = value;
            }
        }

        /// <summary>
        /// Any EventLogLevel value not listed falls back to Info; there is no mapping to Trace.
        /// </summary>
        public static ServiceLogLevel EventLogLevel2LogLevel(EventLogLevel level) {
            switch(level) {
            case EventLogLevel.Error: return ServiceLogLevel.Error;
            case EventLogLevel.Warning: return ServiceLogLevel.Warning;
            case EventLogLevel.Info: return ServiceLogLevel.Info;
            case EventLogLevel.Debug: return ServiceLogLevel.Debug;
            default: return ServiceLogLevel.Info;
            }
        }

        /// <summary>
        /// Info and Warn are padded to five characters like the other names so console prefixes
        /// line up; an undefined value gives "UNKNOWN".
        /// </summary>
        public static string AsString(ServiceLogLevel level) {
            switch(level) {
            case ServiceLogLevel.Trace: return "TRACE";
            case ServiceLogLevel.Debug: return "DEBUG";
            case ServiceLogLevel.Info: return "INFO ";
            case ServiceLogLevel.Warning: return "WARN ";
            case ServiceLogLevel.Error: return "ERROR";
            default: return "UNKNOWN";
            }
        }

        /// <summary>
        /// Trace and Debug both map to DEBUG. Any other value throws CloudConnectorException, and
        /// because Log calls this before anything else, such a call writes nothing anywhere.
        /// </summary>
        public static ConnectorWebServiceV1.LogLevel CloudLogLevel(ServiceLogLevel level) {
            switch (level) {
            case ServiceLogLevel.Trace:
                return ConnectorWebServiceV1.LogLevel.DEBUG;

            case ServiceLogLevel.Debug:
                return ConnectorWebServiceV1.LogLevel.DEBUG;

            case ServiceLogLevel.Info:
                return ConnectorWebServiceV1.LogLevel.INFO;

            case ServiceLogLevel.Warning:
                return ConnectorWebServiceV1.LogLevel.WARN;

            case ServiceLogLevel.Error:
                return ConnectorWebServiceV1.LogLevel.ERROR;
            }
            throw new CloudConnectorException("Unknown Log Level");
        }

        /// <summary>
        /// Prefixes already formatted text, so braces in msg are not parsed again; a null SessionId
        /// gives "[sessionId: ] text". SessionId belongs to the shared instance, so every thread's
        /// messages carry the same tag.
        /// </summary>
        private string AddSessionId(String msg){
          return string.Format(CultureInfo.InvariantCulture, "[sessionId: {0}] {1}", SessionId == null ? "" : SessionId, msg);
        }
        
        /// <summary>
        /// Uses the same numeric comparison as Log's filter, so it is true exactly when a Debug
        /// message would pass it.
        /// </summary>
        public bool IsDebugEnabled() {
            return ((int)ServiceLogLevel.Debug >= (int)CurrentLevel);
        }
        
        /// <summary>
        /// Formats fmt with args separately for each sink, so fmt must be a valid composite format
        /// string even when args is empty; a lone brace throws FormatException. Order is
        /// CloudLogger buffer, level filter, console, event log, cloud upload; a Win32Exception
        /// other than a full event log, or an exception from a delegate, stops the remaining sinks.
        /// </summary>
        public void Log(ServiceLogLevel level,
                         MessageId msgId,
                         bool toCloud,
                         bool fromCloud,
                         string fmt, params object[] args) {
            String msg = string.Format(CultureInfo.InvariantCulture, fmt, args);
            // Runs before the level filter, so every call, including filtered levels and LocalLog,
            // reaches CloudLogger.AddLogMessage.
            CloudLogger.AddLogMessage(CloudLogLevel(level), msg);

            // fromCloud skips the threshold so messages relayed by LogServiceInfo are always
            // written locally.
            if ((int)level < (int)CurrentLevel && !fromCloud) {
                return;
            }

            if (LogToConsole) {
                String s = string.Format(CultureInfo.InvariantCulture, ConsoleDelegate(level, msgId, fmt), args);
                // Only one trailing "\n" is removed. Embedded newlines then get a tab, so "a\nb\n"
                // prints as "a" and a tab-indented "b" under one prefix.
                if (s.EndsWith("\n", System.StringComparison.Ordinal)) {
                    s = s.Substring(0, s.Length - 1);
                }
                s = AddSessionId(s);
                s = s.Replace("\n", "\n\t");

                Console.WriteLine(s);
            }

            // traceSource is null until EventLogSource has been set, so earlier messages skip the
            // event log and the file.
            if (traceSource != null) {
                try {
                    // Restores the listeners and the Verbose switch level before every write, in
                    // case other code changed them.
                    UpdateTraceSource();
                    String val = string.Format(CultureInfo.InvariantCulture, EventDelegate(level, msgId, fmt), args);
                    val = AddSessionId(val);
                    // An extra Error entry with MessageId.MessageTooBig records the full length
                    // before the text is cut; a 40000-character entry yields that notice plus its
                    // first 32766 characters.
                    if (val.Length > MaxLogMessageSize) {
                        traceSource.TraceEvent(TraceEventType.Error, (int)MessageId.MessageTooBig, "Message length {0} exceeds maximum message size for event log. Truncating...", val.Length);
                        val = val.Substring(0, MaxLogMessageSize);
                    }
                    traceSource.TraceEvent(ToTraceEventType(level), (int)msgId, val);
                } catch (System.ComponentModel.Win32Exception e) {
                    // A full event log ends the process through ExitOnEventLogFull; any other
                    // Win32 error is rethrown to the caller, and non-Win32 exceptions are not
                    // caught here.
                    if (e.NativeErrorCode == (int)Win32ErrorCode.ERROR_LOG_FILE_FULL) {
                        ExitOnEventLogFull();
                    } else {
                        throw;
                    }
                }
            }

			// Cloud upload needs both the caller's toCloud flag and a true result from
			// IsCloudMessage. The text is formatted from the raw fmt without EventDelegate or
			// ConsoleDelegate, then session-tagged.
			if (toCloud) {				
				bool logLevelToCloudEnabled = LogLevelToCloudEnabled;
				ServiceLogLevel logLevelToCloud = GetLogLevelToCloudDelegate();				
				bool isCloudMessage = IsCloudMessage(logLevelToCloudEnabled, logLevelToCloud, level, msgId);
				
				if (isCloudMessage) {
					String val = string.Format(CultureInfo.InvariantCulture, fmt, args);
                    val = AddSessionId(val);
					LogToCloudDelegate(level, val);
				}
			}
        }
        /// <summary>
        /// Adds the caller's thread and method name and never requests cloud upload; the message
        /// still goes to CloudLogger.AddLogMessage like every Log call.
        /// </summary>
        public void LocalLog(ServiceLogLevel level, MessageId msgId, string fmt, params object[] args) {
            String e_fmt = EmbedLog(fmt);
            Log(level, msgId, false, false, e_fmt, args);
        }
        /// <summary>
        /// Requests cloud upload without the thread and method prefix.
        /// </summary>
        public void Log(ServiceLogLevel level,
                         MessageId msgId,
                         string fmt, params object[] args) {
            Log(level, msgId, true, false, fmt, args);
        }

		/// <summary>
		/// Trace messages get no prefix and are never requested for the cloud; the default
		/// isCloudMessage would reject them anyway.
		/// </summary>
		public void Trace(String message,
                           params object[] args) {
            Log(ServiceLogLevel.Trace, MessageId.Trace,
                             false, false,
                             message, args);
        }

        /// <summary>
        /// EmbedLog is called directly here so its fixed stack depth lands on this method's caller.
        /// </summary>
        public void Debug(String message,
                           params object[] args) {
            String e_message = EmbedLog(message);
            Log(ServiceLogLevel.Debug, MessageId.Debug,
                             false, false,
                             e_message, args);
        }

        /// <summary>
        /// Overloads with an explicit toCloud add no thread and method prefix; the overloads
        /// without it add one before calling these.
        /// </summary>
        public void Info(MessageId msgId,
                           bool toCloud,
                           String message,
                           params object[] args) {
            Log(ServiceLogLevel.Info, msgId,
                             toCloud, false,
                             message, args);
        }

        public void Warn(MessageId msgId,
                           bool toCloud,
                           String message,
                           params object[] args) {
            Log(ServiceLogLevel.Warning, msgId,
                             toCloud, false,
                             message, args);
        }

        public void Error(MessageId msgId,
                           bool toCloud,
                           String message,
                           params object[] args) {
            Log(ServiceLogLevel.Error, msgId,
                             toCloud, false,
                             message, args);
            // Runs after every Error call, including ones the level filter dropped.
            CloudLogger.PushLogToCloud();
        }

        /// <summary>
        /// Frame 0 is EmbedLog, frame 1 the logging method that called it, frame 2 that method's
        /// caller, so it names the right method only when called straight from a public logging
        /// method. A thread named "Sync" inside Run gives "[Sync Run] text"; an unnamed thread
        /// leaves the name empty. The prefix becomes part of the format string.
        /// </summary>
        private string EmbedLog (string message) {
            System.Diagnostics.StackFrame invokeFrame = new System.Diagnostics.StackFrame(2, true);
            var methodName = invokeFrame.GetMethod().Name;
            var threadName = System.Threading.Thread.CurrentThread.Name;
            return string.Format(CultureInfo.InvariantCulture, "[{0} {1}] {2}", threadName, methodName, message);
        }

        /// <summary>
        /// Passes autoSendToCloud, so these calls request cloud upload.
        /// </summary>
        public void Info(MessageId msgId,
                          String message,
                          params object[] args) {
            String e_message = EmbedLog(message);
            Info(msgId, autoSendToCloud, e_message, args);
        }

        public void Warn(MessageId msgId,
                          String message,
                          params object[] args) {
            String e_message = EmbedLog(message);
            Warn(msgId, autoSendToCloud, e_message, args);
        }

        public void Error(MessageId msgId,
                           String message,
                           params object[] args) {
            String e_message = EmbedLog(message);
            Error(msgId, autoSendToCloud, e_message, args);
        }

        /// <summary>
        /// Relays messages returned by the connector service: each becomes a Log call with
        /// fromCloud set, so the threshold is skipped, and toCloud cleared, so it is not sent back.
        /// The text is passed as the argument to "{0}", so braces in it are not parsed. A null
        /// message array logs only the return code; an empty one logs nothing.
        /// </summary>
        public void LogServiceInfo(String prefix, ReturnInformationWithLogType rsit ) {
            if (rsit.message != null) {
                ServiceLogLevel logLevel;
                // Write out messages contained within the connector response
                foreach (LogMessage m in rsit.message) {
                    logLevel = ServiceLogLevel.Error;
                    if (m.level == LogLevel.DEBUG) {
                        logLevel = ServiceLogLevel.Debug;
                    } else if (m.level == LogLevel.INFO) {
                        logLevel = ServiceLogLevel.Info;
                    } else if (m.level == LogLevel.WARN) {
                        logLevel = ServiceLogLevel.Warning;
                    } else if (m.level == LogLevel.ERROR) {
                        logLevel = ServiceLogLevel.Error;
                    } else {
                        // An unrecognised level is reported first, then the message itself is
                        // logged as Error.
                        logLevel = ServiceLogLevel.Error;
                        LocalLog(logLevel, MessageId.UnexpectedCondition,
                            prefix + "Unknown log level {0}",
                            m.level);
                    }

                    Log(logLevel, MessageId.CloudLogMessage, false, true, "{0}", prefix + m.message);
                }
            } else {
                // prefix is joined to the code, so prefix "Sync: " with code success logs
                // "ReturnCode: Sync: success" at Debug.
                LocalLog(Logger.ReturnCodeLogLevel(rsit.code), MessageId.CloudReturnCode,
                    "ReturnCode: {0}", prefix + rsit.code);
            }
        }

        /// <summary>
        /// Trace and Debug share Verbose; any other value becomes Critical.
        /// </summary>
        private static TraceEventType ToTraceEventType(ServiceLogLevel level) {
            switch(level) {
            case ServiceLogLevel.Trace: return TraceEventType.Verbose;
            case ServiceLogLevel.Debug: return TraceEventType.Verbose;
            case ServiceLogLevel.Info: return TraceEventType.Information;
            case ServiceLogLevel.Warning: return TraceEventType.Warning;
            case ServiceLogLevel.Error: return TraceEventType.Error;
            }
            return TraceEventType.Critical;
        }

        /// <summary>
        /// Every listed code, aborted included, is only Debug; failure and any unlisted code are
        /// Error.
        /// </summary>
        private static ServiceLogLevel ReturnCodeLogLevel(ReturnCode code) {
            switch (code) {
            case ReturnCode.more:
            case ReturnCode.success:
            case ReturnCode.successWithErrors:
            case ReturnCode.successWithWarnings:
            case ReturnCode.operationInProgress:
            case ReturnCode.ack:
            case ReturnCode.scheduled:
            case ReturnCode.aborted:
                return ServiceLogLevel.Debug;

            case ReturnCode.failure:
                return ServiceLogLevel.Error;

            default:
                return ServiceLogLevel.Error;
            }
        }

        /// <summary>
        /// Environment.Exit ends the whole process at once with exit code -1, from whichever thread
        /// was logging.
        /// </summary>
        static void ExitOnEventLogFull() {
             Environment.Exit(-1);
        }

        /// <summary>
        /// No-op when the source is absent. Deletion is followed by 100 ms polling with no timeout,
        /// so the call blocks until SourceExists reports false.
        /// </summary>
        void DeleteEventSource(string aEventSource) {
            if(!EventLog.SourceExists(aEventSource)) {
                return;
            }
            EventLog.DeleteEventSource(aEventSource);
            // Wait (loop) until this deletion is fully committed.
            do {
                System.Threading.Thread.Sleep(100);
            } while(EventLog.SourceExists(aEventSource));
        }

        /// <summary>
        /// Same pattern for a whole log: returns if absent, otherwise deletes it and polls every
        /// 100 ms until Exists is false.
        /// </summary>
        void DeleteEventLog(string aLogName) {
            if(!EventLog.Exists(aLogName)) {
                return;
            }
            EventLog.Delete(aLogName);
            do {
                System.Threading.Thread.Sleep(100);
            } while(EventLog.Exists(aLogName));
        }

        /// <summary>
        /// Does nothing unless the log named in eventLogNameV2 exists; then both listed sources are
        /// deleted before the log itself.
        /// </summary>
        void RemoveV2EventLog() {
            string eventLogNameV2 = "Calranex Cloud Connector";
            if (!EventLog.Exists(eventLogNameV2)) {
                return;
            }

            DeleteEventSource("Calranex DirSync");
            DeleteEventSource("Calranex Directory Connector Manager");

            DeleteEventLog(eventLogNameV2);
        }

        /// <summary>
        /// Called from the EventLogSource setter under its lock. Registers the source under
        /// EventLogName if needed and waits for it, builds the event log and file listeners, and
        /// returns a TraceSource feeding both.
        /// </summary>
        TraceSource AddTraceSource() {
            // The old "Calranex Cloud Connector" log and its sources are removed before the
            // current log is set up.
            RemoveV2EventLog();

            // logCreated ends true only when the log was missing before this call and exists after
            // the source was created, so the overflow policy is set just for a log created here
            // and an existing log keeps its settings.
            bool logCreated = !EventLog.Exists(EventLogName);
            if(!EventLog.SourceExists(eventLogSource)) {
                EventLog.CreateEventSource(eventLogSource, EventLogName);
                // Wait (loop) until this creation is fully committed.
                do {
                    System.Threading.Thread.Sleep(100);
                } while(!EventLog.SourceExists(eventLogSource));
                logCreated = logCreated && EventLog.Exists(EventLogName);
            }

            EventLog eventLog = new EventLog(EventLogName);
            if (logCreated)
            {
                eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            }
            eventLog.Source = eventLogSource;
            eventLogListener = new EventLogTraceListener(eventLog);
           
            // Writes to the Logs folder under category EventLog, giving files named
            // yyyyMMdd.EventLog.<module name>.log; its constructor also adds it to
            // TroubleShootingSwitch.ListenerCache.
            textListener = new NetworkSnifferTraceListener("Logs", "EventLog");
           
            textListener.Name = eventLogListener.Name;

            TraceSource traceSource = new TraceSource(eventLogSource);
            // Verbose lets every event type through; level filtering is done in Log before
            // TraceEvent.
            traceSource.Switch = new SourceSwitch("SourceSwitch","Verbose");
            traceSource.Listeners.Add(eventLogListener);
            traceSource.Listeners.Add(textListener);
            
            // Without this flag the file listener drops all output until something calls
            // StartCapture.
            if (Config.EnableTroubleShooting) {
                TroubleShootingSwitch.StartCapture();
            }

            return traceSource;
        }

        /// <summary>
        /// traceSource must already exist; Log calls this only after its null check. Listeners are
        /// re-added only when the collection is completely empty.
        /// </summary>
        public void UpdateTraceSource() {
            if (traceSource.Listeners.Count == 0)
            {
                if (textListener != null)
                {
                    traceSource.Listeners.Add(textListener);
                }
                if (eventLogListener != null)
                {
                    traceSource.Listeners.Add(eventLogListener);
                }
            }

            if (traceSource.Switch != null)
            {
                traceSource.Switch.Level = SourceLevels.Verbose;
            }
            
        }
    }

    [System.Security.Permissions.HostProtection(System.Security.Permissions.SecurityAction.LinkDemand, Synchronization=true)]
    public class NetworkSnifferTraceListener : TraceListener {
        /// <summary>
        /// Static, so deletions from every listener's cleanup thread run one at a time.
        /// </summary>
        internal static object cleanlock = new object();

        // Network logs must save to disk now. Daily creation, need a way to name files that way
        internal System.IO.TextWriter writer = null;
        /// <summary>
        /// Null means there is no file target: it is cleared after a failed open and recomputed
        /// when the date changes.
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// output_date starts empty, so the first EnsureWriter call always takes the date-change
        /// path and starts the cleanup thread.
        /// </summary>
        internal string output_folder = "";
        internal string output_fileCategory = "";
        internal string output_date = "";

        public NetworkSnifferTraceListener(): base() { 

        }

        public NetworkSnifferTraceListener(System.IO.Stream stream) : this(stream, String.Empty) { 

        }

        public NetworkSnifferTraceListener(System.IO.Stream stream, string name) : base(name) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }

            writer = new System.IO.StreamWriter(stream);
        }

        public NetworkSnifferTraceListener(System.IO.TextWriter writer) : this(writer, String.Empty) {

        }

        public NetworkSnifferTraceListener(System.IO.TextWriter _writer, String name) : base(name) {
            if (_writer == null) {
                throw new ArgumentNullException("writer");
            }

            this.writer = _writer;
        }
        
        /// <summary>
        /// File-based constructors store the target through GetFileName and register the listener
        /// in ListenerCache so StopCapture can close it; this one uses the default category
        /// Network.
        /// </summary>
        public NetworkSnifferTraceListener (string folder) {
            // here I construct filename base on date time and current time

          this.fileName = GetFileName(folder);
            TroubleShootingSwitch.ListenerCache.Add(this);            
        }

        public NetworkSnifferTraceListener(string folder, string category) {
          this.fileName = GetFileName(folder, category);
            TroubleShootingSwitch.ListenerCache.Add(this);            
        }

        /// <summary>
        /// Also records folder and category for later date changes. The folder is created under the
        /// application base directory with failures ignored, so a missing folder shows up later as
        /// a failed open in EnsureWriter. Folder Logs, category EventLog and module svc.exe give
        /// &lt;base&gt;\Logs\yyyyMMdd.EventLog.svc.exe.log, using the local date.
        /// </summary>
        public string GetFileName(string folder, string fileCategory = "Network") {
            this.output_folder = folder;
            this.output_fileCategory = fileCategory;

            var BaseFolder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, folder);

            try {
                if (!System.IO.Directory.Exists(BaseFolder)) {
                    System.IO.Directory.CreateDirectory(BaseFolder);
                }
            } catch {
            }           

            string date_str = System.DateTime.Now.ToString("yyyyMMdd");
            return System.IO.Path.Combine(BaseFolder, string.Format("{0}.{1}.{2}.log", date_str, fileCategory, System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName));          
        }

        /// <summary>
        /// The getter may roll over to a new day's file and returns null when the file cannot be
        /// opened.
        /// </summary>
        public System.IO.TextWriter Writer {
            get {
                EnsureWriter();
                return writer;
            }
            set { writer = (value); }
        }

        /// <summary>
        /// Leaves writer null, so with capture on the next write reopens the file through
        /// EnsureWriter.
        /// </summary>
        public override void Close() {
            if(writer != null) {
                try {
                    writer.Close();
                } catch(ObjectDisposedException) {
                }
            }
            writer = null;
        }

        /// <summary>
        /// Both branches close the writer; base.Dispose runs in finally even if closing throws
        /// something other than ObjectDisposedException.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if(disposing) {
                    // Managed and unmanaged resources should be cleaned up
                    Close();
                } else {
                    // Only unmanaged resources should be cleaned up
                    // so we’re just going to ensure our file
                    // gets closed.

                    if(writer != null) {
                        try {
                            writer.Close();
                        } catch(ObjectDisposedException) {
                        }
                    }
                    writer = null;
                }
            }
            finally {
                // Let our parent do whatever cleanup it needs for
                // its data.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Does nothing while capture is off; otherwise it may open the file just to flush it.
        /// </summary>
        public override void Flush() {
            if (!TroubleShootingSwitch.AllowOutput)
                return;

            if (!EnsureWriter())
                return;

            try {
                writer.Flush();
            } catch(ObjectDisposedException) {
            }
        }

        /// <summary>
        /// Same gate as WriteLine; indentation follows the base TraceListener's NeedIndent state.
        /// </summary>
        public override void Write(string message) {
            if (!TroubleShootingSwitch.AllowOutput)
                return;

            if (!EnsureWriter())
                return;

            if (NeedIndent)
                WriteIndent();
            try {
                writer.Write(message);
            } catch(ObjectDisposedException) {
            }
        }

        public override void WriteLine(string message) {
            // Goal of this function is to call the EnsureWriter() function.
            // If the file cannot be opened, that function will return false
            // and we will not bother trying to write to the file.
            // If the file can be opened, we need to indent if really necessary
            // and write to the Writer.
            if (!TroubleShootingSwitch.AllowOutput)
                return;

            if (!EnsureWriter())
                return;

            if(NeedIndent)
                WriteIndent();
            try {
                writer.WriteLine(message);
                // Marks the start of a new line so the next write is indented.
                NeedIndent = true;
            } catch(ObjectDisposedException) {
            }
        }

        /// <summary>
        /// Clone gives a writable copy so the fallbacks can be changed without touching the given
        /// encoding; characters that cannot be encoded or decoded are replaced instead of throwing.
        /// </summary>
        static System.Text.Encoding GetEncodingWithFallback(System.Text.Encoding encoding) {
          System.Text.Encoding fallbackEncoding = (System.Text.Encoding)encoding.Clone();
          fallbackEncoding.EncoderFallback = System.Text.EncoderFallback.ReplacementFallback;
          fallbackEncoding.DecoderFallback = System.Text.DecoderFallback.ReplacementFallback;
          return fallbackEncoding;
        }

        /// <summary>
        /// Returns true when a writer is ready. It first handles a date change, then opens the file
        /// in append mode as UTF-8 without a byte order mark. After a failure fileName is cleared,
        /// so later calls return false quickly until the date changes.
        /// </summary>
        internal bool EnsureWriter() {
            bool ret = true;
            CleanUpAndResetOutputName();
            if(writer == null) {
                ret = false;

                if (fileName == null)
                    return ret;

                System.Text.UTF8Encoding noBOM = new System.Text.UTF8Encoding(false);
                System.Text.Encoding encodingWithFallback = NetworkSnifferTraceListener.GetEncodingWithFallback(noBOM);

                string full_filename = System.IO.Path.GetFullPath(fileName);
                string Folder = System.IO.Path.GetDirectoryName(full_filename);
                string filename = System.IO.Path.GetFileName(full_filename);

                // Two attempts at most: i = 0 uses the computed name, i = 1 a name with a new GUID
                // in front after an IOException such as a file held by another process; a second
                // IOException ends the loop with ret still false, and access or other errors give
                // up at once.
                for (int i = 0; i < 2; i++) {
                    try {
                        writer = new System.IO.StreamWriter(full_filename, true, encodingWithFallback, 4096);

                        ret = true;
                    } catch (System.IO.IOException) {
                        filename = System.Guid.NewGuid().ToString() + filename;
                        full_filename = System.IO.Path.Combine(Folder, filename);

                        continue;
                    } catch (UnauthorizedAccessException) {
                    } catch (System.Exception) {
                    }
                    break;
                }

                if(ret == false) {
                    fileName = null;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns at once while output_date matches today's local date. Otherwise it recomputes
        /// fileName for the new day, closes the current writer so EnsureWriter reopens on the new
        /// name, and starts a thread that records the date and prunes old files.
        /// </summary>
        private void CleanUpAndResetOutputName() {
            if (this.output_date == System.DateTime.Now.ToString("yyyyMMdd"))
                return;
            else {
                this.fileName = GetFileName(this.output_folder, this.output_fileCategory);
                if (writer != null) {
                    try
                    {
                        writer.Close();
                    }
                    catch
                    {

                    }
                    writer = null;
                }
            }

              // The thread stores today's date and deletes every *.log file in the folder, of any
              // category or process, created more than three days before the newest one.
              var thrd = new System.Threading.Thread(() => {
                try {
                    this.output_date = System.DateTime.Now.ToString("yyyyMMdd");
                    var BaseFolder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, this.output_folder);
                    var dirinfo = new System.IO.DirectoryInfo(BaseFolder);       
                    var files = dirinfo.GetFiles("*.log");

                    if (files != null && files.Length > 0) {
                        var f_latest = files.OrderByDescending(o => o.CreationTime).FirstOrDefault();
                        // The cutoff follows the newest file, not the clock: if the newest was
                        // created at 10:00 on some day, files created before 10:00 three days
                        // earlier are deleted.
                        var dt_timeline = f_latest.CreationTime.AddDays(-3);
                        var files_to_remove = files.Where(f => f.CreationTime < dt_timeline);
                        lock (NetworkSnifferTraceListener.cleanlock) {
                            if (files_to_remove.Count() > 0) {
                                foreach (var f in files_to_remove) {
                                    try
                                    {
                                        // A file that cannot be deleted, for example one still
                                        // open, is skipped.
                                        f.Delete();
                                    }
                                    catch(Exception)
                                    { }
                                }
                            }
                        }

                    }
                } catch (Exception) {                       
                    // just try to clean up. Won't affect graceful operation if exception happens here
                }
               }
            );           

            thrd.Start();
        }
    }

    /// <summary>
    /// Static on/off gate read by every NetworkSnifferTraceListener write and flush, plus the list
    /// of file listeners to close.
    /// </summary>
    public class TroubleShootingSwitch {
        /// <summary>
        /// Starts false, so file listeners write nothing until StartCapture.
        /// </summary>
        internal static bool AllowOutput = false;
        internal static List<NetworkSnifferTraceListener> ListenerCache = new List<NetworkSnifferTraceListener>();

        static public void StartCapture() {
            AllowOutput = true;
        }

        static public void StopCapture() {
            // Cleared first, so the Flush call below returns without flushing; closing a
            // StreamWriter still writes out its buffered text.
            AllowOutput = false;
            
            if (ListenerCache == null) return;

            // Each listener's writer is closed and nulled, with errors such as a never-opened
            // writer swallowed per item. The listeners stay cached, so after a later StartCapture,
            // EnsureWriter reopens their files.
            for (int i  = 0; i < ListenerCache.Count; i++) {
                var item = ListenerCache[i];
                try {
                    if (item != null) {
                        item.Flush();
                        item.writer.Close();
                        item.writer = null;
                    }
                }catch {
                }
            }
        }
    }
}
