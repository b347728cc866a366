public class RandomUtility
{
    private static readonly System.Random SeedSource;
    /// <summary>
    /// System.Random isn't thread-safe, so each thread keeps its own; this field starts null on
    /// every thread.
    /// </summary>
    [System.ThreadStatic]
    private static System.Random threadRandom;

    public static int NextInRange(int minValue, int maxValue) { return default; }
    public static int NextInt() { return default; }
    public static int NextBelow(int maxValue) { return default; }
}
