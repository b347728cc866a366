/// <summary>
/// Holds five unsigned 32-bit constants and declares no methods or other state.
/// </summary>
internal class HashCalculator
{
    private const uint Prime1 = 2654435761;
    private const uint Prime2 = 2246822519;
    private const uint Prime3 = 3266489917;
    private const uint Prime4 = 668265263;
    private const uint Prime5 = 374761393;
}
