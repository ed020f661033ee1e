/*
 * Rebuilds a string by XOR-ing each character with a key, and returns null when called from
 * another assembly.
 */
using System.Text;

internal class Module1
{
    public static string SERT(string text, int key)
    {
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName != System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            return null;
        }

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            // Only the low 16 bits of the key affect each character, because the result is cast
            // back to char.
            result.Append((char)(text[i] ^ key));
        }

        return result.ToString();
    }
}
