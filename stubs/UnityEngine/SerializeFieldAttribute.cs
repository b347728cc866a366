// Stand-in for the engine: an attribute that makes the engine save a private field; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class SerializeFieldAttribute : Attribute
	{
	}
}
