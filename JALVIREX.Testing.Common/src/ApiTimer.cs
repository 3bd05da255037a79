/*
 * Measures how long named API calls take in test workflows and reports the results. A caller
 * creates one ApiTimer per workflow run and wraps each call in BeginTimer and EndTimer, which
 * builds a list of millisecond samples per API. After InitPerfLogListener has attached the log
 * file, WriteResultsIntoTrace can dump those raw samples. WirteResultsIntoCsvFile then merges all
 * timers by workflow name, reduces each sample list to its average and writes one CSV. The text
 * log and the CSV share a base name that is built once, on first use, from the PerfLabel setting,
 * the OS name and the current time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Configuration;
using JALVIREX.SDK.UnitTest.Utils;

namespace JALVIREX.Testing.Common
{
    public class ApiTimer
    {
        #region Fields
        private string m_workflowName;
        public static bool SQLServerConnectable = true;

        /// <summary>
        /// Holds the raw elapsed times per API in call order. If this timer is the first of its
        /// workflow name in CalculateAverageTime, each list is replaced by a single average.
        /// </summary>
        private Dictionary<ApiInfo, List<long>> m_apiTimeElapsed = new Dictionary<ApiInfo, List<long>>();

        private Dictionary<ApiInfo, Stopwatch> m_apiTimers = new Dictionary<ApiInfo, Stopwatch>();
        #endregion

        #region Properties
        public string WorkflowName
        {
            get { return m_workflowName; }
        }

        public Dictionary<ApiInfo, List<long>> ApiTimeElapsed
        {
            get { return m_apiTimeElapsed; }
            set { m_apiTimeElapsed = value; }
        }

        private const string LOG_PREFIX = "FOSAPIPerfTestLog";
        static private string m_logFileName = string.Empty;
        /// <summary>
        /// Built on first use and cached for the rest of the process, so the .txt log and the .csv
        /// get the same name. The time stamp is two-digit year, month, day, hour and minute.
        /// </summary>
        static private string LogFileName
        {
            get
            {
                if (m_logFileName.Length == 0)
                {
                    m_logFileName = string.Format("{0}_{1}_{2}_{3}", ConfigurationManager.AppSettings["PerfLabel"], LOG_PREFIX, OSInfo, DateTime.Now.ToString("yyMMddHHmm"));
                }
                return m_logFileName;
            }
        }
        static private string m_osInfo = null;
        static private string OSInfo
        {
            get
            {
                if (m_osInfo == null)
                {
                    m_osInfo = JALVIREX.SDK.UnitTest.Utils.Helper.GetOSFriendlyName();
                }
                return m_osInfo;
            }
        }

        #endregion

        public ApiTimer(string workflowName)
        {
            m_workflowName = workflowName;
        }
               

        /// <summary>
        /// Averaging changes the lists of the first timer seen for each workflow name, so those raw
        /// samples are gone after this call. Rows have the form workflow,module:api,average, for
        /// example Open,Ref:Get,120.
        /// </summary>
        static public void WirteResultsIntoCsvFile(List<ApiTimer> timers)
        {
            //all in one cvs
            var resultsCalculated = CalculateAverageTime(timers);

            string resultCsvFile = string.Format("{0}.csv", LogFileName);
            if (File.Exists(resultCsvFile))
                File.Delete(resultCsvFile);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("OS:,{0}", OSInfo));
            foreach (var workFlowNameKey in resultsCalculated.Keys)
            {
                ApiTimer timer = resultsCalculated[workFlowNameKey];
                foreach (ApiInfo apiInfo in timer.ApiTimeElapsed.Keys)
                {
                    sb.AppendLine(string.Format("{0},{1},{2}", workFlowNameKey, apiInfo.ToString(), timer.ApiTimeElapsed[apiInfo][0]));
                }
            }

            File.WriteAllText(resultCsvFile, sb.ToString());
        }

        /// <summary>
        /// ApiInfo overrides neither Equals nor GetHashCode, so keys compare by reference and
        /// EndTimer must get this same instance. Calling Reset before Start keeps each sample
        /// separate from earlier runs.
        /// </summary>
        public void BeginTimer(ApiInfo api)
        {
            if (!m_apiTimers.ContainsKey(api))
            {
                m_apiTimers.Add(api, new Stopwatch());
            }

            m_apiTimers[api].Reset();
            m_apiTimers[api].Start();
        }

        public void EndTimer(ApiInfo api)
        {
            // Needs an earlier BeginTimer with this same instance; without one, the lookup throws
            // KeyNotFoundException.
            m_apiTimers[api].Stop();

            if (!m_apiTimeElapsed.ContainsKey(api))
            {
                m_apiTimeElapsed.Add(api, new List<long>());
            }

            m_apiTimeElapsed[api].Add(m_apiTimers[api].ElapsedMilliseconds);
        }

        /// <summary>
        /// Returns early if a listener with this name is already registered, so repeated calls open
        /// only one log file per process. AutoFlush sends each trace line to disk straight away.
        /// </summary>
        static public void InitPerfLogListener()
        {
            foreach (TraceListener tl in Trace.Listeners)
            {
                if (tl.Name == "PerfLogTraceListener")
                {
                    return;
                }
            }
            var tw = File.CreateText(string.Format("{0}.txt", LogFileName));
            var logTraceListener = new TextWriterTraceListener(tw);
            logTraceListener.Name = "PerfLogTraceListener";
            Trace.Listeners.Add(logTraceListener);
            Trace.AutoFlush = true;
            Trace.WriteLine("Performance log file initialized - " + DateTime.Now.ToString() +"\t" + ConfigurationManager.AppSettings["PerfLabel"] );
            Trace.WriteLine(OSInfo);
        }

        /// <summary>
        /// Writes the workflow name, the loop number and the time, then one indented line per API
        /// with every raw sample, tab-separated. Call it before averaging, which replaces the
        /// samples.
        /// </summary>
        static public void WriteResultsIntoTrace(ApiTimer timer, int loop)
        {
            Trace.WriteLine(timer.WorkflowName);
            Trace.WriteLine("Loop: " + loop.ToString() + " - " + DateTime.Now.ToString());
            Trace.Indent();
            foreach (ApiInfo api in timer.ApiTimeElapsed.Keys)
            {
                Trace.Write(api + ":\t");
                foreach (long el in timer.ApiTimeElapsed[api])
                {
                    Trace.Write(el + "\t");
                }
                Trace.WriteLine(string.Empty);
            }
            Trace.Unindent();
        }

        /// <summary>
        /// Timers that share a workflow name must use the same ApiInfo instances as keys, because
        /// later samples are added to the first timer's lists by key. The average uses integer
        /// division and truncates: samples 10 and 11 give 21 / 2 = 10.
        /// </summary>
        static private Dictionary<string, ApiTimer> CalculateAverageTime(List<ApiTimer> timers)
        {
            Dictionary<string, ApiTimer> result = new Dictionary<string, ApiTimer>();

            foreach (ApiTimer timer in timers)
            {
                //first calculate average
                if (!result.ContainsKey(timer.WorkflowName))
                {
                    result.Add(timer.WorkflowName, timer);
                }
                else
                {
                    foreach (ApiInfo apiInfo in timer.ApiTimeElapsed.Keys)
                    {
                        result[timer.WorkflowName].ApiTimeElapsed[apiInfo].AddRange(timer.ApiTimeElapsed[apiInfo]);
                    }
                }
            }
                        
            foreach (ApiTimer timer in result.Values)
            {
                foreach (var times in timer.ApiTimeElapsed.Values)
                {
                    long sum = 0;
                    for (int i = 0; i < times.Count; i++)
                    {
                        sum += times[i];
                    }
                    long avg = sum / times.Count;
                    times.Clear();
                    times.Add(avg);
                }
            }

            return result;
        }

        /// <summary>
        /// ToString gives module:api, which is used both as the CSV's second column and as the
        /// trace label.
        /// </summary>
        public class ApiInfo
        {
            public ApiInfo(string module, string api)
            {
                ModuleName = module;
                ApiName = api;
            }

            public string ModuleName;
            public string ApiName;

            public override string ToString()
            {
                return string.Format("{0}:{1}", ModuleName, ApiName);
            }
        }

    }
}
