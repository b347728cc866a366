// Stand-in for the engine: a renderer that draws nothing.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class MeshRenderer : Component
	{
		public bool enabled = true;
		public ShadowCastingMode shadowCastingMode;
		public bool receiveShadows = true;
		public LightProbeUsage lightProbeUsage;
		public ReflectionProbeUsage reflectionProbeUsage;

		/// <summary>
		/// With nothing drawn, a renderer counts as seen while its object is active and it is enabled.
		/// </summary>
		public bool isVisible
		{
			get { return enabled && gameObject.activeSelf; }
		}
	}
}
