using System.Collections.Generic;

namespace CodeStage.AntiCheat.Storage
{
	/// <summary>
	/// Values kept in memory by an int key.
	/// </summary>
	internal static class CachedData
	{
		private static readonly Dictionary<int, object> Items = new Dictionary<int, object>();

		/// <summary>
		/// The value stored under the key, or default(T) when none was.
		/// </summary>
		internal static T Get<T>(int key)
		{
			object value;
			return Items.TryGetValue(key, out value) ? (T)value : default(T);
		}

		internal static void Store(int key, object value)
		{
			Items[key] = value;
		}
	}
}
