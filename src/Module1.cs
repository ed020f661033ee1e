/*
 * Rebuilds a string by XOR-ing each character with a key, and returns null when called from
 * another assembly.
 */
using System.Text;

internal class Module1
{
    public static string SERT(string e, int n)
    {
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName != System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            return null;
        }

        StringBuilder x = new StringBuilder();
        for (int by = 0; by < e.Length; by++)
        {
            // Only the low 16 bits of the key affect each character, because the result is cast
            // back to char.
            x.Append((char)(e[by] ^ n));
        }

        return x.ToString();
    }
}
