// Stand-in for the Unity engine: a GUI skin, kept as data (nothing is drawn).
namespace UnityEngine
{
	public class GUISkin : Object
	{
	}
}
