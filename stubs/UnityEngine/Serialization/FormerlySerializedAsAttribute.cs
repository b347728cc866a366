// Stand-in for the engine: an attribute that names a field's former saved name; nothing reads it here.
using System;

namespace UnityEngine.Serialization
{
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}
