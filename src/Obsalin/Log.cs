/*
 * One line of a run's log.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class Log
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime time;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message;

        /// <summary>
        /// Set in UTC when the entry is added, and printed without converting to local time.
        /// </summary>
        public System.DateTime Time { get => time; set => time = value; }

        public string Message { get => message; set => message = value; }
    }
}
