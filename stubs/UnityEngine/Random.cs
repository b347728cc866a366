// Stand-in for the engine: random numbers.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random Source = new System.Random();

		/// <summary>
		/// A number from minInclusive up to, and not including, maxExclusive.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return Source.Next(minInclusive, maxExclusive);
		}
	}
}
