// Stand-in for the engine: an attribute that names a component's documentation; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class HelpURLAttribute : Attribute
	{
		public HelpURLAttribute(string url)
		{
		}
	}
}
