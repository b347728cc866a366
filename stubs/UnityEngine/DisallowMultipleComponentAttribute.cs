// Stand-in for the engine: an attribute that allows one such component an object; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class DisallowMultipleComponentAttribute : Attribute
	{
	}
}
