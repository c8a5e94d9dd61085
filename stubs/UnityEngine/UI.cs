// Stand-in for Unity's UI types, not Unity itself: only the members the scripts use.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Image : Behaviour {
	}
}
