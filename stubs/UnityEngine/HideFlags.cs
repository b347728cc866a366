// Stand-in for the engine: how an object is kept from view.
namespace UnityEngine
{
	public enum HideFlags
	{
		None,
		HideInHierarchy,
		HideAndDontSave
	}
}
