/*
 * An ad found on a list page, still to be read.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class LeadTarget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string url;

        public string Id { get => id; set => id = value; }

        public string Url { get => url; set => url = value; }
    }
}
