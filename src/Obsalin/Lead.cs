/*
 * One seller's lead taken from an ad page.
 */
using System.Diagnostics;

namespace Obsalin
{
    /// <summary>
    /// Filled once per ad page by the form's Keep step. Id is the key that decides insert or
    /// update.
    /// </summary>
    public class Lead
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// Holds only digits, optionally led by the configured prefix, or an empty string when the
        /// page has no phone link.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string phone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string url;

        public string Id { get => id; set => id = value; }

        public string Title { get => title; set => title = value; }

        public string Name { get => name; set => name = value; }

        public string Phone { get => phone; set => phone = value; }

        public string Url { get => url; set => url = value; }
    }
}
