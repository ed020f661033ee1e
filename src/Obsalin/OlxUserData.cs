/*
 * The data an OlxUser wraps; nothing reads its members yet.
 */
namespace Obsalin
{
    public class OlxUserData
    {
    }
}
