// Stand-in for the engine: an attribute that describes a field in the editor; nothing reads it here.
using System;

namespace UnityEngine
{
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
