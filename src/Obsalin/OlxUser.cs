/*
 * Wraps one OlxUserData in a lower-case data property, hiding the field from the debugger.
 */
namespace Obsalin
{
    public class OlxUser
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OlxUserData userData;

        public OlxUserData data { get => userData; set => userData = value; }
    }
}
