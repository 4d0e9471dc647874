// Stand-in for the Unity engine (namespace UnityEngine.UI): the two UI parts that the game's scripts use.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color32 color;
		// The stand-in has no fonts: every character is 10 wide.
		public float preferredWidth { get { return text.Length * 10; } }
	}
	public class Image : Behaviour {
		public Sprite sprite;
		public Color32 color;
		public Material material;
	}
}
