/*
 * Wraps a TraceSource that is created on first use and named after the process's main module. Each
 * instance adds a listener that writes a log file in the temp directory and removes whatever
 * listener was first before it. Logging calls take one lock and filter by an event-type mask
 * derived from SourceLevel before they forward to the source. An Error or Critical entry keeps the
 * file at disposal; otherwise it is deleted when EraseLogOnExit is set. Static helpers route
 * through the most recently constructed instance, and ScopeLogger writes enter and leave lines
 * around a using block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PSInspector
{
	public class Logger : ILogger, IDisposable
	{
		public Logger() : this("log")
		{
		}

		public Logger(string component) : this(component, "Default_PowerGUI_TL")
		{
		}

		/// <summary>
		/// An empty component or instance throws. The file is named
		/// component.MM-dd-yyyy.HH.mm.ss-pid.log. Dispose and LogWithCallstack look up the listener
		/// by the fixed name in DEFLIST, so they find it only when instance keeps its default
		/// value.
		/// </summary>
		public Logger(string component, string instance)
		{
			m_SyncObj = new object();
			_component = string.Empty;
			_trace_flag = null;
			EventHandlerCounters = new Dictionary<string, int>();
			if (string.IsNullOrEmpty(component) || string.IsNullOrEmpty(instance))
			{
				throw new ArgumentException();
			}
			_component = component;
			// Setting SourceLevel fills _trace_flag, which ShouldTrace needs before any Log call
			// can pass.
			SourceLevel = SourceLevels.Verbose;
			EraseLogOnExit = true;
			string text = string.Concat(new string[]
			{
				component,
				".",
				GetDateTimeSuffix(),
				".log"
			});
			LogPath = Path.Combine(Path.GetTempPath(), text);
			CheckLoggerDirectory();
			// Reading Listeners creates the source, which also turns on Trace.AutoFlush. The first
			// listener is captured before the file listener is added so that it alone is removed
			// once the start banner is written.
			TraceListener traceListener = Listeners[0];
			TextWriterTraceListener textWriterTraceListener = new TextWriterTraceListener(new StreamWriter(LogPath, false), instance);
			textWriterTraceListener.TraceOutputOptions = (TraceOptions.DateTime | TraceOptions.ProcessId | TraceOptions.ThreadId);
			Listeners.Add(textWriterTraceListener);
			textWriterTraceListener.WriteLine("******************************** Started ********************************");
			if (Trace.AutoFlush)
			{
				textWriterTraceListener.Flush();
			}
			Listeners.Remove(traceListener);
			StaticLastCreatedLogger = this;
		}

		/// <summary>
		/// Frame 0 is this method and frame 1 is the public LogEventHandler, so frame 2 is the
		/// event accessor that called it. A name such as add_Click counts +1 under the key
		/// Type::Click. The logged count is the value before the update: the first add logs 0 and
		/// stores 1.
		/// </summary>
		private void _LogEventHandler(int n)
		{
			MethodBase method = new StackFrame(2, true).GetMethod();
			int count;
			string eventName = method.Name;
			// The second clause recognizes explicitly implemented accessors, such as I.add_X,
			// where the last dot comes just before add_.
			bool isAdd = eventName.StartsWith("add_") || (eventName.LastIndexOf(".") == eventName.LastIndexOf(".add_") && eventName.LastIndexOf(".") != -1);
			eventName = eventName.Replace(isAdd ? "add_" : "remove_", "");
			string counterKey = string.Concat(method.DeclaringType?.ToString(), "::", eventName);
			if (!EventHandlerCounters.TryGetValue(counterKey, out count))
			{
				count = 0;
			}
			EventHandlerCounters[counterKey] = count + (isAdd ? 1 : -1);
			string message = string.Concat(new object[]
			{
				isAdd ? "Add" : "Remove",
				"EventHandler: ",
				counterKey,
				": ",
				count
			});
			// Frames 3 through n+2 are the n callers above the accessor. Frames whose method is
			// null are skipped.
			for (int i = 3; i < n + 3; i++)
			{
				MethodBase caller = new StackFrame(i, true).GetMethod();
				if (caller != null)
				{
					message = message + Environment.NewLine + string.Format("\t{0}::{1} ", caller.DeclaringType, caller.Name);
				}
			}
			Log(message);
		}

		/// <summary>
		/// Recurses down InnerException, appending each ToString. A null exception yields an empty
		/// string.
		/// </summary>
		public static string BuildErrorString(Exception ex)
		{
			string text = string.Empty;
			if (ex != null)
			{
				text = ex.ToString() + BuildErrorString(ex.InnerException);
			}
			return text;
		}

		private void CheckLoggerDirectory()
		{
			string directoryName = Path.GetDirectoryName(LogPath);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}

		public void DeleteOutOfDateLogs(int nDays)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// On the finalizer path the source is left alone, but the file may still be deleted. A
		/// failed delete is ignored.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				TraceListener traceListener = Listeners["Default_PowerGUI_TL"];
				if (traceListener != null)
				{
					traceListener.WriteLine("******************************** Closed ********************************");
				}
				Source.Flush();
				Source.Close();
			}
			// _isError is set by LogEvent for Error or Critical events, so any such entry keeps
			// the file.
			if (!_isError && EraseLogOnExit)
			{
				try
				{
					File.Delete(LogPath);
				}
				catch
				{
				}
			}
			IsDisposed = true;
		}

		~Logger()
		{
			Dispose(false);
		}

		private static string GetDateTimeSuffix()
		{
			return string.Format("{0}-{1}", DateTime.Now.ToString("MM-dd-yyyy.HH.mm.ss"), Process.GetCurrentProcess().Id);
		}

		/// <summary>
		/// Produces one line per frame in the form Module: Type.Method(ParamType name,...),
		/// starting with this method itself.
		/// </summary>
		public static string GetStackTraceMessage()
		{
			string text = string.Empty;
			StackTrace stackTrace = new StackTrace();
			for (int i = 0; i < stackTrace.FrameCount; i++)
			{
				MethodBase method = stackTrace.GetFrame(i).GetMethod();
				ParameterInfo[] parameters = method.GetParameters();
				List<string> list = new List<string>();
				foreach (ParameterInfo parameterInfo in parameters)
				{
					list.Add(parameterInfo.ParameterType.ToString() + " " + parameterInfo.Name);
				}
				text += string.Concat(new object[]
				{
					method.Module.Name,
					": ",
					method.ReflectedType,
					".",
					method.Name,
					"(",
					string.Join(",", list.ToArray()),
					")"
				}) + Environment.NewLine;
			}
			return text;
		}

		public virtual void Log(string text)
		{
			lock (m_SyncObj)
			{
				// Empty text is dropped even when Information passes the filter.
				if (ShouldTrace(TraceEventType.Information) && !string.IsNullOrEmpty(text))
				{
					Source.TraceInformation(text);
				}
			}
		}

		public virtual void Log(TraceEventType type, Exception ex)
		{
			lock (m_SyncObj)
			{
				if (ShouldTrace(type))
				{
					LogEvent(type, string.Format("Exception: {0}{0}{1}{0}", Environment.NewLine, BuildErrorString(ex)));
				}
			}
		}

		public virtual void Log(TraceEventType type, string text)
		{
			lock (m_SyncObj)
			{
				if (ShouldTrace(type))
				{
					LogEvent(type, text);
				}
			}
		}

		public virtual void LogError(Exception ex)
		{
			lock (m_SyncObj)
			{
				if (ShouldTrace(TraceEventType.Error))
				{
					LogEvent(TraceEventType.Error, string.Format("Exception: {0}{0}{1}{0}", Environment.NewLine, BuildErrorString(ex)));
				}
			}
		}

		/// <summary>
		/// Callers hold m_SyncObj. The event id is the numeric TraceEventType value. Passing
		/// ShouldTrace does not guarantee output, because the source's own Switch, created at
		/// Information, still filters what reaches listeners.
		/// </summary>
		protected void LogEvent(TraceEventType type, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				if (type == TraceEventType.Error || type == TraceEventType.Critical)
				{
					_isError = true;
				}
				Source.TraceEvent(type, (int)type, text);
			}
		}

		public void LogEventHandler()
		{
			_LogEventHandler(0);
		}

		public void LogEventHandler(int n)
		{
			_LogEventHandler(n);
		}

		/// <summary>
		/// Only levels containing the Verbose bit, namely Verbose and All, produce enter and leave
		/// lines. Frame 1 is the method that called LogScope. Otherwise the returned ScopeLogger
		/// has no format, so its Dispose does nothing.
		/// </summary>
		public virtual IDisposable LogScope()
		{
			if ((SourceLevel & SourceLevels.Verbose) == SourceLevels.Verbose)
			{
				MethodBase method = new StackFrame(1, true).GetMethod();
				return new Logger.ScopeLogger(this, "Enter {0}", "Leave {0}", method.DeclaringType?.ToString() + "::" + method);
			}
			return new Logger.ScopeLogger();
		}

		/// <summary>
		/// The Callstack option is added only for this one Error entry and then removed again.
		/// Because the entry is Error, it also keeps the log file.
		/// </summary>
		public virtual void LogWithCallstack(string text)
		{
			lock (m_SyncObj)
			{
				TraceListener traceListener = Listeners["Default_PowerGUI_TL"];
				if (traceListener != null)
				{
					traceListener.TraceOutputOptions |= TraceOptions.Callstack;
				}
				Log(TraceEventType.Error, text);
				if (traceListener != null)
				{
					traceListener.TraceOutputOptions &= ~TraceOptions.Callstack;
				}
			}
		}

		/// <summary>
		/// ActivityTracing and All pass everything, and any value other than the five named levels
		/// passes nothing. For the named levels, every bit of traceType must be in the mask. For
		/// example, with Warning the mask is Critical|Error|Warning, so Information &amp; mask is
		/// 0, which is not Information, and the call returns false.
		/// </summary>
		private bool ShouldTrace(TraceEventType traceType)
		{
			if (SourceLevel != SourceLevels.ActivityTracing && SourceLevel != SourceLevels.All)
			{
				if (SourceLevel == SourceLevels.Critical || SourceLevel == SourceLevels.Error || SourceLevel == SourceLevels.Information || SourceLevel == SourceLevels.Verbose || SourceLevel == SourceLevels.Warning)
				{
					TraceEventType? traceFlag = _trace_flag & traceType;
					return traceFlag == traceType;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing when no Logger has been created. The reference is kept after that logger is
		/// disposed.
		/// </summary>
		public static void StaticLog(TraceEventType type, Exception ex)
		{
			if (StaticLastCreatedLogger != null)
			{
				StaticLastCreatedLogger.Log(type, ex);
			}
		}

		public static void StaticLogError(Exception ex)
		{
			if (StaticLastCreatedLogger != null)
			{
				StaticLastCreatedLogger.LogError(ex);
			}
		}

		public static void StaticLogWarning(Exception ex)
		{
			if (StaticLastCreatedLogger != null)
			{
				StaticLastCreatedLogger.Log(TraceEventType.Warning, ex);
			}
		}

		public bool EraseLogOnExit { get; set; }

		public bool IsDisposed { get; private set; }

		public TraceListenerCollection Listeners
		{
			get
			{
				TraceListenerCollection listeners;
				lock (m_SyncObj)
				{
					listeners = Source.Listeners;
				}
				return listeners;
			}
		}

		public string LogPath { get; private set; }

		public string Name
		{
			get
			{
				return Source.Name;
			}
		}

		/// <summary>
		/// Created with an Information switch, independent of SourceLevel.
		/// </summary>
		private TraceSource Source
		{
			get
			{
				if (m_TraceSource == null)
				{
					using (Process currentProcess = Process.GetCurrentProcess())
					{
						Trace.AutoFlush = true;
						m_TraceSource = new TraceSource(currentProcess.MainModule.ModuleName, SourceLevels.Information);
					}
				}
				return m_TraceSource;
			}
			set
			{
				m_TraceSource = value;
			}
		}

		public SourceLevels SourceLevel
		{
			get
			{
				return _sourceLevel;
			}
			// Maps each level to a cumulative mask of the event types at or above it.
			// ActivityTracing, Off and unnamed values leave the mask null.
			set
			{
				lock (m_SyncObj)
				{
					_sourceLevel = value;
					TraceEventType? traceFlag = null;
					switch (_sourceLevel)
					{
					case SourceLevels.Critical:
						traceFlag = TraceEventType.Critical;
						break;
					case SourceLevels.Error:
						traceFlag = TraceEventType.Critical | TraceEventType.Error;
						break;
					case SourceLevels.Warning:
						traceFlag = TraceEventType.Critical | TraceEventType.Error | TraceEventType.Warning;
						break;
					case SourceLevels.Information:
						traceFlag = TraceEventType.Critical | TraceEventType.Error | TraceEventType.Warning | TraceEventType.Information;
						break;
					case SourceLevels.All:
					case SourceLevels.Verbose:
						traceFlag = TraceEventType.Critical | TraceEventType.Error | TraceEventType.Warning | TraceEventType.Information | TraceEventType.Verbose;
						break;
					}
					_trace_flag = traceFlag;
				}
			}
		}

		/// <summary>
		/// Set at the end of every constructor, so the latest instance replaces the earlier one.
		/// </summary>
		public static Logger StaticLastCreatedLogger { get; private set; }

		public SourceSwitch Switch
		{
			get
			{
				SourceSwitch @switch;
				lock (m_SyncObj)
				{
					@switch = Source.Switch;
				}
				return @switch;
			}
			set
			{
				lock (m_SyncObj)
				{
					Source.Switch = value;
				}
			}
		}

		/// <summary>
		/// The instance name used by the default constructors; Dispose and LogWithCallstack look
		/// the listener up by this name.
		/// </summary>
		internal const string DEFLIST = "Default_PowerGUI_TL";

		private string _component;

		private bool _isError;

		private SourceLevels _sourceLevel;

		private TraceEventType? _trace_flag;

		/// <summary>
		/// Keys have the form DeclaringType::EventName, and values are the running add-minus-remove
		/// balance.
		/// </summary>
		private Dictionary<string, int> EventHandlerCounters;

		private object m_SyncObj;

		private TraceSource m_TraceSource;

		/// <summary>
		/// The parameterless form is the no-op returned when verbose scope logging is off.
		/// </summary>
		private class ScopeLogger : IDisposable
		{
			public ScopeLogger()
			{
			}

			public ScopeLogger(Logger logger, string scopeInFmt, string scopeOutFmt, string name)
			{
				m_Name = name;
				m_ScopeOutFmt = scopeOutFmt;
				m_Logger = logger;
				m_Logger.Log(string.Format(scopeInFmt, name));
			}

			public void Dispose()
			{
				if (!string.IsNullOrEmpty(m_ScopeOutFmt))
				{
					string text = string.Format(m_ScopeOutFmt, m_Name);
					// A non-zero exception pointer means an exception is in flight, such as when a
					// using block is left by a throw, so the leave line is marked.
					if (Marshal.GetExceptionPointers() != IntPtr.Zero)
					{
						m_Logger.Log(text + " with unhandled exception! ");
						return;
					}
					m_Logger.Log(text);
				}
			}

			private Logger m_Logger;

			private string m_Name;

			private string m_ScopeOutFmt;
		}
	}
}
