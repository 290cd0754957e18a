// Stand-in for the program's hidden strings: the real table is not part of this project, so each
// key is handed back as its own text.
using System.Globalization;

internal static class StringResources
{
    internal static string ix(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
