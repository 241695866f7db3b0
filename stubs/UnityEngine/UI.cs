// Stand-in for the Unity engine's UI (UnityEngine.UI): Text and Image, with only the members that
// the game's scripts, the example and the tests call.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
