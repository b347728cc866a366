// Stand-in for the engine: an attribute that places a component in the editor's menu; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}
}
