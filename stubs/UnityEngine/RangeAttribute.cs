// Stand-in for the engine: an attribute that bounds a field in the editor; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
