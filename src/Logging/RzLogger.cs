using System;
using System.Diagnostics;

namespace Ixtelin.Synapse3.Logging
{
    /// <summary>
    /// Writes log messages through Trace, so the host's listeners decide where they go.
    /// </summary>
    public static class RzLogger
    {
        /// <summary>
        /// Writes a message with the current time.
        /// </summary>
        /// <param name="message">string</param>
        public static void WriteLogs(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("o") + " " + message);
        }

        /// <summary>
        /// Writes a timing message with the current time.
        /// </summary>
        /// <param name="message">string</param>
        public static void FunctionExecutionTimeLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("o") + " " + message);
        }
    }
}
