public class RandomUtility
{
    private static readonly System.Random SeedSource = new System.Random();
    /// <summary>
    /// System.Random isn't thread-safe, so each thread keeps its own; this field starts null on
    /// every thread.
    /// </summary>
    [System.ThreadStatic]
    private static System.Random threadRandom;

    public static int NextInRange(int minValue, int maxValue) { return ThreadRandom.Next(minValue, maxValue); }
    public static int NextInt() { return ThreadRandom.Next(); }
    public static int NextBelow(int maxValue) { return ThreadRandom.Next(maxValue); }

    /// <summary>
    /// This thread's Random, made on its first call with a seed taken from SeedSource under a lock.
    /// </summary>
    private static System.Random ThreadRandom
    {
        get
        {
            if (threadRandom == null)
            {
                lock (SeedSource)
                {
                    threadRandom = new System.Random(SeedSource.Next());
                }
            }
            return threadRandom;
        }
    }
}
