using System.Text.RegularExpressions;

namespace Clarity.Framework.Helper;

public class PathHelper
{
    /// <summary>
    /// Allows only alphabets, digits and some special symbols [\,/,_] and removes rest other special symbols
    /// </summary>
    /// <param name="input">Input string from where to filter the invalid path chars</param>
    /// <returns>Returns filtered string</returns>
    public static string FilterInvalidPathChars(string input)
    {
        // Removes everything except ASCII letters, digits, whitespace, underscore, both slashes,
        // dot and hyphen; null gives an empty string.
        return Regex.Replace(input ?? "", @"[^a-zA-Z0-9\s_\\/.-]", string.Empty);
    }
}
