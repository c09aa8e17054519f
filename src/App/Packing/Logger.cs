using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace App.Packing
{
    /// <summary>
    /// The process-wide log. Each entry is one console line made of an optional time, a level
    /// word, an optional source in brackets and the text, for example
    /// "12:04:31.250 WARN  [Cards.MoveCard] Invalid argument". Errors and failed checks go to
    /// Console.Error and everything else goes to Console.Out. Most operations are reached through
    /// several names. Each is written once under its readable name, and the other names are
    /// one-line forwards beside it.
    /// </summary>
    public static class Logger
    {
        #region Fields
        internal const string DebugLevel = "DEBUG";
        internal const string InfoLevel = "INFO ";
        internal const string WarnLevel = "WARN ";
        internal const string ErrorLevel = "ERROR";
        const string TimeFormat = "HH:mm:ss.fff";
        internal const string NoMessage = "(no message)";
        static readonly object sync = new object();
        // Until Initialize runs every switch is on except breakOnAssert, so entries written
        // during startup are not lost.
        static bool enabled = true;
        static bool timestamps = true;
        static bool showLevel = true;
        static bool debugEnabled = true;
        static bool showCaller = true;
        static bool breakOnAssert;
        #endregion

        #region Setup
        /// <summary>
        /// Sets the output switches once at startup and writes the name and tag as the first
        /// entry. The host is accepted for the caller's sake and is not kept. With enable false
        /// nothing at all is written afterwards. With withDebug false Debug entries and timer
        /// lines that stay under their limit are dropped.
        /// </summary>
        public static void Initialize(object host, string appName, bool enable, bool withTime, string buildTag, bool withLevel, bool withDebug, bool withCaller, bool breakOnFailedAssert)
        {
            lock (sync)
            {
                enabled = enable;
                timestamps = withTime;
                showLevel = withLevel;
                debugEnabled = withDebug;
                showCaller = withCaller;
                breakOnAssert = breakOnFailedAssert;
            }
            Info(appName + ' ' + buildTag);
        }
        public static void A(object host, string appName, bool enable, bool withTime, string buildTag, bool withLevel, bool withDebug, bool withCaller, bool breakOnFailedAssert) { Initialize(host, appName, enable, withTime, buildTag, withLevel, withDebug, withCaller, breakOnFailedAssert); }

        /// <summary>
        /// True while Debug entries are written. It is on until Initialize turns it off.
        /// </summary>
        public static bool DebugEnabled => debugEnabled;
        public static bool aFN => DebugEnabled;
        #endregion

        #region Messages
        /// <summary>
        /// Dropped while DebugEnabled is false. A null message is written with the caller's name
        /// instead, as for every level below.
        /// </summary>
        public static void Debug(string message = null)
        {
            if (!debugEnabled)
                return;
            Message(DebugLevel, false, message);
        }
        public static void b(string message) { Debug(message); }
        public static void e(string message) { Debug(message); }
        public static void LogDebug(string message) { Debug(message); }

        public static void Info(string message)
        {
            Message(InfoLevel, false, message);
        }
        public static void f(string message) { Info(message); }
        public static void G(string message) { Info(message); }
        public static void B(string message) { Info(message); }
        public static void LogInfo(string message) { Info(message); }

        /// <summary>
        /// Callers use this both with a message and with null as a plain "something was missing
        /// here" report.
        /// </summary>
        public static void Warn(string message = null)
        {
            Message(WarnLevel, false, message);
        }
        public static void L(string message = null) { Warn(message); }
        public static void D(string message) { Warn(message); }
        public static void g(string message) { Warn(message); }
        public static void I(string message) { Warn(message); }
        public static void Warning(string message = null) { Warn(message); }
        public static void NullArgument(string message = null) { Warn(message); }
        public static void Log(string message = null) { Warn(message); }
        public static void LogWarning(string message) { Warn(message); }

        public static void Error(string message)
        {
            Message(ErrorLevel, true, message);
        }
        public static void h(string message) { Error(message); }
        public static void LogError(string message) { Error(message); }
        public static void WriteError(string message) { Error(message); }
        // The parameter is object, not Exception, so that Error(null) still picks the string
        // overload.
        public static void Error(object error) { if (error is Exception exception) LogException(exception); else Error(Convert.ToString(error, CultureInfo.InvariantCulture)); }

        /// <summary>
        /// Writes the message, if any, then the exception's type, message, inner exceptions and
        /// stack, all as one entry on Console.Error.
        /// </summary>
        public static void LogException(Exception exception, string message = null)
        {
            string text = exception != null ? exception.ToString() : NoMessage;
            if (!string.IsNullOrEmpty(message))
                text = message + ": " + text;
            Write(ErrorLevel, true, Caller(), text);
        }
        public static void A(Exception exception, string message) { LogException(exception, message); }

        /// <summary>
        /// Writes at most one warning per interval. A null stamp means "never written", so
        /// setting it back to null lets the next message through at once. For example, with 0.5
        /// seconds a message repeated every frame is written about twice a second.
        /// </summary>
        public static void Throttled(ref DateTime? last, double intervalSeconds, string message)
        {
            DateTime now = DateTime.Now;
            if (last.HasValue && (now - last.Value).TotalSeconds < intervalSeconds)
                return;
            last = now;
            Warn(message);
        }
        public static void B(ref DateTime? last, double intervalSeconds, string message) { Throttled(ref last, intervalSeconds, message); }
        #endregion

        #region Checks
        /// <summary>
        /// Writes an error naming the caller when the condition is false, and stops in an
        /// attached debugger if Initialize asked for that. Execution always carries on.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (condition)
                return;
            Report(ErrorLevel, true, "Assertion failed", message);
            if (breakOnAssert && System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }
        public static void B(bool condition, string message) { Assert(condition, message); }
        public static void Assert(bool condition, AssertKind kind) { if (!condition) Assert(false, kind.ToString()); }
        public static void a(bool condition, AssertKind kind) { Assert(condition, kind); }

        // The reports below name the caller and the kind of problem; the detail is optional and
        // most callers pass null.
        public static void LogInvalidArgument(string detail = null) { Report(ErrorLevel, true, "Invalid argument", detail); }
        public static void K(string detail = null) { LogInvalidArgument(detail); }
        public static void BadArgument(string detail = null) { LogInvalidArgument(detail); }
        public static void InvalidParam(string detail = null) { LogInvalidArgument(detail); }
        public static void ReportNull(string detail = null) { LogInvalidArgument(detail); }

        /// <summary>
        /// A field or result the method needs is not set yet.
        /// </summary>
        public static void NullReference(string detail = null) { Report(ErrorLevel, true, "Null reference", detail); }
        public static void R(string detail = null) { NullReference(detail); }
        public static void NullRef(string detail = null) { NullReference(detail); }
        public static void ReportNotReady(string detail = null) { NullReference(detail); }

        /// <summary>
        /// A branch or value the code does not expect, such as a failed validation or a call
        /// in the wrong mode.
        /// </summary>
        public static void Unexpected(string detail = null) { Report(ErrorLevel, true, "Unexpected state", detail); }
        public static void M(string detail = null) { Unexpected(detail); }

        /// <summary>
        /// A switch default or an else branch that has no handling.
        /// </summary>
        public static void Unhandled(string detail = null) { Report(ErrorLevel, true, "Unhandled case", detail); }
        public static void o(string detail = null) { Unhandled(detail); }
        public static void r(string detail = null) { Unhandled(detail); }

        public static void MissingData(string detail = null) { Report(ErrorLevel, true, "Missing data", detail); }
        public static void n(string detail = null) { MissingData(detail); }
        public static void ReportMissing(string detail = null) { MissingData(detail); }

        public static void ReportOutOfRange(string detail = null) { Report(ErrorLevel, true, "Index out of range", detail); }
        public static void ReportInvalidSelection(string detail = null) { ReportOutOfRange(detail); }

        public static void InvalidState(string detail = null) { Report(ErrorLevel, true, "Invalid state", detail); }
        public static void Fail(string detail = null) { Report(ErrorLevel, true, "Operation failed", detail); }
        public static void NotInitialized(string detail = null) { Report(ErrorLevel, true, "Not initialized", detail); }
        public static void U(string detail = null) { NotInitialized(detail); }

        public static void Mismatch(string detail = null) { Report(WarnLevel, false, "Mismatch", detail); }
        public static void Empty(string detail = null) { Report(WarnLevel, false, "Empty", detail); }
        public static void NotSupported(string detail = null) { Report(WarnLevel, false, "Not supported", detail); }
        public static void T(string detail = null) { NotSupported(detail); }
        /// <summary>
        /// The feature does not exist on this platform.
        /// </summary>
        public static void NotAvailable(string detail = null) { Report(WarnLevel, false, "Not available", detail); }
        public static void N(string detail = null) { NotAvailable(detail); }
        public static void p(string detail = null) { NotAvailable(detail); }
        /// <summary>
        /// A setup step ran again; the earlier result is kept or redone by the caller.
        /// </summary>
        public static void AlreadyDone(string detail = null) { Report(WarnLevel, false, "Already done", detail); }
        public static void S(string detail = null) { AlreadyDone(detail); }
        /// <summary>
        /// The request cannot be served right now, for example while a popup is open.
        /// </summary>
        public static void Busy(string detail = null) { Report(WarnLevel, false, "Busy", detail); }
        public static void k(string detail = null) { Busy(detail); }

        /// <summary>
        /// What a kind-only Assert checks.
        /// </summary>
        public enum AssertKind
        {
            NotNull
        }
        public static class czf
        {
            public const AssertKind bGw = AssertKind.NotNull;
        }
        #endregion

        #region Timing
        /// <summary>
        /// Measures a sequence of steps. Mark writes the time since the previous mark and the
        /// total. End writes the last lap and stops; a second End is ignored. With a limit in
        /// seconds only laps over the limit are written, as warnings; without one every lap is
        /// written as a Debug entry. Laps under minMilliseconds are never written. The caller's
        /// member, file and line are filled in by the compiler.
        /// </summary>
        public class TimedScope
        {
            readonly string name;
            readonly double? warnSeconds;
            readonly int minMilliseconds;
            readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            TimeSpan lapStart;
            bool ended;

            public TimedScope(string name = null, double? warnSeconds = null, bool logStart = false, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            {
                this.name = string.IsNullOrEmpty(name) ? member : name;
                this.warnSeconds = warnSeconds;
                this.minMilliseconds = minMilliseconds;
                if (logStart && debugEnabled)
                    Write(DebugLevel, false, Where(member, file, line), this.name + ": started");
            }

            public void Mark(string label = null, double? warnSeconds = null, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            {
                TimeSpan now = clock.Elapsed;
                Lap(label, now - lapStart, now, warnSeconds ?? this.warnSeconds, Math.Max(minMilliseconds, this.minMilliseconds), member, file, line);
                lapStart = now;
            }
            public void A(string label = null, double? warnSeconds = null, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) { Mark(label, warnSeconds, minMilliseconds, member, file, line); }

            public void End(string label = null, double? warnSeconds = null, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
            {
                if (ended)
                    return;
                ended = true;
                clock.Stop();
                TimeSpan now = clock.Elapsed;
                Lap(label ?? "end", now - lapStart, now, warnSeconds ?? this.warnSeconds, Math.Max(minMilliseconds, this.minMilliseconds), member, file, line);
            }
            public void a(string label = null, double? warnSeconds = null, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) { End(label, warnSeconds, minMilliseconds, member, file, line); }
            public void Finish([CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) { End(null, null, 0, member, file, line); }

            void Lap(string label, TimeSpan lap, TimeSpan total, double? limit, int minMs, string member, string file, int line)
            {
                if (lap.TotalMilliseconds < minMs)
                    return;
                bool slow = limit.HasValue && lap.TotalSeconds > limit.Value;
                if (!slow && (limit.HasValue || !debugEnabled))
                    return;
                string text = name + ": " + label + ' ' + lap.TotalMilliseconds.ToString("0.0", CultureInfo.InvariantCulture) + " ms (total " + total.TotalMilliseconds.ToString("0.0", CultureInfo.InvariantCulture) + " ms)";
                Write(slow ? WarnLevel : DebugLevel, false, Where(member, file, line), text);
            }

            static string Where(string member, string file, int line)
            {
                return member + ' ' + System.IO.Path.GetFileName(file) + ':' + line.ToString(CultureInfo.InvariantCulture);
            }
        }
        public sealed class czg : TimedScope
        {
            public czg(string name = null, double? warnSeconds = null, bool logStart = false, int minMilliseconds = 0, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) : base(name, warnSeconds, logStart, minMilliseconds, member, file, line) { }
        }
        /// <summary>
        /// A TimedScope for a loading sequence: Mark after each step, Finish at the end.
        /// </summary>
        public sealed class LoadTimer : TimedScope
        {
            public LoadTimer([CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) : base(null, null, false, 0, member, file, line) { }
        }
        #endregion

        #region Output
        /// <summary>
        /// Writes one line. Only the enabled switch is checked here; level filtering is done by
        /// the callers. Lines from several threads never interleave.
        /// </summary>
        internal static void Write(string level, bool toError, string source, string text)
        {
            if (!enabled)
                return;
            StringBuilder line = new StringBuilder();
            if (timestamps)
                line.Append(DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture)).Append(' ');
            if (showLevel)
                line.Append(level).Append(' ');
            if (!string.IsNullOrEmpty(source))
                line.Append('[').Append(source).Append("] ");
            line.Append(text);
            lock (sync)
            {
                if (toError)
                    Console.Error.WriteLine(line.ToString());
                else
                    Console.WriteLine(line.ToString());
            }
        }

        /// <summary>
        /// A message entry. An empty message carries no information, so the caller's name is
        /// written in its place.
        /// </summary>
        static void Message(string level, bool toError, string message)
        {
            if (string.IsNullOrEmpty(message))
                Write(level, toError, Caller(), NoMessage);
            else
                Write(level, toError, null, message);
        }

        static void Report(string level, bool toError, string what, string detail)
        {
            Write(level, toError, showCaller ? Caller() : null, string.IsNullOrEmpty(detail) ? what : what + ": " + detail);
        }

        /// <summary>
        /// The first method on the stack outside the logging classes, as "Type.Method", or "?"
        /// when the stack has no such frame. This walks the stack, so it is only used for
        /// reports and empty messages, not for every entry.
        /// </summary>
        internal static string Caller()
        {
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(1, false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                System.Reflection.MethodBase method = trace.GetFrame(i)?.GetMethod();
                Type type = method?.DeclaringType;
                if (type == null || IsLoggingType(type))
                    continue;
                string name = SourceName(method.Name) ?? method.Name;
                // A lambda, iterator or async method runs in a compiler-made type such as "<>c"
                // or "<Load>d__4"; the outer type and the name in angle brackets are reported.
                while (type.DeclaringType != null && type.Name.StartsWith("<", StringComparison.Ordinal))
                {
                    name = SourceName(type.Name) ?? name;
                    type = type.DeclaringType;
                }
                return type.Name + '.' + name;
            }
            return "?";
        }

        /// <summary>
        /// "Load" from a compiler-made name such as "&lt;Load&gt;b__3_0" or
        /// "&lt;&lt;Load&gt;b__0&gt;d"; null when the name carries none, as in "&lt;&gt;c".
        /// </summary>
        static string SourceName(string name)
        {
            string inner = name.TrimStart('<');
            int end = inner.IndexOf('>');
            if (inner.Length == name.Length || end <= 0)
                return null;
            return inner.Substring(0, end);
        }

        static bool IsLoggingType(Type type)
        {
            // Nested and compiler-generated types count as their outer class.
            for (; type != null; type = type.DeclaringType)
            {
                if (type == typeof(Logger) || type == typeof(Logger2) || type == typeof(ErrorLogger))
                    return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// A log for one object, such as a table or a controller. Lines carry the name and category
    /// as their source and go through the same output as Logger. Lines below minLevel
    /// (0 debug, 1 info, 2 warning, 3 error) are dropped, and a muted log writes only errors and
    /// failed asserts.
    /// </summary>
    public class Logger2
    {
        /// <summary>
        /// Returns the owner's startup settings (a DeviceProfile.StartupSettings from
        /// MainScreen.GetStartupSettings).
        /// </summary>
        public delegate object LogFormatter();

        const int DebugRank = 0;
        const int InfoRank = 1;
        const int WarningRank = 2;
        const int ErrorRank = 3;
        readonly string source;
        readonly int minLevel;
        readonly bool muted;

        public Logger2(string name, LogFormatter settings, string category, int minLevel = 0, bool muted = false)
        {
            source = string.IsNullOrEmpty(category) ? name : name + '/' + category;
            Settings = settings;
            this.minLevel = minLevel;
            this.muted = muted;
        }

        /// <summary>
        /// The settings source given at construction. Lines do not depend on it.
        /// </summary>
        public LogFormatter Settings { get; }

        #region Messages
        public void Debug(string message)
        {
            Write(DebugRank, Logger.DebugLevel, false, message, false);
        }
        public void c(string message) { Debug(message); }
        public void e(string message) { Debug(message); }
        public void f(string message) { Debug(message); }
        public void Trace(string message) { Debug(message); }

        public void Info(string message)
        {
            Write(InfoRank, Logger.InfoLevel, false, message, false);
        }
        public void F(string message) { Info(message); }
        public void g(string message) { Info(message); }
        public void H(string message) { Info(message); }

        public void Warning(string message)
        {
            Write(WarningRank, Logger.WarnLevel, false, message, false);
        }
        public void E(string message) { Warning(message); }
        public void h(string message) { Warning(message); }

        public void Error(string message)
        {
            Write(ErrorRank, Logger.ErrorLevel, true, message, false);
        }
        public void i(string message) { Error(message); }

        /// <summary>
        /// Writes a Debug line at most once per interval, like Logger.Throttled. Each caller
        /// keeps its own stamp, so unrelated messages do not hold each other back.
        /// </summary>
        public void Throttled(ref DateTime? last, double intervalSeconds, string message)
        {
            DateTime now = DateTime.Now;
            if (last.HasValue && (now - last.Value).TotalSeconds < intervalSeconds)
                return;
            last = now;
            Debug(message);
        }
        public void a(ref DateTime? last, double intervalSeconds, string message) { Throttled(ref last, intervalSeconds, message); }
        public void TraceEvery(ref DateTime? last, double intervalSeconds, string message) { Throttled(ref last, intervalSeconds, message); }

        /// <summary>
        /// Writes a line to mark a point in the log, such as a reset.
        /// </summary>
        public void Checkpoint(string label = null)
        {
            Write(InfoRank, Logger.InfoLevel, false, string.IsNullOrEmpty(label) ? "checkpoint" : label, true);
        }
        public void v(string label = null) { Checkpoint(label); }
        #endregion

        #region Checks
        public void Assert(bool condition, string message)
        {
            if (!condition)
                Report(ErrorRank, Logger.ErrorLevel, true, "Assertion failed", message);
        }
        public void B(bool condition, string message) { Assert(condition, message); }

        /// <summary>
        /// The call came while the object is not set up for it, for example before a session
        /// exists or while the state fails validation.
        /// </summary>
        public void InvalidCall(string detail = null) { Report(ErrorRank, Logger.ErrorLevel, true, "Invalid call", detail); }
        public void S(string detail = null) { InvalidCall(detail); }
        public void ReportException(string detail = null) { InvalidCall(detail); }

        public void InvalidArgument(string detail = null) { Report(ErrorRank, Logger.ErrorLevel, true, "Invalid argument", detail); }
        public void L(string detail = null) { InvalidArgument(detail); }

        public void Unexpected(string detail = null) { Report(ErrorRank, Logger.ErrorLevel, true, "Unexpected state", detail); }
        public void N(string detail = null) { Unexpected(detail); }

        public void MissingData(string detail = null) { Report(ErrorRank, Logger.ErrorLevel, true, "Missing data", detail); }
        public void M(string detail = null) { MissingData(detail); }

        public void Unhandled(string detail = null) { Report(ErrorRank, Logger.ErrorLevel, true, "Unhandled case", detail); }
        public void p(string detail = null) { Unhandled(detail); }

        public void NotSupported(string detail = null) { Report(WarningRank, Logger.WarnLevel, false, "Not supported", detail); }
        public void U(string detail = null) { NotSupported(detail); }

        /// <summary>
        /// A value that is allowed but not expected; the caller carries on.
        /// </summary>
        public void Anomaly(string detail = null) { Report(WarningRank, Logger.WarnLevel, false, "Anomaly", detail); }
        #endregion

        void Report(int rank, string level, bool toError, string what, string detail)
        {
            Write(rank, level, toError, string.IsNullOrEmpty(detail) ? what : what + ": " + detail, true);
        }

        /// <summary>
        /// An empty message is written with the caller's name, as in Logger.
        /// </summary>
        void Write(int rank, string level, bool toError, string text, bool withCaller)
        {
            if (rank < minLevel || (muted && rank < ErrorRank))
                return;
            if (string.IsNullOrEmpty(text))
            {
                text = Logger.NoMessage;
                withCaller = true;
            }
            Logger.Write(level, toError, withCaller ? source + ' ' + Logger.Caller() : source, text);
        }
    }

    /// <summary>
    /// The name PayloadCodec uses for Logger.
    /// </summary>
    public static class ErrorLogger
    {
        public static void LogError(string message) { Logger.Error(message); }
        public static void LogException(Exception exception, string message = null) { Logger.LogException(exception, message); }
        public static void LogBadArgument(string detail = null) { Logger.LogInvalidArgument(detail); }
    }
}
