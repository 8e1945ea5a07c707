// Stand-in for the gift-code service that checked codes against the maker's server. No server is
// reached from here: it refuses every code, keeps the last one tried, and nothing passes it.
public static class ActivateCode
{
    public static string lastCode = "";

    public static bool hasUsedCode() { return false; }

    public static bool useCode(string code)
    {
        lastCode = code;
        return false;
    }
}
