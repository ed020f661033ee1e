/*
 * The account the host hands to the plug-in.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class Account
    {
        /// <summary>
        /// Each backing field is hidden from the debugger's variable view, so a watch window lists
        /// only the Code, Id and Name properties instead of showing every value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string code;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        public string Code { get => code; set => code = value; }

        public string Id { get => id; set => id = value; }

        public string Name { get => name; set => name = value; }
    }
}
