public static class StringExtension
{
    public static bool IsNullOrEmpty(string s)
    {
        return string.IsNullOrEmpty(s);
    }

    public static string RemoveEverythingAfterFirst(this string s, string what)
    {
        int index = s.IndexOf(what, System.StringComparison.Ordinal);

        if (index < 0)
        {
            return s;
        }

        return s.Substring(0, index + what.Length);
    }
}
